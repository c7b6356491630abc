/*
 * Draws a Text shape with the paint from GetPaint, passing DrawLines the value split on CR and LF
 * so that empty lines are dropped. When the text is selected, it outlines the text bounds in blue.
 */
using System.Numerics;
using Newtonsoft.Json.Linq;
using SkiaSharp;

using SKPaint = SkiaSharp.SKPaint;
using SKPoint = SkiaSharp.SKPoint;

namespace Gartatec.Sketchs.Skia
{
    public static class Canvas_Text
    {
        public static void DrawText(this SKCanvas canvas, Text text) 
        {
            var lines = text.Value.Lines();
            using (var paint = text.GetPaint())
            {
                canvas.DrawLines(lines, paint);
            }
        }

        public static void DrawSelection(this SKCanvas canvas, Text text)
        {
            using (var paint = new SKPaint())
            {
                paint.Style = SKPaintStyle.Stroke;
                paint.StrokeWidth = 2f;
                paint.Color = SKColors.DeepSkyBlue;
                // The outline follows TextBounds after Inflate(4, 4) rather than the raw bounds.
                var rect = text.TextBounds.Inflate(4, 4).ToSKRect();
                canvas.DrawRect(rect, paint);
            }
        }
    }
}
