/*
 * Exposes shape logic as extension methods on IShape: each call looks up the extender registered
 * for the shape's runtime type through ShapeExtenderManager and forwards to it. A shape with no
 * registered extender gets a neutral answer instead of an exception: no abilities, not contained,
 * no hit, a zero rect or the origin. Extenders that hit-test their children call back into these
 * methods, which is how the search recurses through nested shapes.
 */
using Gartatec.Fep.Model;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;
using System;
using System.Linq;

namespace Gartatec.Fep.Modeling
{
    public static class ShapeExtenderExtensions
    {
        public static ShapeAbility GetAbility(this IShape shape)
        {
            // Every ability check repeats this lookup, which can fall back to scanning the
            // registered interface types when the exact type is not a key.
            var extender = ShapeExtenderManager.GetExtender(shape.GetType());
            if (null == extender) return ShapeAbility.None;
            return extender.Ability;
        }

        public static bool CanMove(this IShape shape)
        {
            var ability = shape.GetAbility();
            // Ability is a flag set, so a shape can pass several checks; e.g. a door holds CanMove
            // | CanSelect and passes CanMove and CanSelect but not CanAssignArea.
            return 0 != (ability & ShapeAbility.CanMove);
        }

        public static bool CanSelect(this IShape shape)
        {
            var ability = shape.GetAbility();
            return 0 != (ability & ShapeAbility.CanSelect);
        }

        public static bool CanAssignArea(this IShape shape)
        {
            var ability = shape.GetAbility();
            return 0 != (ability & ShapeAbility.CanAssignArea);
        }

        public static bool CanAssignLinear(this IShape shape)
        {
            var ability = shape.GetAbility();
            return 0 != (ability & ShapeAbility.CanAssignLinear);
        }

        public static bool CanAssignCount(this IShape shape)
        {
            var ability = shape.GetAbility();
            return 0 != (ability & ShapeAbility.CanAssignCount);
        }

        public static bool Contains(this IShape shape, Coordinate coordinate, Point2d point, double tolerence = 0)
        {
            var extender = ShapeExtenderManager.GetExtender(shape.GetType());
            if (null == extender) return false;
            return extender.Contains(shape, coordinate, point, tolerence);
        }

        public static bool ContainsInside(this IShape shape, Coordinate coordinate, Point2d point, double tolerence = 0)
        {
            var extender = ShapeExtenderManager.GetExtender(shape.GetType());
            if (null == extender) return false;
            return extender.ContainsInside(shape, coordinate, point, tolerence);
        }

        public static IShape HitTest(this IShape shape, Coordinate coordinate, Point2d point,
            Func<IShape, bool> predicate = null, double tolerence = 0)
        {
            var extender = ShapeExtenderManager.GetExtender(shape.GetType());
            if (null == extender) return null;
            // Child hit tests in the extenders come back through here, so each nested shape is
            // resolved with its own extender.
            return extender.HitTest(shape, coordinate, point, predicate, tolerence);
        }

        public static Rect2d GetBounds(this IShape shape, Coordinate coordinate)
        {
            var extender = ShapeExtenderManager.GetExtender(shape.GetType());
            // An unknown type contributes a zero rect, which the collection GetBounds union passes
            // over as empty.
            if (null == extender) return new Rect2d(0, 0, 0, 0);
            return extender.GetBounds(shape, coordinate);
        }

        public static Point2d GetCenter(this IShape shape, Coordinate coordiante)
        {
            var extender = ShapeExtenderManager.GetExtender(shape.GetType());
            if (null == extender) return new Point2d(0, 0);
            return extender.GetCenter(shape, coordiante);
        }
    }
}
