/*
 * Abstract base for polygon shapes whose boundary is the ordered, end-to-end Lines list supplied
 * by a subclass. Distance, bounds, projection, area, perimeter, shape tests and in-place
 * transforms all loop over those lines. Containment tests instead pass the Poly2dInfo from
 * PolyInfo to GeoApiPoly. Winding follows the sign of the signed area, and ReverseDirection flips
 * it. The class also builds derived polygons: a chord approximation of arcs, and a copy in which
 * neighbouring straight edges are merged, with a private helper grouping consecutive edge indices.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Gartatec.GeometryLib
{
    public abstract class Polygon2dObj : Geo2dObj
    {
        //----多边形特定
        public abstract PolyType PolyType { get; }
        public abstract void Clear();

        /// <summary>
        /// 有序线集,首尾相连
        /// </summary>
        public abstract IList<Line2dObj> Lines { get; }

        public abstract Poly2dInfo PolyInfo { get; }

        //------
        public static bool AreGeometoryEqual(Polygon2dObj lhs, Polygon2dObj rhs)
        {
            if (lhs == rhs)
                return true;
            if (lhs == null && rhs != null
                || (lhs != null && rhs == null))
                return false;

            //先判断是否有孔
            int lholeNum, rholeNum;
            lholeNum = (lhs.PolyType == PolyType.Solid ? 0 : (lhs as Region2dObj).HoleCount);
            rholeNum = (rhs.PolyType == PolyType.Solid ? 0 : (rhs as Region2dObj).HoleCount);
            if (lholeNum != rholeNum)
                return false;

            //先判断外轮廓
            if (!ArePolygonEqual(lhs, rhs))
                return false;

            if (lholeNum == 0) return true;

            //再判断孔
            Region2dObj lreg = lhs as Region2dObj;
            Region2dObj rreg = rhs as Region2dObj;
            for (int i = 0; i < lholeNum; i++)
            {
                if (!ArePolygonEqual(lreg.GetHole(i), rreg.GetHole(i)))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Compares edges pairwise by index, so the same outline started at another vertex or
        /// traced the other way is reported unequal.
        /// </summary>
        public static bool ArePolygonEqual(Polygon2dObj lhs, Polygon2dObj rhs)
        {
            if (lhs == rhs)
                return true;
            if (lhs == null && rhs != null
                || (lhs != null && rhs == null))
                return false;

            if (lhs.Lines.Count != rhs.Lines.Count)
                return false;

            for (int i1 = 0; i1 < lhs.Lines.Count; i1++)
            {
                Line2dObj lln = lhs.Lines[i1];
                Line2dObj rln = rhs.Lines[i1];
                if (!Line2dObj.AreGeometoryEqual(lln, rln))
                    return false;
            }

            return true;
        }



        //----几何形状----
        public override double DistanceSqr(Point2d pt)
        {
            return DistanceSqr(ref pt);
        }

        public override double DistanceSqr(ref Point2d pt)
        {
            Line2dObj ln;
            return DistanceSqrLine(ref pt, out ln);
        }

        /// <summary>
        /// Returns the squared distance to the nearest edge, sets ln to that edge, and replaces pt
        /// with the point that edge's DistanceSqr wrote back. fptResult is reset to the query point
        /// before each edge because DistanceSqr overwrites it. On ties the earlier edge wins, since
        /// the test is strictly less-than. An empty polygon returns double.MaxValue with ln null
        /// and pt unchanged.
        /// </summary>
        public virtual double DistanceSqrLine(ref Point2d pt, out Line2dObj ln)
        {
            ln = null;
            if (Lines.Count == 0)
                return double.MaxValue;

            Point2d fptResult = pt;
            Line2dObj fline = Lines[0];
            ln = fline;
            double dRes =  fline.DistanceSqr(ref fptResult);
            Point2d fpt = fptResult;
            for (int i1 = 1; i1 < Lines.Count; i1++)
            {
                fptResult = pt;
                Line2dObj line = Lines[i1];
                double d2 = line.DistanceSqr(ref fptResult);
                if (d2 < dRes)
                {
                    ln = line;
                    dRes = d2;
                    fpt = fptResult;
                }
            }

            pt = fpt;
            return dRes;
        }

        public override Rect2d BoundingRect
        {
            get
            {
                // An empty polygon yields a default Rect2d.
                if (Lines.Count == 0)
                    return new Rect2d();

                Rect2d rcRes = Lines[0].BoundingRect;
                for (int i1 = 1; i1 < Lines.Count; i1++)
                {
                    Lines[i1].ExpandRectToInclude(ref rcRes);
                }

                return rcRes;
            }
        }

        public override void ExpandRectToInclude(ref Rect2d rect)
        {
            for (int i1 = 0; i1 < Lines.Count; i1++)
            {
                Lines[i1].ExpandRectToInclude(ref rect);
            }
        }

        public override void Transform(Matrix2d matrix)
        {
            Polygon2dObjTransform(matrix);
        }

        //
        protected void Polygon2dObjTransform(Matrix2d matrix)
        {
            // After every edge is transformed, a reflecting matrix also reverses the edge order
            // and directions, because a mirror flips the winding and reversing restores it.
            for (int i1 = 0; i1 < Lines.Count; i1++)
            {
                Line2dObj ln = Lines[i1];
                ln.Transform(matrix);
            }
            //
            if (matrix.IsReflected)
                ReverseDirection();
        }

        public override void  Rotate(Angle angle)
        {
            if (!angle.IsValid || angle == Angle.Right)
                return;
            for (int i1 = 0; i1 < Lines.Count; i1++)
            {
                Line2dObj ln = Lines[i1];
                ln.Rotate(angle);
            }
        }

        public override void RotateAt(Point2d center, Angle angle)
        {
            if (!angle.IsValid || angle == Angle.Right)
                return;
            for (int i1 = 0; i1 < Lines.Count; i1++)
            {
                Line2dObj ln = Lines[i1];
                ln.RotateAt(center, angle);
            }            
        }

        public override void Offset(Vector2d vt)
        {
            for (int i1 = 0; i1 < Lines.Count; i1++)
            {
                Line2dObj ln = Lines[i1];
                ln.Offset(vt);
            }  
        }

        /// <summary>
        /// 以angle为法向方向(左手边)的投影
        /// </summary>
        public override Interval Project(Angle angle)
        {
            Interval ival = new Interval();
            if (Lines.Count == 0)
                return ival;

            // The first edge seeds the interval, which the loop then widens to cover every edge.
            ival = Lines[0].Project(angle);
            for (int i1 = 0; i1 < Lines.Count; i1++)
            {
                ival.ExpandToInclude( Lines[i1].Project(angle) );
            }

            return ival;            
        }

        public override Interval Project(Point2d pt, Angle angle)
        {
            Interval ival = new Interval();
            if (Lines.Count == 0)
                return ival;

            ival = Lines[0].Project(pt, angle);
            for (int i1 = 0; i1 < Lines.Count; i1++)
            {
                ival.ExpandToInclude(Lines[i1].Project(pt, angle));
            }

            return ival;   
        }

        public override void Reflect(Point2d pt, Angle angle)
        {
            for (int i1 = 0; i1 < Lines.Count; i1++)
            {
                Lines[i1].Reflect(pt, angle);
            } 
        }

        public override void Reflect(Point2d pt)
        {
            for (int i1 = 0; i1 < Lines.Count; i1++)
            {
                Lines[i1].Reflect(pt);
            } 
        }

        //---自身几何属性
        public virtual double SignedArea
        {
            get
            {
                // Shoelace sum over edge endpoints. For the unit square (0,0),(1,0),(1,1),(0,1)
                // the cross terms are 0, 1, 1 and 0, giving 2/2 = 1, positive for anticlockwise
                // order. Each valid arc then adds its SegmentSignedArea on top of this chord-based
                // sum.
                double sa = 0;
                for (int i1 = 0;i1<Lines.Count;i1++)
                {
                    Line2dObj ln = Lines[i1];
                    Point2d f1 = ln.From;
                    Point2d f2 = ln.To;
                    sa += (f1.X * f2.Y - f2.X * f1.Y);
                }
                sa /= 2.0;
                for (int i1 = 0; i1 < Lines.Count; i1++)
                {
                    Line2dObj ln = Lines[i1];
                    if (ln.IsValidArc)
                    {
                        Arc2dAbs arc = ln as Arc2dAbs;
                        sa += arc.SegmentSignedArea;
                    }
                }

                return sa;
            }
        }

        public virtual double Perimeter
        {
            get
            {
                double prm = 0;
                for (int i1 = 0; i1 < Lines.Count; i1++)
                {
                    prm += Lines[i1].Length;
                }

                return prm;
            }
        }

        /// <summary>
        /// 物理上是有区域。由于计算原因，可能得到离散的线
        /// </summary>
        public virtual bool IsEmpty
        {
            get
            {
                return this.Lines.Count == 0;
            }
        }


        /// <summary>
        /// 从物理上判断是否角点有90度垂直(无向)
        /// </summary>
        public virtual bool IsRectangle
        {
            get
            {
                // Only directions are tested. The shape needs exactly four straight,
                // non-zero-length edges, and for each neighbouring pair, including the fourth and
                // first, the dot product of their unit vectors must lie within 1e-5 of zero. A
                // zero-length edge fails Normalize and rules the shape out.
                if (this.Lines.Count != 4)
                    return false;
                Line2dObj ln1;
                Vector2d vt1;
                //
                ln1 = this.Lines[0];
                if (ln1.IsValidArc)
                    return false;
                vt1 = (ln1.To - ln1.From);
                if (!vt1.Normalize())
                    return false;

                Line2dObj ln2;
                Vector2d vt2;
                //
                ln2 = this.Lines[1];
                if (ln2.IsValidArc)
                    return false;
                vt2 = (ln2.To - ln2.From);
                if (!vt2.Normalize())
                    return false;
                if (!GeoMath.IsZero( vt2.Dot(vt1), 1e-05))
                    return false;


                Line2dObj ln3;
                Vector2d vt3;
                //
                ln3 = this.Lines[2];
                if (ln3.IsValidArc)
                    return false;
                vt3 = (ln3.To - ln3.From);
                if (!vt3.Normalize())
                    return false;
                if (!GeoMath.IsZero( vt3.Dot(vt2), 1e-05))
                    return false;

                Line2dObj ln4;
                Vector2d vt4;
                //
                ln4 = this.Lines[3];
                if (ln4.IsValidArc)
                    return false;
                vt4 = (ln4.To - ln4.From);
                if (!vt4.Normalize())
                    return false;

                if (!GeoMath.IsZero( vt4.Dot(vt3), 1e-05))
                    return false;
                if (!GeoMath.IsZero(vt1.Dot(vt4), 1e-05))
                    return false;
                return true;
            }
        }

        /// <summary>
        /// 从物理上判断是否角点有90度垂直(无向)
        /// </summary>
        public virtual bool IsRectangleHori
        {
            get
            {
                if (!IsRectangle)
                    return false;

                Line2dObj ln1 = this.Lines[0];
                Vector2d vt1 = (ln1.To - ln1.From);
                if (!vt1.Normalize())
                    return false;

                // For unit vectors, a dot of 0 or ±1 means the first side is perpendicular or
                // parallel to Vector2d.NormalRight.
                double dot = vt1.Dot(Vector2d.NormalRight);

                return GeoMath.AreGeoEqual(dot, 0) || GeoMath.AreGeoEqual(Math.Abs(dot), 1);
            }
        }

        /// <summary>
        /// 是否为顺时针方向
        /// </summary>
        public virtual bool IsClockwise
        {
            get
            {
                // The comparisons are tolerant, so a polygon with near-zero area is neither
                // clockwise nor anticlockwise, and MakeAntiClockwise and MakeClockwise leave it as
                // it is.
                return GeoMath.AreGeoLess(SignedArea, 0);
            }
        }

        /// <summary>
        /// 是否为逆时针方向
        /// </summary>
        public virtual bool IsAntiClockwise
        {
            get
            {
                return GeoMath.AreGeoGreater(SignedArea, 0);
            }
        }

        /// <summary>
        /// 反向
        /// </summary>
        public virtual Polygon2dObj ReverseDirection()
        {
            GeoApiLineSet.ReverseDirection<Line2dObj>(Lines);
            return this;
        }

        /// <summary>
        /// 保证为逆时针方向
        /// </summary>
        public virtual Polygon2dObj MakeAntiClockwise()
        {
            if (IsClockwise)
                ReverseDirection();
            return this;
        }

        /// <summary>
        /// 保证为顺时针方向
        /// </summary>
        public virtual Polygon2dObj MakeClockwise()
        {
            if (IsAntiClockwise)
                ReverseDirection();
            return this;
        }

        //----几何关系---

        public int Contains(Point2d pt)
        {
            // For a Polygon2d, PolyInfo builds a fresh info on every call, so nothing cached there
            // carries over between containment queries.
            return GeoApiPoly.ContainsPoint(this.PolyInfo, pt);
        }

        /// <summary>
        /// 一条线完全在中间
        /// </summary>
        public int ContainsWhole(Line2dObj ln)
        {
            return GeoApiPoly.ContainsWholeLine(this.PolyInfo, ln);
        }

        /// <summary>
        /// 另一个多边形是否完全被包含
        /// </summary>
        public int ContainsWhole(Polygon2dObj rhs)
        {
            return GeoApiPoly.ContainsWholePoly(this.PolyInfo, rhs.PolyInfo);
        }

        /// <summary>
        /// 转胶成直线 , 默认angle是3度
        /// </summary>
        public virtual Polygon2dObj GetInscribedPolygon(bool copyLineData, double divAng = 0.05235987755982988)
        {
            // Each valid arc is replaced by chords from GetInscribedLinesByAngle at divAng steps.
            // Every other edge, including an arc that is not valid, becomes a new straight Line2d
            // between its end points. The result is always a new Polygon2d built from this
            // object's Lines only, and the source is left unchanged.
            List<Line2dObj> lns = new List<Line2dObj>();
            List<Line2dAbs> lns2 = new List<Line2dAbs>();
            for (int i = 0; i < Lines.Count; i++)
            {
                Line2dObj ln = Lines[i];
                if (ln.IsValidArc)
                {
                    Arc2dAbs arc = ln as Arc2dAbs;
                    arc.GetInscribedLinesByAngle(lns2, copyLineData, divAng, false);
                    for (int j = 0; j < lns2.Count; j++)
                        lns.Add(lns2[j]);
                    // Clearing the scratch list keeps one arc's chords from being added again with
                    // the next arc's chords.
                    lns2.Clear();
                }
                else
                {
                    Line2d lne = new Line2d(ln.From, ln.To);
                    if (copyLineData)
                        lne.Data = ln.Data;
                    lns.Add(lne);
                }
            }

            Polygon2d poly2 = new Polygon2d();
            poly2.CreateDirect(lns);
            return poly2;
        }

        /// <summary>
        /// 是否有弧段线
        /// </summary>
        /// <summary>Clears the data of the lines until the returned store is disposed, which puts it back.</summary>
        public ObjDataStore StoreAndClearLinesData(bool setDataLineRef = false)
        {
            return ObjDataStore.StoreAndClearLinesData(this, setDataLineRef);
        }

        public virtual bool HasArcLines(bool onlyValid)
        {
            for (int i = 0; i < Lines.Count; i++)
            {
                Line2dObj ln = Lines[i];
                {
                    // With onlyValid, only arcs reporting IsValidArc count; otherwise any Arc2dAbs
                    // instance counts, valid or not.
                    if (onlyValid && ln.IsValidArc || !onlyValid && ln is Arc2dAbs)
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 从相并的线相并成一条线
        /// </summary>
        public virtual bool MergeCoherentLines()
        {
            // Polygons of three or fewer edges are left as they are.
            if (Lines.Count <= 3)
                return false;

            List<int> mlnIndexes = new List<int>();
            for (int i = 0; i < Lines.Count; i++)
            {
                Line2dObj lna = Lines[i];
                Line2dObj lnb = Lines[(i + 1) % Lines.Count];
                if (lna.IsValidArc || lnb.IsValidArc)
                    continue;

                CrossPoint2d fres = new CrossPoint2d();
                // Edge i is marked when both it and the next edge (wrapping to index 0) are
                // straight, and Line_Crosses on infinite lines through lna and through lna.From to
                // lnb.To reports a collision.
                if (!GeoApiLine.Line_Crosses(lna.From, lna.To, lna.From, lnb.To, ref fres, LinePart.ToInfinite, LinePart.ToInfinite))
                    continue;
                if (!fres.IsCollided)
                    continue;
                //
                mlnIndexes.Add(i);
            }

            // Merging stops unless at least one mark exists and three or more edges would remain;
            // each mark removes one edge, so six edges with two marks leave four.
            if (mlnIndexes.Count == 0 || Lines.Count - mlnIndexes.Count < 3)
                return false;
            //
            List<Line2dObj> toRmLines = new List<Line2dObj>();
            while (true)
            {
                List<int> group = GetGroup(mlnIndexes);
                if (group == null)
                    break;

                // For a group such as [2, 3] in a six-edge polygon, t is 4. Edge 2 is stretched to
                // end where edge 4 ends, and edges 3 and 4 are queued for removal.
                int f = group[0];
                int t = (group[group.Count - 1] + 1) % Lines.Count;

                Lines[f].To = Lines[t].To;
                for (int j = 1; j < group.Count; j++)
                    toRmLines.Add(Lines[group[j]]);
                //
                toRmLines.Add(Lines[t]);
            }

            // Removal waits until every group is processed, so the indices used above still point
            // at the original edges.
            foreach (Line2dObj lne in toRmLines)
                Lines.Remove(lne);

            return true;
        }

        /// <summary>
        /// 获取合并相近的线段后的结果
        /// </summary>
        public virtual Polygon2dObj GetMergeCoherentPolygon(bool copyLineData)
        {
            // The clone is returned whether or not any edges were merged.
            Polygon2dObj dst = GeoApiPoly.ClonePolygonOrRegion(this, copyLineData);
            dst.MergeCoherentLines();
            return dst;
        }

        //===私有辅助
        List<int> GetGroup(List<int> lns)
        {
            // Takes the first remaining index, removes it from lns, and extends the group through
            // neighbouring indices still present, first upward and then downward, removing each
            // one. For example, lns [3, 4, 5, 9] yields [3, 4, 5] and leaves [9]. Indices step by
            // plain integers without wrapping past 0 or the last edge. Returns null once lns is
            // empty, which ends the merge loop.
            if (lns.Count == 0)
                return null;
            List<int> res = new List<int>();
            int ind = lns[0];
            res.Add(ind);
            lns.RemoveAt(0);

            int n;
            n = ind;
            while (lns.Remove(++n))
                res.Add(n);
            n = ind;
            while (lns.Remove(--n))
                res.Insert(0, n);
            //
            return res;
        }
    }
}
