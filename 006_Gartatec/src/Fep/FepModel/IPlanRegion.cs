/*
 * Describes a plan region that is both a plan shape and an area shape and supports delayed
 * updates. It exposes an area assignment, its plan lines and surface product, seams and cuts built
 * from a seam tree, stagger cut settings, layout direction and pattern position.
 */
using System;
using System.Collections.Generic;
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;
using Gartatec.Production;
using Gartatec.Measurement;
using Gartatec.Xmlable;

namespace Gartatec.Fep.FepModel
{
    /// <summary>
    /// IDelayUpdate is inherited, and RemoveAutoSeams and ResetCutAndUpdate also take their own
    /// delay flags.
    /// </summary>
    public interface IPlanRegion : IPlanShape, IAreaShape, IDelayUpdate
    {
        IAssignment AreaAssignment { get; }
        IEnumerable<IPlanLine> PlanLines { get; }

        IProduct SurfaceProduct { get; }

        Boolean NeedSeam { get; }
        Boolean NeedDirection { get; }
        Boolean NeedPatternPos { get; }


        /// <summary>
        /// SeamTreeRoot is settable while Seams and Cuts are read-only enumerables.
        /// UpdateSeamsCutsBySeamTreeRoot is the declared member that ties them to the root.
        /// </summary>
        ISeamTreeNode SeamTreeRoot { get; set; }
        IEnumerable<ISeam> Seams { get; }
        IEnumerable<ICut> Cuts { get; }
        void UpdateSeamsCutsBySeamTreeRoot();
        Boolean AutoOptimizeSeam { get; set; }


        Boolean IsStaggerCut { get; set; }
        Double StaggerOffset { get; set; }
        /// <summary>
        /// UpdateStaggerCut needs a LayoutSetting from the caller. StaggerDyeLot and
        /// StaggerUsingDyeLot are get-only.
        /// </summary>
        void UpdateStaggerCut(LayoutSetting ls);
        String StaggerDyeLot { get; }
        Boolean StaggerUsingDyeLot { get; }


        Boolean IsDegeneratedSelfCoving { get; set; }
        /// <summary>
        /// firstCut defaults to null, so AutoSetFirstCut() can be called with no argument.
        /// </summary>
        Boolean AutoSetFirstCut(ICut firstCut = null);

        Angle LayoutDirection { get; set; }
        Boolean AutoLayoutDir { get; set; }

        Boolean RemoveAutoSeams(Boolean delayUpdate);
        /// <summary>
        /// cutFromLeft is a nullable Boolean, so callers may pass true, false or null.
        /// </summary>
        void ResetCutAndUpdate(Nullable<Boolean> cutFromLeft, Boolean delay);

        void ResetTileCut();

        Point2d PatternPos { get; }
        /// <summary>
        /// SetPatternPos returns a Boolean, and keepTileReplacePos defaults to true. PatternPos
        /// itself is get-only.
        /// </summary>
        Boolean SetPatternPos(Point2d ptPos, Boolean keepTileReplacePos = true);
        Point2d GetEquivalentPatternPos(Point2d patternPos);
        /// <summary>
        /// Returns a nullable TilePosition, so callers must handle null.
        /// </summary>
        Nullable<TilePosition> GetTilePosition(Point2d pt);

        void CopyAssignProfile(IPlanRegion rhs);
    }
}
