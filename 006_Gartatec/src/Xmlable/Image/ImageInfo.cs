using System.IO;

namespace Gartatec.Xmlable.Image
{
    /// <summary>
    /// Tells an image's type from the first bytes of its file.
    /// </summary>
    public static class ImageInfo
    {
        public static ImageType GetImageType(Stream stream)
        {
            byte[] h = new byte[8];
            int n = stream.Read(h, 0, h.Length);
            if (n >= 3 && h[0] == 0xFF && h[1] == 0xD8 && h[2] == 0xFF) return ImageType.JPG;
            if (n >= 8 && h[0] == 0x89 && h[1] == 'P' && h[2] == 'N' && h[3] == 'G') return ImageType.PNG;
            if (n >= 3 && h[0] == 'G' && h[1] == 'I' && h[2] == 'F') return ImageType.GIF;
            if (n >= 2 && h[0] == 'B' && h[1] == 'M') return ImageType.BMP;
            if (n >= 4 && ((h[0] == 'I' && h[1] == 'I' && h[2] == 42) || (h[0] == 'M' && h[1] == 'M' && h[3] == 42))) return ImageType.TIF;
            if (n >= 4 && h[0] == 'B' && h[1] == 'P' && h[2] == 'G' && h[3] == 0xFB) return ImageType.BPG;
            return ImageType.Unknow;
        }

        /// <summary>
        /// True for formats that are always compressed (JPEG, PNG, GIF, BPG), false for BMP, and
        /// null when the file can't be read or its compression isn't known from the type alone.
        /// The path may be a zip virtual path.
        /// </summary>
        public static bool? IsImageCompressed(string path)
        {
            using (Stream stream = XmlZip.OpenZipPath(path))
            {
                if (stream == null)
                    return null;
                switch (GetImageType(stream))
                {
                    case ImageType.JPG:
                    case ImageType.PNG:
                    case ImageType.GIF:
                    case ImageType.BPG:
                        return true;
                    case ImageType.BMP:
                        return false;
                    default:
                        return null;
                }
            }
        }
    }
}
