/*
 * Shows diagnostic text in a rich text box that fills the control, lets callers append or clear
 * it, and saves it as plain text. The file is written in the dialog's FileOk handler, not after
 * ShowDialog returns.
 */
using CardUtility.Core;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace CardUtility.UI
{
    public partial class DiagnosticCheckOutputControl : UserControl, IDiagnosticCheckOutputControl
    {
        public DiagnosticCheckOutputControl()
        {
            InitializeComponent();
            // Set after InitializeComponent so that docking overrides the designer's fixed panel
            // location and size.
            this.pnl_DiagnosticCheckOutput.Dock = DockStyle.Fill;
        }

        private void btn_SaveDiagnosticOutput_Click(object sender, EventArgs e)
        {
            
            DateTime currentTime=DateTime.Now;
            // Dashes and an underscore take the place of colons and spaces, which file names
            // cannot contain.
            string formattedCurrentTime = string.Format("{0:dd-MM-yyyy_HH-mm-ss}", currentTime);
            
            this.saveDiagnosticOutput.Title = "Save Diagnostic Tool Output";
            this.saveDiagnosticOutput.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            this.saveDiagnosticOutput.Filter = "txt files (*.txt)|*.txt";
            this.saveDiagnosticOutput.FileName = "DiagnosticToolOutput_" + formattedCurrentTime;
            this.saveDiagnosticOutput.ShowDialog();
        }

        public void AddText(string text)
        {
            // Appends with no separator, so callers supply their own line breaks.
            this.rtb_DiagnosticOutput.Text += text;
        }

        public void Clear()
        { 
            this.rtb_DiagnosticOutput.Clear(); 
        }

        private void saveDiagnosticOutput_FileOk(object sender, CancelEventArgs e)
        {
            string fileName = saveDiagnosticOutput.FileName;
            // PlainText saves only the characters, without the rich formatting.
            rtb_DiagnosticOutput.SaveFile(fileName, RichTextBoxStreamType.PlainText);
        }

        private void rtb_DiagnosticOutput_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start(e.LinkText);
        }
    }
}
