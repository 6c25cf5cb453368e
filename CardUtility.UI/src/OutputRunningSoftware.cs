/*
 * Appends a running-software section. It awaits the presenter's running-software query, then
 * reports three independent flags from the static RunningSoftware store, each as a running or
 * not-running line. Nothing is added to the summary or error lists, so these results appear only
 * in the output control.
 */
using CardUtility.CrossCutter;
using CardUtility.Core;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CardUtility.UI
{
    public class OutputRunningSoftware
    {


        private IMainFormPresenter _presenter;
        private IDiagnosticCheckOutputControl _outputControl;
        private List<string> _errorsToUser;
        private List<string> _diagnosticSummary;


        public OutputRunningSoftware(IMainFormPresenter presenter, IDiagnosticCheckOutputControl outputControl, List<string> errorsToUser, List<string> diagnosticSummary)
        {
            _presenter = presenter;
            _outputControl = outputControl;
            _errorsToUser = errorsToUser;
            _diagnosticSummary = diagnosticSummary;
        }


        public async Task OutputData()
        {
            //Get the data first
            await _presenter.GetRunningSoftwareInfo();


            _outputControl.AddText("=============================================================================\n");
            _outputControl.AddText("Running Software\n");

            // Unlike the other sections, this one writes a blank line directly under the heading.
            _outputControl.AddText("\n");

            if (CentralData.CentralData.DiagnosticsData.RunningSoftware.IsPortServiceRunning)
            {
                _outputControl.AddText("NHS Port Service is running.\n");
            }
            else
            {
                _outputControl.AddText("NHS Port Service is NOT running.\n");
            }


            // A single flag drives both messages. The running text names either of two
            // applications, while the not-running text names only the first.
            if (CentralData.CentralData.DiagnosticsData.RunningSoftware.IsCMRunning)
            {
                _outputControl.AddText("NHS Credential Management, or the NHS Identity Hub is running.\n");
            }
            else
            {
                _outputControl.AddText("NHS Credential Management is NOT running.\n");
            }


            // As above, one flag covers either of two applications when true.
            if (CentralData.CentralData.DiagnosticsData.RunningSoftware.IsIARunning)
            {
                _outputControl.AddText("An Identity Agent or the Secure Robot Authentication application is running.\n");
            }
            else
            {
                _outputControl.AddText("No Identity Agent is running.\n");
            }



            _outputControl.AddText("\n");

        }


    }
}
