/*
 * Callback that gives the offset weight for one line in skeleton computations.
 */
namespace Gartatec.GeometryLib.Skeleton
{
	public delegate double GetOffsetWeightDelegate(Line2dObj line);
}
