/*
 * Forces a point onto the line through P1 and P2 by projection; if either point is missing or both
 * are equal, the point is returned unchanged and IsAligned is not set.
 */
using Gartatec.GeometryLib;
using Gartatec.Geometries;

namespace Gartatec.Fep.Alignments
{
	public class ForceOnLineRule : AlignRule
	{
		public Point2d? P1 { get; set; }

		public Point2d? P2 { get; set; }

		#region AlignRule

		protected override Point2d DoAlign(Point2d point)
		{
			if (!this.P1.HasValue || !this.P2.HasValue || this.P1.Value == this.P2.Value)
				return point;

			this.IsAligned = true;

			return point.Project(this.P1.Value, this.P2.Value);
		}

		protected override AlignConstraint DoGetConstraint(Point2d point)
		{
			return new LineConstraint(this.P1.Value, point);
		}

		#endregion
	}
}
