/*
 * Runs a diagnostic check when the button is clicked. It clears both output areas and the two
 * shared lists, then asks the main form's presenter to gather card API, installed software, OS and
 * session data and the reader list. Next it runs a fixed sequence of output steps, each built with
 * the presenter, the detailed output control and the same two lists. Steps add to the error and
 * summary lists, and OutputFinalSummary renders them as RTF in this control and as plain text in
 * the detailed output. The button starts disabled and is enabled only through
 * EnableDiagnosticCheckButton.
 */
using CardUtility.Core;
using CardUtility.CrossCutter;
using CardUtility.Model.Device;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace CardUtility.UI
{
    public partial class DiagnosticCheckControl : UserControl, IDiagnosticCheckControl
    {
        /// <summary>
        /// Set in OutputData on each run, so these are null until the first check has started.
        /// </summary>
        private IDiagnosticCheckOutputControl _outputControl;
        private IMainFormPresenter _presenter;
        /// <summary>
        /// Shared by reference with every output step and the final summary, which read and fill
        /// them; they are emptied at the start of each run.
        /// </summary>
        private List<string> _errorsToUser = new List<string>();
        private List<string> _diagnosticSummary = new List<string>();

        public DiagnosticCheckControl()
        {
            InitializeComponent();

            pnl_DiagnosticCheck.Dock = DockStyle.Fill;

            // A minimal RTF document: the header, bold switched on by \b and off by \b0, then two
            // line breaks.
            var rtf = new StringBuilder();
            rtf.Append("{\\rtf1\\ansi");
            rtf.Append("\\b Initializing application, please wait... \\b0 ");
            rtf.Append(" \\line \\line ");
            rtf.Append("}");
            rtb_DiagnosticUserUpdates.Rtf = rtf.ToString();
        }

        private async void btn_DiagnosticCheck_Click(object sender, EventArgs e)
        {
            // Disabled for the whole run so a second click cannot clear the shared lists while
            // steps are still writing to them.
            btn_DiagnosticCheck.Enabled = false;
            var mainForm = UiUtility.GetMainForm(this);

            rtb_DiagnosticUserUpdates.Text = string.Empty;
            mainForm.DiagnosticCheckOutputControl.Clear();
            _errorsToUser.Clear();
            _diagnosticSummary.Clear();

            rtb_DiagnosticUserUpdates.Text += "Starting diagnostic check\n";
            // The awaits resume on the UI thread's synchronization context, so the progress lines
            // each step appends to the text box are written from the UI thread.
            await OutputData();

            // Runs only after every step has finished, just before the summary is shown.
            mainForm.MiddlewareInfoControl.SetMiddlewareInfo();
            OutputFinalSummary();
            btn_DiagnosticCheck.Enabled = true;
        }

        private void OutputFinalSummary()
        {
            var finalSummary = new OutputFinalSummary(_presenter, _outputControl, _errorsToUser, _diagnosticSummary);
            var summary = finalSummary.GenerateSummary();
            // Setting Rtf replaces the progress lines written during the run with the generated
            // summary.
            rtb_DiagnosticUserUpdates.Rtf = summary.ToString();

            // AddText receives each summary line and error unchanged; no separator is added here
            // between entries.
            _outputControl.AddText("=============================================================================\n");
            _outputControl.AddText("=============================================================================\n");
            _outputControl.AddText("=============================================================================\n");
            _outputControl.AddText("\n");
            _outputControl.AddText("Diagnostic Check Complete\n\n");
            _outputControl.AddText("Summary:\n");
            foreach (var line in _diagnosticSummary)
            {
                _outputControl.AddText(line);
            }
            _outputControl.AddText("\n");
            _outputControl.AddText("Things to check:\n");
            foreach (var error in _errorsToUser)
            {
                _outputControl.AddText(error);
            }
            _outputControl.AddText("\n");
        }

        public void EnableDiagnosticCheckButton()
        {
            // Removes the "Initializing" message set in the constructor.
            rtb_DiagnosticUserUpdates.Text = "";
            btn_DiagnosticCheck.Enabled = true;
        }

        public void Clear()
        {
            var mainForm = UiUtility.GetMainForm(this);
            rtb_DiagnosticUserUpdates.Text = string.Empty;
            mainForm.DiagnosticCheckOutputControl.Clear();
        }

        private async Task OutputData()
        {
            var mainForm = UiUtility.GetMainForm(this);
            _presenter = mainForm.Presenter;
            _outputControl = mainForm.DiagnosticCheckOutputControl;

            // The four presenter calls and the reader list complete before StartLog, so all
            // gathering is done before any output step writes.
            await _presenter.InitializeCardApi();
            await _presenter.GetInstalledSoftware();
            await _presenter.GetOSInfo();
            await _presenter.GetSessionInfo();

            List<CardReader> cardReaders = await _presenter.GetListOfCardReaders();
            // The reader list also goes to the main form, not only to the diagnostic output.
            mainForm.UpdateReaderList(cardReaders);

            StartLog();
            // Each step is awaited in turn, so its output appears in this fixed order and no two
            // steps write to the shared lists at once.
            await OSInfo();
            await SessionInfo();
            await Middleware();
            await Browsers();
            await InstalledSoftware();
            await RunningSoftware();
            await RegistryInfo();
            await CardReaderInfo();
            await CardReaderDriverInfo();
            await RAInfo();
            await NetworkInfo();
        }

        private void StartLog()
        {
            // Unlike the other steps, this one runs synchronously and adds no progress line.
            var output = new OutputStartLog(_presenter, _outputControl, _errorsToUser, _diagnosticSummary);
            output.OutputData();
        }

        private async Task OSInfo()
        {
            // Each step method appends its progress line before awaiting the step, so the box
            // shows which check is currently running.
            rtb_DiagnosticUserUpdates.Text += "Checking OS\n";
            var output = new OutputOSInfo(_presenter, _outputControl, _errorsToUser, _diagnosticSummary);
            await output.OutputData();
        }

        private async Task SessionInfo()
        {
            rtb_DiagnosticUserUpdates.Text += "Checking Session Info\n";
            var output = new OutputSessionInfo(_presenter, _outputControl, _errorsToUser, _diagnosticSummary);
            await output.OutputData();
        }

        private async Task Middleware()
        {
            rtb_DiagnosticUserUpdates.Text += "Checking Middleware\n";
            var output = new OutputMiddleware(_presenter, _outputControl, _errorsToUser, _diagnosticSummary);
            await output.OutputData();
        }

        private async Task Browsers()
        {
            rtb_DiagnosticUserUpdates.Text += "Checking Browsers\n";
            var output = new OutputBrowsers(_presenter, _outputControl, _errorsToUser, _diagnosticSummary);
            await output.OutputData();
        }

        private async Task InstalledSoftware()
        {
            rtb_DiagnosticUserUpdates.Text += "Checking Installed Software\n";
            var output = new OutputInstalledSoftware(_presenter, _outputControl, _errorsToUser, _diagnosticSummary);
            await output.OutputData();
        }

        private async Task RunningSoftware()
        {
            rtb_DiagnosticUserUpdates.Text += "Checking Running Software\n";
            var output = new OutputRunningSoftware(_presenter, _outputControl, _errorsToUser, _diagnosticSummary);
            await output.OutputData();
        }

        private async Task RegistryInfo()
        {
            rtb_DiagnosticUserUpdates.Text += "Checking Registry Information\n";
            var output = new OutputRegistryInfo(_presenter, _outputControl, _errorsToUser, _diagnosticSummary);
            await output.OutputData();
        }

        private async Task CardReaderInfo()
        {
            // The reader check and the driver check after it run after the list was already passed
            // to the main form.
            rtb_DiagnosticUserUpdates.Text += "Checking Card Readers Accepted by the NHS Smartcard API\n";
            var output = new OutputCardReaders(_presenter, _outputControl, _errorsToUser, _diagnosticSummary);
            await output.OutputData();
        }

        private async Task CardReaderDriverInfo()
        {
            rtb_DiagnosticUserUpdates.Text += "Checking Card Reader Drivers\n";
            var output = new OutputCardReaderDrivers(_presenter, _outputControl, _errorsToUser, _diagnosticSummary);
            await output.OutputData();
        }

        private async Task RAInfo()
        {
            rtb_DiagnosticUserUpdates.Text += "Checking whether it's an RA workstation\n";
            var output = new OutputRAInfo(_presenter, _outputControl, _errorsToUser, _diagnosticSummary);
            await output.OutputData();
        }

        private async Task NetworkInfo()
        {
            rtb_DiagnosticUserUpdates.Text += "Checking network connectivity\n";
            // Last step; OutputFinalSummary runs once this returns.
            var output = new OutputNetworkInfo(_presenter, _outputControl, _errorsToUser, _diagnosticSummary);
            await output.OutputData();
        }
    }
}
