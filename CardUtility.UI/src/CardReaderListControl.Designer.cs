namespace CardUtility.UI
{
    partial class CardReaderListControl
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
            this.pnl_CardReaderList = new System.Windows.Forms.Panel();
            this.dgv_CardReaders = new System.Windows.Forms.DataGridView();
            this.ReaderName = new System.Windows.Forms.DataGridViewLinkColumn();
            this.pnl_CardReaderList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_CardReaders)).BeginInit();
            this.SuspendLayout();
            //
            // pnl_CardReaderList
            //
            this.pnl_CardReaderList.AutoScroll = true;
            this.pnl_CardReaderList.BackColor = System.Drawing.Color.White;
            this.pnl_CardReaderList.Controls.Add(this.dgv_CardReaders);
            this.pnl_CardReaderList.Location = new System.Drawing.Point(8, 8);
            this.pnl_CardReaderList.Name = "pnl_CardReaderList";
            this.pnl_CardReaderList.Size = new System.Drawing.Size(300, 450);
            this.pnl_CardReaderList.TabIndex = 0;
            //
            // dgv_CardReaders
            //
            this.dgv_CardReaders.AllowUserToAddRows = false;
            this.dgv_CardReaders.AllowUserToDeleteRows = false;
            this.dgv_CardReaders.AllowUserToResizeColumns = false;
            this.dgv_CardReaders.AllowUserToResizeRows = false;
            this.dgv_CardReaders.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgv_CardReaders.BackgroundColor = System.Drawing.Color.White;
            this.dgv_CardReaders.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgv_CardReaders.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Segoe UI", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Black;
            this.dgv_CardReaders.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgv_CardReaders.ColumnHeadersHeight = 50;
            this.dgv_CardReaders.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ReaderName});
            this.dgv_CardReaders.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv_CardReaders.EnableHeadersVisualStyles = false;
            this.dgv_CardReaders.GridColor = System.Drawing.Color.White;
            this.dgv_CardReaders.MultiSelect = false;
            this.dgv_CardReaders.Name = "dgv_CardReaders";
            this.dgv_CardReaders.RowHeadersVisible = false;
            this.dgv_CardReaders.RowHeadersWidth = 51;
            this.dgv_CardReaders.RowTemplate.Height = 40;
            this.dgv_CardReaders.TabIndex = 0;
            this.dgv_CardReaders.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CardReaders_CellContentClick);
            //
            // ReaderName
            //
            this.ReaderName.ActiveLinkColor = System.Drawing.Color.Purple;
            this.ReaderName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Segoe UI", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Purple;
            this.ReaderName.DefaultCellStyle = dataGridViewCellStyle2;
            this.ReaderName.HeaderText = "Searching for Card Readers...";
            this.ReaderName.LinkColor = System.Drawing.Color.MediumBlue;
            this.ReaderName.MinimumWidth = 6;
            this.ReaderName.Name = "ReaderName";
            this.ReaderName.VisitedLinkColor = System.Drawing.Color.MediumBlue;
            //
            // CardReaderListControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnl_CardReaderList);
            this.Name = "CardReaderListControl";
            this.Size = new System.Drawing.Size(316, 468);
            this.pnl_CardReaderList.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_CardReaders)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnl_CardReaderList;
        private System.Windows.Forms.DataGridView dgv_CardReaders;
        private System.Windows.Forms.DataGridViewLinkColumn ReaderName;
    }
}
