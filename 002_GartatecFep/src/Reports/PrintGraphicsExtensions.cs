using System;
using Android.Graphics;
using Gartatec.GeometryLib;
using Gartatec.Print;

namespace Gartatec.Fep.Reports
{
    /// <summary>
    /// The print model's rectangles and fonts in the Android canvas's terms, for PrintViewDroid.
    /// </summary>
    public static class PrintGraphicsExtensions
    {
        public static Rect ToRect(this RectPrt rect)
        {
            return new Rect((int)Math.Round(rect.Left), (int)Math.Round(rect.Top), (int)Math.Round(rect.Right), (int)Math.Round(rect.Bottom));
        }

        public static Rect2d ToRect2d(this RectPrt rect)
        {
            return new Rect2d(rect.Left, rect.Top, rect.Right, rect.Bottom);
        }

        /// <summary>
        /// The font's family with its style and weight: "Italic" or "Oblique" style, and a weight
        /// from SemiBold up, as the template names them.
        /// </summary>
        public static Typeface GetTypeFace(this PrintFont font)
        {
            bool italic = font.Style == "Italic" || font.Style == "Oblique";
            bool bold = !string.IsNullOrEmpty(font.Weight) && (font.Weight.Contains("Bold") || font.Weight == "Black" || font.Weight == "Heavy");
            var style = bold ? (italic ? TypefaceStyle.BoldItalic : TypefaceStyle.Bold) : (italic ? TypefaceStyle.Italic : TypefaceStyle.Normal);
            return Typeface.Create(font.Name, style);
        }
    }
}
