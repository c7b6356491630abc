/*
 * An immutable circle value built either from a center and radius or from three points. It answers
 * containment, bounds, radial projection onto the circle and circle–circle crossing. Static
 * helpers recognise a polygon whose edges are all arcs of one circle, and build a full circle as a
 * ring of Arc2d pieces.
 */
using System;
using System.Collections.Generic;

namespace Gartatec.GeometryLib
{
    public struct Circle
    {
        private readonly Point2d _ptCenter;
        private readonly double _radius;

        public Circle(Point2d ptCenter, double radius)
        {
            _ptCenter = ptCenter;
            _radius = radius;
        }

        /// <summary>
        /// The center is where the perpendicular bisectors of pt1–pt2 and pt2–pt3 cross; ptOnMid is
        /// the midpoint of pt3–pt2. When the bisectors do not cross at a single point, as for
        /// collinear input, a radius of -1 marks the circle invalid.
        /// </summary>
        public Circle(Point2d pt1, Point2d pt2, Point2d pt3)
        {
            Vector2d vt1 = pt2 - pt1;
            Vector2d vt2 = pt2 - pt3;

            Point2d ptFromMid = pt1 + vt1 / 2;
            Point2d ptOnMid = pt3 + vt2 / 2;

            vt1.TurnRight();
            vt2.TurnRight();
            CrossPoint2d ptCross = new CrossPoint2d();
            if (GeoApiLine.Line_Crosses(ptFromMid, ptFromMid + vt1, ptOnMid, ptOnMid + vt2, ref ptCross) &&
                !ptCross.IsCollided)
            {
                _ptCenter = ptCross.point;
                // here we have a center
                // compute the radius
                _radius = _ptCenter.Distance(pt1);
            }
            else
            {
                _ptCenter = new Point2d();
                _radius = -1;
            }
        }

        //////////////////////////////////////////////
        /// attr
        //////////////////////////////////////////////
        public bool IsValid
        {
            // Both the -1 failure value and a zero radius count as invalid.
            get { return _radius > 0; }
        }

        public Point2d Center
        {
            get { return _ptCenter; }
        }

        public double Radius
        {
            get { return _radius; }
        }

        public Rect2d BoundingRect
        {
            get
            {
                Rect2d rect = new Rect2d(_ptCenter);
                rect.Inflate(_radius);
                return rect;
            }
        }

        /// <summary>
        /// Boundary points count as inside; comparing squared distances avoids a square root.
        /// </summary>
        public bool Contains(Point2d pt)
        {
            return _ptCenter.DistanceSqr(pt) <= _radius*_radius;
        }

        public int Cross(Circle rhs, ref Point2d ptCross1, ref Point2d ptCross2)
        {
            return GeoApiLine.Circle_Circle_Crosses(Center, Radius, rhs.Center, rhs.Radius, ref ptCross1, ref ptCross2);
        }

        /// <summary>
        /// Moves pt radially onto the circle. Returns false and leaves pt unchanged when SetLength
        /// fails.
        /// </summary>
        public bool GetOnCircle(ref Point2d pt)
        {
            Vector2d vt = pt - _ptCenter;
            if (!vt.SetLength(_radius))
                return false;
            pt = _ptCenter + vt;
            return true;
        }

        ////////////////////////////////////////////////////
        /// helpers
        ////////////////////////////////////////////////////

        public static bool IsCircle(Polygon2dObj poly)
        {
            Point2d c;
            double r;
            return IsCircle(poly, out c, out r);
        }

        /// <summary>
        /// A polygon qualifies only with at least two continuous edges that are all valid arcs.
        /// Each arc must share the first arc's orientation, have a center within the squared length
        /// tolerance of the first center, and have a radius AreGeoEqual to the first. On failure
        /// the outputs keep their defaults.
        /// </summary>
        public static bool IsCircle(Polygon2dObj poly, out Point2d center, out double radius)
        {
            center = new Point2d();
            radius = 0;
            if (poly == null)
                return false;
            IList<Line2dObj> lines = poly.Lines;
            if (lines.Count <= 1)
                return false;
            if (!GeoApiLineSet.DetectIsContinuous(lines))
                return false;
            if (!lines[0].IsValidArc)
                return false;
            Arc2dAbs arc = lines[0] as Arc2dAbs;
            Point2d c1 = arc.Center;
            double r1 = arc.Radius;
            var isClockwise = arc.IsClockwise;
            for (var i = 1; i < lines.Count; i++)
            {
                if (!lines[i].IsValidArc)
                    return false;
                var arc2 = lines[i] as Arc2dAbs;
                if (isClockwise != arc2.IsClockwise)
                    return false;
                if ((c1 - arc2.Center).LengthSquare > GeoMath.GEO_LEN_TOLERANCE_SQR)
                    return false;
                if (!GeoMath.AreGeoEqual(r1, arc2.Radius))
                    return false;
            }
            center = c1;
            radius = r1;
            return true;
        }

        /// <summary>
        /// Places 2·nSplit points evenly, counterclockwise from angle 0. It then builds nSplit
        /// arcs, each running from the point before an even index to the point after it, through
        /// that even-index point. Example: nSplit 2 gives points at 0°, 90°, 180° and 270°, and
        /// arcs 270°→90° through 0° and 90°→270° through 180°. An nSplit of 0 returns an empty
        /// list.
        /// </summary>
        public static IList<Line2dObj> GetCircleLines(Point2d centerPt, double radius, int nSplit)
        {
            int count = nSplit*2; // number of starting points
            // get a few points
            var sps = new Point2d[count];
            for (var i = 0; i < count; i++)
            {
                double div = (1.0f*i)/count; // position percent
                double xs = 2.0f*(Math.PI); // 2*pi=360"
                var angle = div*xs;
                var x = radius*Math.Cos(angle);
                var y = radius*Math.Sin(angle);
                sps[i] = centerPt + new Vector2d(x, y);
            }

            // set those starting points into lines
            var ls = new List<Line2dObj>();
            for (var i = 0; i < count/2; i++)
            {
                var j = 2*i;
                var stIndex = (j + count - 1)%count; // start point at bottom
                var edIndex = (j + count + 1)%count; // end point at top
                ls.Add(new Arc2d(sps[stIndex], sps[edIndex], sps[j]));
            }
            return ls;
        }
    }
}
