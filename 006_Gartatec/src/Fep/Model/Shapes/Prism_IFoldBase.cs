/*
 * Offers the prism's walls as foldables and the floor's bounding rectangle as the fold base.
 */
using System.Collections.Generic;
using Gartatec.Xmlable;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Model.Shapes
{
	/// <summary>
	/// Base of Module/Stair/Foundation
	/// </summary>
	public abstract partial class Prism
	{
		#region IFoldBase

		/// <summary>
		/// Evaluated lazily on each enumeration. It yields only walls that have a floor line not
		/// flagged MissingWall.
		/// </summary>
		public virtual IEnumerable<IFoldable> Foldables
		{
			get
			{
				foreach (var wall in _walls)
				{
					if ((wall.FloorLine != null) &&
							(!wall.FloorLine.MissingWall))
						yield return wall;
				}
			}
		}

		public virtual Rect2d FoldBaseRect
		{
			get
			{
				// Returns an empty rectangle while there is no floor.
				if (_floor == null) return new Rect2d();

				return _floor.GeoRegion.BoundingRect;
			}
		}
		#endregion
	}
}
