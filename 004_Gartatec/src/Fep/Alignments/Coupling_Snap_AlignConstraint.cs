/*
 * Describes the line or arc that an aligned point lies on, so two alignments can be combined by
 * intersecting their constraints. A line runs from P1 through AlignedPoint; an arc is built from
 * P1, P2 and AlignedPoint. Line–line and line–arc pairs are resolved, arc–arc throws
 * NotSupportedException, and any other pairing gives null.
 */
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Alignments {

	public abstract class AlignConstraint {
		public abstract Point2d? IntersectWith(AlignConstraint constraint);
		public Point2d AlignedPoint { get; protected set; }

		protected AlignConstraint() { }

		/// <summary>
		/// When the line crosses the arc twice, the crossing nearer the arc's AlignedPoint wins by
		/// squared distance, and a tie goes to the first crossing. Any count other than 1 or 2
		/// gives null.
		/// </summary>
		public static Point2d? Intersect(LineConstraint lineConstraint, ArcConstraint arcConstraint) {
			if (lineConstraint == null) return null;
			if (arcConstraint == null) return null;
			var arc = new Arc2d(arcConstraint.P1, arcConstraint.P2, arcConstraint.AlignedPoint);
			var pR1 = new CrossPoint2d();
			var pR2 = new CrossPoint2d();
			var count = GeoApiLine.Arc_Line_Crosses(arc, lineConstraint.P1, lineConstraint.AlignedPoint, ref pR1, ref pR2);
			if (count == 1) return (Point2d)pR1;
			if (count == 2) {
				if (pR1.point.DistanceSqr(arcConstraint.AlignedPoint) <=
					pR2.point.DistanceSqr(arcConstraint.AlignedPoint)) {
					return (Point2d)pR1;
				} else {
					return (Point2d)pR2;
				}
			}
			return null;
		}
	}

	public class LineConstraint : AlignConstraint {
		public Point2d P1 { get; private set; }

		public LineConstraint(Point2d p1, Point2d p2) { this.P1 = p1; this.AlignedPoint = p2; }

		public override Point2d? IntersectWith(AlignConstraint constraint) {
			if (constraint == null) return null;
			if (constraint is LineConstraint) return this.IntersectWithLine(constraint as LineConstraint);
			if (constraint is ArcConstraint) return Intersect(this, constraint as ArcConstraint);
			return null;
		}

		Point2d? IntersectWithLine(LineConstraint lineConstraint) {
			var v1 = this.AlignedPoint - this.P1;
			var v2 = lineConstraint.AlignedPoint - lineConstraint.P1;
			v1.Normalize();
			v2.Normalize();

			// Both vectors are unit length, so the cross product is the sine of the angle between
			// them. At most 0.052 (sin 3° ≈ 0.052) means the lines are within about 3 degrees of
			// parallel and yield no point.
			if (System.Math.Abs(v1.Cross(v2)) <= 0.052) return null;
			var p = new CrossPoint2d();
			// A crossing is also rejected when it reports IsCollided.
			if (GeoApiLine.Line_Crosses(this.P1, this.AlignedPoint, lineConstraint.P1, lineConstraint.AlignedPoint, ref p) && !p.IsCollided) {
				return (Point2d)p;
			}
			return null;
		}
	}

	public class ArcConstraint : AlignConstraint {
		public Point2d P1 { get; private set; }
		public Point2d P2 { get; private set; }

		public ArcConstraint(Point2d p1, Point2d p2, Point2d p3) { this.P1 = p1; this.P2 = p2; this.AlignedPoint = p3; }

		public override Point2d? IntersectWith(AlignConstraint constraint) {
			if (constraint == null) return null;
			if (constraint is LineConstraint) return Intersect(constraint as LineConstraint, this);
			if (constraint is ArcConstraint) throw new System.NotSupportedException();
			return null;
		}
	}
}
