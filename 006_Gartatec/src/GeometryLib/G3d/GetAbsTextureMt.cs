/*
 * Callback that returns the absolute texture matrix for a given mesh model.
 */
namespace Gartatec.GeometryLib.G3d
{
	public delegate Matrix2d GetAbsTextureMt(MeshModel3d m3d);
}
