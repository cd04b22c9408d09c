/*
 * Builds the visual children of a Gantt task element: it clears existing children, then adds a
 * progress panel, two horizontal stacks for link placeholders, and start and end resize handles,
 * each handle holding a bridge element. The "to" stack takes its alignment and item spacing from
 * the "from" stack through one-way bindings, so restyling the "from" stack restyles both. Handle
 * orientation is updated last, after both handles and their bridges exist.
 */
using System;
using System.Drawing;
using Telerik.WinControls.Primitives;
using Telerik.WinControls.UI;
using Telerik.WinControls;
using System.Drawing.Drawing2D;

public partial class MyGanttViewTaskElement : GanttViewTaskElement
{
    private void CreateStandardChildElements()
    {
        // Clearing first means a repeated call rebuilds the children rather than adding a second
        // set, and the order of the Add calls below sets the child order.
        this.Children.Clear();

        this.progressPanel = new LightVisualElement();
        this.progressPanel.ImageLayout = System.Windows.Forms.ImageLayout.Tile;
        // With mouse input off, the progress panel does not handle mouse input itself.
        this.progressPanel.ShouldHandleMouseInput = false;
        this.progressPanel.Alignment = ContentAlignment.MiddleLeft;
        this.Children.Add(this.progressPanel);

        this.linksFromPlaceholderStack = new StackLayoutPanel();
        this.linksFromPlaceholderStack.Orientation = System.Windows.Forms.Orientation.Horizontal;
        this.linksFromPlaceholderStack.Alignment = System.Drawing.ContentAlignment.MiddleLeft;
        this.linksFromPlaceholderStack.NotifyParentOnMouseInput = true;
        this.linksFromPlaceholderStack.AutoSizeMode = RadAutoSizeMode.WrapAroundChildren;
        this.linksFromPlaceholderStack.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);

        this.connectionPlaceholderElement = new ConnectionPlaceholderElement();
        // The placeholder gets a finish-to-start link whose two ends are null, so it has a link
        // type but no tasks attached.
        this.connectionPlaceholderElement.Connection = new GanttViewTaskLink(LinkTypes.FinishStart, null, null);
        this.connectionPlaceholderElement.vectorImagePrimitive.VectorImage = MyTelerikVectorImages.ConnectionArrowDown;
        this.connectionPlaceholderElement.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
        // Caps the arrow image at 8 by 8 pixels, whatever the vector image's own size.
        this.connectionPlaceholderElement.vectorImagePrimitive.MaxSize = new Size(8, 8);

        this.linksFromPlaceholderStack.Children.Add(this.connectionPlaceholderElement);

        this.Children.Add(this.linksFromPlaceholderStack);

        this.linksToPlaceholderStack = new StackLayoutPanel();
        this.linksToPlaceholderStack.Orientation = System.Windows.Forms.Orientation.Horizontal;
        this.linksToPlaceholderStack.Alignment = System.Drawing.ContentAlignment.MiddleLeft;
        this.linksToPlaceholderStack.NotifyParentOnMouseInput = true;
        this.linksToPlaceholderStack.AutoSizeMode = RadAutoSizeMode.WrapAroundChildren;
        this.linksToPlaceholderStack.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
        // These bindings are one-way: changes to the "from" stack's Alignment or SpaceBefore reach
        // this stack, but changes made here do not go back.
        this.linksToPlaceholderStack.BindProperty(VisualElement.AlignmentProperty, this.linksFromPlaceholderStack, VisualElement.AlignmentProperty, PropertyBindingOptions.OneWay);
        this.linksToPlaceholderStack.ItemLayout.BindProperty(ItemLayout.SpaceBeforeProperty, this.linksFromPlaceholderStack.ItemLayout, ItemLayout.SpaceBeforeProperty, PropertyBindingOptions.OneWay);

        this.Children.Add(this.linksToPlaceholderStack);

        this.leftResizeHandle = new GanttTaskResizeHandle();
        this.leftResizeHandle.Alignment = ContentAlignment.TopLeft;
        // The start handle sits top-left and the end handle bottom-right.
        this.leftResizeHandle.ResizeMode = GanttTaskResizeMode.Start;
        this.Children.Add(this.leftResizeHandle);

        this.leftResizeHandleVisualBridge = new LightVisualElement();
        this.leftResizeHandleVisualBridge.StretchVertically = true;
        this.leftResizeHandleVisualBridge.AutoSize = true;
        this.leftResizeHandleVisualBridge.Class = "LeftBridge";
        this.leftResizeHandleVisualBridge.Alignment = ContentAlignment.MiddleLeft;
        // Inserting at index 0 puts the bridge before any children the handle already has.
        this.leftResizeHandle.Children.Insert(0, this.leftResizeHandleVisualBridge);

        this.rightResizeHandle = new GanttTaskResizeHandle();
        this.rightResizeHandle.Alignment = ContentAlignment.BottomRight;
        this.rightResizeHandle.ResizeMode = GanttTaskResizeMode.End;
        this.Children.Add(this.rightResizeHandle);

        this.rightResizeHandleVisualBridge = new LightVisualElement();
        this.rightResizeHandleVisualBridge.StretchVertically = true;
        this.rightResizeHandleVisualBridge.AutoSize = true;
        this.rightResizeHandleVisualBridge.Class = "RightBridge";
        this.rightResizeHandleVisualBridge.Alignment = ContentAlignment.MiddleRight;
        this.rightResizeHandle.Children.Insert(0, this.rightResizeHandleVisualBridge);

        // Called last because by this point both handles and both bridges have been created.
        this.UpdateResizeHandleOrientation();
    }
}
