// Stand-in for the Android host: BluetoothSocket, a serial (RFCOMM) link to a stand-in laser meter. What the
// meter sends waits in InputStream until read; what the app writes to OutputStream reaches the meter.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace Android.Bluetooth
{
    public sealed class BluetoothSocket : Java.Lang.Object
    {
        private readonly BluetoothDevice device;
        private readonly Incoming input = new Incoming();

        internal BluetoothSocket(BluetoothDevice device)
        {
            this.device = device;
            OutputStream = new Outgoing(this);
        }

        public Stream InputStream => input;

        public Stream OutputStream { get; }

        /// <summary>
        /// Connect always succeeds at once here, where Android's call blocks while connecting and
        /// throws IOException when the device cannot be reached.
        /// </summary>
        public void Connect() => LaserMeter.Open(this);

        public void Close()
        {
            LaserMeter.Close(this);
            input.Close();
        }

        internal LaserMeter.Profile Meter => device.Meter;

        internal bool Send(byte[] bytes)
        {
            input.Add(bytes);
            return true;
        }

        private void Written(byte[] bytes)
        {
            var reply = device.Meter.Reply?.Invoke(bytes);
            if (reply != null) input.Add(reply);
        }

        // Reads block until the meter has sent something, or the socket is closed (then 0).
        private sealed class Incoming : Stream
        {
            private readonly Queue<byte> bytes = new Queue<byte>();
            private bool closed;

            public void Add(byte[] data)
            {
                lock (bytes)
                {
                    foreach (var b in data) bytes.Enqueue(b);
                    Monitor.PulseAll(bytes);
                }
            }

            public override void Close()
            {
                lock (bytes)
                {
                    closed = true;
                    Monitor.PulseAll(bytes);
                }
            }

            public override int Read(byte[] buffer, int offset, int count)
            {
                lock (bytes)
                {
                    while (bytes.Count == 0 && !closed) Monitor.Wait(bytes);
                    int n = 0;
                    while (n < count && bytes.Count > 0) buffer[offset + n++] = bytes.Dequeue();
                    return n;
                }
            }

            public override bool CanRead => true;
            public override bool CanSeek => false;
            public override bool CanWrite => false;
            public override long Length => throw new NotSupportedException();
            public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public override void Flush() { }
            public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
            public override void SetLength(long value) => throw new NotSupportedException();
            public override void Write(byte[] buffer, int offset, int count) => throw new NotSupportedException();
        }

        private sealed class Outgoing : Stream
        {
            private readonly BluetoothSocket socket;

            public Outgoing(BluetoothSocket socket) { this.socket = socket; }

            /// <summary>
            /// Bytes reach the meter even before Connect or after Close, where Android's stream
            /// throws IOException on a socket that is not connected.
            /// </summary>
            public override void Write(byte[] buffer, int offset, int count) => socket.Written(buffer.AsSpan(offset, count).ToArray());

            public override bool CanRead => false;
            public override bool CanSeek => false;
            public override bool CanWrite => true;
            public override long Length => throw new NotSupportedException();
            public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public override void Flush() { }
            public override int Read(byte[] buffer, int offset, int count) => throw new NotSupportedException();
            public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
            public override void SetLength(long value) => throw new NotSupportedException();
        }
    }
}
