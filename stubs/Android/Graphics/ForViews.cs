// Stand-in for the Android host: the few Android.Graphics names the view classes need, minimal until the
// graphics stand-in (its own files in this folder) lands; then this file goes.
namespace Android.Graphics
{
    public struct Color
    {
        private readonly int argb;

        public Color(int argb) { this.argb = argb; }

        public Color(int r, int g, int b, int a = 255) { argb = (a << 24) | (r << 16) | (g << 8) | b; }

        public byte A => (byte)(argb >> 24);
        public byte R => (byte)(argb >> 16);
        public byte G => (byte)(argb >> 8);
        public byte B => (byte)argb;

        public int ToArgb() => argb;

        public static Color Transparent => new Color(0);
        public static Color Black => new Color(unchecked((int)0xFF000000));
        public static Color White => new Color(unchecked((int)0xFFFFFFFF));

        public static Color ParseColor(string text)
        {
            string hex = text.TrimStart('#');
            uint v = System.Convert.ToUInt32(hex, 16);
            if (hex.Length == 6) v |= 0xFF000000;
            return new Color(unchecked((int)v));
        }

        public static implicit operator int(Color c) => c.argb;
    }

    public class Canvas : Java.Lang.Object
    {
        public int Width { get; protected set; }
        public int Height { get; protected set; }
        public virtual int Save() => 0;
        public virtual void Restore() { }
        public virtual void RestoreToCount(int saveCount) { }
        public virtual void Translate(float dx, float dy) { }
        public virtual void DrawText(string text, float x, float y, Paint paint) { }
    }

    public class Paint : Java.Lang.Object
    {
        public Paint() { }
        public Paint(Paint other) { }
        public Paint(PaintFlags flags) { }
        public virtual float TextSize { get; set; } = 12f;
        public virtual Color Color { get; set; }
        public virtual float MeasureText(string text) => text == null ? 0 : text.Length * TextSize * 0.5f;
        public virtual Typeface Typeface { get; set; }
        public virtual Typeface SetTypeface(Typeface typeface) { Typeface = typeface; return typeface; }
    }

    public class Typeface : Java.Lang.Object
    {
        public static Typeface Default { get; } = new Typeface();
        public static Typeface Create(Typeface family, TypefaceStyle style) => new Typeface { Style = style };
        public TypefaceStyle Style { get; protected set; }
    }

    [System.Flags]
    public enum PaintFlags { AntiAlias = 1, FilterBitmap = 2, Dither = 4 }

    public enum TypefaceStyle { Normal = 0, Bold = 1, Italic = 2, BoldItalic = 3 }

    public class Bitmap : Java.Lang.Object
    {
        public int Width { get; protected set; }
        public int Height { get; protected set; }
    }

    public class Rect : Java.Lang.Object
    {
        public Rect() { }
        public Rect(int left, int top, int right, int bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
        public void Set(int left, int top, int right, int bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
    }
}

namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
        public virtual int IntrinsicWidth => -1;
        public virtual int IntrinsicHeight => -1;
        public Rect Bounds { get; set; } = new Rect();
        public void SetBounds(int left, int top, int right, int bottom) => Bounds = new Rect(left, top, right, bottom);
        public abstract void Draw(Canvas canvas);
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable() { }
        public ColorDrawable(Color color) { Color = color; }
        public Color Color { get; set; }
        public override void Draw(Canvas canvas) { }
    }
}

namespace Android.Graphics
{
    public class Point : Java.Lang.Object
    {
        public Point() { }
        public Point(int x, int y) { X = x; Y = y; }
        public int X;
        public int Y;
    }
}
