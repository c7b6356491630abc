/*
 * Extension helpers that draw model geometry (lines, arcs, polygons, regions, arrows, measurement
 * labels and wall numbers) onto an Android Canvas. Most overloads take logical points and a
 * Coordinate. They convert through LogicalToDevice, or DeviceToLogical for pixel sizes, just
 * before calling the Canvas. Many helpers change the Paint they are given (style, color, stroke
 * width, path effect) and do not restore it, so callers must set the paint up again before reusing
 * it. Canvas Save/Restore pairs only undo the matrix changes made for rotated or translated text.
 */
using System;
using System.Collections.Generic;
using Android.Graphics;
using Android.Text;
using Gartatec.Droid.Utils;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;
using Gartatec.Geometries;
using Gartatec.Measurement;

namespace Gartatec.Fep.Drawing
{
    public static class DrawHelper
    {
        public static void DrawCircle(this Canvas canvas, Point2d point, float radius, Paint paint)
        {
            canvas.DrawCircle((float)point.X, (float)point.Y, radius, paint);
        }

        /// <summary>
        /// Draws the circle twice: a fill pass, then a 2-pixel stroke pass. The paint is left in
        /// Stroke style with strokeColor and width 2.
        /// </summary>
        public static void DrawCircle(this Canvas canvas, Point2d point, float radius, Paint paint, Color fillColor, Color strokeColor)
        {
            paint.SetStyle(Paint.Style.Fill);
            paint.Color = fillColor;
            DrawCircle(canvas, point, radius, paint);

            paint.SetStyle(Paint.Style.Stroke);
            paint.StrokeWidth = 2;
            paint.Color = strokeColor;
            DrawCircle(canvas, point, radius, paint);
        }

        #region Line2d
        
        /// <summary>
        /// Chooses the arc path by runtime type (Arc2dAbs). The dimension helpers instead test
        /// IsValidArc.
        /// </summary>
        public static void DrawLine(this Canvas canvas, Line2dObj line, Coordinate coordinate, Paint paint)
        {
            if (line is Arc2dAbs)
            {
                DrawArcLine(canvas, line as Arc2dAbs, coordinate, paint);
            }
            else
            {
                Point2d p1 = coordinate.LogicalToDevice(line.From);
                Point2d p2 = coordinate.LogicalToDevice(line.To);
                DrawLine(canvas, p1, p2, paint);
            }
        }

        public static void DrawLine(this Canvas canvas, Point2d p1, Point2d p2, Coordinate coordinate, Paint paint)
        {
            p1 = coordinate.LogicalToDevice(p1);
            p2 = coordinate.LogicalToDevice(p2);
            DrawLine(canvas, p1, p2, paint);
        }

        public static void DrawLine(this Canvas canvas, Point2d p1, Point2d p2, Paint paint)
        {
            canvas.DrawLine((float) p1.X, (float) p1.Y, (float) p2.X, (float) p2.Y, paint);
        }

        /// <summary>
        /// The dash effect is set on the paint, which Canvas.Save/Restore does not track, so the
        /// paint stays dashed after this returns. p1 and p2 are drawn as given, with no Coordinate
        /// conversion. The 1 is the dash phase.
        /// </summary>
        public static void DrawDotLine(this Canvas context, Point2d p1, Point2d p2, Paint paint, float[] intervals)
        {
            context.Save();
            PathEffect effect = new DashPathEffect(intervals, 1);
            paint.SetPathEffect(effect);
            DrawLine(context, p1, p2, paint);
            context.Restore();
        }

        /// <summary>
        /// Subtracts the measured rect's Left and Top from the draw origin, so (x, y) addresses the
        /// corner of the text bounds rather than the baseline start. For example, a Top of -20 puts
        /// the baseline at y + 20.
        /// </summary>
        public static void DrawPreciseText(this Canvas canvas, string text, float x, float y, Paint paint)
        {
            Rect rect = text.Measure(paint);
            canvas.DrawText(text, x - rect.Left, y - rect.Top, paint);
        }

        /// <summary>
        /// Lays the text out with StaticLayout, wrapping at rect.Width(), and draws it from rect's
        /// top-left corner. The rect height does not clip or limit the output.
        /// </summary>
        public static void DrawPreciseText(this Canvas canvas, string text, Rect rect, Paint paint)
        {
            TextPaint textPaint = new TextPaint(paint);
            canvas.Save();
            StaticLayout staticLayout = StaticLayout.Builder.Obtain(text, 0, text.Length, textPaint, rect.Width()).Build();
            canvas.Translate(rect.Left, rect.Top);
            staticLayout.Draw(canvas);
            canvas.Restore();
        }
        #endregion

        #region Polygon
        public static void DrawPolygon(this Canvas canvas, Polygon2dObj polygon, Coordinate coordinate, Paint paint)
        {
            foreach (Line2dObj line in polygon.Lines)
            {
                DrawLine(canvas, line, coordinate, paint);
            }
        }

        /// <summary>
        /// Fills first, then strokes the same path. The paint ends in Stroke style with the stroke
        /// color.
        /// </summary>
        public static void DrawPolygon(this Canvas canvas, Polygon2dObj polygon, Coordinate coordinate, Color stroke, Color fill, Paint paint)
        {
            Path path = new Path();
            ShapeDrawHelper.BuildPath(polygon, path, coordinate);
            DrawerManager.DrawScheme.SetDefaultFillPaint(paint);
            paint.Color = fill;
            canvas.DrawPath(path, paint);
            paint.SetStyle(Paint.Style.Stroke);
            paint.Color = stroke;
            canvas.DrawPath(path, paint);
        }

        public static void DrawPolygonDimension(this Canvas canvas, Coordinate coordinate, Polygon2dObj polygon, Paint paint)
        {
            if (polygon == null)
            {
                throw new ArgumentNullException("polygon");
            }

            if (polygon.IsRectangle())
            {
                DrawDimension(canvas, coordinate, polygon.Lines[1], paint);
                DrawDimension(canvas, coordinate, polygon.Lines[2], paint);
            }
            else if (polygon.IsCircle())
            {
                // The radius is drawn from the centre to the point Radius units along +X.
                Arc2dAbs arc = polygon.Lines[0] as Arc2dAbs;
                Point2d center = arc.Center;
                Vector2d diff = new Vector2d(arc.Radius, 0);
                Point2d on = center + diff;
                DrawDimension(canvas, coordinate, center, on, paint);
            }
            else
            {
                foreach (Line2dObj line in polygon.Lines)
                {
                    DrawDimension(canvas, coordinate, line, paint);
                }
            }
        }

        /// <summary>
        /// Returns true only for four non-arc sides where the pairs 0-1, 1-2 and 2-3 each pass
        /// IsTwoLinePlumb. The pair 3-0 is not tested.
        /// </summary>
        public static bool IsRectangle(this Polygon2dObj poly)
        {
            if (poly.Lines.Count != 4)
            {
                return false;
            }
            if (poly.Lines[0].IsValidArc || poly.Lines[1].IsValidArc
                                         || poly.Lines[2].IsValidArc || poly.Lines[3].IsValidArc)
            {
                return false;
            }
            if (poly.Lines[0].IsTwoLinePlumb(poly.Lines[1])
                && poly.Lines[1].IsTwoLinePlumb(poly.Lines[2])
                && poly.Lines[2].IsTwoLinePlumb(poly.Lines[3]))
            {
                return true;
            }
            return false;
        }

        public static bool IsCircle(this Polygon2dObj polygon)
        {
            return Circle.IsCircle(polygon);
        }
        #endregion

        #region Dimension
        public static void DrawDimension(this Canvas canvas, Coordinate coordinate, Line2dObj line, Paint paint)
        {
            if (line == null)
            {
                throw new ArgumentNullException("line");
            }
            if (line.IsValidArc)
            {
                DrawArcDimension(canvas, coordinate, line as Arc2dAbs, paint);
            }
            else
            {
                DrawDimension(canvas, coordinate, line.From, line.To, paint);
            }
        }

        public static void DrawDimension(this Canvas canvas, Coordinate coordinate, Point2d p1, Point2d p2, Paint paint)
        {
            string str = global::Gartatec.Measurement.Measure.LengthToString(p1.Distance(p2));
            DrawDimension(canvas, str, coordinate, p1, p2, paint);
        }

        /// <summary>
        /// Labels an arc with its arc length, placed on the chord shifted so that its midpoint is
        /// the OnArc point. For example, with From (0,0), To (10,0) and OnArc (5,5), v is (-10,0),
        /// so p1 = (0,5) and p2 = (10,5).
        /// </summary>
        public static void DrawArcDimension(this Canvas canvas, Coordinate coordinate, Arc2dAbs arc, Paint paint)
        {
            string str = global::Gartatec.Measurement.Measure.LengthToString(arc.Length);
            Point2d onPt = arc.OnArc;
            Vector2d v = arc.From - arc.To;
            Point2d p1 = onPt + v / 2;
            Point2d p2 = onPt - v / 2;
            DrawDimension(canvas, str, coordinate, p1, p2, paint);
        }
        #endregion

        #region Arrow
        public static void DrawRuler(this Canvas canvas, Point2d p1, Point2d p2, Coordinate coordinate, Paint paint)
        {
            DrawLine(canvas, p1, p2, coordinate, paint);

            // A fixed 6-pixel arrow size is turned into logical units, so the arrowheads keep the
            // same screen size at any zoom.
            double arrowLength = coordinate.DeviceToLogical(6);
            DrawArrow(canvas, p1, p2, arrowLength, coordinate, paint);
            DrawArrow(canvas, p2, p1, arrowLength, coordinate, paint);
        }

        /// <summary>
        /// Draws a triangular head whose tip is at p2. It takes the point arrowLength along the
        /// line from p2 back toward p1 and rotates copies of it by plus and minus PI/8 (22.5°)
        /// about p2 to get the two barbs. Whether the head is filled or outlined depends on the
        /// paint style.
        /// </summary>
        public static void DrawArrow(this Canvas canvas, Point2d p1, Point2d p2, double arrowLength, Coordinate coordinate, Paint paint)
        {
            Point2d pt1 = GeoApiLine.GetPointOnPosition(new Line2d(p2, p1), arrowLength);
            Point2d pt2 = pt1;
            Point2d.RotateAt(ref pt1, p2, new Angle(Math.PI / 8));
            Point2d.RotateAt(ref pt2, p2, new Angle(-Math.PI / 8));
            
            paint.AntiAlias = true;
            using (Path path = new Path())
            {
                path.MoveTo(coordinate.LogicalToDevice(p2));
                path.LineTo(coordinate.LogicalToDevice(pt1));
                path.LineTo(coordinate.LogicalToDevice(pt2));
                path.Close();
                paint.AntiAlias = true;
                canvas.DrawPath(path, paint);
            }
        }

        public static void DrawLineWithArrow(this Canvas canvas, Point2d p1, Point2d p2, double arrowLength, Coordinate coordinate, Paint paint)
        {
            DrawLine(canvas, p1, p2, coordinate, paint);
            DrawArrow(canvas, p1, p2, arrowLength, coordinate, paint);
        }
        #endregion

        #region Circle
        /// <summary>
        /// Wraps the text at width pixels with StaticLayout and draws it with its top-left corner
        /// at point, which is taken as device coordinates.
        /// </summary>
        public static void DrawString(this Canvas canvas, string str, Point2d point, int width, TextPaint paint)
        {
            StaticLayout sl = new StaticLayout(str, paint, width, Layout.Alignment.AlignNormal, 1, 0, true);
            canvas.Save();
            canvas.Translate((float) point.X, (float) point.Y);
            sl.Draw(canvas);
            canvas.Restore();
        }

        public static void DrawString(this Canvas canvas, string str, Point2d point, Paint paint)
        {
            DrawString(canvas, str, (float)point.X, (float)point.Y, paint);
        }

        /// <summary>
        /// Draws each '\n'-separated line one text height below the previous one. y is the baseline
        /// of the first line. Translating inside Save/Restore keeps the canvas matrix unchanged for
        /// the caller.
        /// </summary>
        public static void DrawString(this Canvas canvas, string str, float x, float y, Paint paint)
        {
            float lineHeight = (float)paint.GetTextHeight();
            string[] lines = str.Split('\n');
            canvas.Save();
            foreach (string s in lines)
            {
                canvas.DrawText(s, x, y, paint);
                canvas.Translate(0, lineHeight);
            }
            canvas.Restore();
        }

        /// <summary>
        /// Centres s along the segment p1-p2 and rotates it to the segment's angle. Returns without
        /// drawing when the points coincide or s is empty.
        /// </summary>
        public static void DrawString(this Canvas canvas, string s, Coordinate coordinate, Point2d p1, Point2d p2, Paint paint)
        {
            if (paint == null)
            {
                throw new ArgumentNullException("paint");
            }
            if (coordinate == null)
            {
                throw new ArgumentNullException("coordinate");
            }
            if (p1 == p2 || string.IsNullOrEmpty(s))
            {
                return;
            }

            double width = p1.Distance(p2);
            Rect rect = s.Measure(paint);
            Size2d size = new Size2d(rect.Width(), rect.Height());
            // The text size is measured in pixels and converted to logical units, so it can be
            // compared with the segment length.
            Size2d realSize = coordinate.DeviceToLogical(size);

            Angle angle = new Angle(p1, p2);
            double d;
            // An angle from 90° to 270° means the segment points leftward. Then the text is
            // rotated by 180 - angle to stay upright, and it runs backward from its anchor. The
            // anchor is therefore placed at (width + textWidth) / 2 instead of (width - textWidth)
            // / 2. For width 10 and text width 4, the anchor is at 3 for rightward segments and at
            // 7 for leftward ones, so the text covers 3 to 7 either way.
            if (angle.Radian >= Math.PI / 2 && angle.Radian <= Math.PI * 3 / 2)
            {
                d = (width + realSize.Width) / 2;
            }
            else
            {
                d = (width - realSize.Width) / 2;
            }
            Vector2d v1 = new Vector2d(d, angle);
            Point2d p = p1 + v1;

            Point2d actualP = coordinate.LogicalToDevice(p);
            
            canvas.Save();
            if (angle.Radian >= Math.PI / 2 && angle.Radian <= Math.PI * 3 / 2)
            {
                canvas.Rotate((float)(180 - angle.Degree), (float)actualP.X, (float)actualP.Y);
            }
            else
            {
                canvas.Rotate((float)-angle.Degree, (float)actualP.X, (float)actualP.Y);
            }
            canvas.DrawPreciseText(s, (float)actualP.X, (float)actualP.Y, paint);
            canvas.Restore();
        }

        /// <summary>
        /// Places a dimension label centred along p1-p2 and lifted off the line. v3 is a gap of 4
        /// device pixels along the left-hand normal. v2 adds the text height, or its negative when
        /// topOnLine is false. v2 is applied only to rightward segments, because the 180° rotation
        /// used for leftward segments flips which way the text box extends from its anchor.
        /// </summary>
        public static void DrawDimension(this Canvas canvas, string s, Coordinate coordinate, Point2d p1, Point2d p2, Paint paint, bool topOnLine = true)
        {
            if (paint == null)
            {
                throw new ArgumentNullException("paint");
            }
            if (coordinate == null)
            {
                throw new ArgumentNullException("coordinate");
            }
            if (p1 == p2 || string.IsNullOrEmpty(s))
            {
                return;
            }

            double width = p1.Distance(p2);
            Rect rect = s.Measure(paint);
            Size2d size = new Size2d(rect.Width(), rect.Height());
            Size2d realSize = coordinate.DeviceToLogical(size);

            Angle angle = new Angle(p1, p2);
            double d;
            if (angle.Radian >= Math.PI / 2 && angle.Radian <= Math.PI * 3 / 2)
            {
                d = (width + realSize.Width) / 2;
            }
            else
            {
                d = (width - realSize.Width) / 2;
            }
            Vector2d v1 = new Vector2d(d, angle);

            double h = (topOnLine) ? realSize.Height : -realSize.Height;
            Vector2d v2 = new Vector2d(h, angle + new Angle(Math.PI / 2));
            Vector2d v3 = new Vector2d(coordinate.DeviceToLogical(4), angle + new Angle(Math.PI / 2));
            Point2d p;
            if (angle.Radian >= Math.PI / 2 && angle.Radian <= Math.PI * 3 / 2)
            {
                p = p1 + v1 + v3;
            }
            else
            {
                p = p1 + v1 + v2 + v3;
            }

            Point2d actualP = coordinate.LogicalToDevice(p);

            canvas.Save();
            if (angle.Radian >= Math.PI / 2 && angle.Radian <= Math.PI * 3 / 2)
            {
                canvas.Rotate((float)(180 - angle.Degree), (float)actualP.X, (float)actualP.Y);
            }
            else
            {
                canvas.Rotate((float)-angle.Degree, (float)actualP.X, (float)actualP.Y);
            }
            canvas.DrawPreciseText(s, (float)actualP.X, (float)actualP.Y, paint);
            canvas.Restore();
        }

        public static void DrawArc(this Canvas canvas, Point2d p1, Point2d p2, Point2d p3, Coordinate coordinate, Paint paint)
        {
            Arc2dAbs arc = new Arc2d(p1, p2, p3);
            DrawArcLine(canvas, arc, coordinate, paint);
        }

        /// <summary>
        /// Converts to canvas angles as 360 minus each logical angle. It starts at the smaller of
        /// the start and end angles. If the OnArc angle lies strictly between them, the sweep is
        /// the positive difference. Otherwise it goes the other way round with a negative sweep.
        /// For example, with ends at 30 and 120: OnArc at 60 gives sweep 90, and OnArc at 200 gives
        /// sweep -270.
        /// </summary>
        public static void DrawArcLine(this Canvas canvas, Arc2dAbs arcline, Coordinate coordinate, Paint paint)
        {
            Point2d devicePoint = coordinate.LogicalToDevice(arcline.Center);
            float deviceRadis = (float) coordinate.LogicalToDevice(arcline.Radius);

            float arcstart = 360 - (float) (arcline.From - arcline.Center).Angle.Degree;
            float arcEnd = 360 - (float) (arcline.To - arcline.Center).Angle.Degree;
            float arcon = 360 - (float) (arcline.OnArc - arcline.Center).Angle.Degree;

            float a = Math.Max(arcstart, arcEnd);
            float b = Math.Min(arcstart, arcEnd);
            float sweep;
            float start = b;
            if (a > arcon && arcon > b)
            {
                sweep = a - b;
            }
            else
            {
                sweep = a - b - 360f;
            }
            canvas.DrawArc((float)devicePoint.X - deviceRadis, (float)devicePoint.Y - deviceRadis,
                (float)devicePoint.X + deviceRadis, (float)devicePoint.Y + deviceRadis,
                start, sweep, false, paint);
        }

        /// <summary>
        /// Draws a cross with arms 20 device pixels long on each side, then a dot of the given
        /// radius. The paint is left in Fill style.
        /// </summary>
        public static void DrawMeasurePoint(this Canvas canvas, Coordinate coordinate, Point2d point, float radius, Paint paint)
        {
            Point2d devicePoint = coordinate.LogicalToDevice(point);

            float lineLength = 20f;
            canvas.DrawLine((float) devicePoint.X, (float) devicePoint.Y - lineLength, (float) devicePoint.X, (float) devicePoint.Y + lineLength, paint);
            canvas.DrawLine((float) devicePoint.X - lineLength, (float) devicePoint.Y, (float) devicePoint.X + lineLength, (float) devicePoint.Y, paint);

            paint.SetStyle(Paint.Style.Fill);
            canvas.DrawCircle((float)devicePoint.X, (float)devicePoint.Y, radius, paint);
        }

        /// <summary>
        /// Resets the paint completely and uses a purple, anti-aliased 6-pixel dot.
        /// </summary>
        public static void DrawMeasurePoint(this Canvas canvas, Coordinate coordinate, Point2d point, Paint paint)
        {
            paint.Reset();
            paint.Color = Color.Purple;
            paint.AntiAlias = true;

            canvas.DrawMeasurePoint(coordinate, point, 6, paint);
        }

        /// <summary>
        /// start and end are drawn as given, with no Coordinate conversion. The paint keeps the
        /// dash effect, width and color afterwards.
        /// </summary>
        public static void DrawDashLine(this Canvas canvas, Paint paint, Point2d start, Point2d end, Color paintColor, float strokeWidth, float[] intervals)
        {
            DrawerManager.DrawScheme.SetDefaultStrokePaint(paint, null);
            paint.StrokeWidth = strokeWidth;
            paint.Color = paintColor;

            PathEffect effect = new DashPathEffect(intervals, 1);
            paint.SetPathEffect(effect);
            Path path = new Path();
            path.MoveTo(start);
            path.LineTo(end);
            canvas.DrawPath(path, paint);
        }

        public static void DrawLineByPath(this Canvas canvas, Point2d start, Point2d end, Coordinate coordinate, Paint paint)
        {
            Point2d a = coordinate.LogicalToDevice(start);
            Point2d b = coordinate.LogicalToDevice(end);
            canvas.DrawLineByPath((float) a.X, (float) a.Y, (float) b.X, (float) b.Y, paint);
        }

        /// <summary>
        /// Draws the shaft dashed in device coordinates, then sets the paint up again through the
        /// draw scheme with the same width and color before drawing both arrowheads from the
        /// logical points.
        /// </summary>
        public static void DrawDotLineWithBothArrow(this Canvas canvas, Point2d p1, Point2d p2, double arrowLength,
            Coordinate coordinate, Color color, float width, float[] dashLengths, Paint paint)
        {
            canvas.DrawDashLine(paint, coordinate.LogicalToDevice(p1), coordinate.LogicalToDevice(p2), color, width, dashLengths);

            DrawerManager.DrawScheme.SetDefaultStrokePaint(paint, null);
            paint.StrokeWidth = width;
            paint.Color = color;

            canvas.DrawArrow(p1, p2, arrowLength, coordinate, paint);
            canvas.DrawArrow(p2, p1, arrowLength, coordinate, paint);
        }
        #endregion

        #region Helper
        /// <summary>
        /// Solid polygons become one closed outline. Any other PolyType is treated as a region
        /// whose holes are added as further closed subpaths.
        /// </summary>
        public static void BuildPolygonOrRegionPath(this Path path, Polygon2dObj polygon, Coordinate coordinate)
        {
            if (polygon.PolyType == PolyType.Solid)
            {
                path.BuildPath(polygon, coordinate);
            }
            else
            {
                path.BuildRegionPath(polygon as Region2dObj, coordinate);
            }
        }

        /// <summary>
        /// Any exception while adding segments is caught and ignored. The path can then hold a
        /// partial outline, or nothing at all when the line list is empty, because lines[0] throws.
        /// </summary>
        public static void BuildPath(this Path path, Polygon2dObj polygon, Coordinate coordinate)
        {
            if (polygon == null)
            {
                throw new ArgumentNullException();
            }
            try
            {
                path.BuildPath(polygon.Lines, coordinate);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Moves to the first line's start, then adds each segment's end: an arc via ArcTo,
        /// anything else via LineTo. Close() joins the last point back to the start.
        /// </summary>
        static void BuildPath(this Path path, IList<Line2dObj> lines, Coordinate coordinate)
        {
            if (lines == null)
            {
                throw new ArgumentNullException();
            }
            if (coordinate == null)
            {
                throw new ArgumentNullException();
            }

            Point2d p1 = coordinate.LogicalToDevice(lines[0].From);
            path.MoveTo(p1);
            for (int i = 0; i < lines.Count; i++)
            {
                Line2dObj line = lines[i];
                if (line.IsValidArc)
                {
                    Arc2dAbs arc = line as Arc2dAbs;
                    Point2d center = coordinate.LogicalToDevice(arc.Center);
                    float r = (float)coordinate.LogicalToDevice(arc.Radius);

                    // Angles are in degrees, clockwise on screen. sweep runs from the start angle to
                    // the end angle, clockwise for an arc on the left, else counter-clockwise.
                    float start = (float)(360 - (arc.From - arc.Center).Angle.Degree);
                    float sweep = (float)(360 - (arc.To - arc.Center).Angle.Degree) - start;
                    // Normalises the sweep into (0, 360] and then, for a right-hand arc, into
                    // (-360, 0]. For example, a start of 350 and an end of 10 give -340, which
                    // becomes 20, or stays -340 when the arc is not on the left. ArcTo with
                    // forceMoveTo false joins the current point to the arc start with a line.
                    if (sweep <= 0) sweep += 360;
                    if (!arc.IsArcOnLeft)
                    {
                        sweep -= 360;
                    }
                    RectF oval = new RectF((float)center.X - r, (float)center.Y - r,
                        (float)center.X + r, (float)center.Y + r);
                    path.ArcTo(oval, start, sweep, false);
                }
                else
                {
                    Point2d p = coordinate.LogicalToDevice(line.To);
                    path.LineTo(p);
                }
            }
            path.Close();
        }

        /// <summary>
        /// The outline and each hole are separate closed subpaths of one Path. Whether the holes
        /// appear empty depends on the path's fill type, which is not set here.
        /// </summary>
        static void BuildRegionPath(this Path path, Region2dObj region, Coordinate coordinate)
        {
            path.BuildPath(region, coordinate);
            for (int i = 0; i < region.HoleCount; i++)
            {
                path.BuildPath(region.GetHole(i), coordinate);
            }
        }
        #endregion

        /// <summary>
        /// Draws "#n" at a point on p1-p2: a quarter of the way along, or at p2 when keepLeft is
        /// set. For example, a length of 8 gives an offset of 2, or 8 with keepLeft. The canvas is
        /// scaled by coordinate.Scale around that point, so the label's size follows the zoom.
        /// </summary>
        public static void DrawWallNumber(Canvas canvas, int wallNumber, Coordinate coordinate, Point2d p1, Point2d p2, Paint paint, bool keepLeft = false)
        {
             double dist = p1.Distance(p2);
             string text = string.Format("#{0}", wallNumber);
             Angle angle = new Angle(p2.X - p1.X, p2.Y - p1.Y);
             double offset = keepLeft ? dist : dist / 4;
             Vector2d v = new Vector2d(offset, angle);
             Point2d p = p1 + v;
             Point2d realP = coordinate.LogicalToDevice(p);

             canvas.Save();
             canvas.Translate((float)realP.X, (float)realP.Y);
             canvas.Scale(coordinate.Scale, coordinate.Scale);
             canvas.DrawString(text, 0, 0, paint);
             canvas.Restore();
        }

        /// <summary>
        /// For arcs, the label is placed along the chord shifted through the OnArc point, the same
        /// construction DrawArcDimension uses.
        /// </summary>
        public static void DrawWallFloorLineWallNumber(Canvas canvas, int number, Coordinate coordinate, Line2dObj line, Paint paint)
        {
            Arc2dAbs arc = line as Arc2dAbs;
            if (arc != null)
            {
                Point2d onPt = arc.OnArc;
                Vector2d v = arc.From - arc.To;
                Point2d p1 = onPt + v/2;
                Point2d p2 = onPt - v/2;

                DrawWallNumber(canvas, number, coordinate, p1, p2, paint);
            }
            else
            {
                DrawWallNumber(canvas, number, coordinate, line.From, line.To, paint);
            }
             
        }
    }
}
