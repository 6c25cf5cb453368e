/*
 * Checks the card-removal setting against whether the workstation is flagged as RA. It writes the
 * heading, awaits the presenter's card printer registry query, then reads IsRA and the
 * BrokenSpringCheckInfo text from the static store. Each role has three outcomes: setting missing,
 * ON or OFF. The summary list gets an entry only for RA workstations. The error list gets an entry
 * when an RA workstation's setting is missing or ON, or when a non-RA workstation's setting is
 * OFF.
 */
using CardUtility.CrossCutter;
using CardUtility.Core;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CardUtility.UI
{
    public class OutputRAInfo
    {

        private IMainFormPresenter _presenter;
        private IDiagnosticCheckOutputControl _outputControl;
        private List<string> _errorsToUser;
        private List<string> _diagnosticSummary;


        public OutputRAInfo(IMainFormPresenter presenter, IDiagnosticCheckOutputControl outputControl, List<string> errorsToUser, List<string> diagnosticSummary)
        {
            _presenter = presenter;
            _outputControl = outputControl;
            _errorsToUser = errorsToUser;
            _diagnosticSummary = diagnosticSummary;
        }


        public async Task OutputData()
        {

            _outputControl.AddText("=============================================================================\n");
            _outputControl.AddText("RA Checks\n");

            //Get Card Printer registry info
            await _presenter.GetCardPrinterRegistryInfo();

            // IsRA is read once, before the branch. In the parse below, bool.TryParse accepts
            // "True" or "false" in any letter case, but a value such as "1" fails.
            bool isRA = CentralData.CentralData.DiagnosticsData.IsRA;
            // An unparseable value sets hasBrokenSpringCheckInfo to false. TryParse then leaves
            // isBrokenSpringCheckOn false, so it must only be read after hasBrokenSpringCheckInfo
            // is checked.
            bool hasBrokenSpringCheckInfo = bool.TryParse(CentralData.CentralData.DiagnosticsData.BrokenSpringCheckInfo, out bool isBrokenSpringCheckOn);


            if (isRA)
            {
                _outputControl.AddText("This appears to be configured as an RA workstation\n");
                _diagnosticSummary.Add("This appears to be configured as an RA workstation\n");

                // On an RA workstation, missing setting info is treated as an error, and the
                // method returns at once without reaching the ON/OFF checks.
                if (!hasBrokenSpringCheckInfo)
                {
                    _outputControl.AddText("Can't get IA card removal check info.\n");

                    _errorsToUser.Add("Can't get IA card removal check info.\n");
                    return;
                }

                // Worked case: IsRA is true and the text is "True", so the ON branch runs and adds
                // one error entry. With "False", the OFF branch runs and adds nothing.
                if (isBrokenSpringCheckOn)
                {
                    _outputControl.AddText("IA card removal check is ON.\n");
                    _outputControl.AddText("As this appears to be configured as an RA workstation, it should be OFF.\n");
                    _errorsToUser.Add("IA card removal check is ON. It should be OFF on an RA workstation\n");
                }
                else
                {
                    _outputControl.AddText("IA card removal check is OFF.\n");
                    _outputControl.AddText("As this appears to be an RA workstation, this is correct.\n");
                }



            }
            else
            {
                _outputControl.AddText("This does not appear to be an RA workstation.\n");


                // For a non-RA workstation a missing setting is reported as expected, with no
                // error entry, before the method returns.
                if (!hasBrokenSpringCheckInfo)
                {
                    _outputControl.AddText("Can't get IA card removal check info, which is probably correct as it shouldn't be set for a non RA workstation.\n");
                    _outputControl.AddText("\n");
                    return;
                }


                // The expectation here is the reverse of the RA branch: ON is accepted, and OFF
                // adds an error entry.
                if (isBrokenSpringCheckOn)
                {
                    _outputControl.AddText("IA card removal check is ON.\n");
                    _outputControl.AddText("As this does not appear to be an RA workstation, this is probably correct.\n");
                }
                else
                {
                    _outputControl.AddText("IA card removal check is OFF.\n");
                    _outputControl.AddText("As this does not appear to be an RA workstation, it should be ON.\n");
                    _errorsToUser.Add("IA card removal check is OFF. If this is not an RA workstation, it should be ON.\n");
                }

            }

            _outputControl.AddText("\n");


        }



    }
}
