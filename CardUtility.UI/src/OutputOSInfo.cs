/*
 * Appends an operating-system section. It awaits the presenter's OS query, then writes the name,
 * architecture, build and version read from the static CentralData.DiagnosticsData.OperatingSystem
 * store, followed by a blank line. Only the OS name is copied into the shared summary list, and
 * nothing goes to the error list.
 */
using CardUtility.CentralData;
using CardUtility.CrossCutter;
using CardUtility.Core;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CardUtility.UI
{
    public class OutputOSInfo
    {


        private IMainFormPresenter _presenter;
        private IDiagnosticCheckOutputControl _outputControl;
        private List<string> _errorsToUser;
        private List<string> _diagnosticSummary;


        public OutputOSInfo(IMainFormPresenter presenter, IDiagnosticCheckOutputControl outputControl, List<string> errorsToUser, List<string> diagnosticSummary)
        {
            _presenter = presenter;
            _outputControl = outputControl;
            _errorsToUser = errorsToUser;
            _diagnosticSummary = diagnosticSummary;
        }



        public async Task OutputData()
        {

            //Get the OS info
            await _presenter.GetOSInfo();

            _outputControl.AddText("=============================================================================\n");
            _outputControl.AddText("Operating System Details\n");
            _outputControl.AddText("OS Name: " + CentralData.CentralData.DiagnosticsData.OperatingSystem.Name + "\n");
            _outputControl.AddText("OS Architecture: " + CentralData.CentralData.DiagnosticsData.OperatingSystem.Architecture + "\n");
            _outputControl.AddText("OS Build: " + CentralData.CentralData.DiagnosticsData.OperatingSystem.Build + "\n");
            _outputControl.AddText("OS Version: " + CentralData.CentralData.DiagnosticsData.OperatingSystem.Version + "\n");

            _outputControl.AddText("\n");

            // The summary entry uses the same label and trailing newline as the output line. The
            // final summary writes it as one entry followed by its own RTF line break.
            _diagnosticSummary.Add("OS Name: " + CentralData.CentralData.DiagnosticsData.OperatingSystem.Name + "\n");
        }

    }
}
