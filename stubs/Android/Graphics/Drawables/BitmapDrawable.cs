// Stand-in for the Android host: Android.Graphics.Drawables.BitmapDrawable, a bitmap drawn into the bounds (or tiled).
namespace Android.Graphics.Drawables
{
    public class BitmapDrawable : Drawable
    {
        private Shader.TileMode tileX;
        private Shader.TileMode tileY;

        public BitmapDrawable(Bitmap bitmap) { Bitmap = bitmap; }

        public Bitmap Bitmap { get; }

        public override int IntrinsicWidth => Bitmap?.Width ?? -1;

        public override int IntrinsicHeight => Bitmap?.Height ?? -1;

        public void SetTileModeXY(Shader.TileMode xmode, Shader.TileMode ymode)
        {
            tileX = xmode;
            tileY = ymode;
        }

        public override void Draw(Canvas canvas)
        {
            // A recycled bitmap draws nothing here, where Android's Canvas throws on drawing a
            // recycled bitmap.
            if (Bitmap == null || Bitmap.IsRecycled) return;
            var paint = NewPaint();
            if (tileX == null && tileY == null)
            {
                canvas.DrawBitmap(Bitmap, null, Bounds, paint);
                return;
            }
            paint.SetShader(new BitmapShader(Bitmap, tileX ?? Shader.TileMode.Clamp, tileY ?? Shader.TileMode.Clamp));
            canvas.DrawRect(Bounds, paint);
        }
    }
}
