/*
 * Holds the current drawing color and ShapeSize and applies them to newly created shapes, turning
 * the size into a stroke width. GetStrokeWidth and GetShapeSize map between sizes and the widths
 * 2, 4, 6, 8 and 10. Unknown input on either side falls back to Small or 4.
 */
using System.Numerics;

namespace Gartatec.Sketchs
{
    public class SketchEnviroments
    {
        public uint Color { get; set; }
        public uint SelectionStrokeColor { get; set; }
        public void Apply(IShape shape)
        {
            switch (shape)
            {
                // Keep Highlighter before the IStroke case, because a switch takes the first
                // matching case. Here the color is ANDed with Highlighter.UintAlpha and the width
                // is scaled by Highlighter.LineWidthFactor.
                case Highlighter highlighter:
                    highlighter.StrokeColor = Color & Highlighter.UintAlpha;
                    highlighter.StrokeWidth = GetStrokeWidth(ShapeSize) * Highlighter.LineWidthFactor;
                    break;
                case IStroke line:
                    line.StrokeColor = Color;
                    line.StrokeWidth = GetStrokeWidth(ShapeSize);
                    break;
                case Text text:
                    text.ForegroundColor = Color;
                    break;
                default:
                    break;

            }
        }

        public float GetStrokeWidth()
        {
            return GetStrokeWidth(this.ShapeSize);
        }

        public ShapeSize ShapeSize { get; set; } = ShapeSize.Small;

        public static float GetStrokeWidth(ShapeSize size)
        {
            switch (size)
            {
                case ShapeSize.VerySmall:
                    return 2;
                case ShapeSize.Small:
                    return 4;
                case ShapeSize.Medium:
                    return 6;
                case ShapeSize.Large:
                    return 8;
                case ShapeSize.VeryLarge:
                    return 10;
                default:
                    return 4;
            }
        }
        public static ShapeSize GetShapeSize(float strokeWidth)
        {
            // Only these exact float values match, so a width such as 5 or 4.5 maps to Small.
            switch (strokeWidth)
            {
                case 2:
                    return ShapeSize.VerySmall;
                case 4:
                    return ShapeSize.Small;
                case 6:
                    return ShapeSize.Medium;
                case 8:
                    return ShapeSize.Large;
                case 10:
                    return ShapeSize.VeryLarge;
                default:
                    return ShapeSize.Small;
            }
        }
    }
}
