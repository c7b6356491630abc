/*
 * Point-set helpers: an in-place convex hull, sorting by angle, X or Y, and a bounding rectangle.
 * The hull takes the lowest-Y point as pivot, sorts the rest by angle around it and walks them,
 * popping hull points that fail the turn test. Popped points are put back into source, so after
 * the call dest holds the hull and source holds the points left out of it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Gartatec.GeometryLib
{
    /// <summary>
    /// Helper Functions for 2D Point set
    /// </summary>
    public static class GeoApiPointSet
    {
        #region ExtractConvexHull

        public static void ExtractConvexHull(List<Point2d> dest, List<Point2d> source)
        {
            ExtractConvexHullInner(dest, source);
        }

        static void ExtractConvexHullInner(List<Point2d> dest, List<Point2d> source)
        {
            dest.Clear();

            // Fewer than four points are copied to dest as the hull without any collinearity
            // check, and source is emptied.
            if (source.Count < 4)
            {
                for (int i = 0; i < source.Count; i++)
                {
                    dest.Add(source[i]);
                }
                source.Clear();
                return;
            }


            // 2. Extract Pivot Point(Top Point)
            Point2d ptPivot = source[0];
            int ind = 0;
            // The strict comparison keeps the first of several points that share the lowest Y.
            for (int i = 1; i < source.Count; i++)
            {
                var pt = source[i];
                if (pt.Y < ptPivot.Y)
                {
                    ptPivot = pt;
                    ind = i;
                }
            }
            dest.Add(ptPivot); // Add Pivot point
            source.RemoveAt(ind); // Remove pivot point

            // 3. Sort arounds points by angle.
            SortByAngle(source, ptPivot, false);

            // Add end point
            dest.Add(source[source.Count - 1]);
            // The sort is descending, so the last element has the smallest angle and becomes the
            // second hull point; the loop then walks from the end toward the start, in increasing
            // angle.
            source.RemoveAt(source.Count - 1); // Remove end point

            // Loop
            for (int i = source.Count - 1; i >= 0; i--)
            {
                Point2d ptNew = source[i];
                while (dest.Count >= 2)
                {
                    int ptCntCH = dest.Count;
                    Point2d ptCH_Prev = dest[ptCntCH - 2];
                    Point2d ptCH_Last = dest[ptCntCH - 1];

                    Vector2d vA = ptCH_Last - ptCH_Prev;
                    Vector2d vB = ptNew - ptCH_Last;

                    var a = vA.AngleTo(vB);
                    // The IsZero test treats near-collinear points as not on the right side, so
                    // the middle point is dropped from the hull.
                    if (!GeoMath.IsZero(a.Sin) && a.Sin > 0) // Right side
                        break;
                    // The popped point is appended to source; since i only decreases it is never
                    // revisited, and it remains in source after the call.
                    source.Add(ptCH_Last);
                    dest.RemoveAt(ptCntCH - 1);
                }
                dest.Add(ptNew);
                source.RemoveAt(i);
            }
        }

        #endregion

        #region Sort By Point

        public static void SortByAngle(List<Point2d> pts, Point2d ptFrom, bool ascending)
        {
            var pt2dAngleCmp = new Point2dAngleComparer(ptFrom, ascending);
            pts.Sort(pt2dAngleCmp);
        }

        public class Point2dAngleComparer : IComparer<Point2d>
        {
            public Point2d _ptCenter;
            public bool _ascending;

            public Point2dAngleComparer()
            {
            }

            public Point2dAngleComparer(Point2d ptCenter, bool ascending)
            {
                _ptCenter = ptCenter;
                _ascending = ascending;
            }

            /// <summary>
            /// Both points are measured as angles from _ptCenter; descending order is the negated
            /// comparison. The parameterless constructor leaves _ptCenter and _ascending at their
            /// defaults.
            /// </summary>
            public int Compare(Point2d pt1, Point2d pt2)
            {
                Vector2d v1 = new Vector2d(_ptCenter, pt1);
                Vector2d v2 = new Vector2d(_ptCenter, pt2);
                var a = v1.Angle;
                var a2 = v2.Angle;


                if (_ascending)
                    return a.CompareTo(a2);
                else
                    return -1 * a.CompareTo(a2);
            }
        }

        public static void SortByX(List<Point2d> pts)
        {
            pts.Sort(Point2d.CompareXAsc);
        }

        public static void SortByY(List<Point2d> pts)
        {
            pts.Sort(Point2d.CompareYAsc);
        }



        #endregion

        #region Get BoundingRect

        /// <summary>
        /// Starts from a default Rect2d and expands it by each point; an empty list returns that
        /// default rectangle unchanged.
        /// </summary>
        public static Rect2d GetBoundingRect(IList<Point2d> pts)
        {
            Rect2d rc = new Rect2d();
            for (int i = 0; i < pts.Count; i++)
            {
                var pt = pts[i];
                rc.ExpandToInclude(pt);
            }
            return rc;
        }

        #endregion
    }
}
