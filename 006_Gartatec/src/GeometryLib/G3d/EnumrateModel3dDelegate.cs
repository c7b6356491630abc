/*
 * Callback that takes one Model3d and returns a bool to the enumerating code.
 */
namespace Gartatec.GeometryLib.G3d
{
	public delegate bool EnumrateModel3dDelegate(Model3d m3d);
}
