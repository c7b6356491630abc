using Android.Graphics;

namespace Gartatec.Fep.Custom.View
{
    /// <summary>
    /// One page of a PDF being imported: its thumbnail once loaded, and whether it is picked.
    /// </summary>
    public class PdfImageData
    {
        public Bitmap Bitmap { get; set; }

        public bool IsSelected { get; set; }
    }
}
