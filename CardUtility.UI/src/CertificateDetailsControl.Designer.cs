using System.ComponentModel;
using System.Windows.Forms;

namespace CardUtility.UI
{
    partial class CertificateDetailsControl
    {
        private IContainer components = null;
        private Panel pnl_CertInfo;
        private LinkLabel lnk_Back;
        private Label lbl_KeyContainerName;
        private Label lbl_KeyContainerNameText;
        private TabControl tab_Certificate;
        private TabPage tab_Summary;
        private Panel pnl_Summary;
        private DataGridView dgv_Summary;
        private DataGridViewTextBoxColumn CertDataName;
        private DataGridViewTextBoxColumn CertDataValue;
        private TabPage tab_ASN1;
        private Panel pnl_ASN1;
        private RichTextBox rtb_ASN1;
        private TabPage tab_PEM;
        private Panel pnl_PEM;
        private RichTextBox rtb_PEM;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.pnl_CertInfo = new System.Windows.Forms.Panel();
            this.lnk_Back = new System.Windows.Forms.LinkLabel();
            this.lbl_KeyContainerName = new System.Windows.Forms.Label();
            this.lbl_KeyContainerNameText = new System.Windows.Forms.Label();
            this.tab_Certificate = new System.Windows.Forms.TabControl();
            this.tab_Summary = new System.Windows.Forms.TabPage();
            this.pnl_Summary = new System.Windows.Forms.Panel();
            this.dgv_Summary = new System.Windows.Forms.DataGridView();
            this.CertDataName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CertDataValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tab_ASN1 = new System.Windows.Forms.TabPage();
            this.pnl_ASN1 = new System.Windows.Forms.Panel();
            this.rtb_ASN1 = new System.Windows.Forms.RichTextBox();
            this.tab_PEM = new System.Windows.Forms.TabPage();
            this.pnl_PEM = new System.Windows.Forms.Panel();
            this.rtb_PEM = new System.Windows.Forms.RichTextBox();
            this.pnl_CertInfo.SuspendLayout();
            this.tab_Certificate.SuspendLayout();
            this.tab_Summary.SuspendLayout();
            this.pnl_Summary.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_Summary)).BeginInit();
            this.tab_ASN1.SuspendLayout();
            this.pnl_ASN1.SuspendLayout();
            this.tab_PEM.SuspendLayout();
            this.pnl_PEM.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnl_CertInfo
            // 
            this.pnl_CertInfo.AutoScroll = true;
            this.pnl_CertInfo.BackColor = System.Drawing.Color.White;
            this.pnl_CertInfo.Controls.Add(this.lnk_Back);
            this.pnl_CertInfo.Controls.Add(this.lbl_KeyContainerName);
            this.pnl_CertInfo.Controls.Add(this.lbl_KeyContainerNameText);
            this.pnl_CertInfo.Controls.Add(this.tab_Certificate);
            this.pnl_CertInfo.Location = new System.Drawing.Point(15, 24);
            this.pnl_CertInfo.Name = "pnl_CertInfo";
            this.pnl_CertInfo.Size = new System.Drawing.Size(822, 247);
            this.pnl_CertInfo.TabIndex = 3;
            // 
            // lnk_Back
            // 
            this.lnk_Back.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lnk_Back.AutoSize = true;
            this.lnk_Back.Font = new System.Drawing.Font("Segoe UI", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lnk_Back.Location = new System.Drawing.Point(11, 209);
            this.lnk_Back.Name = "lnk_Back";
            this.lnk_Back.Size = new System.Drawing.Size(45, 23);
            this.lnk_Back.TabIndex = 14;
            this.lnk_Back.TabStop = true;
            this.lnk_Back.Text = "Back";
            this.lnk_Back.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnk_Back_LinkClicked);
            // 
            // lbl_KeyContainerName
            // 
            this.lbl_KeyContainerName.AutoSize = true;
            this.lbl_KeyContainerName.Location = new System.Drawing.Point(245, 9);
            this.lbl_KeyContainerName.Name = "lbl_KeyContainerName";
            this.lbl_KeyContainerName.Size = new System.Drawing.Size(133, 16);
            this.lbl_KeyContainerName.TabIndex = 7;
            this.lbl_KeyContainerName.Text = "Key Container Name ";
            // 
            // lbl_KeyContainerNameText
            // 
            this.lbl_KeyContainerNameText.AutoSize = true;
            this.lbl_KeyContainerNameText.Location = new System.Drawing.Point(12, 9);
            this.lbl_KeyContainerNameText.Name = "lbl_KeyContainerNameText";
            this.lbl_KeyContainerNameText.Size = new System.Drawing.Size(171, 16);
            this.lbl_KeyContainerNameText.TabIndex = 6;
            this.lbl_KeyContainerNameText.Text = "Certificate in Key Container: ";
            // 
            // tab_Certificate
            // 
            this.tab_Certificate.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tab_Certificate.Controls.Add(this.tab_Summary);
            this.tab_Certificate.Controls.Add(this.tab_ASN1);
            this.tab_Certificate.Controls.Add(this.tab_PEM);
            this.tab_Certificate.Location = new System.Drawing.Point(4, 51);
            this.tab_Certificate.Name = "tab_Certificate";
            this.tab_Certificate.SelectedIndex = 0;
            this.tab_Certificate.Size = new System.Drawing.Size(818, 143);
            this.tab_Certificate.TabIndex = 0;
            // 
            // tab_Summary
            // 
            this.tab_Summary.Controls.Add(this.pnl_Summary);
            this.tab_Summary.Location = new System.Drawing.Point(4, 25);
            this.tab_Summary.Name = "tab_Summary";
            this.tab_Summary.Padding = new System.Windows.Forms.Padding(3);
            this.tab_Summary.Size = new System.Drawing.Size(810, 114);
            this.tab_Summary.TabIndex = 0;
            this.tab_Summary.Text = "Summary";
            this.tab_Summary.UseVisualStyleBackColor = true;
            // 
            // pnl_Summary
            // 
            this.pnl_Summary.AutoScroll = true;
            this.pnl_Summary.Controls.Add(this.dgv_Summary);
            this.pnl_Summary.Location = new System.Drawing.Point(8, 6);
            this.pnl_Summary.Name = "pnl_Summary";
            this.pnl_Summary.Size = new System.Drawing.Size(546, 95);
            this.pnl_Summary.TabIndex = 0;
            // 
            // dgv_Summary
            // 
            this.dgv_Summary.AllowUserToAddRows = false;
            this.dgv_Summary.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgv_Summary.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dgv_Summary.BackgroundColor = System.Drawing.Color.White;
            this.dgv_Summary.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgv_Summary.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_Summary.ColumnHeadersVisible = false;
            this.dgv_Summary.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.CertDataName,
            this.CertDataValue});
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Segoe UI", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgv_Summary.DefaultCellStyle = dataGridViewCellStyle1;
            this.dgv_Summary.Location = new System.Drawing.Point(18, 9);
            this.dgv_Summary.Name = "dgv_Summary";
            this.dgv_Summary.RowHeadersVisible = false;
            this.dgv_Summary.RowHeadersWidth = 51;
            this.dgv_Summary.RowTemplate.Height = 24;
            this.dgv_Summary.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dgv_Summary.Size = new System.Drawing.Size(368, 77);
            this.dgv_Summary.TabIndex = 0;
            // 
            // CertDataName
            // 
            this.CertDataName.DataPropertyName = "CertDataName";
            this.CertDataName.FillWeight = 53.47594F;
            this.CertDataName.HeaderText = "";
            this.CertDataName.MinimumWidth = 6;
            this.CertDataName.Name = "CertDataName";
            this.CertDataName.Width = 24;
            // 
            // CertDataValue
            // 
            this.CertDataValue.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.CertDataValue.DataPropertyName = "CertDataValue";
            this.CertDataValue.FillWeight = 146.5241F;
            this.CertDataValue.HeaderText = "";
            this.CertDataValue.MinimumWidth = 6;
            this.CertDataValue.Name = "CertDataValue";
            // 
            // tab_ASN1
            // 
            this.tab_ASN1.Controls.Add(this.pnl_ASN1);
            this.tab_ASN1.Location = new System.Drawing.Point(4, 25);
            this.tab_ASN1.Name = "tab_ASN1";
            this.tab_ASN1.Padding = new System.Windows.Forms.Padding(3);
            this.tab_ASN1.Size = new System.Drawing.Size(810, 114);
            this.tab_ASN1.TabIndex = 1;
            this.tab_ASN1.Text = "Decoded ASN.1";
            this.tab_ASN1.UseVisualStyleBackColor = true;
            // 
            // pnl_ASN1
            // 
            this.pnl_ASN1.AutoScroll = true;
            this.pnl_ASN1.Controls.Add(this.rtb_ASN1);
            this.pnl_ASN1.Location = new System.Drawing.Point(16, 6);
            this.pnl_ASN1.Name = "pnl_ASN1";
            this.pnl_ASN1.Size = new System.Drawing.Size(546, 95);
            this.pnl_ASN1.TabIndex = 1;
            // 
            // rtb_ASN1
            // 
            this.rtb_ASN1.Font = new System.Drawing.Font("Courier New", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rtb_ASN1.Location = new System.Drawing.Point(10, 16);
            this.rtb_ASN1.Name = "rtb_ASN1";
            this.rtb_ASN1.Size = new System.Drawing.Size(349, 70);
            this.rtb_ASN1.TabIndex = 0;
            this.rtb_ASN1.Text = "";
            // 
            // tab_PEM
            // 
            this.tab_PEM.Controls.Add(this.pnl_PEM);
            this.tab_PEM.Location = new System.Drawing.Point(4, 25);
            this.tab_PEM.Name = "tab_PEM";
            this.tab_PEM.Size = new System.Drawing.Size(810, 114);
            this.tab_PEM.TabIndex = 2;
            this.tab_PEM.Text = "PEM format";
            this.tab_PEM.UseVisualStyleBackColor = true;
            // 
            // pnl_PEM
            // 
            this.pnl_PEM.AutoScroll = true;
            this.pnl_PEM.Controls.Add(this.rtb_PEM);
            this.pnl_PEM.Location = new System.Drawing.Point(7, 9);
            this.pnl_PEM.Name = "pnl_PEM";
            this.pnl_PEM.Size = new System.Drawing.Size(546, 95);
            this.pnl_PEM.TabIndex = 2;
            // 
            // rtb_PEM
            // 
            this.rtb_PEM.Font = new System.Drawing.Font("Courier New", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rtb_PEM.Location = new System.Drawing.Point(3, 13);
            this.rtb_PEM.Name = "rtb_PEM";
            this.rtb_PEM.Size = new System.Drawing.Size(349, 70);
            this.rtb_PEM.TabIndex = 1;
            this.rtb_PEM.Text = "";
            // 
            // CertificateDetailsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnl_CertInfo);
            this.Name = "CertificateListControl";
            this.Size = new System.Drawing.Size(1063, 539);
            this.pnl_CertInfo.ResumeLayout(false);
            this.pnl_CertInfo.PerformLayout();
            this.tab_Certificate.ResumeLayout(false);
            this.tab_Summary.ResumeLayout(false);
            this.pnl_Summary.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_Summary)).EndInit();
            this.tab_ASN1.ResumeLayout(false);
            this.pnl_ASN1.ResumeLayout(false);
            this.tab_PEM.ResumeLayout(false);
            this.pnl_PEM.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
