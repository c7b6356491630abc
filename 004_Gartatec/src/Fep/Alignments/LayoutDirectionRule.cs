/*
 * Snaps a point so the segment from ReferencePoint to it runs parallel to a side of Polygon. It
 * tries each side in turn through an inner OrthoParallelRule set to parallel mode with a 5-degree
 * tolerance.
 */
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Alignments
{
	public class LayoutDirectionRule : AlignRule
	{
		private OrthoParallelRule paralleRule = new OrthoParallelRule();

		public LayoutDirectionRule()
		{
			this.paralleRule.IsOrtho = false;
			this.paralleRule.NearDegree = 5;
		}

		public float NearDegree
		{
			get { return this.paralleRule.NearDegree; }
			set { this.paralleRule.NearDegree = value; }
		}

		public Polygon2dObj Polygon { get; set; }

		public Point2d? ReferencePoint
		{
			get { return this.paralleRule.P3; }
			set { this.paralleRule.P3 = value; }
		}

		public Line2dObj AlignedSide { get; private set; }

		#region Public

		public override void Reset()
		{
			base.Reset();
			this.AlignedSide = null;
		}

		#endregion

		#region AlignRule

		protected override Point2d DoAlign(Point2d point)
		{
			if (this.Polygon == null || !this.ReferencePoint.HasValue)
				return point;

			// P1 and P2 are overwritten for each side while P3 stays as ReferencePoint; the first
			// side for which the inner rule reports aligned is kept in AlignedSide.
			foreach (Line2dObj side in this.Polygon.Lines)
			{
				this.paralleRule.P1 = side.From;
				this.paralleRule.P2 = side.To;

				Point2d newPoint = this.paralleRule.Align(point);

				if (this.paralleRule.IsAligned)
				{
					this.AlignedSide = side;
					this.IsAligned = true;
					return newPoint;
				}
			}

			return point;
		}
		#endregion
	}
}
