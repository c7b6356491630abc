/*
 * Helpers for 2D lines and floor lines. Axis, parallel and perpendicular tests take the dot
 * product of normalized direction vectors and compare its absolute value with fixed tolerances.
 * Floor lines are looked up cyclically in a floor's line list. Offsets that align one floor line
 * with another are also computed here. CalculateOffset and both CalculateVector overloads take the
 * caller's offset by ref. They change it only when both lines are non-null and their rounded
 * angles match a handled case: CalculateOffset assigns one component, while CalculateVector adds
 * to the whole vector.
 */
using System;
using System.Linq;
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;

namespace Gartatec.Geometries;

public static class LineHelper
{
    public static double GetLength(this Line2dObj line)
    {
        return line.From.Distance(line.To);
    }

    /// <summary>
    /// The direction is dotted with the Y unit vector, which gives its Y part. The line counts as
    /// horizontal when that part is at most 1e-7 in absolute value. Example: (0,0)-&gt;(5,0) gives
    /// direction (1,0) and dot 0, so the result is true.
    /// </summary>
    public static bool IsHorizontal(this Line2dObj line)
    {
        Vector2d vector2d = new Vector2d(0.0, 1.0);
        Vector2d vector2d2 = new Vector2d(line.From, line.To);
        vector2d2.Normalize();
        return GeoMath.AreGeoLessOrEqual(Math.Abs(vector2d.Dot(vector2d2)), 1E-07);
    }

    /// <summary>
    /// Mirror of IsHorizontal using the X unit vector, so the normalized direction's X part must be
    /// within 1e-7 of zero.
    /// </summary>
    public static bool IsVertical(this Line2dObj line)
    {
        Vector2d vector2d = new Vector2d(1.0, 0.0);
        Vector2d vector2d2 = new Vector2d(line.From, line.To);
        vector2d2.Normalize();
        return GeoMath.AreGeoLessOrEqual(Math.Abs(vector2d.Dot(vector2d2)), 1E-07);
    }

    /// <summary>
    /// Both directions are normalized, so the dot product is the cosine of the angle between them.
    /// An absolute value in [0.99999, 1.00001] counts as parallel, which accepts lines pointing the
    /// same way (dot near 1) or opposite ways (dot near -1). The upper bound lets values that
    /// rounding pushes just above 1 pass.
    /// </summary>
    public static bool IsTwoLineParallel(Point2d fromPt1, Point2d toPt1, Point2d fromPt2, Point2d toPt2)
    {
        Vector2d vector2d = new Vector2d(fromPt1, toPt1);
        Vector2d vector2d2 = new Vector2d(fromPt2, toPt2);
        vector2d.Normalize();
        vector2d2.Normalize();
        double d = vector2d.Dot(vector2d2);
        double a = Math.Abs(d);
        const double b = 0.99999;
        if (GeoMath.AreGeoGreaterOrEqual(a, b))
        {
            return GeoMath.AreGeoLessOrEqual(Math.Abs(d), 1.00001);
        }

        return false;
    }

    public static bool IsTwoLineParallel(this Line2dObj line1, Line2dObj line2)
    {
        return IsTwoLineParallel(line1.From, line1.To, line2.From, line2.To);
    }

    /// <summary>
    /// Perpendicular test: the absolute cosine between the unit directions must be at most 1e-7.
    /// Example: (1,0) and (0,2) give dot 0, so the result is true.
    /// </summary>
    public static bool IsTwoLinePlumb(Point2d fromPt1, Point2d toPt1, Point2d fromPt2, Point2d toPt2)
    {
        Vector2d vector2d = new Vector2d(fromPt1, toPt1);
        Vector2d vector2d2 = new Vector2d(fromPt2, toPt2);
        vector2d.Normalize();
        vector2d2.Normalize();
        return GeoMath.AreGeoLessOrEqual(Math.Abs(vector2d.Dot(vector2d2)), 1E-07);
    }

    public static bool IsTwoLinePlumb(this Line2dObj line1, Line2dObj line2)
    {
        return IsTwoLinePlumb(line1.From, line1.To, line2.From, line2.To);
    }

    public static Angle GetAngle(this Line2dObj line)
    {
        return new Angle(line.From, line.To);
    }

    /// <summary>
    /// Cyclic successor in the prism floor's line list. (index + 1) % lineCount wraps the last line
    /// to the first; with 4 lines, index 3 gives 0. A line not in the list has index -1 and so
    /// yields the first line.
    /// </summary>
    public static IFloorLine GetNextFloorLine(this IPrism prism, IFloorLine curFloorLine)
    {
        var lineCount = prism.Floor.FloorLines.Count();
        // Returning null here keeps the later modulo from dividing by zero.
        if (lineCount == 0)
        {
            return null;
        }

        var list = prism.Floor.FloorLines.ToList();
        var index = list.IndexOf(curFloorLine);
        return list[(index + 1) % lineCount];
    }

    /// <summary>
    /// Adding lineCount before the modulo keeps the index non-negative, so the first line's previous is
    /// the last.
    /// </summary>
    public static IFloorLine GetPreviousFloorLine(this IRoom room, IFloorLine curFloorLine)
    {
        var lineCount = room.Floor.FloorLines.Count();
        if (lineCount == 0)
        {
            return null;
        }

        var list = room.Floor.FloorLines.ToList();
        var index = list.IndexOf(curFloorLine);
        // A line not in the list gives index -1, so (-1 + lineCount - 1) % lineCount returns the
        // second-to-last line.
        return list[(index + lineCount - 1) % lineCount];
    }

    /// <summary>
    /// Only checks that the point lies in the segment's axis-aligned bounding box, edges included.
    /// Collinearity is not tested, so for head (0,0) and tail (4,4) the point (4,0) also returns
    /// true.
    /// </summary>
    public static bool IsPointOnSegment(Point2d point, Point2d head, Point2d tail)
    {
        if (point.X >= Math.Min(head.X, tail.X) && point.X <= Math.Max(head.X, tail.X) && point.Y >= Math.Min(head.Y, tail.Y) &&
            point.Y <= Math.Max(head.Y, tail.Y))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Sets one component of offset to the gap between the two lines' start points. When the lines
    /// run in opposite directions, the larger wall thickness is added or subtracted; a missing wall
    /// counts as 0.
    /// </summary>
    public static void CalculateOffset(IFloorLine floorLine, IFloorLine alignFloorLine, ref Vector2d offset)
    {
        // Null input leaves offset exactly as the caller passed it.
        if (floorLine is null || alignFloorLine is null)
        {
            return;
        }

        var maxThickness = Math.Max(floorLine.MissingWall ? 0 : floorLine.WallSection.Thickness,
            alignFloorLine.MissingWall ? 0 : alignFloorLine.WallSection.Thickness);
        var angle1 = floorLine.GeoLine.GetAngle();
        var angle2 = alignFloorLine.GeoLine.GetAngle();
        // Angles are rounded to whole degrees. 360 is tested alongside 0 because a direction such
        // as 359.7 rounds to 360. A horizontal floorLine sets only J (the Y gap) and a vertical
        // one only I; any other angle leaves offset unchanged.
        if ((int)Math.Round(angle1.Degree) == 0 || (int)Math.Round(angle1.Degree) == 360)
        {
            if ((int)Math.Round(angle2.Degree, 0) == 180)
            {
                // Opposite direction adds the thickness. Example: floorLine at 0° from Y=0 and
                // alignFloorLine at 180° from Y=100, with walls 10 and 20, give J = 100 - 0 + 20 =
                // 120.
                offset.J = alignFloorLine.GeoLine.From.Y - floorLine.GeoLine.From.Y + maxThickness;
            }
            else
            {
                offset.J = alignFloorLine.GeoLine.From.Y - floorLine.GeoLine.From.Y;
            }
        }
        else if ((int)Math.Round(angle1.Degree) == 180)
        {
            if ((int)Math.Round(angle2.Degree) == 0 || (int)Math.Round(angle2.Degree) == 360)
            {
                // The sign flips relative to the 0° case: a 180° floorLine against a 0° align line
                // subtracts the thickness.
                offset.J = alignFloorLine.GeoLine.From.Y - floorLine.GeoLine.From.Y - maxThickness;
            }
            else
            {
                offset.J = alignFloorLine.GeoLine.From.Y - floorLine.GeoLine.From.Y;
            }
        }
        else if ((int)Math.Round(angle1.Degree) == 90)
        {
            // 90° against 270° subtracts the thickness from the X gap, while the 270° case below
            // adds it.
            if ((int)Math.Round(angle2.Degree) == 270)
            {
                offset.I = alignFloorLine.GeoLine.From.X - floorLine.GeoLine.From.X - maxThickness;
            }
            else
            {
                offset.I = alignFloorLine.GeoLine.From.X - floorLine.GeoLine.From.X;
            }
        }
        else if ((int)Math.Round(angle1.Degree) == 270)
        {
            if ((int)Math.Round(angle2.Degree) == 90)
            {
                offset.I = alignFloorLine.GeoLine.From.X - floorLine.GeoLine.From.X + maxThickness;
            }
            else
            {
                offset.I = alignFloorLine.GeoLine.From.X - floorLine.GeoLine.From.X;
            }
        }
    }

    /// <summary>
    /// Adds, rather than assigns, a vector of length maxThickness perpendicular to alignFloorLine.
    /// This happens only when the rounded angles differ by exactly 180 degrees, e.g. 0 and 180 or
    /// 90 and 270; otherwise offset is unchanged.
    /// </summary>
    public static void CalculateVector(IFloorLine floorLine, IFloorLine alignFloorLine, ref Vector2d offset)
    {
        if (floorLine is null || alignFloorLine is null)
        {
            return;
        }

        var maxThickness = Math.Max(floorLine.MissingWall ? 0 : floorLine.WallSection.Thickness,
            alignFloorLine.MissingWall ? 0 : alignFloorLine.WallSection.Thickness);
        var angle1 = floorLine.GeoLine.GetAngle();
        var angle2 = alignFloorLine.GeoLine.GetAngle();
        if (Math.Abs((int)Math.Round(angle1.Degree) - (int)Math.Round(angle2.Degree)) == 180)
        {
            // From - To reverses the align line's direction before TurnLeft, and this order
            // decides which side of the line the added vector points to.
            var v = alignFloorLine.GeoLine.From -
                    alignFloorLine.GeoLine.To;
            v.Normalize();
            v.TurnLeft();
            v.SetLength(maxThickness);
            offset += v;
        }
    }

    /// <summary>
    /// Same opposite-direction test on plain lines, which carry no wall data, so the perpendicular
    /// vector's length is set to 0 where the floor-line overload uses the wall thickness.
    /// </summary>
    public static void CalculateVector(Line2dObj floorLine, Line2dObj alignFloorLine, ref Vector2d offset)
    {
        if (floorLine is null || alignFloorLine is null)
        {
            return;
        }

        var angle1 = floorLine.GetAngle();
        var angle2 = alignFloorLine.GetAngle();
        if (!(Math.Abs((int)Math.Round(angle1.Degree) - (int)Math.Round(angle2.Degree)) == 180))
        {
            return;
        }

        var v = alignFloorLine.From - alignFloorLine.To;
        v.Normalize();
        v.TurnLeft();
        v.SetLength(0);
        offset += v;
    }
}
