/*
 * Conversion helpers between the geometry library's Rect2d, Size2d and Point2d types and the
 * Android and System.Drawing point, rect and size types, plus Path and Canvas overloads that take
 * doubles and narrow them to float.
 */
using System.Drawing;
using Android.Graphics;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Drawing
{
    public static class GraphicsExtensions
    {
        /// <summary>
        /// Reads the point's X and Y as a width and a height.
        /// </summary>
        public static Size2d ToSize2d(this Android.Graphics.Point point)
        {
            return new Size2d(point.X, point.Y);
        }

        /// <summary>
        /// Rect2d.Bottom is passed as the RectF top and Rect2d.Top as its bottom, so a Rect2d with
        /// Bottom below Top yields a RectF with top not greater than bottom. The ToRect2d
        /// conversions copy Top to Top without swapping.
        /// </summary>
        public static RectF ToRectF(this Rect2d rect)
        {
            return new RectF((float) rect.Left, (float) rect.Bottom, (float) rect.Right, (float) rect.Top);
        }

        /// <summary>
        /// Same Bottom/Top swap as ToRectF. The int casts truncate toward zero, so 2.9 becomes 2
        /// and -2.9 becomes -2.
        /// </summary>
        public static Rect ToRect(this Rect2d rect)
        {
            return new Rect((int)rect.Left, (int)rect.Bottom, (int)rect.Right, (int)rect.Top);
        }

        public static Rect2d ToRect2d(this RectF rect)
        {
            return new Rect2d(rect.Left, rect.Top, rect.Right, rect.Bottom);
        }

        public static Rect2d ToRect2d(this Rect rect)
        {
            return new Rect2d(rect.Left, rect.Top, rect.Right, rect.Bottom);
        }


        public static Size2d ToSize2d(this Size size)
        {
            return new Size2d(size.Width, size.Height);
        }

        public static Size2d ToSize2d(this SizeF size)
        {
            return new Size2d(size.Width, size.Height);
        }

        public static Size2d ToSize2d(this RectF rect)
        {
            return new Size2d(rect.Width(), rect.Height());
        }

        public static Size2d ToSize2d(this Rect rect)
        {
            return new Size2d(rect.Width(), rect.Height());
        }

        #region Path

        public static void MoveTo(this Path path, double x, double y)
        {
            path.MoveTo((float)x, (float)y);
        }

        public static void MoveTo(this Path path, Point2d point)
        {
            path.MoveTo((float)point.X, (float)point.Y);
        }

        public static void LineTo(this Path path, double x, double y)
        {
            path.LineTo((float)x, (float)y);
        }

        public static void LineTo(this Path path, Point2d point)
        {
            path.LineTo((float)point.X, (float)point.Y);
        }


        #endregion

        #region Canvas
        public static void Rotate(this Canvas canvas, double degrees, double px, double py)
        {
            canvas.Rotate((float)degrees, (float)px, (float)py);
        }
        #endregion
    }
}
