/*
 * Snaps a point so the direction from the reference point (P3, or P2 when P3 is unset) to it
 * becomes exactly perpendicular (IsOrtho) or parallel to P1→P2, provided it is already within
 * NearDegree of that.
 */
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Alignments
{
	public class OrthoParallelRule : AlignRule
	{
		#region Public

		public OrthoParallelRule()
		{
			this.NearDegree = 3;
			this.IsOrtho = true;
		}

		public float NearDegree { get; set; }

		public bool IsOrtho { get; set; }

		public Point2d? P1 { get; set; }

		public Point2d? P2 { get; set; }

		public Point2d? P3 { get; set; }

		#endregion

		#region AlignRule

		protected override Point2d DoAlign(Point2d point)
		{
			if (this.P1.HasValue && this.P2.HasValue && this.P1.Value != this.P2.Value)
			{
				Vector2d v1 = this.P2.Value - this.P1.Value;
				v1.Normalize();

				Point2d referencePoint = this.GetReferencePoint();

				Vector2d v2 = point - referencePoint;
				v2.Normalize();

				if (this.IsOrtho)
				{
					// Both vectors are unit length, so |dot| is the cosine of the angle between
					// them. With NearDegree 3 the bound is cos 87° ≈ 0.052, so angles between 87
					// and 93 degrees snap.
					if (System.Math.Abs(v1.Dot(v2)) < System.Math.Cos((90 - this.NearDegree) * System.Math.PI / 180))
					{
						Vector2d v = v1;
						v.TurnLeft();

						// The ref point is moved onto the line through referencePoint along v1
						// turned by TurnLeft, and is then returned.
						GeoApiLine.Line_Infinite_Point_DistanceSqr(referencePoint, referencePoint + v, ref point);

						this.IsAligned = true;
						return point;
					}
				}
				else
				{
					// |cross| is the sine of the angle, so directions within NearDegree of
					// parallel or anti-parallel pass.
					if (System.Math.Abs(v1.Cross(v2)) < System.Math.Sin(this.NearDegree * System.Math.PI / 180))
					{
						GeoApiLine.Line_Infinite_Point_DistanceSqr(referencePoint, referencePoint + v1, ref point);

						this.IsAligned = true;
						return point;
					}
				}
			}

			return point;
		}

		protected override AlignConstraint DoGetConstraint(Point2d point)
		{
			return new LineConstraint(this.GetReferencePoint(), point);
		}

		#endregion

		#region Private

		private Point2d GetReferencePoint()
		{
			// P2 must be set when P3 is not; otherwise .Value throws.
			return this.P3.HasValue ? this.P3.Value : this.P2.Value;
		}

		#endregion
	}
}
