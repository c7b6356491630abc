/*
 * Models a circular arc given by a start point, an end point and a third point on the arc, and
 * derives its center and radius lazily. Subclasses supply storage through the abstract Inner
 * members. SetDirty marks the cache stale by storing a NaN radius. Validate, reached through
 * IsValid, rebuilds center and radius and moves OnArc to the middle of the arc, or records an
 * invalid arc with radius 0. Geometry queries call IsValid first and fall back to straight-chord
 * behaviour for a degenerate arc. Transforms that keep the circle's shape move the cached center
 * directly, while a general matrix transform dirties it.
 */
using System;
using System.Collections.Generic;

namespace Gartatec.GeometryLib
{
    public abstract class Arc2dAbs : Line2dObj
    {
        #region abstract data
        /// <summary>
        /// Inner setters write storage without calling SetDirty; the caller decides whether the
        /// cached center and radius stay valid.
        /// </summary>
        protected abstract void SetFromInner(Point2d ptFrom);

        protected abstract void SetToInner(Point2d ptTo);

        public abstract Point2d OnArc { get; set; }
        protected abstract void SetOnArcInner(Point2d ptOnArc);

        public abstract Point2d Center { get; }
        protected abstract Point2d CenterInner { get; }
        protected abstract void SetCenterInner(Point2d pt);

        /// <summary>
        /// Radius and Center are the validated public views. RadiusInner and CenterInner expose the
        /// raw cache, where a NaN radius means not yet computed and 0 means computed and invalid.
        /// </summary>
        public abstract double Radius { get; }
        protected abstract double RadiusInner { get; }
        protected abstract void SetRadiusInner(double radius);
        #endregion

        #region attr
        /// <summary>
        /// Radius is 0 for an invalid arc, so this is 0 as well.
        /// </summary>
        public double RadiusSqr
        {
            get
            {
                double r = Radius;
                return r * r;
            }
        }
        public override LineType LineType
        {
            get { return Gartatec.GeometryLib.LineType.Arc; }
        }
        public override bool IsValidArc
        {
            get { return IsValid; }
        }
        #endregion

        #region set data
        /// <summary>
        /// Overwrites all three points and dirties the cache, so center and radius come from the
        /// new points on next use.
        /// </summary>
        public void Set(Point2d ptFrom, Point2d ptTo, Point2d ptOn)
        {
            SetFromInner(ptFrom);
            SetToInner(ptTo);
            SetOnArcInner(ptOn);
            SetDirty();
        }

        /// <summary>
        /// Validates the source first so its cache is current, then copies the raw center and
        /// radius without dirtying, so nothing is recomputed here.
        /// </summary>
        public void Set(Arc2dAbs rhs)
        {
            rhs.Validate();
            SetFromInner(rhs.From);
            SetToInner(rhs.To);
            SetOnArcInner(rhs.OnArc);
            SetRadiusInner(rhs.RadiusInner);
            SetCenterInner(rhs.CenterInner);
        }

        /// <summary>
        /// Does nothing unless the radius is NaN. The center is where the perpendicular bisectors
        /// of the chords From–OnArc and OnArc–To cross. Each bisector runs through a chord midpoint
        /// along the chord vector turned right. Bisectors that do not cross at one point, as for
        /// collinear points, or a radius outside GEO_MIN_ARC_RADIUS..GEO_MAX_ARC_RADIUS, lead to
        /// the invalid state at the end.
        /// </summary>
        protected void Validate()
        {
            if (!Double.IsNaN(RadiusInner))
                return;

            // according to the geometry theory:
            // the perpendicular bisector of the chord of an arc will always cross the center of the arc
            Vector2d vtFromOn = OnArc - From;
            Vector2d vtOnTo = OnArc - To;

            Point2d ptFromMid = From + vtFromOn / 2;
            // This is the midpoint of To–OnArc, because vtOnTo points from To toward OnArc.
            Point2d ptOnMid = To + vtOnTo / 2;

            vtFromOn.TurnRight();
            vtOnTo.TurnRight();
            CrossPoint2d ptCross = new CrossPoint2d();
            if (GeoApiLine.Line_Crosses(ptFromMid, ptFromMid + vtFromOn, ptOnMid, ptOnMid + vtOnTo, ref ptCross) &&
                !ptCross.IsCollided)
            {
                SetCenterInner(ptCross.point);
                // here we have a center
                // compute the radius
                double r = ptCross.point.Distance(From);
                if (GeoMath.GEO_MIN_ARC_RADIUS <= r && r <= GeoMath.GEO_MAX_ARC_RADIUS)
                {
                    SetRadiusInner(r);
                    // Replaces OnArc with the point where the chord's perpendicular through the
                    // center meets the arc on OnArc's side; a positive cross product picks
                    // TurnLeft. After validation OnArc is therefore the arc's midpoint, which
                    // MidPoint and IsMajorArc depend on.
                    Vector2d vt = To - From;
                    if (vt.Cross(OnArc - From) > 0)
                        vt.TurnLeft();
                    else
                        vt.TurnRight();
                    vt.SetLength(r);
                    SetOnArcInner(ptCross.point + vt);
                    return;
                }
            }
            // Invalid state: NaN center, radius 0, and OnArc collapsed to the chord midpoint.
            // Because 0 is not NaN, Validate does not retry until SetDirty runs again.
            SetCenterInner(new Point2d(Double.NaN, Double.NaN));
            SetRadiusInner(0);
            SetOnArcInner(From + (To - From)/2);
        }

        /// <summary>
        /// Calls Validate every time, which returns at once when the radius is not NaN.
        /// </summary>
        public bool IsValid
        {
            get
            {
                Validate();
                return IsInnerValid;
            }
        }

        /// <summary>
        /// NaN is the stale marker tested by Validate. It also makes IsInnerValid false, because
        /// NaN &gt; 0 is false.
        /// </summary>
        protected virtual void SetDirty()
        {
            SetRadiusInner(Double.NaN);
        }

        private bool IsInnerValid
        {
            get { return RadiusInner > 0; }
        }
        #endregion

        #region arc details

        /// <summary>
        /// True when OnArc lies to the left of the directed chord From→To, that is, when the cross
        /// product is positive.
        /// </summary>
        public bool IsArcOnLeft
        {
            get { return (To - From).Cross(OnArc - From) > 0; }
        }

        /// <summary>
        /// Presumeing Arc is a line, is pt on the left
        ///  or right of the line, or on the line
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        public int OnArcSide(Point2d pt)
        {
            // Returns 0 only for an exact endpoint match. Returns 1 when pt lies strictly on
            // OnArc's side of the chord line, and -1 otherwise, including points on the chord line
            // itself, where the product is 0.
            if (pt == From || pt == To) return 0;
            Vector2d vt = To - From;
            double lhs = vt.Cross(OnArc - From);
            double rhs = vt.Cross(pt - From);
            return lhs * rhs > 0 ? 1 : -1;
        }

        /// <summary>
        /// An arc bulging to the left of its directed chord runs clockwise from From to To, so this
        /// reuses IsArcOnLeft.
        /// </summary>
        public bool IsClockwise
        {
            get { return IsArcOnLeft; }
        }

        public bool IsMajorArc
        {
            get
            {
                Validate();
                if (!IsValid)
                    return false;
                // The distance from the chord midpoint to the validated OnArc is the sagitta,
                // which equals the radius exactly at a half circle. Example with radius 5 and
                // chord 8: the center lies 3 from the chord, the minor sagitta 2 is below 5 and
                // the major sagitta 8 is at least 5. A half circle counts as major.
                return (From + (To - From)/2).DistanceSqr(OnArc) >= RadiusSqr;
            }
        }

        public double CentralRadian
        {
            get
            {
                Validate();
                if (!IsValid)
                    return 0.0;
                // Half the chord over the radius is the sine of half the central angle; the clamp
                // absorbs rounding past 1. Example: radius 5 and chord 8 give 0.8, and 2·asin(0.8)
                // ≈ 1.855 rad. The major arc gets 2π minus that, ≈ 4.429.
                double sinHalf = To.Distance(From)/2.0/Radius;
                if (sinHalf > 1.0) sinHalf = 1.0;
                else if (sinHalf < -1.0) sinHalf = -1.0;
                double arcRadian = 2.0 * Math.Asin(sinHalf);
                if (IsMajorArc)
                    arcRadian = Math.PI*2.0 - arcRadian;
                return arcRadian;
            }
        }

        public double SegmentSignedArea
        {
            get
            {
                Validate();
                if (!IsValid)
                    return 0.0;
                double rad = CentralRadian;
                double r = Radius;
                // This is the circular segment between arc and chord, r²(θ − sin θ)/2. A half
                // circle of radius 5 gives 25π/2 ≈ 39.27, negated for clockwise arcs.
                double signedArea = r*r*(rad - Math.Sin(rad))/2.0;
                if (IsClockwise)
                    return -signedArea;
                return +signedArea;
            }
        }
        #endregion

        #region attr
        public override double Length
        {
            get
            {
                if (IsValid)
                {
                    // An invalid arc measures as its straight chord.
                    return CentralRadian * Radius;
                }

                return From.Distance(To);
            }
        }

        public override Point2d MidPoint
        {
            get
            {
                // Once validated, OnArc is the arc's midpoint.
                if (IsValid)
                    return OnArc;
                return new Point2d((From.X + To.X)/2, (From.Y + To.Y)/2);
            }
        }

        #endregion

        #region calculation
        /// <summary>
        /// Only the endpoints swap and OnArc stays, so the arc now bulges to the other side of its
        /// direction and IsClockwise inverts. Dirtying makes Validate recompute from the swapped
        /// points.
        /// </summary>
        public override void ReverseDirection()
        {
            Point2d pt = From;
            SetFromInner(To);
            SetToInner(pt);
            SetDirty();
        }

        /// <summary>
        /// Splits the arc at pts and appends the pieces to lines, rewriting pts in place. A
        /// degenerate arc splits as a straight segment, and an empty pts yields one copy of the
        /// whole arc.
        /// </summary>
        public override void GetSubLines(List<Point2d> pts, List<Line2dObj> lines, bool sortPt,
            bool alignPt)
        {
            if (!IsValid)
            {
                GeoApiLine.GetLineSubLines(From, To, pts, lines, sortPt, alignPt);
                return;
            }
            if (pts.Count == 0)
            {
                lines.Add(GeoApiLine.CloneAsLine2dArc2d(this));
                return;
            }

            if (sortPt)
            {
                GeoApiLine.SortPointsOnLineOrder(pts, this);
            }

            // Pulls each point radially onto the circle, so that the pieces share the arc's center
            // and radius.
            if (alignPt)
            {
                for (int i = 0; i < pts.Count; i++)
                {
                    Point2d pt = pts[i];
                    Vector2d vt = pt - Center;
                    vt.SetLength(Radius);
                    pt = Center + vt;
                    pts[i] = pt;
                }
            }
            // Split points equal to the endpoints would make empty pieces, so they are dropped; To
            // is then appended as the last piece end.
            while (pts.Count > 0 && pts[pts.Count - 1] == To)
                pts.RemoveAt(pts.Count - 1);
            while (pts.Count > 0 && pts[0] == From)
                pts.RemoveAt(0);
            
            Point2d ptFrom = From;
            pts.Add(To);

            for (int i = 0; i < pts.Count; i++)
            {
                Point2d ptTo = pts[i];

                // Each piece's third point is the center plus the piece chord's perpendicular
                // scaled to the radius. It is turned toward the arc side (left for clockwise
                // arcs), which gives the middle of that sub-arc.
                Vector2d vt = ptTo - ptFrom;
                if (IsClockwise)
                    vt.TurnLeft();
                else
                    vt.TurnRight();

                // When SetLength reports failure, the point is skipped and ptFrom is kept, so the
                // next piece starts from the same point.
                if (!vt.SetLength(Radius))
                    continue;

                Point2d ptMid = Center + vt;

                lines.Add(new Arc2d(ptFrom, ptTo, ptMid));

                ptFrom = ptTo;
            }
        }

        /// <summary>
        /// Dispatches on the other line's type to a GeoApiLine helper that returns a crossing
        /// count. When pts is given, up to two crossings are appended to it. Returns true if there
        /// is any crossing.
        /// </summary>
        public override bool Crosses(Line2dObj rhs, List<CrossPoint2d> pts = null,
            LinePart lhsLP = LinePart.InLine, LinePart rhsLP = LinePart.InLine)
        {
            if (rhs.LineType == LineType.Line)
            {
                CrossPoint2d pt1 = new CrossPoint2d();
                CrossPoint2d pt2 = new CrossPoint2d();
                int cnt = GeoApiLine.Arc_Line_Crosses(this, rhs as Line2dAbs, ref pt1, ref pt2, lhsLP, rhsLP);
                if (pts != null)
                {
                    if (cnt > 0)
                        pts.Add(pt1);
                    if (cnt > 1)
                        pts.Add(pt2);
                }
                return cnt > 0;
            }
            else
            {
                CrossPoint2d pt1 = new CrossPoint2d();
                CrossPoint2d pt2 = new CrossPoint2d();
                int cnt = GeoApiLine.Arc_Crosses(this, rhs as Arc2dAbs, ref pt1, ref pt2, lhsLP, rhsLP);
                if (pts != null)
                {
                    if (cnt > 0)
                        pts.Add(pt1);
                    if (cnt > 1)
                        pts.Add(pt2);
                }
                return cnt > 0;
            }
        }

        /// <summary>
        /// Passes a copy, so the nearest point found by the ref overload is discarded.
        /// </summary>
        public override double DistanceSqr(Point2d pt)
        {
            return DistanceSqr(ref pt);
        }

        /// <summary>
        /// Returns the squared distance and replaces pt with the nearest point found. An invalid
        /// arc measures to its chord segment.
        /// </summary>
        public override double DistanceSqr(ref Point2d pt)
        {
            if (!IsValid)
            {
                return GeoApiLine.Line_Finite_Point_DistanceSqr(From, To, ref pt);
            }

            Vector2d vt = pt - Center;
            // If the radial direction cannot be scaled, for example with pt on the center where
            // every arc point is r away, From is reported at distance r.
            if (!vt.SetLength(Radius))
            {
                pt = From;
                return Radius*Radius;
            }

            // check if pt or its revsering extension point are within the segment
            Vector2d direct = To - From;
            // A point whose circle projection lies strictly on the opposite side of the chord from
            // the arc snaps to the nearer endpoint. A projection on the chord line itself is kept.
            if (direct.Cross(Center + vt - From)*direct.Cross(OnArc - From) < 0)
            {
                double ds = pt.DistanceSqr(From);
                double de = pt.DistanceSqr(To);
                if (ds < de)
                {
                    pt = From;
                    return ds;
                }
                else
                {
                    pt = To;
                    return de;
                }
            }

            Point2d ret = pt;
            pt = Center + vt;
            return ret.DistanceSqr(pt);
        }
        #endregion

        #region useful util
        /// <summary>
        /// Starts from a zero-size rectangle at From and grows it.
        /// </summary>
        public override Rect2d BoundingRect
        {
            get
            {
                Rect2d rect = new Rect2d(From);
                ExpandRectToInclude(ref rect);
                return rect;
            }
        }

        /// <summary>
        /// Besides its endpoints, an arc can reach the circle's leftmost, rightmost, bottom or top
        /// point. Each of these counts only if it lies on the arc's side of the chord: left of
        /// From→To for clockwise arcs. The operands of the cross product are reversed, hence the
        /// &lt; 0 test.
        /// </summary>
        public override void ExpandRectToInclude(ref Rect2d rect)
        {
            rect.ExpandToInclude(From);
            rect.ExpandToInclude(To);
            if (!IsValid)
                return;
            double r = Radius;
            Vector2d vt = To-From;
            bool isClockwise = IsClockwise;

            Point2d pt = new Point2d(Center.X - r, Center.Y);
            if (isClockwise == (pt - From).Cross(vt) < 0)
                rect.ExpandToInclude(pt);

            pt = new Point2d(Center.X + r, Center.Y);
            if (isClockwise == (pt - From).Cross(vt) < 0)
                rect.ExpandToInclude(pt);

            pt = new Point2d(Center.X, Center.Y - r);
            if (isClockwise == (pt - From).Cross(vt) < 0)
                rect.ExpandToInclude(pt);

            pt = new Point2d(Center.X, Center.Y + r);
            if (isClockwise == (pt - From).Cross(vt) < 0)
                rect.ExpandToInclude(pt);
        }

        /// <summary>
        /// A general matrix, such as a non-uniform scale, need not keep the circle shape, so only
        /// the three points are mapped and center and radius are rebuilt.
        /// </summary>
        public override void Transform(Matrix2d matrix)
        {
            Point2d p = From;
            matrix.Transform(ref p);
            SetFromInner(p);

            p = To;
            matrix.Transform(ref p);
            SetToInner(p);

            p = OnArc;
            matrix.Transform(ref p);
            SetOnArcInner(p);

            SetDirty();
        }

        /// <summary>
        /// Rotation keeps the circle, so a valid cached center is rotated along without dirtying. A
        /// stale cache is later recomputed from the moved points, and an invalid one stays invalid.
        /// </summary>
        public override void Rotate(Angle angle)
        {
            Point2d p = From;
            Point2d.Rotate(ref p, angle);
            SetFromInner(p);

            p = To;
            Point2d.Rotate(ref p, angle);
            SetToInner(p);

            p = OnArc;
            Point2d.Rotate(ref p, angle);
            SetOnArcInner(p);

            if (IsInnerValid)
            {
                p = CenterInner;
                Point2d.Rotate(ref p, angle);
                SetCenterInner(p);
            }
        }

        public override void RotateAt(Point2d center, Angle angle)
        {
            Point2d p = From;
            Point2d.RotateAt(ref p, center, angle);
            SetFromInner(p);

            p = To;
            Point2d.RotateAt(ref p, center, angle);
            SetToInner(p);

            p = OnArc;
            Point2d.RotateAt(ref p, center, angle);
            SetOnArcInner(p);

            if (IsInnerValid)
            {
                p = Center;
                Point2d.RotateAt(ref p, center, angle);
                SetCenterInner(p);
            }
        }

        /// <summary>
        /// Translation shifts a valid cached center by the same vector.
        /// </summary>
        public override void Offset(Vector2d vt)
        {
            SetFromInner(From + vt);
            SetToInner(To + vt);
            SetOnArcInner(OnArc + vt);
            if (IsInnerValid)
                SetCenterInner(CenterInner + vt);
        }

        /// <summary>
        /// Rotating a copy by the negative angle brings the projection direction onto the x axis,
        /// so the bounding rect's left and right edges give the extent. An invalid arc projects its
        /// endpoints only.
        /// </summary>
        public override Interval Project(Angle angle)
        {
            if (!IsValid)
            {
                return new Interval(From.Project(angle), To.Project(angle));
            }

            Arc2d a = new Arc2d(this);
            a.Rotate(-angle);
            Rect2d r = a.BoundingRect;
            Interval pj = new Interval(r.Left, r.Right);
            return pj;
        }

        public override Interval Project(Point2d pt, Angle angle)
        {
            if (!IsValid)
            {
                return new Interval(From.Project(pt, angle), To.Project(pt, angle));
            }

            Arc2d a = new Arc2d(this);
            a.RotateAt(pt, -angle);
            Rect2d r = a.BoundingRect;
            Interval pj = new Interval(r.Left, r.Right);
            return pj;
        }

        /// <summary>
        /// Reflection keeps the circle, so a valid center is mirrored too. The reversed orientation
        /// shows up in IsClockwise, which is derived from the mirrored points.
        /// </summary>
        public override void Reflect(Point2d pt, Angle angle)
        {
            Point2d p = From;
            Point2d.Reflect(ref p, pt, angle);
            SetFromInner(p);

            p = To;
            Point2d.Reflect(ref p, pt, angle);
            SetToInner(p);

            p = OnArc;
            Point2d.Reflect(ref p, pt, angle);
            SetOnArcInner(p);

            if (IsInnerValid)
            {
                p = Center;
                Point2d.Reflect(ref p, pt, angle);
                SetCenterInner(p);
            }
        }

        public override void Reflect(Point2d pt)
        {
            Point2d p = From;
            Point2d.Reflect(ref p, pt);
            SetFromInner(p);

            p = To;
            Point2d.Reflect(ref p, pt);
            SetToInner(p);

            p = OnArc;
            Point2d.Reflect(ref p, pt);
            SetOnArcInner(p);

            if (IsInnerValid)
            {
                p = Center;
                Point2d.Reflect(ref p, pt);
                SetCenterInner(p);
            }
        }
        #endregion

        #region divisions
        /// <summary>
        /// The segment count is the central angle divided by divAngle, truncated and clamped to
        /// 2..120. A half circle with the default π/60 gives 60. An invalid arc has angle 0 and
        /// gets 2.
        /// </summary>
        public void GetInscribedLinesByAngle(List<Line2dAbs> lines, bool copyLineData, double divAngle = Math.PI/60,
            bool processInvalid = false)
        {
            int count = (int) (CentralRadian/divAngle);
            count = Math.Max(2, count);
            count = Math.Min(120, count);
            GetInscribedLines(lines, copyLineData, count, processInvalid);
        }

        public void GetInscribedLines(List<Line2dAbs> lines, bool copyLineData, int count = 12, bool processInvalid = false)
        {
            // With processInvalid, a degenerate arc is cut into count equal chord pieces; these
            // pieces do not receive Data.
            if (!IsValid && processInvalid && count > 1)
            {
                Vector2d segment = To - From;
                segment/= count;
                for (int i = 0; i <= count-1; i++)
                {
                    Line2d seg = new Line2d(From + segment*i, From + segment*(i + 1));
                    lines.Add(seg);
                }
                return;
            }
            // Otherwise a degenerate arc, or a count of at most 1, yields the single chord.
            if (!IsValid || count <= 1)
            {
                Line2d lineOut = new Line2d(From, To);
                if (copyLineData)
                    lineOut.Data = Data;
                lines.Add(lineOut);
                return;
            }

            // Clockwise arcs are walked from To to From, and the output list is passed to
            // GeoApiLineSet.ReverseDirection at the end.
            bool isClockwise = IsClockwise;
            Point2d ptFrom  = isClockwise ? To : From;
            Point2d ptTo = isClockwise ? From : To;
            Point2d ptCenter = Center;

            Vector2d vtSegment = ptFrom - ptCenter;
            // The sweep from ptFrom to ptTo, as AngleTo measures it, is split into count equal
            // steps.
            double divAngle = vtSegment.AngleTo(ptTo - ptCenter).Radian;
            divAngle /= count;

            Point2d ptSegmentFrom = ptFrom;
            Angle segAngle = new Angle(divAngle);
            for (int i = 0; i < count; i++)
            {
                vtSegment.Rotate(segAngle);

                Point2d ptSegmentTo;
                // The last vertex is set to the exact endpoint, so accumulated rotation error
                // cannot leave a gap.
                if (i == count - 1)
                    ptSegmentTo = ptTo;
                else
                    ptSegmentTo = ptCenter + vtSegment;
                Line2d seg = new Line2d(ptSegmentFrom, ptSegmentTo);
                if (copyLineData)
                    seg.Data = Data;
                lines.Add(seg);

                ptSegmentFrom = ptSegmentTo;
            }
            if (isClockwise)
                GeoApiLineSet.ReverseDirection(lines);
        }
        #endregion
    }
}
