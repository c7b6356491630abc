/*
 * Holds back the start of the byte stream until it can tell whether a declaration is there. Each
 * early write is appended to a buffer, and the whole buffer is examined again. Once a BOM (if
 * present), a complete declaration and the line breaks after it have been skipped, or once the
 * bytes plainly do not begin a declaration, the rest is written on and the buffer is dropped. From
 * then on writes go straight through. Dispose releases a buffer that never got that far.
 */
using System;
using System.IO;
using System.Text;

namespace Gartatec.Xmlable.Helper
{
    /// <summary>
    /// Writes through to another stream, dropping a leading UTF-8 byte-order mark and a leading
    /// XML declaration, so the output starts with the root element. Disposing it writes what is
    /// still held back and leaves the other stream open.
    /// </summary>
    public class Utf8BOMXmlDeclarationOmiter : Stream
    {
        private static readonly byte[] Bom = { 0xEF, 0xBB, 0xBF };
        private static readonly byte[] DeclStart = Encoding.ASCII.GetBytes("<?xml");
        private static readonly byte[] DeclEnd = Encoding.ASCII.GetBytes("?>");

        private readonly Stream _inner;
        /// <summary>
        /// Stays non-null while the head of the stream is still being judged; Release sets it to
        /// null, which switches Write to pass-through.
        /// </summary>
        private MemoryStream _head = new MemoryStream();

        public Utf8BOMXmlDeclarationOmiter(Stream inner)
        {
            _inner = inner;
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            if (_head == null)
            {
                _inner.Write(buffer, offset, count);
                return;
            }
            _head.Write(buffer, offset, count);
            byte[] head = _head.ToArray();
            // A complete BOM at the very start is skipped by setting start to 3.
            int start = StartsWith(head, 0, Bom) ? Bom.Length : 0;
            // Waits while the bytes after the BOM are too few to compare and still match the start
            // of "<?xml". An empty remainder, such as only a BOM so far, also waits. For example,
            // "<?x" waits, while "<r" is released at once.
            if (head.Length - start < DeclStart.Length && StartsWith(DeclStart, 0, Sub(head, start)))
                return; // not yet known whether a declaration follows
            if (StartsWith(head, start, DeclStart))
            {
                // The search for "?>" starts after "<?xml", so the declaration's own opening bytes
                // are never matched.
                int end = IndexOf(head, DeclEnd, start + DeclStart.Length);
                if (end < 0)
                    return; // the declaration is not complete yet
                start = end + DeclEnd.Length;
                // Skips the CR and LF bytes that follow "?>", so the output begins with the root
                // element itself.
                while (start < head.Length && (head[start] == '\r' || head[start] == '\n'))
                    start++;
            }
            Release(head, start);
        }

        private void Release(byte[] head, int start)
        {
            _head = null;
            _inner.Write(head, start, head.Length - start);
        }

        private static byte[] Sub(byte[] a, int start)
        {
            byte[] r = new byte[a.Length - start];
            Array.Copy(a, start, r, 0, r.Length);
            return r;
        }

        private static bool StartsWith(byte[] a, int start, byte[] prefix)
        {
            if (a.Length - start < prefix.Length)
                return false;
            for (int i = 0; i < prefix.Length; i++)
                if (a[start + i] != prefix[i])
                    return false;
            return true;
        }

        /// <summary>
        /// Returns the first index at or after from where what begins, or -1 when it does not
        /// occur.
        /// </summary>
        private static int IndexOf(byte[] a, byte[] what, int from)
        {
            for (int i = from; i <= a.Length - what.Length; i++)
                if (StartsWith(a, i, what))
                    return i;
            return -1;
        }

        public override void Flush()
        {
            _inner.Flush();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _head != null)
            {
                byte[] head = _head.ToArray();
                // An unfinished declaration is written out as received; only a leading BOM is
                // still stripped.
                Release(head, StartsWith(head, 0, Bom) ? Bom.Length : 0);
                _inner.Flush();
            }
            base.Dispose(disposing);
        }

        public override bool CanRead { get { return false; } }
        public override bool CanSeek { get { return false; } }
        public override bool CanWrite { get { return true; } }
        public override long Length { get { throw new NotSupportedException(); } }
        public override long Position
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }
        public override int Read(byte[] buffer, int offset, int count) { throw new NotSupportedException(); }
        public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
        public override void SetLength(long value) { throw new NotSupportedException(); }
    }
}
