/*
 * Draws triangulation measuring aids: a green dot at the reference point, and an orange dashed
 * line with a dimension from it to the last or live point. It also draws grey dots at the other
 * host points that can serve as references. The Point2d? overload picks the target point and the
 * Point2d overload does the drawing.
 */
using Android.Graphics;
using Gartatec.Fep.Preferences;
using Gartatec.Fep.Tools;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Drawing {
	public static class TriangulationDrawing {
		public static void Draw(this MeasureTriangulator triangulator,Canvas canvas,Coordinate coordinate,
			Point2d lastPoint,Paint paint) {
			// Nothing is drawn unless the triangulator reports IsValid.
			if (!triangulator.IsValid)
				return;
			DrawerManager.DrawScheme.SetDefaultPaint(paint);
			var p = triangulator.ReferencePoint.Value;
			var p1 = coordinate.LogicalToDevice(p);
			paint.Color = Color.Green;
			canvas.DrawCircle((float)p1.X,(float)p1.Y,8,paint);
			// The paint is fully reset before the dash line so the green fill setup does not carry
			// over.
			paint.Reset();
			DrawHelper.DrawDashLine(canvas,paint,p1,coordinate.LogicalToDevice(lastPoint),
				Color.Orange,5,new[]{10f,10});
			DrawerManager.DrawScheme.SetDimensionPaint(paint,coordinate);
			DrawHelper.DrawDimension(canvas,coordinate,p,lastPoint,paint);
			DrawAvailableReferencePoint(canvas,paint,coordinate,triangulator);
		}

		static void DrawAvailableReferencePoint(Canvas canvas,Paint paint,Coordinate coordinate,
			MeasureTriangulator triangulator) {
			// Skips the last two host points and the current reference; with 5 host points only
			// indices 0 to 2 are candidates.
			for (var j = 0;j < triangulator.Host.Count-2;j++) {
				var p = triangulator.Host[j];
				if (triangulator.ReferencePoint == p)
					continue;
				DrawHelper.DrawCircle(canvas,coordinate.LogicalToDevice(p),NewTriangleState.PointSize,
					paint,Color.Gray,Color.Black);
			}
		}

		public static void Draw(this MeasureTriangulator triangulator,Canvas canvas,Coordinate coordinate,
			Point2d? currentPoint,Paint paint) {
			// Needs more than two host points; without a live point the last host point is the
			// target.
			if (triangulator.Host.Count <= 2)
				return;
			if (currentPoint != null) {
				triangulator.Draw(canvas,coordinate,currentPoint.Value,paint);
			} else {
				triangulator.Draw(canvas,coordinate,triangulator.Host[triangulator.Host.Count-1],
					paint);
			}
		}
	}
}
