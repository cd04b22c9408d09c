/*
 * Sets process-wide WinForms defaults, so it must run before the first window is created, as
 * Program.Main does before starting Form1.
 */
using System.Windows.Forms;

namespace RadGanttViewIssue
{
    internal static class ApplicationConfiguration
    {
        /// <summary>
        /// Initialize UI configuration
        /// </summary>
        public static void Initialize()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.SetHighDpiMode(HighDpiMode.SystemAware);
        }
    }
}
