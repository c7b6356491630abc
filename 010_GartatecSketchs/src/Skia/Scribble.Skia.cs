/*
 * Draws a Scribble as an open path through its points, either with its own paint or as a thin
 * DeepSkyBlue selection trace.
 */
using SkiaSharp;
using Gartatec.Sketchs;

namespace Gartatec.Sketchs.Skia
{
    public static class Canvas_Scribble
    {
        public static void DrawScribble(this SKCanvas canvas, Scribble scribble)
        {
            using (var paint = Canvas_Shape.GetPaint(scribble))
            {
                // DrawPath leaves the path open by default, so the first and last points are not
                // joined.
                canvas.DrawPath(scribble.Points, paint);
            }
        }

        public static void DrawSelection(this SKCanvas canvas, Scribble scribble)
        {
            var paint = new SKPaint();
            paint.Style = SKPaintStyle.Stroke;
            paint.StrokeWidth = 1;
            paint.Color = SKColors.DeepSkyBlue;
            canvas.DrawPath(scribble.Points, paint);
        }
    }
}
