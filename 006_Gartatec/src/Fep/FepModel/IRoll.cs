/*
 * Describes an XML-serializable roll with raw and margined sizes, a dye lot, roll cuts, layout
 * cuts and free areas. It has members that place, add, remove and reorder cuts, and others that
 * consolidate and halve the roll.
 */
using System;
using System.Collections.Generic;
using Gartatec.GeometryLib;
using Gartatec.Xmlable;

namespace Gartatec.Fep.FepModel
{
    public interface IRoll : IXmlable
    {
        /// <summary>
        /// Width and Height each have a margined counterpart, and only Margin is settable.
        /// </summary>
        Double Width { get; }
        Double MarginedWidth { get; }
        Double Height { get; }
        Double MarginedHeight { get; }
        Size2d Margin { get; set; }
        Boolean Halved { get; }

        Double AtticLength { get; set; }
        Double RemainedSpace { get; }
        /// <summary>
        /// These per-result queries each take the IRollEstimateResult being asked about.
        /// </summary>
        Double GetUsedLinearLength(IRollEstimateResult ret);
        Interval GetAtticPostion(IRollEstimateResult ret);
        Interval GetWastePosition(IRollEstimateResult ret);

        String Dyelot { get;  set; }

        IList<IRollCut> RollCuts { get; }
        IEnumerable<ILayoutCut> LayoutCuts { get; }
        IList<Poly2dInfo> FreeAreas { get; }

        /// <summary>
        /// PlaceLayoutCut returns a Boolean and accepts a nullable maxDistance, unlike the void
        /// AddLayoutCut.
        /// </summary>
        Boolean PlaceLayoutCut(ILayoutCut lc, Boolean forceOnNewRoll, Nullable<Double> maxDistance);
        void AddLayoutCut(ILayoutCut lc);
        void RemoveLayoutCut(ILayoutCut lc);
        void AddRollCut(IRollCut rc);
        
        /// <summary>
        /// Both move methods return a Boolean.
        /// </summary>
        Boolean MoveRollCutToFront(IRollCut rollCut);
        Boolean MoveRollCutToBack(IRollCut rollCut);

        /// <summary>
        /// roundUp is nullable, so Consolidate accepts null.
        /// </summary>
        void Consolidate(Nullable<Double> roundUp);
        /// <summary>
        /// MakeHalfLength takes a margin and returns a Boolean. Halved is get-only.
        /// </summary>
        Boolean MakeHalfLength(double margin);
    }
}
