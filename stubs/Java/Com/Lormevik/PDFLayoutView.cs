// Stand-in for the PDF viewer library's com.lormevik.view.PDFLayoutView, reached through the 001 binding: shows the
// open document's pages one under the other at the view's width, and tells its listener of the page shown.
using System;
using Java.Interop;

namespace JavaSide.Lormevik
{
    /// <summary>com.lormevik.view.ILayoutView.PDFLayoutListener, as the app implements it.</summary>
    public interface IPDFLayoutListener
    {
        void OnPDFPageChanged(int pageno);
    }

    [JniTypeSignature("com/lormevik/view/PDFLayoutView")]
    public class PDFLayoutView
    {
        Document document;
        IPDFLayoutListener listener;

        public PDFLayoutView(Android.Content.Context context) { }

        public PDFLayoutView(Android.Content.Context context, object attrs) { }

        public void PDFOpen(Document doc, IPDFLayoutListener layoutListener)
        {
            document = doc;
            listener = layoutListener;
            if (document != null && document.PageCount > 0)
                listener?.OnPDFPageChanged(0);
        }

        public void PDFClose()
        {
            document = null;
            listener = null;
        }

        public void OnDraw(Android.Graphics.Canvas canvas)
        {
            if (document == null || canvas == null)
                return;
            int width = canvas.Width;
            float top = 0;
            for (int i = 0; i < document.PageCount && top < canvas.Height; i++)
            {
                using var page = document.Render(i, width);
                if (page == null)
                    break;
                canvas.SK.DrawBitmap(page, 0, top);
                top += page.Height;
            }
        }
    }
}
