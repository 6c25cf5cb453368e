using System.Windows.Forms;

namespace CardUtility.UI
{
    public partial class CardReaderDetailsControl : UserControl
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            pnl_CardReaderDetails = new System.Windows.Forms.Panel();
            lnk_ManageCard = new System.Windows.Forms.LinkLabel();
            label6 = new System.Windows.Forms.Label();
            pnl_CardDetails = new System.Windows.Forms.Panel();
            dgv_CardDetails = new DataGridView();
            dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            tabControl1 = new System.Windows.Forms.TabControl();
            tabPage1 = new System.Windows.Forms.TabPage();
            pnl_CardReaderBasicInformation = new System.Windows.Forms.Panel();
            dgv_CardReaderBasicInformation = new System.Windows.Forms.DataGridView();
            dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            tabPage2 = new System.Windows.Forms.TabPage();
            pnl_AdvancedReaderInformation = new System.Windows.Forms.Panel();
            rtb_AdvancedReaderInformation = new System.Windows.Forms.RichTextBox();
            label12 = new System.Windows.Forms.Label();
            pnl_CardReaderDetails.SuspendLayout();
            pnl_CardDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dgv_CardDetails).BeginInit();
            tabControl1.SuspendLayout();
            tabPage1.SuspendLayout();
            pnl_CardReaderBasicInformation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dgv_CardReaderBasicInformation).BeginInit();
            tabPage2.SuspendLayout();
            pnl_AdvancedReaderInformation.SuspendLayout();
            SuspendLayout();
            // 
            // pnl_CardReaderDetails
            // 
            pnl_CardReaderDetails.AutoScroll = true;
            pnl_CardReaderDetails.BackColor = System.Drawing.Color.White;
            pnl_CardReaderDetails.Controls.Add(lnk_ManageCard);
            pnl_CardReaderDetails.Controls.Add(label6);
            pnl_CardReaderDetails.Controls.Add(pnl_CardDetails);
            pnl_CardReaderDetails.Controls.Add(tabControl1);
            pnl_CardReaderDetails.Controls.Add(label12);
            pnl_CardReaderDetails.Location = new System.Drawing.Point(8, 8);
            pnl_CardReaderDetails.Name = "pnl_CardReaderDetails";
            pnl_CardReaderDetails.Size = new System.Drawing.Size(639, 484);
            pnl_CardReaderDetails.TabIndex = 2;
            // 
            // lnk_ManageCard
            // 
            lnk_ManageCard.AutoSize = true;
            lnk_ManageCard.Location = new System.Drawing.Point(24, 433);
            lnk_ManageCard.Name = "lnk_ManageCard";
            lnk_ManageCard.Size = new System.Drawing.Size(122, 16);
            lnk_ManageCard.TabIndex = 20;
            lnk_ManageCard.TabStop = true;
            lnk_ManageCard.Text = "Manage Smartcard";
            lnk_ManageCard.LinkClicked += lnk_ManageCard_LinkClicked;
            // 
            // label6
            // 
            label6.Font = new System.Drawing.Font("Segoe UI", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            label6.Location = new System.Drawing.Point(23, 271);
            label6.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(102, 23);
            label6.TabIndex = 18;
            label6.Text = "Card Details";
            label6.AutoSize = true;
            // 
            // pnl_CardDetails
            // 
            pnl_CardDetails.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            pnl_CardDetails.AutoScroll = true;
            pnl_CardDetails.BackColor = System.Drawing.Color.LightGray;
            pnl_CardDetails.Controls.Add(dgv_CardDetails);
            pnl_CardDetails.Location = new System.Drawing.Point(23, 297);
            pnl_CardDetails.Name = "pnl_CardDetails";
            pnl_CardDetails.Padding = new System.Windows.Forms.Padding(1);
            pnl_CardDetails.Size = new System.Drawing.Size(609, 115);
            pnl_CardDetails.TabIndex = 19;
            // 
            // dgv_CardDetails
            // 
            dgv_CardDetails.AllowUserToAddRows = false;
            dgv_CardDetails.AllowUserToDeleteRows = false;
            dgv_CardDetails.AllowUserToResizeColumns = false;
            dgv_CardDetails.AllowUserToResizeRows = false;
            dgv_CardDetails.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            dgv_CardDetails.BackgroundColor = System.Drawing.Color.White;
            dgv_CardDetails.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dgv_CardDetails.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            dgv_CardDetails.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgv_CardDetails.ColumnHeadersVisible = false;
            dgv_CardDetails.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { dataGridViewTextBoxColumn1, dataGridViewTextBoxColumn2 });
            dgv_CardDetails.Location = new System.Drawing.Point(1, 1);
            dgv_CardDetails.Name = "dgv_CardDetails";
            dgv_CardDetails.RowHeadersVisible = false;
            dgv_CardDetails.RowHeadersWidth = 51;
            dgv_CardDetails.RowTemplate.Height = 24;
            dgv_CardDetails.Size = new System.Drawing.Size(549, 98);
            dgv_CardDetails.TabIndex = 1;
            // 
            // dataGridViewTextBoxColumn1
            // 
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle1;
            dataGridViewTextBoxColumn1.FillWeight = 32.08556F;
            dataGridViewTextBoxColumn1.HeaderText = "";
            dataGridViewTextBoxColumn1.MinimumWidth = 6;
            dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            // 
            // dataGridViewTextBoxColumn2
            // 
            dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle2;
            dataGridViewTextBoxColumn2.FillWeight = 167.9144F;
            dataGridViewTextBoxColumn2.HeaderText = "";
            dataGridViewTextBoxColumn2.MinimumWidth = 6;
            dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            // 
            // tabControl1
            // 
            tabControl1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            tabControl1.Controls.Add(tabPage1);
            tabControl1.Controls.Add(tabPage2);
            tabControl1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            tabControl1.Location = new System.Drawing.Point(23, 52);
            tabControl1.Name = "tabControl1";
            tabControl1.SelectedIndex = 0;
            tabControl1.Size = new System.Drawing.Size(613, 195);
            tabControl1.TabIndex = 18;
            // 
            // tabPage1
            // 
            tabPage1.Controls.Add(pnl_CardReaderBasicInformation);
            tabPage1.Location = new System.Drawing.Point(4, 29);
            tabPage1.Name = "tabPage1";
            tabPage1.Padding = new System.Windows.Forms.Padding(3);
            tabPage1.Size = new System.Drawing.Size(605, 162);
            tabPage1.TabIndex = 0;
            tabPage1.Text = "Basic Information";
            tabPage1.UseVisualStyleBackColor = true;
            // 
            // pnl_CardReaderBasicInformation
            // 
            pnl_CardReaderBasicInformation.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            pnl_CardReaderBasicInformation.AutoScroll = true;
            pnl_CardReaderBasicInformation.BackColor = System.Drawing.Color.White;
            pnl_CardReaderBasicInformation.Controls.Add(dgv_CardReaderBasicInformation);
            pnl_CardReaderBasicInformation.Location = new System.Drawing.Point(3, 3);
            pnl_CardReaderBasicInformation.Name = "pnl_CardReaderBasicInformation";
            pnl_CardReaderBasicInformation.Size = new System.Drawing.Size(573, 151);
            pnl_CardReaderBasicInformation.TabIndex = 1;
            // 
            // dgv_CardReaderBasicInformation
            // 
            dgv_CardReaderBasicInformation.AllowUserToAddRows = false;
            dgv_CardReaderBasicInformation.AllowUserToDeleteRows = false;
            dgv_CardReaderBasicInformation.AllowUserToResizeColumns = false;
            dgv_CardReaderBasicInformation.AllowUserToResizeRows = false;
            dgv_CardReaderBasicInformation.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            dgv_CardReaderBasicInformation.BackgroundColor = System.Drawing.Color.White;
            dgv_CardReaderBasicInformation.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dgv_CardReaderBasicInformation.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            dgv_CardReaderBasicInformation.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            dgv_CardReaderBasicInformation.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgv_CardReaderBasicInformation.ColumnHeadersVisible = false;
            dgv_CardReaderBasicInformation.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { dataGridViewTextBoxColumn3, dataGridViewTextBoxColumn4 });
            dgv_CardReaderBasicInformation.Location = new System.Drawing.Point(0, 0);
            dgv_CardReaderBasicInformation.Name = "dgv_CardReaderBasicInformation";
            dgv_CardReaderBasicInformation.RowHeadersVisible = false;
            dgv_CardReaderBasicInformation.RowHeadersWidth = 51;
            dgv_CardReaderBasicInformation.RowTemplate.Height = 24;
            dgv_CardReaderBasicInformation.Size = new System.Drawing.Size(535, 129);
            dgv_CardReaderBasicInformation.TabIndex = 0;
            // 
            // dataGridViewTextBoxColumn3
            // 
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewTextBoxColumn3.DefaultCellStyle = dataGridViewCellStyle3;
            dataGridViewTextBoxColumn3.FillWeight = 32.08556F;
            dataGridViewTextBoxColumn3.HeaderText = "";
            dataGridViewTextBoxColumn3.MinimumWidth = 6;
            dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            // 
            // dataGridViewTextBoxColumn4
            // 
            dataGridViewTextBoxColumn4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewTextBoxColumn4.DefaultCellStyle = dataGridViewCellStyle4;
            dataGridViewTextBoxColumn4.FillWeight = 167.9144F;
            dataGridViewTextBoxColumn4.HeaderText = "";
            dataGridViewTextBoxColumn4.MinimumWidth = 6;
            dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            // 
            // tabPage2
            // 
            tabPage2.Controls.Add(pnl_AdvancedReaderInformation);
            tabPage2.Location = new System.Drawing.Point(4, 29);
            tabPage2.Name = "tabPage2";
            tabPage2.Padding = new System.Windows.Forms.Padding(3);
            tabPage2.Size = new System.Drawing.Size(605, 162);
            tabPage2.TabIndex = 1;
            tabPage2.Text = "Advanced Information";
            tabPage2.UseVisualStyleBackColor = true;
            // 
            // pnl_AdvancedReaderInformation
            // 
            pnl_AdvancedReaderInformation.AutoScroll = true;
            pnl_AdvancedReaderInformation.Controls.Add(rtb_AdvancedReaderInformation);
            pnl_AdvancedReaderInformation.Location = new System.Drawing.Point(3, 3);
            pnl_AdvancedReaderInformation.Name = "pnl_AdvancedReaderInformation";
            pnl_AdvancedReaderInformation.Size = new System.Drawing.Size(531, 165);
            pnl_AdvancedReaderInformation.TabIndex = 0;
            // 
            // rtb_AdvancedReaderInformation
            // 
            rtb_AdvancedReaderInformation.Font = new System.Drawing.Font("Courier New", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            rtb_AdvancedReaderInformation.ForeColor = System.Drawing.Color.Black;
            rtb_AdvancedReaderInformation.Location = new System.Drawing.Point(0, 3);
            rtb_AdvancedReaderInformation.Name = "rtb_AdvancedReaderInformation";
            rtb_AdvancedReaderInformation.Size = new System.Drawing.Size(460, 139);
            rtb_AdvancedReaderInformation.TabIndex = 1;
            rtb_AdvancedReaderInformation.Text = "";
            // 
            // label12
            // 
            label12.Font = new System.Drawing.Font("Segoe UI", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            label12.Location = new System.Drawing.Point(29, 14);
            label12.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            label12.Name = "label12";
            label12.Size = new System.Drawing.Size(160, 23);
            label12.TabIndex = 17;
            label12.Text = "Card Reader Details";
            label12.AutoSize = true;
            // 
            // CardReaderDetailsControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            AutoScroll = true;
            Controls.Add(pnl_CardReaderDetails);
            Name = "CardReaderDetailsControl";
            Size = new System.Drawing.Size(889, 651);
            pnl_CardReaderDetails.ResumeLayout(false);
            pnl_CardReaderDetails.PerformLayout();
            pnl_CardDetails.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)dgv_CardDetails).EndInit();
            tabControl1.ResumeLayout(false);
            tabPage1.ResumeLayout(false);
            pnl_CardReaderBasicInformation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)dgv_CardReaderBasicInformation).EndInit();
            tabPage2.ResumeLayout(false);
            pnl_AdvancedReaderInformation.ResumeLayout(false);
            ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnl_CardReaderDetails;
        private System.Windows.Forms.LinkLabel lnk_ManageCard;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Panel pnl_CardDetails;
        private System.Windows.Forms.DataGridView dgv_CardDetails;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Panel pnl_CardReaderBasicInformation;
        private System.Windows.Forms.DataGridView dgv_CardReaderBasicInformation;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Panel pnl_AdvancedReaderInformation;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.RichTextBox rtb_AdvancedReaderInformation;
    }
}
