/*
 * Shows one certificate's details in three tabs: a two-column name/value grid, decoded ASN.1 text
 * and Base64 text. ShowControl hides the other card-tab controls and empties all three views, so
 * it is meant to run before ShowCertificate fills them for the key container named by
 * SetKeyContainerName. The Back link hands the card tab back to the key container list.
 */
using CardUtility.Core;
using CardUtility.Model;
using System.Linq;
using System.Windows.Forms;

namespace CardUtility.UI
{
    public partial class CertificateDetailsControl : UserControl, ICertificateDetailsControl
    {
        public CertificateDetailsControl()
        {
            InitializeComponent();

            // The designer gives fixed sizes and positions; docking to Fill makes the panels, grid
            // and text boxes grow with this control instead.
            pnl_CertInfo.Dock = DockStyle.Fill;

            pnl_Summary.Dock = DockStyle.Fill;
            dgv_Summary.Dock = DockStyle.Fill;

            rtb_ASN1.Dock = DockStyle.Fill;
            pnl_ASN1.Dock = DockStyle.Fill;

            rtb_PEM.Dock = DockStyle.Fill;
            pnl_PEM.Dock = DockStyle.Fill;

            // Anchored to the bottom, Mono lays the link out below the panel, out of reach.
            lnk_Back.Dock = DockStyle.Bottom;
        }

        public void ShowControl()
        {
            UiUtility.GetMainForm(this).HideOtherControlsOnCardTab(this);
            
            // Clearing here keeps the previous certificate's data from showing while the new one
            // is loaded.
            dgv_Summary.DataSource = null;
            rtb_ASN1.Text = string.Empty;
            rtb_PEM.Text = string.Empty;
            Visible = true;
        }
        public void HideControl()
        {
            Visible = false;
        }

        public void SetKeyContainerName(string keyContainerName)
        {
            lbl_KeyContainerName.Text = keyContainerName;
        }

        public void ShowCertificate(CertificateDetails certData)
        {
            // Each entry becomes an object whose property names match the DataPropertyName of the
            // two designer columns, so the key lands in the first column and the value in the
            // second.
            var source = certData.Details.Select(entry => new { CertDataName = entry.Key, CertDataValue = entry.Value }).ToList();

            var bindingSource = new BindingSource();
            bindingSource.DataSource = source;
            dgv_Summary.DataSource = bindingSource;

            // False tells the grid the list's shape is unchanged and only its rows need rereading.
            bindingSource.ResetBindings(false);
            // Mono does not apply the grid's AllCells sizing to data bound after it is shown.
            dgv_Summary.AutoResizeColumn(CertDataName.Index, DataGridViewAutoSizeColumnMode.AllCells);

            rtb_ASN1.Text = certData.Asn1;

            rtb_PEM.Text = certData.Base64;

        }
        private void lnk_Back_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            UiUtility.GetMainForm(this).KeyContainerListControl.ShowControl();

        }
    }
}
