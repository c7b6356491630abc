/*
 * Hit tests for doors and windows, and setters for a wall unit's width, left or right distance and
 * window altitude. Each setter runs inside one command on the model's command manager: it writes
 * the value, has the parent room rebuild its walls and that room's layer refresh doors and
 * windows, then commits. Position counts along the floor line from its start when FromLeft is true
 * and from its end otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;
using Gartatec.Revertible;

namespace Gartatec.Fep.Model
{
    public static class WallUnitHelper
    {
        /// <summary>
        /// HitTest
        /// except door style Slide & Sliding,
        /// the other style it should be same to region, 
        /// so we need to add region
        /// </summary>
        /// <param name="door"></param>
        /// <param name="point"></param>
        /// <returns></returns>
        public static bool Hittest(this IDoor door, Point2d point)
        {
            // A point inside the door's own region is a hit; only otherwise is the square built
            // below tested.
            if (door.GeoRegion.Contains(point) > 0)
            {
                return true;
            }

            Point2d p1 = new Point2d();
            Point2d p2 = new Point2d();
            Point2d p3 = new Point2d();
            Point2d p4 = new Point2d();

            // Note:
            // Door Style: Slide
            // Door Width: [3, 4]
            // Door position: 3
            // Wall Direction: FromLeft

            // GeoRegion:
            // P1(3,0)
            // P2(6,0)
            // P3(6,1)
            // P4(3,1)

            // P1, P2, P3, and P4 is not belongs to wall unit shape

            // Should be:
            // P1(3,-0.5)
            // P2(6,-0.5)
            // P3(6,0.5)
            // P4(3,0.5)
            if (door.FromLeft)
            {
                // The floor line is walked from To back to From, and the door's two ends are taken
                // at Position and Position + Width on it.
                Line2d floorLine = new Line2d(door.FloorLine.GeoLine.To, door.FloorLine.GeoLine.From);
                p1 = GeoApiLine.GetPointOnPosition(floorLine, door.Position);
                p2 = GeoApiLine.GetPointOnPosition(floorLine, door.Position + door.Width);
                p3 = p2;
                p4 = p1;

                // Opposite quarter turns about p1 and about p2 put p3 and p4 on the same side of
                // the line, so p1, p2, p4, p3 bound a square whose side is the door width.
                Point2d.RotateAt(ref p3, p1, new Angle(-Math.PI / 2));
                Point2d.RotateAt(ref p4, p2, new Angle(Math.PI / 2));
            }

            return new Polygon2d(new List<Point2d>() { p1, p2, p4, p3 }, true).Contains(point) > 0;
        }

        public static bool HitTest(this IWindow window, Point2d point)
        {
            return window.GeoRegion.Contains(point) > 0;
        }

        public static void SetWallUnitValue<T>(IWallUnit wallUnit, T value, Action<IWallUnit, T> setter)
        {
            using (wallUnit.Model.CommandMgr.Start("", false))
            {
                // The value is written and the unit updated first, so walls and doors and windows
                // are rebuilt from the new value.
                setter(wallUnit, value);
                wallUnit.Update();

                IRoom room = wallUnit.Parent as IRoom;
                room.UpdateWall(false, true);
                (room.Parent as ILayer).UpdateDoorWindow();

                wallUnit.Model?.CommandMgr.Commit();
            }
        }

        /// <summary>
        /// 设置门窗的宽度，保持离墙面左边或右边距离不变
        /// </summary>
        /// <param name="wallUnit"></param>
        /// <param name="value"></param>
        public static void SetWallUnitWidth(IWallUnit wallUnit, double value)
        {
            double disToRight = wallUnit.FloorLine.GeoLine.Length - wallUnit.Position;
            if (value > disToRight)
            {
                double position = wallUnit.Position - (value - disToRight);
                using (wallUnit.Model.CommandMgr.Start("", false))
                {
                    wallUnit.Position = position;
                    wallUnit.Width = value;

                    IRoom room = wallUnit.Parent as IRoom;
                    room.UpdateWall(false, true);
                    (room.Parent as ILayer).UpdateDoorWindow();

                    wallUnit.Model.CommandMgr.Commit();
                }
            }
            else
            {
                SetWallUnitValue(wallUnit, value, (d, w) => d.Width = w);
            }
        }

        /// <summary>
        /// Left distance is Position itself when FromLeft, otherwise what remains of the line after
        /// Position and Width, e.g. length 10, Position 2, width 3 gives 5.
        /// </summary>
        public static double GetWallUnitLeftPosition(this IWallUnit wallUnit)
        {
            if (wallUnit.FromLeft)
                return wallUnit.Position;
            else
                return wallUnit.FloorLine.GeoLine.Length - wallUnit.Position - wallUnit.Width;
        }

        public static void SetWallUnitLeftPosition(this IWallUnit wallUnit, double value)
        {
            if (wallUnit.FromLeft)
                SetWallUnitValue(wallUnit, value, (w, v) => w.Position = v);
            else
            {
                // Converts the wanted left distance into a Position from the other end; the setter
                // writes this captured value and ignores the one passed through.
                double position = wallUnit.FloorLine.GeoLine.Length - wallUnit.Width - value;
                SetWallUnitValue(wallUnit, value, (w, v) => w.Position = position);
            }
        }

        public static double GetWallUnitRightPosition(this IWallUnit wallUnit)
        {
            if (wallUnit.FromLeft)
                return wallUnit.FloorLine.GeoLine.Length - wallUnit.Position - wallUnit.Width;
            return wallUnit.Position;
        }

        public static void SetWallUnitRightPosition(this IWallUnit wallUnit, double value)
        {
            if (wallUnit.FromLeft)
            {
                double position = wallUnit.FloorLine.GeoLine.Length - wallUnit.Width - value;
                SetWallUnitValue(wallUnit, value, (w, v) => w.Position = position);
            }
            else
                SetWallUnitValue(wallUnit, value, (w, v) => w.Position = v);
        }

        public static void SetDistanceFromWindow(this IWallUnit wallUnit, double value)
        {
            // The unit is cast to IWindow and its Altitude set, followed by the same room and
            // layer refresh.
            using (var _ = wallUnit.Model.CommandMgr.Start("", false))
            {
                (wallUnit as IWindow).Altitude = value;

                IRoom room = wallUnit.Parent as IRoom;
                room.UpdateWall(false, true);
                (room.Parent as ILayer).UpdateDoorWindow();

                wallUnit.Model?.CommandMgr.Commit();
            }
        }
    }
}
