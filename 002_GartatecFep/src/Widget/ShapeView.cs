/*
 * Draws one IShape scaled to fit the view. A single Coordinate is reused and refitted to the
 * current width and height on every draw.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.Model;
using Gartatec.Fep.Views;
using Gartatec.Utilities;

namespace Gartatec.Fep.Widget
{
    public class ShapeView : View
    {
        public IShape Shape { get; set; }

        protected Coordinate _coordinate = new Coordinate();

        public ShapeView(Context context) : base(context)
        {
        }

        public ShapeView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public override void Draw(Canvas canvas)
        {
            if (Shape == null)
            {
                return;
            }

            ShapeHelper.AdjustCoordinate(Shape, Width, Height, _coordinate);

            // The template view option is pushed only around this shape's drawing and popped right
            // after, so other drawing keeps the previous option.
            DrawerManager.PushViewOption(ViewOption.Template);
            Shape.Draw(canvas, _coordinate);
            DrawerManager.PopViewOption();
        }
    }
}
