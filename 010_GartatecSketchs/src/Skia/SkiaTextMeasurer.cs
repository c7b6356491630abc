/*
 * Measures a Text shape's bounds with the same paint used to draw it. Blank text gets a zero-size
 * rect placed where the bounds of the letter A begin. Otherwise, each line split on CR and LF is
 * measured and the sizes are stacked vertically from the first line's position.
 */
using SkiaSharp;
using System;

namespace Gartatec.Sketchs.Skia
{
    public class SkiaTextMeasurer : ITextMeasurer
    {
        public Rect Measure(Text text)
        {
            var lines = text.Value.Lines();
            using (var paint = Canvas_Shape.GetPaint(text))
            {
                // Whitespace-only text, including text made only of line breaks, takes the empty
                // path as well.
                if (string.IsNullOrWhiteSpace(text.Value))
                {
                    return MeasureEmptyText(text);
                }
                else
                {
                    return MeasureLines(lines, paint);
                }
            }
        }

        private static Rect MeasureEmptyText(Text text)
        {
            var rect = SKRect.Empty;
            // A reference glyph gives the top-left offset that a line in this font would have; its
            // width and height are discarded.
            Canvas_Shape.GetPaint(text).MeasureText("A", ref rect);
            return new Rect(rect.Left, rect.Top, 0, 0);
        }

        public Rect MeasureLines(string[] lines, SKPaint paint)
        {
            var aggregate = SKRect.Empty;
            var bounds = SKRect.Empty;

            for (int i = 0; i < lines.Length; i++)
            {
                var line = lines[i];
                paint.MeasureText(line, ref bounds);

                // The first line sets the position and size. Each later line keeps that position,
                // takes the wider width and adds its own height, so lines measuring 50x12 and then
                // 80x10 give 80x22. An empty array returns an empty rect.
                if (i == 0)
                {
                    aggregate = bounds;
                }
                else
                {
                    var width = Math.Max(aggregate.Width, bounds.Width);
                    var height = aggregate.Height + bounds.Height;
                    // Setting Size on an SKRect keeps Left and Top and moves Right and Bottom.
                    aggregate.Size = new SKSize(width, height);
                }
            }

            return aggregate.ToRect();
        }
    }
}
