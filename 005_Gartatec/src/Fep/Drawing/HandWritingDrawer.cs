/*
 * Draws handwriting annotations as separate line segments, one per stored point pair. Normal and
 * selected draws both translate the canvas to the device position of LabelPosition and draw the
 * converted pairs beneath that translation; they differ only in the paint preset. The _vector and
 * _points fields are reused by both methods for each call.
 */
using System.Collections.Generic;
using Android.Graphics;
using Gartatec.Fep.Model;
using Gartatec.Fep.ViewModels;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;
using Color = Android.Graphics.Color;

namespace Gartatec.Fep.Drawing {
	public class HandWritingDrawer:ShapeDrawer {

		Vector2d _vector = default(Vector2d);
		readonly List<float> _points = new List<float>();
		protected override void DoDraw(Canvas canvas,IShape shape,Coordinate coordinate) {
			var handw = shape as IHandwriting;
			canvas.Save();
			// LabelPosition is converted as a Vector2d rather than a point, and the result becomes
			// the canvas translation the pair points are drawn under.
			_vector.I = handw.LabelPosition.X;
			_vector.J = handw.LabelPosition.Y;
			var p = coordinate.LogicalToDevice(_vector);
			canvas.Translate((float)p.X,(float)p.Y);

			DrawerManager.DrawScheme.SetDefaultStrokePaint(Paint);
			var ptsArray = UpdatePoints(handw.PointPairs,coordinate);
			canvas.DrawLines(ptsArray, Paint);
			canvas.Restore();
		}

		protected override void DoDrawSelected(Canvas canvas,IShape shape, LayerContext layerContext) {
			var coordinate = layerContext.Coordinate;
			var handw = shape as IHandwriting;
			canvas.Save();
			_vector.I = handw.LabelPosition.X;
			_vector.J = handw.LabelPosition.Y;
			var p = coordinate.LogicalToDevice(_vector);
			canvas.Translate((float)p.X,(float)p.Y);

			DrawerManager.DrawScheme.SetSelectedIAnnotationPaint(Paint);
			var ptsArray = UpdatePoints(handw.PointPairs,coordinate);
			canvas.DrawLines(ptsArray, Paint);
			canvas.Restore();
		}

		/// <summary>
		/// Packs each pair as x1,y1,x2,y2, the layout Canvas.DrawLines reads as one separate
		/// segment per four floats; two pairs give 8 floats and two segments, and no pairs give an
		/// empty array.
		/// </summary>
		float[] UpdatePoints(IList<Point2dPair> pairs,Coordinate coordinate) {
			_points.Clear();
			foreach (var pair in pairs) {
				var p1 = coordinate.LogicalToDevice(pair.Pt1);
				var p2 = coordinate.LogicalToDevice(pair.Pt2);
				_points.Add((float)p1.X);
				_points.Add((float)p1.Y);
				_points.Add((float)p2.X);
				_points.Add((float)p2.Y);
			}
			return _points.ToArray();
		}
	}
}
