/*
 * Draws an Arrow shape by building a paint from the arrow's stroke settings and handing both to
 * LineDrawingHelper.DrawArrow. The selection overlay for arrows draws nothing.
 */
using System.Numerics;
using SkiaSharp;
using Gartatec.Sketchs.Json;
using Newtonsoft.Json;

namespace Gartatec.Sketchs.Skia
{
    public static class Canvas_Arrow
    {
        public static void DrawArrow(this SKCanvas canvas, Arrow arrow)
        {
            using (var paint = arrow.GetPaint())
            {
                // This call resolves to the three-argument DrawArrow in LineDrawingHelper, and the
                // paint is disposed once that call returns.
                canvas.DrawArrow(arrow, paint);
            }
        }

        public static void DrawSelection(this SKCanvas canvas, Arrow line)
        {
        }
    }
}
