// Stand-in for the MT protocol library's protocol (com.ixdalin.mtprotocol.glm100C.MtProtocolImpl and MtProtocolBLEImpl):
// sends the app's messages as frames (MtFrames) over the app's connection, reads the meter's frames back, and tells
// the observers of each message received, of a request that got no answer in time, and of a broken frame.
using System;
using System.Collections.Generic;
using System.Threading;
using Java.Interop;

namespace JavaSide.Ixdalin.Mtprotocol
{
    /// <summary>com.ixdalin.mtprotocol.MtConnection, as the app implements it.</summary>
    public interface IMtConnection
    {
        bool IsOpen();
        int Read(byte[] buffer);
        void Write(byte[] data);
    }

    /// <summary>com.ixdalin.mtprotocol.glm100C.connection.MtAsyncBLEConnection, as the app implements it.</summary>
    public interface IMtAsyncBLEConnection : IMtConnection
    {
        void AddCallbackRecipient(object recipient);
        void RemoveCallbackRecipient(object recipient);
    }

    /// <summary>com.ixdalin.mtprotocol.MtProtocol.MTProtocolEventObserver, as the app implements it.</summary>
    public interface IMtProtocolEventObserver
    {
        void OnEvent(object protocolEvent);
    }

    [JniTypeSignature("com/ixdalin/mtprotocol/glm100C/MtProtocolImpl")]
    public class MtProtocolImpl
    {
        readonly object gate = new object();
        readonly List<IMtProtocolEventObserver> observers = new List<IMtProtocolEventObserver>();
        readonly MtFrames.Reader reader = new MtFrames.Reader();
        protected IMtConnection connection;
        int timeout = 3000;
        Timer timer;
        byte? pending;
        volatile bool destroyed;

        public MtProtocolImpl()
        {
            MtFrames.Meter.Attach();
        }

        public void AddObserver(IMtProtocolEventObserver observer)
        {
            lock (observers)
                if (!observers.Contains(observer))
                    observers.Add(observer);
        }

        public void RemoveObserver(IMtProtocolEventObserver observer)
        {
            lock (observers)
                observers.Remove(observer);
        }

        public void SetTimeout(int milliseconds) => timeout = milliseconds;

        /// <summary>Takes the connection and reads it on a thread of its own until Destroy.</summary>
        public virtual void Initialize(object mtConnection)
        {
            connection = (IMtConnection)JniDispatch.ToJava(mtConnection, typeof(IMtConnection));
            destroyed = false;
            new Thread(ReadLoop) { IsBackground = true, Name = "MtProtocol reader" }.Start();
        }

        void ReadLoop()
        {
            var buffer = new byte[256];
            while (!destroyed)
            {
                var c = connection;
                int n = c == null ? 0 : c.Read(buffer);
                if (n > 0 && !destroyed)
                    Received(buffer, n);
                else
                    Thread.Sleep(20);
            }
        }

        /// <summary>Frames the message and writes it; its answer (or the timeout) comes to the observers.</summary>
        public void SendMessage(object message)
        {
            var frame = MtFrames.Encode(message) ?? throw new NotSupportedException("The MT stand-in does not frame " + message?.GetType().Name);
            lock (gate)
            {
                pending = frame[1];
                timer?.Dispose();
                timer = new Timer(_ => TimedOut(), null, timeout, Timeout.Infinite);
            }
            connection?.Write(frame);
        }

        void TimedOut()
        {
            lock (gate)
            {
                if (pending == null)
                    return;
                pending = null;
            }
            Notify(new MtProtocolRequestTimeoutEvent());
        }

        /// <summary>Bytes from the meter: each whole frame becomes an event.</summary>
        protected void Received(byte[] data, int count)
        {
            List<MtFrames.Frame> frames;
            lock (gate)
                frames = reader.Add(data, count);
            foreach (var f in frames)
            {
                byte? command;
                if (f.Command != null)
                {
                    // The meter sends on its own (sync on): answer it, and read what it sent.
                    command = f.Command;
                    connection?.Write(MtFrames.Response(f.ChecksumOk ? MtFrames.StatusSuccess : MtFrames.StatusChecksumError, Array.Empty<byte>()));
                }
                else
                {
                    lock (gate)
                    {
                        command = pending;
                        pending = null;
                        timer?.Dispose();
                        timer = null;
                    }
                }
                if (!f.ChecksumOk || f.Status != MtFrames.StatusSuccess)
                {
                    Notify(new MtProtocolFatalErrorEvent());
                    continue;
                }
                var message = command == null ? null : MtFrames.Decode(command.Value, f.Payload);
                if (message != null)
                    Notify(new MtProtocolReceiveMessageEvent(message));
            }
        }

        void Notify(IMtProtocolEvent protocolEvent)
        {
            IMtProtocolEventObserver[] all;
            lock (observers)
                all = observers.ToArray();
            foreach (var o in all)
                o.OnEvent(protocolEvent);
        }

        /// <summary>Forgets the request in flight and any partial frame.</summary>
        public void Reset()
        {
            lock (gate)
            {
                pending = null;
                timer?.Dispose();
                timer = null;
                reader.Reset();
            }
        }

        public virtual void Destroy()
        {
            destroyed = true;
            Reset();
            lock (observers)
                observers.Clear();
            connection = null;
        }
    }

    /// <summary>The protocol over a BLE connection, which hands the meter's bytes to it as they come.</summary>
    [JniTypeSignature("com/ixdalin/mtprotocol/glm100C/MtProtocolBLEImpl")]
    public class MtProtocolBLEImpl : MtProtocolImpl
    {
        IMtAsyncBLEConnection ble;

        public override void Initialize(object mtConnection)
        {
            ble = (IMtAsyncBLEConnection)JniDispatch.ToJava(mtConnection, typeof(IMtAsyncBLEConnection));
            connection = ble;
            ble.AddCallbackRecipient(this);
        }

        public void OnBLECharacteristicChanged(byte[] data)
        {
            if (data != null)
                Received(data, data.Length);
        }

        public void OnBLEWriteFinished(int status) { }

        public override void Destroy()
        {
            ble?.RemoveCallbackRecipient(this);
            ble = null;
            base.Destroy();
        }
    }
}
