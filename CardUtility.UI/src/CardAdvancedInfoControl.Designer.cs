namespace CardUtility.UI
{
    partial class CardAdvancedInfoControl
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
            this.pnl_CardAdvancedInfo = new System.Windows.Forms.Panel();
            this.rtb_CardAdvancedInfo = new System.Windows.Forms.RichTextBox();
            this.lbl_CardAdvancedInfo = new System.Windows.Forms.Label();
            this.pnl_CardAdvancedInfo.SuspendLayout();
            this.SuspendLayout();
            //
            // pnl_CardAdvancedInfo
            //
            this.pnl_CardAdvancedInfo.BackColor = System.Drawing.Color.White;
            this.pnl_CardAdvancedInfo.Controls.Add(this.rtb_CardAdvancedInfo);
            this.pnl_CardAdvancedInfo.Controls.Add(this.lbl_CardAdvancedInfo);
            this.pnl_CardAdvancedInfo.Location = new System.Drawing.Point(8, 8);
            this.pnl_CardAdvancedInfo.Name = "pnl_CardAdvancedInfo";
            this.pnl_CardAdvancedInfo.Padding = new System.Windows.Forms.Padding(14);
            this.pnl_CardAdvancedInfo.Size = new System.Drawing.Size(600, 400);
            this.pnl_CardAdvancedInfo.TabIndex = 0;
            //
            // rtb_CardAdvancedInfo
            //
            this.rtb_CardAdvancedInfo.BackColor = System.Drawing.Color.White;
            this.rtb_CardAdvancedInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtb_CardAdvancedInfo.Location = new System.Drawing.Point(14, 44);
            this.rtb_CardAdvancedInfo.Name = "rtb_CardAdvancedInfo";
            this.rtb_CardAdvancedInfo.ReadOnly = true;
            this.rtb_CardAdvancedInfo.Size = new System.Drawing.Size(570, 340);
            this.rtb_CardAdvancedInfo.TabIndex = 1;
            this.rtb_CardAdvancedInfo.Text = "";
            //
            // lbl_CardAdvancedInfo
            //
            this.lbl_CardAdvancedInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbl_CardAdvancedInfo.Font = new System.Drawing.Font("Segoe UI", 10.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_CardAdvancedInfo.Name = "lbl_CardAdvancedInfo";
            this.lbl_CardAdvancedInfo.Size = new System.Drawing.Size(570, 30);
            this.lbl_CardAdvancedInfo.TabIndex = 0;
            this.lbl_CardAdvancedInfo.Text = "Advanced Card Information";
            //
            // CardAdvancedInfoControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnl_CardAdvancedInfo);
            this.Name = "CardAdvancedInfoControl";
            this.Size = new System.Drawing.Size(616, 416);
            this.pnl_CardAdvancedInfo.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnl_CardAdvancedInfo;
        private System.Windows.Forms.RichTextBox rtb_CardAdvancedInfo;
        private System.Windows.Forms.Label lbl_CardAdvancedInfo;
    }
}
