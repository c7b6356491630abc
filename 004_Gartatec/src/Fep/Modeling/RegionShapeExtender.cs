/*
 * Base for shapes described by one polygon: subclasses supply GetRegion, and both bounds and
 * containment come from that polygon's bounding rectangle rather than its outline.
 */
using Gartatec.GeometryLib;
using Gartatec.Fep.Views;
using Gartatec.Fep.Model;
using Gartatec.Geometries;

namespace Gartatec.Fep.Modeling
{
    public abstract class RegionShapeExtender : ShapeExtender
    {
        public abstract Polygon2dObj GetRegion(IShape shape);

        public override Rect2d GetBounds(Model.IShape shape, Coordinate coordinate)
        {
            return GetRegion(shape).BoundingRect;
        }

        public override bool Contains(Model.IShape shape, Coordinate coordinate, Point2d point, double tolerence = 0)
        {
            var rect = GetRegion(shape).BoundingRect;
            if (tolerence > 0)
            {
                rect.Inflate(tolerence);
            }

            // The >= 0 test accepts any non-negative result from Rect2d.Contains, which is looser
            // than the > 0 test some other extenders use.
            return rect.Contains(point) >= 0;
        }
    }
}
