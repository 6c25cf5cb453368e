using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using CardUtility.Core;
using SmartCardInfo;

namespace CardUtility.UI
{
    public partial class CardDetailsControl : UserControl, ICardDetailsControl
    {
        protected static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();

        private List<IAppletInfo> _applets = new List<IAppletInfo>();

        public CardDetailsControl()
        {
            InitializeComponent();
            // Overrides the designer's fixed panel size so the panel fills the control.
            pnl_CardDetails.Dock = DockStyle.Fill;
        }

        public bool IsPasscodeSet { get; set; }

        public string Passcode { get; set; }

        /// <summary>
        /// Shows the active reader's card, or clears the panel when that reader has no card. The
        /// right-hand panels belong to the card shown before, so they are hidden.
        /// </summary>
        public async Task DisplayCardDetails()
        {
            var form = UiUtility.GetMainForm(this);
            form.HideAllControlsOnCardTab();
            var cardService = form.Presenter.GetCardService(form.ActiveReaderDeviceId);

            if (cardService == null)
            {
                ClearActiveCardInfo();
                return;
            }

            var card = await Task.Run(() => cardService.GetCardDetails());

            dgv_CardDetails.Rows.Clear();
            // A null result leaves the rows with empty values, as on the reader tab.
            dgv_CardDetails.Rows.Add("Card Reader:", card?.CardReaderName);
            dgv_CardDetails.Rows.Add("Manufacturer:", card?.Manufacturer);
            dgv_CardDetails.Rows.Add("Card Series:", card?.Series);
            dgv_CardDetails.Rows.Add("Serial Number:", card?.SerialNumber);
            dgv_CardDetails.Rows.Add("ATR:", card?.ATR);
            lnk_AdvancedCardInfo.Visible = true;

            ShowAppletLinks();
        }

        /// <summary>
        /// One link per applet of the active card, in the card's viewing order.
        /// </summary>
        public void ShowAppletLinks()
        {
            var form = UiUtility.GetMainForm(this);
            var cardService = form.Presenter.GetCardService(form.ActiveReaderDeviceId);

            dgv_Applets.Rows.Clear();
            _applets = new List<IAppletInfo>();

            var response = cardService?.GetAppletsInViewingOrder();
            if (response == null || !response.IsSuccess)
            {
                return;
            }

            _applets = response.Data;
            foreach (var applet in _applets)
            {
                dgv_Applets.Rows.Add(applet?.Name);
            }
        }

        public void SetCardActiveInUI()
        {
            dgv_Applets.Enabled = false;
            lnk_AdvancedCardInfo.Enabled = false;
        }

        public void SetCardInactiveInUI()
        {
            dgv_Applets.Enabled = true;
            lnk_AdvancedCardInfo.Enabled = true;
        }

        public void ShowControl()
        {
            Visible = true;
        }

        public void HideControl()
        {
            Visible = false;
        }

        /// <summary>
        /// A reset passcode no longer matches the one held, so it is forgotten.
        /// </summary>
        public void UpdateAfterPasscodeReset()
        {
            IsPasscodeSet = false;
            Passcode = null;
        }

        public void ClearActiveCardInfo()
        {
            dgv_CardDetails.Rows.Clear();
            dgv_Applets.Rows.Clear();
            _applets = new List<IAppletInfo>();
            lnk_AdvancedCardInfo.Visible = false;
        }

        private async void dgv_Applets_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks report row index -1, and an applet missing from the card shows as an
            // empty row.
            if (e.RowIndex < 0 || _applets[e.RowIndex] == null)
            {
                return;
            }

            UiUtility.ResetLinkColors(dgv_Applets, e);

            var form = UiUtility.GetMainForm(this);
            var applet = _applets[e.RowIndex];
            var cardService = form.Presenter.GetCardService(form.ActiveReaderDeviceId);

            // Locks the other tabs and this panel's links while the card switches applet.
            form.CardChangesInProgress = true;
            var response = await cardService.SetActiveAppletAsync(applet);
            form.CardChangesInProgress = false;

            if (!response.IsSuccess)
            {
                Logger.Info($"Failed to select the {applet.Name} applet.");
                form.ProgressControl.SetTitle("Select Applet");
                form.ProgressControl.SetStatusMessage(string.Empty);
                form.ProgressControl.SetErrorMessage($"Failed to select the {applet.Name} applet.  See logs for details.");
                form.ProgressControl.ShowControl();
                return;
            }

            form.KeyContainerListControl.SetActiveAppletInUi(applet);
            await form.KeyContainerListControl.ShowControl();
        }

        private void lnk_AdvancedCardInfo_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            UiUtility.GetMainForm(this).CardAdvancedInfoControl.ShowControl();
        }
    }
}
