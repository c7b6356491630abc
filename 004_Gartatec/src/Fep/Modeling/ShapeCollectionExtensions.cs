/*
 * Applies the per-shape hit-testing and bounds extensions across a sequence of shapes. HitTestAny
 * and HitTestMany hand each shape to its registered extender, and bounds are unioned over the
 * sequence. GetFitCoordinate turns those bounds into a Coordinate that fits them within a content
 * rectangle.
 */
using Gartatec.Fep.Model;
using Gartatec.Fep.Views;
using Gartatec.Geometries;
using Gartatec.GeometryLib;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Gartatec.Fep.Modeling
{
    public static class ShapeCollectionExtensions
    {
        public static Gartatec.Fep.Model.IShape HitTestAny(
            this IEnumerable<Gartatec.Fep.Model.IShape> shapes,
            Coordinate coordinate, Point2d point,
            Func<IShape, bool> predicate = null, double tolerence = 0)
        {
            // Shapes are tried in enumeration order and the first non-null result wins, so callers
            // should list higher-priority shapes first.
            foreach (var shape in shapes)
            {
                var res = shape.HitTest(coordinate, point, predicate, tolerence);
                if (null != res)
                {
                    return res;
                }
            }
            return null;
        }

        public static IEnumerable<Gartatec.Fep.Model.IShape> HitTestMany(
            this IEnumerable<Gartatec.Fep.Model.IShape> shapes,
            Coordinate coordinate, Point2d point,
            Func<IShape, bool> predicate = null, double tolerence = 0)
        {
            // Results are yielded lazily, so nothing is tested until the caller enumerates, and
            // each new enumeration repeats the tests; a shape with no extender yields nothing.
            foreach (var shape in shapes)
            {
                var res = shape.HitTest(coordinate, point, predicate, tolerence);
                if (null != res)
                {
                    yield return res;
                }
            }
        }

        public static Rect2d GetBounds(this IEnumerable<Gartatec.Fep.Model.IShape> shapes, Coordinate coordinate)
        {
            // The union starts from a zero rect, which Union passes over as empty, so an empty
            // sequence gives a zero rect.
            Rect2d rc = new Rect2d(0, 0, 0, 0);
            foreach (var shape in shapes)
            {
                rc = RectHelper.Union(rc, shape.GetBounds(coordinate));
            }
            return rc;
        }

        /// <summary>
        /// The margin, 8 unless given, is passed unchanged to RectHelper.GetFitCoordinate together
        /// with the unioned bounds.
        /// </summary>
        public static Coordinate GetFitCoordinate(this IEnumerable<Gartatec.Fep.Model.IShape> shapes, Coordinate coordinate, Rect2d contentRect, float margin = 8)
        {
            var bounds = shapes.GetBounds(coordinate);
            return RectHelper.GetFitCoordinate(bounds, contentRect, margin);
        }
    }
}
