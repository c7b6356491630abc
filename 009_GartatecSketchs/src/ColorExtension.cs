/*
 * Builds an opaque Android color from a 0xRRGGBB integer by masking and shifting out each byte, so
 * 0x3976F5 gives 57, 118, 245.
 */
using Android.Graphics;

namespace Gartatec.Sketchs
{
    public static class ColorExtension
    {
        public static Color FromHex(int hex)
        {
            int red = (hex & 0xFF0000) >> 16;
            int green = (hex & 0x00FF00) >> 8;
            int blue = (hex & 0x0000FF);
            Color color = Color.Rgb(red, green, blue);
            return color;
        }
    }
}
