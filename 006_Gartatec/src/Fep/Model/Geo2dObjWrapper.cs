/*
 * Abstract composite geometry that answers every Geo2dObj query and transform by delegating to the
 * objects in WrappedObjs. Queries combine the per-object answers: the distance is the smallest
 * one, and the bounding rectangle and projection intervals are unions seeded from the first
 * object. Transforms are applied to each object in turn. A subclass supplies only the WrappedObjs
 * sequence, which every member enumerates afresh.
 */
using System.Collections.Generic;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Model
{
    public abstract class Geo2dObjWrapper : Geo2dObj
    {
        public abstract IEnumerable<Geo2dObj> WrappedObjs { get; }

        public override double DistanceSqr(Point2d pt)
        {
            return DistanceSqr(ref pt);
        }
        /// <summary>
        /// Each object gets its own copy of the query point, and the point written back by the
        /// object with the smallest squared distance is returned through pt. Example: distances of
        /// 9 and then 4 give 4 and the second object's point. With no wrapped objects the result is
        /// double.MaxValue and pt is unchanged.
        /// </summary>
        public override double DistanceSqr(ref Point2d pt)
        {
            Point2d pt0 = pt;
            double ret = double.MaxValue;
            foreach (Geo2dObj geo in WrappedObjs)
            {
                Point2d pt1 = pt;
                double dis1 = geo.DistanceSqr(ref pt1);
                if (dis1 < ret)
                {
                    ret = dis1;
                    pt0 = pt1;
                }
            }
            pt = pt0;
            return ret;
        }
        public override Rect2d BoundingRect
        {
            get
            {
                // The first object's rectangle seeds the result and the rest expand it; an empty
                // WrappedObjs yields a default Rect2d.
                Rect2d ret = new Rect2d();
                bool firstloop = true;
                foreach (Geo2dObj geo in WrappedObjs)
                {
                    if (firstloop)
                    {
                        firstloop = false;
                        ret = geo.BoundingRect;
                    }
                    else
                    {
                        geo.ExpandRectToInclude(ref ret);
                    }
                }
                return ret;
            }
        }
        /// <summary>
        /// Unlike BoundingRect, this grows the caller's rectangle, so whatever rect already covers
        /// is kept.
        /// </summary>
        public override void ExpandRectToInclude(ref Rect2d rect)
        {
            foreach (Geo2dObj geo in WrappedObjs)
            {
                geo.ExpandRectToInclude(ref rect);
            }
        }
        public override void Transform(Matrix2d matrix)
        {
            foreach (Geo2dObj geo in WrappedObjs)
            {
                geo.Transform(matrix);
            }
        }
        public override void Rotate(Angle angle)
        {
            if (!angle.IsValid || angle == Angle.Right)
                return;
            foreach (Geo2dObj geo in WrappedObjs)
            {
                geo.Rotate(angle);
            }
        }
        public override void RotateAt(Point2d center, Angle angle)
        {
            if (!angle.IsValid || angle == Angle.Right)
                return;
            foreach (Geo2dObj geo in WrappedObjs)
            {
                geo.RotateAt(center, angle);
            }
        }
        public override void Offset(Vector2d vt)
        {
            foreach (Geo2dObj geo in WrappedObjs)
            {
                geo.Offset(vt);
            }
        }
        public override Interval Project(Angle angle)
        {
            // Same seeding as BoundingRect: the first object's interval is the start and later
            // intervals are merged into it; with no objects a default Interval is returned.
            Interval ret = new Interval();
            bool firstLoop = true;
            foreach (Geo2dObj geo in WrappedObjs)
            {
                if (firstLoop)
                {
                    firstLoop = false;
                    ret = geo.Project(angle);
                }
                else
                {
                    ret.ExpandToInclude(geo.Project(angle));
                }
            }
            return ret;
        }
        public override Interval Project(Point2d pt, Angle angle)
        {
            Interval ret = new Interval();
            bool firstLoop = true;
            foreach (Geo2dObj geo in WrappedObjs)
            {
                if (firstLoop)
                {
                    firstLoop = false;
                    ret = geo.Project(pt, angle);
                }
                else
                {
                    ret.ExpandToInclude(geo.Project(pt, angle));
                }
            }
            return ret;
        }
        public override void Reflect(Point2d pt, Angle angle)
        {
            foreach (Geo2dObj geo in WrappedObjs)
            {
                geo.Reflect(pt, angle);
            }
        }
        public override void Reflect(Point2d pt)
        {
            foreach (Geo2dObj geo in WrappedObjs)
            {
                geo.Reflect(pt);
            }
        }
    }
}
