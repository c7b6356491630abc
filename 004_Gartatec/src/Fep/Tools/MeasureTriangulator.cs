/*
 * Finds a new polygon vertex by intersecting two circles. One circle is centred on the
 * last-but-one host point, with the current last side as its radius. The other is centred on a
 * chosen reference point, with the typed length as its radius. The reference is kept as an index
 * into the host's points. Enabling or resetting puts it on the third-from-last point, and
 * NavigateReferencePoint walks it backwards. Because setting Enabled always resets the index,
 * callers must enable the triangulator before reading ReferencePoint or calling Triangulate.
 */
using System;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Tools
{
    public class MeasureTriangulator
    {
        private ITriangleHost host;
        private bool enable;
        private int referenceIndex;

        /// <summary>
        /// 返回参考点，如果参考点设置错误，则返回null
        /// </summary>
        public Point2d? ReferencePoint
        {
            get
            {
                // The range check covers both -1 (no reference) and an index left beyond the end
                // after points were removed.
                if (referenceIndex >= 0 && referenceIndex < host.Count)
                    return host[referenceIndex];
                return null;
            }
        }

        public ITriangleHost Host
        {
            get { return host; }
        }


        /// <summary>
        /// 判断是否允许使用三角测量
        /// </summary>
        public bool Enabled
        {
            get { return enable; }
            set
            {
                enable = value;
                ResetReferencePoint();
            }
        }

        /// <summary>
        /// 获取一个值，该值指示参考点是否有效
        /// </summary>
        public bool IsValid
        {
            get
            {
                // Needs at least three points, because the reference must differ from the last two
                // points, which form the triangle's base.
                return enable && referenceIndex != -1 && host.Count > 2;
            }
        }

        public MeasureTriangulator(ITriangleHost host)
        {
            if (host == null)
                throw new ArgumentNullException();
            // A new triangulator starts disabled with no reference; Enabled must be set to true
            // before anything else works.
            referenceIndex = -1;
            this.host = host;
            this.enable = false;
        }

        /// <summary>
        /// 设置参考点
        /// <para>
        /// 如果允许使用三角测量，并且数组中至少三个点，则采用倒数第三个点作为参考点
        /// </para>
        /// <para>否则不设置参考点</para>
        /// </summary>
        public void ResetReferencePoint()
        {
            if (host.Count > 2 && Enabled)
            {
                // With 5 points this picks index 2, the point just before the last side.
                referenceIndex = host.Count - 3;
            }
            else
                referenceIndex = -1;
        }

        /// <summary>
        /// 清除参考点
        /// </summary>
        public void ClearReferencePoint()
        {
            referenceIndex = -1;
        }

        public void NavigateReferencePoint()
        {

            if (enable == false)
                return;
            if (ReferencePoint == null || host.Count <= 2)
                return;

            // The index walks towards the first point; after index 0 it wraps back to Count - 3.
            // With 5 points the sequence is 2, 1, 0, 2.
            if (referenceIndex == 0)
            {
                ResetReferencePoint();
                return;
            }
            referenceIndex--;

        }

        /// <summary>
        /// 根据当前三角测量的启用情况，采用当前的设置，进行三角测量
        /// <para>
        /// 如果当前不允许使用三角测量，或者没有参考点，或者测量点不多于两个，返回空
        /// </para>
        /// <para>
        /// 如果能够交叉，返回与最后一点较近的那个交点
        /// </para>
        /// <para>如果不能交叉，返回空，这个时候，你需要自己补上这一测量边</para>
        /// </summary>
        /// <param name="length">与最后一点的距离</param>
        public Point2d? Triangulate(double length)
        {
            Point2d p1, p2;
            if (enable == false || ReferencePoint == null || host.Count <= 2)
                return null;

            // p1 is the last point and p2 the last-but-one, so the static overload gets the base
            // start as its circle centre and the last point as the tie-breaker.
            p1 = host[host.Count - 1];
            p2 = host[host.Count - 2];

            return Triangulate(ReferencePoint.Value, p2, p1, length);
        }

        #region Static Methods

        public static Point2d? Triangulate(Point2d p0, Point2d p1, Point2d p2, double length)
        {
            Point2d p3;
            Point2d p4;
            p3 = new Point2d();
            p4 = new Point2d();
            // The first circle is centred on the last-but-one point with the last side's length as
            // radius, so the last side keeps its length. The second circle is centred on the
            // reference point with the requested length.
            GeoApiLine.Circle_Circle_Crosses(p1, p1.Distance(p2), p0, length, ref p3, ref p4);

            // Either result equal to (0,0) is read as "the circles do not meet" and gives null.
            if (p3 == new Point2d(0, 0) || p4 == new Point2d(0, 0))
                return null;

            // Of the two crossings, the one nearer the current last point is kept, so the vertex
            // moves as little as possible.
            if (p3.Distance(p2) > p4.Distance(p2))
                return p4;

            return p3;
        }
        #endregion
    }
}
