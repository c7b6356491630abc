/*
 * Interface form of GetOffsetWeightDelegate that returns a weight for each line.
 */
namespace Gartatec.GeometryLib.Skeleton
{
	public interface IGetOffsetWeight
	{
		double GetOffsetWeight(Line2dObj line);
	}
}
