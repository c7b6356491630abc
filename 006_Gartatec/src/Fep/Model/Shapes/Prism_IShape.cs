/*
 * A GeoType of None unless overridden, a parent link kept in _parent through Shape helpers, a
 * model derived with Shape.GetModel, and an EverInModel flag.
 */
using Gartatec.Xmlable;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Model.Shapes
{
	/// <summary>
	/// Base of Module/Stair/Foundation
	/// </summary>
	public abstract partial class Prism : IPrism
	{
		#region IShape

		public virtual GeoType GeoType
		{
			get { return GeoType.None; }
		}

		public IShape Parent
		{
			get { return Shape.GetParent(ref _parent); }
			set
			{
				Shape.SetParent(this, ref _parent, value);
			}
		}

		public IModel Model
		{
			get
			{
				return Shape.GetModel(this);
			}
		}

		bool _everInModel = false;
		public bool EverInModel
		{
			get { return _everInModel; }
			set { _everInModel = value; }
		}
		#endregion IShape
	}
}
