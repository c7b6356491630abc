/*
 * Draws a red X centred on the midpoint of the frame polygon line at Index, turned to that line's
 * direction. Hit tests use a 43-pixel square around the same midpoint. Both methods map logical
 * positions to device pixels through the supplied Coordinate, so drawing and hit testing line up
 * at any scale.
 */
using Android.Graphics;
using Gartatec.Fep.Preferences;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Views
{
	/// <summary>
	/// 表示删除地板内墙线的手柄
	/// </summary>
	public class RoomFloorLineDeleteHandle : Handle
	{
		public override HandleType Type
		{
			get { return HandleType.RoomFloorLineDelete; }
		}

		public IFloor Floor
		{
			// Null when the shape is not an IFloor; the constructor always passes a floor.
			get { return Shape as IFloor; }
		}

		public RoomFloorLineDeleteHandle(IFloor floor, int index, Polygon2dObj framePolygon) : base(floor, index, framePolygon)
		{
		
		}

		public override void Draw(Canvas canvas, Coordinate coordinate)
		{
			Line2dObj line = FramePolygon.Lines[Index];
			Point2d from = coordinate.LogicalToDevice(line.From);
			Point2d to = coordinate.LogicalToDevice(line.To);
			Point2d center = coordinate.LogicalToDevice(line.MidPoint);
			Angle angle =  new Angle(from, to);
			Android.Graphics.Point centerPoint = center.ToPoint();

			canvas.Save();
			// Translating, rotating, then translating back turns the canvas about the midpoint, so
			// the cross follows the line while staying centred on it; Restore undoes this.
			canvas.Translate((float) centerPoint.X, (float) centerPoint.Y);
			canvas.Rotate((float) angle.Degree);
			canvas.Translate((float) -centerPoint.X, (float) -centerPoint.Y);

			// Half the arm length in pixels. Example: center (100, 50) gives strokes from (80, 30)
			// to (120, 70) and from (120, 30) to (80, 70).
			int size = 20;
			Android.Graphics.Point start1  = new Android.Graphics.Point(centerPoint.X - size, centerPoint.Y - size);
			Android.Graphics.Point end1 = new Android.Graphics.Point(centerPoint.X + size, centerPoint.Y + size);

			Android.Graphics.Point start2 = new Android.Graphics.Point(centerPoint.X + size, centerPoint.Y - size);
			Android.Graphics.Point end2 = new Android.Graphics.Point(centerPoint.X - size, centerPoint.Y + size);

			// The shared default paint settings are applied first, and the colour and 15 px stroke
			// then override them.
			DrawerManager.DrawScheme.SetDefaultPaint(Paint);
			Paint.Color = Color.Red;
			Paint.StrokeWidth = 15;
			canvas.DrawLine(start1.X, start1.Y, end1.X, end1.Y, Paint);
			canvas.DrawLine(start2.X, start2.Y, end2.X, end2.Y, Paint);
			canvas.Restore();
		}

		public override bool Hittest(PointF point, Coordinate coordinate)
		{
			var center = coordinate.LogicalToDevice(FramePolygon.Lines[Index].MidPoint).ToPoint();
			// Because VertexRect.Height() is -43, 'top' comes out as center.Y - 21.5 and 'bottom'
			// as center.Y + 21.5, giving an ordinary rectangle. Example: center (100, 50) accepts
			// x from 78.5 to 121.5 and y from 28.5 to 71.5. The box stays axis-aligned and ignores
			// the rotation used in Draw.
			float left = center.X - VertexRect.Width()/2.0f;
			float top = center.Y + VertexRect.Height()/2.0f;
			float right = center.X + VertexRect.Width()/2.0f;
			float bottom = center.Y - VertexRect.Height()/2.0f;
			RectF rectangle = new RectF(left, top, right, bottom);
			return rectangle.Contains(point.X, point.Y);
		}
	}
}
