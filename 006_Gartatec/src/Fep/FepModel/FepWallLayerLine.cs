/*
 * Adds no behaviour to the wall layer line; it only gives the line its own Xmlable name and
 * forwards position, orientation and the wall-base flag to the base constructor.
 */
using Gartatec.Fep.Model;
using Gartatec.Fep.Model.Shapes;
using Gartatec.GeometryLib;
using Gartatec.Xmlable;

namespace Gartatec.Fep.FepModel
{
	[Xmlable("FepWallLayerLine", IsUnique = true)]
	class FepWallLayerLine : WallLayerLine, IFepWallLayerLine
	{
		protected FepWallLayerLine()
		{
		}

		public FepWallLayerLine(double postion, bool isHorizontal, bool isWallbaseLine)
			: base(postion, isHorizontal, isWallbaseLine)
		{
		}
	}
}
