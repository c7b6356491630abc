// Stand-in for the Android host: Android.Graphics.Drawables.ColorDrawable, its bounds filled with one colour.
namespace Android.Graphics.Drawables
{
    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color) { Color = color; }

        public Color Color { get; set; }

        public override void Draw(Canvas canvas)
        {
            var paint = NewPaint();
            paint.Color = Color;
            paint.Alpha = Color.A * Alpha / 255;
            canvas.DrawRect(Bounds, paint);
        }
    }
}
