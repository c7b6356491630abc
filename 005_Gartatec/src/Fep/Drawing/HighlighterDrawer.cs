/*
 * Renders highlighter shapes through the inherited Paint. A closed highlighter is drawn as a
 * polygon filled and outlined in its own color. An open one is stroked along its points at its
 * thickness converted to device units, using quadratic curves for three or more points, a plain
 * line for two distinct points and a dot for two coinciding points.
 */
using Android.Graphics;
using Gartatec.Droid.Utils;
using Gartatec.Fep.Model;
using Gartatec.Fep.ViewModels;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Drawing
{
    public class HighlighterDrawer : ShapeDrawer
    {
        protected override void DoDraw(Canvas canvas, IShape shape, Coordinate coordinate)
        {
            if (!(shape is IHighlighter highlighter))
            {
                return;
            }

            var points = highlighter.Points;
            var endsCap = highlighter.EndsCap;
            var thickness = highlighter.Thickness;
            Color color = highlighter.Color.ToColor();

            DrawerManager.DrawScheme.SetDefaultStrokePaint(Paint);
            // Save and Restore bracket the drawing so any canvas state changed here is undone for
            // the next shape.
            canvas.Save();
            if (highlighter.IsClosed)
            {
                var polygon = highlighter.GetPolygon();
                DrawHelper.DrawPolygon(canvas, polygon, coordinate, color, color,Paint);
            }
            else 
            {
                Paint.Color = color;
                Paint.StrokeWidth = (float)coordinate.LogicalToDevice(thickness);
                // Only a Round end cap is applied here; for any other value the cap stays as
                // SetDefaultStrokePaint left it.
                if (endsCap == HighlighterEndsCap.Round)
                {
                    Paint.StrokeCap = Paint.Cap.Round;
                }

                // Points after the first are used in pairs as control point and end point of
                // quadratic segments. With 5 points, the path is MoveTo p0, QuadTo(p1,p2),
                // QuadTo(p3,p4), the loop stops at i = 5 and no LineTo is added. With 4 points,
                // the path is QuadTo(p1,p2), the loop stops at i = 3, Count equals i + 1, and
                // LineTo(p3) closes out the odd point.
                if (points.Count > 2)
                {
                    var path = new Path();
                    path.MoveTo(coordinate.LogicalToDevice(points[0]));

                    int i = 1;
                    for (; i < points.Count - 1; i += 2)
                    {
                        var p1 = coordinate.LogicalToDevice(points[i]);
                        var p2 = coordinate.LogicalToDevice(points[i + 1]);
                        path.QuadTo((float)p1.X, (float)p1.Y, (float)p2.X, (float)p2.Y);
                    }

                    if (points.Count == i + 1)
                    {
                        var p = coordinate.LogicalToDevice(points[points.Count - 1]);
                        path.LineTo(p);
                    }

                    canvas.DrawPath(path, Paint);
                }
                else if (points.Count == 2)
                {
                    // Two points whose squared distance is under 0.0001 would make a zero-length
                    // line, so they are drawn as a filled dot whose diameter is the stroke
                    // thickness.
                    if (points[0].DistanceSqr(points[1]) < 0.0001)
                    {
                        DrawHelper.DrawCircle(canvas, coordinate.LogicalToDevice(points[0]), (float)coordinate.LogicalToDevice(thickness) / 2, Paint, color,color);
                    }
                    else
                    {
                        DrawHelper.DrawLine(canvas, points[0], points[1], coordinate, Paint);
                    }
                }
            }
            canvas.Restore();
        }
    }
}
