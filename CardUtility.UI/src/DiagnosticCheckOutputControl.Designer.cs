namespace CardUtility.UI
{
    partial class DiagnosticCheckOutputControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pnl_DiagnosticCheckOutput = new System.Windows.Forms.Panel();
            this.btn_SaveDiagnosticOutput = new System.Windows.Forms.Button();
            this.rtb_DiagnosticOutput = new System.Windows.Forms.RichTextBox();
            this.saveDiagnosticOutput = new System.Windows.Forms.SaveFileDialog();
            this.pnl_DiagnosticCheckOutput.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnl_DiagnosticCheckOutput
            // 
            this.pnl_DiagnosticCheckOutput.BackColor = System.Drawing.Color.White;
            this.pnl_DiagnosticCheckOutput.Controls.Add(this.btn_SaveDiagnosticOutput);
            this.pnl_DiagnosticCheckOutput.Controls.Add(this.rtb_DiagnosticOutput);
            this.pnl_DiagnosticCheckOutput.Location = new System.Drawing.Point(76, 67);
            this.pnl_DiagnosticCheckOutput.Name = "pnl_DiagnosticCheckOutput";
            this.pnl_DiagnosticCheckOutput.Padding = new System.Windows.Forms.Padding(20);
            this.pnl_DiagnosticCheckOutput.Size = new System.Drawing.Size(428, 421);
            this.pnl_DiagnosticCheckOutput.TabIndex = 0;
            // 
            // btn_SaveDiagnosticOutput
            // 
            this.btn_SaveDiagnosticOutput.BackColor = System.Drawing.Color.LightBlue;
            this.btn_SaveDiagnosticOutput.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btn_SaveDiagnosticOutput.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_SaveDiagnosticOutput.Location = new System.Drawing.Point(97, 0);
            this.btn_SaveDiagnosticOutput.Name = "btn_SaveDiagnosticOutput";
            this.btn_SaveDiagnosticOutput.Size = new System.Drawing.Size(230, 49);
            this.btn_SaveDiagnosticOutput.TabIndex = 24;
            this.btn_SaveDiagnosticOutput.Text = "Save Diagnostic Tool Ouput";
            this.btn_SaveDiagnosticOutput.UseVisualStyleBackColor = false;
            this.btn_SaveDiagnosticOutput.Click += new System.EventHandler(this.btn_SaveDiagnosticOutput_Click);
            // 
            // rtb_DiagnosticOutput
            // 
            this.rtb_DiagnosticOutput.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rtb_DiagnosticOutput.Location = new System.Drawing.Point(0, 66);
            this.rtb_DiagnosticOutput.Name = "rtb_DiagnosticOutput";
            this.rtb_DiagnosticOutput.Size = new System.Drawing.Size(428, 355);
            this.rtb_DiagnosticOutput.TabIndex = 0;
            this.rtb_DiagnosticOutput.Text = "";
            this.rtb_DiagnosticOutput.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.rtb_DiagnosticOutput_LinkClicked);
            // 
            // saveDiagnosticOutput
            // 
            this.saveDiagnosticOutput.FileOk += new System.ComponentModel.CancelEventHandler(this.saveDiagnosticOutput_FileOk);
            // 
            // DiagnosticCheckOutputControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnl_DiagnosticCheckOutput);
            this.Name = "DiagnosticCheckOutputControl";
            this.Size = new System.Drawing.Size(567, 560);
            this.pnl_DiagnosticCheckOutput.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel pnl_DiagnosticCheckOutput;
        private System.Windows.Forms.RichTextBox rtb_DiagnosticOutput;
        private System.Windows.Forms.Button btn_SaveDiagnosticOutput;
        private System.Windows.Forms.SaveFileDialog saveDiagnosticOutput;
    }
}
