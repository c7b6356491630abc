/*
 * Returns a RectF's smaller and larger x and y edges whatever its orientation, so a rectangle with
 * Left greater than Right, or Top greater than Bottom, still gives ordered bounds.
 */
using Android.Graphics;

namespace Gartatec.Sketchs
{
    public static class RectFExtension
    {
        public static float GetMinX(this RectF rect)
        {
            return rect.Left < rect.Right ? rect.Left : rect.Right;
        }

        public static float GetMaxX(this RectF rect)
        {
            return rect.Left > rect.Right ? rect.Left : rect.Right;
        }

        public static float GetMinY(this RectF rect)
        {
            return rect.Top < rect.Bottom ? rect.Top : rect.Bottom;
        }

        public static float GetMaxY(this RectF rect)
        {
            return rect.Top > rect.Bottom ? rect.Top : rect.Bottom;
        }
    }
}
