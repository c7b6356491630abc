/*
 * Converts colours to and from packed unsigned ARGB values and picks a readable foreground colour.
 * Perceived brightness decides whether a colour is dark: dark colours get white and light ones get
 * dark gray.
 */
using Android.Graphics;

namespace Gartatec.Droid.Utils
{
    public static class ColorExtensions
    {
        public static uint ToUInt(this Color color)
        {
            // Reinterprets the signed ARGB bits as unsigned, so opaque white becomes 0xFFFFFFFF
            // instead of -1.
            return unchecked((uint)(int)color);
        }

        public static Color ToColor(this uint color)
        {
            return new Color((int)color);
        }

        public static float GetContrast(this Color color)
        {
            float r = color.R;
            float g = color.G;
            float b = color.B;

            // The channel weights are 0.299, 0.587 and 0.114 on 0–255 values. Pure red gives about
            // 76.2 and counts as dark; white gives 255.
            float brightness = (r * 299f + g * 587f + b * 114f) / 1000f;
            return brightness;
        }

        public static bool IsDark(this Color color)
        {
            return color.GetContrast() <= 128;
        }

        public static Color GetContractColor(this Color color)
        {
            return color.IsDark() ? Color.White : Color.DarkGray;
        }
    }
}
