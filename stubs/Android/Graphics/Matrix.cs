// Stand-in for the Android host: Android.Graphics.Matrix, a 3x3 transform held as a SkiaSharp SKMatrix.
using SkiaSharp;

namespace Android.Graphics
{
    public class Matrix : Java.Lang.Object
    {
        public const int MscaleX = 0;

        internal SKMatrix M = SKMatrix.Identity;

        public Matrix() { }

        public Matrix(Matrix src) { if (src != null) M = src.M; }

        internal Matrix(SKMatrix m) { M = m; }

        public bool IsIdentity => M.IsIdentity;

        public void Reset() => M = SKMatrix.Identity;

        public void GetValues(float[] values) => M.Values.CopyTo(values, 0);

        public void SetValues(float[] values) => M = new SKMatrix(values[0], values[1], values[2], values[3], values[4], values[5], values[6], values[7], values[8]);

        public bool Invert(Matrix inverse)
        {
            if (!M.TryInvert(out var inv)) return false;
            if (inverse != null) inverse.M = inv;
            return true;
        }

        public void SetTranslate(float dx, float dy) => M = SKMatrix.CreateTranslation(dx, dy);

        public void SetScale(float sx, float sy) => M = SKMatrix.CreateScale(sx, sy);

        public void SetRotate(float degrees) => M = SKMatrix.CreateRotationDegrees(degrees);

        public void SetRotate(float degrees, float px, float py) => M = SKMatrix.CreateRotationDegrees(degrees, px, py);

        public bool PreScale(float sx, float sy) => Pre(SKMatrix.CreateScale(sx, sy));

        public bool PostTranslate(float dx, float dy) => Post(SKMatrix.CreateTranslation(dx, dy));

        public bool PostScale(float sx, float sy) => Post(SKMatrix.CreateScale(sx, sy));

        public bool PostScale(float sx, float sy, float px, float py) => Post(SKMatrix.CreateScale(sx, sy, px, py));

        public bool PostRotate(float degrees) => Post(SKMatrix.CreateRotationDegrees(degrees));

        public bool PostConcat(Matrix other) => Post(other.M);

        public void MapPoints(float[] pts)
        {
            for (int i = 0; i + 1 < pts.Length; i += 2)
            {
                var p = M.MapPoint(pts[i], pts[i + 1]);
                pts[i] = p.X;
                pts[i + 1] = p.Y;
            }
        }

        public bool MapRect(RectF rect)
        {
            rect.Set(M.MapRect(rect.ToSK()));
            return M.SkewX == 0 && M.SkewY == 0 || M.ScaleX == 0 && M.ScaleY == 0;
        }

        // Pre: this = this * m (m applies first); Post: this = m * this (m applies last).
        private bool Pre(SKMatrix m)
        {
            M = SKMatrix.Concat(M, m);
            return true;
        }

        private bool Post(SKMatrix m)
        {
            M = SKMatrix.Concat(m, M);
            return true;
        }

        /// <summary>
        /// Values print as one flat list here, where Android's Matrix.toString groups them as three
        /// bracketed rows.
        /// </summary>
        public override string ToString() => "Matrix{" + string.Join(", ", M.Values) + "}";
    }
}
