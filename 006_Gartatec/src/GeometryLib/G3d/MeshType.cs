/*
 * Mesh kinds: triangulation or frame.
 */
using lib3ds.Net;

namespace Gartatec.GeometryLib.G3d
{
	public enum MeshType
	{
		Triangulation = 0,
		Frame = 1,
	};
}
