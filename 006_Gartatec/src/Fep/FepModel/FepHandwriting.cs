/*
 * A handwriting shape registered for XML under its own element name; it adds no behaviour, and
 * each constructor passes its arguments straight to the base class.
 */
using System.Collections.Generic;
using Gartatec.GeometryLib;
using Gartatec.Xmlable;
using Gartatec.Fep.Model.Shapes;

namespace Gartatec.Fep.FepModel
{
    [Xmlable("FepLocHandwriting", IsUnique=true)]
    internal class FepHandwriting : Handwriting, IFepHandwriting
    {
        protected FepHandwriting()
            : base()
        {
        }

        public FepHandwriting(Point2d notePos, Point2d labelPos)
            : base(notePos, labelPos)
        {
        }

        public FepHandwriting(Point2d notePos, Point2d labelPos,
            IList<Point2dPair> pps)
            : base(notePos, labelPos, pps)
        {
        }
    }
}
