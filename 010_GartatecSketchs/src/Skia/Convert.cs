/*
 * Converts between SkiaSharp types and the System.Numerics and sketch geometry types used across
 * the drawing code: colour to packed integer, matrix layout, rectangle forms and points.
 */
using System;
using System.Numerics;
using SkiaSharp;
using Newtonsoft.Json.Serialization;

namespace Gartatec.Sketchs.Skia
{
    public static class Convert
    {
        public static uint ToUInt(this SKColor color)
        {
            // Packs the channels as 0xAARRGGBB, so opaque red (alpha 255, red 255, green 0, blue
            // 0) becomes 0xFFFF0000.
            return (uint)color.Alpha << 24 | (uint)color.Red << 16 | (uint)color.Green << 8 | (uint)color.Blue;
        }

        public static SKMatrix ToSKMatrix(this Matrix3x2 matrix)
        {
            // Matrix3x2 keeps its translation in the third row (M31, M32), while SKMatrix keeps it
            // in the third column. The values are therefore transposed into the top two rows, with
            // 0 0 1 as the last row.
            return new SKMatrix(
                matrix.M11, matrix.M21, matrix.M31,
                matrix.M12, matrix.M22, matrix.M32,
                0, 0, 1);
        }

        public static Rect ToRect(this SKRect rect)
        {
            return new Rect(rect.Left, rect.Top, rect.Width, rect.Height);
        }

        public static SKRect ToSKRect(this Rect rect)
        {
            // Rect is built from position and size, while SKRect is built from its four edges, so
            // each direction goes through Left/Top together with Right/Bottom or Width/Height.
            return new SKRect(rect.Left, rect.Top, rect.Right, rect.Bottom);
        }

        public static SKPoint ToSKPoint(this Vector2 vector)
        {
            return new SKPoint(vector.X, vector.Y);
        }
    }
}
