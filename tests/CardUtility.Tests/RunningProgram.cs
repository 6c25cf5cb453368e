using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace CardUtility.Tests
{
    /// <summary>
    /// The program started as its Main starts it (Bootstrapper, real MainForm and presenter), in
    /// an application domain of its own so each test starts afresh and the program sees itself as
    /// the entry assembly.
    /// </summary>
    public sealed class RunningProgram : IDisposable
    {
        private readonly AppDomain _domain;
        private readonly Thread _uiThread;

        public RunningProgram()
        {
            var baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
            _domain = AppDomain.CreateDomain("CardUtility.UI", null, new AppDomainSetup { ApplicationBase = baseDirectory });
            _uiThread = new Thread(() => _domain.ExecuteAssembly(Path.Combine(baseDirectory, "CardUtility.UI.exe")));
            _uiThread.SetApartmentState(ApartmentState.STA);
            _uiThread.Start();
            Ui = (ProgramDriver)_domain.CreateInstanceAndUnwrap(typeof(ProgramDriver).Assembly.FullName, typeof(ProgramDriver).FullName);
            // Start-up ends with the reader list, after the middleware panel and the check button.
            Wait.Until(() => Ui.HasStarted() && Ui.Header("ctrl_CardReaderList/dgv_CardReaders", "ReaderName") != "Searching for Card Readers...", "the program has started");
        }

        public ProgramDriver Ui { get; }

        public bool HasEnded => _uiThread.Join(0);

        public void Dispose()
        {
            // The domain is left loaded: Mono fails in later domains once earlier ones are unloaded.
            if (!HasEnded)
            {
                Ui.Exit();
                _uiThread.Join(30000);
            }
        }
    }

    /// <summary>
    /// Works the program's window from inside its application domain, on its UI thread. Controls
    /// are named by their designer names, a path such as "ctrl_CardDetails/dgv_Applets" where a
    /// name alone is not unique.
    /// </summary>
    public class ProgramDriver : MarshalByRefObject
    {
        private static Form MainForm => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == "MainForm");

        private static T OnUi<T>(Func<T> action) => (T)MainForm.Invoke(action);

        /// <summary>The main form once its window is up, or null.</summary>
        private static Form Window() => (Form)Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == "MainForm" && f.IsHandleCreated);

        private static int _unreturnedClicks;

        /// <summary>Runs the action on the UI thread later, counted until it returns.</summary>
        private static void Later(Action action)
        {
            Interlocked.Increment(ref _unreturnedClicks);
            MainForm.BeginInvoke((Action)(() =>
            {
                try
                {
                    action();
                }
                finally
                {
                    Interlocked.Decrement(ref _unreturnedClicks);
                }
            }));
        }

        /// <summary>
        /// Every click sent has returned. A click that opened a dialog returns once the dialog's
        /// message loop has ended; under Mono, a quit posted before then is lost in that loop.
        /// </summary>
        public bool ClicksHaveReturned() => _unreturnedClicks == 0;

        private static Control Find(string path)
        {
            Control control = MainForm;
            foreach (var name in path.Split('/'))
                control = control.Controls.Find(name, true).First();
            return control;
        }

        private static void Raise(object control, string method, object eventArgs)
        {
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { eventArgs.GetType() }, null)
                .Invoke(control, new[] { eventArgs });
        }

        /// <summary>
        /// Read without Invoke, from the form once found: the form recreates its window handle
        /// while it loads, which can fail or lose an Invoke and takes it out of the open forms.
        /// </summary>
        public bool HasStarted()
        {
            try
            {
                var form = Window();
                return form != null && form.Visible && form.Controls.Find("btn_DiagnosticCheck", true).First().Enabled;
            }
            catch (InvalidOperationException)
            {
                // The open forms changed while they were read.
                return false;
            }
        }

        public string Text(string path) => OnUi(() => Find(path).Text);

        public bool IsVisible(string path) => OnUi(() => Find(path).Visible);

        public bool IsEnabled(string path) => OnUi(() => Find(path).Enabled);

        public string[][] Rows(string grid) => OnUi(() => ((DataGridView)Find(grid)).Rows.Cast<DataGridViewRow>()
            .Select(row => row.Cells.Cast<DataGridViewCell>().Select(cell => Convert.ToString(cell.Value)).ToArray()).ToArray());

        /// <summary>The cells of a grid, as "row,column", whose area paints no dark pixel.</summary>
        public string[] BlankCells(string grid) => OnUi(() =>
        {
            var view = (DataGridView)Find(grid);
            using (var bitmap = new Bitmap(view.Width, view.Height))
            {
                view.DrawToBitmap(bitmap, new Rectangle(Point.Empty, view.Size));
                return (from DataGridViewRow row in view.Rows
                        from DataGridViewCell cell in row.Cells
                        let area = Rectangle.Intersect(view.GetCellDisplayRectangle(cell.ColumnIndex, row.Index, true), new Rectangle(Point.Empty, view.Size))
                        where !Enumerable.Range(area.Left, area.Width).Any(x => Enumerable.Range(area.Top, area.Height).Any(y => bitmap.GetPixel(x, y).GetBrightness() < 0.5))
                        select row.Index + "," + cell.ColumnIndex).ToArray();
            }
        });

        public bool IsWideEnoughForItsCells(string grid, string column) => OnUi(() =>
        {
            var view = (DataGridView)Find(grid);
            return view.Rows.Cast<DataGridViewRow>().All(row =>
                view.Columns[column].Width >= TextRenderer.MeasureText(Convert.ToString(row.Cells[column].Value), view.DefaultCellStyle.Font).Width);
        });

        /// <summary>The controls' areas on the screen, taken together, as the window may still move.</summary>
        public Rectangle[] ScreenBounds(params string[] paths) => OnUi(() => paths.Select(Find)
            .Select(control => control.RectangleToScreen(control.ClientRectangle)).ToArray());

        public string Header(string grid, string column) => OnUi(() => ((DataGridView)Find(grid)).Columns[column].HeaderText);

        public string SelectedTab() => OnUi(() => ((TabControl)Find("tab_MainTabs")).SelectedTab.Name);

        public string ActiveReaderDeviceId() => OnUi(() => ((Core.IMainForm)MainForm).ActiveReaderDeviceId);

        public void SelectTab(string tab) => Later(() => ((TabControl)Find("tab_MainTabs")).SelectedTab = (TabPage)Find(tab));

        public void Click(string button) => Later(() => ((Button)Find(button)).PerformClick());

        public void ClickLink(string linkLabel) => Later(() =>
        {
            var link = (LinkLabel)Find(linkLabel);
            Raise(link, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(link.Links[0]));
        });

        public void ClickCell(string grid, int row, int column) => Later(() => Raise(Find(grid), "OnCellContentClick", new DataGridViewCellEventArgs(column, row)));

        /// <summary>Clicks an item of a main menu as if that menu were open.</summary>
        public void ClickMenu(string menu, string menuItem) => Later(() =>
            Raise(((ToolStripMenuItem)((MenuStrip)Find("mnu_MainMenu")).Items[menu]).DropDownItems[menuItem], "OnClick", EventArgs.Empty));

        public string[] OpenForms() => OnUi(() => Application.OpenForms.Cast<Form>().Select(f => f.Name).ToArray());

        public string FormText(string form, string control) => OnUi(() => Application.OpenForms[form].Controls[control].Text);

        public void ClickOnForm(string form, string button) => Later(() => ((Button)Application.OpenForms[form].Controls[button]).PerformClick());

        /// <summary>Saves the report as the save dialog does once a file name is accepted.</summary>
        public void SaveReport(string fileName) => OnUi(() =>
        {
            var output = Find("ctrl_DiagnosticCheckOutput");
            var dialog = (SaveFileDialog)output.GetType().GetField("saveDiagnosticOutput", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(output);
            dialog.FileName = fileName;
            output.GetType().GetMethod("saveDiagnosticOutput_FileOk", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(output, new object[] { dialog, new System.ComponentModel.CancelEventArgs() });
            return 0;
        });

        public void Exit() => Later(Application.Exit);
    }
}
