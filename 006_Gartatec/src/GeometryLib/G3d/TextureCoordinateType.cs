/*
 * How texture coordinates are given for a mesh: relative, absolute, or none.
 */
using lib3ds.Net;

namespace Gartatec.GeometryLib.G3d
{
	public enum TextureCoordinateType
	{
		Relative = 0,
		Absolute = 1,
		None = 2,
	}
}
