using Gartatec.Xmlable;
using System.Collections.Generic;
using Gartatec.GeometryLib.G3d;

namespace Gartatec.Fep.Model
{
	/// <summary>
	/// Interface of photo shape, including wall, room, table and note.
	/// </summary>
	public interface IPhotoShape : IShape
	{
		/// <summary>
		/// Gets list of all photo date of this shape.
		/// </summary>
		IList<IPhotoData> Photos { get; }
	}

}
