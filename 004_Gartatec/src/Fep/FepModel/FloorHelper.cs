/*
 * Extension helpers that turn automatic layout direction on or off for every plan region of a
 * floor or elevation, and that put a plan region's layout direction back to Angle.Right.
 */
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.FepModel
{
	public static class FloorHelper
	{
		public static void SetAutoLayout(this IFepFloor floor, bool isAutoLayout)
		{
			foreach (IPlanRegion planRegion in floor.PlanRegions) {
				planRegion.AutoLayoutDir = isAutoLayout;
			}
		}

		public static void SetAutoLayout(this IElevation elevation, bool isAutoLayout)
		{
			(elevation.Floor as IFepFloor).SetAutoLayout(isAutoLayout);
		}

		//레이아웃 방향 변경 후, 레이아웃이 변경된 사실을 전달
		public static void ResetLayoutDirection(this IPlanRegion planRegion)
		{
			// Cuts are reset and updated only when the direction actually changes, but
			// AutoLayoutDir is set to true either way.
			if (planRegion.LayoutDirection != Angle.Right)
			{
				planRegion.LayoutDirection = Angle.Right;
				planRegion.ResetCutAndUpdate(null, false);
			}

			planRegion.AutoLayoutDir = true;
		}
	}
}
