/*
 * Draws a Gantt task bar as two translucent bands, red for the first DayCount days of the task and
 * blue for the rest, each sized in proportion to time. The owning MyGanttViewTaskItemElement
 * supplies DayCount, and its data item supplies Start and End. CreateChildElements builds the two
 * bands once, and ArrangeOverride places them on every layout pass.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.Data;
using Telerik.WinControls.UI;

public partial class MyGanttViewTaskElement : GanttViewTaskElement
{
    private LightVisualElement start;
    private LightVisualElement end;

    /// <summary>
    /// Reporting the base type lets theme styles written for GanttViewTaskElement apply to this
    /// subclass.
    /// </summary>
    protected override Type ThemeEffectiveType
    {
        get
        {
            return typeof(GanttViewTaskElement);
        }
    }

    protected override void CreateChildElements()
    {
        base.CreateChildElements();
        this.CreateStandardChildElements();

        // The bar's own fill is turned off so only the two bands paint, and alpha 75 keeps them
        // see-through.
        this.DrawFill = false;
        this.start = new LightVisualElement();
        this.start.ShouldHandleMouseInput = false;
        this.start.GradientStyle = GradientStyles.Solid;
        this.start.BackColor = Color.FromArgb(75, Color.Red);
        this.start.DrawFill = true;

        this.end = new LightVisualElement();
        this.end.ShouldHandleMouseInput = false;
        this.end.GradientStyle = GradientStyles.Solid;
        this.end.DrawFill = true;
        this.end.BackColor = Color.FromArgb(75, Color.Blue);

        Children.Add(start);
        Children.Add(end);
    }

    protected override SizeF ArrangeOverride(SizeF finalSize)
    {
        SizeF result = base.ArrangeOverride(finalSize);

        UpdateResizeHandleOrientation();

        RectangleF clientRectangle = this.GetClientRectangle(finalSize);

        // Parent must be a MyGanttViewTaskItemElement, or this cast throws.
        int dayCount = ((MyGanttViewTaskItemElement)Parent).DayCount;
        GanttViewDataItem context = ((GanttViewBaseItemElement)Parent).Data;

        // Example with DayCount 1: a task from Oct 12 to Oct 15 spans 3 days, so startRatio is
        // 86400/259200 = 1/3, and a 90-pixel bar gets a 30-pixel red band and a 60-pixel blue
        // band.
        if ((context.End - context.Start).TotalDays > dayCount)
        {
            var totalSeconds = (context.End - context.Start).TotalSeconds;
            double dayLength = (context.Start.AddDays(dayCount) - context.Start).TotalSeconds;

            var startRatio = dayLength / totalSeconds;

            var targetWidth = clientRectangle.Width * (float)startRatio;
            RectangleF startRect = new RectangleF(clientRectangle.X, 0, targetWidth, clientRectangle.Height);
            start.Arrange(startRect);

            RectangleF endRect = new RectangleF(clientRectangle.X + targetWidth, 0, clientRectangle.Width - targetWidth, clientRectangle.Height);
            end.Arrange(endRect);
        }
        else
        {
            // A task no longer than DayCount is drawn all red, and the blue band gets an empty
            // rectangle so it shows nothing.
            start.Arrange(clientRectangle);
            end.Arrange(RectangleF.Empty);
        }

        return result;
    }
}
