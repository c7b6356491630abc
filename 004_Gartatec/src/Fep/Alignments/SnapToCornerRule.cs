/*
 * Snaps a point to the first candidate in Points that lies closer than Distance, which defaults to
 * NearLength. The chosen point is kept in SnapPoint until Reset. Static helpers build candidate
 * lists from the rooms' wall-section frames.
 */
using System.Collections.Generic;

using Gartatec.Fep.Model;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Alignments {
	public class SnapToCornerRule : AlignRule {
		public IEnumerable<Point2d> Points { get; set; }
		public Point2d? SnapPoint { get; private set; }
		public double Distance { get; set; }

		public SnapToCornerRule() { Distance = NearLength; }
		public override void Reset() { base.Reset(); SnapPoint = null; }

		protected override Point2d DoAlign(Point2d point) {
			if (Points == null) return point;
			// The first match in enumeration order wins, not the nearest one, and the test is
			// strict.
			foreach (var corner in Points) if (point.Distance(corner) < Distance) {
				IsAligned = true;
				SnapPoint = corner;
				return corner;
			}
			return point;
		}

		public static List<Point2d> GetRoomSideMidpoints(IEnumerable<IRoom> rooms) {
			var list = new List<Point2d>();
			foreach (var r in rooms) foreach (var l in ((Polygon2dObj)r.WallSectionFrame).Lines) list.Add(l.MidPoint);
			return list;
		}

		/// <summary>
		/// Each vertex adds three points: thickness along its outgoing side, thickness toward the
		/// previous vertex (wrapping at index 0), and the vertex itself. For example, a vertex
		/// (0,0) with next (10,0), previous (0,10) and thickness 1 gives (1,0), (0,1) and (0,0).
		/// </summary>
		public static List<Point2d> GetRoomCornerPoints(IEnumerable<IRoom> rooms, double thickness) {
			var list = new List<Point2d>();
			foreach (var r in rooms) {
				var lines = ((Polygon2dObj)r.WallSectionFrame).Lines;
				for (int i = 0; i < lines.Count; ++i) {
					var v1 = new Vector2d(lines[i].From, lines[i].To);
					var v2 = new Vector2d(lines[i].From, lines[(i + lines.Count - 1) % lines.Count].From);
					v1.SetLength(thickness);
					v2.SetLength(thickness);
					list.Add(lines[i].From + v1);
					list.Add(lines[i].From + v2);
					list.Add(lines[i].From);
				}
			}
			return list;
		}
	}
}
