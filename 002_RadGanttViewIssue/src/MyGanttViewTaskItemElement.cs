using System;
using Telerik.WinControls.Primitives;
using Telerik.WinControls.UI;
using Telerik.WinControls;

public class MyGanttViewTaskItemElement : GanttViewTaskItemElement
{
    protected override Type ThemeEffectiveType
    {
        get
        {
            return typeof(MyGanttViewTaskItemElement);
        }
    }

    /// <summary>
    /// Returning the custom element here makes every task row use the customised bar with its
    /// handles and link placeholders.
    /// </summary>
    protected override GanttGraphicalViewBaseTaskElement CreateTaskElement()
    {
        var result = new MyGanttViewTaskElement();
        return result;
    }
}
