/*
 * Extension methods that turn a MotionEvent's pointer position into a Point2d, either for a chosen
 * pointer index or for the first pointer shifted by a delta.
 */
using Android.Views;
using Gartatec.GeometryLib;

namespace Gartatec.Fep
{
    public static class M2MotionExtensions
    {
        public static Point2d GetLocation(this MotionEvent e, int index = 0)
        {
            var x = e.GetX(index);
            var y = e.GetY(index);
            return new Point2d(x, y);
        }
        /// <summary>
        /// Always reads pointer 0, and the deltas are added in the event's own coordinates, e.g.
        /// (10,20) with deltas (5,-5) gives (15,15).
        /// </summary>
        public static Point2d GetOffsetLocation(this MotionEvent e, float deltaX, float deltaY)
        {
            var x = e.GetX(0);
            var y = e.GetY(0);
            return new Point2d(x + deltaX, y + deltaY);
        }
    }

}
