using Android.Graphics;
using Android.Graphics.Pdf;
using Com.Lormevik.Pdf;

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
            // Argb8888 is the bitmap format the PDF renderer accepts.
            var bitmap = Bitmap.CreateBitmap(pageWidth, pageHeight, Bitmap.Config.Argb8888);
            var canvas = new Canvas(bitmap);
            // PDF pages can be transparent, so white is painted first.
            canvas.DrawColor(Color.White);
            page.Render(bitmap, null, null, PdfRenderMode.ForPrint);
            page.Close();
            return bitmap;
        }

        /// <summary>
        /// The open document, or null when the file is missing or the password does not open it.
        /// The caller closes it.
        /// </summary>
        public static Document GetDocument(string path, string password)
        {
            if (string.IsNullOrEmpty(path))
                return null;
            var document = new Document();
            if (document.Open(path, password) == 0)
                return document;
            document.Close();
            return null;
        }

        /// <summary>
        /// The number of pages, 0 when the file can't be opened.
        /// </summary>
        public static int GetPageCount(string path, string password)
        {
            var document = GetDocument(path, password);
            if (document == null)
                return 0;
            var count = document.PageCount;
            document.Close();
            return count;
        }

        public static Bitmap GetThumbnailFromPage(string path, string password, int index, int width)
        {
            var document = GetDocument(path, password);
            if (document == null)
                return null;
            try
            {
                return GetThumbnailFromPage(document, index, width);
            }
            finally
            {
                document.Close();
            }
        }

        /// <summary>
        /// One page at the given width on white, keeping its aspect ratio; null for a page the
        /// document does not have.
        /// </summary>
        public static Bitmap GetThumbnailFromPage(Document document, int index, int width)
        {
            var page = document.RenderPage(index, width);
            if (page == null)
                return null;
            var bitmap = Bitmap.CreateBitmap(page.Width, page.Height, Bitmap.Config.Argb8888);
            var canvas = new Canvas(bitmap);
            canvas.DrawColor(Color.White);
            canvas.DrawBitmap(page, 0, 0, null);
            page.Recycle();
            return bitmap;
        }
    }
}
