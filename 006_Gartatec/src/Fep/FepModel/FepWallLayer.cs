/*
 * Extends a wall layer so that a newly appended border or region takes its product settings from
 * the child appended just before it. Each hook first runs the base handler and then compares the
 * last two entries of the child list. For borders, the previous border's linear products are
 * copied into the new one. For regions, the last plan region of the previous region is copied as
 * profile into every plan region of the new one. Nothing is copied when the list has fewer than
 * two entries or when either entry is not the Fep interface type.
 */
using System.Collections.Generic;
using Gartatec.Fep.Model;
using Gartatec.Fep.Model.Shapes;
using Gartatec.GeometryLib;
using Gartatec.Production;
using Gartatec.Xmlable;

namespace Gartatec.Fep.FepModel
{
	[Xmlable("FepWallLayer", IsUnique = true)]
	class FepWallLayer : WallLayer, IFepWallLayer
	{
		protected FepWallLayer()
		{

		}

		public FepWallLayer(IList<Polygon2dObj> rgns, Rect2d rc, bool isWallbase) : base(rgns, rc, isWallbase)
		{
		}

		protected override void OnNewWallLayerBorderAppended(IList<IWallLayerBorder> childBorderLines)
		{
			base.OnNewWallLayerBorderAppended(childBorderLines);

			// A single entry has no predecessor to copy from.
			if (childBorderLines.Count <= 1)
				return;

			// new border line appended, copy the border lines from former one

			IFepWallLayerBorder prevOne = childBorderLines[childBorderLines.Count - 2] as IFepWallLayerBorder;
			if (prevOne == null)
				return;

			IFepWallLayerBorder newOne = childBorderLines[childBorderLines.Count - 1] as IFepWallLayerBorder;
			if (newOne == null)
				return;

			newOne.LinearAssignment.CopyProductsFrom(prevOne.LinearAssignment);
		}

		protected override void OnNewWallLayerRegionAppended(IList<IWallLayerRegion> childRgns)
		{
			base.OnNewWallLayerRegionAppended(childRgns);

			if (childRgns.Count <= 1)
				return;

			// new area appended, copy the profile from former one

			IFepWallLayerRegion prevOne = childRgns[childRgns.Count - 2] as IFepWallLayerRegion;
			if (prevOne == null)
				return;

			// The previous region's last plan region is the source profile, so a previous region
			// with no plan regions gives nothing to copy.
			if (prevOne.PlanRegions.Count == 0)
				return;

			IPlanRegion prevProfile = prevOne.PlanRegions[prevOne.PlanRegions.Count - 1];

			IFepWallLayerRegion newOne = childRgns[childRgns.Count - 1] as IFepWallLayerRegion;
			if (newOne == null)
				return;

			foreach (IPlanRegion profile in newOne.PlanRegions)
				profile.CopyAssignProfile(prevProfile);
		}

	}
}
