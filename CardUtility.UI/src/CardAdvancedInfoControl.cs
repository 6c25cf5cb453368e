using System.Windows.Forms;
using CardUtility.Core;

namespace CardUtility.UI
{
    public partial class CardAdvancedInfoControl : UserControl, ICardAdvancedInfoControl
    {
        public CardAdvancedInfoControl()
        {
            InitializeComponent();
            // Overrides the designer's fixed sizes so the panel and text fill the control.
            pnl_CardAdvancedInfo.Dock = DockStyle.Fill;
            rtb_CardAdvancedInfo.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Shows the advanced details of the active reader's card.
        /// </summary>
        public void ShowControl()
        {
            var form = UiUtility.GetMainForm(this);
            form.HideOtherControlsOnCardTab(this);

            var cardService = form.Presenter.GetCardService(form.ActiveReaderDeviceId);
            rtb_CardAdvancedInfo.Text = cardService?.GetAdvancedCardDetails() ?? string.Empty;
            Visible = true;
        }

        public void HideControl()
        {
            Visible = false;
        }
    }
}
