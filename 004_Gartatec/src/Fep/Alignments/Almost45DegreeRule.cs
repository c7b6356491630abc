/*
 * Snaps a point onto a diagonal through ReferencePoint when the direction from that reference
 * point to the point is within NearDegree of 45, 135, 225 or 315 degrees. The point is projected
 * onto that diagonal. Without a reference point, the point passes through unchanged.
 */
using System;

using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Geometries;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Alignments {
	public class Almost45DegreeRule : AlignRule {
		public Point2d? ReferencePoint { get; set; }
		public float NearDegree { get; set; }

		public Almost45DegreeRule() { NearDegree = 3; }

		protected override Point2d DoAlign(Point2d point) {
			if (!this.ReferencePoint.HasValue) return point;
			var rp = this.ReferencePoint.Value;
			var angle = new Angle(rp, point);
			var degree = angle.Degree;
			double targetDegree = 0;
			// A target of 0 marks "no diagonal matched". For example, with NearDegree 3, a degree
			// of 46.5 picks 45, while 49 matches none and leaves the point as is.
			if (Math.Abs(degree - 45) < this.NearDegree) targetDegree = 45;
			else if (Math.Abs(degree - 135) < this.NearDegree) targetDegree = 135;
			else if (Math.Abs(degree - 225) < this.NearDegree) targetDegree = 225;
			else if (Math.Abs(degree - 315) < this.NearDegree) targetDegree = 315;
			else targetDegree = 0;

			if (targetDegree != 0) {
				var v = new Vector2d(1, new Angle(Math.PI / 180 * targetDegree));
				// The offset of 100 along the unit diagonal gives a second point, so the diagonal
				// is a line to project onto.
				var p1 = rp.Offset(100, v);
				var p2 = point.Project(rp, p1);
				IsAligned = true;
				return p2;
			}
			return point;
		}

		/// <summary>
		/// The reported constraint is the line from ReferencePoint through the aligned point.
		/// </summary>
		protected override AlignConstraint DoGetConstraint(Point2d point) {
			return new LineConstraint(this.ReferencePoint.Value, point);
		}
	}
}
