/*
 * Averages the positions of all pointers in a motion event to give the focus point; two fingers at
 * (0,0) and (100,50) give (50,25).
 */
using Android.Views;

namespace Gartatec.Droid.Views
{
    public static class MotionExtensions
    {
        public static void GetFocus(this MotionEvent e, out float x, out float y)
        {
            x = 0;
            y = 0;
            var count = e.PointerCount;
            for (int i = 0; i < count; i++)
            {
                x += e.GetX(i);
                y += e.GetY(i);
            }
            x = x / count;
            y = y / count;
        }
    }
}
