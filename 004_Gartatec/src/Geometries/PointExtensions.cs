/*
 * Point helpers for collinearity, segment membership, projection, offsetting and a wedge test, all
 * computed from cross products, dot products or signed areas.
 */
using System;
using Gartatec.GeometryLib;

namespace Gartatec.Geometries;

public static class PointExtensions
{
    /// <summary>
    /// Collinearity compares the cross product of the two normalized vectors (the sine of their
    /// angle) with 1e-8, then the bounding box keeps the point between the ends. Example: for p1
    /// (0,0) and p2 (4,4), (2,2) passes and (4,0) fails.
    /// </summary>
    public static bool IsOnSegment(this Point2d point, Point2d p1, Point2d p2)
    {
        Vector2d vector2d = p2 - p1;
        vector2d.Normalize();
        Vector2d vector2d2 = point - p1;
        vector2d2.Normalize();
        if (Math.Abs(vector2d.Cross(vector2d2)) <= 1E-08 && point.X >= Math.Min(p1.X, p2.X) && point.X <= Math.Max(p1.X, p2.X) &&
            point.Y >= Math.Min(p1.Y, p2.Y) && point.Y <= Math.Max(p1.Y, p2.Y))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Like IsOnSegment without the bounding box, so points beyond either end still return true;
    /// delta sets the sine tolerance.
    /// </summary>
    public static bool IsOnLine(this Point2d point, Point2d p1, Point2d p2, double delta = 1E-08)
    {
        Vector2d vector2d = p2 - p1;
        vector2d.Normalize();
        Vector2d vector2d2 = point - p1;
        vector2d2.Normalize();
        if (Math.Abs(vector2d.Cross(vector2d2)) <= delta)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Projects onto the infinite line as p1 + v(v·w)/|v|², with no clamping to the segment.
    /// Example: p1 (0,0), p2 (4,0) and point (1,3) give v·w = 4 and |v|² = 16, so the result is
    /// (1,0).
    /// </summary>
    public static Point2d Project(this Point2d point, Point2d p1, Point2d p2)
    {
        Vector2d vector2d = p2 - p1;
        Vector2d vector2d2 = point - p1;
        return p1 + vector2d * vector2d.Dot(vector2d2) / (double)vector2d.LengthSquare;
    }

    public static Point2d Project(this Point2d point, Line2dObj line)
    {
        return Project(point, line.From, line.To);
    }

    public static Point2d Offset(this Point2d point, double length, Vector2d direction)
    {
        direction.SetLength(length);
        return point + direction;
    }

    public static Point2d Offset(this Point2d point, Point2d p2, double length)
    {
        var v = p2 - point;
        return point.Offset(length, v);
    }

    /// <summary>
    /// Solves point = p1 + s(p2 - p1) + t(p3 - p1), where area is twice the signed triangle area
    /// and t's numerator has the opposite sign, hence -area. The result is true when the point lies
    /// in the angle at p1 between the rays toward p2 and p3. Because s + t is unbounded, this
    /// extends past the triangle. Example: p1 (0,0), p2 (1,0), p3 (0,1) and point (2,2) give s = t
    /// = 2, so the result is true.
    /// </summary>
    public static bool IsClamp(this Point2d point, Point2d p1, Point2d p2, Point2d p3)
    {
        var area = p1.X * (p2.Y - p3.Y) + p1.Y * (p3.X - p2.X) + (p2.X * p3.Y) - p2.Y * p3.X;
        var s = (point.X * (p3.Y - p1.Y) + point.Y * (p1.X - p3.X) - p1.X * p3.Y + p1.Y * (p3.X)) / area;
        var t = (point.X * (p2.Y - p1.Y) + point.Y * (p1.X - p2.X) - p1.X * p2.Y + p1.Y * p2.X) / (-area);
        return 0 <= s && 0 <= t;
    }
}
