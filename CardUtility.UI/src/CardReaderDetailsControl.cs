/*
 * Fills the reader details view from a ReaderDetails value and records that reader's device id on
 * the main form as the active reader. When a card is present, it asks the main form's presenter
 * for a card service for that device id and shows the card details and advanced reader text.
 * Clearing resets the id, both grids, the text and the card tab.
 */
using System;
using System.Windows.Forms;
 using CardUtility.CrossCutter;
 using CardUtility.Core;
 using CardUtility.Model;

namespace CardUtility.UI
{
    public partial class CardReaderDetailsControl : UserControl, ICardReaderDetailsControl
    {
        public CardReaderDetailsControl()
        {
            InitializeComponent();
            // Docking is set after InitializeComponent so these controls fill their parents
            // instead of keeping the designer's fixed sizes.
            pnl_CardReaderDetails.Dock = DockStyle.Fill;
            dgv_CardDetails.Dock = DockStyle.Fill;
            dgv_CardReaderBasicInformation.Dock = DockStyle.Fill;
            pnl_AdvancedReaderInformation.Dock = DockStyle.Fill;
            rtb_AdvancedReaderInformation.Dock = DockStyle.Fill;
        }

        public void SetActiveReaderInfo(ReaderDetails readerDetails)
        {            
            IMainForm form = UiUtility.GetMainForm(this);
            string newDeviceId = readerDetails.ReaderDeviceId;
            // The active id is set before any card service call, so it already names the new
            // reader even if a later call throws.
            form.ActiveReaderDeviceId = newDeviceId;
            string status = (readerDetails.HasCard ? "Smart card present" : "No smart card present");

            dgv_CardReaderBasicInformation.Rows.Clear();
            dgv_CardReaderBasicInformation.Rows.Add("Card Reader Name:", readerDetails.ReaderName);
            dgv_CardReaderBasicInformation.Rows.Add("Card Reader Type:", readerDetails.ReaderType);
            dgv_CardReaderBasicInformation.Rows.Add("Card Reader Device Id:", readerDetails.ReaderDeviceId);
            dgv_CardReaderBasicInformation.Rows.Add("Card Reader Status:", status);
            dgv_CardReaderBasicInformation.Refresh();

            // Cleared before the HasCard check so a reader without a card shows no text or card
            // rows left from the previous reader.
            rtb_AdvancedReaderInformation.Text = string.Empty;

            dgv_CardDetails.Rows.Clear();

            if (readerDetails.HasCard)
            {
                ICardService cardService = form.Presenter.GetCardService(newDeviceId);

                CardDetails card = cardService.GetCardDetails();
                string advancedDetails = cardService.GetAdvancedCardReaderDetails();
                
                rtb_AdvancedReaderInformation.Text = advancedDetails;

                // If card is null, all four labels still appear, with empty value cells.
                dgv_CardDetails.Rows.Add("Manufacturer:", card?.Manufacturer);
                dgv_CardDetails.Rows.Add("Card Series:", card?.Series);
                dgv_CardDetails.Rows.Add("Serial Number:", card?.SerialNumber);
                dgv_CardDetails.Rows.Add("ATR:", card?.ATR);
            }
            dgv_CardDetails.Refresh();
        }

        public void ClearActiveReaderInfo()
        {
            IMainForm form = UiUtility.GetMainForm(this);
            // An empty string, not null, marks that no reader is active.
            form.ActiveReaderDeviceId = string.Empty;

            dgv_CardDetails.Rows.Clear();
            dgv_CardReaderBasicInformation.Rows.Clear();
            rtb_AdvancedReaderInformation.Text = string.Empty;

            // The card tab is cleared along with this view, so it does not show data for a reader
            // that is no longer selected.
            form.HideAllControlsOnCardTab();
            form.CardDetailsControl.ClearActiveCardInfo();
        }

        private void lnk_ManageCard_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            IMainForm form = UiUtility.GetMainForm(this);
            form.ChangeActiveTab(form.TabCardManagement);
        }
    }
}
