/*
 * Tests whether a point lies within a band around a line whose width is set in device units.
 */
using Gartatec.GeometryLib;
using Gartatec.Fep.Views;

namespace Gartatec.Fep.Modeling
{
    public static class LineUtil
    {
        public const double LineHitTestDelta = 16;

        public static bool Contains(Line2dObj line, Coordinate coordinate, Point2d point, double delta = 0)
        {
            // Tolerances at or below 0.00001 fall back to 16 device units before DeviceToLogical
            // converts them; e.g. if 16 maps to 4, the point hits when DistanceSqr is at most 16,
            // which avoids a square root.
            if (delta <= 0.00001) delta = LineHitTestDelta;
            var distance = coordinate.DeviceToLogical(delta);
            distance *= distance;
            return line.DistanceSqr(point) <= distance;
        }

        public static bool Contains(Point2d start, Point2d end, Coordinate coordinate, Point2d point, double delta)
        {
            return LineUtil.Contains(
                new Line2d(start, end),
                coordinate, point, delta
                );
        }
    }
}
