/*
 * Forwards every read, write, seek and length call to the wrapped stream. Its only addition is
 * ownership: objects registered with AddCloseAfter are disposed along with it, so disposing the
 * one returned stream also releases everything registered with it.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Gartatec.Xmlable
{
    /// <summary>
    /// Reads and writes through another stream; closing it closes that stream, then the objects
    /// added with AddCloseAfter, in the order they were added.
    /// </summary>
    public class StreamDeco : Stream
    {
        private readonly Stream _inner;
        /// <summary>
        /// These are disposed after _inner, in the order they were added; an object added twice is
        /// disposed twice.
        /// </summary>
        private readonly List<IDisposable> _closeAfter = new List<IDisposable>();

        public StreamDeco(Stream inner)
        {
            _inner = inner;
        }

        public void AddCloseAfter(IDisposable obj)
        {
            _closeAfter.Add(obj);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _inner.Dispose();
                foreach (IDisposable obj in _closeAfter)
                    obj.Dispose();
                // Cleared so that a second Dispose does not dispose the registered objects again.
                _closeAfter.Clear();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Capabilities and position come from the wrapped stream, so a non-seekable inner stream
        /// makes this one non-seekable too.
        /// </summary>
        public override bool CanRead { get { return _inner.CanRead; } }
        public override bool CanSeek { get { return _inner.CanSeek; } }
        public override bool CanWrite { get { return _inner.CanWrite; } }
        public override long Length { get { return _inner.Length; } }
        public override long Position
        {
            get { return _inner.Position; }
            set { _inner.Position = value; }
        }

        public override void Flush() { _inner.Flush(); }
        public override int Read(byte[] buffer, int offset, int count) { return _inner.Read(buffer, offset, count); }
        public override long Seek(long offset, SeekOrigin origin) { return _inner.Seek(offset, origin); }
        public override void SetLength(long value) { _inner.SetLength(value); }
        public override void Write(byte[] buffer, int offset, int count) { _inner.Write(buffer, offset, count); }
    }
}
