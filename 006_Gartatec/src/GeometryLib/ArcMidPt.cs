/*
 * Keeps arc midpoints for a polyline or polygon that is stored as a point list plus a separate
 * list of ArcMidPt entries. An entry with Index i turns line i (point i to point i+1, or back to
 * point 0 for a closed shape's last line) into an arc through MidPt. Lookup, set and remove use
 * BinarySearch on Index, so each list passed in must stay sorted ascending by Index without
 * duplicates. Points2Lines and Lines2Points convert to and from Line2dObj lists, while SplitLine,
 * DeleteLine and ReverseClosed edit points and arc indices together so they stay in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Gartatec.GeometryLib
{
    /// <summary>
    /// Used to store arc midpoints for a polyline (or polygon).
    /// Polyline is composed of (n) point, from (0). n-Line. (0)=>(1) Line #0, (n-1)=>(0) (n-1)th Line
    /// </summary>
    public struct ArcMidPt
    {
        int _index;
        Point2d _midPt;

        public ArcMidPt(int ind, Point2d pt)
        {
            _index = ind;
            _midPt = pt;
        }

        public int Index
        {
            get { return _index; }
        }

        public Point2d MidPt
        {
            get { return _midPt; }
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(_index);
            sb.Append(':');
            sb.Append(_midPt.ToString());
            return sb.ToString();
        }

        /// <summary>
        /// Joins entries as "index:point" separated by '|', with no trailing separator; an empty
        /// sequence gives an empty string.
        /// </summary>
        public static string ToString(IEnumerable<ArcMidPt> midPts)
        {
            StringBuilder sb = new StringBuilder();
            foreach (var item in midPts)
            {
                sb.Append(item.ToString());
                sb.Append('|'); // Separator
            }

            if (sb.Length > 0)
                sb.Remove(sb.Length - 1, 1); // Remove trailing separator

            return sb.ToString();
        }

        /// <summary>
        /// Splits at the first ':' only and hands the rest to Point2d.FromString; returns null if
        /// there is no ':', the index is not an integer, or the point does not parse.
        /// </summary>
        public static ArcMidPt? FromString(string str)
        {
            if (string.IsNullOrEmpty(str))
                return null;

            int ind_end = str.IndexOf(':');
            if (ind_end < 0)
                return null;

            int index;
            if (!int.TryParse(str.Substring(0, ind_end).Trim(), out index))
                return null;

            Point2d? ptMid = Point2d.FromString(str.Substring(ind_end + 1).Trim());
            if (!ptMid.HasValue)
                return null;

            return new ArcMidPt(index, ptMid.Value);
        }

        /// <summary>
        /// Clears midPts first; empty '|' pieces are dropped and pieces that fail to parse are
        /// skipped, so the result can hold fewer entries than the string has pieces.
        /// </summary>
        public static void FromString(string str, ICollection<ArcMidPt> midPts)
        {
            midPts.Clear();
            if (string.IsNullOrEmpty(str))
                return;

            var strs = str.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

            foreach (var item in strs)
            {
                var midPt = ArcMidPt.FromString(item);
                if (midPt.HasValue)
                    midPts.Add(midPt.Value);
            }
        }

        /// <summary>
        /// Replaces the entry with the same Index, or inserts at the position BinarySearch reports
        /// so the list stays sorted; a null list is ignored.
        /// </summary>
        public static void SetArcPoint(IList<ArcMidPt> list, int index, Point2d pt)
        {
            if (list == null)
                return;

            var ind = BinarySearch(list, index);
            if (ind < 0)
                list.Insert(~ind, new ArcMidPt(index, pt));
            else
                list[ind] = new ArcMidPt(index, pt);
        }

        public static Point2d? GetArcPoint(IList<ArcMidPt> list, int index)
        {
            if (list == null)
                return null;

            var ind = BinarySearch(list, index);
            if (ind < 0)
                return null;

            return list[ind].MidPt;
        }

        /// <summary>
        /// Returns the list position when found, otherwise the bitwise complement of the insertion
        /// point, which is negative. Example: for Index values [1,4,7] and index 5, low ends at 2
        /// and the result is ~2 = -3.
        /// </summary>
        public static int BinarySearch(IList<ArcMidPt> list, int index)
        {
            int low = 0;
            int high = list.Count - 1;

            while (low <= high)
            {
                int mid = low + (high - low) / 2;
                int cmp = index - list[mid].Index;

                if (cmp < 0)
                    high = mid - 1;
                else if (cmp > 0)
                    low = mid + 1;
                else
                    return mid; // key found
            }
            return ~low;  // key not found
        }

        /// <summary>
        /// Remove the Midpoint related with polyline.
        /// </summary>
        /// <param name="index">This is index of line of polyline (ArcMidPt.Index), not position in list</param>
        public static bool RemovePoint(IList<ArcMidPt> list, int index)
        {
            var ind = BinarySearch(list, index);
            if (ind < 0)
                return false; // Not exist

            list.RemoveAt(ind);
            return true;
        }

        /// <summary>
        /// Returns line ind as an Arc2d when arcMidPts has an entry for ind, else a Line2d; the end
        /// point wraps to point 0 so a closed shape's last line works.
        /// </summary>
        public static Line2dObj GetLine(IList<Point2d> pts, IList<ArcMidPt> arcMidPts, bool isClosed, int ind)
        {
            if (pts == null)
                return null;

            if (ind < 0 || ind >= (pts.Count - (isClosed ? 0 : 1)))
                return null;

            var pt1 = pts[ind];
            var pt2 = pts[(ind + 1) % pts.Count];

            var ptMid = ArcMidPt.GetArcPoint(arcMidPts, ind);
            if (!ptMid.HasValue)
                return new Line2d(pt1, pt2);
            else
                return new Arc2d(pt1, pt2, ptMid.Value);
        }

        /// <summary>
        /// Each line adds its From point and, if it is a valid arc, an entry indexed by its
        /// position, so entries come out in ascending order. A closed input that does not close
        /// only logs a warning.
        /// </summary>
        public static void Lines2Points(IList<Line2dObj> lines, bool isClosed, IList<Point2d> pts, IList<ArcMidPt> arcMidPts)
        {
            pts.Clear();
            arcMidPts.Clear();

            if (isClosed && lines.Count != 0)
            {
                if (!GeoApiLineSet.DetectIsClosed(lines, true))
                    LogGeo.LogWarn("Closed Lines2Points abnormal");
            }

            for (int i = 0; i < lines.Count; i++)
            {
                var line = lines[i];
                pts.Add(line.From);
                if (line.IsValidArc)
                    arcMidPts.Add(new ArcMidPt(i, line.MidPoint));
            }

            // An open polyline has one more point than lines, so the last To is appended; for
            // closed input that point repeats the first From and is left out.
            if (!isClosed && lines.Count > 0)
                pts.Add(lines[lines.Count - 1].To);
        }

        /// <summary>
        /// Consumes arcMidPts as a cursor in list order, so entries must be sorted by Index. A null
        /// arcMidPts gives only straight lines, and a null factory falls back to
        /// DefaultLineFactory.Instance.
        /// </summary>
        public static void Points2Lines(IList<Point2d> pts, IList<ArcMidPt> arcMidPts, bool isClosed, IList<Line2dObj> lines, ILineFactory factory = null)
        {
            lines.Clear();
            if (factory == null)
                factory = DefaultLineFactory.Instance;

            int arcMidPtsInd = 0;
            ArcMidPt? arcMidPt; // Next arcMidPt
            arcMidPt = null;
            if (arcMidPts != null)
            {
                if (arcMidPtsInd < arcMidPts.Count)
                    arcMidPt = arcMidPts[arcMidPtsInd];
                else
                    arcMidPt = null;
            }

            int loopCnt = isClosed ? pts.Count : pts.Count - 1;

            for (int rightInd = 0; rightInd < loopCnt; rightInd++)
            {
                var leftPt = pts[rightInd];
                var rightPt = pts[(rightInd + 1) % pts.Count];

                if (arcMidPt.HasValue && arcMidPt.Value.Index == rightInd)
                {
                    var arc = factory.CreateArc(leftPt, rightPt, arcMidPt.Value.MidPt);
                    lines.Add(arc);
                    arcMidPtsInd++;
                    if (arcMidPtsInd < arcMidPts.Count)
                        arcMidPt = arcMidPts[arcMidPtsInd];
                    else
                        arcMidPt = null;
                }
                else
                {
                    var line = factory.CreateLine(leftPt, rightPt);
                    lines.Add(line);
                }
            }
        }

        /// <summary>
        /// Split Line in Polyline or Polygon at ind(left point index of Line).
        /// The Arced Line will be liked with 2 arced Lines.
        /// </summary>
        /// <param name="pts">Point2dList</param>
        /// <param name="arcMidPts">ArcMidPtList</param>
        /// <param name="isClosed">Is closed or not</param>
        /// <param name="ind">Split index (left index of Line)</param>
        /// <param name="ptSplit">Split Point(need not exist in Polyline)</param>
        public static bool SplitLine(IList<Point2d> pts, IList<ArcMidPt> arcMidPts, bool isClosed, int ind, Point2d ptSplit)
        {
            var line = GetLine(pts, arcMidPts, isClosed, ind);
            if (line == null)
                return false;

            // Moves ptSplit by ref onto the nearest point of the line's infinite extension, then
            // rejects it if that point is off the segment.
            GeoApiLine.Line2dObj_Infinite_Point_DistanceSqr(line, ref ptSplit); // Find clossest point on the line

            if (GeoApiLine.CheckOnLinePart(line, ptSplit, LinePart.Segment) == LinePart.None)
                return false; // Point is too far.

            if (!InsertPoint(pts, arcMidPts, ind + 1, ptSplit))
                return false;

            if (line.IsValidArc)
            {
                // Arc : need to update midpts
                var from_midPt = line.From;
                var split_midPt = ptSplit;
                var to_midPt = line.To;

                var line1 = GeoApiLine.GetSubLine(line, from_midPt, split_midPt); // Arc1
                var line2 = GeoApiLine.GetSubLine(line, split_midPt, to_midPt); // Arc2

                // Overwrites the entry at ind with the first half's midpoint and inserts one at
                // ind+1 for the second half, so both halves are arcs.
                ArcMidPt.SetArcPoint(arcMidPts, ind, line1.MidPoint);
                ArcMidPt.SetArcPoint(arcMidPts, ind + 1, line2.MidPoint);
            }

            return true;
        }


        /// <summary>
        /// index may equal pts.Count to append. Each arc entry with Index at least index moves up
        /// by one because its line now starts one point later.
        /// </summary>
        static bool InsertPoint(IList<Point2d> pts, IList<ArcMidPt> arcMidPts, int index, Point2d pt)
        {
            if (index < 0 || index > pts.Count)
                return false;

            pts.Insert(index, pt);

            // Update Indices of arcMidPts
            int ind_arc = ArcMidPt.BinarySearch(arcMidPts, index);
            if (ind_arc < 0)
                ind_arc = ~ind_arc;

            for (; ind_arc < arcMidPts.Count; ind_arc++)
            {
                var item = arcMidPts[ind_arc];
                arcMidPts[ind_arc] = new ArcMidPt(item.Index + 1, item.MidPt);
            }
            return true;
        }

        public static bool DeleteLine(IList<Point2d> pts, IList<ArcMidPt> arcMidPts, int ind)
        {
            // At least three points are required so that two remain after removal.
            if (pts == null || pts.Count <= 2)
                return false;

            if (ind < 0 || ind >= pts.Count)
                return false;

            pts.RemoveAt(ind);

            if (arcMidPts != null)
            {
                // Arcs
                int ind_mid = ArcMidPt.BinarySearch(arcMidPts, ind);
                // Drops the arc entry for line ind, if any, and lowers every later Index by one;
                // after RemoveAt, ind_mid already points at the next entry.
                if (ind_mid >= 0)
                    arcMidPts.RemoveAt(ind_mid);
                else
                    ind_mid = ~ind_mid;

                for (; ind_mid < arcMidPts.Count; ind_mid++)
                {
                    var item = arcMidPts[ind_mid];
                    arcMidPts[ind_mid] = new ArcMidPt(item.Index - 1, item.MidPt);
                }
            }
            return true;
        }

        public static void ReverseClosed(IList<Point2d> pts, IList<ArcMidPt> arcMidPts)
        {
            if (pts == null)
                return;

            Reverse(pts);
            if (arcMidPts != null)
            {
                int cnt = pts.Count;
                List<ArcMidPt> l = new List<ArcMidPt>(cnt);
                for (int i = 0; i < arcMidPts.Count; i++)
                {
                    var item = arcMidPts[i];
                    var midPt = item.MidPt;

                    l.Add(new ArcMidPt((cnt - 1 - (item.Index) - 1 + cnt) % cnt, midPt));
                }

                // The remapping reverses the entry order, so the list is re-sorted to keep
                // BinarySearch valid, then copied back into the caller's list.
                l.Sort((l1, r1) => { return l1.Index - r1.Index; });
                arcMidPts.Clear();
                foreach (var item in l)
                    arcMidPts.Add(item);
            }
        }

        static void Reverse<T>(IList<T> pts)
        {
            if (pts == null)
                return;
            int lower = 0;
            int upper = pts.Count - 1;
            while (lower < upper)
            {
                T tmp = pts[lower];
                pts[lower] = pts[upper];
                pts[upper] = tmp;

                lower++;
                upper--;
            }
        }
    }
}
