/*
 * Asks the presenter for the card readers accepted by the smartcard API and writes their names
 * under a heading in the diagnostic output. This section adds nothing to the error list, and a
 * null or empty result only prints a notice.
 */
using CardUtility.CrossCutter;
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Threading.Tasks;
using CardUtility.Model.Device;
using System.Linq;

namespace CardUtility.UI
{
    public class OutputCardReaders
    {
        private IMainFormPresenter _presenter;
        private Core.IDiagnosticCheckOutputControl _outputControl;

        List<string> _errorsToUser;
        List<string> _diagnosticSummary;

        public OutputCardReaders(IMainFormPresenter presenter, Core.IDiagnosticCheckOutputControl outputControl, List<string> errorsToUser, List<string> diagnosticSummary)
        {
            _presenter = presenter;
            _outputControl = outputControl;
            _errorsToUser = errorsToUser;
            _diagnosticSummary = diagnosticSummary;

        }

        public async Task OutputData()
        {
            List<CardReader> cardReaders = await _presenter.GetListOfCardReaders();

            _outputControl.AddText("=============================================================================\n");
            _outputControl.AddText("Smartcard Readers Accepted by the NHS Smartcard API\n");

            // A null list and an empty list are handled alike, so the loop below is never reached
            // with null.
            if (cardReaders == null || !cardReaders.Any())
            {
                _outputControl.AddText("No Smartcard readers accepted by the NHS Smartcard API\n");
                _outputControl.AddText("\n");
            }
            else
            {
                foreach (var cr in cardReaders)
                {
                    // Only Name is printed, one per line, in the order the presenter returned the
                    // readers.
                    _outputControl.AddText(cr.Name + "\n");
                }
                _outputControl.AddText("\n");
            }
        }
    }
}
