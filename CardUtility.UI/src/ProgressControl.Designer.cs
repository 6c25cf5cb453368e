namespace CardUtility.UI
{
    partial class ProgressControl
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
            this.pnl_Progress = new System.Windows.Forms.Panel();
            this.lbl_Title = new System.Windows.Forms.Label();
            this.lbl_Status = new System.Windows.Forms.Label();
            this.lbl_Error = new System.Windows.Forms.Label();
            this.pnl_Progress.SuspendLayout();
            this.SuspendLayout();
            //
            // pnl_Progress
            //
            this.pnl_Progress.BackColor = System.Drawing.Color.White;
            this.pnl_Progress.Controls.Add(this.lbl_Title);
            this.pnl_Progress.Controls.Add(this.lbl_Status);
            this.pnl_Progress.Controls.Add(this.lbl_Error);
            this.pnl_Progress.Location = new System.Drawing.Point(8, 8);
            this.pnl_Progress.Name = "pnl_Progress";
            this.pnl_Progress.Size = new System.Drawing.Size(360, 130);
            this.pnl_Progress.TabIndex = 0;
            //
            // lbl_Title
            //
            this.lbl_Title.AutoSize = true;
            this.lbl_Title.Font = new System.Drawing.Font("Segoe UI", 10.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Title.Location = new System.Drawing.Point(14, 12);
            this.lbl_Title.Name = "lbl_Title";
            this.lbl_Title.Size = new System.Drawing.Size(0, 23);
            this.lbl_Title.TabIndex = 0;
            //
            // lbl_Status
            //
            this.lbl_Status.AutoSize = true;
            this.lbl_Status.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Status.Location = new System.Drawing.Point(14, 48);
            this.lbl_Status.Name = "lbl_Status";
            this.lbl_Status.Size = new System.Drawing.Size(0, 20);
            this.lbl_Status.TabIndex = 1;
            //
            // lbl_Error
            //
            this.lbl_Error.AutoSize = true;
            this.lbl_Error.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Error.ForeColor = System.Drawing.Color.Red;
            this.lbl_Error.Location = new System.Drawing.Point(14, 80);
            this.lbl_Error.Name = "lbl_Error";
            this.lbl_Error.Size = new System.Drawing.Size(0, 20);
            this.lbl_Error.TabIndex = 2;
            //
            // ProgressControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnl_Progress);
            this.Name = "ProgressControl";
            this.Size = new System.Drawing.Size(376, 146);
            this.pnl_Progress.ResumeLayout(false);
            this.pnl_Progress.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnl_Progress;
        private System.Windows.Forms.Label lbl_Title;
        private System.Windows.Forms.Label lbl_Status;
        private System.Windows.Forms.Label lbl_Error;
    }
}
