// Stand-in for the Android host: Android.Graphics.Drawables.Drawable, something that draws itself into its bounds.
namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
        public Rect Bounds { get; } = new Rect();

        public virtual int Alpha { get; set; } = 255;

        protected ColorFilter ColorFilter { get; private set; }

        public virtual int IntrinsicWidth => -1;

        public virtual int IntrinsicHeight => -1;

        public abstract void Draw(Canvas canvas);

        public virtual Drawable Mutate() => this;

        public void SetBounds(int left, int top, int right, int bottom) => Bounds.Set(left, top, right, bottom);

        public virtual void SetColorFilter(ColorFilter colorFilter) => ColorFilter = colorFilter;

        public void SetColorFilter(Color color, PorterDuff.Mode mode) => SetColorFilter(new PorterDuffColorFilter(color, mode));

        // A paint carrying this drawable's alpha and colour filter.
        private protected Paint NewPaint()
        {
            var paint = new Paint();
            paint.Alpha = Alpha;
            paint.SetColorFilter(ColorFilter);
            return paint;
        }
    }
}
