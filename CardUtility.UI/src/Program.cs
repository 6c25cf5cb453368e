using System;
using CardUtility.UI;

namespace CardUtility.UI
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // STAThread on Main is required for Windows Forms and COM-based controls on this
            // thread.
            Bootstrapper bootstrapper = new Bootstrapper();
            bootstrapper.Start();
        }
    }
}
