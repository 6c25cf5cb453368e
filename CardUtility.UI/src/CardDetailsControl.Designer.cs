namespace CardUtility.UI
{
    partial class CardDetailsControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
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
            this.pnl_CardDetails = new System.Windows.Forms.Panel();
            this.lbl_CardDetails = new System.Windows.Forms.Label();
            this.dgv_CardDetails = new System.Windows.Forms.DataGridView();
            this.CardDetailName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CardDetailValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lnk_AdvancedCardInfo = new System.Windows.Forms.LinkLabel();
            this.lbl_Applets = new System.Windows.Forms.Label();
            this.dgv_Applets = new System.Windows.Forms.DataGridView();
            this.AppletName = new System.Windows.Forms.DataGridViewLinkColumn();
            this.pnl_CardDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_CardDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_Applets)).BeginInit();
            this.SuspendLayout();
            //
            // pnl_CardDetails
            //
            this.pnl_CardDetails.AutoScroll = true;
            this.pnl_CardDetails.BackColor = System.Drawing.Color.White;
            this.pnl_CardDetails.Controls.Add(this.lbl_CardDetails);
            this.pnl_CardDetails.Controls.Add(this.dgv_CardDetails);
            this.pnl_CardDetails.Controls.Add(this.lnk_AdvancedCardInfo);
            this.pnl_CardDetails.Controls.Add(this.lbl_Applets);
            this.pnl_CardDetails.Controls.Add(this.dgv_Applets);
            this.pnl_CardDetails.Location = new System.Drawing.Point(8, 8);
            this.pnl_CardDetails.Name = "pnl_CardDetails";
            this.pnl_CardDetails.Size = new System.Drawing.Size(380, 540);
            this.pnl_CardDetails.TabIndex = 0;
            //
            // lbl_CardDetails
            //
            this.lbl_CardDetails.AutoSize = true;
            this.lbl_CardDetails.Font = new System.Drawing.Font("Segoe UI", 10.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_CardDetails.Location = new System.Drawing.Point(14, 12);
            this.lbl_CardDetails.Name = "lbl_CardDetails";
            this.lbl_CardDetails.Size = new System.Drawing.Size(102, 23);
            this.lbl_CardDetails.TabIndex = 0;
            this.lbl_CardDetails.Text = "Card Details";
            //
            // dgv_CardDetails
            //
            this.dgv_CardDetails.AllowUserToAddRows = false;
            this.dgv_CardDetails.AllowUserToDeleteRows = false;
            this.dgv_CardDetails.AllowUserToResizeRows = false;
            this.dgv_CardDetails.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dgv_CardDetails.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgv_CardDetails.BackgroundColor = System.Drawing.Color.White;
            this.dgv_CardDetails.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgv_CardDetails.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgv_CardDetails.ColumnHeadersVisible = false;
            this.dgv_CardDetails.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.CardDetailName,
            this.CardDetailValue});
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
            this.dgv_CardDetails.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgv_CardDetails.Location = new System.Drawing.Point(14, 44);
            this.dgv_CardDetails.Name = "dgv_CardDetails";
            this.dgv_CardDetails.ReadOnly = true;
            this.dgv_CardDetails.RowHeadersVisible = false;
            this.dgv_CardDetails.RowHeadersWidth = 51;
            this.dgv_CardDetails.RowTemplate.Height = 24;
            this.dgv_CardDetails.Size = new System.Drawing.Size(350, 140);
            this.dgv_CardDetails.TabIndex = 1;
            //
            // CardDetailName
            //
            this.CardDetailName.FillWeight = 40F;
            this.CardDetailName.HeaderText = "";
            this.CardDetailName.MinimumWidth = 6;
            this.CardDetailName.Name = "CardDetailName";
            //
            // CardDetailValue
            //
            this.CardDetailValue.FillWeight = 60F;
            this.CardDetailValue.HeaderText = "";
            this.CardDetailValue.MinimumWidth = 6;
            this.CardDetailValue.Name = "CardDetailValue";
            //
            // lnk_AdvancedCardInfo
            //
            this.lnk_AdvancedCardInfo.AutoSize = true;
            this.lnk_AdvancedCardInfo.Location = new System.Drawing.Point(14, 192);
            this.lnk_AdvancedCardInfo.Name = "lnk_AdvancedCardInfo";
            this.lnk_AdvancedCardInfo.Size = new System.Drawing.Size(180, 16);
            this.lnk_AdvancedCardInfo.TabIndex = 2;
            this.lnk_AdvancedCardInfo.TabStop = true;
            this.lnk_AdvancedCardInfo.Text = "Advanced Card Information";
            this.lnk_AdvancedCardInfo.Visible = false;
            this.lnk_AdvancedCardInfo.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnk_AdvancedCardInfo_LinkClicked);
            //
            // lbl_Applets
            //
            this.lbl_Applets.AutoSize = true;
            this.lbl_Applets.Font = new System.Drawing.Font("Segoe UI", 10.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Applets.Location = new System.Drawing.Point(14, 224);
            this.lbl_Applets.Name = "lbl_Applets";
            this.lbl_Applets.Size = new System.Drawing.Size(67, 23);
            this.lbl_Applets.TabIndex = 3;
            this.lbl_Applets.Text = "Applets";
            //
            // dgv_Applets
            //
            this.dgv_Applets.AllowUserToAddRows = false;
            this.dgv_Applets.AllowUserToDeleteRows = false;
            this.dgv_Applets.AllowUserToResizeRows = false;
            this.dgv_Applets.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dgv_Applets.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgv_Applets.BackgroundColor = System.Drawing.Color.White;
            this.dgv_Applets.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgv_Applets.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgv_Applets.ColumnHeadersVisible = false;
            this.dgv_Applets.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.AppletName});
            this.dgv_Applets.GridColor = System.Drawing.Color.White;
            this.dgv_Applets.Location = new System.Drawing.Point(14, 256);
            this.dgv_Applets.MultiSelect = false;
            this.dgv_Applets.Name = "dgv_Applets";
            this.dgv_Applets.RowHeadersVisible = false;
            this.dgv_Applets.RowHeadersWidth = 51;
            this.dgv_Applets.RowTemplate.Height = 32;
            this.dgv_Applets.Size = new System.Drawing.Size(350, 160);
            this.dgv_Applets.TabIndex = 4;
            this.dgv_Applets.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_Applets_CellContentClick);
            //
            // AppletName
            //
            this.AppletName.ActiveLinkColor = System.Drawing.Color.Purple;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Purple;
            this.AppletName.DefaultCellStyle = dataGridViewCellStyle1;
            this.AppletName.HeaderText = "";
            this.AppletName.LinkColor = System.Drawing.Color.MediumBlue;
            this.AppletName.MinimumWidth = 6;
            this.AppletName.Name = "AppletName";
            this.AppletName.VisitedLinkColor = System.Drawing.Color.MediumBlue;
            //
            // CardDetailsControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnl_CardDetails);
            this.Name = "CardDetailsControl";
            this.Size = new System.Drawing.Size(396, 556);
            this.pnl_CardDetails.ResumeLayout(false);
            this.pnl_CardDetails.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_CardDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_Applets)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnl_CardDetails;
        private System.Windows.Forms.Label lbl_CardDetails;
        private System.Windows.Forms.DataGridView dgv_CardDetails;
        private System.Windows.Forms.DataGridViewTextBoxColumn CardDetailName;
        private System.Windows.Forms.DataGridViewTextBoxColumn CardDetailValue;
        private System.Windows.Forms.LinkLabel lnk_AdvancedCardInfo;
        private System.Windows.Forms.Label lbl_Applets;
        private System.Windows.Forms.DataGridView dgv_Applets;
        private System.Windows.Forms.DataGridViewLinkColumn AppletName;
    }
}
