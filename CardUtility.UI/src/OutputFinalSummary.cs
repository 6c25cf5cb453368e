/*
 * Builds a small RTF document from the two shared string lists: a bold completion heading, a bold
 * Summary heading followed by every summary entry, then a bold Verify heading followed by every
 * error entry. Each entry is followed by an RTF line break. The lists are read when
 * GenerateSummary runs, so only entries added by sections that ran earlier appear.
 */
using CardUtility.CrossCutter;
using CardUtility.Core;
using System.Collections.Generic;
using System.Text;

namespace CardUtility.UI
{
    public class OutputFinalSummary
    {


        private IMainFormPresenter _presenter;
        private IDiagnosticCheckOutputControl _outputControl;
        private List<string> _errorsToUser;
        private List<string> _diagnosticSummary;


        public OutputFinalSummary(IMainFormPresenter presenter, IDiagnosticCheckOutputControl outputControl, List<string> errorsToUser, List<string> diagnosticSummary)
        {
            _presenter = presenter;
            _outputControl = outputControl;
            _errorsToUser = errorsToUser;
            _diagnosticSummary = diagnosticSummary;
        }


        public StringBuilder GenerateSummary()
        {
            StringBuilder outputText = new StringBuilder();


            // Opens the RTF group with the version-1 and ANSI control words. The closing brace
            // appended at the end balances it.
            outputText.Append("{\\rtf1\\ansi");

            outputText.Append("\\b Diagnostic Check Complete \\b0 ");
            outputText.Append(@" \line \line ");


            outputText.Append(@"\b Summary: \b0 ");
            outputText.Append(@" \line ");
            foreach (string line in _diagnosticSummary)
            {
                // A null entry is written as empty text but still gets its line break. A raw
                // newline inside an entry is not a break in RTF, so the \line control word
                // supplies the visible breaks.
                outputText.Append(line ?? "");
                outputText.Append(@" \line ");
            }

            outputText.Append(@" \line ");
            outputText.Append(@"\b Verify: \b0 ");
            outputText.Append(@" \line ");
            foreach (string line in _errorsToUser)
            {
                outputText.Append(line ?? "");
                outputText.Append(@" \line ");
            }


            outputText.Append(@" \line \line ");

            outputText.Append("}");


            return outputText;
        }





    }
}
