/*
 * Callback that returns a string identifier for a mesh in a lib3ds file.
 */
using lib3ds.Net;

namespace Gartatec.GeometryLib.G3d
{
	public delegate string GetModelId(MeshModel3d m3d, Lib3dsFile file);
}
