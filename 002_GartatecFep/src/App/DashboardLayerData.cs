/*
 * Groups a layer's rooms for the dashboard list, where Count covers the layer header row plus each
 * room's visible rows.
 */
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using System.Collections.Generic;
using System.Linq;

namespace Gartatec.Fep.App
{
	public class DashboardLayerData
	{
		public ILayer Layer { get; set; }

		public List<DashboardRoomData> Rooms { get; set; }

		public int Count
		{
			get
			{
				// One row for the layer header plus each room's own Count; a layer with two folded
				// rooms gives 1 + 1 + 1 = 3.
				return 1 + Rooms.Sum(r => r.Count);
			}
		}
	}
}
