/*
 * Vector2-based drawing helpers on SKCanvas: multi-line text, barb and triangle arrowheads, lines
 * and polylines. Points are converted to SKPoint before reaching Skia, and the arrowhead helpers
 * build their geometry from the p1-to-p2 direction scaled to a fixed length.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using SkiaSharp;

namespace Gartatec.Sketchs.Skia
{
    public static class CanvasExtensions
    {
        public static void DrawLines(this SKCanvas canvas, string[] lines, SKPaint paint)
        {
            var rect = SKRect.Empty;
            // Save and Restore undo the per-line translations, leaving the caller's canvas matrix
            // unchanged.
            canvas.Save();
            for (int i = 0; i < lines.Length; i++)
            {
                canvas.DrawText(lines[i], new SKPoint(), paint);
                if (i < lines.Length - 1)
                {
                    // The step is that line's own measured height, so heights 12 and 15 put the
                    // next two lines at y 12 and y 27.
                    paint.MeasureText(lines[i], ref rect);
                    canvas.Translate(0, rect.Height);
                }
            }
            canvas.Restore();
        }

        public static void DrawBarb(this SKCanvas canvas, Vector2 p1, Vector2 p2, SKPaint paint)
        {
            paint.StrokeCap = SKStrokeCap.Round;
            float arrowLength = 16;
            // Barb legs are 16 long, run back from p2 along the p1-to-p2 direction, each passed
            // through Rotate with ±π/6.
            Vector2 v = (p2 - p1).Normalize() * arrowLength;
            float theta = MathF.PI / 6;
            Vector2 b3 = p2 - v.Rotate(-theta);
            Vector2 b4 = p2 - v.Rotate(theta);
            canvas.DrawLine(p2, b3, paint);
            canvas.DrawLine(p2, b4, paint);
        }

        public static void DrawTriangleArrow(this SKCanvas canvas, Vector2 p1, Vector2 p2, SKPaint paint)
        {
            paint.Style = SKPaintStyle.Fill;
            float arrowLength = 20;
            Vector2 v = (p2 - p1).Normalize() * arrowLength;
            Vector2 b1 = p2 - v.Rotate(MathF.PI / 6);
            Vector2 b2 = p2 - v.Rotate(-MathF.PI / 6);
            // The path is left open, but filling closes the contour, so the result is a solid
            // triangle with legs 20 long.
            canvas.DrawPath(new[] { b1, p2, b2 }, paint);
        }

        public static void DrawLine(this SKCanvas canvas, Vector2 p1, Vector2 p2, SKPaint paint)
        {
            canvas.DrawLine(Convert.ToSKPoint(p1), Convert.ToSKPoint(p2), paint);
        }

        public static void DrawPath(this SKCanvas canvas, IEnumerable<Vector2> points, SKPaint paint, bool isClose = false)
        {
            var pts = points.Select(p => Convert.ToSKPoint(p)).ToArray();
            using (SKPath path = new SKPath())
            {
                // isClose decides whether the last point joins back to the first; the path is
                // disposed once drawn.
                path.AddPoly(pts, isClose);
                canvas.DrawPath(path, paint);
            }
        }

    }



}
