using Android.Graphics;
using Android.Graphics.Pdf;

namespace Gartatec.Droid.Utils
{
    public static class PdfHelper
    {
        /// <summary>
        /// Renders one page at no more than the given width, keeping its aspect ratio, e.g. a
        /// 600x800 page at width 300 becomes 300x400.
        /// </summary>
        public static Bitmap RendererPageBitmap(this PdfRenderer pdfRenderer, int position, int width)
        {
            var page = pdfRenderer.OpenPage(position);
            var pageWidth = width >= page.Width ? page.Width : width;
            var pageHeight = pageWidth * page.Height / page.Width;
            // Argb4444 takes half the memory of Argb8888 at the cost of colour depth.
            var bitmap = Bitmap.CreateBitmap(pageWidth, pageHeight, Bitmap.Config.Argb4444);
            var canvas = new Canvas(bitmap);
            // PDF pages can be transparent, so white is painted first.
            canvas.DrawColor(Color.White);
            page.Render(bitmap, null, null, PdfRenderMode.ForPrint);
            page.Close();
            return bitmap;
        }
    }
}
