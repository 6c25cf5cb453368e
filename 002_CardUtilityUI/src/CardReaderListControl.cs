using System.Collections.Generic;
using System.Windows.Forms;
using CardUtility.Core;
using CardUtility.Model;
using CardUtility.Model.Device;

namespace CardUtility.UI
{
    public partial class CardReaderListControl : UserControl, ICardReaderListControl
    {
        private List<CardReader> _readers = new List<CardReader>();

        public CardReaderListControl()
        {
            InitializeComponent();
            // Overrides the designer's fixed panel size so the panel fills the control.
            pnl_CardReaderList.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// A null or empty list shows that no reader was found and clears the reader details.
        /// </summary>
        public void UpdateReaderList(List<CardReader> readers)
        {
            _readers = readers ?? new List<CardReader>();
            dgv_CardReaders.Rows.Clear();

            if (_readers.Count == 0)
            {
                dgv_CardReaders.Columns["ReaderName"].HeaderText = "No card readers found";
                UiUtility.GetMainForm(this).CardReaderDetailsControl.ClearActiveReaderInfo();
                return;
            }

            dgv_CardReaders.Columns["ReaderName"].HeaderText = "Card Readers";
            foreach (var reader in _readers)
            {
                dgv_CardReaders.Rows.Add(reader.Name);
            }
        }

        private void dgv_CardReaders_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks report row index -1.
            if (e.RowIndex < 0)
            {
                return;
            }

            UiUtility.ResetLinkColors(dgv_CardReaders, e);

            var form = UiUtility.GetMainForm(this);
            var reader = _readers[e.RowIndex];
            var readerDeviceId = reader.Attributes.StrDevInstID;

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
