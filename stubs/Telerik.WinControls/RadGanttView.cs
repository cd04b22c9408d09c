// Stand-in for the Gantt view of the commercial Telerik UI for WinForms library, which no registry serves.
// Written from this program's calls alone: it lays out and paints a text side, a splitter and a timeline with
// bars and links on its own Control, with no editing, dragging, zoom or theme files.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.Primitives;

namespace Telerik.WinControls.UI
{
    public class GanttViewDataItem
    {
        public DateTime Start { get; set; }

        public DateTime End { get; set; }

        public decimal Progress { get; set; }

        public string Title { get; set; }

        public List<GanttViewDataItem> Items { get; } = new List<GanttViewDataItem>();
    }

    public enum TasksLinkType
    {
        FinishToStart,
        StartToStart
    }

    public class GanttViewLinkDataItem
    {
        public GanttViewDataItem StartItem { get; set; }

        public GanttViewDataItem EndItem { get; set; }

        public TasksLinkType LinkType { get; set; }
    }

    /// <summary>
    /// Text column that shows the data item property of the same name.
    /// </summary>
    public class GanttViewTextViewColumn
    {
        public GanttViewTextViewColumn(string name)
        {
            this.Name = name;
        }

        public string Name { get; }
    }

    public class GanttViewItemElementCreatingEventArgs : EventArgs
    {
        public GanttViewItemElementCreatingEventArgs(GanttViewDataItem item, GanttViewBaseViewElement viewElement)
        {
            this.Item = item;
            this.ViewElement = viewElement;
        }

        public GanttViewDataItem Item { get; }

        public GanttViewBaseViewElement ViewElement { get; }

        /// <summary>
        /// The row element to use; left null, the view makes its default one.
        /// </summary>
        public GanttViewBaseItemElement ItemElement { get; set; }
    }

    public class RadGanttViewElement
    {
        public List<GanttViewTextViewColumn> Columns { get; } = new List<GanttViewTextViewColumn>();

        internal GanttViewBaseViewElement TextViewElement { get; } = new GanttViewBaseViewElement();

        public GanttViewGraphicalViewElement GraphicalViewElement { get; } = new GanttViewGraphicalViewElement();
    }

    /// <summary>
    /// One side of the view: a header, then one row element a row, from FirstRow on.
    /// </summary>
    public class GanttViewBaseViewElement : VisualElement
    {
        internal const int HeaderHeight = 24;
        internal const int RowHeight = 22;
        internal int FirstRow;

        protected override SizeF ArrangeOverride(SizeF finalSize)
        {
            for (int i = 0; i < this.Children.Count; i++)
            {
                this.Children[i].Arrange(i < this.FirstRow ? RectangleF.Empty : new RectangleF(0, HeaderHeight + (i - this.FirstRow) * RowHeight, finalSize.Width, RowHeight));
            }

            return finalSize;
        }
    }

    public class GanttViewGraphicalViewElement : GanttViewBaseViewElement
    {
        internal const int DayWidth = 20;

        public DateTime TimelineStart { get; set; }

        public DateTime TimelineEnd { get; set; }

        internal float GetX(DateTime date)
        {
            return (float)(date - this.TimelineStart).TotalDays * DayWidth;
        }
    }

    public class GanttViewBaseItemElement : LightVisualElement
    {
        public GanttViewDataItem Data { get; set; }
    }

    public class GanttViewTextItemElement : GanttViewBaseItemElement
    {
        internal const int ColumnWidth = 120;
        private static readonly StringFormat NoWrap = new StringFormat(StringFormatFlags.NoWrap);
        private readonly IList<GanttViewTextViewColumn> columns;

        internal GanttViewTextItemElement(IList<GanttViewTextViewColumn> columns)
        {
            this.columns = columns;
        }

        internal string GetCellText(GanttViewTextViewColumn column)
        {
            object value = this.Data.GetType().GetProperty(column.Name).GetValue(this.Data);
            return value is DateTime date ? date.ToShortDateString() : Convert.ToString(value);
        }

        protected override void PaintElement(Graphics graphics)
        {
            base.PaintElement(graphics);
            for (int i = 0; i < this.columns.Count; i++)
            {
                graphics.DrawString(this.GetCellText(this.columns[i]), Control.DefaultFont, SystemBrushes.ControlText, new RectangleF(i * ColumnWidth + 2, 4, ColumnWidth - 4, this.Bounds.Height), NoWrap);
            }
        }
    }

    /// <summary>
    /// Row of the graphical side; it puts its task element over the span from Start to End.
    /// </summary>
    public class GanttViewTaskItemElement : GanttViewBaseItemElement
    {
        private const int BarInset = 4;
        private readonly GanttViewGraphicalViewElement graphicalViewElement;
        private GanttGraphicalViewBaseTaskElement taskElement;

        public GanttViewTaskItemElement(GanttViewGraphicalViewElement graphicalViewElement)
        {
            this.graphicalViewElement = graphicalViewElement;
        }

        protected override void CreateChildElements()
        {
            this.taskElement = this.CreateTaskElement();
            this.Children.Add(this.taskElement);
        }

        protected virtual GanttGraphicalViewBaseTaskElement CreateTaskElement()
        {
            return new GanttViewTaskElement();
        }

        protected override SizeF ArrangeOverride(SizeF finalSize)
        {
            float start = this.graphicalViewElement.GetX(this.Data.Start);
            this.taskElement.Arrange(new RectangleF(start, BarInset, this.graphicalViewElement.GetX(this.Data.End) - start, finalSize.Height - 2 * BarInset));
            return finalSize;
        }
    }

    public class GanttGraphicalViewBaseTaskElement : LightVisualElement
    {
    }

    /// <summary>
    /// Task bar: its stock fill with the Progress part drawn over it.
    /// </summary>
    public class GanttViewTaskElement : GanttGraphicalViewBaseTaskElement
    {
        private const int HandleWidth = 4;
        private static readonly Brush ProgressBrush = new SolidBrush(Color.FromArgb(90, 140, 210));
        protected LightVisualElement progressPanel;
        protected StackLayoutPanel linksFromPlaceholderStack;
        protected StackLayoutPanel linksToPlaceholderStack;
        protected ConnectionPlaceholderElement connectionPlaceholderElement;
        protected GanttTaskResizeHandle leftResizeHandle;
        protected GanttTaskResizeHandle rightResizeHandle;
        protected LightVisualElement leftResizeHandleVisualBridge;
        protected LightVisualElement rightResizeHandleVisualBridge;

        protected override void CreateChildElements()
        {
            // Only the progress panel is created here. The link stacks, placeholder, resize
            // handles and bridges stay null unless a subclass fills them, whereas the library's
            // task element creates those parts itself.
            this.progressPanel = new LightVisualElement();
            this.Children.Add(this.progressPanel);
        }

        protected override SizeF ArrangeOverride(SizeF finalSize)
        {
            base.ArrangeOverride(finalSize);
            decimal progress = ((GanttViewBaseItemElement)this.Parent).Data.Progress;
            this.progressPanel.Arrange(new RectangleF(0, 0, finalSize.Width * (float)progress / 100, finalSize.Height));
            return finalSize;
        }

        /// <summary>
        /// Puts the resize handles at the two ends of the bar's current span.
        /// </summary>
        protected void UpdateResizeHandleOrientation()
        {
            this.leftResizeHandle.Arrange(new RectangleF(0, 0, HandleWidth, this.Bounds.Height));
            this.rightResizeHandle.Arrange(new RectangleF(this.Bounds.Width - HandleWidth, 0, HandleWidth, this.Bounds.Height));
        }

        protected override void PaintElement(Graphics graphics)
        {
            base.PaintElement(graphics);
            graphics.FillRectangle(ProgressBrush, this.progressPanel.Bounds);
        }
    }

    public enum LinkTypes
    {
        FinishStart
    }

    /// <summary>
    /// Kind of link a connection placeholder stands for; the stand-in draws nothing from it.
    /// </summary>
    public class GanttViewTaskLink
    {
        public GanttViewTaskLink(LinkTypes linkType, GanttViewTaskElement startElement, GanttViewTaskElement endElement)
        {
        }
    }

    public class ConnectionPlaceholderElement : LightVisualElement
    {
        public VectorImagePrimitive vectorImagePrimitive;

        public GanttViewTaskLink Connection { get; set; }

        protected override void CreateChildElements()
        {
            this.vectorImagePrimitive = new VectorImagePrimitive();
            this.Children.Add(this.vectorImagePrimitive);
        }
    }

    public enum GanttTaskResizeMode
    {
        Start,
        End
    }

    public class GanttTaskResizeHandle : LightVisualElement
    {
        public GanttTaskResizeMode ResizeMode { get; set; }
    }

    /// <summary>
    /// The control: text side, splitter and graphical side, rows shown expanded, a vertical scrollbar when
    /// rows pass the bottom. Row elements are made once, at the first layout after the handle exists.
    /// </summary>
    public class RadGanttView : Control, ISupportInitialize
    {
        private readonly VScrollBar scrollBar = new VScrollBar();
        private List<GanttViewDataItem> rows;

        public RadGanttView()
        {
            this.DoubleBuffered = true;
            this.BackColor = Color.White;
            this.scrollBar.Dock = DockStyle.Right;
            this.scrollBar.ValueChanged += (sender, e) => this.PerformLayout();
            this.Controls.Add(this.scrollBar);
        }

        public event EventHandler<GanttViewItemElementCreatingEventArgs> ItemElementCreating;

        public RadGanttViewElement GanttViewElement { get; } = new RadGanttViewElement();

        public List<GanttViewDataItem> Items { get; } = new List<GanttViewDataItem>();

        public List<GanttViewLinkDataItem> Links { get; } = new List<GanttViewLinkDataItem>();

        public int SplitterWidth { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            this.PerformLayout();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            if (!this.IsHandleCreated)
            {
                return;
            }

            if (this.rows == null)
            {
                this.CreateRows();
            }

            int visibleRows = (this.Height - GanttViewBaseViewElement.HeaderHeight) / GanttViewBaseViewElement.RowHeight;
            this.scrollBar.Maximum = Math.Max(0, this.rows.Count - 1);
            this.scrollBar.LargeChange = Math.Max(1, visibleRows);
            this.scrollBar.Visible = this.rows.Count > visibleRows;
            int textWidth = this.GanttViewElement.Columns.Count * GanttViewTextItemElement.ColumnWidth;
            int left = textWidth + this.SplitterWidth;
            int right = this.scrollBar.Visible ? this.Width - this.scrollBar.Width : this.Width;
            this.GanttViewElement.TextViewElement.FirstRow = this.scrollBar.Value;
            this.GanttViewElement.GraphicalViewElement.FirstRow = this.scrollBar.Value;
            this.GanttViewElement.TextViewElement.Arrange(new RectangleF(0, 0, textWidth, this.Height));
            this.GanttViewElement.GraphicalViewElement.Arrange(new RectangleF(left, 0, right - left, this.Height));
            this.Invalidate();
        }

        /// <summary>
        /// Makes a row element for each row and side, through ItemElementCreating.
        /// </summary>
        private void CreateRows()
        {
            this.rows = new List<GanttViewDataItem>();
            this.AddRows(this.Items);
            GanttViewGraphicalViewElement graphical = this.GanttViewElement.GraphicalViewElement;
            foreach (GanttViewDataItem item in this.rows)
            {
                foreach (GanttViewBaseViewElement viewElement in new[] { this.GanttViewElement.TextViewElement, graphical })
                {
                    GanttViewItemElementCreatingEventArgs args = new GanttViewItemElementCreatingEventArgs(item, viewElement);
                    this.ItemElementCreating?.Invoke(this, args);
                    GanttViewBaseItemElement element = args.ItemElement;
                    if (element == null)
                    {
                        element = viewElement == graphical ? new GanttViewTaskItemElement(graphical) : new GanttViewTextItemElement(this.GanttViewElement.Columns);
                    }

                    element.Data = item;
                    viewElement.Children.Add(element);
                }
            }
        }

        private void AddRows(List<GanttViewDataItem> items)
        {
            foreach (GanttViewDataItem item in items)
            {
                this.rows.Add(item);
                this.AddRows(item.Items);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (this.rows == null)
            {
                return;
            }

            Graphics graphics = e.Graphics;
            GanttViewGraphicalViewElement graphical = this.GanttViewElement.GraphicalViewElement;
            this.GanttViewElement.TextViewElement.Paint(graphics);
            graphical.Paint(graphics);
            graphics.FillRectangle(SystemBrushes.Control, this.GanttViewElement.TextViewElement.Bounds.Right, 0, this.SplitterWidth, this.Height);
            graphics.FillRectangle(SystemBrushes.Control, 0, 0, this.Width, GanttViewBaseViewElement.HeaderHeight);
            List<GanttViewTextViewColumn> columns = this.GanttViewElement.Columns;
            for (int i = 0; i < columns.Count; i++)
            {
                graphics.DrawString(columns[i].Name, this.Font, SystemBrushes.ControlText, i * GanttViewTextItemElement.ColumnWidth + 2, 5);
            }

            graphics.SetClip(graphical.Bounds);
            for (DateTime day = graphical.TimelineStart; day < graphical.TimelineEnd; day = day.AddDays(7))
            {
                graphics.DrawString(day.ToShortDateString(), this.Font, SystemBrushes.ControlText, graphical.Bounds.X + graphical.GetX(day), 5);
            }

            graphics.SetClip(RectangleF.FromLTRB(graphical.Bounds.Left, GanttViewBaseViewElement.HeaderHeight, graphical.Bounds.Right, this.Height));
            foreach (GanttViewLinkDataItem link in this.Links)
            {
                DateTime from = link.LinkType == TasksLinkType.StartToStart ? link.StartItem.Start : link.StartItem.End;
                // Each link is one straight line between two row-centre points, with no arrowhead
                // or elbow, unlike the library's link connectors.
                graphics.DrawLine(Pens.Black, this.GetLinkPoint(link.StartItem, from), this.GetLinkPoint(link.EndItem, link.EndItem.Start));
            }
        }

        /// <summary>
        /// Point at the given date on the middle line of the item's row.
        /// </summary>
        private PointF GetLinkPoint(GanttViewDataItem item, DateTime date)
        {
            GanttViewGraphicalViewElement graphical = this.GanttViewElement.GraphicalViewElement;
            int row = this.rows.IndexOf(item) - graphical.FirstRow;
            return new PointF(graphical.Bounds.X + graphical.GetX(date), GanttViewBaseViewElement.HeaderHeight + (row + 0.5f) * GanttViewBaseViewElement.RowHeight);
        }
    }
}
