using System;
using Android.Graphics;
using Gartatec.GeometryLib;
using Gartatec.Print;

namespace Gartatec.Fep.Reports {
    /// <summary>
    /// Converts the print layout's rectangles and fonts to the Android drawing types. Page
    /// rectangles have y pointing down, as Android's do, so edges are copied straight across;
    /// integer conversion truncates toward zero.
    /// </summary>
    public static class PrintElementExtensions {
        public static Rect ToRect(this RectPrt rect) {
            return new Rect((int)rect.Left, (int)rect.Top, (int)rect.Right, (int)rect.Bottom);
        }

        public static Rect2d ToRect2d(this RectPrt rect) {
            return new Rect2d(rect.Left, rect.Top, rect.Right, rect.Bottom);
        }

        /// <summary>
        /// The font's family name with its weight and style: any weight from SemiBold up counts as
        /// bold, Italic and Oblique as italic.
        /// </summary>
        public static Typeface GetTypeFace(this PrintFont font) {
            var weight = font.Weight ?? string.Empty;
            bool bold = weight.IndexOf("Bold", StringComparison.OrdinalIgnoreCase) >= 0
                || weight.Equals("Black", StringComparison.OrdinalIgnoreCase)
                || weight.Equals("Heavy", StringComparison.OrdinalIgnoreCase)
                || weight.Equals("ExtraBlack", StringComparison.OrdinalIgnoreCase)
                || weight.Equals("UltraBlack", StringComparison.OrdinalIgnoreCase);
            var style = font.Style ?? string.Empty;
            bool italic = style.Equals("Italic", StringComparison.OrdinalIgnoreCase)
                || style.Equals("Oblique", StringComparison.OrdinalIgnoreCase);
            var typefaceStyle = bold ? (italic ? TypefaceStyle.BoldItalic : TypefaceStyle.Bold)
                : (italic ? TypefaceStyle.Italic : TypefaceStyle.Normal);
            return Typeface.Create(font.Name, typefaceStyle);
        }
    }
}
