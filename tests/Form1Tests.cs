/*
 * Each test shows a Form1, which creates the control handles so the Gantt view builds its row
 * elements and lays them out; the test then checks the element tree and bounds against the task
 * data. Helpers find the view as the form's first control, a row element by the title of its data
 * item, and a bar as a graphical row's first child. The checks cover the timeline and columns,
 * flattened rows and cell text, bar and progress geometry, scrolling to the last row, link lines
 * in a rendered bitmap, and the custom item elements' red shading, children and handles.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Xunit;

namespace RadGanttViewIssue.Tests
{
    /// <summary>
    /// Each test shows Form1 as Program makes it, under X, and reads what its Gantt view laid out.
    /// </summary>
    public class Form1Tests
    {
        private static RadGanttView Show(Form form)
        {
            form.Show();
            // Showing the form creates the view's handle, which runs the layout that builds the
            // row elements. The cast expects the view to be the form's first control and throws
            // otherwise.
            return (RadGanttView)form.Controls[0];
        }

        private static GanttViewBaseItemElement Row(GanttViewBaseViewElement viewElement, string title)
        {
            // Single throws when no row has that title, or more than one does, so titles must be
            // unique among a side's rows.
            return viewElement.Children.Cast<GanttViewBaseItemElement>().Single(row => row.Data.Title == title);
        }

        private static VisualElement Bar(RadGanttView view, string title)
        {
            // The bar is the row's first child, the one the task item element adds in
            // CreateChildElements.
            return Row(view.GanttViewElement.GraphicalViewElement, title).Children[0];
        }

        [Fact]
        public void StartShowsTheGanttViewFillingTheWindow()
        {
            using (Form1 form = new Form1())
            {
                RadGanttView view = Show(form);

                Assert.Equal("Form1", form.Text);
                Assert.Equal(form.ClientRectangle, view.Bounds);
                Assert.Equal(new DateTime(2010, 10, 9), view.GanttViewElement.GraphicalViewElement.TimelineStart);
                Assert.Equal(new DateTime(2010, 12, 10), view.GanttViewElement.GraphicalViewElement.TimelineEnd);
                // These names are also the data item property names that the text cells read.
                Assert.Equal(new[] { "Title", "Start", "End" }, view.GanttViewElement.Columns.Select(column => column.Name));
            }
        }

        [Fact]
        public void TasksShowAsRowsWithColumnValuesBarsAndAScrollbar()
        {
            using (Form1 form = new Form1())
            {
                RadGanttView view = Show(form);
                GanttViewBaseViewElement text = view.GanttViewElement.TextViewElement;
                GanttViewGraphicalViewElement graphical = view.GanttViewElement.GraphicalViewElement;

                string[] titles = { "Summary task.1. title", "Sub-task.1.1 title", "Sub-task.1.2 title", "Summary task.2. title", "Sub-task.2.1 title", "Sub-task.2.2 title", "Sub-task.2.3 title" };
                // Rows are flattened depth first, each summary followed by its sub-tasks, so the 7
                // titled rows come before the 30 generated ones.
                Assert.Equal(titles.Concat(Enumerable.Range(1, 30).Select(i => $"Summary Task :: {i}")), text.Children.Cast<GanttViewBaseItemElement>().Select(row => row.Data.Title));
                // Each side gets one row element per data item: 7 + 30 = 37.
                Assert.Equal(37, graphical.Children.Count);
                GanttViewTextItemElement cells = (GanttViewTextItemElement)Row(text, "Sub-task.1.2 title");
                // Dates go through ToShortDateString, as the cells format them, so the check holds
                // in any culture.
                Assert.Equal(new[] { "Sub-task.1.2 title", new DateTime(2010, 10, 12).ToShortDateString(), new DateTime(2010, 10, 15).ToShortDateString() }, view.GanttViewElement.Columns.Select(cells.GetCellText));

                // 1.2 runs from the 3rd to the 6th day of the timeline; summary 1 is 30% done.
                Assert.Equal(new RectangleF(60, 4, 60, 14), Bar(view, "Sub-task.1.2 title").Bounds);
                VisualElement summary = Bar(view, "Summary task.1. title");
                // A progress of 30 gives a progress panel Width * 30 / 100 wide, compared to 3
                // decimal places.
                Assert.Equal(summary.Bounds.Width * 0.3f, summary.Children[0].Bounds.Width, 3);

                ScrollBar scrollBar = (ScrollBar)view.Controls[0];
                Assert.True(scrollBar.Visible);
                // For 37 rows, Maximum is 36 and LargeChange is the number of whole visible rows,
                // so this value makes the last row the last visible one. The ValueChanged handler
                // re-runs the layout before the next line reads the bounds.
                scrollBar.Value = scrollBar.Maximum - scrollBar.LargeChange + 1;
                RectangleF last = Row(graphical, "Summary Task :: 30").Bounds;
                // With n visible rows, row 30 sits at position n - 1, so its bottom is 24 + 22n.
                // Because n = (Height - 24) / 22 rounded down, that bottom fits within the height.
                Assert.True(last.Height > 0 && last.Bottom <= graphical.Bounds.Height);
            }
        }

        [Fact]
        public void LinksAreDrawnBetweenTheirBars()
        {
            using (Form1 form = new Form1())
            using (Bitmap bitmap = new Bitmap(800, 450))
            {
                RadGanttView view = Show(form);
                // Rendering to the bitmap runs OnPaint, which draws the link lines read back
                // below.
                view.DrawToBitmap(bitmap, view.ClientRectangle);
                RectangleF origin = view.GanttViewElement.GraphicalViewElement.Bounds;
                // Turns a bar's bounds, which are relative to its row, into view coordinates by
                // adding the graphical side's origin and the row's top.
                Func<string, RectangleF> at = title =>
                {
                    RectangleF bar = Bar(view, title).Bounds;
                    bar.Offset(origin.X, origin.Y + Row(view.GanttViewElement.GraphicalViewElement, title).Bounds.Y);
                    return bar;
                };

                foreach (Tuple<float, string, string> link in new[] { Tuple.Create(1f, "Sub-task.1.1 title", "Sub-task.1.2 title"), Tuple.Create(0f, "Sub-task.2.1 title", "Sub-task.2.2 title"), Tuple.Create(1f, "Sub-task.2.2 title", "Sub-task.2.3 title") })
                {
                    RectangleF from = at(link.Item2);
                    RectangleF to = at(link.Item3);
                    // Item1 picks where the link leaves the first bar: 1 for its right end, 0 for
                    // its left end. The middle of the straight line lies halfway from there to the
                    // second bar's left edge.
                    int x = (int)((from.X + from.Width * link.Item1 + to.X) / 2);
                    // A bar sits 4 pixels into a 22-pixel row and is 14 tall, so its centre line,
                    // Y + 7, is the row centre where links end. Averaging two such centres gives
                    // (from.Y + to.Y + 14) / 2.
                    int y = (int)((from.Y + to.Y + from.Height) / 2);
                    // A 3 by 3 neighbourhood absorbs the truncation to int and any anti-aliasing
                    // along the line.
                    Assert.Contains(Color.Black.ToArgb(), from dx in new[] { -1, 0, 1 } from dy in new[] { -1, 0, 1 } select bitmap.GetPixel(x + dx, y + dy).ToArgb());
                }
            }
        }

        [Fact]
        public void HandleColorLeavesShadeTheirFirstDayRed()
        {
            using (Form1 form = new Form1())
            {
                RadGanttView view = Show(form);
                string[] custom = { "Sub-task.1.1 title", "Sub-task.1.2 title", "Sub-task.2.1 title" };
                foreach (GanttViewBaseItemElement row in view.GanttViewElement.GraphicalViewElement.Children)
                {
                    // Only these three rows get the custom item element; the others keep the
                    // view's default.
                    Assert.Equal(custom.Contains(row.Data.Title) ? typeof(MyGanttViewTaskItemElement) : typeof(GanttViewTaskItemElement), row.GetType());
                }

                Assert.All(view.GanttViewElement.TextViewElement.Children, row => Assert.IsType<GanttViewTextItemElement>(row));
                foreach (Tuple<string, float> task in new[] { Tuple.Create("Sub-task.1.1 title", 1 / 2f), Tuple.Create("Sub-task.1.2 title", 1 / 3f) })
                {
                    VisualElement bar = Bar(view, task.Item1);
                    // The red and blue parts are the bar's last two children.
                    VisualElement red = bar.Children[bar.Children.Count - 2];
                    VisualElement blue = bar.Children[bar.Children.Count - 1];
                    Assert.Equal(Color.FromArgb(75, Color.Red), red.BackColor);
                    // Sub-task 1.2 spans three days, so its first day is a third of the bar: 20 of
                    // 60 pixels.
                    Assert.Equal(new RectangleF(0, 0, bar.Bounds.Width * task.Item2, bar.Bounds.Height), red.Bounds);
                    Assert.Equal(RectangleF.FromLTRB(red.Bounds.Right, 0, bar.Bounds.Width, bar.Bounds.Height), blue.Bounds);
                    // The custom bar draws no stock fill of its own, yet keeps the same border
                    // colour as a default bar such as 2.2's.
                    Assert.False(bar.DrawFill);
                    Assert.Equal(Bar(view, "Sub-task.2.2 title").BorderColor, bar.BorderColor);
                }
            }
        }

        [Fact]
        public void TasksNoLongerThanDayCountAreRedThroughout()
        {
            using (Form1 form = new Form1())
            {
                RadGanttView view = Show(form);
                DateTime day = new DateTime(2010, 10, 18);
                MyGanttViewTaskItemElement zeroLength = new MyGanttViewTaskItemElement(view.GanttViewElement.GraphicalViewElement, 1);
                // This element is built outside the view. Data must be set before Arrange, because
                // arranging reads Start and End.
                zeroLength.Data = new GanttViewDataItem { Start = day, End = day };
                // Start equal to End gives a bar of zero width at x = 180, which is 9 days after
                // TimelineStart at 20 pixels a day.
                zeroLength.Arrange(new RectangleF(0, 0, 400, 22));

                foreach (VisualElement bar in new[] { Bar(view, "Sub-task.2.1 title"), zeroLength.Children[0] })
                {
                    // The red part covers the whole bar, even a zero-width one, and the blue part
                    // stays empty.
                    Assert.Equal(new RectangleF(PointF.Empty, bar.Bounds.Size), bar.Children[bar.Children.Count - 2].Bounds);
                    Assert.Equal(RectangleF.Empty, bar.Children[bar.Children.Count - 1].Bounds);
                }
            }
        }

        [Fact]
        public void CustomBarBuildsItsChildrenOnceAndKeepsHandlesAtItsEnds()
        {
            using (Form1 form = new Form1())
            {
                RadGanttView view = Show(form);
                VisualElement bar = Bar(view, "Sub-task.1.2 title");
                // The exact list of seven catches children created twice as well as missing ones.
                Assert.Equal(new[] { typeof(LightVisualElement), typeof(StackLayoutPanel), typeof(StackLayoutPanel), typeof(GanttTaskResizeHandle), typeof(GanttTaskResizeHandle), typeof(LightVisualElement), typeof(LightVisualElement) }, bar.Children.Select(child => child.GetType()));

                StackLayoutPanel from = (StackLayoutPanel)bar.Children[1];
                StackLayoutPanel to = (StackLayoutPanel)bar.Children[2];
                ConnectionPlaceholderElement placeholder = (ConnectionPlaceholderElement)from.Children.Single();
                Assert.Same(MyTelerikVectorImages.ConnectionArrowDown, placeholder.vectorImagePrimitive.VectorImage);
                Assert.Equal(new Size(8, 8), placeholder.vectorImagePrimitive.MaxSize);
                // The to-stack reads Alignment and SpaceBefore from the from-stack, so values set
                // on from show through on to.
                from.Alignment = ContentAlignment.TopRight;
                from.ItemLayout.SetValue(ItemLayout.SpaceBeforeProperty, 3);
                Assert.Equal(ContentAlignment.TopRight, to.Alignment);
                Assert.Equal(3, to.ItemLayout.GetValue(ItemLayout.SpaceBeforeProperty));

                // Each handle's first child carries the bridge class name.
                Assert.Equal(new[] { "LeftBridge", "RightBridge" }, new[] { bar.Children[3], bar.Children[4] }.Select(handle => handle.Children[0].Class));
                Assert.Equal(0, bar.Children[3].Bounds.Left);
                Assert.Equal(bar.Bounds.Width, bar.Children[4].Bounds.Right);
                // The right handle ends at the bar's right edge and is narrower than half the bar,
                // so it starts past the middle, apart from the left handle.
                Assert.True(bar.Children[4].Bounds.Width < bar.Bounds.Width / 2);
            }
        }
    }
}
