/*
 * Pairs a product with the room entry it is listed under, so its row can reach that room.
 */
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Production;

namespace Gartatec.Fep.App
{
	public class DashboardProductData
	{
		public DashboardRoomData Parent { get; set; }
		public IProduct Product { get; set; }
	}
}
