using Telerik.WinControls.UI;

namespace RadGanttViewIssue
{
    internal static class ApplicationConfiguration
    {
        /// <summary>
        /// Initialize UI configuration
        /// </summary>
        public static void Initialize()
        {
        }
    }
}
