/*
 * Chooses prepend or append order when combining 2D matrices.
 */
using Gartatec.Log;
using Gartatec.Xmlable;

namespace Gartatec.GeometryLib
{
	public enum Matrix2dOrder
	{
		Matrix2dOrderPrepend = 0,
		Matrix2dOrderAppend = 1,
	}
}
