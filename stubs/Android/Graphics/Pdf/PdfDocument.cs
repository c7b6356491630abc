// Stand-in for the Android host: Android.Graphics.Pdf.PdfDocument, pages drawn through the stand-in's Canvas into a
// SkiaSharp PDF document, so what the app draws becomes a real PDF file.
using System;
using System.IO;
using SkiaSharp;

namespace Android.Graphics.Pdf
{
    public class PdfDocument : Java.Lang.Object
    {
        private readonly MemoryStream buffer = new MemoryStream();
        private readonly SKDocument document;
        private Page currentPage;
        private bool closed;

        public PdfDocument()
        {
            document = SKDocument.CreatePdf(buffer);
        }

        public Page StartPage(PageInfo pageInfo)
        {
            if (currentPage != null) throw new Java.Lang.IllegalStateException("Previous page not finished!");
            // No check that the document is open or that pageInfo is set, where Android throws for
            // both.
            var canvas = document.BeginPage(pageInfo.PageWidth, pageInfo.PageHeight);
            currentPage = new Page(new Canvas(canvas, pageInfo.PageWidth, pageInfo.PageHeight), pageInfo);
            return currentPage;
        }

        public void FinishPage(Page page)
        {
            // A null page while none is open passes here and ends a page never begun, where
            // Android throws IllegalArgumentException.
            if (page != currentPage) throw new Java.Lang.IllegalStateException("invalid page");
            document.EndPage();
            currentPage = null;
        }

        /// <summary>
        /// Ends the document on the first call; the bytes are kept, so it can be written again.
        /// </summary>
        public void WriteTo(Stream output)
        {
            // Android throws IllegalStateException on a closed document or an unfinished page;
            // this writes what is buffered.
            if (!closed)
            {
                document.Close();
                closed = true;
            }
            output.Write(buffer.ToArray(), 0, (int)buffer.Length);
        }

        public void Close()
        {
            if (!closed)
            {
                document.Close();
                closed = true;
            }
        }

        public sealed class Page : Java.Lang.Object
        {
            internal Page(Canvas canvas, PageInfo info)
            {
                Canvas = canvas;
                Info = info;
            }

            public Canvas Canvas { get; }

            public PageInfo Info { get; }
        }

        public sealed class PageInfo : Java.Lang.Object
        {
            private PageInfo(int width, int height, int number)
            {
                PageWidth = width;
                PageHeight = height;
                PageNumber = number;
            }

            public int PageWidth { get; }

            public int PageHeight { get; }

            public int PageNumber { get; }

            public sealed class Builder : Java.Lang.Object
            {
                private readonly int width;
                private readonly int height;
                private readonly int number;

                public Builder(int pageWidth, int pageHeight, int pageNumber)
                {
                    // No range check, where Android's Builder throws IllegalArgumentException for
                    // a width or height below 1 or a negative number.
                    width = pageWidth;
                    height = pageHeight;
                    number = pageNumber;
                }

                public PageInfo Create() => new PageInfo(width, height, number);
            }
        }
    }
}
