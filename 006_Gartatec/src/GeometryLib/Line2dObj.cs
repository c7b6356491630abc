using System;
using System.Collections.Generic;

namespace Gartatec.GeometryLib
{
    /// <summary>
    /// 线基类
    /// </summary>
    public abstract class Line2dObj : Geo2dObj
    {
        /// <summary>
        /// 线类型
        /// </summary>
        public abstract LineType LineType { get; }

        /// <summary>
        /// 是否是弧线
        /// </summary>
        public abstract bool IsValidArc { get; }

        /// <summary>
        /// 起点
        /// </summary>
        public abstract Point2d From { get; set; }

        /// <summary>
        /// 终点
        /// </summary>
        public abstract Point2d To { get; set; }

        /// <summary>
        /// 长度
        /// </summary>
        public abstract Double Length { get; }

        /// <summary>
        /// 中点
        /// </summary>
        public abstract Point2d MidPoint { get; }

        /// <summary>
        /// 逆向
        /// </summary>
        public abstract void ReverseDirection();

        /// <summary>
        /// 获取所有线的点
        /// </summary>
        /// <param name="pts">点列表</param>
        /// <param name="lines">线列表</param>
        /// <param name="sortPt">是否按照起点sort</param>
        /// <param name="alignPt">线中间点是否对齐</param>
        public abstract void GetSubLines(List<Point2d> pts, List<Line2dObj> lines, Boolean sortPt, Boolean alignPt);

        /// <summary>
        /// 相交判断
        /// </summary>
        /// <param name="rhs">相交的线</param>
        /// <param name="pts">交点列表，如果相交的话</param>
        /// <param name="lhsLP">线1相交点的逻辑线类型</param>
        /// <param name="rhsLP">线2相交点的逻辑线类型</param>
        /// <returns>是否相交</returns>
        public abstract Boolean Crosses(Line2dObj rhs, List<CrossPoint2d> pts = null, LinePart lhsLP = LinePart.InLine, LinePart rhsLP = LinePart.InLine);

        /// <summary>
        /// 判断是两条几何线是否相等
        /// </summary>
        /// <param name="lhs">线1</param>
        /// <param name="rhs">线2</param>
        /// <returns>是否相等</returns>
        public static Boolean AreGeometoryEqual(Line2dObj lhs, Line2dObj rhs)
        {
            // Two nulls count as equal and exactly one null as unequal, so nothing below sees
            // null. Endpoints are compared in order, so a line with From and To swapped is not
            // equal.
            if ((lhs == null) != (rhs == null))
                return false;
            else if (lhs == null)
                return true;
            else if (lhs.From != rhs.From || lhs.To != rhs.To)
                return false;
            else if (lhs.IsValidArc != rhs.IsValidArc)
                return false;

            if (lhs.IsValidArc)
            {
                // Any line that reports IsValidArc is expected to be an Arc2dAbs. Otherwise the
                // cast gives null and reading OnArc throws.
                Arc2dAbs lhArc = lhs as Arc2dAbs;
                Arc2dAbs rhArc = rhs as Arc2dAbs;
                // For arcs, matching endpoints are not enough: OnArc must match as well.
                if (lhArc.OnArc != rhArc.OnArc)
                    return false;
            }

            return true;
        }
    }
}
