/*
 * Appends a browser section to the diagnostic output. It first awaits the presenter's browser
 * query, then reads the static CentralData.DiagnosticsData.Browser store and writes one line for
 * each browser flagged as installed. The reads must come after the await, because they report
 * whatever the shared store holds at that moment. Nothing is added to the error or summary lists.
 */
using CardUtility.CrossCutter;
using CardUtility.Core;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CardUtility.UI
{
    public class OutputBrowsers
    {


        private IMainFormPresenter _presenter;
        private IDiagnosticCheckOutputControl _outputControl;
        private List<string> _errorsToUser;
        private List<string> _diagnosticSummary;

        public OutputBrowsers(IMainFormPresenter presenter, IDiagnosticCheckOutputControl outputControl, List<string> errorsToUser, List<string> diagnosticSummary)
        {
            _presenter = presenter;
            _outputControl = outputControl;
            _errorsToUser = errorsToUser;
            _diagnosticSummary = diagnosticSummary;
        }


        /// <summary>
        /// The heading is written only after the await completes, so a failing query ends the
        /// method before any text from this section reaches the output control.
        /// </summary>
        public async Task OutputData()
        {
            //Get the data first
            await _presenter.GetBrowserInfo();


            _outputControl.AddText("=============================================================================\n");
            _outputControl.AddText("Browser Details\n");

            // Each flag is tested on its own, so zero to five lines may follow the heading. A
            // browser whose flag is false gets no line at all.
            if (CentralData.CentralData.DiagnosticsData.Browser.Is_Chrome_Installed)
            {
                _outputControl.AddText("Chrome is installed.  Version " + CentralData.CentralData.DiagnosticsData.Browser.Chrome_Version + "\n");
            }

            if (CentralData.CentralData.DiagnosticsData.Browser.Is_Edge_Installed)
            {
                _outputControl.AddText("Edge is installed.  Version " + CentralData.CentralData.DiagnosticsData.Browser.Edge_Version + "\n");
            }

            if (CentralData.CentralData.DiagnosticsData.Browser.Is_Firefox_Installed)
            {
                _outputControl.AddText("Firefox is installed.  Version " + CentralData.CentralData.DiagnosticsData.Browser.Firefox_Version + "\n");
            }

            if (CentralData.CentralData.DiagnosticsData.Browser.Is_IE_Installed)
            {
                _outputControl.AddText("IE is installed.  Version " + CentralData.CentralData.DiagnosticsData.Browser.IE_Version + "\n");
            }

            if (CentralData.CentralData.DiagnosticsData.Browser.Is_Opera_Installed)
            {
                _outputControl.AddText("Opera is installed.  Version " + CentralData.CentralData.DiagnosticsData.Browser.Opera_Version + "\n");
            }


            // A blank line separates this section from the next one written to the same control.
            _outputControl.AddText("\n");

        }
    }
}
