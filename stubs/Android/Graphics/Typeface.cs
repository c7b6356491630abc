// Stand-in for the Android host: Android.Graphics.Typeface, a font face held as a SkiaSharp SKTypeface.
using SkiaSharp;

namespace Android.Graphics
{
    public enum TypefaceStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldItalic = 3,
    }

    public class Typeface : Java.Lang.Object
    {
        internal readonly SKTypeface SK;

        private Typeface(SKTypeface sk, TypefaceStyle style)
        {
            SK = sk;
            Style = style;
        }

        public TypefaceStyle Style { get; }

        public static readonly Typeface Default = Create((string)null, TypefaceStyle.Normal);

        public static readonly Typeface DefaultBold = Create((string)null, TypefaceStyle.Bold);

        public static Typeface Create(string familyName, TypefaceStyle style)
        {
            var weight = (style & TypefaceStyle.Bold) != 0 ? SKFontStyleWeight.Bold : SKFontStyleWeight.Normal;
            var slant = (style & TypefaceStyle.Italic) != 0 ? SKFontStyleSlant.Italic : SKFontStyleSlant.Upright;
            return new Typeface(SKTypeface.FromFamilyName(familyName, weight, SKFontStyleWidth.Normal, slant), style);
        }
    }
}
