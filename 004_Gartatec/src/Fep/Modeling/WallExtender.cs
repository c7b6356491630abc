/*
 * Makes walls selectable and movable and builds their geometry from their units. A point is in a
 * wall when it is inside any unit polygon, and the bounds are the union of the units' bounding
 * rectangles.
 */
using System;
using Gartatec.Fep.Views;
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;
using Gartatec.Geometries;
using Gartatec.Fep.FepModel;
using System.Linq;

namespace Gartatec.Fep.Modeling
{
    public class WallExtender : ShapeExtender
    {
        public WallExtender()
        {
            Ability = ShapeAbility.CanSelect | ShapeAbility.CanMove;
        }

        public override bool Contains(Model.IShape shape, Coordinate coordinate, Point2d point, double tolerence = 0)
        {
            var wall = shape as IWall;
            // A wall whose Units is null contains no point and has a zero rect as its bounds.
            if(null != wall.Units)
            {
                foreach(var unit in wall.Units)
                {
                    // The test uses each unit's polygon rather than its box and stops at the first
                    // unit that contains the point.
                    if(unit.GeoRegion.Contains(point) > 0 )
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public override Rect2d GetBounds(Model.IShape shape, Coordinate coordinate)
        {
            var wall = shape as IWall;
            var rcBounds = new Rect2d(0, 0, 0, 0);
            if (null != wall.Units)
            {
                foreach (var unit in wall.Units)
                {
                    // The union starts at a zero rect, which Union passes over as empty.
                    rcBounds = rcBounds.Union(unit.GeoRegion.BoundingRect);
                }
            }
            return rcBounds;
        }
    }
}
