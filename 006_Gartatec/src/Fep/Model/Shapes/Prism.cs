/*
 * Sets up a Prism: both constructors create the wall and missing-wall lists owned by this prism,
 * and the polygon constructor also builds the floor through the shape factory. Photos are kept in
 * an observable collection.
 */
using System.Collections.Generic;
using Gartatec.Xmlable;
using Gartatec.GeometryLib;
using System.Collections.ObjectModel;

namespace Gartatec.Fep.Model.Shapes
{
	/// <summary>
	/// Base of Module/Stair/Foundation
	/// </summary>
	public abstract partial class Prism : IPrism
	{
 		/// <summary>
 		/// Leaves the floor null until FromXml or a subclass sets it.
 		/// </summary>
 		protected Prism()
		{
			_walls = new ShapeChildrenList<IWall>(this);
			_missingWalls = new ShapeDataList<IWall>(this);
		}

		public Prism(Polygon2dObj rhs, bool copyLineData)
			: this()
		{
			_floor = Shape.Factory.CreateFloor(this, rhs, copyLineData);
		}

		#region IPhotoShape

		private readonly ObservableCollection<IPhotoData> _photos = new ObservableCollection<IPhotoData>();

		public IList<IPhotoData> Photos
		{
			get { return _photos; }
		}

		#endregion IPhotoShape
	}
}
