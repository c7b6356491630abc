/*
 * Holds the three points that define an arc, plus a cached center and radius, as the storage
 * behind Arc2dAbs. The public From, To and OnArc setters call SetDirty, so center and radius are
 * recomputed from the points on the next read. The Set...Inner methods write fields without
 * dirtying, for base-class code that keeps the cache consistent itself. Radius and Center read
 * through IsValid, which triggers that recomputation.
 */
namespace Gartatec.GeometryLib
{
    public class Arc2d : Arc2dAbs
    {
        #region data
        private Point2d _ptFrom;
        private Point2d _ptTo;

        private Point2d _ptMid;
        private Point2d _ptCenter;
        private double _radius;
        #endregion

        #region constructors
        /// <summary>
        /// Create an empty arc
        /// </summary>
       public Arc2d()
        {
           // empty
        }

        /// <summary>
        /// Both point constructors mark the arc dirty, so center and radius are derived from the
        /// points on first use.
        /// </summary>
        public Arc2d(double fromX, double fromY, double toX, double toY, double onX, double onY)
        {
            _ptFrom = new Point2d(fromX, fromY);
            _ptTo = new Point2d(toX, toY);
            _ptMid = new Point2d(onX, onY);
            SetDirty();
        }
        public Arc2d(Point2d ptFrom, Point2d ptTo, Point2d ptOn)
        {
            _ptFrom = ptFrom;
            _ptTo = ptTo;
            _ptMid = ptOn;
            SetDirty();
        }
        /// <summary>
        /// Copies through the source's public, validated accessors, and takes MidPoint rather than
        /// the raw OnArc. An invalid source yields radius 0, which is not NaN, so the copy counts
        /// as already validated and stays invalid until a point setter dirties it.
        /// </summary>
        public Arc2d(Arc2dAbs rhs)
        {
            _ptFrom = rhs.From;
            _ptTo = rhs.To;
            _ptMid = rhs.MidPoint;
            _radius = rhs.Radius;
            _ptCenter = rhs.Center;
        }
        #endregion

        #region abstract impl
        public override Point2d From
        {
            get { return _ptFrom; }
            set
            {
                _ptFrom = value;
                SetDirty();
            }
        }

        /// <summary>
        /// Writes without dirtying; callers keep the cache consistent.
        /// </summary>
        protected override void SetFromInner(Point2d ptFrom)
        {
            _ptFrom = ptFrom;
        }

        public override Point2d To
        {
            get { return _ptTo; }
            set
            {
                _ptTo = value;
                SetDirty();
            }
        }

        protected override void SetToInner(Point2d ptTo)
        {
            _ptTo = ptTo;
        }

        public override Point2d OnArc
        {
            get { return _ptMid; }
            set
            {
                _ptMid = value;
                SetDirty();
            }
        }

        protected override void SetOnArcInner(Point2d ptOnArc)
        {
            _ptMid = ptOnArc;
        }

        public override double Radius
        {
            get { return IsValid ? _radius : 0; }
        }

        protected override double RadiusInner
        {
            get { return _radius; }
        }

        protected override void SetRadiusInner(double radius)
        {
            _radius = radius;
        }

        public override Point2d Center
        {
            get { return IsValid ? _ptCenter : new Point2d(); }
        }

        protected override Point2d CenterInner
        {
            get { return _ptCenter; }
        }

        protected override void SetCenterInner(Point2d pt)
        {
            _ptCenter = pt;
        }
        #endregion
    }
}
