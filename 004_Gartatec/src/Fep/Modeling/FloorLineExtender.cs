/*
 * Makes floor lines selectable, using the midpoint of the GeoLine as their center and a
 * distance-to-line test for containment.
 */
using Gartatec.GeometryLib;
using System;
using Gartatec.Fep.Views;
using Gartatec.Fep.Model;

namespace Gartatec.Fep.Modeling
{
    public class FloorLineExtender : ShapeExtender
    {
        public FloorLineExtender()
        {
            Ability = ShapeAbility.CanSelect;
        }

        public override Gartatec.GeometryLib.Point2d GetCenter(IShape shape, Coordinate coordinate)
        {
            return (shape as IFloorLine).GeoLine.MidPoint;
        }

        public override Gartatec.GeometryLib.Rect2d GetBounds(IShape shape, Coordinate coordinate)
        {
            throw new NotImplementedException();
        }

        public override bool Contains(IShape shape, Coordinate coordinate, Point2d point, double tolerence = 0)
        {
            // LineUtil swaps a zero tolerence for its default band, so a plain click still hits a
            // thin line.
            return LineUtil.Contains((shape as IFloorLine).GeoLine, coordinate, point, tolerence);
        }
    }
}
