// Stand-in for the Android host: Android.Graphics.Color, an ARGB colour value (named colours as .NET names them).
using SkiaSharp;

namespace Android.Graphics
{
    public struct Color
    {
        private readonly uint argb;

        public Color(int argb) { this.argb = (uint)argb; }

        public Color(int r, int g, int b) : this(r, g, b, 255) { }

        public Color(int r, int g, int b, int a)
        {
            argb = ((uint)(a & 0xff) << 24) | ((uint)(r & 0xff) << 16) | ((uint)(g & 0xff) << 8) | (uint)(b & 0xff);
        }

        public byte A => (byte)(argb >> 24);
        public byte R => (byte)(argb >> 16);
        public byte G => (byte)(argb >> 8);
        public byte B => (byte)argb;

        public int ToArgb() => (int)argb;

        public static Color Argb(int alpha, int red, int green, int blue) => new Color(red, green, blue, alpha);

        public static Color Rgb(int red, int green, int blue) => new Color(red, green, blue);

        public static implicit operator int(Color c) => c.ToArgb();

        public static bool operator ==(Color a, Color b) => a.argb == b.argb;
        public static bool operator !=(Color a, Color b) => a.argb != b.argb;

        public override bool Equals(object obj) => obj is Color other && other.argb == argb;
        public override int GetHashCode() => (int)argb;
        public override string ToString() => "Color [A=" + A + ", R=" + R + ", G=" + G + ", B=" + B + "]";

        internal SKColor ToSK() => new SKColor(argb);

        private static Color Named(uint argb) => new Color((int)argb);

        public static Color Transparent => Named(0x00ffffff);
        public static Color Black => Named(0xff000000);
        public static Color White => Named(0xffffffff);
        public static Color Red => Named(0xffff0000);
        public static Color Green => Named(0xff008000);
        public static Color Blue => Named(0xff0000ff);
        public static Color Gray => Named(0xff808080);
        public static Color DarkGray => Named(0xffa9a9a9);
        public static Color LightGray => Named(0xffd3d3d3);
        public static Color Orange => Named(0xffffa500);
        public static Color DarkOrange => Named(0xffff8c00);
        public static Color Purple => Named(0xff800080);
        public static Color Cyan => Named(0xff00ffff);
        public static Color Brown => Named(0xffa52a2a);
        public static Color GhostWhite => Named(0xfff8f8ff);
        public static Color DeepSkyBlue => Named(0xff00bfff);
    }
}
