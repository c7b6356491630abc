// Stand-in for the Android host: Android.Graphics.Pdf.PdfRenderer, PDF pages rendered by the Docnet.Core package
// (PDFium) and drawn onto the stand-in's bitmaps.
using System;
using System.IO;
using Docnet.Core;
using Docnet.Core.Models;
using SkiaSharp;

namespace Android.Graphics.Pdf
{
    public enum PdfRenderMode
    {
        ForPrint = 2,
    }

    public sealed class PdfRenderer : Java.Lang.Object
    {
        private readonly byte[] document;

        public PdfRenderer(Android.OS.ParcelFileDescriptor input)
        {
            document = File.ReadAllBytes(input.FileDescriptor.FilePath);
            using var reader = DocLib.Instance.GetDocReader(document, new PageDimensions(1.0));
            PageCount = reader.GetPageCount();
        }

        public int PageCount { get; }

        public Page OpenPage(int index)
        {
            if (index < 0 || index >= PageCount) throw new ArgumentException("Invalid page index");
            // Pages may be open at once here, as Page.Close does nothing, where Android throws
            // IllegalStateException while a page is open.
            return new Page(document, index);
        }

        public sealed class Page : Java.Lang.Object
        {
            private readonly byte[] document;
            private readonly int index;

            internal Page(byte[] document, int index)
            {
                this.document = document;
                this.index = index;
                using var reader = DocLib.Instance.GetDocReader(document, new PageDimensions(1.0));
                using var page = reader.GetPageReader(index);
                // At scale 1 a pixel is a point (1/72 inch).
                Width = page.GetPageWidth();
                Height = page.GetPageHeight();
            }

            public int Width { get; }

            public int Height { get; }

            // Without a transform the page fills the destination; with one, it maps page points to bitmap pixels.
            public void Render(Bitmap destination, Rect destClip, Matrix transform, PdfRenderMode renderMode)
            {
                var m = transform?.M ?? SKMatrix.CreateScale((float)destination.Width / Width, (float)destination.Height / Height);
                double scale = Math.Max(Math.Abs(m.ScaleX) + Math.Abs(m.SkewX), Math.Abs(m.ScaleY) + Math.Abs(m.SkewY));
                using var reader = DocLib.Instance.GetDocReader(document, new PageDimensions(scale <= 0 ? 1.0 : scale));
                using var page = reader.GetPageReader(index);
                int w = page.GetPageWidth(), h = page.GetPageHeight();
                var pixels = page.GetImage();
                using var rendered = new SKBitmap(new SKImageInfo(w, h, SKColorType.Bgra8888, SKAlphaType.Unpremul));
                System.Runtime.InteropServices.Marshal.Copy(pixels, 0, rendered.GetPixels(), Math.Min(pixels.Length, rendered.ByteCount));
                using var canvas = new SKCanvas(destination.SK);
                if (destClip != null) canvas.ClipRect(destClip.ToSK());
                canvas.Concat(ref m);
                using var paint = new SKPaint { FilterQuality = SKFilterQuality.Medium };
                canvas.DrawBitmap(rendered, new SKRect(0, 0, Width, Height), paint);
            }

            public void Close() { }
        }
    }
}
