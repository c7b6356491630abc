/*
 * Snaps a point so the segment from ReferencePoint to it becomes exactly vertical or horizontal
 * when its angle lies within NearDegree of an axis, and records which axis in IsHorizontal;
 * otherwise the point passes through unchanged.
 */
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Alignments
{
	public class AlmostHorVertRule : AlignRule
	{
		public AlmostHorVertRule()
		{
			this.NearDegree = 3f;
		}

		public float NearDegree { get; set; }

		public bool IsHorizontal { get; private set; }

		public Point2d ReferencePoint { get; set; }

		#region AlignRule

		protected override Point2d DoAlign(Point2d point)
		{
			Angle angle = new Angle(this.ReferencePoint, point);
			double degree = angle.Degree;

			// The vertical test runs first. With NearDegree 3, a Degree of 88 gives |88 - 90| = 2
			// < 3, so X is taken from ReferencePoint and Y from the point.
			if (System.Math.Abs(degree - 90) < this.NearDegree ||
				System.Math.Abs(degree - 270) < this.NearDegree)
			{
				this.IsAligned = true;
				this.IsHorizontal = false;

				return new Point2d(this.ReferencePoint.X, point.Y);
			}

			if (System.Math.Abs(degree - 0) < this.NearDegree ||
					System.Math.Abs(degree - 180) < this.NearDegree ||
					System.Math.Abs(degree - 360) < this.NearDegree)
			{
				this.IsAligned = true;
				this.IsHorizontal = true;

				return new Point2d(point.X, this.ReferencePoint.Y);
			}

			return point;
		}

		protected override AlignConstraint DoGetConstraint(Point2d point)
		{
			return new LineConstraint(this.ReferencePoint, point);
		}

		#endregion
	}
}
