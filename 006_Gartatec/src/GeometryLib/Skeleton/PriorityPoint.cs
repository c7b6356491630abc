/*
 * Describes one candidate event of the skeleton wavefront: either an edge event, where a vertex
 * and its next neighbour meet, or a split event, where a vertex hits another edge.
 * GetVertexEdgeEvent finds where the bisector rays of a vertex and its Next meet, handling inverse
 * and parallel-edge vertices first. The split constructor instead takes its point and distance
 * from a SplitInfo. Each event records the vertices and edges it was built from, so IsValid can
 * reject it once the vertex list has changed.
 */
using System;

namespace Gartatec.GeometryLib.Skeleton
{
    struct PriorityPoint
    {
        Vertex _priorityVertex;
        Vertex _closingVertex;
        Edge _prevEdgeOfSplitter;
        Edge _prevEdgeOfSplitee;
        Edge _nextEdgeOfSplitee;

        Point2d? _ptEvent;
        double _distance;
        bool _isInverseEdgeEvent;
        double? _parallelDifference;

        /// <summary>
        /// Moves the previous and next vertices along their bisectors from their own distances to
        /// ver's distance, giving their positions at the moment ver was created.
        /// </summary>
        internal static void GetVertexEdgesPoints(Vertex ver, ref Point2d ptInFrom, ref Point2d ptOutTo)
        {
            ptInFrom = ver.Prev.Point + ver.Prev.BisectorVector * (ver.Distance - ver.Prev.Distance);
            ptOutTo = ver.Next.Point + ver.Next.BisectorVector * (ver.Distance - ver.Next.Distance);
        }

        internal static bool GetVertexEdgeEvent(Vertex ver1,
            ref Point2d ptConnect, ref double distance, ref bool isInverseEdgeEvent, ref double? parallelDif)
        {
            // An inverse vertex triggers at its own distance and meets its Next's moved position,
            // but only if that position is no farther away than its Prev's; otherwise no event is
            // reported for this pair.
            if (ver1.IsInverse)
            {
                Point2d ptInFrom = new Point2d(), ptOutTo = new Point2d();
                GetVertexEdgesPoints(ver1, ref ptInFrom, ref ptOutTo);

                if (ptOutTo.DistanceSqr(ver1.Point) <= ptInFrom.DistanceSqr(ver1.Point))
                {
                    ptConnect = ptOutTo;
                    distance = ver1.Distance;
                    isInverseEdgeEvent = true;

                    return true;
                }
                else
                {
                    return false;
                }
            }
            
            Vertex ver2 = ver1.Next;
            // Mirror case: if the next vertex is inverse, the event lies at its Prev's position
            // moved to ver2's distance, provided that position is at least as close as ver2's
            // Next.
            if (ver2.IsInverse)
            {
                Point2d ptInFrom = new Point2d(), ptOutTo = new Point2d();
                GetVertexEdgesPoints(ver2, ref ptInFrom, ref ptOutTo);

                if (ptInFrom.DistanceSqr(ver2.Point) <= ptOutTo.DistanceSqr(ver2.Point))
                {
                    ptConnect = ptInFrom;
                    distance = ver2.Distance;
                    isInverseEdgeEvent = true;

                    return true;
                }
                else
                {
                    return false;
                }
            }

            if (ProcessVer1Parallel(ver1, ref ptConnect, ref distance, ref isInverseEdgeEvent, ref parallelDif))
            {
                return true;
            }
            if (ProcessVer2Parallel(ver2, ref ptConnect, ref distance, ref isInverseEdgeEvent, ref parallelDif))
            {
                return true;
            }

            // Each vertex moves as P(t) = pt − d·vt + t·vt and reaches pt at distance d. Equating
            // X gives t = di/dij and equating Y gives t = dis2/dj; the axis with the larger
            // |denominator| is used. Example: pt1 (0,0), vt1 (1,1), pt2 (4,0), vt2 (−1,1) and d1 =
            // d2 = 0 give dij = −2, di = −4 and t = 2, while dj = 0 makes the Y quotient NaN, and
            // it is ignored.
            Point2d pt1 = ver1.Point;
            Point2d pt2 = ver2.Point;
            Vector2d vt1 = ver1.BisectorVector;
            Vector2d vt2 = ver2.BisectorVector;
            double d1 = ver1.Distance;
            double d2 = ver2.Distance;

            double eventDistance;
            double dij, di, dj, dis;
            dij = vt2.I - vt1.I;
            dj = vt2.J - vt1.J;
            di = pt1.X - d1 * vt1.I - (pt2.X - d2 * vt2.I);
            dis = di / dij;
            double dis2 = (pt1.Y - d1 * vt1.J) - (pt2.Y - d2 * vt2.J);
            double dis1 = dis2 / dj;
            if (Math.Abs(dij) > Math.Abs(dj))
            {
                eventDistance = dis;
            }
            else
            {
                eventDistance = dis1;
            }

            // When both quotients are non-finite, the bisectors give no single crossing. The pair
            // meets only if both vertices coincide once moved to the larger of their distances,
            // and that point is reported as an inverse edge event.
            if (!GeoMath.IsFinite(dis) && !GeoMath.IsFinite(dis1))
            {
                double dist = Math.Max(ver1.Distance, ver2.Distance);

                Point2d pt1MaxDist = ver1.Point + ver1.BisectorVector * (dist - ver1.Distance);
                Point2d pt2MaxDist = ver2.Point + ver2.BisectorVector * (dist - ver2.Distance);

                if (pt1MaxDist == pt2MaxDist)
                {
                    ptConnect = pt1MaxDist + (pt2MaxDist - pt1MaxDist) / 2.0;
                    distance = dist;
                    isInverseEdgeEvent = true;
                    return true;
                }
                else
                {
                    return false;
                }
            }

            // An event that is negative or earlier than either vertex's creation distance lies
            // behind the wavefront and is rejected.
            if (eventDistance < 0 || GeoMath.AreGeoLess(eventDistance, d1) || GeoMath.AreGeoLess(eventDistance, d2))
            {
                return false;
            }

            // The point is taken along the longer bisector vector; in the example above both
            // lengths are equal, so vertex 2 gives (4 − 2, 0 + 2) = (2,2).
            if (vt1.LengthSquare > vt2.LengthSquare)
            {
                ptConnect = new Point2d(pt1.X + (eventDistance - d1) * vt1.I, pt1.Y + (eventDistance - d1) * vt1.J);
                distance = eventDistance;
            }
            else
            {
                ptConnect = new Point2d(pt2.X + (eventDistance - d2) * vt2.I, pt2.Y + (eventDistance - d2) * vt2.J);
                distance = eventDistance;
            }

            return true;
        }

        /// <summary>
        /// Handles a vertex between parallel edges (IsConvex null) whose outgoing edge is lighter
        /// than its incoming one. The event happens at the vertex's own distance, at its Next moved
        /// to that distance, and the weight gap is returned in parallelDif.
        /// </summary>
        static bool ProcessVer1Parallel(Vertex ver1,
            ref Point2d ptConnect, ref double distance, ref bool isInverseEdgeEvent, ref double? parallelDif)
        {
            if (ver1.IsConvex != null)
            {
                return false;
            }

            Vector2d? prevUnitOffset = ver1.PrevEdge.UnitOffset;
            Vector2d? nextUnitOffset = ver1.Edge.UnitOffset;
            if (prevUnitOffset == null || nextUnitOffset == null)
            {
                return false;
            }
            if (ver1.Edge.Weight == ver1.PrevEdge.Weight)
            {
                return false;
            }
            double dif = ver1.Edge.Weight - ver1.PrevEdge.Weight;
            if (dif > 0)
            {
                return false;
            }

            Point2d ptInFrom = new Point2d(), ptOutTo = new Point2d();
            GetVertexEdgesPoints(ver1, ref ptInFrom, ref ptOutTo);

            ptConnect = ptOutTo;
            distance = ver1.Distance;
            isInverseEdgeEvent = false;
            parallelDif = Math.Abs(dif);

            return true;
        }

        /// <summary>
        /// Mirror of the case above for ver2: it applies when ver2's outgoing edge is heavier, and
        /// the event point is ver2's Prev moved to ver2's distance.
        /// </summary>
        static bool ProcessVer2Parallel(Vertex ver2,
            ref Point2d ptConnect, ref double distance, ref bool isInverseEdgeEvent, ref double? parallelDif)
        {
            if (ver2.IsConvex != null)
            {
                return false;
            }

            Vector2d? prevUnitOffset = ver2.PrevEdge.UnitOffset;
            Vector2d? nextUnitOffset = ver2.Edge.UnitOffset;
            if (prevUnitOffset == null || nextUnitOffset == null)
            {
                return false;
            }
            if (ver2.Edge.Weight == ver2.PrevEdge.Weight)
            {
                return false;
            }
            double dif = ver2.Edge.Weight - ver2.PrevEdge.Weight;
            if (dif < 0)
            {
                return false;
            }

            Point2d ptInFrom = new Point2d(), ptOutTo = new Point2d();
            GetVertexEdgesPoints(ver2, ref ptInFrom, ref ptOutTo);

            ptConnect = ptInFrom;
            distance = ver2.Distance;
            isInverseEdgeEvent = false;
            parallelDif = Math.Abs(dif);

            return true;
        }

        public PriorityPoint(Vertex ver)
        {
            _priorityVertex = ver;
            _closingVertex = ver.Next;
            _prevEdgeOfSplitter = null;
            _prevEdgeOfSplitee = null;
            _nextEdgeOfSplitee = null;

            Point2d ptEvent = new Point2d();
            double distance = 0;
            bool isInverseEdgeEvent = false;
            double? parallelDif = null;

            if (GetVertexEdgeEvent(ver, ref ptEvent, ref distance, ref isInverseEdgeEvent, ref parallelDif))
            {
                _ptEvent = ptEvent;
                _distance = distance;
                _isInverseEdgeEvent = isInverseEdgeEvent;
                _parallelDifference = parallelDif;
            }
            else
            {
                // Callers must check Point for null; in that case Distance holds double.MinValue.
                _ptEvent = null;
                _distance = double.MinValue;
                _isInverseEdgeEvent = false;
                _parallelDifference = null;
            }
        }

        public PriorityPoint(Vertex priorityVer, SplitInfo splitInfo)
        {
            _priorityVertex = priorityVer;
            _closingVertex = splitInfo.Spliter;
            // The splitter's incoming edge and the edges on both sides of the priority vertex are
            // captured so IsValid can detect later changes; a non-null splitter edge is also what
            // marks this instance as a split event.
            _prevEdgeOfSplitter = _closingVertex.PrevEdge;
            _prevEdgeOfSplitee = priorityVer.PrevEdge;
            _nextEdgeOfSplitee = priorityVer.Next.Edge;

            _ptEvent = splitInfo.Point;
            _distance = splitInfo.Distance;
            _isInverseEdgeEvent = false;
            _parallelDifference = null;
        }

        public Vertex PriorityVertex
        {
            get
            {
                return _priorityVertex;
            }
        }

        public Vertex ClosingVertex
        {
            get
            {
                return _closingVertex;
            }
        }

        public Point2d? Point
        {
            get
            {
                return _ptEvent;
            }
        }

        public double Distance
        {
            get
            {
                return _distance;
            }
        }

        public bool IsInverseEdgeEvent
        {
            get
            {
                return _isInverseEdgeEvent;
            }
        }

        public double? ParallelDifference
        {
            get
            {
                return _parallelDifference;
            }
        }

        public bool IsSplitEvent
        {
            get
            {
                return _prevEdgeOfSplitter != null;
            }
        }

        /// <summary>
        /// Every check requires both vertices to be active. An edge event stays valid while the two
        /// vertices are still neighbours in either direction. A split event also needs the captured
        /// edges to still border the same vertices, and the splitter must not be next to the
        /// priority vertex or two steps after it.
        /// </summary>
        public bool IsValid
        {
            get
            {
                if (!_priorityVertex.IsActive || !_closingVertex.IsActive)
                {
                    return false;
                }

                if (_prevEdgeOfSplitter == null)
                {
                    return _priorityVertex.Next == _closingVertex || _priorityVertex.Prev == _closingVertex;
                }

                if (_closingVertex.Prev.Edge != _prevEdgeOfSplitter)
                {
                    return false;
                }
                if (_prevEdgeOfSplitee != _priorityVertex.Prev.Edge || _nextEdgeOfSplitee != _priorityVertex.Next.Edge)
                {
                    return false;
                }

                if (_closingVertex.Prev == _priorityVertex || _closingVertex.Next == _priorityVertex || _closingVertex.Prev.Prev == _priorityVertex)
                {
                    return false;
                }

                return true;
            }
        }
    }
}
