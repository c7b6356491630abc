/*
 * Gives doors the move and select abilities and tests clicks against a box around the door's
 * region vertices. That box is inflated by the caller's tolerance, converted from device to
 * logical units, and it grows to take in the opened position while the wing is open.
 */
using Gartatec.Geometries;
using Gartatec.GeometryLib;
using System.Collections.Generic;
using Gartatec.Fep.Views;
using Gartatec.Fep.Model;

namespace Gartatec.Fep.Modeling
{
    public class DoorExtender : ShapeExtender
    {
        public DoorExtender()
        {
            Ability = ShapeAbility.CanMove | ShapeAbility.CanSelect;
        }

        public override bool Contains(IShape shape, Coordinate coordinate, Point2d point, double tolerence = 0)
        {
            var rc = this.GetBounds(shape, coordinate);
            if (tolerence > 0)
            {
                var tol = coordinate.DeviceToLogical(tolerence);
                rc.Inflate(tol);
            }
            return rc.Contains(point) > 0;
        }

        public override Rect2d GetBounds(IShape shape, Coordinate coordinate)
        {
            var door = shape as IDoor;
            List<Point2d> points = new List<Point2d>();
            points.AddRange(door.GeoRegion.Values);

            // An open wing sweeps outside the region, so its OpenedPosition is added to keep the
            // swung leaf inside the hit box.
            if (door.WingState == WingState.Opened)
            {
                points.Add(door.OpenedPosition);
            }
            return RectHelper.GetBoundsOf(points);
        }
    }
}
