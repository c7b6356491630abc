/*
 * Draws a roll product's repeat grid inside a polygon, in a frame turned to the layout direction.
 * The axes are dir (the layout direction) and dir2 (its left angle), and projecting the polygon
 * onto each gives the range the lines must cover. The pattern origin is moved back by whole
 * repeats until it sits at or before the start of both ranges. The grid is then drawn as columns
 * or rows, each shifted by the product's drop, with line ends handled by the polygon clip.
 */
using Android.Graphics;
using Gartatec.GeometryLib;
using Gartatec.Production;
using Gartatec.Fep.Views;

namespace Gartatec.Fep.Drawing {
	public static class AssignmentDrawing {
		
		public static void DrawRollPattern(
			this Canvas canvas,
			IRollProduct rollProduct,
			Polygon2dObj polygon,
			Angle layoutDirection,
			Point2d patternPosition,

			Coordinate coordinate,
			Paint paint) {
			// Skips drawing when either repeat spans 6 device units or less on screen; for
			// example, a repeat of 0.5 logical units at a scale that maps it to 5 units draws
			// nothing.
			float minDrop = 6;
			if (coordinate.LogicalToDevice(rollProduct.HoriRepeat) <= minDrop || coordinate.LogicalToDevice(rollProduct.VertRepeat) <= minDrop)
				return;

			// The clip is set without Save/Restore here, so it stays on the canvas after return;
			// callers bracket this call if later drawing must not be clipped.
			var clipPath = new Path();
			clipPath = ShapeDrawHelper.CreatePath(polygon, coordinate, clipPath);
			// With even-odd fill, nested contours in the path alternate between inside and
			// outside.
			clipPath.SetFillType(Path.FillType.EvenOdd);
			canvas.ClipPath(clipPath);

			var dir = layoutDirection;
			var dir2 = dir.LeftAngle;
			var dirVector = (Vector2d)dir;
			var dir2Vector = (Vector2d)dir2;
			var dir1Projection = polygon.Project(dir);
			var dir2Projection = polygon.Project(dir2);


			var hori_repeat = rollProduct.HoriRepeat;
			var vert_repeat = rollProduct.VertRepeat;

			// Along dir the step is vert_repeat, along dir2 it is hori_repeat. Example: preXpos
			// 10, range start 2, vert_repeat 3 gives ceil(8/3)=3, so 10-9=1, the first grid line
			// at or before 2.
			var preXpos = patternPosition.Project(dir);
			preXpos = preXpos - System.Math.Ceiling((preXpos - dir1Projection.Min) / vert_repeat) * vert_repeat;

			var preYpos = patternPosition.Project(dir2);
			preYpos = preYpos - System.Math.Ceiling((preYpos - dir2Projection.Min) / hori_repeat) * hori_repeat;
			// From here patternPosition holds coordinates along dir and dir2, not world X and Y.
			patternPosition = new Point2d(preXpos, preYpos);

			var hori_drop = rollProduct.HoriDrop;
			var vert_drop = rollProduct.VertDrop;


			// A positive horizontal drop draws columns along dir, each shifted in dir2 by
			// hori_drop; otherwise rows along dir2 are shifted in dir by vert_drop.
			if (GeoMath.AreGeoGreater(hori_drop, 0)) {

				var xpos = patternPosition.X;
				var ypos = patternPosition.Y;

				// Each column draws one full-length line across dir2 at xpos, then a
				// vert_repeat-long segment along dir at each ypos step, which closes the tiles of
				// that column.
				while (xpos < dir1Projection.Max) {
					var fromPt = new Point2d();
					fromPt = fromPt + dirVector*xpos + dir2Vector*dir2Projection.Min;
					var toPt = fromPt + dir2Vector*dir2Projection.Length;

					DrawHelper.DrawLine(canvas, fromPt, toPt, coordinate, paint);

					while (ypos < dir2Projection.Max) {
						fromPt = new Point2d() + dirVector*xpos + dir2Vector*ypos;
						toPt = fromPt + dirVector*vert_repeat;
						DrawHelper.DrawLine(canvas, fromPt, toPt, coordinate, paint);
						ypos += hori_repeat;
					} //while

					// Shifts by the drop, then rewinds by whole repeats to at or before the range
					// start, so the next column starts staggered but still covers the polygon.
					ypos = ypos - hori_drop;
					ypos = ypos - System.Math.Ceiling((ypos - dir2Projection.Min)/hori_repeat)*hori_repeat;
					xpos += vert_repeat;
				} //while

			} else {

				var xpos = patternPosition.X;
				var ypos = patternPosition.Y;

				// Mirror of the branch above with the axes swapped: full lines along dir at each
				// ypos, segments along dir2 at each xpos.
				while (ypos < dir2Projection.Max) {

					var fromPt = new Point2d();
					fromPt = fromPt + dirVector*dir1Projection.Min + dir2Vector*ypos;
					var toPt = fromPt + dirVector*dir1Projection.Length;

					DrawHelper.DrawLine(canvas, fromPt, toPt, coordinate, paint);


					while (xpos < dir1Projection.Max) {
						fromPt = new Point2d() + dirVector*xpos + dir2Vector*ypos;
						toPt = fromPt + dir2Vector*hori_repeat;
						DrawHelper.DrawLine(canvas, fromPt, toPt, coordinate, paint);
						xpos += vert_repeat;
					} //while

					// Same stagger-and-rewind step as above, applied along dir with vert_drop and
					// vert_repeat.
					xpos = xpos - vert_drop;
					xpos = xpos - System.Math.Ceiling((xpos - dir1Projection.Min)/vert_repeat)*vert_repeat;
					ypos += hori_repeat;
				} //while

			}
		}
		
	}
}
