using System.ComponentModel;
using System.Windows.Forms;

namespace CardUtility.UI
{
    partial class DiagnosticCheckControl
    {
        private IContainer components = null;
        private Panel pnl_DiagnosticCheck;
        private Button btn_DiagnosticCheck;
        private RichTextBox rtb_DiagnosticUserUpdates;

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
            this.pnl_DiagnosticCheck = new System.Windows.Forms.Panel();
            this.rtb_DiagnosticUserUpdates = new System.Windows.Forms.RichTextBox();
            this.btn_DiagnosticCheck = new System.Windows.Forms.Button();
            this.pnl_DiagnosticCheck.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnl_DiagnosticCheck
            // 
            this.pnl_DiagnosticCheck.AutoScroll = true;
            this.pnl_DiagnosticCheck.BackColor = System.Drawing.Color.White;
            this.pnl_DiagnosticCheck.Controls.Add(this.rtb_DiagnosticUserUpdates);
            this.pnl_DiagnosticCheck.Controls.Add(this.btn_DiagnosticCheck);
            this.pnl_DiagnosticCheck.Location = new System.Drawing.Point(116, 49);
            this.pnl_DiagnosticCheck.Name = "pnl_DiagnosticCheck";
            this.pnl_DiagnosticCheck.Size = new System.Drawing.Size(469, 495);
            this.pnl_DiagnosticCheck.TabIndex = 0;
            // 
            // rtb_DiagnosticUserUpdates
            // 
            this.rtb_DiagnosticUserUpdates.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rtb_DiagnosticUserUpdates.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtb_DiagnosticUserUpdates.Location = new System.Drawing.Point(84, 96);
            this.rtb_DiagnosticUserUpdates.Name = "rtb_DiagnosticUserUpdates";
            this.rtb_DiagnosticUserUpdates.Size = new System.Drawing.Size(352, 396);
            this.rtb_DiagnosticUserUpdates.TabIndex = 25;
            this.rtb_DiagnosticUserUpdates.Text = "";
            // 
            // btn_DiagnosticCheck
            // 
            this.btn_DiagnosticCheck.BackColor = System.Drawing.Color.LightBlue;
            this.btn_DiagnosticCheck.Enabled = false;
            this.btn_DiagnosticCheck.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btn_DiagnosticCheck.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_DiagnosticCheck.Location = new System.Drawing.Point(84, 33);
            this.btn_DiagnosticCheck.Name = "btn_DiagnosticCheck";
            this.btn_DiagnosticCheck.Size = new System.Drawing.Size(216, 46);
            this.btn_DiagnosticCheck.TabIndex = 24;
            this.btn_DiagnosticCheck.Text = "Run Diagnostic Check";
            this.btn_DiagnosticCheck.UseVisualStyleBackColor = false;
            this.btn_DiagnosticCheck.Click += new System.EventHandler(this.btn_DiagnosticCheck_Click);
            // 
            // DiagnosticCheckControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnl_DiagnosticCheck);
            this.Name = "DiagnosticCheckControl";
            this.Size = new System.Drawing.Size(672, 612);
            this.pnl_DiagnosticCheck.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
