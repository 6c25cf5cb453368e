namespace CardUtility.UI
{
    partial class MiddlewareInfoControl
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
            this.pnl_MiddlewareInfo = new System.Windows.Forms.Panel();
            this.dgv_InstalledMiddleware = new System.Windows.Forms.DataGridView();
            this.dgv_InstalledMiddlewareName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgv_InstalledMiddlewareValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgv_CardSeries = new System.Windows.Forms.DataGridView();
            this.dgv_CardSeriesName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgv_CardSeriesValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnl_MiddlewareInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_InstalledMiddleware)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_CardSeries)).BeginInit();
            this.SuspendLayout();
            //
            // pnl_MiddlewareInfo
            //
            this.pnl_MiddlewareInfo.BackColor = System.Drawing.Color.White;
            this.pnl_MiddlewareInfo.Controls.Add(this.dgv_CardSeries);
            this.pnl_MiddlewareInfo.Controls.Add(this.dgv_InstalledMiddleware);
            this.pnl_MiddlewareInfo.Location = new System.Drawing.Point(0, 0);
            this.pnl_MiddlewareInfo.Name = "pnl_MiddlewareInfo";
            this.pnl_MiddlewareInfo.Padding = new System.Windows.Forms.Padding(8);
            this.pnl_MiddlewareInfo.Size = new System.Drawing.Size(1300, 170);
            this.pnl_MiddlewareInfo.TabIndex = 0;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Black;
            //
            // dgv_InstalledMiddleware
            //
            this.dgv_InstalledMiddleware.AllowUserToAddRows = false;
            this.dgv_InstalledMiddleware.AllowUserToDeleteRows = false;
            this.dgv_InstalledMiddleware.AllowUserToResizeRows = false;
            this.dgv_InstalledMiddleware.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgv_InstalledMiddleware.BackgroundColor = System.Drawing.Color.White;
            this.dgv_InstalledMiddleware.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgv_InstalledMiddleware.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgv_InstalledMiddleware.ColumnHeadersVisible = false;
            this.dgv_InstalledMiddleware.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgv_InstalledMiddlewareName,
            this.dgv_InstalledMiddlewareValue});
            this.dgv_InstalledMiddleware.DefaultCellStyle = dataGridViewCellStyle1;
            this.dgv_InstalledMiddleware.Dock = System.Windows.Forms.DockStyle.Left;
            this.dgv_InstalledMiddleware.Name = "dgv_InstalledMiddleware";
            this.dgv_InstalledMiddleware.ReadOnly = true;
            this.dgv_InstalledMiddleware.RowHeadersVisible = false;
            this.dgv_InstalledMiddleware.RowHeadersWidth = 51;
            this.dgv_InstalledMiddleware.RowTemplate.Height = 24;
            this.dgv_InstalledMiddleware.Size = new System.Drawing.Size(640, 170);
            this.dgv_InstalledMiddleware.TabIndex = 0;
            //
            // dgv_InstalledMiddlewareName
            //
            this.dgv_InstalledMiddlewareName.HeaderText = "";
            this.dgv_InstalledMiddlewareName.MinimumWidth = 6;
            this.dgv_InstalledMiddlewareName.Name = "dgv_InstalledMiddlewareName";
            //
            // dgv_InstalledMiddlewareValue
            //
            this.dgv_InstalledMiddlewareValue.HeaderText = "";
            this.dgv_InstalledMiddlewareValue.MinimumWidth = 6;
            this.dgv_InstalledMiddlewareValue.Name = "dgv_InstalledMiddlewareValue";
            //
            // dgv_CardSeries
            //
            this.dgv_CardSeries.AllowUserToAddRows = false;
            this.dgv_CardSeries.AllowUserToDeleteRows = false;
            this.dgv_CardSeries.AllowUserToResizeRows = false;
            this.dgv_CardSeries.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgv_CardSeries.BackgroundColor = System.Drawing.Color.White;
            this.dgv_CardSeries.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgv_CardSeries.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgv_CardSeries.ColumnHeadersVisible = false;
            this.dgv_CardSeries.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgv_CardSeriesName,
            this.dgv_CardSeriesValue});
            this.dgv_CardSeries.DefaultCellStyle = dataGridViewCellStyle1;
            this.dgv_CardSeries.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv_CardSeries.Name = "dgv_CardSeries";
            this.dgv_CardSeries.ReadOnly = true;
            this.dgv_CardSeries.RowHeadersVisible = false;
            this.dgv_CardSeries.RowHeadersWidth = 51;
            this.dgv_CardSeries.RowTemplate.Height = 24;
            this.dgv_CardSeries.Size = new System.Drawing.Size(640, 170);
            this.dgv_CardSeries.TabIndex = 1;
            //
            // dgv_CardSeriesName
            //
            this.dgv_CardSeriesName.HeaderText = "";
            this.dgv_CardSeriesName.MinimumWidth = 6;
            this.dgv_CardSeriesName.Name = "dgv_CardSeriesName";
            //
            // dgv_CardSeriesValue
            //
            this.dgv_CardSeriesValue.HeaderText = "";
            this.dgv_CardSeriesValue.MinimumWidth = 6;
            this.dgv_CardSeriesValue.Name = "dgv_CardSeriesValue";
            //
            // MiddlewareInfoControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.pnl_MiddlewareInfo);
            this.Name = "MiddlewareInfoControl";
            this.Size = new System.Drawing.Size(1300, 170);
            this.pnl_MiddlewareInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_InstalledMiddleware)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_CardSeries)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnl_MiddlewareInfo;
        private System.Windows.Forms.DataGridView dgv_InstalledMiddleware;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgv_InstalledMiddlewareName;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgv_InstalledMiddlewareValue;
        private System.Windows.Forms.DataGridView dgv_CardSeries;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgv_CardSeriesName;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgv_CardSeriesValue;
    }
}
