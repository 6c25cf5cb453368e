/*
 * Lists the key containers found on the card in the active reader, one grid row each, with a
 * checkbox and a clickable name. ShowControl hides the other card-tab controls, shows this one and
 * fills the grid from the card service that the main form's presenter gives for the active reader.
 * Clicking a name reads that container's certificate and shows it in the certificate details
 * control. A flag stops two list loads from overlapping.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using CardUtility.Core;

namespace CardUtility.UI
{
    public partial class KeyContainerListControl : UserControl, IKeyContainerListControl, ICardUtilityControl
    {
        protected static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Set while ShowKeyContainers runs, including across its await. A second call in that time
        /// returns at once rather than clearing and refilling the grid a second time.
        /// </summary>
        private bool _isUpdatingKeyContainerList;

        public KeyContainerListControl()
        {
            this.InitializeComponent();
            // Filling the control overrides the designer's fixed panel location and size, so the
            // grid grows with the control.
            this.pnl_KeyContainers.Dock = System.Windows.Forms.DockStyle.Fill;
        }

        /// <summary>
        /// Number of containers from the last load. It stays 0 after a failed or blank read.
        /// </summary>
        public int KeyContainerCount { get; set; }

        public async Task ShowControl()
        {
            UiUtility.GetMainForm(this).HideOtherControlsOnCardTab(this);

            this.Visible = true;

            await this.ShowKeyContainers();
        }

        public void HideControl()
        {
            this.Visible = false;
        }

        public void SetActiveAppletInUi(SmartCardInfo.IAppletInfo activeApplet)
        {
            // A null applet leaves the label empty.
            this.lbl_ActiveApplet.Text = activeApplet?.Name;
        }

        private async Task ShowKeyContainers()
        {
            if (this._isUpdatingKeyContainerList)
            {
                return;
            }

            this._isUpdatingKeyContainerList = true;

            // Reset before any work so that every early return reports zero containers.
            this.KeyContainerCount = 0;

            try
            {
                var mainForm = UiUtility.GetMainForm(this);
                var readerDeviceId = mainForm.ActiveReaderDeviceId;

                var cardService = mainForm.Presenter.GetCardService(readerDeviceId);

                // The old rows are cleared before the await, so the grid is empty while the header
                // says it is searching.
                this.dgv_KeyContainers.Rows.Clear();
                this.dgv_KeyContainers.Columns["KeyContainerName"].HeaderText = "Searching for Key Containers...";

                var resp = await cardService.GetKeyContainersAsync();

                if (!resp.IsSuccess)
                {
                    this.dgv_KeyContainers.Columns["KeyContainerName"].HeaderText = "Failed to find key containers.  See logs for details.";
                    return;
                }

                // A successful response with null Data is shown as a blank applet, not as an empty
                // list.
                if (resp.Data == null)
                {
                    this.dgv_KeyContainers.Columns["KeyContainerName"].HeaderText = "Blank applet";
                    return;
                }

                this.dgv_KeyContainers.Columns["KeyContainerName"].HeaderText = "Available Key Containers";
                
                foreach (var container in resp.Data)
                {
                    // Each row gets an unchecked checkbox cell and the container value as its name
                    // cell.
                    this.dgv_KeyContainers.Rows.Add(false, container);
                }

                this.KeyContainerCount = resp.Data.Count;

            }
            finally
            {
                // Cleared in finally so that an exception does not block later refreshes.
                this._isUpdatingKeyContainerList = false;
            }

        }

        private async void dgv_KeyContainers_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }

            // Checkbox clicks are made exclusive: every row's box in that column is cleared, then
            // the current row's box is set.
            if (this.dgv_KeyContainers.Rows[e.RowIndex].Cells[e.ColumnIndex] is DataGridViewCheckBoxCell)
            {
                foreach (DataGridViewRow row in this.dgv_KeyContainers.Rows)
                {
                    row.Cells[e.ColumnIndex].Value = false;
                }

                this.dgv_KeyContainers.CurrentRow.Cells[e.ColumnIndex].Value = true;

                return;
            }

            var keyContainerName = string.Empty;
            if (this.dgv_KeyContainers.Rows[e.RowIndex].Cells[e.ColumnIndex] is DataGridViewLinkCell)
            {
                keyContainerName = this.dgv_KeyContainers.Rows[e.RowIndex].Cells[e.ColumnIndex].Value as string;
            }

            await this.ShowCertificate(keyContainerName);
           
        }

        private async Task ShowCertificate(string keyContainerName)
        {
            var mainForm = UiUtility.GetMainForm(this); 

            var readerDeviceId = mainForm.ActiveReaderDeviceId;

            // The details control is shown and given the name before the read, so the chosen
            // container is visible while its certificate loads.
            mainForm.CertificateDetailsControl.ShowControl();

            var cardService = mainForm.Presenter.GetCardService(readerDeviceId);

            mainForm.CertificateDetailsControl.SetKeyContainerName(keyContainerName);
            mainForm.CardDetailsControl.SetCardActiveInUI();

            var resp = await cardService.GetCertificateAsync(keyContainerName);
            // The card is shown as inactive again once the read returns, whether or not it
            // succeeded.
            mainForm.CardDetailsControl.SetCardInactiveInUI();

            if (!resp.IsSuccess)
            {
                // On failure the details control stays visible with only the container name set.
                return;
            }

            var certHandler = new CertificateHandler();
            var certDetails = certHandler.GetCertificateInformation(resp.Data);

            mainForm.CertificateDetailsControl.ShowCertificate(certDetails);

        }

        private async void btn_Refresh_Click(object sender, EventArgs e)
        {
            var mainForm = UiUtility.GetMainForm(this);
            // The refresh goes through the main form's list control and so runs the full
            // ShowControl path again.
            mainForm.CardDetailsControl.ShowAppletLinks();
            await mainForm.KeyContainerListControl.ShowControl();
        }
    }
}
