/*
 * Presents a single Polygon2dObj as a Poly2dInfo, holding a reference to it rather than a copy.
 * The bounding rectangle and signed area are computed from the polygon on first request and then
 * cached. Transforms passed through this object update or drop those caches before moving the
 * polygon. Line indices map one-to-one onto the polygon's own Lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Gartatec.GeometryLib
{
    /// <summary>
    /// Polygon2dObj类别的Poly2dInfo
    /// </summary>
    public class Polygon2dObjInfo:Poly2dInfo
    {
        private Polygon2dObj _poly;
        /// <summary>
        /// Null until first requested, and reset by transforms that could change it. Edits made to
        /// the polygon directly, outside this object, are not seen by these caches.
        /// </summary>
        private Rect2d?   _boundingRect;

        private double? _signedArea;

        /// <summary>
        /// polylineInfo具有原有对象的引用
        /// </summary>
        public Polygon2dObjInfo(Polygon2dObj poly)
        {
            _poly = poly;
        }

        public Polygon2dObj SrcPolygon2dObj
        {
            get { return _poly; }
        }

        //----Poly2dInfo接口
        public override Poly2dInfo Clone(bool copyLineData)
        {
            // Clones the polygon as well, so the new info does not share edges with this one.
            return new Polygon2dObjInfo(GeoApiPoly.ClonePolygon(_poly, copyLineData));
        }

        public override void GetSourcePolygon2dObjs(IList<Polygon2dObj> list)
        {
            list.Add(_poly);
        }

        public override IList<Polygon2dObj> SourcePolygon2dObjs
        {
            // A new one-element array is built on each call.
            get { return new Polygon2dObj[1] { _poly }; }
        }

        public override Rect2d BoundingRect
        {
            get
            {
                if (!_boundingRect.HasValue)
                    _boundingRect = _poly.BoundingRect;
                return _boundingRect.Value;
            }
        }

        public override double SignedArea
        {
            get
            {
                if (!_signedArea.HasValue)
                    _signedArea = _poly.SignedArea;
                return _signedArea.Value;
            }
        }

        public override void Offset(Vector2d vt)
        {
            base.Offset(vt);
            // A translation moves the rectangle without changing its size, so the cached value is
            // shifted rather than dropped, and the cached signed area stays valid.
            if (_boundingRect.HasValue)
            {
                Rect2d rc = _boundingRect.Value; //复制一个
                rc.Offset(vt);
                // Stored back because Offset changed only the local copy taken from the nullable.
                _boundingRect = rc;
            }

            _poly.Offset(vt);
        }

        public override void Rotate(Angle ang)
        {
            if (!ang.IsValid || ang == Angle.Right)
                return;

            base.Rotate(ang);
            // Rotation keeps the area, so only the rectangle cache is dropped.
            _boundingRect = null;//清除
            _poly.Rotate(ang);
        }

        public override void RotateAt(Point2d pt, Angle ang)
        {
            if (!ang.IsValid || ang == Angle.Right)
                return;

            base.RotateAt(pt, ang);
            _boundingRect = null;//清除
            _poly.RotateAt(pt, ang);
        }
        public override void Transfrom(Matrix2d mt)
        {
            if (mt == null)
                return;
            base.Transfrom(mt);
            // A general matrix may scale or mirror, so both the rectangle cache and the area cache
            // are dropped.
            _boundingRect = null;//清除
            _signedArea = null;
            _poly.Transform(mt);
        }

        //----Poly2dInfo接口(Poly内部线段相关)-------
        public override int PolyLineCount { get { return _poly.Lines.Count; } }
        public override bool MapLineIndex(int allLinesIndex, ref Polygon2dObj poly, ref int polyInd)
        {
            // Valid indices run from 0 to Lines.Count - 1 and map onto the wrapped polygon
            // unchanged.
            if (allLinesIndex < 0 || allLinesIndex >= _poly.Lines.Count)
                return false;

            poly = _poly;
            polyInd = allLinesIndex;
            return true;
        }

        public override bool MapLineIndex(Polygon2dObj poly, int polyInd, ref int allLinesIndex)
        {
            if (polyInd < 0 || polyInd >= _poly.Lines.Count)
                return false;

            allLinesIndex = polyInd;
            return true;
        }
        //-------------

        public override int Contains(Point2d pt)
        {
            return GeoApiPoly.ContainsPoint(this, pt);
        }

    }
}
