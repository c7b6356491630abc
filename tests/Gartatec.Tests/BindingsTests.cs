using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Gartatec.Fep.Views;
using SkiaSharp;
using Xunit;

namespace Gartatec.Tests
{
    // The JNI bindings (001, 003, 007) as the app's own code calls through them.
    public class BindingsTests
    {
        // A PDF of 200 x 300 pages filled black, written out object by object.
        static byte[] MakePdf(int pages)
        {
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            void Add(string body)
            {
                offsets.Add(pdf.Length);
                pdf.Append(offsets.Count + " 0 obj\n" + body + "\nendobj\n");
            }
            Add("<< /Type /Catalog /Pages 2 0 R >>");
            Add("<< /Type /Pages /Kids [" + string.Join(" ", Enumerable.Range(4, pages).Select(i => i + " 0 R")) + "] /Count " + pages + " >>");
            Add("<< /Length 16 >>\nstream\n0 0 200 300 re f\nendstream");
            for (int i = 0; i < pages; i++)
                Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 200 300] /Contents 3 0 R >>");
            int xref = pdf.Length;
            pdf.Append("xref\n0 " + (offsets.Count + 1) + "\n0000000000 65535 f \n");
            foreach (var o in offsets)
                pdf.Append(o.ToString("D10") + " 00000 n \n");
            pdf.Append("trailer\n<< /Size " + (offsets.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            return Encoding.ASCII.GetBytes(pdf.ToString());
        }

        // The view drawn through its own OnDraw: the pixel at (x, y).
        static SKColor Shot(PdfView view, int x, int y)
        {
            var file = Path.GetTempFileName();
            Android.Graphics.ViewShot.Save(view, file);
            using var shot = SKBitmap.Decode(file);
            File.Delete(file);
            return shot.GetPixel(x, y);
        }

        [Fact]
        public void PdfViewShowsALocalPdfsPagesAndReleasesIt()
        {
            var path = Path.GetTempFileName();
            File.WriteAllBytes(path, MakePdf(2));
            var view = new PdfView(Android.App.Application.Context);
            view.Layout(0, 0, 200, 700);

            view.OpenPdf(PdfView.FileType.Local, path);
            // The pages one under the other at the view's width: the second ends at 600.
            Assert.Equal(SKColors.Black, Shot(view, 100, 450));
            Assert.Equal(0, Shot(view, 100, 650).Alpha);

            view.Release();
            Assert.Equal(0, Shot(view, 100, 150).Alpha);
        }
    }
}
