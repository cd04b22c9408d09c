using System.Drawing;
using Telerik.WinControls.Primitives;

/// <summary>
/// Vector images used by the custom task bar.
/// </summary>
public static class MyTelerikVectorImages
{
    /// <summary>
    /// Arrow pointing down: a shaft with a head, in the unit square.
    /// </summary>
    public static readonly VectorImage ConnectionArrowDown = new VectorImage(
        new PointF(0.3f, 0f), new PointF(0.7f, 0f), new PointF(0.7f, 0.5f), new PointF(1f, 0.5f),
        new PointF(0.5f, 1f), new PointF(0f, 0.5f), new PointF(0.3f, 0.5f));
}
