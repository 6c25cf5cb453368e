/*
 * Appends a session-type section. It awaits the presenter's session query, then writes the server,
 * session-type and virtual-machine values, a blank line, and six hosting flags from the static
 * Session_Type store. Values are formatted through interpolation or concatenation, which call
 * ToString, so a bool shows as True or False. Only the server and virtual-machine lines are
 * repeated into the summary list; nothing goes to the error list.
 */
using CardUtility.CentralData;
using CardUtility.CrossCutter;
using CardUtility.Core;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CardUtility.UI
{
    public class OutputSessionInfo
    {


        private IMainFormPresenter _presenter;
        private IDiagnosticCheckOutputControl _outputControl;
        private List<string> _errorsToUser;
        private List<string> _diagnosticSummary;

        public OutputSessionInfo(IMainFormPresenter presenter, IDiagnosticCheckOutputControl outputControl, List<string> errorsToUser, List<string> diagnosticSummary)
        {
            _presenter = presenter;
            _outputControl = outputControl;
            _errorsToUser = errorsToUser;
            _diagnosticSummary = diagnosticSummary;
        }


        public async Task OutputData()
        {
            //Get the data first
            await _presenter.GetSessionInfo();


            _outputControl.AddText("=============================================================================\n");
            _outputControl.AddText("Session Type Details\n");
            _outputControl.AddText($"Is Server OS: {CentralData.CentralData.DiagnosticsData.Session_Type.Is_Server_OS}\n");
            // Concatenation here gives the same text that interpolation would, including when the
            // value is null.
            _outputControl.AddText("Windows Session type: " + CentralData.CentralData.DiagnosticsData.Session_Type.WindowsSession_Type + "\n");
            _outputControl.AddText($"Is Virtual Machine: {CentralData.CentralData.DiagnosticsData.Session_Type.Is_VirtualMachine}\n");

            _outputControl.AddText("\n");

            // Each of these six flags is written on its own line. They are not checked against
            // each other, so more than one may read True.
            _outputControl.AddText($"Running Under RDP: {CentralData.CentralData.DiagnosticsData.Session_Type.Running_Under_RDP}\n");
            _outputControl.AddText($"Running Under Citrix: {CentralData.CentralData.DiagnosticsData.Session_Type.Running_Under_Citrix}\n");
            _outputControl.AddText($"Running Under Terminal Server: {CentralData.CentralData.DiagnosticsData.Session_Type.Running_Under_Terminal_Server}\n");
            _outputControl.AddText($"Running On VMWare: {CentralData.CentralData.DiagnosticsData.Session_Type.Is_VMWare}\n");
            _outputControl.AddText($"Running On Azure Virtual Desktop: {CentralData.CentralData.DiagnosticsData.Session_Type.Is_AzureVirtualDesktop}\n");
            _outputControl.AddText($"Running On Ivanti Workspace: {CentralData.CentralData.DiagnosticsData.Session_Type.Is_IvantiWorkspace}\n");

            _outputControl.AddText("\n");

            // The summary copies reuse the output formats, trailing newline included, and are
            // added only after all output lines are written.
            _diagnosticSummary.Add($"Is Server OS: {CentralData.CentralData.DiagnosticsData.Session_Type.Is_Server_OS}\n");
            _diagnosticSummary.Add($"Is Virtual Machine: {CentralData.CentralData.DiagnosticsData.Session_Type.Is_VirtualMachine}\n");

        }
    }
}
