/*
 * A user control, implementing IProgressControl, that shows a bold title, a status line and a red
 * error line on a white panel. Callers set each text separately and show or hide the control;
 * showing it first asks the main form to hide the other controls on the card tab.
 */
using System.Windows.Forms;
using CardUtility.Core;

namespace CardUtility.UI
{
    public partial class ProgressControl : UserControl, IProgressControl
    {
        public ProgressControl()
        {
            InitializeComponent();
            // Overrides the designer's fixed panel size so the panel fills the control.
            pnl_Progress.Dock = DockStyle.Fill;
        }

        public string ControlToReturnTo { get; set; }

        public void ShowControl()
        {
            UiUtility.GetMainForm(this).HideOtherControlsOnCardTab(this);
            Visible = true;
        }

        public void HideControl()
        {
            Visible = false;
        }

        public void SetTitle(string title)
        {
            lbl_Title.Text = title;
        }

        public void SetStatusMessage(string statusMessage)
        {
            lbl_Status.Text = statusMessage;
        }

        public void SetErrorMessage(string errorMessage)
        {
            lbl_Error.Text = errorMessage;
        }
    }
}
