using Gartatec.Xmlable;
using Gartatec.GeometryLib;
using Gartatec.Fep.Model.Shapes;

namespace Gartatec.Fep.FepModel
{
	/// <summary>
	/// The room of the Fep model (FepShapeFactory.CreateRoom): a Room whose floor, walls and
	/// ceiling come from the Fep factory and whose assignments the estimate collects.
	/// </summary>
	[Xmlable("FepRoom", IsUnique = true)]
	internal class FepRoom : Room, IFepRoom
	{
		protected FepRoom() { }

		public FepRoom(Polygon2dObj rhs, bool copyLineData)
			: base(rhs, copyLineData) { }
	}
}
