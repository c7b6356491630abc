/*
 * Extensions on a prism that act across its walls: removing a product from each wall, and finding
 * the tile pattern that a wall assigns for a given tile product.
 */
using Gartatec.Fep.Model;
using Gartatec.Production;

namespace Gartatec.Fep.FepModel
{
	public static class PrismHelper
	{
		public static void RemoveWallProduct(this IPrism prism, IProduct product)
		{
			foreach (IWall wall in prism.Walls)
			{
				wall.RemoveProduct(product);
			}
		}

		public static ITilePattern GetWallAssignedTilePattern(this IPrism room, ITileProduct product)
		{
			// Walls are searched in order and the first non-null pattern wins; null means no wall
			// assigns one.
			foreach (IWall wall in room.Walls)
			{
				ITilePattern tp = wall.GetShapeAssignTilePattern(product);
				if (tp != null)
					return tp;
			}

			return null;
		}
	}
}
