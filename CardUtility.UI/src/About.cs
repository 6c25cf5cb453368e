/*
 * A dialog naming the program. Its version line is filled after InitializeComponent from the
 * executing assembly's version, and its Close button closes the dialog.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace CardUtility.UI
{
    /// <summary>
    /// Names the program and its version.
    /// </summary>
    public partial class About : Form
    {
        public About()
        {
            InitializeComponent();
            lbl_Version.Text = "Version " + Assembly.GetExecutingAssembly().GetName().Version;
        }

        private void btn_Close_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
