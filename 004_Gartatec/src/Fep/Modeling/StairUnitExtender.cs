/*
 * Makes stair units selectable, bounds them by their GeoRegion, and gives any plan counts they
 * hold priority in hit tests.
 */
using Gartatec.GeometryLib;
using System;
using Gartatec.Fep.Views;
using Gartatec.Fep.Model;
using Gartatec.Fep.FepModel;

namespace Gartatec.Fep.Modeling
{
    public class StairUnitExtender : RegionShapeExtender
    {
        public StairUnitExtender()
        {
            Ability = ShapeAbility.CanSelect;
        }

        public override Polygon2dObj GetRegion(IShape shape)
        {
            return (shape as IStairUnit).GeoRegion;
        }

        public override IShape HitTest(IShape shape, Coordinate coordinate, Point2d point, Func<IShape, bool> predicate, double tolerence = 0)
        {
            // Only a unit that also implements IPlanArea has plan counts to try; any other unit
            // goes straight to the bounding-rectangle test.
            var plan = shape as IPlanArea;
            if(null != plan)
            {
                var hitTestObj = plan.PlanCounts.HitTestAny(coordinate, point, predicate, tolerence);
                if (null != hitTestObj) return hitTestObj;
            }
            return base.HitTest(shape, coordinate, point, predicate, tolerence);
        }
    }
}
