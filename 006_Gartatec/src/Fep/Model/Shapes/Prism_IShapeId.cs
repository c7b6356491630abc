/*
 * The prism's shape id, read and written by the XML methods as the shapeId attribute.
 */
using Gartatec.Xmlable;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Model.Shapes
{
	/// <summary>
	/// Base of Module/Stair/Foundation
	/// </summary>
	public abstract partial class Prism
	{
		#region IShapeId

		public string ShapeId
		{
			get;
			set;
		}
		#endregion IShapeId
	}
}
