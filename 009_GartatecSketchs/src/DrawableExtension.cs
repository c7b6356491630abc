/*
 * Applies a Porter-Duff tint to a drawable: on Android 10 (API 29) and later it wraps color and
 * mode in a PorterDuffColorFilter, and on earlier releases it uses the older color-and-mode
 * overload.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;

namespace Gartatec.Sketchs
{
    public static class DrawableExtension
    {
        public static void SetBackgroundColorFilter(this Drawable drawable, Color color, PorterDuff.Mode mode)
        {
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Q)
            {
                drawable.SetColorFilter(new PorterDuffColorFilter(color, mode));
            }
            else
            {
                drawable.SetColorFilter(color, mode);
            }
        }
    }
}
