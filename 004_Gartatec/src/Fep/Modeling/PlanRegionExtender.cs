/*
 * Lets plan regions take area assignments and bounds them by their GeoRegion polygon. The lines,
 * seams and cuts inside a region win hit tests over the region itself.
 */
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;
using System;

namespace Gartatec.Fep.Modeling
{
    public class PlanRegionExtender : RegionShapeExtender
    {
        public PlanRegionExtender()
        {
            Ability = ShapeAbility.CanAssignArea;
        }

        public override Polygon2dObj GetRegion(IShape shape)
        {
            return (shape as IPlanRegion).GeoRegion;
        }

        public override IShape HitTest(IShape shape, Coordinate coordinate, Point2d point, Func<IShape, bool> predicate, double tolerence = 0)
        {
            var region = shape as IPlanRegion;
            // Children are tried in the order plan lines, seams, cuts, and the region's bounding
            // rectangle is tested only when none of them hits, so a click on a seam inside the
            // region returns the seam.
            var hitTestObj = region.PlanLines.HitTestAny(coordinate, point, predicate, tolerence);
            if (null != hitTestObj) return hitTestObj;
            hitTestObj = region.Seams.HitTestAny(coordinate, point, predicate, tolerence);
            if (null != hitTestObj) return hitTestObj;
            hitTestObj = region.Cuts.HitTestAny(coordinate, point, predicate, tolerence);
            if (null != hitTestObj) return hitTestObj;
            return base.HitTest(shape, coordinate, point, predicate, tolerence);
        }
    }
}
