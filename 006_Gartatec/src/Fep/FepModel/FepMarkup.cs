/*
 * A markup shape registered for XML under its own element name; both constructors forward to the
 * base class unchanged.
 */
using System.Collections.Generic;
using Gartatec.GeometryLib;
using Gartatec.Xmlable;
using Gartatec.Fep.Model.Shapes;

namespace Gartatec.Fep.FepModel
{
    [Xmlable("FepMarkup", IsUnique=true)]
    internal class FepMarkup : Markup
    {
        public FepMarkup()
            : base()
        {
        }

        public FepMarkup(IList<Point2d> pts)
            : base(pts)
        {
        }
    }
}
