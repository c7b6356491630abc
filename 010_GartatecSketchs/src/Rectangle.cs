/*
 * A rectangle shape whose hit test depends on PaintStyle: a filled rectangle hits anywhere inside,
 * a stroked one only near its outline.
 */
using System;
using System.Linq;
using System.Numerics;

namespace Gartatec.Sketchs
{
	public class Rectangle : Shape, IStroke
	{
		public override string ShapeType => "Rectangle";

		public uint StrokeColor { get; set; }

		public Rect Rect { get; set; }

		public override Vector2 Center => Transform.TransformPoint(Rect.Center);

		public PaintStyle PaintStyle { get; set; } = PaintStyle.Stroke;

		public float StrokeWidth { get; set; } = 2f;

		public Rectangle() { }
		public Rectangle(Rect rect)
		{
			Rect = rect;
		}

		protected override Rect DoGetBounds()
		{
			return Rect;
		}

		protected override bool DoContains(Vector2 point)
		{
			if(PaintStyle == PaintStyle.Fill) { return Rect.Contains(point); }
			
			// const
			var tolerance = 16;

			var loose = Rect.Inflate(tolerance, tolerance);
			// When either side is 32 or less, the deflated rectangle would vanish, so the whole
			// loose rectangle counts (a width of 30 gives 30 - 32 ≤ 0).
			if(Rect.Width - 2 * tolerance <= 0 || Rect.Height - 2 * tolerance <= 0) { return loose.Contains(point); }
			var strict = Rect.Inflate(-tolerance, -tolerance);
			// Otherwise only the band between the rectangle inflated by 16 and deflated by 16 is a
			// hit, and the interior is not.
			return loose.Contains(point) && !strict.Contains(point);
		}

		public bool NativeContains(Vector2 point)
		{
			// Tests the plain Rect after InvertPoint, without the stroke band or PaintStyle.
			return Rect.Contains(this.InvertPoint(point));
		}
	}
}
