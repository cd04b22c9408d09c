/*
 * Gantt data item whose HandleColor flag selects the two-band custom bar.
 */
using Telerik.WinControls.UI;

namespace RadGanttViewIssue
{
    internal class CustomTask : GanttViewDataItem
    {
		public bool HandleColor { get; set; }

    }
}
