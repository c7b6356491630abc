/*
 * Lets image shapes be selected and moved, and takes their bounds from the image's draw rectangle
 * for the given Coordinate, converted to a Rect2d.
 */
using Gartatec.Fep.Drawing;
using Gartatec.Fep.Model;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;
using Gartatec.Utilities;

namespace Gartatec.Fep.Modeling
{
	public class ImageExtender : ShapeExtender
	{
		public ImageExtender()
		{
			Ability = ShapeAbility.CanSelect | ShapeAbility.CanMove;
		}

		public override Rect2d GetBounds(IShape shape, Coordinate coordinate)
		{
			var image = shape as IDrawImage;
			return DrawImageHelper.GetDrawImageRect(image, coordinate).ToRect2d();
		}
	}
}
