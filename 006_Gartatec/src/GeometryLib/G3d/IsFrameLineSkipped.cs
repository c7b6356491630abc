/*
 * Predicate that decides for each frame line whether it is skipped.
 */
namespace Gartatec.GeometryLib.G3d
{
	public delegate bool IsFrameLineSkipped(Line2dObj ln);
}
