/*
 * Snaps to ReferencePoint when the point lies within Length of it, inclusive: with Length 5, a
 * point exactly 5 away snaps. Without a ReferencePoint nothing changes.
 */
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Alignments
{
	public class PointToPointRule : AlignRule
	{
		#region AlignRule

		protected override Point2d DoAlign(Point2d point)
		{
			if (!this.ReferencePoint.HasValue)
				return point;

			if (point.Distance(this.ReferencePoint.Value) <= this.Length)
			{
				this.IsAligned = true;
				return this.ReferencePoint.Value;
			}
			else
			{
				return point;
			}
		}

		#endregion

		#region Public

		public Point2d? ReferencePoint { get; set; }

		public double Length { get; set; }

		#endregion
	}
}
