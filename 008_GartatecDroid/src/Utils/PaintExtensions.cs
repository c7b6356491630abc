/*
 * Measures text for canvas drawing: height from font metrics, width, ink bounds, and wrapped line
 * count and size through StaticLayout. FormatText rewrites tabs first in most measurements, so
 * tabs get a definite width.
 */
using Android.Graphics;
using Android.Text;
using System;

namespace Gartatec.Droid.Utils
{
    public static class PaintExtensions
    {
        /// <summary>
        /// Bottom minus Top covers the font's maximum extents, not just this text, rounded up to a
        /// whole pixel.
        /// </summary>
        public static double GetTextHeight(this Paint paint)
        {
            var fontMetrics = paint.GetFontMetrics();
            return Math.Ceiling(fontMetrics.Bottom - fontMetrics.Top);
        }

        public static float GetTextWidth(this Paint paint, string text)
        {
            text = FormatText(text);

            return paint.MeasureText(text);
        }

        /// <summary>
        /// The bounds are relative to the baseline, so Top is usually negative. Tabs are not
        /// rewritten here.
        /// </summary>
        public static Rect GetTextBounds(this Paint paint, string text)
        {
            var bound = new Rect();
            paint.GetTextBounds(text, 0, text.Length, bound);
            return bound;
        }

        /// <summary>
        /// Counts lines after wrapping at width plus explicit newlines.
        /// </summary>
        public static int GetTextLine(this Paint paint, string text, int width)
        {
            text = FormatText(text);
            var layout = StaticLayout
                .Builder.Obtain(text, 0, text.Length, new TextPaint(paint), width)
                .Build();
            return layout.LineCount;
        }

        /// <summary>
        /// The width is the smaller of the wrap width and the widest newline-separated line. For
        /// example, with a width of 200 and lines measuring 120 and 80, the width is 120. The
        /// height comes from the layout and includes wrapped lines.
        /// </summary>
        public static Rect GetTextRect(this Paint paint, string text, int width)
        {
            text = FormatText(text);
            var layout = StaticLayout
                .Builder.Obtain(text, 0, text.Length, new TextPaint(paint), width)
                .Build();

            var maxWidth = 0;

            var lines = text.Split('\n');
            if (lines != null || lines.Length != 0)
            {
                foreach (var item in lines)
                {
                    int currWidth = (int)Math.Ceiling(paint.GetTextWidth(item));
                    if (currWidth > maxWidth)
                    {
                        maxWidth = currWidth;
                    }
                }
            }
            else
            {
                maxWidth = layout.Width;
            }

            return new Rect(0, 0,
                Math.Min(layout.Width, maxWidth),
                layout.Height);
        }

        /// <summary>
        /// Each tab becomes eight '#' characters; null and empty strings are returned unchanged.
        /// </summary>
        public static string FormatText(string text)
        {
            if(string.IsNullOrEmpty(text))
            {
                return text;
            }

            return text.Replace("\t", "########");
        }
    }
}
