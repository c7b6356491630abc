using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Gartatec.Fep.Views;
using Xunit;

namespace Gartatec.Tests
{
    // The JNI bindings (001, 003, 007) as the app's own code calls through them.
    public class BindingsTests
    {
        // A PDF of blank 200 x 300 pages, written out object by object.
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
            Add("<< /Type /Pages /Kids [" + string.Join(" ", Enumerable.Range(3, pages).Select(i => i + " 0 R")) + "] /Count " + pages + " >>");
            for (int i = 0; i < pages; i++)
                Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 200 300] >>");
            int xref = pdf.Length;
            pdf.Append("xref\n0 " + (offsets.Count + 1) + "\n0000000000 65535 f \n");
            foreach (var o in offsets)
                pdf.Append(o.ToString("D10") + " 00000 n \n");
            pdf.Append("trailer\n<< /Size " + (offsets.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            return Encoding.ASCII.GetBytes(pdf.ToString());
        }

        [Fact]
        public void PdfViewOpensALocalPdfWithItsPagesAndReleasesIt()
        {
            var path = Path.GetTempFileName();
            File.WriteAllBytes(path, MakePdf(3));
            var view = new PdfView(Android.App.Application.Context);

            view.OpenPdf(PdfView.FileType.Local, path);
            Assert.Equal(3, view.PDFGetDoc().PageCount);

            view.Release();
            Assert.Null(view.PDFGetDoc());
        }
    }
}
