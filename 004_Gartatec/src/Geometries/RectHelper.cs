/*
 * Rectangle helpers: intersection of a line with each side, an emptiness test with a 1e-5
 * tolerance, a bounding union, and a Coordinate that fits one rectangle centred inside another
 * with a margin.
 */
using System;
using System.Collections.Generic;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;

namespace Gartatec.Geometries;

public static class RectHelper
{
    /// <summary>
    /// Sides are tested in the order top, right, bottom, left, and results follow that order. A
    /// crossing already in the list, such as a corner shared by two sides, is added once.
    /// </summary>
    public static List<Point2d> IntersectWithLine(this Rect2d rect, Point2d p1, Point2d p2)
    {
        var list = new List<Point2d>();
        IntersectRectSide(rect.TopLeft, rect.TopRight, p1, p2, list);
        IntersectRectSide(rect.TopRight, rect.BottomRight, p1, p2, list);
        IntersectRectSide(rect.BottomRight, rect.BottomLeft, p1, p2, list);
        IntersectRectSide(rect.BottomLeft, rect.TopLeft, p1, p2, list);
        return list;
    }

    private static void IntersectRectSide(Point2d p1, Point2d p2, Point2d p3, Point2d p4, List<Point2d> hs)
    {
        CrossPoint2d crossPoint2d = default;
        // The side is passed with LinePart.InLine and the p1-p2 line with LinePart.All; crossings
        // flagged IsCollided are skipped.
        if (GeoApiLine.Line_Crosses(p1, p2, p3, p4, ref crossPoint2d, LinePart.InLine, LinePart.All) && !crossPoint2d.IsCollided && !hs.Contains(crossPoint2d))
        {
            hs.Add(crossPoint2d);
        }
    }

    public static bool IsEmpty(this Rect2d rect)
    {
        // A rectangle thinner than 1e-5 in either dimension counts as empty, so a zero-height box
        // is empty.
        return rect.Width <= 0.00001 || rect.Height <= 0.00001;
    }

    public static Rect2d Union(this Rect2d rect1, Rect2d rect2)
    {
        // An empty operand is ignored so that its coordinates do not stretch the union.
        if (rect1.IsEmpty())
        {
            return rect2;
        }
        if (rect2.IsEmpty())
        {
            return rect1;
        }
        var left = Math.Min(rect1.Left, rect2.Left);
        // Top takes the maximum and Bottom the minimum, so top is the larger Y. Example:
        // (L0,T10,R5,B0) with (L3,T20,R8,B5) gives (0,20,8,0).
        var top = Math.Max(rect1.Top, rect2.Top);
        var right = Math.Max(rect1.Right, rect2.Right);
        var bottom = Math.Min(rect1.Bottom, rect2.Bottom);
        return new Rect2d(left, top, right, bottom);
    }

    public static Coordinate GetFitCoordinate(this Rect2d rect, Rect2d contentRect, float margin = 8f)
    {
        if (rect.IsEmpty() || contentRect.IsEmpty())
        {
            return null;
        }

        Coordinate coordinate = new Coordinate();
        var rect2 = coordinate.LogicalToDevice(rect);
        // The scale is the smaller of the two ratios of available size (content minus the margin
        // on both sides) to mapped size, so both dimensions fit. Example: content 216x116, margin
        // 8 and mapped 100x100 give ratios 2 and 1, so the scale is 1.
        var num = Math.Min((contentRect.Width - margin * 2) / rect2.Width, (contentRect.Height - margin * 2) / rect2.Height);
        coordinate.Scale = (float)num;
        // The rectangle is mapped again because rect2 was measured at the initial scale; the
        // offset then moves its centre onto contentRect's centre.
        rect2 = coordinate.LogicalToDevice(rect);
        coordinate.Offset = new Point2d(contentRect.Center.X - rect2.Center.X, contentRect.Center.Y - rect2.Center.Y);
        return coordinate;
    }
}
