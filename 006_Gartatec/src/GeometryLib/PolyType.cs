/*
 * Polygon kinds: a solid outline, or one with holes.
 */
namespace Gartatec.GeometryLib
{
	public enum PolyType
	{
		Solid,
		Holed,
	};
}
