/*
 * Callback that maps a mesh, a lib3ds file and two texture path strings to an int.
 */
using lib3ds.Net;

namespace Gartatec.GeometryLib.G3d
{
	public delegate int Get3dsMaterialDelegate(MeshModel3d m3d, Lib3dsFile file, string textDir, string textRelative);
}
