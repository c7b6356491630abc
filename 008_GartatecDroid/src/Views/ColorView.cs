/*
 * A plain rectangle view filled with Color and outlined in BorderColor. Each draw resets the
 * shared Paint, fills the whole view, then strokes four lines along its edges BorderWidth pixels
 * wide.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace Gartatec.Droid.Views
{
    public class ColorView : View
    {
        private Paint _paint;

        public int BorderWidth { get; set; }
        public Color Color { get; set; } = Color.White;
        public Color BorderColor { get; set; } = Color.Gray;

        public ColorView(Context context) : base(context)
        {
            Initialize(null);
        }
        public ColorView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(attrs);
        }
        public ColorView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Initialize(attrs);
        }
        public ColorView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Initialize(attrs);
        }

        private void Initialize(IAttributeSet attrs)
        {
            _paint = new Paint();
            // The default border width is the dip_1 dimension in pixels, truncated to an int by
            // the cast.
            BorderWidth = (int)Resources.GetDimension(Resource.Dimension.dip_1);
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);
            // Reset clears the stroke width and color left from the previous draw before the fill.
            _paint.Reset();
            _paint.Color = Color;
            canvas.DrawRect(0, 0, Width, Height, _paint);

            _paint.Color = BorderColor;
            _paint.StrokeWidth = BorderWidth;
            // Each line is centered on the view's edge, so about half its stroke falls outside the
            // view and is clipped.
            canvas.DrawLine(0, 0, Width, 0, _paint);
            canvas.DrawLine(Width, 0, Width, Height, _paint);
            canvas.DrawLine(Width, Height, 0, Height, _paint);
            canvas.DrawLine(0, Height, 0, 0, _paint);
        }
    }
}
