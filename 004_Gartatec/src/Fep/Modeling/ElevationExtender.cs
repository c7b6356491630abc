/*
 * Hit testing, containment and bounds for an elevation shape, all taken from the prism it is cast
 * to: its floor elevations first, then its floor.
 */
using Gartatec.Fep.Model;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;
using System;
using System.Linq;

namespace Gartatec.Fep.Modeling
{
    /// <summary>
    /// Elevation Extender
    /// </summary>
    public class ElevationExtender : ShapeExtender
    {
        public ElevationExtender()
            : base()
        {
            Ability = ShapeAbility.CanMove | ShapeAbility.CanSelect;
        }

        public override bool Contains(IShape shape, Coordinate coordinate, Point2d point, double tolerence = 0)
        {
            // A result of zero or more counts as contained, unlike the positive-only checks in the
            // door and window hit tests.
            return ((shape as IElevation) as IPrism).Floor.GeoRegion.Contains(point) >= 0;
        }

        public override IShape HitTest(IShape shape, Coordinate coordinate, Point2d point, Func<IShape, bool> predicate, double tolerence = 0)
        {
            IElevation elevation = shape as IElevation;

            IShape hitted = null;
            // Floor elevations are tried first so they win over the floor beneath them; the base
            // hit test runs only if neither hits.
            hitted = (elevation as IPrism).FloorElevations.HitTestAny(coordinate, point, predicate, tolerence);

            if (hitted != null)
                return hitted;

            hitted = (elevation as IPrism).Floor.HitTest(coordinate, point, predicate, tolerence);
            if (hitted != null)
                return hitted;

            return base.HitTest(shape, coordinate, point, predicate, tolerence);
        }

        public override Rect2d GetBounds(IShape shape, Coordinate coordinate)
        {
            return ((shape as IElevation) as IPrism).Floor.GetBounds(coordinate);
        }
    }
}
