// Stand-in for the PDF viewer library's com.lormevik.pdf.Document and its streams (com.lormevik.util.PDFAssetStream,
// PDFHttpStream), reached through the 001 binding: a PDF read and its pages rendered by the Docnet.Core package.
using System;
using System.IO;
using System.Net.Http;
using Docnet.Core;
using Docnet.Core.Exceptions;
using Docnet.Core.Models;
using Java.Interop;
using SkiaSharp;

namespace JavaSide.Lormevik
{
    /// <summary>com.lormevik.pdf.Document.PDFStream: the bytes of a PDF from somewhere other than a file.</summary>
    [JniTypeSignature("com/lormevik/pdf/Document$PDFStream")]
    public interface IPDFStream
    {
        byte[] Bytes { get; }
    }

    [JniTypeSignature("com/lormevik/pdf/Document")]
    public class Document
    {
        public const int ErrorOpen = -1;
        public const int ErrorFormat = -2;

        byte[] bytes;
        string password;

        public int PageCount { get; private set; }

        public int Open(string path, string password)
        {
            try
            {
                return Load(File.ReadAllBytes(path), password);
            }
            catch (IOException)
            {
                return ErrorOpen;
            }
            catch (UnauthorizedAccessException)
            {
                return ErrorOpen;
            }
        }

        public int OpenStream(object stream, string password) => stream is IPDFStream s && s.Bytes != null ? Load(s.Bytes, password) : ErrorOpen;

        int Load(byte[] pdf, string pwd)
        {
            try
            {
                using var reader = Reader(pdf, pwd, 1.0);
                PageCount = reader.GetPageCount();
                bytes = pdf;
                password = pwd;
                return 0;
            }
            catch (Exception e) when (e is DocnetException || e is DocnetLoadDocumentException)
            {
                return ErrorFormat;
            }
        }

        static Docnet.Core.Readers.IDocReader Reader(byte[] pdf, string pwd, double scale) =>
            string.IsNullOrEmpty(pwd) ? DocLib.Instance.GetDocReader(pdf, new PageDimensions(scale)) : DocLib.Instance.GetDocReader(pdf, pwd, new PageDimensions(scale));

        public void Close()
        {
            bytes = null;
            PageCount = 0;
        }

        public Android.Graphics.Bitmap RenderPage(int index, int width)
        {
            var page = Render(index, width);
            return page == null ? null : new Android.Graphics.Bitmap(page);
        }

        /// <summary>A page at a width in pixels (its height keeps the page's proportion), or null while closed.</summary>
        internal SKBitmap Render(int index, int width)
        {
            if (bytes == null || index < 0 || index >= PageCount || width <= 0)
                return null;
            double pageWidth;
            using (var r = Reader(bytes, password, 1.0))
            using (var p = r.GetPageReader(index))
                pageWidth = p.GetPageWidth();
            using var reader = Reader(bytes, password, width / pageWidth);
            using var page = reader.GetPageReader(index);
            var bitmap = new SKBitmap(new SKImageInfo(page.GetPageWidth(), page.GetPageHeight(), SKColorType.Bgra8888, SKAlphaType.Unpremul));
            var pixels = page.GetImage();
            System.Runtime.InteropServices.Marshal.Copy(pixels, 0, bitmap.GetPixels(), Math.Min(pixels.Length, bitmap.ByteCount));
            return bitmap;
        }
    }

    [JniTypeSignature("com/lormevik/util/PDFAssetStream")]
    public class PDFAssetStream : IPDFStream
    {
        public byte[] Bytes { get; private set; }

        /// <summary>Reads an asset of the app; false when there is none.</summary>
        public bool Open(Android.Content.Res.AssetManager assets, string path)
        {
            try
            {
                using var s = assets.Open(path);
                var ms = new MemoryStream();
                s.CopyTo(ms);
                Bytes = ms.ToArray();
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }

        public void Close() => Bytes = null;
    }

    [JniTypeSignature("com/lormevik/util/PDFHttpStream")]
    public class PDFHttpStream : IPDFStream
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        public byte[] Bytes { get; private set; }

        /// <summary>Downloads the PDF; false when the address gives none.</summary>
        public bool Open(string url)
        {
            try
            {
                Bytes = http.GetByteArrayAsync(url).GetAwaiter().GetResult();
                return true;
            }
            catch (Exception e) when (e is HttpRequestException || e is System.Threading.Tasks.TaskCanceledException || e is InvalidOperationException || e is UriFormatException)
            {
                return false;
            }
        }

        public void Close() => Bytes = null;
    }

    [JniTypeSignature("com/lormevik/pdf/Global")]
    public static class Global
    {
        public static bool DebugMode { get; set; }
    }
}
