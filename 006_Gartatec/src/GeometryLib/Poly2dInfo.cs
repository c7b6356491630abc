/*
 * Represents one or more polygons as a single shape whose lines all appear in one flat index
 * sequence, mapped to (polygon, local index) through the abstract MapLineIndex pair. Subclasses
 * supply area, bounds, containment and mapping. The base class computes and caches the centroid,
 * and its transform methods keep that cache in step. The private EmptyPoly2dInfo singleton and the
 * MultiPoly2dInfo composite cover the none and many cases; the composite concatenates its
 * children's index ranges. The boolean operators go through GeoApiPoly.GetBoolean and regroup the
 * results with GetPolyInfo. A read-only IList view exposes the flat line sequence.
 */
using System;
using S = System;
using System.Collections.Generic;
using System.Linq;

namespace Gartatec.GeometryLib
{
    /// <summary>
    /// Abstract base for polygon-set descriptions; everything index-based in this class goes
    /// through MapLineIndex.
    /// </summary>
    public abstract class Poly2dInfo : IObjData
    {
        /// <summary>
        /// Clone semantics are up to each subclass: the empty singleton returns itself, and the
        /// composite clones each child, passing copyLineData on.
        /// </summary>
        public abstract Poly2dInfo Clone(bool copyLineData);

        public abstract void GetSourcePolygon2dObjs(IList<Polygon2dObj> list);
        public abstract IList<Polygon2dObj> SourcePolygon2dObjs { get; }
        public abstract Rect2d BoundingRect { get; }
        public abstract Double SignedArea { get; }
        public abstract Int32 PolyLineCount { get; }

        //  This would be called frequently when draw all polygon borders, so similar work is wasted.
        public abstract Boolean MapLineIndex(Int32 allLinesIndex, ref Polygon2dObj poly, ref Int32 polyInd);
        //  This would be called very few times, may be just once when one polygon is edited, so no record needed
        public abstract Boolean MapLineIndex(Polygon2dObj poly, Int32 polyInd, ref Int32 allLinesIndex);
        //  Maybe a poly/bitmap/regin contains more than one pt, so there may be more than 1 result, then we returns index of any 1
        public abstract Int32 Contains(Point2d pt);

        /// <summary>
        /// Usually this is a MData or ViewObj to record global attributes
        /// </summary>
        public object Data { get; set; }
        protected Poly2dInfo() { }

        /// <summary>
        /// Created on first use of PolyLines and then reused for the life of this instance.
        /// </summary>
        private Polygon2dObjInfoLineList _linesList;
        /// <summary>
        /// Null until Centroid is first read. The transform methods move it only when it is already
        /// set, so an unread centroid is never computed just to be transformed.
        /// </summary>
        private Point2d? _centroid;
        public virtual Point2d Centroid
        {
            get
            {
                // Computes the polygon centroid by the shoelace formula, C = Σ (p_i +
                // p_{i+1})·cross(p_i, p_{i+1}) / (6A), summed over every line. For example, the
                // square (0,0),(1,0),(1,1),(0,1) with SignedArea 1 gives ar6 = 6. Only the edges
                // (1,0)-(1,1) and (1,1)-(0,1) have a cross product of 1, which yields (2/6 + 1/6,
                // 1/6 + 2/6) = (0.5, 0.5). A SignedArea of zero makes the division give infinite
                // or NaN coordinates rather than throw.
                if (_centroid.HasValue) return _centroid.Value;
                Double x = 0, y = 0;
                Double ar6 = this.SignedArea * 6;
                List<Line2dAbs> lineAbss = new List<Line2dAbs>();
                for (Int32 i = 0; i < this.PolyLineCount; i++)
                {
                    Polygon2dObj poly = null;
                    Line2dObj l = this.GetPolyLine(i, ref poly);
                    // The list is reused for each line and must be cleared, or earlier segments
                    // would be counted again.
                    lineAbss.Clear();
                    // A straight line is used as is when it already is a Line2dAbs, otherwise
                    // rebuilt from its endpoints. A valid arc is replaced by inscribed chords at
                    // π/60 (3°) steps, so arc centroids are approximate.
                    if (!l.IsValidArc)
                        lineAbss.Add(l is Line2dAbs ? l as Line2dAbs : new Line2d(l.From, l.To));
                    else
                    {
                        Arc2dAbs arc = l as Arc2dAbs;
                        arc.GetInscribedLinesByAngle(lineAbss, false, Math.PI / 60, false);
                    }
                    for (Int32 j = 0; j < lineAbss.Count; j++)
                    {
                        Line2dAbs subLine = lineAbss[j];
                        Double v = (subLine.From.X * subLine.To.Y - subLine.To.X * subLine.From.Y) / ar6;
                        x += (subLine.From.X + subLine.To.X) * v;
                        y += (subLine.From.Y + subLine.To.Y) * v;
                    }
                }
                _centroid = new Point2d(x, y);
                return _centroid.Value;
            }
        }

        /// <summary>
        /// Only the cached centroid moves here; overrides move their own geometry and call this
        /// base version.
        /// </summary>
        public virtual void Offset(Vector2d vt)
        {
            if (_centroid.HasValue)
                _centroid = _centroid.Value + vt;
        }
        public virtual void Rotate(Angle ang)
        {
            // An invalid angle, or one equal to Angle.Right, returns without any change.
            if (!ang.IsValid || ang == Angle.Right)
                return;
            if (_centroid.HasValue)
            {
                Point2d c = _centroid.Value;
                Point2d.Rotate(ref c, ang);
                _centroid = c;
            }
        }
        public virtual void RotateAt(Point2d pt, Angle ang)
        {
            if (!ang.IsValid || ang == Angle.Right)
                return;
            if (_centroid.HasValue)
            {
                Point2d c = _centroid.Value;
                Point2d.RotateAt(ref c, pt, ang);
                _centroid = c;
            }
        }
        /// <summary>
        /// A null matrix is ignored; otherwise the cached centroid is mapped as a point through mt.
        /// </summary>
        public virtual void Transfrom(Matrix2d mt)
        {
            if (mt == null)
                return;
            if (_centroid.HasValue)
            {
                Point2d c = _centroid.Value;
                mt.Transform(ref c);
                _centroid = c;
            }
        }

        /// <summary>
        /// Return readonly IList-Line2dObj
        /// </summary>
        public virtual IList<Line2dObj> PolyLines
        {
            // The list holds no copies: every read goes through MapLineIndex, so it always shows
            // the current lines.
            get
            {
                if (_linesList == null) _linesList = new Polygon2dObjInfoLineList(this);
                return _linesList;
            }
        }
        /// <summary>
        /// Maps the flat index, hands back the owning polygon through poly, and throws
        /// IndexOutOfRangeException when the index does not map.
        /// </summary>
        public virtual Line2dObj GetPolyLine(Int32 ind, ref Polygon2dObj poly)
        {
            Int32 polyInd = 0;
            if (!MapLineIndex(ind, ref poly, ref polyInd))
                throw new IndexOutOfRangeException();
            return poly.Lines[polyInd];
        }

        /// <summary>
        /// ind − polyInd is the flat index of the polygon's first line, which relies on each
        /// polygon's lines being contiguous in the flat sequence. The step back wraps within the
        /// same polygon. For example, if a polygon's four lines occupy flat indexes 5 to 8, ind 5
        /// gives local 0, wraps to local 3, and returns 8.
        /// </summary>
        public virtual Int32 GetPrevLineIndex(Int32 ind)
        {
            Polygon2dObj poly = null; Int32 polyInd = 0;
            if (!MapLineIndex(ind, ref poly, ref polyInd))
                throw new IndexOutOfRangeException();
            Int32 i = ind - polyInd;

            polyInd--;
            if (polyInd < 0) polyInd = poly.Lines.Count - 1;

            return i + polyInd;
        }
        /// <summary>
        /// Mirror of the previous method: in the same example, ind 8 gives local 3, wraps to local
        /// 0, and returns 5.
        /// </summary>
        public virtual Int32 GetNextLineIndex(Int32 ind)
        {
            Polygon2dObj poly = null; Int32 polyInd = 0;
            if (!MapLineIndex(ind, ref poly, ref polyInd))
                throw new IndexOutOfRangeException();
            Int32 i = ind - polyInd;

            polyInd++;
            if (polyInd >= poly.Lines.Count) polyInd = 0;

            return i + polyInd;
        }

        /// <summary>
        /// Measures the turn from the previous line into this one. It returns null when the index
        /// is out of range, when no angle can be found, or when the sine is within tolerance of
        /// zero (a straight continuation); otherwise it returns whether the sine is positive.
        /// </summary>
        public Boolean? IsConvex(Int32 allLinesIndex)
        {
            if (allLinesIndex < 0 || allLinesIndex >= this.PolyLineCount) return null;
            Int32 prevLindeInd = GetPrevLineIndex(allLinesIndex);
            Line2dObj lineExtend = this.PolyLines[prevLindeInd],
                line = this.PolyLines[allLinesIndex];
            Angle? ang = GeoApiLine.GetAngleTo(lineExtend, line);
            if (!ang.HasValue || GeoMath.AreGeoEqual(ang.Value.Sin, 0)) return null;
            return GeoMath.AreGeoGreater(ang.Value.Sin, 0);
        }

        /// <summary>
        /// Sorting comparers that use exact comparisons of the bounding rectangle's left edge or of
        /// the signed area.
        /// </summary>
        public static Int32 PolyInfoCompareLeft(Poly2dInfo lhs, Poly2dInfo rhs)
        {
            Double d1 = lhs.BoundingRect.Left, d2 = rhs.BoundingRect.Left;
            if (d1 > d2) return 1;
            if (d1 < d2) return -1;
            return 0;
        }
        public static Int32 PolyInfoCompareArea(Poly2dInfo lhs, Poly2dInfo rhs)
        {
            Double d1 = lhs.SignedArea, d2 = rhs.SignedArea;
            if (d1 > d2) return 1;
            if (d1 < d2) return -1;
            return 0;
        }

        /// <summary>
        /// Has no lines, so every lookup fails and its centroid works out to (0,0). Clone returns
        /// the same instance.
        /// </summary>
        private class EmptyPoly2dInfo : Poly2dInfo
        {
            public override Poly2dInfo Clone(bool copyLineData) { return this; }
            public override Rect2d BoundingRect { get { return new Rect2d(); } }
            public override Double SignedArea { get { return 0; } }
            public override Int32 Contains(Point2d pt) { return -1; }

            public override void GetSourcePolygon2dObjs(IList<Polygon2dObj> list) { }
            public override IList<Polygon2dObj> SourcePolygon2dObjs { get { return _emptyPoly2dObjs; } }

            public override Int32 PolyLineCount { get { return 0; } }
            public override Boolean MapLineIndex(Int32 allLinesIndex, ref Polygon2dObj poly, ref Int32 polyInd)
            {
                poly = null; polyInd = -1;
                return false;
            }
            public override bool MapLineIndex(Polygon2dObj poly, Int32 polyInd, ref Int32 allLinesIndex)
            {
                allLinesIndex = -1;
                return false;
            }
            static Polygon2dObj[] _emptyPoly2dObjs = new Polygon2dObj[0];
        }
        /// <summary>
        /// Concatenates its children's line sequences in _infos order, and sums their counts and
        /// areas.
        /// </summary>
        private class MultiPoly2dInfo : Poly2dInfo
        {
            public MultiPoly2dInfo() { }
            public MultiPoly2dInfo(IList<Polygon2dObj> polys)
            {
                AddPolyInfos(polys);
            }

            List<Poly2dInfo> _infos = new List<Poly2dInfo>();
            public List<Poly2dInfo> Infos { get { return _infos; } }

            /// <summary>
            /// Deep clone: each child is cloned with the same flag into a fresh composite.
            /// </summary>
            public override Poly2dInfo Clone(Boolean copyLineData)
            {
                MultiPoly2dInfo mi = new MultiPoly2dInfo();
                foreach (Poly2dInfo info in this.Infos)
                    mi.Infos.Add(info.Clone(copyLineData));
                return mi;
            }
            public void ClearPolys() { _infos.Clear(); }
            /// <summary>
            /// Adds the PolyInfo of each polygon in order.
            /// </summary>
            public void AddPolyInfos<T>(IList<T> polys) where T : Polygon2dObj
            {
                for (Int32 i = 0; i < polys.Count; i++)
                    _infos.Add(polys[i].PolyInfo);
            }

            /// <summary>
            /// Appends to the caller's list without clearing it.
            /// </summary>
            public override void GetSourcePolygon2dObjs(IList<Polygon2dObj> list)
            {
                for (Int32 i = 0; i < _infos.Count; i++)
                    _infos[i].GetSourcePolygon2dObjs(list);
            }
            /// <summary>
            /// Builds a new list on every access.
            /// </summary>
            public override IList<Polygon2dObj> SourcePolygon2dObjs
            {
                get
                {
                    List<Polygon2dObj> polyobjs = new List<Polygon2dObj>();
                    this.GetSourcePolygon2dObjs(polyobjs);
                    return polyobjs;
                }
            }

            /// <summary>
            /// Starts from the first child's rectangle and expands it to cover the rest; with no
            /// children it returns a default Rect2d.
            /// </summary>
            public override Rect2d BoundingRect
            {
                get
                {
                    if (_infos.Count == 0) return new Rect2d();
                    Rect2d r = _infos[0].BoundingRect;
                    for (Int32 i = 1; i < _infos.Count; i++)
                        r.ExpandToInclude(_infos[i].BoundingRect);
                    return r;
                }
            }
            /// <summary>
            /// Plain sum, so children whose areas have opposite signs cancel each other.
            /// </summary>
            public override Double SignedArea
            {
                get
                {
                    Double d = 0;
                    for (Int32 i = 0; i < _infos.Count; i++)
                        d += _infos[i].SignedArea;
                    return d;
                }
            }

            /// <summary>
            /// The base call moves this composite's cached centroid; each child then moves its own
            /// geometry and its own cache.
            /// </summary>
            public override void Offset(Vector2d vt)
            {
                base.Offset(vt);
                for (Int32 i = 0; i < _infos.Count; i++)
                    _infos[i].Offset(vt);
            }
            public override void Rotate(Angle ang)
            {
                // The guard is repeated here so that a skipped angle also leaves the children
                // untouched.
                if (!ang.IsValid || ang == Angle.Right)
                    return;
                base.Rotate(ang);
                for (Int32 i = 0; i < _infos.Count; i++)
                    _infos[i].Rotate(ang);
            }
            public override void RotateAt(Point2d pt, Angle ang)
            {
                if (!ang.IsValid || ang == Angle.Right)
                    return;
                base.RotateAt(pt, ang);
                for (Int32 i = 0; i < _infos.Count; i++)
                    _infos[i].RotateAt(pt, ang);
            }
            public override void Transfrom(Matrix2d mt)
            {
                if (mt == null)
                    return;
                base.Transfrom(mt);
                for (Int32 i = 0; i < _infos.Count; i++)
                    _infos[i].Transfrom(mt);
            }

            /// <summary>
            /// Recomputed on every access by summing the children's counts.
            /// </summary>
            public override Int32 PolyLineCount
            {
                get
                {
                    Int32 c = 0;
                    for (Int32 i = 0; i < _infos.Count; i++)
                        c += _infos[i].PolyLineCount;
                    return c;
                }
            }
            /// <summary>
            /// Subtracts each child's count until the index fits. With child counts 4 and 3, index
            /// 5 becomes local index 1 in the second child; a negative index, or one of 7 or more,
            /// returns false.
            /// </summary>
            public override Boolean MapLineIndex(Int32 allLinesIndex, ref Polygon2dObj poly, ref Int32 polyInd)
            {
                if (allLinesIndex < 0) return false;
                Int32 i = allLinesIndex;
                for (Int32 j = 0; j < _infos.Count; j++)
                {
                    Poly2dInfo info = _infos[j];
                    Int32 n = info.PolyLineCount;
                    if (i < n)
                    {
                        return info.MapLineIndex(i, ref poly, ref polyInd);
                    }
                    i -= n;
                }
                return false;
            }
            /// <summary>
            /// Asks each child in turn and adds the counts of the children before it. A line at
            /// local flat index 2 in the second child (with a first child of 4 lines) maps to 6.
            /// </summary>
            public override Boolean MapLineIndex(Polygon2dObj poly, Int32 polyInd, ref Int32 allLinesIndex)
            {
                if (polyInd < 0) return false;
                Int32 c = 0;
                for (Int32 i = 0; i < _infos.Count; i++)
                {
                    Poly2dInfo info = _infos[i];
                    Int32 ind = 0;
                    if (info.MapLineIndex(poly, polyInd, ref ind))
                    {
                        allLinesIndex = c + ind;
                        return true;
                    }
                    c += info.PolyLineCount;
                }
                return false;
            }

            /// <returns>-1 if pt not in</returns>
            public override Int32 Contains(Point2d pt)
            {
                // Returns the first child's non-negative result unchanged, so the number is not
                // shifted by the child's position.
                for (Int32 i = 0; i < _infos.Count; i++)
                {
                    Poly2dInfo info = _infos[i];
                    Int32 ind = info.Contains(pt);
                    if (ind >= 0) return ind;
                }
                return -1;
            }
        }
        #region Boolean
        /// <summary>
        /// One shared instance serves every empty result.
        /// </summary>
        private static EmptyPoly2dInfo _emptyInfo = new EmptyPoly2dInfo();
        public static Poly2dInfo Empty { get { return _emptyInfo; } }

        public static Poly2dInfo operator +(Poly2dInfo v1, Poly2dInfo v2)
        {
            // Union: a null or line-free operand returns the other operand itself, not a copy, so
            // two null operands return null.
            if (v1 == null || v1.PolyLineCount == 0) return v2;
            if (v2 == null || v2.PolyLineCount == 0) return v1;
            return GetBoolean(v1, v2, false, false);
        }
        static Poly2dInfo GetBoolean(Poly2dInfo v1, Poly2dInfo v2, Boolean v1Inside, Boolean v2Inside)
        {
            // The two flags choose which side of each operand is kept: (false,false) for +,
            // (false,true) for −, (true,true) for &. Each polygon in intersects is cloned and
            // added to cls, and the result is regrouped into one info.
            List<Polygon2dObj> intersects = new List<Polygon2dObj>(),
                cls = new List<Polygon2dObj>();
            GeoApiPoly.GetBoolean(v1, v2, intersects, cls, v1Inside, v2Inside, true, false, true);

            foreach (Polygon2dObj intersect in intersects)
                cls.Add(GeoApiPoly.ClonePolygonOrRegion(intersect, true));

            return GetPolyInfo(cls);
        }

        public static Poly2dInfo operator -(Poly2dInfo v1, Poly2dInfo v2)
        {
            // Difference: an empty v1 gives Empty, and an empty v2 returns v1 itself.
            if (v1 == null || v1.PolyLineCount == 0) return Empty;
            if (v2 == null || v2.PolyLineCount == 0) return v1;
            return GetBoolean(v1, v2, false, true);
        }

        public static Poly2dInfo operator &(Poly2dInfo v1, Poly2dInfo v2)
        {
            // Intersection: if either operand is null or has no lines, the result is Empty.
            if (v1 == null || v1.PolyLineCount == 0 || v2 == null || v2.PolyLineCount == 0) return Empty;
            return GetBoolean(v1, v2, true, true);
        }
        #endregion
        #region Attribute

        /// <summary>
        /// Angle assumes Right() direction
        /// </summary>
        public Interval Project(Angle ang)
        {
            // Covers the projections of all source polygons onto the angle. An invalid angle or no
            // polygons gives a default Interval; otherwise it starts from the first polygon's
            // interval and expands.
            if (!ang.IsValid) return default(Interval);
            List<Polygon2dObj> polys = new List<Polygon2dObj>();
            GetSourcePolygon2dObjs(polys);
            if (polys.Count == 0) return default(Interval);
            Interval i = polys[0].Project(ang);

            for (Int32 j = 1; j < polys.Count; j++)
                i.ExpandToInclude(polys[j].Project(ang));

            return i;
        }
        /// <summary>
        /// Angle assumes Right() direction
        /// </summary>
        public Interval Project(Point2d pt, Angle ang)
        {
            // Same as the previous method, with each polygon projected relative to pt.
            if (!ang.IsValid) return default(Interval);
            List<Polygon2dObj> polys = new List<Polygon2dObj>();
            GetSourcePolygon2dObjs(polys);
            if (polys.Count == 0) return default(Interval);
            Interval i = polys[0].Project(pt, ang);

            for (Int32 j = 1; j < polys.Count; j++)
                i.ExpandToInclude(polys[j].Project(pt, ang));

            return i;
        }

        /// <summary>
        /// Stops at the first source polygon that reports arcs; onlyValid is passed through
        /// unchanged.
        /// </summary>
        public Boolean HasArcLines(Boolean onlyValid)
        {
            foreach (Polygon2dObj p in this.SourcePolygon2dObjs)
            {
                if (p.HasArcLines(onlyValid))
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Replaces each source polygon with its inscribed version, subdividing arcs at divAng
        /// (default π/60, that is 3°), and regroups the results.
        /// </summary>
        public Poly2dInfo GetInscribedInfo(Boolean copyLineData, Double divAng = Math.PI / 60)
        {
            List<Polygon2dObj> polys = new List<Polygon2dObj>();
            foreach (Polygon2dObj p in this.SourcePolygon2dObjs)
                polys.Add(p.GetInscribedPolygon(copyLineData, divAng));
            return GetPolyInfo(polys);
        }

        public static Poly2dInfo GetPolyInfo<T>(IList<T> polys) where T : Polygon2dObj
        {
            // Skips null and line-free polygons. A single kept polygon returns its own PolyInfo;
            // more are gathered into a MultiPoly2dInfo. If the first kept PolyInfo is itself a
            // MultiPoly2dInfo, later infos are appended to that object.
            if (polys == null || polys.Count == 0) return Empty;
            Poly2dInfo ret = null;
            for (Int32 i = 0; i < polys.Count; i++)
            {
                Polygon2dObj poly = polys[i];
                if (poly == null || poly.Lines.Count == 0) continue;
                if (ret == null)
                {
                    ret = poly.PolyInfo;
                    continue;
                }
                MultiPoly2dInfo mi = ret as MultiPoly2dInfo;
                if (mi == null)
                {
                    mi = new MultiPoly2dInfo();
                    mi.Infos.Add(ret);
                    ret = mi;
                }
                mi.Infos.Add(poly.PolyInfo);
            }
            return ret == null ? Empty : ret;
        }
        /// <summary>
        /// Skips null and line-free infos; a single kept info is returned as is.
        /// </summary>
        public static Poly2dInfo GetPolyInfo(IList<Poly2dInfo> infos)
        {
            if (infos == null || infos.Count == 0) return Empty;
            Poly2dInfo ret = null;
            MultiPoly2dInfo mi = null;
            for (Int32 i = 0; i < infos.Count; i++)
            {
                Poly2dInfo info = infos[i];
                if (info == null || info.PolyLineCount == 0) continue;
                if (ret == null)
                {
                    ret = info;
                    continue;
                }
                // A new MultiPoly2dInfo always wraps the first kept info, even when that is
                // itself a MultiPoly2dInfo, so the caller's info is never appended to.
                if (mi == null)
                {
                    mi = new MultiPoly2dInfo();
                    mi.Infos.Add(ret);
                    ret = mi;
                }
                mi.Infos.Add(info);
            }
            return ret == null ? Empty : ret;
        }

        /// <summary>
        /// Min height when scan one line with diagonal angles, note: the distance is in fact the height of paralla quadrangle
        /// </summary>
        public Double MinScanWidth
        {
            get
            {
                // Tries each distinct valid edge direction once and keeps the smallest length of
                // the shape's projection onto it. Directions are held in a sorted list, and
                // BinarySearch's complement gives the insertion point. With no valid edge, the
                // result is 0.
                List<Angle> allAngs = new List<Angle>();
                Double? sqrWidth = null;
                foreach (Line2dObj line in this.PolyLines)
                {
                    Vector2d vt = line.To - line.From;
                    Angle ang = vt.Angle;
                    if (!ang.IsValid) continue;
                    Int32 index = allAngs.BinarySearch(ang);
                    if (index >= 0) continue;
                    allAngs.Insert(~index, ang);
                    Double d = Project(ang).Length;
                    if (!sqrWidth.HasValue || d < sqrWidth.Value)
                        sqrWidth = d;
                }
                return sqrWidth.HasValue ? sqrWidth.Value : 0;
            }
        }
        #endregion
        #region IList
        /// <summary>
        /// Read-only view: the indexer maps through MapLineIndex and throws ArgumentException for
        /// an unmapped index, and every mutator throws NotSupportedException.
        /// </summary>
        class Polygon2dObjInfoLineList : IList<Line2dObj>
        {
            public Polygon2dObjInfoLineList(Poly2dInfo info)
            {
                _info = info;
            }
            protected Poly2dInfo _info;
            public virtual Int32 Count
            {
                get { return _info.PolyLineCount; }
            }
            public Boolean IsReadOnly
            {
                get { return true; }
            }
            public Boolean Contains(Line2dObj item)
            {
                return IndexOf(item) >= 0;
            }
            public virtual Line2dObj this[Int32 index]
            {
                get
                {
                    Polygon2dObj poly = null; Int32 polyind = 0;
                    if (!_info.MapLineIndex(index, ref poly, ref polyind))
                        throw new ArgumentException();
                    return poly.Lines[polyind];
                }
                set { throw new NotSupportedException(); }
            }
            /// <summary>
            /// Compares with Line2dObj's == operator. Each this[i] maps its index again, so a
            /// search re-walks the mapping once per line.
            /// </summary>
            public Int32 IndexOf(Line2dObj item)
            {
                for (Int32 i = 0; i < Count; i++)
                {
                    Line2dObj line = this[i];
                    if (line == item) return i;
                }
                return -1;
            }
            public void Add(Line2dObj item)
            {
                throw new NotSupportedException();
            }
            public void Clear()
            {
                throw new NotSupportedException();
            }

            /// <summary>
            /// Stops at the end of the array instead of throwing when the array is too short.
            /// </summary>
            public void CopyTo(Line2dObj[] array, Int32 arrayIndex)
            {
                for (Int32 i = 0; i < this.Count && i + arrayIndex < array.Length; i++)
                {
                    array[arrayIndex + i] = this[i];
                }
            }
            public Boolean Remove(Line2dObj item)
            {
                throw new NotSupportedException();
            }

            /// <summary>
            /// Each GetEnumerator returns a fresh struct Enumerator; returning it as an interface
            /// boxes it.
            /// </summary>
            public IEnumerator<Line2dObj> GetEnumerator()
            {
                return new Enumerator(this);
            }

            S.Collections.Generic.IEnumerator<Line2dObj> S.Collections.Generic.IEnumerable<Line2dObj>.GetEnumerator()
            {
                return new Enumerator(this);
            }

            S.Collections.IEnumerator S.Collections.IEnumerable.GetEnumerator()
            {
                return new Enumerator(this);
            }
            public void Insert(Int32 index, Line2dObj item)
            {
                throw new NotSupportedException();
            }

            public void RemoveAt(Int32 index)
            {
                throw new NotSupportedException();
            }
            /// <summary>
            /// _index is 0 before the first MoveNext and Count+1 after the end. The non-generic
            /// Current throws in both states, while the generic Current returns null there.
            /// </summary>
            public struct Enumerator : S.Collections.Generic.IEnumerator<Line2dObj>
            {
                Polygon2dObjInfoLineList _lineList;
                Int32 _index;
                Line2dObj _current;
                public Line2dObj Current { get { return _current; } }
                S.Object S.Collections.IEnumerator.Current
                {
                    get
                    {
                        if (_index == 0 || _index == _lineList.Count + 1)
                            throw new System.IndexOutOfRangeException();
                        return Current;
                    }
                }

                internal Enumerator(Polygon2dObjInfoLineList list)
                {
                    _lineList = list;
                    _index = 0;
                    _current = null;
                }

                public void Dispose()
                {
                }

                /// <summary>
                /// Count is read again on each call, so enumeration follows the current line count.
                /// </summary>
                public Boolean MoveNext()
                {

                    if (_index < _lineList.Count)
                    {
                        _current = _lineList[_index];
                        _index++;
                        return true;
                    }
                    else
                    {
                        _index = _lineList.Count + 1;
                        _current = null;
                        return false;
                    }
                }
                void S.Collections.IEnumerator.Reset()
                {
                    _index = 0;
                    _current = null;
                }
            }
        }
        #endregion
    }
}
