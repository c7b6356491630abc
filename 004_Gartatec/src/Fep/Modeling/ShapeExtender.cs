/*
 * Base behaviour for per-type shape logic: each subclass supplies bounds, and the default
 * containment, center and hit test are all derived from them. The Ability flags set in subclass
 * constructors are read by the CanMove and related extension methods.
 */
using Gartatec.Fep.Model;
using Gartatec.Fep.Views;
using Gartatec.Geometries;
using Gartatec.GeometryLib;
using System;
using System.Linq;

namespace Gartatec.Fep.Modeling
{
    public abstract class ShapeExtender
    {
        public ShapeAbility Ability { get; set; }

        public abstract Rect2d GetBounds(IShape shape, Coordinate coordinate);

        public virtual bool Contains(IShape shape, Coordinate coordinate, Point2d point, double tolerence = 0)
        {
            var rcBound = this.GetBounds(shape, coordinate);
            // The tolerence arrives in device units and is converted to logical units before it
            // widens the bounds.
            if (0 != tolerence)
            {
                var localTol = coordinate.DeviceToLogical(tolerence);
                rcBound.Inflate(localTol);
            }

            return rcBound.Contains(point) >= 0;
        }

        public virtual Point2d GetCenter(IShape shape, Coordinate coordinate)
        {
            return this.GetBounds(shape, coordinate).Center;
        }

        public virtual bool ContainsInside(IShape shape, Coordinate coordinate, Point2d point, double tolerence = 0)
        {
            return Contains(shape, coordinate, point, tolerence);
        }

        public virtual IShape HitTest(IShape shape, Coordinate coordinate, Point2d point, Func<IShape, bool> predicate, double tolerence = 0)
        {
            // The predicate filters only this shape. Overrides that test children first pass it
            // on, so each child is filtered separately.
            if ((null != predicate) && !predicate(shape))
            {
                return null;
            }
            if (Contains(shape, coordinate, point, tolerence))
            {
                return shape;
            }
            return null;
        }
    }
}
