/*
 * Moves Shape by the offset from StartPoint to the point and snaps it so that one of its sides
 * meets a parallel side of Polygon within NearLength. Shape sides are tried in order, and for each
 * one Polygon sides are tried in order; the first hit ends the search. The hit Polygon side goes
 * to SnapLine and the Shape side to PolygonLine. GetRealSnapSide repeats the scan but keeps
 * SnapLine, so only that same side is matched again.
 */
using Gartatec.Geometries;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Alignments {
	public class SnapToInnerWallRule : AlignRule {
		public Polygon2dObj Shape { get; set; }
		public Point2d StartPoint { get; set; }
		public Polygon2dObj Polygon { get; set; }
		public Matrix2d Matrix2d { get; set; }
		public Line2dObj SnapLine { get; private set; }
		public Line2dObj PolygonLine { get; private set; }

		protected override Point2d DoAlign(Point2d point) {
			// SnapLine is cleared first, so the filter in GetSnapSide allows every Polygon side
			// during this scan.
			SnapLine = null;
			var offset = point - this.StartPoint;
			var lines = this.Shape.Lines;
			for (int i = 0; i < lines.Count; ++i) {
				var snapSide = GetSnapSide(lines[i], ref offset, true);
				if (snapSide != null) {
					SnapLine = snapSide;
					PolygonLine = lines[i];
					return this.StartPoint + offset;
				}
			}
			return point;
		}

		public override void Reset() {
			base.Reset();
			this.SnapLine = null;
			this.PolygonLine = null;
		}

		public Point2d GetRealSnapSide(Point2d point) {
			return this.ScanLine(point, true);
		}

		Point2d ScanLine(Point2d point, bool isReal) {
			if (!isReal) this.SnapLine = null;
			var offset = point - this.StartPoint;
			var lines = this.Shape.Lines;
			for (int i = 0; i < lines.Count; ++i) {
				var snapSide = this.GetSnapSide(lines[i], ref offset, isReal);
				if (snapSide != null) {
					if (!isReal) this.SnapLine = snapSide;
					this.PolygonLine = lines[i];
					return this.StartPoint + offset;
				}
			}
			return point;
		}

		/// <summary>
		/// Four tests run in turn: each end of the moved side projected onto the other side, then
		/// each end of the other side projected onto the moved side. When isReal is set, offset is
		/// rewritten so the sides meet, and LineHelper.CalculateVector then adjusts it from both
		/// lines.
		/// </summary>
		protected Line2dObj GetSnapSide(Line2dObj currentLine, ref Vector2d offset, bool isReal) {
			foreach (var tmpLine in Polygon.Lines) {
				// Once a side has been found, a real scan ignores every other Polygon side.
				if (isReal && this.SnapLine != null && this.SnapLine != tmpLine) continue;
				if (!LineHelper.IsTwoLineParallel(currentLine, tmpLine)) continue;
				var otherLine = tmpLine;
				var p0 = currentLine.From + offset;
				Point2d projPoint;
				// The new offset carries the shape side's From exactly onto its projection on the
				// Polygon side.
				if (this.GetProjectionDot(p0, otherLine, out projPoint) && projPoint.Distance(p0) <= NearLength) {
					if (isReal) {
						offset = projPoint - currentLine.From;
						LineHelper.CalculateVector(currentLine, tmpLine, ref offset);
					}
					IsAligned = true;
					return tmpLine;
				}
				var p1 = currentLine.To + offset;
				if (this.GetProjectionDot(p1, otherLine, out projPoint) && projPoint.Distance(p1) <= NearLength) {
					if (isReal) {
						offset = projPoint - currentLine.To;
						LineHelper.CalculateVector(currentLine, tmpLine, ref offset);
					}
					IsAligned = true;
					return tmpLine;
				}
				// These checks handle a Polygon side whose ends fall within the moved side's span,
				// where the moved ends do not project onto it. The offset shifts by the gap from
				// the projection to that end.
				var currTmpLine = new Line2d(p0, p1);
				if (this.GetProjectionDot(otherLine.From, currTmpLine, out projPoint) && projPoint.Distance(otherLine.From) <= NearLength) {
					if (isReal) {
						offset += otherLine.From - projPoint;
						LineHelper.CalculateVector(currentLine, tmpLine, ref offset);
					}
					IsAligned = true;
					return tmpLine;
				}
				if (this.GetProjectionDot(otherLine.To, currTmpLine, out projPoint) && projPoint.Distance(otherLine.To) <= NearLength) {
					if (isReal) {
						offset += otherLine.To - projPoint;
						LineHelper.CalculateVector(currentLine, tmpLine, ref offset);
					}
					IsAligned = true;
					return tmpLine;
				}
			}
			return null;
		}

		/// <summary>
		/// The point is passed by ref to the infinite-line call and then used as the projection.
		/// The result is true only when that projection lies on the segment between From and To.
		/// </summary>
		protected bool GetProjectionDot(Point2d point, Line2dObj line, out Point2d projPoint) {
			projPoint = new Point2d();
			GeoApiLine.Line_Infinite_Point_DistanceSqr(line.From, line.To, ref point);
			if (LineHelper.IsPointOnSegment(point, line.From, line.To)) {
				projPoint = point;
				return true;
			}
			return false;
		}
	}
}
