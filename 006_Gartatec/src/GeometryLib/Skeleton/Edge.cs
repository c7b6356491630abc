/*
 * Models one offset edge for the skeleton computation: it keeps the working segment (optionally
 * reversed), its unit direction (exposed as NormalVector) and an offset vector scaled by the edge
 * weight. GetEdgesBisector combines the data of two consecutive edges into the velocity and
 * convexity of the vertex between them. Split candidates that hit this edge are collected through
 * AddSplitInfo and read back through SplitInfos in ascending distance order. The list is sorted
 * lazily on the first read and kept ordered by binary insertion afterwards.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace Gartatec.GeometryLib.Skeleton
{
    class Edge : IObjData
    {
        #region 成员变量
        private Line2dAbs _workLine;
        private bool _reverse;
        private Line2dObj _sourceLine;
        private Vector2d _vtUnitOffset;
        private List<SplitInfo> _possibleSplitInfos;
        private double _weight;
        private Vector2d? _vtEdgeNormal;
        #endregion

        #region 静态成员
        private bool _splitInfosNeedSort = true;
        private static SplitInfoDistanceAscCmper _splitInfoCmper = new SplitInfoDistanceAscCmper();

        /// <summary>
        /// Computes the bisector velocity of the vertex joining prevEdge and nextEdge. With sin the
        /// sine of the angle from the first edge direction to the second, the result is
        /// normal2·(|offset1|/sin) − normal1·(|offset2|/sin). For example, directions (1,0) then
        /// (0,1) with weight 1 give sin = 1 and (0,1) − (1,0) = (−1,1). isConvex is sin &gt; 0, or
        /// null when the edges are parallel or opposite.
        /// </summary>
        static internal void GetEdgesBisector(Edge prevEdge, Edge nextEdge,
            ref Vector2d vtBisector, ref bool? isConvex, ref bool isInverse)
        {
            isInverse = false;
            Vector2d vt1 = prevEdge.UnitOffset;
            Vector2d vt2 = nextEdge.UnitOffset;
            Vector2d? normal1 = prevEdge.NormalVector;
            Vector2d? normal2 = nextEdge.NormalVector;

            // A zero-length edge has no direction, so the vertex gets a zero bisector and counts
            // as convex.
            if (normal1 == null || normal2 == null)
            {
                vtBisector = new Vector2d();
                isConvex = true;
                return;
            }

            Angle angle1 = new Angle(normal1.Value.I, normal1.Value.J, true);
            Angle angle2 = new Angle(normal2.Value.I, normal2.Value.J, true);
            Angle angleOffset = angle2 - angle1;

            if (GeoMath.IsZero(angleOffset.Sin))
            {
                //如果此方法执行，则表明两边同向或者相反
                isConvex = null;
            }
            else
            {
                isConvex = angleOffset.Sin > 0;

                // The IsFinite checks send any non-finite quotient from a very small sine to the
                // fallback below.
                double dAdd1 = vt1.Length / angleOffset.Sin;
                if (GeoMath.IsFinite(dAdd1))
                {
                    Vector2d vtSum1 = normal2.Value;
                    vtSum1 *= dAdd1;

                    dAdd1 = vt2.Length / angleOffset.Sin;
                    if (GeoMath.IsFinite(dAdd1))
                    {
                        Vector2d vtSum2 = normal1.Value;
                        vtSum2 *= -dAdd1;
                        vtBisector = vtSum2 + vtSum1;
                        return;
                    }
                }
            }

            // Fallback for parallel edges or non-finite terms, where isConvex keeps the value
            // already set. A sign flip in either direction component marks the edges as running
            // against each other, giving a zero bisector and isInverse; otherwise the vertex moves
            // with the average of the two offsets.
            if (normal1.Value.I * normal2.Value.I < 0 || normal1.Value.J * normal2.Value.J < 0)
            {
                isInverse = true;
                vtBisector = new Vector2d();
            }
            else
                vtBisector = (vt1 + vt2) / 2.0;
        }
        #endregion

        #region 构造函数
        public Edge(Line2dObj sourceLine, Line2dAbs workLine, bool reverse, double weight)
        {
            _sourceLine = sourceLine;
            _workLine = workLine;
            _reverse = reverse;
            _weight = weight;
            // The direction uses From/To, which already honour _reverse; when Normalize returns
            // false, as for a zero-length edge, the edge keeps a null NormalVector and a zero
            // offset.
            _vtUnitOffset = To - From;

            if (_vtUnitOffset.Normalize())
            {
                _vtEdgeNormal = _vtUnitOffset;
                // The unit direction is stored before it is turned, so NormalVector holds the edge
                // direction while UnitOffset holds the turned vector scaled by weight.
                _vtUnitOffset.TurnLeft();
                _vtUnitOffset *= weight;
            }
            else
            {
                //防止出现顶点位置重合的情况
                _vtEdgeNormal = null;
                _vtUnitOffset = new Vector2d();
            }
        }
        #endregion

        public double Weight
        {
            get
            {
                return _weight;
            }
        }

        public Point2d From
        {
            get
            {
                return _reverse ? _workLine.To : _workLine.From;
            }
        }

        public Point2d To
        {
            get
            {
                return _reverse ? _workLine.From : _workLine.To;
            }
        }

        public Vector2d? NormalVector
        {
            get
            {
                return _vtEdgeNormal;
            }
        }

        public Line2dObj SourceLine
        {
            get
            {
                return _sourceLine;
            }
        }

        public bool IsReverse
        {
            get
            {
                return _reverse;
            }
        }

        public Vector2d UnitOffset
        {
            get
            {
                return _vtUnitOffset;
            }
        }

        /// <summary>
        /// Returns null until the first AddSplitInfo call; the first read sorts by ascending
        /// Distance and clears the flag, so later additions insert in order.
        /// </summary>
        public List<SplitInfo> SplitInfos
        {
            get
            {
                if (_possibleSplitInfos == null)
                {
                    return null;
                }

                if (_splitInfosNeedSort)
                {
                    _possibleSplitInfos.Sort(_splitInfoCmper);
                    _splitInfosNeedSort = false;
                }

                return _possibleSplitInfos;
            }
        }

        public void AddSplitInfo(SplitInfo info)
        {
            if (_possibleSplitInfos == null)
            {
                _possibleSplitInfos = new List<SplitInfo>();
            }

            // Before the first read, items are only appended and sorted later. After it,
            // BinarySearch finds the insertion point (its complement when there is no exact
            // match), so the list stays sorted without a full re-sort.
            if (_splitInfosNeedSort)
            {
                _possibleSplitInfos.Add(info);
            }
            else
            {
                int index = _possibleSplitInfos.BinarySearch(info, _splitInfoCmper);
                if (index < 0) index = ~index;

                _possibleSplitInfos.Insert(index, info);
            }
        }

        //此比较器为了满足添加的需求
        private class SplitInfoDistanceAscCmper : System.Collections.Generic.IComparer<SplitInfo>
        {
            #region IComparer<SplitInfo> 成员

            /// <summary>
            /// Distances within the AreGeoEqual tolerance count as equal, so the order among
            /// near-equal entries is not defined.
            /// </summary>
            public int Compare(SplitInfo info1, SplitInfo info2)
            {
                if (!GeoMath.AreGeoEqual(info1.Distance, info2.Distance))
                {
                    return info1.Distance > info2.Distance ? 1 : -1;
                }
                else
                {
                    return 0;
                }
            }

            #endregion
        }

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

        private object _data;
    }
}
