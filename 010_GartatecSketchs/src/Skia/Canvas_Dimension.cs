/*
 * Draws a Dimension as its arrow with a gap cut where the label sits, then draws the label on top.
 * The label's outline polygon is clipped out while the arrow draws, and the clip is removed before
 * the text is drawn.
 */
using System.Linq;
using SkiaSharp;

using SKPoint = SkiaSharp.SKPoint;
using SKPath = SkiaSharp.SKPath;

namespace Gartatec.Sketchs.Skia
{
    public static class Canvas_Dimension
    {
        public static void DrawDimension(this SKCanvas canvas, Dimension dimension)
        {
            canvas.Save();

            var points = dimension.TextShape.GetPath().Select(r => r.ToSKPoint());
            var path = new SKPath();
            path.AddPoly(points.ToArray(), true);
            // A Difference clip removes the polygon's interior, so the arrow line does not show
            // under the label; the true flag antialiases the clip edge.
            canvas.ClipPath(path, SKClipOperation.Difference, true);

            canvas.DrawShape(dimension.Arrow);

            // Restore must come before the text is drawn, because the label lies inside the
            // clipped-out area and would otherwise vanish.
            canvas.Restore();

            canvas.DrawShape(dimension.TextShape);
        }

        public static void DrawSelection(this SKCanvas canvas, Dimension dimension)
        {
        }
    }
}
