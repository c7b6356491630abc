/*
 * Extension conversions between Android colors, packed unsigned ARGB integers and rectangles; the
 * unchecked casts keep all 32 bits, so alpha survives a round trip.
 */
using System;
using Android.Graphics;

namespace Gartatec.Sketchs
{
    public static class Convert
    {
        public static uint ToUInt(this Color color)
        {
            return (uint)color.ToArgb();
        }
        
        public static Color ToColor(this uint color)
        {
            return new Color((int)color);
        }

        public static Rect ToRect(this RectF rect)
        {
            return new Rect(rect.Left,rect.Top,rect.Width(),rect.Height());
        }
    }
}
