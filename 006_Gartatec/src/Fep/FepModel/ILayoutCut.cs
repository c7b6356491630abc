/*
 * Describes an XML-serializable cut placement tied to a cut, a roll and a roll cut, with its
 * geometry and two integer indices. Clone returns a new ILayoutCut.
 */
using System;
using Gartatec.GeometryLib;
using Gartatec.Xmlable;

namespace Gartatec.Fep.FepModel
{
    public interface ILayoutCut : IXmlable
    {
        ILayoutCut Clone();
        
        ICut Cut { get; }

        bool Failed { get; set; }
        
        Vector2d RectOffseted { get; }
        
        IRoll Roll { get; }

        /// <summary>
        /// RollCut is settable while Roll is get-only.
        /// </summary>
        IRollCut RollCut { get; set; }
        
        Polygon2dObj GeoRegion { get; }

        Poly2dInfo GeoInfo { get; }

        /// <summary>
        /// DuplicationIndex and IndexInRollCut are both settable Int32 values.
        /// </summary>
        Int32 DuplicationIndex { get; set; }

        Int32 IndexInRollCut { get; set; }
    }
}
