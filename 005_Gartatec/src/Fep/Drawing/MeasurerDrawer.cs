/*
 * Draws a polygon being measured: its finished sides, a marker on the last point, and the angle
 * formed at that point toward the cursor. A static extension method lazily creates one shared
 * PolygonMeasurerDrawer whose single Paint is reconfigured for each element, so every step must
 * set the paint it needs. Draw runs sides first, then the last-point marker, then the angle label.
 * Subclasses change single steps through the virtual DrawLastPoint and DrawLineWithDimension.
 */
using System;
using System.Linq;
using Android.Content.Res;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Gartatec.Droid.Utils;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.Tools;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;
using ArgumentNullException = System.ArgumentNullException;
using Rect = Android.Graphics.Rect;

namespace Gartatec.Fep.Drawing
{
    public static class PolygonMeasurerDrawing
    {
        private static PolygonMeasurerDrawer _drawer;

        public static void Draw(this PolygonMeasurer measurer, Canvas canvas, Coordinate coordinate,
            float width, float height)
        {
            if (_drawer == null)
            {
                _drawer = new PolygonMeasurerDrawer();
            }
            _drawer.Draw(measurer, canvas, coordinate, width, height);
        }
    }

    public class PolygonMeasurerDrawer
    {
        protected Paint Paint { get; private set; }

        public PolygonMeasurerDrawer()
        {
            Paint = new Paint();
        }

        public virtual void Draw(PolygonMeasurer measurer, Canvas canvas, Coordinate coordinate,
            float width, float height)
        {
            if (measurer == null)
            {
                throw new ArgumentNullException();
            }

            if (canvas == null)
            {
                throw new ArgumentNullException();
            }

            if (coordinate == null)
            {
                throw new ArgumentException();
            }

            DrawAddedLines(measurer, canvas, coordinate);
            DrawLastPoint(measurer, canvas, coordinate);
            DrawDegree(measurer, canvas, coordinate);
        }
        
        protected void DrawDegree(PolygonMeasurer measurer, Canvas canvas, Coordinate coordinate)
        {
            // The angle sits at the last point, between the previous side and the segment toward
            // the cursor. It needs both the current point and the point before last, and arcs get
            // none.
            var currentPoint = measurer.CurrentPoint;
            var lastPoint = measurer.GetLastPoint();
            var lastButOnePoint = measurer.GetLastButOnePoint();

            if (currentPoint.HasValue && lastButOnePoint.HasValue && !measurer.LastSideIsArc())
            {
                var vector1 = lastButOnePoint.Value - lastPoint.Value;
                var vector2 = currentPoint.Value - lastPoint.Value;
                // Example: arm angles of 30° and 250° give |−220| = 220, which the fold below
                // turns into 360 − 220 = 140.
                var degree = Math.Abs(Math.Round(vector1.Angle.Degree - vector2.Angle.Degree, 1));
                if (degree > 180)
                {
                    degree = 360 - degree;
                }

                if (!Double.IsNaN(degree))
                {
                    // Multiples of 90, such as right angles or straight continuations, get no arc
                    // or label.
                    if (degree % 90 != 0)
                    {
                        var msg = String.Format("{0:F1}°", degree);

                        // The arc radius is a fixed 24 device pixels converted to logical units,
                        // so it looks the same size at any zoom.
                        var arcRadius = coordinate.DeviceToLogical(24);
                        vector1.SetLength(arcRadius);
                        vector2.SetLength(arcRadius);
                        // The sum of the two equal-length arms points along the angle's bisector.
                        // It is rescaled to the radius to mark the middle of the arc.
                        var vector = vector1 + vector2;
                        vector.SetLength(arcRadius);

                        DrawerManager.DrawScheme.SetDefaultStrokePaint(Paint);
                        DrawHelper.DrawArc(canvas, lastPoint.Value + vector1, lastPoint.Value + vector2, lastPoint.Value + vector,
                            coordinate, Paint);

                        DrawerManager.DrawScheme.SetDimensionPaint(Paint, coordinate);
                        var textSize = coordinate.DeviceToLogical(msg.Measure(Paint).ToSize2d());

                        // In quadrants 2 and 3 the label sits at the arc radius. Elsewhere it is
                        // pushed out by one more text height so it clears the arc.
                        if (vector.Angle.Quadrant == 2 || vector.Angle.Quadrant == 3)
                        {
                            vector.SetLength(arcRadius);
                        }
                        else
                        {
                            vector.SetLength(arcRadius + textSize.Height);
                        }

                        // Scaled to half the text width, direct places the label's start and end
                        // on either side of the bisector point, centering the text there.
                        var direct = vector1 - vector2;
                        direct.SetLength(textSize.Width / 2);
                        DrawHelper.DrawString(canvas, msg, coordinate, lastPoint.Value + vector + direct,
                            lastPoint.Value + vector - direct, Paint);
                    }
                }
            }
        }

        protected void DrawLastPoint(PolygonMeasurer measurer, Canvas canvas, Coordinate coordinate, Point2d? point,
            Paint paint)
        {
            if (point.HasValue)
            {
                DrawHelper.DrawMeasurePoint(canvas, coordinate, point.Value, paint);
            }
        }
        
        protected virtual void DrawLastPoint(PolygonMeasurer measurer, Canvas canvas, Coordinate coordinate)
        {
            DrawLastPoint(measurer, canvas, coordinate, measurer.GetLastPoint(), Paint);
        }

        protected virtual void DrawLineWithDimension(PolygonMeasurer measurer, Canvas canvas, Coordinate coordinate, Point2d p1, Point2d p2, int index, Paint paint)
        {
            // With the minus state on, the last side's line is left out, but its dimension is
            // still drawn.
            if (!measurer.MinusState.Enabled || !measurer.IsLastSide(index))
            {
                DrawHelper.DrawLine(canvas, p1, p2, coordinate, paint);
            }

            DrawerManager.DrawScheme.SetDimensionPaint(paint, coordinate);
            DrawHelper.DrawDimension(canvas, coordinate, p1, p2, paint);
        }

        protected void DrawAddedLines(PolygonMeasurer measurer, Canvas canvas, Coordinate coordinate)
        {
            // Fewer than two points form no side.
            if (measurer.Points.Count < 2)
            {
                return;
            }

            canvas.Save();
            // Each consecutive pair is one side. A start point found in ArcDictionary turns that
            // side into an arc through the stored position. Example: for points A, B, C with B in
            // ArcDictionary, A–B is drawn straight and B–C as an arc. The index i is passed on for
            // the last-side check.
            for (int i = 0; i < measurer.Points.Count - 1; i++)
            {
                var p1 = measurer.Points[i];
                var p2 = measurer.Points[i + 1];
                if (measurer.ArcDictionary.ContainsKey(p1))
                {
                    DrawerManager.DrawScheme.SetDefaultStrokePaint(Paint);
                    Paint.Color = Color.Blue;

                    var position = measurer.ArcDictionary[p1];
                    DrawHelper.DrawArc(canvas, p1, p2, position, coordinate, Paint);
                    DrawerManager.DrawScheme.SetDimensionPaint(Paint, coordinate);
                    DrawHelper.DrawArcDimension(canvas, coordinate, new Arc2d(p1, p2, position), Paint);
                }
                else
                {
                    DrawerManager.DrawScheme.SetDefaultStrokePaint(Paint);
                    Paint.Color = Color.Blue;
                    DrawLineWithDimension(measurer, canvas, coordinate, p1, p2, i, Paint);
                }
            }
            canvas.Restore();
        }
    }
}
