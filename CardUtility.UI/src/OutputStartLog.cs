/*
 * Writes the opening block of the report synchronously. It adds a heading, the current local time
 * in day-first order with a 24-hour clock, and the version of the entry assembly. It touches
 * neither shared list.
 */
using CardUtility.CrossCutter;
using CardUtility.Core;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace CardUtility.UI
{
    public class OutputStartLog
    {


        private IMainFormPresenter _presenter;
        private IDiagnosticCheckOutputControl _outputControl;
        private List<string> _errorsToUser;
        private List<string> _diagnosticSummary;


        public OutputStartLog(IMainFormPresenter presenter, IDiagnosticCheckOutputControl outputControl, List<string> errorsToUser, List<string> diagnosticSummary)
        {
            _presenter = presenter;
            _outputControl = outputControl;
            _errorsToUser = errorsToUser;
            _diagnosticSummary = diagnosticSummary;
        }




        public void OutputData()
        {
            DateTime localDate = DateTime.Now;
            // The pattern gives a two-digit day, month, hour, minute and second and a four-digit
            // year. The slashes are replaced by the current culture's date separator.
            string formattedDate = String.Format("{0:dd/MM/yyyy HH:mm:ss}", localDate);

            // Version.ToString() gives all four components, for example 1.2.0.0.
            var version = Assembly.GetEntryAssembly().GetName().Version.ToString();


            _outputControl.AddText("=============================================================================\n");
            _outputControl.AddText("Log Started\n");
            _outputControl.AddText("Report generation date and time is: " + formattedDate + "\n");
            _outputControl.AddText("Diagnostic Tool Version: " + version + "\n");

            _outputControl.AddText("\n");

        }



    }
}
