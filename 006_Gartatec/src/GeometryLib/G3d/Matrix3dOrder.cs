/*
 * Chooses prepend or append order when combining 3D matrices.
 */
using System.Xml.Serialization;

namespace Gartatec.GeometryLib.G3d
{
	public enum Matrix3dOrder
	{
		Matrix3dOrderPrepend = 0,
		Matrix3dOrderAppend = 1,
	}
}
