/*
 * Prints one section for each of four smartcard middleware families and records missing or
 * outdated ones in the shared error list. OutputData awaits the presenter's GetMiddlewareInfo call
 * and discards its result. It then runs the four section writers in a fixed order. Each writer
 * reads only the installed flags, display versions and names held in CentralData's shared
 * Middleware object, so the report shows whatever that object holds once the call has completed.
 */
using CardUtility.CrossCutter;
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Threading.Tasks;
using CardUtility.CentralData;

namespace CardUtility.UI
{
    public class OutputMiddleware
    {
        private IMainFormPresenter _presenter;
        private Core.IDiagnosticCheckOutputControl _outputControl;

        List<string> _errorsToUser;
        List<string> _diagnosticSummary;

        public OutputMiddleware(IMainFormPresenter presenter, Core.IDiagnosticCheckOutputControl outputControl, List<string> errorsToUser, List<string> diagnosticSummary)
        {
            _presenter = presenter;
            _outputControl = outputControl;
            _errorsToUser = errorsToUser;
            _diagnosticSummary = diagnosticSummary;

        }

        public async Task OutputData()
        {
            // The awaited result is discarded. The section writers below read CentralData's
            // Middleware state, so they run only after this call has finished.
            await _presenter.GetMiddlewareInfo();

            GemMiddleware();
            Series8Middleware();
            Series9Middleware();
            Series10Middleware();
        }

        /// <summary>
        /// There are two outcomes: installed prints the version and name, and anything else prints
        /// a notice and adds one error line.
        /// </summary>
        private void GemMiddleware()
        {
            _outputControl.AddText("=============================================================================\n");
            _outputControl.AddText("Gemalto Middleware Details\n");

            if (CentralData.CentralData.DiagnosticsData.Middleware.IsGemInstalled)
            {
                _outputControl.AddText("Gemalto Middleware is installed\n");
                _outputControl.AddText("Gemalto Middleware version: " + CentralData.CentralData.DiagnosticsData.Middleware.GemDisplayVersion + "\n");
                _outputControl.AddText("Gemalto Middleware details: " + CentralData.CentralData.DiagnosticsData.Middleware.GemName + "\n");
            }
            else
            {
                _outputControl.AddText("Gemalto Middleware is NOT installed\n");
                _errorsToUser.Add("Gemalto Middleware is NOT installed\n");
            }
            _outputControl.AddText("\n");
        }

        private void Series8Middleware()
        {
            _outputControl.AddText("=============================================================================\n");
            _outputControl.AddText("Series 8 Middleware Details\n");

            // The latest flag takes precedence over the older flag. If both are true, only the
            // latest branch prints and no upgrade error is raised. Both installed branches print
            // the same OT version and name fields.
            if (CentralData.CentralData.DiagnosticsData.Middleware.IsLatestOTInstalled)
            {
                _outputControl.AddText("SR8 Oberthur Middleware is installed\n");
                _outputControl.AddText("SR8 Middleware version: " + CentralData.CentralData.DiagnosticsData.Middleware.OTDisplayVersion + "\n");
                _outputControl.AddText("SR8 Middleware details: " + CentralData.CentralData.DiagnosticsData.Middleware.OTName + "\n");
            }
            else if (CentralData.CentralData.DiagnosticsData.Middleware.IsOlderOTInstalled)
            {
                _outputControl.AddText("An old version of Oberthur Middleware is installed\n");
                _outputControl.AddText("OT Middleware version: " + CentralData.CentralData.DiagnosticsData.Middleware.OTDisplayVersion + "\n");
                _outputControl.AddText("OT Middleware details: " + CentralData.CentralData.DiagnosticsData.Middleware.OTName + "\n");
                // An older install still counts as a problem, and the error line asks for an
                // uninstall followed by a reinstall.
                _errorsToUser.Add("An old version of Oberthur Middleware is installed.  Uninstall and install SR8.\n");
            }
            else
            {
                _outputControl.AddText("Series 8 Middleware is NOT installed\n");
                _errorsToUser.Add("Series 8 Middleware is NOT installed.\n");
            }
            _outputControl.AddText("\n");
        }

        private void Series9Middleware()
        {
            _outputControl.AddText("=============================================================================\n");
            _outputControl.AddText("Series 9 Middleware Details\n");

            // The installer flag takes precedence over the Windows Update flag, and each branch
            // prints its own version and name fields. Either flag alone satisfies the check
            // without an error.
            if (CentralData.CentralData.DiagnosticsData.Middleware.IsS09Installed)
            {
                _outputControl.AddText("The installer version of Series 9 Middleware is installed\n");
                _outputControl.AddText("Series 9 Middleware version: " + CentralData.CentralData.DiagnosticsData.Middleware.S09DisplayVersion + "\n");
                _outputControl.AddText("Series 9 Middleware details: " + CentralData.CentralData.DiagnosticsData.Middleware.S09Name + "\n");
            }
            else if (CentralData.CentralData.DiagnosticsData.Middleware.IsS09_MS_Installed)
            {
                _outputControl.AddText("The windows update version of Series 9 Middleware is installed\n");
                _outputControl.AddText("Series 9 Middleware version: " + CentralData.CentralData.DiagnosticsData.Middleware.S09_MS_DisplayVersion + "\n");
                _outputControl.AddText("Series 9 Middleware details: " + CentralData.CentralData.DiagnosticsData.Middleware.S09_MS_Name + "\n");
            }
            else
            {
                _outputControl.AddText("Series 9 Middleware is NOT installed\n");
                _errorsToUser.Add("Series 9 Middleware is NOT installed\n");
            }
            _outputControl.AddText("\n");
        }

        private void Series10Middleware()
        {
            _outputControl.AddText("=============================================================================\n");
            _outputControl.AddText("Series 10 Middleware Details\n");

            // This uses the same precedence as the Series 9 section, with the installer flag
            // checked before the Windows Update flag.
            if (CentralData.CentralData.DiagnosticsData.Middleware.IsS10Installed)
            {
                _outputControl.AddText("The installer version of Series 10 Middleware is installed\n");
                _outputControl.AddText("Series 10 Middleware version: " + CentralData.CentralData.DiagnosticsData.Middleware.S10DisplayVersion + "\n");
                _outputControl.AddText("Series 10 Middleware details: " + CentralData.CentralData.DiagnosticsData.Middleware.S10Name + "\n");
            }
            else if (CentralData.CentralData.DiagnosticsData.Middleware.IsS10_MS_Installed)
            {
                _outputControl.AddText("The windows update version of Series 10 Middleware is installed\n");
                _outputControl.AddText("Series 10 Middleware version: " + CentralData.CentralData.DiagnosticsData.Middleware.S10_MS_DisplayVersion + "\n");
                _outputControl.AddText("Series 10 Middleware details: " + CentralData.CentralData.DiagnosticsData.Middleware.S10_MS_Name + "\n");
            }
             else
            {
                // Unlike the other three sections, a missing Series 10 install only prints a
                // notice and adds nothing to the error list.
                _outputControl.AddText("Series 10 Middleware is NOT installed\n");
            }
            _outputControl.AddText("\n");
        }

    }
}
