/*
 * Turns a Coordinate into the Android Matrix used to draw in it.
 */
#nullable enable

using Android.Graphics;
using Gartatec.Droid.Utils;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Preferences
{
    public static class CoordinateExtensions
    {
        public static Matrix GetTransform(this Coordinate coordinate)
        {
            var matrix = new Matrix();
            matrix.SetTranslate((float)coordinate.Offset.X, (float)coordinate.Offset.Y);
            // PreScale applies the scale before the translation and negates Y, so logical Y grows
            // upward on screen: with a scale ratio of 2 and offset (100, 50), logical (1, 1) maps
            // to pixel (102, 48).
            matrix.PreScale(coordinate.Scale / Coordinate.LogicalUnitPerPixel, - coordinate.Scale / Coordinate.LogicalUnitPerPixel);
            return matrix;
        }
    }
}
