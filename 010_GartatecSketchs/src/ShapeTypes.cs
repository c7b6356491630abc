/*
 * String names for the kinds of shape, for use as ShapeType values; each constant's text equals
 * its field name, so matching against them is a plain ordinal string comparison.
 */
using Gartatec.Sketchs.Tools;

namespace Gartatec.Sketchs
{
    public static class ShapeTypes
    {
        public const string Arrow = "Arrow";
        public const string Arrowhead = "Arrowhead";
        public const string Dimension = "Dimension";
        public const string Highlighter = "Highlighter";
        public const string Image = "Image";
        public const string Rectangle = "Rectangle";
        public const string Scribble = "Scribble";
        public const string Sketch = "Sketch";
        public const string Text = "Text";
    }
}
