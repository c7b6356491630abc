/*
 * Concrete solid polygon that stores its boundary as a list of line objects, each ending where the
 * next begins. It can be built from points, a rectangle, a regular polygon outline, an existing
 * line list or another polygon. All of these builders fill _lines, and every computation in the
 * base class reads that list through Lines. PolyInfo wraps the polygon in a fresh Polygon2dObjInfo
 * on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Gartatec.GeometryLib
{
    public class Polygon2d : Polygon2dObj
    {
        protected List<Line2dObj> _lines = new List<Line2dObj>();
        //--
        public Polygon2d() { }
        public Polygon2d(Rect2d rc) { CreateRect(rc); }
        /// <param name="center">多边形中心</param>
        /// <param name="radius">多边形垂直(指向右)方向的半径</param>
        /// <param name="sideNum">多边形边数量</param>
        public Polygon2d(Point2d center, double radius, int sideNum)
        {
            CreateRegular(center, radius, sideNum);
        }

        public Polygon2d(IList<Point2d> pts, bool checkAntiClockwise)
        {
            Create(pts, checkAntiClockwise);
        }

        /// <summary>
        /// Unless direct is true, the lines are first cloned with their Data. With direct, the
        /// given objects themselves become the edges.
        /// </summary>
        public Polygon2d(IList<Line2dObj> lines, bool direct = false)
        {
            if (!direct)
                lines = GeoApiLineSet.CloneAsLine2dArc2d(lines, true);
            CreateDirect(lines);
        }

        /// <summary>
        /// Each edge is cloned, and Data is carried over only when copyLineData is set.
        /// </summary>
        public Polygon2d(Polygon2dObj rhs, bool copyLineData = false)
        {
            for (int i1 = 0; i1 < rhs.Lines.Count; i1++)
            {
                Line2dObj line = rhs.Lines[i1];
                Line2dObj newln = GeoApiLine.CloneAsLine2dArc2d(line);
                if (copyLineData)
                    newln.Data = line.Data;

                _lines.Add(newln);
            }
        }


        //--------
        public bool Create(IList<Point2d> pts, bool checkAntiClockwise)
        {
            // Fewer than three points leaves the existing edges untouched and returns false.
            if (pts.Count < 3)
                return false;

            MakeLines(pts);
            if (checkAntiClockwise && IsClockwise)
                ReverseDirection();
            return true;
        }

        //---内部辅助
        public void MakeLines(IList<Point2d> pts)
        {
            _lines.Clear();
            for (int i1 = 0; i1 < pts.Count; i1++)
            {
                // The last point wraps to index 0, so three points p0, p1, p2 give edges p0-p1,
                // p1-p2 and p2-p0.
                int n1 = i1 + 1;
                if (n1 == pts.Count)
                    n1 = 0;

                _lines.Add(new Line2d(pts[i1], pts[n1]));
            }
        }
        /// <summary>
        /// Stores references to the given lines without copying them.
        /// </summary>
        public void CreateDirect(IList<Line2dObj> lines)
        {
            _lines.Clear();
            for (int i1 = 0; i1 < lines.Count; i1++)
                _lines.Add(lines[i1]);
        }

        public bool CreateRegular(Point2d center, double radius, int sideNum)
        {
            // Clear runs first, so a failed build leaves the polygon empty.
            Clear();
            if (radius == 0 || sideNum < 3)
                return false;
            //
            Angle dang = new Angle(Math.PI * 2 / sideNum);
            Vector2d vt = new Vector2d(0, -radius);//从右水平方向转向下
            // Starting half a step back from the downward vector places the first two vertices
            // symmetrically about it. With sideNum 6 the step is 60 degrees and those vertices sit
            // 30 degrees either side, so the bottom edge is horizontal.
            vt.Rotate(-dang.Halve);
            List<Point2d> pts = new List<Point2d>();
            for (int i1 = 0; i1 < sideNum; i1++)
            {
                Point2d pt = center + vt;
                pts.Add(pt);
                vt.Rotate(dang);//顺时钟转动
            }

            // checkAntiClockwise is false, so the winding is whatever the rotation order produced.
            return Create(pts, false);
        }

        public void CreateRect(Rect2d rc)
        {
            Clear();
            // Edges run bottom-left, bottom-right, top-right, top-left and back to the start.
            _lines.Add(new Line2d(rc.BottomLeft, rc.BottomRight));
            _lines.Add(new Line2d(rc.BottomRight, rc.TopRight));
            _lines.Add(new Line2d(rc.TopRight, rc.TopLeft));
            _lines.Add(new Line2d(rc.TopLeft, rc.BottomLeft));
        }

        public override PolyType PolyType
        {
            get { return PolyType.Solid; }
        }

        public override void Clear()
        {
            _lines.Clear();
        }


        public override IList<Line2dObj> Lines
        {
            get { return _lines; }
        }

        public override Poly2dInfo PolyInfo
        {
            get { return new Polygon2dObjInfo(this); }
        }

    }
}
