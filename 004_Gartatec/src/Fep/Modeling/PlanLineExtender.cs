/*
 * Lets plan lines take linear assignments, centers them on the midpoint of their GeoLine and tests
 * clicks by their distance to that line.
 */
using Gartatec.GeometryLib;
using Gartatec.Fep.Views;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using System;

namespace Gartatec.Fep.Modeling
{
    public class PlanLineExtender : ShapeExtender
    {
        public PlanLineExtender()
        {
            Ability = ShapeAbility.CanAssignLinear;
        }

        public override Gartatec.GeometryLib.Rect2d GetBounds(IShape shape, Coordinate coordinate)
        {
            throw new NotImplementedException();
        }

        public override bool Contains(IShape shape, Coordinate coordinate, Point2d point, double tolerence = 0)
        {
            var line = (shape as IPlanLine).GeoLine;
            // A zero tolerence picks up LineUtil's default band of 16 device units, so callers
            // need not pass one.
            return LineUtil.Contains(line, coordinate, point, tolerence);
        }

        public override Gartatec.GeometryLib.Point2d GetCenter(IShape shape, Coordinate coordinate)
        {
            return (shape as IPlanLine).GeoLine.MidPoint;
        }
    }
}
