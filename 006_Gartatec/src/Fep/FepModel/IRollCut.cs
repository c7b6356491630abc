/*
 * Describes an XML-serializable section of a roll holding layout cuts, with a bounding rectangle,
 * length, label, index and position operations.
 */
using System;
using System.Collections.Generic;
using Gartatec.GeometryLib;
using Gartatec.Xmlable;

namespace Gartatec.Fep.FepModel
{
    public interface IRollCut : IXmlable
    {
        /// <summary>
        /// Roll and BoundingRect are settable. RollCutLength, RollCutRect and CutsInterval are
        /// get-only.
        /// </summary>
        IRoll Roll { get; set; }
        Rect2d BoundingRect { get; set; }
        Double RollCutLength { get; }
        Rect2d RollCutRect { get; }
        Interval CutsInterval { get; }
        IList<ILayoutCut> LayoutCuts { get; }
        void AddLayoutCut(ILayoutCut lc);
        
        /// <summary>
        /// Offset takes a single x value.
        /// </summary>
        void Offset(Double x);
        
        /// <summary>
        /// IndexInAllRolls is settable while RollCutLabel is get-only.
        /// </summary>
        Int32 IndexInAllRolls { get; set; }
        String RollCutLabel { get; }
        
        /// <summary>
        /// Takes no arguments and reorders the LayoutCuts list.
        /// </summary>
        void SortLayoutCutsByPos();
    }
}
