/*
 * Lists the card readers in a link grid and passes the chosen reader's details to the main form's
 * reader details control. Each row's index matches the reader's position in _readers, so a click
 * looks up its reader by row. Each list update rebuilds the rows and then refreshes or clears the
 * active reader's details.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using CardUtility.Core;
using CardUtility.Model;
using CardUtility.Model.Device;

namespace CardUtility.UI
{
    public partial class CardReaderListControl : UserControl, ICardReaderListControl
    {
        /// <summary>
        /// Always non-null, and in the same order as the grid rows.
        /// </summary>
        private List<CardReader> _readers = new List<CardReader>();

        public CardReaderListControl()
        {
            InitializeComponent();
            // Overrides the designer's fixed panel size so the panel fills the control.
            pnl_CardReaderList.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// A null or empty list shows that no reader was found. The active reader's details are
        /// shown afresh, or cleared when that reader is no longer listed.
        /// </summary>
        public void UpdateReaderList(List<CardReader> readers)
        {
            _readers = readers ?? new List<CardReader>();
            dgv_CardReaders.Rows.Clear();

            dgv_CardReaders.Columns["ReaderName"].HeaderText = _readers.Count == 0 ? "No card readers found" : "Card Readers";
            foreach (var reader in _readers)
            {
                dgv_CardReaders.Rows.Add(reader.Name);
            }

            var form = UiUtility.GetMainForm(this);
            // The active reader is matched by device instance ID, so it stays selected when the
            // list is rebuilt around it.
            var activeReader = _readers.Find(reader => reader.Attributes.StrDevInstID == form.ActiveReaderDeviceId);
            if (activeReader == null)
            {
                form.CardReaderDetailsControl.ClearActiveReaderInfo();
                return;
            }

            ShowReaderDetails(activeReader);
        }

        private void dgv_CardReaders_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks report row index -1.
            if (e.RowIndex < 0)
            {
                return;
            }

            UiUtility.ResetLinkColors(dgv_CardReaders, e);
            ShowReaderDetails(_readers[e.RowIndex]);
        }

        private void ShowReaderDetails(CardReader reader)
        {
            var form = UiUtility.GetMainForm(this);
            var readerDeviceId = reader.Attributes.StrDevInstID;

            // Whether the reader has a card is asked afresh on each call rather than stored with
            // the reader.
            form.CardReaderDetailsControl.SetActiveReaderInfo(new ReaderDetails
            {
                ReaderDeviceId = readerDeviceId,
                HasCard = form.Presenter.DoesReaderHaveCard(readerDeviceId),
                ReaderName = reader.Name,
                ReaderType = reader.CardReaderType.ToString()
            });
        }
    }
}
