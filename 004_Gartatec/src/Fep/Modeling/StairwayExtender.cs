/*
 * Makes stairways movable and selectable and derives their geometry from their stair units.
 * Containment and bounds both use each unit's bounding rectangle, and a hit on a unit is returned
 * in place of the stairway.
 */
using Gartatec.GeometryLib;
using Gartatec.Fep.Views;
using Gartatec.Fep.Model;
using System;

namespace Gartatec.Fep.Modeling
{
    public class StairwayExtender : ShapeExtender
    {
        public StairwayExtender()
        {
            Ability = ShapeAbility.CanMove | ShapeAbility.CanSelect;
        }

        public override bool Contains(IShape shape, Coordinate coordinate, Point2d point, double tolerence = 0)
        {
            var stairway = shape as IStairway;
            foreach (var su in stairway.Units)
            {
                // Bounding rectangles, not the unit polygons, decide containment, and the first
                // unit whose rectangle contains the point ends the loop.
                if (0 < su.GeoRegion.BoundingRect.Contains(point))
                {
                    return true;
                }
            }
            return false;
        }

        public override IShape HitTest(IShape shape, Coordinate coordinate, Point2d point, Func<IShape, bool> predicate, double tolerence = 0)
        {
            var stairway = shape as IStairway;

            // Units are tried first, so a click resolves to a single unit. The stairway is
            // returned only when no unit passes both the predicate and the geometry test.
            var hitTestObj = stairway.Units.HitTestAny(coordinate, point, predicate, tolerence);
            if (null != hitTestObj) return hitTestObj;

            return base.HitTest(shape, coordinate, point, predicate, tolerence);
        }

        public override Rect2d GetBounds(IShape shape, Coordinate coordinate)
        {
            var stairway = shape as IStairway;
            // The union starts at a zero rect, which Union passes over as empty, so no units gives
            // a zero rect.
            var rcResult = new Rect2d(0, 0, 0, 0);
            foreach (var su in stairway.Units)
            {
                var rect = su.GeoRegion.BoundingRect;
                rcResult = Gartatec.Geometries.RectHelper.Union(rcResult, rect);
            }
            return rcResult;
        }
    }
}
