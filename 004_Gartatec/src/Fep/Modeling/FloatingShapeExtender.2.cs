/*
 * Hit testing for a floating shape: the query point is transformed by the shape's Transform and
 * the test is delegated to the wrapped Shape. Bounds are reported as an empty rectangle at the
 * origin.
 */
using System;
using Gartatec.Fep.Views;
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;
using Gartatec.Fep.FepModel;

namespace Gartatec.Fep.Modeling
{
    public class FloatingShapeExtender : ShapeExtender
    {
        public override bool Contains(Model.IShape shape, Coordinate coordinate, Point2d point, double tolerence = 0)
        {
            var trans = point.Transform((shape as FloatingShape).Transform);
            return (shape as FloatingShape).Shape.HitTest(coordinate, trans, null, tolerence) != null;
        }

        public override Rect2d GetBounds(Model.IShape shape, Coordinate coordinate)
        {
            return new Rect2d(0, 0, 0, 0);
        }

        public override IShape HitTest(IShape shape, Coordinate coordinate, Point2d point, Func<IShape, bool> predicate, double tolerence = 0)
        {
            var trans = point.Transform((shape as FloatingShape).Transform);
            var o = (shape as FloatingShape).Shape;
            // Accepts only plan counts, floor elevations or the wrapped shape itself, and among
            // those only shapes whose parent matches the wrapped shape's under EqualParent.
            var pred = new Func<IShape, bool>((s) =>
            {
                if (s is IPlanCount || s is IFloorElevation || s == o)
                {
                    if (s.EqualParent(o)) return true;
                }
                return false;
            });
            return (shape as FloatingShape).Shape.HitTest(coordinate, trans, pred, tolerence);
        }
    }
}
