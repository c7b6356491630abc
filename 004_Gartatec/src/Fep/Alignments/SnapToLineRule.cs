/*
 * Snaps a point onto the first line or arc in Lines that a hit test at tolerance 16 under
 * Coordinate reports as hit. For a line the point is projected onto it; for an arc the point is
 * pushed radially out to the radius. The hit side is kept in AlignedLine, which DoGetConstraint
 * turns into a constraint through the snapped point. Static helpers collect candidate sides from
 * rooms: active divide plan lines, floor elevation outlines, floor region outlines and
 * wall-section frames.
 */
using System.Collections.Generic;
using System.Linq;

using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.Views;
using Gartatec.Geometries;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Alignments {
	public class SnapToLineRule : AlignRule {
		public IEnumerable<Line2dObj> Lines { get; set; }
		public Coordinate Coordinate { get; set; }
		public Line2dObj AlignedLine { get; private set; }

		public override void Reset() { base.Reset(); AlignedLine = null; }

		protected override Point2d DoAlign(Point2d point) {
			if (Lines == null) return point;
			foreach (var li in Lines) {
				var result = this.HitTestSide(li, point);
				if (result.HasValue) return result.Value;
			}
			return point;
		}

		Point2d? HitTestSide(Line2dObj line, Point2d point) {
			// A side whose IsValidArc is set is treated as an Arc2dAbs.
			return line.IsValidArc ? HitTestArc(line as Arc2dAbs, point) : HitTestLine(line, point);
		}

		Point2d? HitTestArc(Arc2dAbs arc, Point2d point) {
			if (ModelHelper.HitTestArc(arc, point, Coordinate, 16f)) {
				AlignedLine = arc;
				IsAligned = true;
				Point2d center = arc.Center;
				// The point is scaled along its ray from the center to the radius. For example,
				// center (0,0), radius 5 and point (6,8) give (3,4).
				Vector2d v = point - center;
				v.SetLength(arc.Radius);
				return center + v;
			}
			return null;
		}

		Point2d? HitTestLine(Line2dObj line, Point2d point) {
			if (ModelHelper.HitTestLine(line.From, line.To, point, Coordinate, 16d)) {
				AlignedLine = line;
				IsAligned = true;
				return point.Project(line);
			}
			return null;
		}

		/// <summary>
		/// This relies on AlignedLine set by an earlier successful align. An arc keeps its From and
		/// To ends and takes the snapped point as third point, while a line runs from its From
		/// through the snapped point.
		/// </summary>
		protected override AlignConstraint DoGetConstraint(Point2d point) {
			return AlignedLine.IsValidArc ? new ArcConstraint(AlignedLine.From, AlignedLine.To, point) :
				new LineConstraint(AlignedLine.From, point) as AlignConstraint;
		}

		/// <summary>
		/// Only plan lines with IsActive set are included.
		/// </summary>
		public static IEnumerable<Line2dObj> GetDivideLines(ILayer layer) {
			return layer.Rooms.SelectMany(r => ((IFepFloor)((IPrism)r).Floor).PlanRegions
				.SelectMany(rgn => rgn.PlanLines).Where(pl => pl.IsActive).Select(pl => pl.GeoLine));
		}

		public static IEnumerable<Line2dObj> GetElevationLines(ILayer layer) {
			return layer.Rooms.SelectMany(r => ((IPrism)r).FloorElevations.SelectMany(
				rgn => ((IAreaShape)((IPrism)rgn).Floor).GeoRegion.Lines));
		}

		public static IEnumerable<Line2dObj> GetRoomInnerLines(ILayer layer) {
			return layer.Rooms.SelectMany(r => ((IAreaShape)((IPrism)r).Floor).GeoRegion.Lines);
		}

		public static IEnumerable<Line2dObj> GetRoomOuterLines(ILayer layer) {
			return GetRoomOuterLines(layer.Rooms);
		}

		public static IEnumerable<Line2dObj> GetRoomOuterLines(IEnumerable<IRoom> rooms) {
			return rooms.SelectMany(r => ((Polygon2dObj)r.WallSectionFrame).Lines);
		}

		public static IEnumerable<Line2dObj> GetDivideLines(IFepFloor floor) {
			return floor.PlanRegions.SelectMany(rgn => rgn.PlanLines).Where(pl => pl.IsActive).Select(ls => ls.GeoLine);
		}

		public static IEnumerable<Line2dObj> GetElevationLines(IPrism prism) {
			return prism.FloorElevations.SelectMany(e => ((IAreaShape)((IPrism)e).Floor).GeoRegion.Lines);
		}
	}
}
