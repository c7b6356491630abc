/*
 * Lets floors take linear assignments, tests containment against the floor's GeoRegion polygon,
 * and takes bounds from that polygon's bounding rectangle. Hit testing looks at the floor's
 * children before the floor itself.
 */
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;
using System;

namespace Gartatec.Fep.Modeling
{
    public class FloorExtender : ShapeExtender
    {
        public FloorExtender()
        {
            Ability = ShapeAbility.CanAssignLinear;
        }

        public override Gartatec.GeometryLib.Rect2d GetBounds(IShape shape, Coordinate coordinate)
        {
            return (shape as IFloor).GeoRegion.BoundingRect;
        }

        public override bool Contains(IShape shape, Coordinate coordinate, Point2d point, double tolerence = 0)
        {
            return (shape as IFloor).GeoRegion.Contains(point) > 0;
        }

        public override IShape HitTest(IShape shape, Coordinate coordinate, Point2d point, Func<IShape, bool> predicate, double tolerence = 0)
        {
            var floor = shape as IFepFloor;
            // The order sets priority: floor lines, then plan counts, then plan regions, and the
            // floor only when none of them is hit. The predicate is applied to each child on its
            // own, so a child can be returned even when the predicate would reject the floor.
            var hitTestObj = floor.FloorLines.HitTestAny(coordinate, point, predicate, tolerence);
            if (null != hitTestObj) return hitTestObj;
            hitTestObj = floor.PlanCounts.HitTestAny(coordinate, point, predicate, tolerence);
            if (null != hitTestObj) return hitTestObj;
            hitTestObj = floor.PlanRegions.HitTestAny(coordinate, point, predicate, tolerence);
            if (null != hitTestObj) return hitTestObj;
            return base.HitTest(shape, coordinate, point, predicate, tolerence);
        }
    }
}
