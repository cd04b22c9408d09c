using System;
using System.Windows.Forms;

namespace RadGanttViewIssue
{
    internal static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // To customize application configuration such as set high DPI settings or default font,
            // see https://aka.ms/applicationconfiguration.
            ApplicationConfiguration.Initialize();
            // Configuration runs first, because rendering defaults must be set before any window
            // exists. Run blocks until this form closes.
            Application.Run(new Form1());
        }
    }
}
