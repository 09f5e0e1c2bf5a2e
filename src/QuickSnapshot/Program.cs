using System;
using System.Windows.Forms;

namespace QuickSnapshot
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Form1's constructor shows its message box before the form appears, so that notice
            // comes before the main window.
            Application.Run(new Form1());
        }
    }
}
