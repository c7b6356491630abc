/*
 * Handwriting shape for this model layer that adds ITopFepHandwriting to TopHandwriting; the
 * public constructors pass the note and label positions, and optionally the point pairs, to the
 * base unchanged.
 */
using System.Collections.Generic;
using Gartatec.Fep.Model.Shapes;
using Gartatec.GeometryLib;
using Gartatec.Xmlable;
using Gartatec.Fep.Model;

namespace Gartatec.Fep.FepModel
{
    [XmlableAttribute("FepHandwriting", IsUnique = true)]
    internal class FepTopHandwriting : TopHandwriting, ITopFepHandwriting
    {
        protected FepTopHandwriting() { }
        public FepTopHandwriting(Point2d notePos, Point2d labelPos)
            : base(notePos, labelPos) { }
        public FepTopHandwriting(Point2d notePos, Point2d labelPos, IList<Point2dPair> pps)
            : base(notePos, labelPos, pps)
        {            
        }        
    }
}
