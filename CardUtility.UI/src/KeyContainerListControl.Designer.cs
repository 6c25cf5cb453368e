namespace CardUtility.UI
{
    partial class KeyContainerListControl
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            this.pnl_KeyContainers = new System.Windows.Forms.Panel();
            this.btn_Refresh = new System.Windows.Forms.Button();
            this.lbl_ActiveApplet = new System.Windows.Forms.Label();
            this.lbl_ActiveAppletText = new System.Windows.Forms.Label();
            this.dgv_KeyContainers = new System.Windows.Forms.DataGridView();
            this.ContainerSelected = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.KeyContainerName = new System.Windows.Forms.DataGridViewLinkColumn();
            this.pnl_KeyContainers.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_KeyContainers)).BeginInit();
            this.SuspendLayout();
            //
            // pnl_KeyContainers
            //
            this.pnl_KeyContainers.AutoScroll = true;
            this.pnl_KeyContainers.BackColor = System.Drawing.Color.White;
            this.pnl_KeyContainers.Controls.Add(this.btn_Refresh);
            this.pnl_KeyContainers.Controls.Add(this.lbl_ActiveApplet);
            this.pnl_KeyContainers.Controls.Add(this.lbl_ActiveAppletText);
            this.pnl_KeyContainers.Controls.Add(this.dgv_KeyContainers);
            this.pnl_KeyContainers.Location = new System.Drawing.Point(23, 28);
            this.pnl_KeyContainers.Name = "pnl_KeyContainers";
            this.pnl_KeyContainers.Size = new System.Drawing.Size(862, 263);
            this.pnl_KeyContainers.TabIndex = 2;
            //
            // btn_Refresh
            //
            this.btn_Refresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Refresh.BackColor = System.Drawing.Color.LightBlue;
            this.btn_Refresh.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btn_Refresh.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_Refresh.Location = new System.Drawing.Point(737, 202);
            this.btn_Refresh.Name = "btn_Refresh";
            this.btn_Refresh.Size = new System.Drawing.Size(108, 46);
            this.btn_Refresh.TabIndex = 22;
            this.btn_Refresh.Text = "Refresh";
            this.btn_Refresh.UseVisualStyleBackColor = false;
            this.btn_Refresh.Click += new System.EventHandler(this.btn_Refresh_Click);
            //
            // lbl_ActiveApplet
            //
            this.lbl_ActiveApplet.AutoSize = true;
            this.lbl_ActiveApplet.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_ActiveApplet.Location = new System.Drawing.Point(140, 16);
            this.lbl_ActiveApplet.Name = "lbl_ActiveApplet";
            this.lbl_ActiveApplet.Size = new System.Drawing.Size(106, 20);
            this.lbl_ActiveApplet.TabIndex = 21;
            this.lbl_ActiveApplet.Text = "Active Applet: ";
            //
            // lbl_ActiveAppletText
            //
            this.lbl_ActiveAppletText.AutoSize = true;
            this.lbl_ActiveAppletText.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_ActiveAppletText.Location = new System.Drawing.Point(14, 16);
            this.lbl_ActiveAppletText.Name = "lbl_ActiveAppletText";
            this.lbl_ActiveAppletText.Size = new System.Drawing.Size(106, 20);
            this.lbl_ActiveAppletText.TabIndex = 5;
            this.lbl_ActiveAppletText.Text = "Active Applet: ";
            //
            // dgv_KeyContainers
            //
            this.dgv_KeyContainers.AllowUserToAddRows = false;
            this.dgv_KeyContainers.AllowUserToDeleteRows = false;
            this.dgv_KeyContainers.AllowUserToResizeColumns = false;
            this.dgv_KeyContainers.AllowUserToResizeRows = false;
            this.dgv_KeyContainers.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dgv_KeyContainers.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgv_KeyContainers.BackgroundColor = System.Drawing.Color.White;
            this.dgv_KeyContainers.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgv_KeyContainers.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Segoe UI", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgv_KeyContainers.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgv_KeyContainers.ColumnHeadersHeight = 50;
            this.dgv_KeyContainers.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ContainerSelected,
            this.KeyContainerName});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Segoe UI", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgv_KeyContainers.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgv_KeyContainers.EnableHeadersVisualStyles = false;
            this.dgv_KeyContainers.GridColor = System.Drawing.Color.White;
            this.dgv_KeyContainers.Location = new System.Drawing.Point(16, 44);
            this.dgv_KeyContainers.Margin = new System.Windows.Forms.Padding(5);
            this.dgv_KeyContainers.MultiSelect = false;
            this.dgv_KeyContainers.Name = "dgv_KeyContainers";
            this.dgv_KeyContainers.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dgv_KeyContainers.RowHeadersVisible = false;
            this.dgv_KeyContainers.RowHeadersWidth = 51;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Segoe UI", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dgv_KeyContainers.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.dgv_KeyContainers.RowTemplate.Height = 50;
            this.dgv_KeyContainers.Size = new System.Drawing.Size(699, 214);
            this.dgv_KeyContainers.TabIndex = 4;
            this.dgv_KeyContainers.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_KeyContainers_CellContentClick);
            //
            // ContainerSelected
            //
            this.ContainerSelected.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.NullValue = false;
            dataGridViewCellStyle4.Padding = new System.Windows.Forms.Padding(30, 0, 0, 0);
            this.ContainerSelected.DefaultCellStyle = dataGridViewCellStyle4;
            this.ContainerSelected.FillWeight = 14.89891F;
            this.ContainerSelected.HeaderText = "";
            this.ContainerSelected.MinimumWidth = 6;
            this.ContainerSelected.Name = "ContainerSelected";
            this.ContainerSelected.Width = 6;
            //
            // KeyContainerName
            //
            this.KeyContainerName.ActiveLinkColor = System.Drawing.Color.Purple;
            this.KeyContainerName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.KeyContainerName.DataPropertyName = "KeyContainerName";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.Padding = new System.Windows.Forms.Padding(15, 0, 0, 0);
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.Color.Purple;
            this.KeyContainerName.DefaultCellStyle = dataGridViewCellStyle5;
            this.KeyContainerName.FillWeight = 263.7107F;
            this.KeyContainerName.HeaderText = "Searching for Key Containers";
            this.KeyContainerName.LinkColor = System.Drawing.Color.MediumBlue;
            this.KeyContainerName.MinimumWidth = 6;
            this.KeyContainerName.Name = "KeyContainerName";
            this.KeyContainerName.VisitedLinkColor = System.Drawing.Color.MediumBlue;
            //
            // KeyContainerListControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnl_KeyContainers);
            this.Name = "KeyContainerListControl";
            this.Size = new System.Drawing.Size(958, 486);
            this.pnl_KeyContainers.ResumeLayout(false);
            this.pnl_KeyContainers.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_KeyContainers)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Panel pnl_KeyContainers;
        private System.Windows.Forms.Label lbl_ActiveApplet;
        private System.Windows.Forms.Label lbl_ActiveAppletText;
        private System.Windows.Forms.DataGridView dgv_KeyContainers;
        private System.Windows.Forms.Button btn_Refresh;
        private System.Windows.Forms.DataGridViewCheckBoxColumn ContainerSelected;
        private System.Windows.Forms.DataGridViewLinkColumn KeyContainerName;
    }
}
