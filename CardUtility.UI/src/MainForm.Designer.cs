namespace CardUtility.UI
{
    partial class MainForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.lblReaders = new System.Windows.Forms.Label();
            this.mnu_MainMenu = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tab_MainTabs = new System.Windows.Forms.TabControl();
            this.tab_DiagnosticCheck = new System.Windows.Forms.TabPage();
            this.tlp_DiagnosticCheck = new System.Windows.Forms.TableLayoutPanel();
            this.ctrl_DiagnosticCheck = new CardUtility.UI.DiagnosticCheckControl();
            this.ctrl_DiagnosticCheckOutput = new CardUtility.UI.DiagnosticCheckOutputControl();
            this.tab_CardReaderManagement = new System.Windows.Forms.TabPage();
            this.tlp_CardReaderManagement = new System.Windows.Forms.TableLayoutPanel();
            this.ctrl_CardReaderList = new CardUtility.UI.CardReaderListControl();
            this.ctrl_CardReaderDetails = new CardUtility.UI.CardReaderDetailsControl();
            this.tab_CardManagement = new System.Windows.Forms.TabPage();
            this.tlp_CardManagement = new System.Windows.Forms.TableLayoutPanel();
            this.pnl_CardInformation = new System.Windows.Forms.Panel();
            this.ctrl_Progress = new CardUtility.UI.ProgressControl();
            this.ctrl_CertificateDetails = new CardUtility.UI.CertificateDetailsControl();
            this.ctrl_KeyContainerList = new CardUtility.UI.KeyContainerListControl();
            this.ctrl_CardAdvancedInfo = new CardUtility.UI.CardAdvancedInfoControl();
            this.ctrl_CardDetails = new CardUtility.UI.CardDetailsControl();
            this.tab_Documentation = new System.Windows.Forms.TabPage();
            this.ctrl_Documentation = new CardUtility.UI.DocumentationControl();
            this.pnl_MainTabs = new System.Windows.Forms.Panel();
            this.ctrl_MiddlewareInfo = new CardUtility.UI.MiddlewareInfoControl();
            this.mnu_MainMenu.SuspendLayout();
            this.tab_MainTabs.SuspendLayout();
            this.tab_DiagnosticCheck.SuspendLayout();
            this.tlp_DiagnosticCheck.SuspendLayout();
            this.tab_CardReaderManagement.SuspendLayout();
            this.tlp_CardReaderManagement.SuspendLayout();
            this.tab_CardManagement.SuspendLayout();
            this.tlp_CardManagement.SuspendLayout();
            this.pnl_CardInformation.SuspendLayout();
            this.tab_Documentation.SuspendLayout();
            this.pnl_MainTabs.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblReaders
            // 
            this.lblReaders.AutoSize = true;
            this.lblReaders.BackColor = System.Drawing.SystemColors.Window;
            this.lblReaders.Location = new System.Drawing.Point(12, 95);
            this.lblReaders.Name = "lblReaders";
            this.lblReaders.Size = new System.Drawing.Size(0, 16);
            this.lblReaders.TabIndex = 1;
            // 
            // mnu_MainMenu
            // 
            this.mnu_MainMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.mnu_MainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.mnu_MainMenu.Location = new System.Drawing.Point(0, 0);
            this.mnu_MainMenu.Name = "mnu_MainMenu";
            this.mnu_MainMenu.Size = new System.Drawing.Size(1333, 28);
            this.mnu_MainMenu.TabIndex = 2;
            this.mnu_MainMenu.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.closeToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(46, 24);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // closeToolStripMenuItem
            // 
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            this.closeToolStripMenuItem.Size = new System.Drawing.Size(128, 26);
            this.closeToolStripMenuItem.Text = "Close";
            this.closeToolStripMenuItem.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(55, 24);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(133, 26);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // tab_MainTabs
            // 
            this.tab_MainTabs.Controls.Add(this.tab_DiagnosticCheck);
            this.tab_MainTabs.Controls.Add(this.tab_CardReaderManagement);
            this.tab_MainTabs.Controls.Add(this.tab_CardManagement);
            this.tab_MainTabs.Controls.Add(this.tab_Documentation);
            this.tab_MainTabs.Font = new System.Drawing.Font("Segoe UI", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tab_MainTabs.Location = new System.Drawing.Point(0, 15);
            this.tab_MainTabs.Name = "tab_MainTabs";
            this.tab_MainTabs.SelectedIndex = 0;
            this.tab_MainTabs.Size = new System.Drawing.Size(1303, 638);
            this.tab_MainTabs.TabIndex = 0;
            this.tab_MainTabs.Selected += new System.Windows.Forms.TabControlEventHandler(this.tab_MainTabs_Selected);
            this.tab_MainTabs.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tab_MainTabs_Selecting);
            // 
            // tab_DiagnosticCheck
            // 
            this.tab_DiagnosticCheck.Controls.Add(this.tlp_DiagnosticCheck);
            this.tab_DiagnosticCheck.Location = new System.Drawing.Point(4, 32);
            this.tab_DiagnosticCheck.Name = "tab_DiagnosticCheck";
            this.tab_DiagnosticCheck.Size = new System.Drawing.Size(1295, 602);
            this.tab_DiagnosticCheck.TabIndex = 5;
            this.tab_DiagnosticCheck.Text = "Diagnostic Check";
            this.tab_DiagnosticCheck.UseVisualStyleBackColor = true;
            // 
            // tlp_DiagnosticCheck
            // 
            this.tlp_DiagnosticCheck.AutoScroll = true;
            this.tlp_DiagnosticCheck.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tlp_DiagnosticCheck.ColumnCount = 2;
            this.tlp_DiagnosticCheck.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40.10819F));
            this.tlp_DiagnosticCheck.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 59.89181F));
            this.tlp_DiagnosticCheck.Controls.Add(this.ctrl_DiagnosticCheck, 0, 0);
            this.tlp_DiagnosticCheck.Controls.Add(this.ctrl_DiagnosticCheckOutput, 1, 0);
            this.tlp_DiagnosticCheck.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlp_DiagnosticCheck.Location = new System.Drawing.Point(0, 0);
            this.tlp_DiagnosticCheck.Name = "tlp_DiagnosticCheck";
            this.tlp_DiagnosticCheck.RowCount = 1;
            this.tlp_DiagnosticCheck.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlp_DiagnosticCheck.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlp_DiagnosticCheck.Size = new System.Drawing.Size(1295, 602);
            this.tlp_DiagnosticCheck.TabIndex = 1;
            // 
            // ctrl_DiagnosticCheck
            // 
            this.ctrl_DiagnosticCheck.Location = new System.Drawing.Point(4, 5);
            this.ctrl_DiagnosticCheck.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ctrl_DiagnosticCheck.Name = "ctrl_DiagnosticCheck";
            this.ctrl_DiagnosticCheck.Size = new System.Drawing.Size(349, 497);
            this.ctrl_DiagnosticCheck.TabIndex = 0;
            // 
            // ctrl_DiagnosticCheckOutput
            // 
            this.ctrl_DiagnosticCheckOutput.Location = new System.Drawing.Point(523, 4);
            this.ctrl_DiagnosticCheckOutput.Name = "ctrl_DiagnosticCheckOutput";
            this.ctrl_DiagnosticCheckOutput.Size = new System.Drawing.Size(567, 560);
            this.ctrl_DiagnosticCheckOutput.TabIndex = 1;
            // 
            // tab_CardReaderManagement
            // 
            this.tab_CardReaderManagement.Controls.Add(this.tlp_CardReaderManagement);
            this.tab_CardReaderManagement.Location = new System.Drawing.Point(4, 32);
            this.tab_CardReaderManagement.Name = "tab_CardReaderManagement";
            this.tab_CardReaderManagement.Padding = new System.Windows.Forms.Padding(3);
            this.tab_CardReaderManagement.Size = new System.Drawing.Size(1295, 602);
            this.tab_CardReaderManagement.TabIndex = 0;
            this.tab_CardReaderManagement.Text = "Card Reader Management";
            this.tab_CardReaderManagement.UseVisualStyleBackColor = true;
            // 
            // tlp_CardReaderManagement
            // 
            this.tlp_CardReaderManagement.AutoScroll = true;
            this.tlp_CardReaderManagement.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tlp_CardReaderManagement.ColumnCount = 2;
            this.tlp_CardReaderManagement.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 28.77517F));
            this.tlp_CardReaderManagement.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 71.22483F));
            this.tlp_CardReaderManagement.Controls.Add(this.ctrl_CardReaderList, 0, 0);
            this.tlp_CardReaderManagement.Controls.Add(this.ctrl_CardReaderDetails, 1, 0);
            this.tlp_CardReaderManagement.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlp_CardReaderManagement.Location = new System.Drawing.Point(3, 3);
            this.tlp_CardReaderManagement.Name = "tlp_CardReaderManagement";
            this.tlp_CardReaderManagement.RowCount = 1;
            this.tlp_CardReaderManagement.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlp_CardReaderManagement.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlp_CardReaderManagement.Size = new System.Drawing.Size(1289, 596);
            this.tlp_CardReaderManagement.TabIndex = 0;
            // 
            // ctrl_CardReaderList
            // 
            this.ctrl_CardReaderList.Location = new System.Drawing.Point(4, 5);
            this.ctrl_CardReaderList.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ctrl_CardReaderList.Name = "ctrl_CardReaderList";
            this.ctrl_CardReaderList.Size = new System.Drawing.Size(314, 468);
            this.ctrl_CardReaderList.TabIndex = 2;
            // 
            // ctrl_CardReaderDetails
            // 
            this.ctrl_CardReaderDetails.AutoScroll = true;
            this.ctrl_CardReaderDetails.Location = new System.Drawing.Point(375, 5);
            this.ctrl_CardReaderDetails.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ctrl_CardReaderDetails.Name = "ctrl_CardReaderDetails";
            this.ctrl_CardReaderDetails.Size = new System.Drawing.Size(837, 586);
            this.ctrl_CardReaderDetails.TabIndex = 3;
            // 
            // tab_CardManagement
            // 
            this.tab_CardManagement.Controls.Add(this.tlp_CardManagement);
            this.tab_CardManagement.Location = new System.Drawing.Point(4, 32);
            this.tab_CardManagement.Name = "tab_CardManagement";
            this.tab_CardManagement.Padding = new System.Windows.Forms.Padding(3);
            this.tab_CardManagement.Size = new System.Drawing.Size(1295, 602);
            this.tab_CardManagement.TabIndex = 1;
            this.tab_CardManagement.Text = "Card Management";
            this.tab_CardManagement.UseVisualStyleBackColor = true;
            // 
            // tlp_CardManagement
            // 
            this.tlp_CardManagement.AutoScroll = true;
            this.tlp_CardManagement.BackColor = System.Drawing.Color.White;
            this.tlp_CardManagement.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tlp_CardManagement.ColumnCount = 2;
            this.tlp_CardManagement.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30.97826F));
            this.tlp_CardManagement.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 69.02174F));
            this.tlp_CardManagement.Controls.Add(this.pnl_CardInformation, 1, 0);
            this.tlp_CardManagement.Controls.Add(this.ctrl_CardDetails, 0, 0);
            this.tlp_CardManagement.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlp_CardManagement.Location = new System.Drawing.Point(3, 3);
            this.tlp_CardManagement.Name = "tlp_CardManagement";
            this.tlp_CardManagement.RowCount = 1;
            this.tlp_CardManagement.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlp_CardManagement.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 57F));
            this.tlp_CardManagement.Size = new System.Drawing.Size(1289, 596);
            this.tlp_CardManagement.TabIndex = 0;
            // 
            // pnl_CardInformation
            // 
            this.pnl_CardInformation.Controls.Add(this.ctrl_Progress);
            this.pnl_CardInformation.Controls.Add(this.ctrl_CertificateDetails);
            this.pnl_CardInformation.Controls.Add(this.ctrl_KeyContainerList);
            this.pnl_CardInformation.Controls.Add(this.ctrl_CardAdvancedInfo);
            this.pnl_CardInformation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_CardInformation.Location = new System.Drawing.Point(403, 4);
            this.pnl_CardInformation.Name = "pnl_CardInformation";
            this.pnl_CardInformation.Size = new System.Drawing.Size(882, 588);
            this.pnl_CardInformation.TabIndex = 1;
            // 
            // ctrl_Progress
            // 
            this.ctrl_Progress.BackColor = System.Drawing.Color.White;
            this.ctrl_Progress.ControlToReturnTo = null;
            this.ctrl_Progress.Location = new System.Drawing.Point(33, 359);
            this.ctrl_Progress.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ctrl_Progress.Name = "ctrl_Progress";
            this.ctrl_Progress.Size = new System.Drawing.Size(383, 147);
            this.ctrl_Progress.TabIndex = 4;
            this.ctrl_Progress.Visible = false;
            // 
            // ctrl_CertificateDetails
            // 
            this.ctrl_CertificateDetails.Location = new System.Drawing.Point(397, 16);
            this.ctrl_CertificateDetails.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ctrl_CertificateDetails.Name = "ctrl_CertificateDetails";
            this.ctrl_CertificateDetails.Size = new System.Drawing.Size(288, 120);
            this.ctrl_CertificateDetails.TabIndex = 2;
            this.ctrl_CertificateDetails.Visible = false;
            // 
            // ctrl_KeyContainerList
            // 
            this.ctrl_KeyContainerList.KeyContainerCount = 0;
            this.ctrl_KeyContainerList.Location = new System.Drawing.Point(21, 102);
            this.ctrl_KeyContainerList.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ctrl_KeyContainerList.Name = "ctrl_KeyContainerList";
            this.ctrl_KeyContainerList.Size = new System.Drawing.Size(331, 99);
            this.ctrl_KeyContainerList.TabIndex = 1;
            this.ctrl_KeyContainerList.Visible = false;
            // 
            // ctrl_CardAdvancedInfo
            // 
            this.ctrl_CardAdvancedInfo.Location = new System.Drawing.Point(21, 16);
            this.ctrl_CardAdvancedInfo.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ctrl_CardAdvancedInfo.Name = "ctrl_CardAdvancedInfo";
            this.ctrl_CardAdvancedInfo.Size = new System.Drawing.Size(247, 78);
            this.ctrl_CardAdvancedInfo.TabIndex = 0;
            this.ctrl_CardAdvancedInfo.Visible = false;
            // 
            // ctrl_CardDetails
            // 
            this.ctrl_CardDetails.IsPasscodeSet = false;
            this.ctrl_CardDetails.Location = new System.Drawing.Point(4, 5);
            this.ctrl_CardDetails.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ctrl_CardDetails.Name = "ctrl_CardDetails";
            this.ctrl_CardDetails.Passcode = null;
            this.ctrl_CardDetails.Size = new System.Drawing.Size(262, 389);
            this.ctrl_CardDetails.TabIndex = 2;
            // 
            // tab_Documentation
            // 
            this.tab_Documentation.Controls.Add(this.ctrl_Documentation);
            this.tab_Documentation.Location = new System.Drawing.Point(4, 32);
            this.tab_Documentation.Name = "tab_Documentation";
            this.tab_Documentation.Size = new System.Drawing.Size(1295, 602);
            this.tab_Documentation.TabIndex = 3;
            this.tab_Documentation.Text = "Documentation";
            this.tab_Documentation.UseVisualStyleBackColor = true;
            // 
            // ctrl_Documentation
            // 
            this.ctrl_Documentation.Location = new System.Drawing.Point(16, 19);
            this.ctrl_Documentation.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ctrl_Documentation.Name = "ctrl_Documentation";
            this.ctrl_Documentation.Size = new System.Drawing.Size(1053, 349);
            this.ctrl_Documentation.TabIndex = 0;
            // 
            // pnl_MainTabs
            // 
            this.pnl_MainTabs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnl_MainTabs.BackColor = System.Drawing.Color.White;
            this.pnl_MainTabs.Controls.Add(this.tab_MainTabs);
            this.pnl_MainTabs.Location = new System.Drawing.Point(12, 225);
            this.pnl_MainTabs.Name = "pnl_MainTabs";
            this.pnl_MainTabs.Size = new System.Drawing.Size(1309, 673);
            this.pnl_MainTabs.TabIndex = 4;
            // 
            // ctrl_MiddlewareInfo
            // 
            this.ctrl_MiddlewareInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ctrl_MiddlewareInfo.Location = new System.Drawing.Point(12, 42);
            this.ctrl_MiddlewareInfo.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.ctrl_MiddlewareInfo.Name = "ctrl_MiddlewareInfo";
            this.ctrl_MiddlewareInfo.Size = new System.Drawing.Size(1309, 173);
            this.ctrl_MiddlewareInfo.TabIndex = 5;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.ClientSize = new System.Drawing.Size(1333, 913);
            this.Controls.Add(this.ctrl_MiddlewareInfo);
            this.Controls.Add(this.pnl_MainTabs);
            this.Controls.Add(this.lblReaders);
            this.Controls.Add(this.mnu_MainMenu);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.mnu_MainMenu;
            this.MinimumSize = new System.Drawing.Size(781, 454);
            this.Name = "MainForm";
            this.ShowInTaskbar = false;
            this.Text = "GARRADEX Diagnostic Tool 2024";
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.mnu_MainMenu.ResumeLayout(false);
            this.mnu_MainMenu.PerformLayout();
            this.tab_MainTabs.ResumeLayout(false);
            this.tab_DiagnosticCheck.ResumeLayout(false);
            this.tlp_DiagnosticCheck.ResumeLayout(false);
            this.tab_CardReaderManagement.ResumeLayout(false);
            this.tlp_CardReaderManagement.ResumeLayout(false);
            this.tab_CardManagement.ResumeLayout(false);
            this.tlp_CardManagement.ResumeLayout(false);
            this.pnl_CardInformation.ResumeLayout(false);
            this.tab_Documentation.ResumeLayout(false);
            this.pnl_MainTabs.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label lblReaders;
        private System.Windows.Forms.MenuStrip mnu_MainMenu;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.TabControl tab_MainTabs;
        private System.Windows.Forms.TabPage tab_CardReaderManagement;
        private System.Windows.Forms.TableLayoutPanel tlp_CardReaderManagement;
        private System.Windows.Forms.TabPage tab_CardManagement;
        private System.Windows.Forms.TabPage tab_Documentation;
        private System.Windows.Forms.TableLayoutPanel tlp_CardManagement;
        private System.Windows.Forms.Panel pnl_CardInformation;
        private System.Windows.Forms.Panel pnl_MainTabs;
        private CardReaderListControl ctrl_CardReaderList;
        private CardReaderDetailsControl ctrl_CardReaderDetails;
        private CardDetailsControl ctrl_CardDetails;
        private CertificateDetailsControl ctrl_CertificateDetails;
        private KeyContainerListControl ctrl_KeyContainerList;
        private CardAdvancedInfoControl ctrl_CardAdvancedInfo;
        private MiddlewareInfoControl ctrl_MiddlewareInfo;
        private DiagnosticCheckControl ctrl_DiagnosticCheck;
        private DiagnosticCheckOutputControl ctrl_DiagnosticCheckOutput;
        private DocumentationControl ctrl_Documentation;
        private ProgressControl ctrl_Progress;
        private System.Windows.Forms.TabPage tab_DiagnosticCheck;
        private System.Windows.Forms.TableLayoutPanel tlp_DiagnosticCheck;
    }
}
