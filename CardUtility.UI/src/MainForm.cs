/*
 * Main window that hands its designer-built child controls to a presenter through interfaces and
 * drives what each tab shows. It opens minimized and hidden from the taskbar, maximizes on Load,
 * and on first Shown awaits the presenter's card API setup and system queries before filling
 * middleware info, enabling the diagnostic check and listing readers. Selecting the reader tab
 * reloads readers, and selecting the card tab shows card details or hides the panel controls.
 * While CardChangesInProgress is true, every tab except Card Management is disabled, and the
 * Selecting handler refuses disabled tabs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CardUtility.Core;
using CardUtility.CrossCutter;
using CardUtility.Model.Device;
using NLog;

namespace CardUtility.UI
{
    public partial class MainForm : Form, IMainForm
    {
        protected static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Controls that share pnl_CardInformation and are hidden as a group; a new control in that
        /// panel must be listed here for the hide methods to reach it. CardDetailsControl sits in
        /// another cell and is not included.
        /// </summary>
        private List<ICardUtilityControl> _controlsOnCardTab;
        private bool _cardChangesInProgress;

        #region Properties

        public IMainFormPresenter Presenter { get; set; }
        /// <summary>
        /// string.Empty means no reader is chosen; tab_MainTabs_Selected compares with
        /// string.Empty, so a null value takes the card-details branch.
        /// </summary>
        public string ActiveReaderDeviceId { get; set; }

        #region UI Controls

        public IMiddlewareInfoControl MiddlewareInfoControl => ctrl_MiddlewareInfo;
        public ICardReaderListControl CardReaderListControl => ctrl_CardReaderList;
        public ICardReaderDetailsControl CardReaderDetailsControl => ctrl_CardReaderDetails;
        public IDocumentationControl DocumentationControl => ctrl_Documentation;
        public IDiagnosticCheckControl DiagnosticCheckControl => ctrl_DiagnosticCheck;
        public IDiagnosticCheckOutputControl DiagnosticCheckOutputControl => ctrl_DiagnosticCheckOutput;
        public ICardDetailsControl CardDetailsControl => ctrl_CardDetails;
        public ICardAdvancedInfoControl CardAdvancedInfoControl => ctrl_CardAdvancedInfo;
        public IKeyContainerListControl KeyContainerListControl => ctrl_KeyContainerList;
        public ICertificateDetailsControl CertificateDetailsControl => ctrl_CertificateDetails;
        public IProgressControl ProgressControl => ctrl_Progress;

        public TabPage TabCardReaderManagement => tab_CardReaderManagement;
        public TabPage TabCardManagement => tab_CardManagement;
        
        #endregion

        #endregion

        public MainForm()
        {
            Logger.Debug("MainForm Constructor");

            InitializeComponent();

            // Replaces the title that InitializeComponent set.
            Text = "GARRADEX England Diagnostic Tool";

            // Set tab, panel and control properties
            tab_MainTabs.Dock = DockStyle.Fill;
            // Fill docking overrides the designer's fixed sizes so each control tracks its cell or
            // panel; the four panel controls then overlap, and their Visible flags decide which
            // one shows.
            ctrl_CardReaderList.Dock = DockStyle.Fill;
            ctrl_CardReaderDetails.Dock = DockStyle.Fill;
            ctrl_CardDetails.Dock = DockStyle.Fill;
            ctrl_CardAdvancedInfo.Dock = DockStyle.Fill;
            ctrl_KeyContainerList.Dock = DockStyle.Fill;
            ctrl_CertificateDetails.Dock = DockStyle.Fill;
            ctrl_Documentation.Dock = DockStyle.Fill;
            ctrl_Progress.Dock = DockStyle.Fill;
            ctrl_DiagnosticCheck.Dock = DockStyle.Fill;
            ctrl_DiagnosticCheckOutput.Dock = DockStyle.Fill;

            ActiveReaderDeviceId = string.Empty;

            _controlsOnCardTab = new List<ICardUtilityControl>()
            {
                KeyContainerListControl,
                CertificateDetailsControl,
                CardAdvancedInfoControl,
                ProgressControl
            };
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            SmoothlyDisplayForm();
        }

        public void UpdateMiddlewareInfo()
        {
            MiddlewareInfoControl.SetMiddlewareInfo();
        }

        public bool CardChangesInProgress
        {
            get => _cardChangesInProgress;
            // Tabs and the card details control are switched before the field is stored, so during
            // those calls the getter still returns the previous value.
            set
            {
                if (value)
                {
                    DisableAllTabsExceptCardTab();
                    CardDetailsControl.SetCardActiveInUI();
                }
                else
                {
                    EnableAllTabs();
                    CardDetailsControl.SetCardInactiveInUI();
                }

                _cardChangesInProgress = value;
            }
        }

        private void DisableAllTabsExceptCardTab()
        {
            // Disabling a TabPage alone does not block selecting it; tab_MainTabs_Selecting does
            // that.
            foreach (TabPage tab in tab_MainTabs.TabPages)
            {
                if (tab != tab_CardManagement)
                {
                    tab.Enabled = false;
                }
            }
        }

        private void EnableAllTabs()
        {
            foreach (TabPage tab in tab_MainTabs.TabPages)
            {
                tab.Enabled = true;
            }
        }
        
        /// <summary>
        /// Pairs with the designer's Minimized and ShowInTaskbar false, so the window first appears
        /// already maximized.
        /// </summary>
        private void SmoothlyDisplayForm()
        {
            ShowInTaskbar = true;
            WindowState = FormWindowState.Maximized;
        }

        public void UpdateReaderList(List<CardReader> readers)
        {
            CardReaderListControl.UpdateReaderList(readers);
        }

        public void ChangeActiveTab(TabPage tab)
        {
            tab_MainTabs.SelectedTab = tab;
        }

        /// <summary>
        /// Comparison is by reference; a control not in _controlsOnCardTab, or null, causes all
        /// four to be hidden.
        /// </summary>
        public void HideOtherControlsOnCardTab(ICardUtilityControl controlToShow)
        {
            foreach (ICardUtilityControl control in _controlsOnCardTab)
            {
                if (controlToShow != control)
                {
                    control.HideControl();
                }
            }
        }

        public void HideAllControlsOnCardTab()
        {
            foreach (ICardUtilityControl control in _controlsOnCardTab)
            {
                control.HideControl();
            }
        }

        /// <summary>
        /// Awaiting keeps the UI thread responsive while card details or the reader list load.
        /// </summary>
        private async void tab_MainTabs_Selected(object sender, TabControlEventArgs e)
        {
            if (e.TabPage == tab_CardManagement)
            {
                if (ActiveReaderDeviceId == string.Empty)
                {
                    HideAllControlsOnCardTab();
                }
                else
                {
                    await CardDetailsControl.DisplayCardDetails();
                }
            }
            else if (e.TabPage == tab_CardReaderManagement)
            {
                var cardReaders = await Presenter.GetListOfCardReaders();
                UpdateReaderList(cardReaders);
            }
        }

        /// <summary>
        /// Cancelling here keeps tabs disabled by DisableAllTabsExceptCardTab from being reached by
        /// mouse or keyboard.
        /// </summary>
        private void tab_MainTabs_Selecting(object sender, TabControlCancelEventArgs e)
        {
            if (!e.TabPage.Enabled)
            {
                e.Cancel = true;
            }
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The using block disposes the About dialog once ShowDialog returns.
            using (var aboutForm = new About())
                aboutForm.ShowDialog();
        }

        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }
        
        /// <summary>
        /// Runs after the form is first shown, awaiting each presenter call in order: the card API
        /// is initialized before the software, OS and session queries, and middleware info and the
        /// diagnostic button wait for all four.
        /// </summary>
        private async void MainForm_Shown(object sender, EventArgs e)
        {
            await Presenter.InitializeCardApi();
            await Presenter.GetInstalledSoftware();
            await Presenter.GetOSInfo();
            await Presenter.GetSessionInfo();

            MiddlewareInfoControl.SetMiddlewareInfo();
            DiagnosticCheckControl.EnableDiagnosticCheckButton();
            
            // Same presenter call that selecting the reader tab makes, so the list is filled
            // before that tab is opened.
            var readers = await Presenter.GetListOfCardReaders();
            UpdateReaderList(readers);
        }
    }
}
