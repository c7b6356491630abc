/*
 * Wraps an ordered chain of connected lines as a Poly2dInfo, closing the chain with an added
 * segment when its ends do not meet. The constructor keeps the lines in a list, caches their
 * bounding rectangle and builds a Polygon2d over the same line objects. Geometric edits to the
 * list are therefore also seen through that polygon, which the line-index mappings return. Every
 * transform moves the lines and then recomputes the cached rectangle. The info reports zero signed
 * area and no source polygons, and callers that routed along the lines can strip the added closing
 * segment with RemoveCloseLineFromRoute.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Gartatec.GeometryLib
{
    /// <summary>
    /// 连续的线段构成的多段线
    /// </summary>
    public class ConnectedLinesPoly2dInfo:Poly2dInfo
    {
        List<Line2dObj> _lines;
        Rect2d _rc;
        Polygon2dObj _polyRef;
        /// <summary>
        /// Null when the input chain was already closed; otherwise it holds the segment appended as
        /// the last entry of _lines.
        /// </summary>
        private Line2dObj _closeLine = null;

        public ConnectedLinesPoly2dInfo(IList<Line2dObj> connectedLines)
        {
            _lines = new List<Line2dObj>(connectedLines);
            //如果没有闭合，则添加一条闭合线
            if (!GeoApiLineSet.DetectIsClosed(_lines, true))
            {
                // The closing segment runs from the last line's end back to the first line's
                // start, so the chain becomes a loop.
                _closeLine = new Line2d(_lines[_lines.Count-1].To, _lines[0].From);
                _lines.Add(_closeLine);
            }

            _rc = GeoApiLineSet.GetLinesBoundRect(_lines).Value;

            Polygon2d poly = new Polygon2d();
            // CreateDirect stores these same line objects rather than copies, so _polyRef shares
            // its edges with _lines.
            poly.CreateDirect(_lines);
            _polyRef = poly;
        }

        /// <summary>
        /// Copy constructor behind Clone: the lines are cloned (with their Data when copyLineData
        /// is set), the rectangle is reused, and a new polygon is built over the clones.
        /// </summary>
        protected ConnectedLinesPoly2dInfo(ConnectedLinesPoly2dInfo rhs, bool copyLineData)
        {
            _lines = new List<Line2dObj>(
                GeoApiLineSet.CloneAsLine2dArc2d(rhs._lines, copyLineData));

            _rc = rhs._rc;

            // The public constructor appends the closing segment last, so its clone is taken from
            // the last position of the cloned list.
            if (rhs._closeLine != null)
                _closeLine = _lines[_lines.Count- 1];

            Polygon2d poly = new Polygon2d();
            poly.CreateDirect(_lines);
            _polyRef = poly;
        }

        public Line2dObj CloseLine { get { return _closeLine; } }

        /// <summary>
        /// Removes from each route every line whose Data is the closing segment, then drops routes
        /// left empty. Indices step back after each RemoveAt so the element that shifted into place
        /// is not skipped. Does nothing when the chain was already closed.
        /// </summary>
        public void RemoveCloseLineFromRoute(List<List<Line2dObj>> routes)
        {
            if (CloseLine == null) return;

            for (int i1 = 0; i1 < routes.Count; i1++)
            {
                List<Line2dObj> route = routes[i1];
                for (int k1 = 0; k1 < route.Count; k1++)
                {
                    if (route[k1].Data == CloseLine)
                    {
                        route.RemoveAt(k1);
                        k1--;
                    }
                }

                if (route.Count == 0)
                {
                    routes.RemoveAt(i1);
                    i1--;
                }
            }
        }

        //----Poly2dInfo接口
        public override Poly2dInfo Clone(bool copyLineData)
        {
            return new ConnectedLinesPoly2dInfo(this, copyLineData);
        }

        static Polygon2dObj[] _emptyPoly2dObjs = new Polygon2dObj[0];
        public override void GetSourcePolygon2dObjs(IList<Polygon2dObj> list)
        {
            //empty
        }

        /// <summary>
        /// Reports no source polygons through a shared static empty array, matching
        /// GetSourcePolygon2dObjs above, which adds nothing to the list.
        /// </summary>
        public override IList<Polygon2dObj> SourcePolygon2dObjs
        {
            get { return _emptyPoly2dObjs; }
        }

        public override Rect2d BoundingRect { get { return _rc; } }

        public override double SignedArea
        {
            get { return 0; }
        }

        public override void Offset(Vector2d vt)
        {
            base.Offset(vt);
            foreach (Line2dObj ln in _lines)
                ln.Offset(vt);

            // Recomputed from the moved lines; Rotate, RotateAt and Transfrom do the same, because
            // otherwise the cached rectangle would keep describing the old position.
            _rc = GeoApiLineSet.GetLinesBoundRect(_lines).Value;
        }

        public override void Rotate(Angle ang)
        {
            if (!ang.IsValid || ang == Angle.Right) return;

            base.Rotate(ang);
            foreach (Line2dObj ln in _lines)
                ln.Rotate(ang);

            _rc = GeoApiLineSet.GetLinesBoundRect(_lines).Value;
        }

        public override void RotateAt(Point2d pt, Angle ang)
        {
            if (!ang.IsValid || ang == Angle.Right) return;

            base.RotateAt(pt, ang);
            foreach (Line2dObj ln in _lines)
                ln.RotateAt(pt, ang);

            _rc = GeoApiLineSet.GetLinesBoundRect(_lines).Value;
        }
        public override void Transfrom(Matrix2d mt)
        {
            if (mt == null)
                return;
            base.Transfrom(mt);
            foreach (Line2dObj ln in _lines)
                ln.Transform(mt);

            _rc = GeoApiLineSet.GetLinesBoundRect(_lines).Value;
        }

        //----Poly2dInfo接口(Poly内部线段相关)-------
        public override int PolyLineCount { get { return _lines.Count; } }
        /// <summary>
        /// Indices pass through unchanged onto _polyRef, whose line list holds the same lines in
        /// the same order.
        /// </summary>
        public override bool MapLineIndex(int allLinesIndex, ref Polygon2dObj poly, ref int polyInd)
        {
            if (allLinesIndex < 0 || allLinesIndex > _lines.Count)
                return false;

            poly = _polyRef;
            polyInd = allLinesIndex;
            return true;
        }
        public override bool MapLineIndex(Polygon2dObj poly, int polyInd, ref int allLinesIndex)
        {
            if (polyInd < 0 || polyInd > _lines.Count)
                return false;

            allLinesIndex = polyInd;
            return true;
        }

        //-----点的几何操作
        public override int Contains(Point2d pt)
        {
            // Any nonzero result from ContainsPoint is reported as -1, while a result of 0 stays
            // 0.
            int r = GeoApiPoly.ContainsPoint(this, pt);
            return (r == 0 ? 0 : -1);
        }
    }
}
