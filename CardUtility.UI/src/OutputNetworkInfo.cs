/*
 * Appends a network section. It writes the heading, awaits the presenter's network query, then
 * reads the static CentralData.DiagnosticsData.Network store and reports two connectivity flags,
 * two log-availability flags, two proxy-error flags, and the IP and MAC addresses. Each
 * connectivity check adds exactly one line to the shared summary list, whether it passes or fails.
 * A proxy error in either log adds three entries to the shared error list, which the final summary
 * shows under Verify. Log availability and the addresses go to the output control only.
 */
using CardUtility.CentralData;
using CardUtility.CrossCutter;
using CardUtility.Core;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CardUtility.UI
{
    public class OutputNetworkInfo
    {


        private IMainFormPresenter _presenter;
        private IDiagnosticCheckOutputControl _outputControl;
        /// <summary>
        /// Both lists are held by reference, so entries added here are seen by every other object
        /// given the same list instances.
        /// </summary>
        private List<string> _errorsToUser;
        private List<string> _diagnosticSummary;

        public OutputNetworkInfo(IMainFormPresenter presenter, IDiagnosticCheckOutputControl outputControl, List<string> errorsToUser, List<string> diagnosticSummary)
        {
            _presenter = presenter;
            _outputControl = outputControl;
            _errorsToUser = errorsToUser;
            _diagnosticSummary = diagnosticSummary;
        }



        public async Task OutputData()
        {


            _outputControl.AddText("=============================================================================\n");
            _outputControl.AddText("Network Checks\n");


            //Get the Network Info
            await _presenter.GetNetworkInfo();


            // On failure the output text and the summary text differ. The output lists possible
            // causes, while the summary entry points the reader back to the output.
            if (CentralData.CentralData.DiagnosticsData.Network.CanConnectToCIM)
            {
                _outputControl.AddText("Connected to internet.  Can access CIM.\n");
                _diagnosticSummary.Add("Connected to internet.  Can access CIM.\n");
            }
            else
            {
                _outputControl.AddText("Can NOT access CIM auth service.  So possibly not connected to the internet?  Or firewall or proxy server issue?\n");
                _diagnosticSummary.Add("Can NOT access CIM.  See output for more details\n");
            }


            // This check follows the same pattern as the one above: one output line plus one
            // summary line in either case.
            if (CentralData.CentralData.DiagnosticsData.Network.CanConnectToCIS1Auth)
            {
                _outputControl.AddText("Connected to HSCN.  Can access CIS1 auth service.\n");
                _diagnosticSummary.Add("Connected to HSCN.  Can access CIS1 auth service.\n");
            }
            else
            {
                _outputControl.AddText("Can NOT access CIS1 auth service.  So probably not connected to HSCN.  Or potentially proxy server or other issues.\n");
                _diagnosticSummary.Add("Can NOT access CIS1 auth service.  See output for more details.\n");
            }


            // Log availability and the proxy-error check below are read as separate flags, so the
            // proxy line reports its own flag regardless of this one.
            if (CentralData.CentralData.DiagnosticsData.Network.AreIALogsAvailable)
            {
                _outputControl.AddText("IA Logs are available.\n");
            }
            else
            {
                _outputControl.AddText("IA Logs are NOT available.  Either the log file doesn't exist, or this application doesn't have permission to access them.\n");
            }


            if (CentralData.CentralData.DiagnosticsData.Network.IsProxyErrorInIALogs)
            {
                _outputControl.AddText("(407) Proxy Authentication Required error is in the IA logs.\n");
                _outputControl.AddText("More information at the following link:\n");
                _outputControl.AddText("https://digital.nhs.uk/services/care-identity-service/setting-up-and-troubleshooting/allowing-domains-in-care-identity-service\n");

                // The three lines go to the error list as separate entries, so the final summary
                // gives each one its own line break.
                _errorsToUser.Add("(407) Proxy Authentication Required error is in the IA logs.\n");
                _errorsToUser.Add("More information at the following link:\n");
                _errorsToUser.Add("https://digital.nhs.uk/services/care-identity-service/setting-up-and-troubleshooting/allowing-domains-in-care-identity-service\n");
            }
            else
            {
                _outputControl.AddText("No proxy issues seen in IA logs.\n");
            }


            //CM Stuff


            if (CentralData.CentralData.DiagnosticsData.Network.AreCMLogsAvailable)
            {
                _outputControl.AddText("CM Logs are available.\n");
            }
            else
            {
                _outputControl.AddText("CM Logs are NOT available.  Either the log file doesn't exist, or this application doesn't have permission to access them.\n");
            }


            // This repeats the IA log check with the CM flags. Three error entries are added when
            // the proxy flag is set.
            if (CentralData.CentralData.DiagnosticsData.Network.IsProxyErrorInCMLogs)
            {
                _outputControl.AddText("(407) Proxy Authentication Required error is in the CM logs.\n");
                _outputControl.AddText("More information at the following link:\n");
                _outputControl.AddText("https://digital.nhs.uk/services/care-identity-service/setting-up-and-troubleshooting/allowing-domains-in-care-identity-service\n");

                _errorsToUser.Add("(407) Proxy Authentication Required error is in the CM logs.\n");
                _errorsToUser.Add("More information at the following link:\n");
                _errorsToUser.Add("https://digital.nhs.uk/services/care-identity-service/setting-up-and-troubleshooting/allowing-domains-in-care-identity-service\n");
            }
            else
            {
                _outputControl.AddText("No proxy issues seen in CM logs.\n");
            }



            // Addresses are concatenated as stored; a null value leaves only the label and the
            // newline.
            _outputControl.AddText("IPAddress is: " + CentralData.CentralData.DiagnosticsData.Network.IpAddress + "\n");
            _outputControl.AddText("MAC Address is: " + CentralData.CentralData.DiagnosticsData.Network.MacAddress + "\n");
            _outputControl.AddText("\n");
        }



    }
}
