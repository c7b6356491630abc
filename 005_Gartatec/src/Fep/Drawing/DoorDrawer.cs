/*
 * Draws a door symbol on the plan: the frame outline from the door's region, a leaf whose shape
 * depends on style and opening direction, an optional coloured assignment line, and a label.
 * DoDraw runs these steps in that order on the drawer's shared Paint. Each step restores its own
 * style from the draw scheme before drawing. Doors whose parent room is inactive are faded with
 * the scheme's deactivate alpha. Leaf geometry is built in logical coordinates and converted
 * through Coordinate where Android paths are formed.
 */
using System;
using Android.Graphics;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;
using Point = Android.Graphics.Point;


namespace Gartatec.Fep.Drawing
{
    public class DoorDrawer : ShapeDrawer
    {
        protected override void DoDraw(Canvas canvas, IShape shape, Coordinate coordinate)
        {
            var door = shape as IFepDoor;
            DrawDoorFrame(canvas, door, coordinate, ReusePath);

            // Leaf depth is the thickness of the wall section the door sits on. A door without a
            // floor line falls back to the default wall thickness setting.
            double thickness = door.FloorLine == null
                ? ValvoLio.Setting.Setting.DefaultWallThickness
                : door.FloorLine.WallSection.Thickness;

            // The leaf is anchored on the first line of the door's region, the same edge the label
            // uses.
            DrawDoorLeaf(canvas, Paint, coordinate, door.GeoRegion.Lines[0].From,
                door.GeoRegion.Lines[0].To, door.FromLeft, door.Position, door.Width,
                thickness, door.OpenLeft, door.OpenIn, door.Style, IsActiveDoor(door));

            DrawLinearAssignment(canvas, coordinate, door, door.GetMiddleLine(), door.TransAssignment, Paint);

            DrawDoorLabel(canvas, door, coordinate);
        }

        public void DrawDoorFrame(Canvas canvas, IFepDoor door, Coordinate coordinate, Path path)
        {
            // The caller's path is reused across calls, so it is reset before the region appends
            // its outline.
            path.Reset();
            door.GeoRegion.BuildPath(path, coordinate);
            DrawerManager.DrawScheme.SetDefaultStrokePaint(Paint, null);
            if (!IsActiveDoor(door))
            {
                Paint.Alpha = DrawerManager.DrawScheme.DeactivateAlpha;
            }
            canvas.DrawPath(path, Paint);
        }

        public void DrawLinearAssignment(Canvas canvas, Coordinate coordinate, IDoor door, Line2dObj geoLine,
            FepModel.IAssignment assignment, Paint paint)
        {
            if (null == door || null == geoLine || null == assignment || assignment.IsEmpty)
            {
                return;
            }

            // Draws only when the assignment yields a Color value and both the linear-assignment
            // and assignment view options are on. The paint is fully reset here, so any style it
            // carried before this call is lost.
            if (assignment.GetColor() is Android.Graphics.Color assignmentColor)
            {
                if (DrawerManager.ViewOption.LinearAssignmentVisible)
                {
                    if (DrawerManager.ViewOption.AssignmentVisible)
                    {
                        paint.Reset();
                        paint.Color = assignmentColor;
                        if (!IsActiveDoor(door))
                        {
                            paint.Alpha = DrawerManager.DrawScheme.DeactivateAlpha;
                        }

                        // The width follows the zoom: 4 times coordinate.Scale, for example 2 at a
                        // scale of 0.5.
                        paint.StrokeWidth = (float)4 * coordinate.Scale;
                        DrawHelper.DrawLine(canvas, geoLine, coordinate, paint);
                    }
                }
            }
        }

        private void DrawDoorLabel(Canvas canvas, IFepDoor door, Coordinate coordinate)
        {
            var region = door.GeoRegion;
            var label = door.Label;
            var pFrom = region.Lines[0].From;
            var pTo = region.Lines[0].To;

            DrawUtil.DrawDoorLabel(canvas, label, coordinate, pFrom, pTo, IsActiveDoor(door), Paint);
        }

        /// <summary>
        /// p3 is p2 turned −90° about p1, and p4 is p1 turned +90° about p2. This gives two points
        /// perpendicular to the opening edge, at the edge's length, which the folding styles use as
        /// the direction their panels stand out. The NoLeaf, Pocket and Sliding styles draw no
        /// leaf.
        /// </summary>
        public static void DrawDoorLeaf(Canvas canvas, Paint paint, Coordinate coordinate, Point2d p1, Point2d p2,
            bool fromLeft, double position, double width, double deep, bool openLeft = false, bool openIn = true,
            DoorStyle style = DoorStyle.Common, bool isActive = true)
        {
            Point2d p3 = p2;
            Point2d p4 = p1;
            Angle angle90 = new Angle(Math.PI / 2.0);
            Angle angleN90 = new Angle(-Math.PI / 2.0);
            Point2d.RotateAt(ref p3, p1, angleN90);
            Point2d.RotateAt(ref p4, p2, angle90);

            // For a door that opens outward, the edge is shifted by the wall depth using a
            // negative right offset. p3 and p4 are then rotated the opposite way, so they lie on
            // the other side of the edge.
            if (!openIn)
            {
                var offsetSegment = GeoApiLine.GetOffsetOnRight(new Line2d(p1, p2), -deep);
                p1 = offsetSegment.From;
                p2 = offsetSegment.To;
                p3 = p2;
                p4 = p1;
                Point2d.RotateAt(ref p3, p1, angle90);
                Point2d.RotateAt(ref p4, p2, angleN90);
            }

            var dp1 = coordinate.LogicalToDevice(p1);
            var dp2 = coordinate.LogicalToDevice(p2);

            switch (style)
            {
                case DoorStyle.NoLeaf:
                case DoorStyle.Pocket:
                case DoorStyle.Sliding:
                    break;
                case DoorStyle.French:
                    DrawFrenchDoor(p1, p2, dp1, dp2, openIn, width, coordinate, canvas, isActive, paint);
                    break;
                case DoorStyle.Folding:
                    DrawFoldingDoor(p1, p2, p3, p4, dp1, dp2, openIn, openLeft, width, coordinate, canvas, isActive, paint);
                    break;
                case DoorStyle.DoubleFolding:
                    DrawDoubleFoldingDoor(p1, p2, p3, p4, dp1, dp2, openIn, width, coordinate, canvas, isActive, paint);
                    break;
                default:
                    DrawCommonDoor(dp1, dp2, openIn, openLeft, width, coordinate, canvas, isActive, paint);
                    break;
            }
        }

        private static void DrawFrenchDoor(Point2d p1, Point2d p2, Point2d dp1, Point2d dp2,
            bool openIn, double width, Coordinate coordinate, Canvas canvas, bool isActive, Paint paint)
        {
            // A French door is two leaves, each half the width, meeting at the midpoint. The first
            // leaf passes openLeft = !openIn and the second passes openLeft = openIn. Traced
            // through GetDoorPath, this always puts the first hinge at dp1 and the second at dp2.
            var deviceWidth = coordinate.LogicalToDevice(width / 2);
            var midPoint = new Point2d((p1.X + p2.X) / 2, (p1.Y + p2.Y) / 2);
            var dMid = coordinate.LogicalToDevice(midPoint);

            var path1 = GetDoorPath(dp1, dMid, openIn, !openIn, (float)deviceWidth);
            var path2 = GetDoorPath(dMid, dp2, openIn, openIn, (float)deviceWidth);

            DrawerManager.DrawScheme.SetDefaultStrokePaint(paint, null);
            if (!isActive)
            {
                paint.Alpha = DrawerManager.DrawScheme.DeactivateAlpha;
            }

            canvas.DrawPath(path1, paint);
            canvas.DrawPath(path2, paint);
        }

        private static void DrawFoldingDoor(Point2d p1, Point2d p2, Point2d p3, Point2d p4, Point2d dp1, Point2d dp2,
            bool openIn, bool openLeft, double width, Coordinate coordinate, Canvas convas, bool isActive, Paint paint)
        {
            // A panel stands out 3/5 of the width and is 150 logical units thick. Opening in and
            // left folds from p2 toward p4 with positive space, and in and right folds from p1
            // toward p3 with negative space. The outward cases swap the hinge ends because p3 and
            // p4 were rotated the other way.
            double midLen = width * 3 / 5;
            double space = 150;
            double halfSpace = space / 2;
            if (openIn) 
            {
                if (openLeft)
                {
                    DrawFoldingPanel(p2, p4, dp2, midLen, space, halfSpace, coordinate, convas, isActive, paint);
                }
                else
                {
                    DrawFoldingPanel(p1, p3, dp1, midLen, -space, -halfSpace, coordinate, convas, isActive, paint);
                }
            }
            else 
            {
                if (openLeft)
                {
                    DrawFoldingPanel(p1, p3, dp1, midLen, space, halfSpace, coordinate, convas, isActive, paint);
                }
                else
                {
                    DrawFoldingPanel(p2, p4, dp2, midLen, -space, -halfSpace, coordinate, convas, isActive, paint);
                }
            }
        }

        private static void DrawDoubleFoldingDoor(Point2d p1, Point2d p2, Point2d p3, Point2d p4, Point2d dp1, Point2d dp2,
            bool openIn, double width, Coordinate coordinate, Canvas canvas, bool isActive, Paint paint)
        { 
            // There are two panels, each a third of the width, one from each end. Both segments
            // run parallel in the same direction, so the opposite offset signs mirror the panels'
            // thickness toward opposite sides.
            double midLen = width / 3;
            double space = 150;
            double halfSpace = space / 2;
            if (openIn)
            {
                DrawFoldingPanel(p2, p4, dp2, midLen, space, halfSpace, coordinate, canvas, isActive, paint);
                DrawFoldingPanel(p1, p3, dp1, midLen, -space, -halfSpace, coordinate, canvas, isActive, paint);
            }
            else
            {
                DrawFoldingPanel(p1, p3, dp1, midLen, space, halfSpace, coordinate, canvas, isActive, paint);
                DrawFoldingPanel(p2, p4, dp2, midLen, -space, -halfSpace, coordinate, canvas, isActive, paint);
            }
        }

        private static void DrawFoldingPanel(Point2d p1, Point2d p2, Point2d dp1, double length, double space, double halfSpace, Coordinate coordinate, 
            Canvas canvas, bool isActive, Paint paint)
        {
            // pEnd is the point at position length on the hinge-to-perpendicular segment. The
            // segment is then cut to run from the hinge to pEnd and offset sideways by space,
            // giving the panel's far edge. The hinge, pEnd and the far edge's two ends trace the
            // outline, and the centre line at halfSpace runs down the middle of the panel.
            var seg = new Line2d(p1, p2);
            var pEnd = GeoApiLine.GetPointOnPosition(seg, length);
            seg.From = p1;
            seg.To = pEnd;
            var doorSeg = GeoApiLine.GetOffsetOnRight(seg, space);
            var pEndDoor = coordinate.LogicalToDevice(doorSeg.From);
            var pTop = coordinate.LogicalToDevice(doorSeg.To);

            StrokePolygon(canvas, paint, isActive, dp1, coordinate.LogicalToDevice(pEnd), pTop, pEndDoor);

            DrawerManager.DrawScheme.SetDefaultStrokePaint(paint, null);
            if (!isActive)
            {
                paint.Alpha = DrawerManager.DrawScheme.DeactivateAlpha;
            }
            var centreLine = GeoApiLine.GetOffsetOnRight(seg, halfSpace);
            DrawHelper.DrawLine(canvas, centreLine, coordinate, paint);
        }

        /// <summary>
        /// Builds a path through the points in order without closing it, so the edge from the last
        /// point back to the first is not stroked. For a folding panel, that edge lies along the
        /// wall line. The path is disposed after drawing.
        /// </summary>
        private static void StrokePolygon(Canvas canvas, Paint paint, bool isActive, params Point2d[] points)
        {
            using (Path path = new Path())
            {
                for (var i = 0; i < points.Length; ++i)
                {
                    if (i == 0) { path.MoveTo(points[i].X, points[i].Y); }
                    else { path.LineTo(points[i].X, points[i].Y); }
                }

                DrawerManager.DrawScheme.SetDefaultStrokePaint(paint, null);
                if (!isActive)
                {
                    paint.Alpha = DrawerManager.DrawScheme.DeactivateAlpha;
                }
                canvas.DrawPath(path, paint);
            }
        }

        public static void DrawCommonDoor(Point2d dp1, Point2d dp2, bool openIn, bool openLeft, 
            double width, Coordinate coordinate, Canvas canvas, bool isActive, Paint paint)
        {
            // The leaf is a quarter circle whose radius is the door width in device pixels.
            float deviceWidth = (float)coordinate.LogicalToDevice(width);
            Path path = GetDoorPath(dp1, dp2, openIn, openLeft, deviceWidth);

            DrawerManager.DrawScheme.SetDefaultStrokePaint(paint, null);
            if (!isActive)
            {
                paint.Alpha = DrawerManager.DrawScheme.DeactivateAlpha;
            }
            canvas.DrawPath(path, paint);
        }

        /// <summary>
        /// Returns a closed pie slice: a 90-degree arc on the square around the hinge, then a line
        /// back to the hinge. The hinge is dp2 when openIn equals openLeft and dp1 otherwise, and
        /// the other end is the point the arc is aligned to.
        /// </summary>
        private static Path GetDoorPath(Point2d dp1, Point2d dp2, bool openIn, bool openLeft, float radius)
        {
            Path path = new Path();
            Point2d center, side;    
            if (openIn&openLeft)
            {
                center = dp2;
                side = dp1;
            }
            else if(openIn && !openLeft)
            {
                center = dp1;
                side = dp2;
            }
            else if(!openIn&&openLeft)
            {
                center = dp1;
                side = dp2;
            }
            else
            {
                center = dp2;
                side = dp1;
            }
            RectF rectF = new RectF(
                (float)center.X - radius,
                (float)center.Y - radius,
                (float)center.X + radius,
                (float)center.Y + radius);
            // Android arc angles are in degrees, measured clockwise from the positive X axis on
            // screen, and a sweep of 90 runs clockwise.
            float startAngle = GetStartAngle(center, side, radius, openLeft);
            path.AddArc(rectF, startAngle, 90);
            path.LineTo(center.X, center.Y);
            path.Close();
            return path;
        }

        /// <summary>
        /// Places the side point at the start of the arc when openLeft is false and at its end when
        /// openLeft is true. Example: a side point straight right of the hinge gives 0 (sweep
        /// 0..90) when openLeft is false and 270 (sweep 270..360) when it is true. Off-axis points
        /// add the angle from the quadrant's base axis, computed as Asin of one coordinate
        /// difference over the radius.
        /// </summary>
        private static float GetStartAngle(Point2d center, Point2d point, double radius, bool openLeft)
        {
            double angle = 0;
            double angle1, angle2, angle3, angle4;
            
            if (openLeft)
            {
                angle1 = 0;
                angle2 = 180;
                angle3 = 270;
                angle4 = 90;
            }
            else
            {
                angle1 = 90;
                angle2 = 270;
                angle3 = 0;
                angle4 = 180;
            }
            if (point.X == center.X)
            {
                if (point.Y > center.Y)
                {
                    angle = angle1;
                }
                else
                {
                    angle = angle2;
                }
            }
            else if (point.Y == center.Y)
            {
                if (point.X > center.X)
                {
                    angle = angle3;
                }
                else
                {
                    angle = angle4;
                }
            }
            else if (point.X > center.X)
            {
                if (point.Y > center.Y)
                {
                    angle = Math.Asin(Math.Abs(point.Y - center.Y) / (radius)) / Math.PI * 180 + angle3;
                }
                else
                {
                    angle = Math.Asin(Math.Abs(point.X - center.X) / (radius)) / Math.PI * 180 + angle2;
                }
            }
            else if (point.X < center.X)
            {
                if (point.Y > center.Y)
                {
                    angle = Math.Asin(Math.Abs(point.X - center.X) / radius) / Math.PI * 180 + angle1;
                }
                else
                {
                    angle = Math.Asin(Math.Abs(point.Y - center.Y) / radius) / Math.PI * 180 + angle4;
                }
            }
            return (float)angle;
        }

        /// <summary>
        /// A door that is not owned by a room counts as active and is never faded.
        /// </summary>
        private bool IsActiveDoor(IDoor door)
        {
            var parent = door.Parent as IRoom;
            if (null == parent) return true;
            return parent.IsActive;
        }
    }
}
