/*
 * Row element for a Gantt task that stores a day count and uses MyGanttViewTaskElement as its bar,
 * which reads DayCount back through its Parent during layout.
 */
using System;
using Telerik.WinControls.UI;

public class MyGanttViewTaskItemElement : GanttViewTaskItemElement
{
    private int dayCount;
    public MyGanttViewTaskItemElement(GanttViewGraphicalViewElement ganttViewBaseViewElement, int dayCount) : base(ganttViewBaseViewElement)
    {
        this.dayCount = dayCount;
    }

    internal int DayCount
    {
        get
        {
            return this.dayCount;
        }
    }

    /// <summary>
    /// Returning the base type keeps the base theme styling.
    /// </summary>
    protected override Type ThemeEffectiveType
    {
        get
        {
            return typeof(GanttViewTaskItemElement);
        }
    }


    protected override GanttGraphicalViewBaseTaskElement CreateTaskElement()
    {
        return new MyGanttViewTaskElement();
    }
}
