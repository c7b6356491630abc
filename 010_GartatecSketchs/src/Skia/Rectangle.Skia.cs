/*
 * Skia drawing for Rectangle shapes: the body uses the shape's own paint, which is disposed after
 * use, while the selection outline uses fixed styling.
 */
using System;
using Gartatec.Sketchs;
using Rectangle = Gartatec.Sketchs.Rectangle;
using SkiaSharp;

namespace Gartatec.Sketchs.Skia
{
    public static class Canvas_Rectangle
    {
        public static void DrawRectangle(this SKCanvas canvas, Rectangle rectangle)
        {
            using (var paint = Canvas_Shape.GetPaint(rectangle))
            {
                canvas.DrawRect(Convert.ToSKRect(rectangle.Rect), paint);
            }
        }

        public static void DrawSelection(this SKCanvas canvas, Rectangle rectangle)
        {
            using (var paint = new SKPaint())
            {
                // Selection is a width-2 LightSkyBlue outline over the same Rect, independent of
                // the shape's own stroke or fill.
                paint.Style = SKPaintStyle.Stroke;
                paint.StrokeWidth = 2;
                paint.Color = SKColors.LightSkyBlue;
                var rect = Convert.ToSKRect(rectangle.Rect);
                canvas.DrawRect(rect, paint);
            }
        }

    }
}
