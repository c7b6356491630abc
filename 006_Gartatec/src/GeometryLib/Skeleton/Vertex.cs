/*
 * Represents a vertex of the moving wavefront, linked to its neighbours through Prev and Next
 * within a LAV. It holds its incoming PrevEdge, outgoing Edge, the distance at which it was
 * created, its position at that distance and its bisector velocity. Constructors build original
 * vertices at distance 0, event vertices from a PriorityPoint, and simple vertices with a zero
 * bisector; none of them sets Prev, Next, Lav or IsActive, which the caller must assign.
 * IsValidSplitInfo and GetFirstSplitInfo pick the nearest split candidate against Edge that can
 * still happen.
 */
using System.Collections.Generic;

namespace Gartatec.GeometryLib.Skeleton
{
    class Vertex : IObjData
    {
        #region 成员变量
        private Edge _edge;
        private Edge _prevEdge;
        private Vertex _prev;
        private Vertex _next;
        private LAV _lav;
        private Vertex _top1, _top2;
        private double _distance;
        private Point2d _point;
        private Vector2d _vtBisector;
        private bool _isActive;
        private bool? _isConvex;
        private bool _isInverse;
        private SplitInfo _splitInfo;
        private object _data;
        #endregion

        #region 公共属性
        public object Data
        {
            get
            {
                return _data;
            }
            set
            {
                _data = value;
            }
        }
        #endregion

        #region 构造函数
        public Vertex(Edge prvEdge, Edge edge)
        {
            // An original vertex sits at the start of its outgoing edge (edge.From), at distance
            // 0.
            Set(prvEdge, edge, 0, edge.From);
        }

        public Vertex(Edge prvEdge, Edge edge, Point2d ptVer)
        {
            Set(prvEdge, edge, 0, ptVer);
        }

        //简单顶点
        public Vertex(double distance, Point2d ptConnect)
        {
            // No edges are attached, so Edge and PrevEdge stay null, the vertex does not move
            // (zero bisector) and it is marked convex.
            _edge = null;
            _prevEdge = null;
            _distance = distance;
            _point = ptConnect;
            _vtBisector = new Vector2d();
            _isInverse = false;
            _isConvex = true;
        }

        private void Set(Edge prvEdge, Edge edge, double distance, Point2d ptConnect)
        {
            _edge = edge;
            _prevEdge = prvEdge;
            _distance = distance;
            _point = ptConnect;
            // Bisector, convexity and the inverse flag all come from GetEdgesBisector for the two
            // edges, so every constructor that goes through Set gets them together.
            Edge.GetEdgesBisector(prvEdge, edge,
                ref _vtBisector, ref _isConvex, ref _isInverse);
        }

        // 构造 splitVertex
        public Vertex(PriorityPoint ppt)
        {
            // Joins the priority vertex's incoming edge with its Next's outgoing edge, dropping
            // the edge between them; Point.Value throws if the event carries no point.
            Vertex priorityVer = ppt.PriorityVertex;
            Set(priorityVer.PrevEdge, priorityVer.Next.Edge, ppt.Distance, ppt.Point.Value); 
        }

        public Vertex(PriorityPoint ppt, bool first)
        {
            Vertex ver1 = ppt.PriorityVertex;
            Vertex ver2 = ppt.ClosingVertex;
            // The two vertices created for a split sit at the same point. The first runs from the
            // split edge (the priority vertex's Edge) into the splitter's outgoing edge, and the
            // second runs from the splitter's incoming edge into the split edge.
            if (first)
            {
                Set(ver1.Edge, ver2.Edge, ppt.Distance, ppt.Point.Value); 
            }
            else
            {
                Set(ver2.PrevEdge, ver1.Edge, ppt.Distance, ppt.Point.Value); 
            }
        }

        #endregion

        public Edge Edge
        {
            get
            {
                return _edge;
            }
        }

        public Edge PrevEdge
        {
            get
            {
                return _prevEdge;
            }
        }

        public Vertex Prev
        {
            get
            {
                return _prev;
            }
            internal set
            {
                _prev = value;
            }
        }

        public Vertex Next
        {
            get
            {
                return _next;
            }
            internal set
            {
                _next = value;
            }
        }

        public LAV Lav
        {
            get
            {
                return _lav;
            }
            internal set
            {
                _lav = value;
            }
        }

        public Vertex Top1
        {
            get
            {
                return _top1;
            }
            internal set
            {
                _top1 = value;
            }
        }

        public Vertex Top2
        {
            get
            {
                return _top2;
            }
            internal set
            {
                _top2 = value;
            }
        }

        public double Distance
        {
            get
            {
                return _distance;
            }
        }

        public Point2d Point
        {
            get
            {
                return _point;
            }
        }

        public Vector2d BisectorVector
        {
            get
            {
                return _vtBisector;
            }
        }

        public bool IsActive
        {
            get
            {
                return _isActive;
            }
            internal set
            {
                if (_isActive == value)
                    return;

                _isActive = value;
            }
        }

        public bool? IsConvex
        {
            get
            {
                return _isConvex;
            }
            internal set
            {
                _isConvex = value;
            }
        }
        
        public bool IsInverse
        {
            get
            {
                return _isInverse;
            }
            internal set
            {
                _isInverse = value;
            }
        }

        public SplitInfo CurrentSplitInfo
        {
            get
            {
                return _splitInfo;
            }
            internal set
            {
                _splitInfo = value;
            }
        }

        /// <summary>
        /// Checks that a split candidate against this vertex's Edge can still happen: the candidate
        /// must be valid, its splitter's LAV must allow merging or splitting with this one, the
        /// splitter must not be next to this vertex, and the event must not be earlier than either
        /// end vertex.
        /// </summary>
        internal bool IsValidSplitInfo(SplitInfo info)
        {
            if (!info.IsValid)
                return false;

            if (!Lav.CanMergeOrSplitWith(info.Spliter.Lav))
                return false;

            Vertex splitter = info.Spliter;
            if (splitter.Next == this || splitter.Prev == this || splitter.Prev.Prev == this)
                return false;

            if (GeoMath.AreGeoLess(info.Distance, Distance) || GeoMath.AreGeoLess(info.Distance, Next.Distance))
            {
                return false;
            }

            Vector2d? normal = Edge.NormalVector;
            if (normal == null)
            {
                //出现这种情况应该是造成Vertex的Edge的坐标一致造成的
                return false;
            }

            // Moves both end vertices to the event distance and projects the event point onto the
            // edge direction. Within tolerance, the point must not lie before this end (projection
            // ≥ 0) or beyond the Next end (projection ≤ 0). For example, with direction (1,0) and
            // ends moved to x = 0 and x = 5, an event at x = 3 gives 3 and −2 and is accepted.
            Point2d ptV1 = Point + BisectorVector * (info.Distance - Distance);
            double dtDist1 = (info.Point - ptV1).Dot(normal.Value);
            if (GeoMath.AreGeoLess(dtDist1, 0))
                return false;

            Point2d ptV2 = Next.Point + Next.BisectorVector * (info.Distance - Next.Distance);
            double dtDist2 = (info.Point - ptV2).Dot(normal.Value);
            if (GeoMath.AreGeoGreater(dtDist2, 0))
                return false;

            return true;
        }

        internal SplitInfo GetFirstSplitInfo()
        {
            if (!IsActive)
                return null;

            // Reading SplitInfos sorts the list by ascending distance, so the first candidate that
            // passes IsValidSplitInfo is the nearest one still possible; the invalid ones before
            // it are skipped but not removed.
            List<SplitInfo> infos = Edge.SplitInfos; // 此线作为被分区线

            if (infos == null)
                return null;

            for (int i = 0; i < infos.Count; i++)
            {
                SplitInfo info = infos[i];
                if (IsValidSplitInfo(info))
                    return info;
            }

            return null;
        }

        #region 辅助结构
        private struct DistanceLav
        {
            public double Distance;
            public LAV Lav;

            public DistanceLav(double distance, LAV lav)
            {
                Distance = distance;
                Lav = lav;
            }
        }
        #endregion
    }
}
