// Stand-in for the element model of the commercial Telerik UI for WinForms library, which no registry serves.
// Written from this program's calls alone: values with one-way bindings, a stock look per type, arrange and paint.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Telerik.WinControls.Data;
using Telerik.WinControls.Primitives;
using Telerik.WinControls.UI;

[assembly: InternalsVisibleTo("RadGanttViewIssue.Tests")]

namespace Telerik.WinControls.Data
{
    /// <summary>
    /// Key of a value that a RadObject holds, with the value read when none is set.
    /// </summary>
    public sealed class RadProperty
    {
        public RadProperty(object defaultValue)
        {
            this.DefaultValue = defaultValue;
        }

        internal object DefaultValue { get; }
    }
}

namespace Telerik.WinControls
{
    public enum GradientStyles
    {
        Solid
    }

    public enum RadAutoSizeMode
    {
        WrapAroundChildren
    }

    public enum PropertyBindingOptions
    {
        OneWay
    }

    public class RadObject
    {
        private readonly Dictionary<RadProperty, object> values = new Dictionary<RadProperty, object>();
        private readonly Dictionary<RadProperty, Func<object>> bindings = new Dictionary<RadProperty, Func<object>>();

        /// <summary>
        /// From now on the property reads the source's value.
        /// </summary>
        public void BindProperty(RadProperty propertyToBind, RadObject sourceObject, RadProperty sourceProperty, PropertyBindingOptions options)
        {
            this.bindings[propertyToBind] = () => sourceObject.GetValue(sourceProperty);
        }

        public object GetValue(RadProperty property)
        {
            if (this.bindings.TryGetValue(property, out Func<object> source))
            {
                return source();
            }

            return this.values.TryGetValue(property, out object value) ? value : property.DefaultValue;
        }

        public void SetValue(RadProperty property, object value)
        {
            // Only stores the value: no property-changed notification is raised, so nothing
            // re-arranges or repaints. The library's RadObject raises property-changed events on a
            // change.
            this.values[property] = value;
        }
    }

    public class ElementCollection : Collection<VisualElement>
    {
        private readonly VisualElement owner;

        internal ElementCollection(VisualElement owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, VisualElement item)
        {
            item.Parent = this.owner;
            base.InsertItem(index, item);
        }
    }

    public class VisualElement : RadObject
    {
        public static readonly RadProperty AlignmentProperty = new RadProperty(ContentAlignment.TopLeft);

        /// <summary>
        /// Stock fill and border colours, keyed by ThemeEffectiveType.
        /// </summary>
        private static readonly Dictionary<Type, Color[]> StockLooks = new Dictionary<Type, Color[]>
        {
            { typeof(GanttViewTaskElement), new[] { Color.FromArgb(160, 200, 240), Color.SteelBlue } },
            { typeof(GanttTaskResizeHandle), new[] { Color.FromArgb(120, Color.DimGray), Color.Empty } },
        };

        public VisualElement()
        {
            this.Children = new ElementCollection(this);
            if (StockLooks.TryGetValue(this.ThemeEffectiveType, out Color[] look))
            {
                this.DrawFill = true;
                this.BackColor = look[0];
                this.BorderColor = look[1];
            }

            this.CreateChildElements();
        }

        public VisualElement Parent { get; internal set; }

        public ElementCollection Children { get; }

        /// <summary>
        /// Where the last Arrange put the element, in its parent's coordinates.
        /// </summary>
        public RectangleF Bounds { get; private set; }

        public bool DrawFill { get; set; }

        public Color BackColor { get; set; }

        public Color BorderColor { get; set; }

        public Padding Margin { get; set; }

        public ContentAlignment Alignment
        {
            get
            {
                return (ContentAlignment)this.GetValue(AlignmentProperty);
            }
            set
            {
                this.SetValue(AlignmentProperty, value);
            }
        }

        public bool AutoSize { get; set; }

        public RadAutoSizeMode AutoSizeMode { get; set; }

        public bool StretchVertically { get; set; }

        public string Class { get; set; }

        public bool ShouldHandleMouseInput { get; set; }

        public bool NotifyParentOnMouseInput { get; set; }

        protected virtual Type ThemeEffectiveType
        {
            get
            {
                return this.GetType();
            }
        }

        protected virtual void CreateChildElements()
        {
        }

        public void Arrange(RectangleF finalRect)
        {
            this.Bounds = finalRect;
            // No measure pass comes before this; an element simply takes the rectangle it is
            // given. The library measures elements before it arranges them.
            this.ArrangeOverride(finalRect.Size);
        }

        /// <summary>
        /// Stretches each child over the client rectangle less the child's margin.
        /// </summary>
        protected virtual SizeF ArrangeOverride(SizeF finalSize)
        {
            RectangleF client = this.GetClientRectangle(finalSize);
            foreach (VisualElement child in this.Children)
            {
                Padding margin = child.Margin;
                child.Arrange(RectangleF.FromLTRB(client.Left + margin.Left, client.Top + margin.Top, client.Right - margin.Right, client.Bottom - margin.Bottom));
            }

            return finalSize;
        }

        public RectangleF GetClientRectangle(SizeF finalSize)
        {
            // Gives the whole size from the origin. The library's element subtracts its padding
            // and border thickness here, so that children sit inside them.
            return new RectangleF(PointF.Empty, finalSize);
        }

        /// <summary>
        /// Paints the element, then its children over it, clipped to its bounds.
        /// </summary>
        internal void Paint(Graphics graphics)
        {
            if (this.Bounds.Width <= 0 || this.Bounds.Height <= 0)
            {
                return;
            }

            GraphicsState state = graphics.Save();
            graphics.TranslateTransform(this.Bounds.X, this.Bounds.Y);
            graphics.IntersectClip(new RectangleF(PointF.Empty, this.Bounds.Size));
            this.PaintElement(graphics);
            foreach (VisualElement child in this.Children)
            {
                child.Paint(graphics);
            }

            graphics.Restore(state);
        }

        protected virtual void PaintElement(Graphics graphics)
        {
            if (this.DrawFill)
            {
                using (Brush brush = new SolidBrush(this.BackColor))
                {
                    graphics.FillRectangle(brush, 0, 0, this.Bounds.Width, this.Bounds.Height);
                }
            }

            if (!this.BorderColor.IsEmpty)
            {
                using (Pen pen = new Pen(this.BorderColor))
                {
                    graphics.DrawRectangle(pen, 0, 0, this.Bounds.Width - 1, this.Bounds.Height - 1);
                }
            }
        }
    }
}

namespace Telerik.WinControls.Primitives
{
    /// <summary>
    /// A filled shape given as polygon points in the unit square.
    /// </summary>
    public class VectorImage
    {
        public VectorImage(params PointF[] points)
        {
            this.Points = points;
        }

        internal PointF[] Points { get; }
    }

    public class VectorImagePrimitive : VisualElement
    {
        public VectorImage VectorImage { get; set; }

        public Size MaxSize { get; set; }

        /// <summary>
        /// Draws the image centred, no larger than MaxSize.
        /// </summary>
        protected override void PaintElement(Graphics graphics)
        {
            float width = Math.Min(this.Bounds.Width, this.MaxSize.Width);
            float height = Math.Min(this.Bounds.Height, this.MaxSize.Height);
            float left = (this.Bounds.Width - width) / 2;
            float top = (this.Bounds.Height - height) / 2;
            graphics.FillPolygon(SystemBrushes.ControlText, this.VectorImage.Points.Select(point => new PointF(left + point.X * width, top + point.Y * height)).ToArray());
        }
    }
}

namespace Telerik.WinControls.UI
{
    public class LightVisualElement : VisualElement
    {
        public GradientStyles GradientStyle { get; set; }

        public ImageLayout ImageLayout { get; set; }
    }

    public class ItemLayout : RadObject
    {
        public static readonly RadProperty SpaceBeforeProperty = new RadProperty(0);
    }

    public class StackLayoutPanel : LightVisualElement
    {
        public Orientation Orientation { get; set; }

        public ItemLayout ItemLayout { get; } = new ItemLayout();

        /// <summary>
        /// Puts the children in a row, each in a square of the panel's height, after its space and margin.
        /// </summary>
        protected override SizeF ArrangeOverride(SizeF finalSize)
        {
            float x = 0;
            foreach (VisualElement child in this.Children)
            {
                // Orientation is never read, so the row stays horizontal even when Orientation is
                // Vertical. The library's stack panel stacks along Orientation using the
                // children's measured sizes.
                x += (int)this.ItemLayout.GetValue(ItemLayout.SpaceBeforeProperty) + child.Margin.Left;
                child.Arrange(new RectangleF(x, 0, finalSize.Height, finalSize.Height));
                x += finalSize.Height + child.Margin.Right;
            }

            return finalSize;
        }
    }
}
