using Telerik.WinControls.UI;

namespace RadGanttViewIssue
{
    class CustomTask : GanttViewDataItem
    {
        /// <summary>
        /// Flag carried per task for colour handling; nothing shown here reads it.
        /// </summary>
        public bool HandleColor { get; set; }
    }
}
