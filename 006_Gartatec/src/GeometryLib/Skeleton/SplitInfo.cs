/*
 * Records a split candidate: the vertex that causes it, the event point and the distance at which
 * it happens.
 */
namespace Gartatec.GeometryLib.Skeleton
{
    /// <summary>
    /// 一个顶点相对同一个LAV其它边可能会存在两个SplitInfo，两者谁距离顶点更近谁就会优先造成分裂
    /// 每个独立的边可以由多个SplitInfo，不同的SplitInfo相对于用一个顶点会有不同的距离
    /// </summary>
    class SplitInfo
    {
        private Vertex _spliter;
        private Point2d _eventPoint;
        private double _distance;

        public SplitInfo(Vertex spliter, Point2d ptEvent, double distance)
        {
            _spliter = spliter;
            _eventPoint = ptEvent;
            _distance = distance;
        }

        public Vertex Spliter
        {
            get
            {
                return _spliter;
            }
        }
        
        /// <summary>
        /// A candidate stays usable only while its splitter is active and the vertex before the
        /// splitter still owns the splitter's incoming edge; once an event has replaced that edge,
        /// the stored point and distance no longer apply.
        /// </summary>
        public bool IsValid
        {
            get
            {
                if (!_spliter.IsActive)
                {
                    return false;
                }

                if (_spliter.Prev.Edge != _spliter.PrevEdge)
                {
                    return false;
                }

                return true;
            }
        }

        public Point2d Point
        {
            get
            {
                return _eventPoint;
            }
        }

        public double Distance
        {
            get
            {
                return _distance;
            }
        }
    }
}
