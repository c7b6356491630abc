/*
 * Lets handwriting shapes be selected and moved, and computes their bounds from the stroke point
 * pairs. Each pair's points are relative to the label position, so they are offset by it before
 * the extremes are taken, and the result is padded by 400.
 */
using Gartatec.Fep.Model;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Modeling
{
	public class HandWritingExtender : ShapeExtender
	{
		public HandWritingExtender()
		{
			Ability = ShapeAbility.CanSelect | ShapeAbility.CanMove;
		}

		public override Rect2d GetBounds(IShape shape, Coordinate coordinate)
		{
			var handwriting = shape as IHandwriting;

			// The extremes start inverted so the first pair sets all four edges. With no pairs,
			// the rectangle keeps these extreme values.
			var left = double.MaxValue;
			var right = double.MinValue;
			var bottom = double.MaxValue;
			var top = double.MinValue;

			var p = handwriting.LabelPosition;
			var x = p.X;
			var y = p.Y;

			foreach (var pp in handwriting.PointPairs)
			{
				left = System.Math.Min(left, System.Math.Min((x + pp.Pt1.X), (x + pp.Pt2.X)));
				right = System.Math.Max(right, System.Math.Max((x + pp.Pt1.X), (x + pp.Pt2.X)));
				bottom = System.Math.Min(bottom, System.Math.Min((y + pp.Pt1.Y), (y + pp.Pt2.Y)));
				top = System.Math.Max(top, System.Math.Max((y + pp.Pt1.Y), (y + pp.Pt2.Y)));
			}

			var r = new Rect2d(left, bottom, right, top);
			r.Inflate(400);
			return r;
		}
	}
}
