/*
 * Gives dimension shapes select and move abilities and supplies hit testing, bounds and center for
 * them. Hit testing checks the dimension line and the two segments that join its ends to the
 * measured From and To points. Bounds and center use only From and To.
 */
using Gartatec.Fep.Model;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Modeling
{
	public class DimensionExtender : ShapeExtender
	{
		public DimensionExtender()
		{
			Ability = ShapeAbility.CanSelect | ShapeAbility.CanMove;
		}

		public override bool Contains(IShape shape, Coordinate coordinate, Point2d point, double tolerence = 0)
		{
			var dimension = shape as IDimensioning;
			var line = dimension.GetDimensionLine();
			// A hit on any one of the three segments counts. The tolerance is narrowed to float
			// for the helper.
			return ModelHelper.HitTestLine(line.From, line.To, point, coordinate, (float)tolerence) ||
				   ModelHelper.HitTestLine(line.From, dimension.From, point, coordinate, (float)tolerence) ||
				   ModelHelper.HitTestLine(line.To, dimension.To, point, coordinate, (float)tolerence);
		}

		public override Rect2d GetBounds(IShape shape, Coordinate coordinate)
		{
			var dimension = shape as IDimensioning;
			var rect = new Rect2d(dimension.From, dimension.To);
			rect.Inflate(400);
			return rect;
		}

		public override Point2d GetCenter(IShape shape, Coordinate coordinate)
		{
			var dimension = shape as IDimensioning;
			return new Point2d((dimension.From.X + dimension.To.X) / 2,
							   (dimension.From.Y + dimension.To.Y) / 2);
		}
	}
}
