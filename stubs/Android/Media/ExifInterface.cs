// Stand-in for the Android host: Android.Media.ExifInterface, reading an image's EXIF orientation with SkiaSharp.
using SkiaSharp;

namespace Android.Media
{
    public enum Orientation
    {
        Rotate180 = 3,
        Rotate90 = 6,
        Rotate270 = 8,
    }

    public class ExifInterface : Java.Lang.Object
    {
        public const string TagOrientation = "Orientation";

        public const int OrientationUndefined = 0;

        private readonly int orientation;

        public ExifInterface(string filename)
        {
            using var codec = SKCodec.Create(filename);
            if (codec == null) throw new System.IO.IOException("cannot read " + filename);
            // SkiaSharp's origin values are the EXIF orientation values.
            orientation = (int)codec.EncodedOrigin;
        }

        public int GetAttributeInt(string tag, int defaultValue) => tag == TagOrientation && orientation != 0 ? orientation : defaultValue;
    }
}
