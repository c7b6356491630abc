/*
 * Defines an immutable 2D point and an immutable pair of points, with vector arithmetic,
 * tolerance-based equality, axis comparers, rotation, reflection and text round-tripping. Because
 * the fields are readonly, each transform is a static method taking the point by ref and replacing
 * it with a new value. Point2dPair runs each of its two endpoints through the matching Point2d
 * method and then rebuilds itself. In text, a point is "x,y", a pair is "x1,y1;x2,y2", and lists
 * of either are joined with '|'.
 */
using System;
using System.Collections.Generic;
using System.Text;
using S = System;
using B2 = Gartatec.GeometryLib.Point2d;
using B3 = Gartatec.GeometryLib.Point2dPair;

namespace Gartatec.GeometryLib
{
    /// <summary>
    /// Value type with two readonly coordinates; a transform is the only way to change a variable's
    /// position, and it does so by assigning a new instance.
    /// </summary>
    public struct Point2d
    {
        private readonly double _x;
        private readonly double _y;
        public Point2d(Double x, Double y)
        {
            _x = x;
            _y = y;
        }

        public static implicit operator Vector2d(B2 pt) { return new Vector2d(pt._x, pt._y); }
        public static Vector2d operator -(B2 pt) { return new Vector2d(-pt._x, -pt._y); }

        /// <summary>
        /// Point minus point gives the vector from pt2 to pt1, e.g. (3,4) - (1,1) = (2,3); point
        /// plus or minus a vector gives a point.
        /// </summary>
        public static Vector2d operator -(B2 pt1, B2 pt2) { return new Vector2d(pt1._x - pt2._x, pt1._y - pt2._y); }
        public static B2 operator +(B2 pt, Vector2d vt) { return new B2(pt._x + vt.I, pt._y + vt.J); }
        public static B2 operator -(B2 pt, Vector2d vt) { return new B2(pt._x - vt.I, pt._y - vt.J); }

        /// <summary>
        /// Each coordinate is compared within GeoMath's tolerance, so two points that differ by
        /// tiny rounding still compare equal.
        /// </summary>
        public static bool operator ==(B2 pt1, B2 pt2) { return GeoMath.AreGeoEqual(pt1._x, pt2._x) && GeoMath.AreGeoEqual(pt1._y, pt2._y); }
        public static bool operator !=(B2 pt1, B2 pt2) { return !(pt1 == pt2); }

        /// <summary>
        /// Comparers usable with List.Sort; they compare exact doubles without tolerance and return
        /// 0 only on an exact tie. The Desc versions invert the sign.
        /// </summary>
        public static Int32 CompareXAsc(B2 pt1, B2 pt2)
        {
            if (pt1.X > pt2.X) return 1;
            if (pt1.X < pt2.X) return -1;
            return 0;
        }
        public static Int32 CompareXDesc(B2 pt1, B2 pt2)
        {
            if (pt1.X > pt2.X) return -1;
            if (pt1.X < pt2.X) return 1;
            return 0;
        }
        public static Int32 CompareYAsc(B2 pt1, B2 pt2)
        {
            if (pt1.Y > pt2.Y) return 1;
            if (pt1.Y < pt2.Y) return -1;
            return 0;
        }
        public static Int32 CompareYDesc(B2 pt1, B2 pt2)
        {
            if (pt1.Y > pt2.Y) return -1;
            if (pt1.Y < pt2.Y) return 1;
            return 0;
        }

        public Double X { get { return _x; } }
        public Double Y { get { return _y; } }

        /// <summary>
        /// Squared distance skips the square root, which is enough for ranking distances: (0,0) to
        /// (3,4) gives 25, while Distance gives 5.
        /// </summary>
        public Double DistanceSqr(B2 pt) { Double x = this.X - pt.X, y = this.Y - pt.Y; return x * x + y * y; }
        public Double Distance(B2 pt) { Double x = this.X - pt.X, y = this.Y - pt.Y; return Math.Sqrt(x * x + y * y); }

        /// <summary>
        /// Standard rotation about the origin: x' = c·x − s·y, y' = s·x + c·y. Rotating (1,0) by
        /// π/2 gives about (0,1), with an x of rounding size.
        /// </summary>
        public static void Rotate(ref Point2d pt, Double radian)
        {
            Double c = Math.Cos(radian), s = Math.Sin(radian);
            pt = new B2(c * pt._x - s * pt._y, s * pt._x + c * pt._y);
        }
        /// <summary>
        /// Same formula, but it takes the cosine and sine from the Angle instead of computing them
        /// here.
        /// </summary>
        public static void Rotate(ref Point2d pt, Angle angle)
        {
            pt = new B2(angle.Cos * pt._x - angle.Sin * pt._y, angle.Sin * pt._x + angle.Cos * pt._y);
        }
        /// <summary>
        /// Translates so the center sits at the origin, rotates, then translates back; the three
        /// steps must stay in this order.
        /// </summary>
        public static void RotateAt(ref Point2d pt, Point2d center, Double radian)
        {
            pt -= (Vector2d)center;
            Rotate(ref pt, radian);
            pt += (Vector2d)center;
        }
        public static void RotateAt(ref Point2d pt, Point2d center, Angle angle)
        {
            pt -= (Vector2d)center;
            Rotate(ref pt, angle);
            pt += (Vector2d)center;
        }

        /// <summary>
        /// Dot product of the point with (Cos, Sin). With Cos 1 and Sin 0, (3,4) projects to 3.
        /// </summary>
        public Double Project(Angle angle) { return _x * angle.Cos + _y * angle.Sin; }
        /// <summary>
        /// Same projection, measured from pt instead of from the origin.
        /// </summary>
        public Double Project(Point2d pt, Angle angle) { return (_x - pt._x) * angle.Cos + (_y - pt._y) * angle.Sin; }
        /// <summary>
        /// Projects pt along the angle from ptFrom to get d, then reflects pt through the point
        /// ptFrom + Vector2d(d, angle). When that point is the foot of pt on the line through
        /// ptFrom, the result is the mirror image across that line.
        /// </summary>
        public static void Reflect(ref Point2d pt, Point2d ptFrom, Angle angle)
        {
            Double d = pt.Project(ptFrom, angle);
            Reflect(ref pt, ptFrom + new Vector2d(d, angle));
        }
        /// <summary>
        /// Point reflection gives 2·center − pt. For example, pt (1,1) with center (2,0) gives
        /// (1,1) + (1,−1)·2 = (3,−1).
        /// </summary>
        public static void Reflect(ref Point2d pt, Point2d ptCenter)
        {
            //  this.Scale(-1, center) is the same result, less operation
            pt += (ptCenter - pt) * 2;
        }

        public override string ToString()
        {
            // Writes "x,y", with each coordinate formatted by GeoMath.ToString so that FromString
            // can read it back.
            StringBuilder sb = new StringBuilder(GeoMath.ToString(_x));
            sb.Append(','); sb.Append(GeoMath.ToString(_y));
            return sb.ToString();
        }
        /// <summary>
        /// Splits at the first comma and trims both parts. It returns null for null or empty input,
        /// for input with no comma, and for input whose parse throws; a throw is also logged as a
        /// warning. Text after the first comma, including any further commas, goes to the y parse.
        /// </summary>
        public static B2? FromString(string str)
        {
            if (string.IsNullOrEmpty(str)) return null;

            try
            {
                Int32 i = str.IndexOf(',');
                if (i == -1) return null;
                Double x = GeoMath.ToDouble(str.Substring(0, i).Trim());
                Double y = GeoMath.ToDouble(str.Substring(i + 1).Trim());
                return new Point2d(x, y);
            }
            catch (Exception ex)
            {
                LogGeo.LogWarn("Point2d.FromString", ex);
            }
            return null;
        }

        /// <summary>
        /// Joins the points with '|' and removes the trailing separator, so an empty sequence
        /// yields "".
        /// </summary>
        public static string ToString(IEnumerable<B2> pts)
        {
            StringBuilder sb = new StringBuilder();
            foreach (B2 pt in pts)
            {
                sb.Append(pt.ToString());
                sb.Append('|');
            }
            if (sb.Length > 0) sb.Remove(sb.Length - 1, 1);
            return sb.ToString();
        }
        public static void FromString(string str, ICollection<B2> pts)
        {
            // The target is cleared first, so even null or empty input leaves it empty. Entries
            // that fail to parse are skipped rather than reported, and empty entries from "||" are
            // dropped by RemoveEmptyEntries.
            pts.Clear();
            if (string.IsNullOrEmpty(str)) return;
            //  'false' and 'StringSplitOptions.None' will create 2 items for "";
            //  'null' or 'StringSplitOptions.RemoveEmptyEntries' will get empty array for "";
            foreach (String s in str.Split(new Char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
            {
                B2? pt = FromString(s);
                if (pt.HasValue) pts.Add(pt.Value);
            }
        }
    }

    //  Can not define direction in it, as it would bring mistake in geometry calculation
    public struct Point2dPair
    {
        /// <summary>
        /// The two endpoints, kept as given; no ordering or direction is imposed on them.
        /// </summary>
        private readonly B2 _pt1;
        private readonly B2 _pt2;
        public Point2dPair(B2 p1, B2 p2) { _pt1 = p1; _pt2 = p2; }
        /// <summary>
        /// Builds the pair from a start point and an offset, so Vector on the result gives back vt.
        /// </summary>
        public Point2dPair(B2 p1, Vector2d vt) { _pt1 = p1; _pt2 = p1 + vt; }

        public B2 Pt1 { get { return _pt1; } }
        public B2 Pt2 { get { return _pt2; } }
        public Vector2d Vector { get { return _pt2 - _pt1; } }

        /// <summary>
        /// The readonly fields cannot be passed by ref, so each endpoint is copied to a local,
        /// transformed through Point2d, and the pair is rebuilt. The other transform overloads
        /// below follow the same pattern.
        /// </summary>
        public static void Rotate(ref B3 pp, Double radian)
        {
            B2 pt = pp._pt1;
            B2.Rotate(ref pt, radian);
            B2 pt2 = pp._pt2;
            B2.Rotate(ref pt2, radian);
            pp = new Point2dPair(pt, pt2);
        }
        public static void Rotate(ref B3 pp, Angle angle)
        {
            B2 pt = pp._pt1;
            B2.Rotate(ref pt, angle);
            B2 pt2 = pp._pt2;
            B2.Rotate(ref pt2, angle);
            pp = new Point2dPair(pt, pt2);
        }
        public static void RotateAt(ref B3 pp, Point2d center, Double radian)
        {
            B2 pt = pp._pt1;
            B2.RotateAt(ref pt, center, radian);
            B2 pt2 = pp._pt2;
            B2.RotateAt(ref pt2, center, radian);
            pp = new Point2dPair(pt, pt2);
        }
        public static void RotateAt(ref B3 pp, Point2d center, Angle angle)
        {
            B2 pt = pp._pt1;
            B2.RotateAt(ref pt, center, angle);
            B2 pt2 = pp._pt2;
            B2.RotateAt(ref pt2, center, angle);
            pp = new Point2dPair(pt, pt2);
        }
        public static void Reflect(ref B3 pp, Point2d ptFrom, Angle angle)
        {
            B2 pt = pp._pt1;
            B2.Reflect(ref pt, ptFrom, angle);
            B2 pt2 = pp._pt2;
            B2.Reflect(ref pt2, ptFrom, angle);
            pp = new Point2dPair(pt, pt2);
        }
        public static void Reflect(ref B3 pp, Point2d ptCenter)
        {
            B2 pt = pp._pt1;
            B2.Reflect(ref pt, ptCenter);
            B2 pt2 = pp._pt2;
            B2.Reflect(ref pt2, ptCenter);
            pp = new Point2dPair(pt, pt2);
        }

        public override string ToString()
        {
            // Joins the endpoints with ';', giving "x1,y1;x2,y2".
            return _pt1.ToString() + ";" + _pt2;
        }
        /// <summary>
        /// Splits at the first ';' and parses each side with Point2d.FromString; if either side
        /// fails, the whole pair is null.
        /// </summary>
        public static B3? FromString(string str)
        {
            if (string.IsNullOrEmpty(str)) return null;

            try
            {
                Int32 i = str.IndexOf(';');
                if (i == -1) return null;
                B2? pt1 = B2.FromString(str.Substring(0, i));
                if (!pt1.HasValue) return null;
                B2? pt2 = B2.FromString(str.Substring(i + 1));
                if (!pt2.HasValue) return null;
                return new Point2dPair(pt1.Value, pt2.Value);
            }
            catch (Exception ex)
            {
                LogGeo.LogWarn("Point2dPair.FromString", ex);
            }
            return null;
        }

        /// <summary>
        /// Unlike the point list, this keeps the trailing '|', so two pairs come out as "a;b|c;d|".
        /// </summary>
        public static string ToString(IEnumerable<B3> pps)
        {
            StringBuilder sb = new StringBuilder();
            foreach (B3 pp in pps)
            {
                sb.Append(pp.ToString());
                sb.Append('|');
            }
            return sb.ToString();
        }
        public static void FromString(string str, ICollection<B3> pps)
        {
            pps.Clear();
            if (string.IsNullOrEmpty(str)) return;
            //  'false' and 'StringSplitOptions.None' will create 2 items for "";
            //  'null' or 'StringSplitOptions.RemoveEmptyEntries' will get empty array for "";
            foreach (String s in str.Split(new Char[] { '|' }, StringSplitOptions.None))
            {
                B3? pp = FromString(s);
                if (pp.HasValue) pps.Add(pp.Value);
            }
        }
    }
}
