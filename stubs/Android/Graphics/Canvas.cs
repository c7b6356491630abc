// Stand-in for the Android host: Android.Graphics.Canvas, drawing handed on to a SkiaSharp SKCanvas.
using SkiaSharp;

namespace Android.Graphics
{
    public class Canvas : Java.Lang.Object
    {
        internal SKCanvas SK { get; }

        private readonly int width;
        private readonly int height;

        public Canvas(Bitmap bitmap) : this(new SKCanvas(bitmap.SK), bitmap.Width, bitmap.Height) { }

        internal Canvas(SKCanvas canvas, int width, int height)
        {
            SK = canvas;
            this.width = width;
            this.height = height;
        }

        public int Width => width;

        public int Height => height;

        public int Save() => SK.Save();

        public void Restore() => SK.Restore();

        public void Translate(float dx, float dy) => SK.Translate(dx, dy);

        public void Scale(float sx, float sy) => SK.Scale(sx, sy);

        public void Rotate(float degrees) => SK.RotateDegrees(degrees);

        public void Rotate(float degrees, float px, float py) => SK.RotateDegrees(degrees, px, py);

        public void Concat(Matrix matrix)
        {
            if (matrix != null) SK.Concat(ref matrix.M);
        }

        public bool ClipPath(Path path)
        {
            SK.ClipPath(path.SK, SKClipOperation.Intersect, true);
            return !SK.DeviceClipBounds.IsEmpty;
        }

        public bool ClipRect(float left, float top, float right, float bottom)
        {
            SK.ClipRect(new SKRect(left, top, right, bottom));
            return !SK.DeviceClipBounds.IsEmpty;
        }

        public bool ClipRect(Rect rect)
        {
            SK.ClipRect(rect.ToSK());
            return !SK.DeviceClipBounds.IsEmpty;
        }

        public bool GetClipBounds(Rect bounds)
        {
            var device = SK.DeviceClipBounds;
            var local = SK.TotalMatrix.TryInvert(out var inverse) ? inverse.MapRect(device) : SKRect.Empty;
            bounds?.Set((int)System.Math.Floor(local.Left), (int)System.Math.Floor(local.Top), (int)System.Math.Ceiling(local.Right), (int)System.Math.Ceiling(local.Bottom));
            return !device.IsEmpty;
        }

        public void DrawColor(Color color) => SK.DrawColor(color.ToSK(), SKBlendMode.SrcOver);

        public void DrawLine(float startX, float startY, float stopX, float stopY, Paint paint) => SK.DrawLine(startX, startY, stopX, stopY, paint.SK);

        // Every four values are one line: x0, y0, x1, y1.
        public void DrawLines(float[] pts, Paint paint)
        {
            for (int i = 0; i + 3 < pts.Length; i += 4)
                SK.DrawLine(pts[i], pts[i + 1], pts[i + 2], pts[i + 3], paint.SK);
        }

        public void DrawRect(float left, float top, float right, float bottom, Paint paint) => SK.DrawRect(new SKRect(left, top, right, bottom), paint.SK);

        public void DrawRect(Rect r, Paint paint) => SK.DrawRect(r.ToSK(), paint.SK);

        public void DrawRect(RectF r, Paint paint) => SK.DrawRect(r.ToSK(), paint.SK);

        public void DrawOval(RectF oval, Paint paint) => SK.DrawOval(oval.ToSK(), paint.SK);

        public void DrawOval(float left, float top, float right, float bottom, Paint paint) => SK.DrawOval(new SKRect(left, top, right, bottom), paint.SK);

        public void DrawCircle(float cx, float cy, float radius, Paint paint) => SK.DrawCircle(cx, cy, radius, paint.SK);

        public void DrawArc(float left, float top, float right, float bottom, float startAngle, float sweepAngle, bool useCenter, Paint paint) =>
            SK.DrawArc(new SKRect(left, top, right, bottom), startAngle, sweepAngle, useCenter, paint.SK);

        public void DrawPath(Path path, Paint paint) => SK.DrawPath(path.SK, paint.SK);

        public void DrawText(string text, float x, float y, Paint paint)
        {
            // Null text draws nothing here, where Android throws.
            if (!string.IsNullOrEmpty(text)) SK.DrawText(text, x, y, paint.SK);
        }

        public void DrawBitmap(Bitmap bitmap, float left, float top, Paint paint) => SK.DrawBitmap(bitmap.SK, left, top, paint?.SK);

        public void DrawBitmap(Bitmap bitmap, Matrix matrix, Paint paint)
        {
            SK.Save();
            Concat(matrix);
            SK.DrawBitmap(bitmap.SK, 0, 0, paint?.SK);
            SK.Restore();
        }

        public void DrawBitmap(Bitmap bitmap, Rect src, Rect dst, Paint paint) => DrawBitmap(bitmap, src, dst.ToSK(), paint);

        public void DrawBitmap(Bitmap bitmap, Rect src, RectF dst, Paint paint) => DrawBitmap(bitmap, src, dst.ToSK(), paint);

        private void DrawBitmap(Bitmap bitmap, Rect src, SKRect dst, Paint paint) =>
            SK.DrawBitmap(bitmap.SK, src?.ToSK() ?? new SKRect(0, 0, bitmap.Width, bitmap.Height), dst, paint?.SK);
    }
}
