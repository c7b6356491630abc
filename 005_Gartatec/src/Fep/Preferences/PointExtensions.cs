/*
 * Converts between the geometry library's Point2d and Android points; ToPoint truncates toward
 * zero through the int cast, so (2.7, -1.9) becomes (2, -1).
 */
#nullable enable

using Android.Graphics;
using Gartatec.Droid.Utils;
using Android.Util;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Preferences
{
    public static class PointExtensions
    {
        public static Point ToPoint(this Point2d point2d)
        {
            return new Point((int)point2d.X, (int)point2d.Y);
        }

        public static Point2d ToPoint2d(this PointF point)
        {
            return new Point2d(point.X, point.Y);
        }
    }
}
