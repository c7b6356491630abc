/*
 * Draws an Arrowhead onto a SkiaSharp canvas according to its style. DrawArrowhead switches on the
 * style and sends it to a barb drawer or a filled-triangle drawer. The ToBar variants run that
 * same drawer and then add a bar across the arrow. Each drawer takes its outline from the
 * arrowhead's GetPath and writes stroke or style settings into the caller's paint, so those
 * settings persist after the call returns.
 */
using System;
using SkiaSharp;

namespace Gartatec.Sketchs.Skia
{
    public static class Canvas_Arrowhead
    {
        public static void DrawArrowhead(this Arrowhead arrowHead, SKCanvas canvas, SKPaint paint)
        {
            // Each of the eight ArrowStyle members has a case; a value outside the enum draws
            // nothing.
            switch (arrowHead.Style)
            {
                case ArrowStyle.Barb: DrawBarbArrowhead(canvas, arrowHead, paint); break;
                case ArrowStyle.EquilateralTriangle: DrawTriangleArrowhead(canvas, arrowHead, paint); break;
                case ArrowStyle.Barb30ToBar:
                case ArrowStyle.Barb45ToBar:
                case ArrowStyle.Barb60ToBar: DrawBarbToBarArrowhead(canvas, arrowHead, paint); break;
                case ArrowStyle.Triangle30ToBar:
                case ArrowStyle.Triangle45ToBar:
                case ArrowStyle.Triangle60ToBar: DrawTriangleToBarArrowhead(canvas, arrowHead, paint); break;
            }
        }

        public static void DrawBarbArrowhead(this SKCanvas canvas, Arrowhead arrowhead, SKPaint paint)
        {
            // Round joins and caps are written onto the caller's paint and remain set after this
            // call.
            paint.StrokeJoin = SKStrokeJoin.Round;
            paint.StrokeCap = SKStrokeCap.Round;
            var points = arrowhead.GetPath();
            canvas.DrawPath(points, paint);
        }

        public static void DrawTriangleArrowhead(this SKCanvas canvas, Arrowhead arrowhead, SKPaint paint)
        {
            // Switching to Fill makes the path a solid head; the paint keeps this style
            // afterwards, including for a bar drawn next.
            paint.Style = SKPaintStyle.Fill;
            var points = arrowhead.GetPath();
            canvas.DrawPath(points, paint);
        }

        public static void DrawBarbToBarArrowhead(this SKCanvas canvas, Arrowhead arrowhead, SKPaint paint)
        {
            DrawBarbArrowhead(canvas, arrowhead, paint);
            DrawArrowheadBar(canvas, arrowhead, paint);
        }

        public static void DrawTriangleToBarArrowhead(this SKCanvas canvas, Arrowhead arrowhead, SKPaint paint)
        {
            DrawTriangleArrowhead(canvas, arrowhead, paint);
            DrawArrowheadBar(canvas, arrowhead, paint);
        }

        static void DrawArrowheadBar(this SKCanvas canvas, Arrowhead arrowhead, SKPaint paint)
        {
            var location = arrowhead.Location;
            if (arrowhead.Style == ArrowStyle.Barb30ToBar ||
                arrowhead.Style == ArrowStyle.Barb45ToBar ||
                arrowhead.Style == ArrowStyle.Barb60ToBar)
            {
                // For barb styles only, the bar is shifted one stroke width along Direction before
                // it is drawn.
                location += arrowhead.Direction.Normalize() * paint.StrokeWidth;
            }
            // Direction passed through Rotate with π/2 and normalized gives the unit axis the bar
            // lies along.
            var dir = arrowhead.Direction.Rotate(MathF.PI / 2).Normalize();
            // Bar half-length is ArrowLength times sin(Radian); ArrowLength 20 with Radian π/6
            // gives 10, so the bar centred on location spans 20.
            var length = (float)(arrowhead.ArrowLength * Math.Sin(arrowhead.Radian));
            canvas.DrawLine(location + dir * length, location - dir * length, paint);
        }
    }
}
