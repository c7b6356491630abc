/*
 * Makes plan count markers movable and treats each marker as a square of fixed screen size around
 * its Position, which also serves as the marker's center.
 */
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;
using System;

namespace Gartatec.Fep.Modeling
{
    public class PlanCountExtender : ShapeExtender
    {
        const double Delta = 20;

        public PlanCountExtender()
        {
            Ability = ShapeAbility.CanMove;
        }

        public override Gartatec.GeometryLib.Rect2d GetBounds(IShape shape, Coordinate coordinate)
        {
            throw new NotImplementedException();
        }

        public override bool Contains(IShape shape, Coordinate coordinate, Point2d point, double tolerence = 0)
        {
            var center = (shape as IPlanCount).Position;
            // Delta is in device units, so the square keeps its size on screen at any zoom; e.g.
            // if 20 maps to 5 logical units and Position is (10,10), the rect runs from (5,5) to
            // (15,15).
            var delta = coordinate.DeviceToLogical(PlanCountExtender.Delta);
            var rect = new Rect2d(
                    center.X - delta, center.Y - delta,
                    center.X + delta, center.Y + delta
                );
            if (tolerence> 0)
            {
                rect.Inflate(tolerence);
            }

            return rect.Contains(point) > 0;
        }

        public override Gartatec.GeometryLib.Point2d GetCenter(IShape shape, Coordinate coordinate)
        {
            return (shape as IPlanCount).Position;
        }
    }
}
