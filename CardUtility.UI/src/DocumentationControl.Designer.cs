namespace CardUtility.UI
{
    partial class DocumentationControl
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnl_Documentation = new System.Windows.Forms.Panel();
            this.pic_chart = new System.Windows.Forms.PictureBox();
            this.pic_nhs = new System.Windows.Forms.PictureBox();
            this.rtb_Documentation = new System.Windows.Forms.RichTextBox();
            this.pnl_Documentation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_chart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_nhs)).BeginInit();
            this.SuspendLayout();
            // 
            // pnl_Documentation
            // 
            this.pnl_Documentation.AutoScroll = true;
            this.pnl_Documentation.BackColor = System.Drawing.Color.White;
            this.pnl_Documentation.Controls.Add(this.pic_chart);
            this.pnl_Documentation.Controls.Add(this.pic_nhs);
            this.pnl_Documentation.Controls.Add(this.rtb_Documentation);
            this.pnl_Documentation.Location = new System.Drawing.Point(40, 30);
            this.pnl_Documentation.Name = "pnl_Documentation";
            this.pnl_Documentation.Size = new System.Drawing.Size(738, 436);
            this.pnl_Documentation.TabIndex = 0;
            // 
            // pic_chart
            // 
            this.pic_chart.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.pic_chart.Image = global::CardUtility.Properties.Resources.ReferenceTable;
            this.pic_chart.Location = new System.Drawing.Point(301, 17);
            this.pic_chart.Name = "pic_chart";
            this.pic_chart.Size = new System.Drawing.Size(404, 100);
            this.pic_chart.TabIndex = 2;
            this.pic_chart.TabStop = false;
            // 
            // pic_nhs
            // 
            this.pic_nhs.Image = global::CardUtility.Properties.Resources.NSHE;
            this.pic_nhs.Location = new System.Drawing.Point(31, 17);
            this.pic_nhs.Name = "pic_nhs";
            this.pic_nhs.Size = new System.Drawing.Size(121, 100);
            this.pic_nhs.TabIndex = 1;
            this.pic_nhs.TabStop = false;
            // 
            // rtb_Documentation
            // 
            this.rtb_Documentation.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.rtb_Documentation.Font = new System.Drawing.Font("Segoe UI", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.rtb_Documentation.Location = new System.Drawing.Point(23, 118);
            this.rtb_Documentation.Name = "rtb_Documentation";
            this.rtb_Documentation.Size = new System.Drawing.Size(700, 315);
            this.rtb_Documentation.TabIndex = 0;
            this.rtb_Documentation.Text = "";
            // 
            // DocumentationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnl_Documentation);
            this.Name = "DocumentationControl";
            this.Size = new System.Drawing.Size(1053, 522);
            this.pnl_Documentation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pic_chart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_nhs)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnl_Documentation;
        private System.Windows.Forms.RichTextBox rtb_Documentation;
        private System.Windows.Forms.PictureBox pic_chart;
        private System.Windows.Forms.PictureBox pic_nhs;
    }
}
