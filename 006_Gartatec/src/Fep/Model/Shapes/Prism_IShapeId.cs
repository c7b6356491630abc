using Gartatec.Xmlable;
using Gartatec.GeometryLib;
using Gartatec.Utility.Collections;
using WpfApiBridge;
using Gartatec.Fep.Model.Moderns;
using Gartatec.Fep.Model.Nodes;
using Gartatec.Fep.Model.Surfaces;

namespace Gartatec.Fep.Model.Shapes
{
	/// <summary>
	/// Base of Module/Stair/Foundation
	/// </summary>
	public abstract partial class Prism
	{
		#region IShapeId

		/// <summary>
		/// Saved and loaded as the "shapeId" attribute; its content is not checked here.
		/// </summary>
		public string ShapeId
		{
			get;
			set;
		}
		#endregion IShapeId
	}
}
