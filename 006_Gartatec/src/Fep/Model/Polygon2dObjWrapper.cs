/*
 * Forwards polygon geometry, line access and transformations to the polygon returned by the
 * abstract WrappedPoly, so a subclass only has to supply that polygon. Clearing or transforming
 * the wrapper changes the wrapped polygon itself.
 */
using System.Collections.Generic;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Model
{
    public abstract class Polygon2dObjWrapper : Polygon2dObj
    {
        public abstract Polygon2dObj WrappedPoly { get; }

        /// <summary>
        /// Always reports Solid, whatever type the wrapped polygon has.
        /// </summary>
        public override PolyType PolyType
        {
            get { return Gartatec.GeometryLib.PolyType.Solid; }
        }

        /// <summary>
        /// Like every other forwarded member, this empties the wrapped polygon.
        /// </summary>
        public override void Clear()
        {
            WrappedPoly.Clear();
        }

        public override IList<Line2dObj> Lines
        {
            get { return WrappedPoly.Lines; }
        }

        public override Poly2dInfo PolyInfo
        {
            get
            {
                return WrappedPoly.PolyInfo;
            }
        }

        public override void Transform(Matrix2d matrix)
        {
            WrappedPoly.Transform(matrix);
        }

        public override void Rotate(Angle angle)
        {
            WrappedPoly.Rotate(angle);
        }

        public override void RotateAt(Point2d center, Angle angle)
        {
            WrappedPoly.RotateAt(center, angle);
        }

        public override void Offset(Vector2d vt)
        {
            WrappedPoly.Offset(vt);
        }

        public override void  Reflect(Point2d pt, Angle angle)
        {
 	        WrappedPoly.Reflect(pt, angle);
        }

        public override void  Reflect(Point2d pt)
        {
 	        WrappedPoly.Reflect(pt);
        }
    }
}
