/*
 * Implements a classic Bluetooth serial (RFCOMM) link on top of IxdalinConnection. OpenConnection
 * cancels any earlier attempt, sets STATE_CONNECTING and starts a ConnectThread that blocks in
 * Connect away from the caller. On success the thread passes the socket to Connected, which stores
 * it and sets STATE_CONNECTED; on failure ConnectedFailed sets STATE_DISCONNECTED. Read and Write
 * use the stored socket's streams and close the connection on any Java exception. The methods that
 * touch _connectThread and _bluetoothSocket are synchronized on the instance, so the connect
 * thread and callers take turns.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Bluetooth;
using Android.Util;
using Com.Ixdalin.Mtprotocol.Glm100C.Connection;
using Java.IO;
using Java.Lang;
using Java.Util;

namespace Gartatec.Bluetooth.Ixdalin
{
    using Log = Android.Util.Log;

    public class IxdalinBluetoothConnection : IxdalinConnection
    {
        private const string TAG = "BluetoothConnection";
        /// <summary>
        /// The well-known Serial Port Profile UUID used to create the RFCOMM socket.
        /// </summary>
        private const string APP_UUID = "00001101-0000-1000-8000-00805F9B34FB";

        private BluetoothSocket _bluetoothSocket;
        /// <summary>
        /// The attempt in progress; replaced on every OpenConnection and compared in
        /// ConnectedFailed to recognise stale attempts.
        /// </summary>
        private ConnectThread _connectThread;

        public IxdalinBluetoothConnection(BluetoothDevice device) : base(device)
        {
        }

        #region IMtAsyncConnection

        [MethodImpl(MethodImplOptions.Synchronized)]
        public override void CloseConnection()
        {
            // Cancel closes the attempt's socket and makes its blocked Connect fail, but
            // ConnectedFailed needs the lock held here, so when it runs _connectThread is already
            // null and the failure is ignored.
            if (_connectThread != null)
            {
                _connectThread.Cancel();
                _connectThread = null;
            }

            // Streams are closed before the socket; an IOException is only logged, and the field
            // is cleared either way.
            if (_bluetoothSocket != null)
            {
                try
                {
                    _bluetoothSocket.InputStream.Close();
                    _bluetoothSocket.OutputStream.Close();
                    _bluetoothSocket.Close();
                }
                catch (IOException e)
                {
                    Log.Error(TAG, "close() of connect socket failed", e);
                }
                finally
                {
                    _bluetoothSocket = null;
                }
            }

            // Set last, so observers see disconnected only after the socket and thread are
            // released.
            State = STATE_DISCONNECTED;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public override void OpenConnection()
        {
            // Same cancellation as in CloseConnection, so only one attempt is live at a time.
            if (_connectThread != null)
            {
                _connectThread.Cancel();
                _connectThread = null;
            }

            State = STATE_CONNECTING;

            _connectThread = new ConnectThread(Device)
            {
                ConnectedAction = Connected,
                ConnectionFailedAction = ConnectedFailed,
            };

            // 1 is the lowest Java thread priority.
            _connectThread.Priority = 1;
            // Returns at once; the outcome arrives on the connect thread through Connected or
            // ConnectedFailed, and observers are notified on that thread.
            _connectThread.Start();
        }
        #endregion

        public override int Read(byte[] buffer)
        {
            // Blocks on the socket stream and returns the count read; gives 0 when there is no
            // socket, or when the read throws, after closing the connection.
            if (_bluetoothSocket == null)
            {
                return 0;
            }

            try
            {
                return _bluetoothSocket.InputStream.Read(buffer, 0, buffer.Length);
            }
            catch (Java.Lang.Exception e)
            {
                e.PrintStackTrace();
                CloseConnection();
            }

            return 0;
        }

        public override void Write(byte[] data)
        {
            try
            {
                // With no socket the data is dropped silently; a failing write closes the
                // connection.
                _bluetoothSocket?.OutputStream.Write(data);
            }
            catch (Java.Lang.Exception e)
            {
                e.PrintStackTrace();
                CloseConnection();
            }
        }

        #region on event
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void ConnectedFailed()
        {
            // Only the current connect attempt may report failure; a cancelled one is ignored.
            if (!Equals(Thread.CurrentThread(), _connectThread))
            {
                return;
            }
            // Uses disconnected rather than a failed state, so IxdalinDevice tears down instead of
            // starting another attempt.
            State = STATE_DISCONNECTED;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private void Connected(BluetoothSocket socket, BluetoothDevice device)
        {
            Log.Debug(TAG, "connected");
            // From here Read and Write use this socket.
            _bluetoothSocket = socket;
            State = STATE_CONNECTED;
        }

        #endregion 

        #region Class ConnectThread
        /// <summary>
        /// Creates its socket at construction on the caller's thread, connects in Run, and reports
        /// one outcome per Run through the two actions.
        /// </summary>
        private class ConnectThread : Thread
        {
            private readonly BluetoothSocket _socket;
            private readonly BluetoothDevice _device;

            public Action ConnectionFailedAction { get; set; }
            public Action<BluetoothSocket, BluetoothDevice> ConnectedAction { get; set; }

            public ConnectThread(BluetoothDevice device)
            {
                _device = device;
                BluetoothSocket tmpSocket = null;
                try
                {
                    tmpSocket = device.CreateInsecureRfcommSocketToServiceRecord(UUID.FromString(APP_UUID));
                }
                catch (System.Exception e)
                {
                    // A failed creation leaves _socket null, which Run reports as a connection
                    // failure.
                    Log.Error(TAG, "create() failed", e);
                }
                _socket = tmpSocket;
            }

            public override void Run()
            {
                Name = "ConnectThred";

                if (_socket == null)
                {
                    ConnectionFailedAction?.Invoke();
                    return;
                }

                try
                {
                    // Blocks until connected or failed; Cancel from another thread closes the
                    // socket and ends this call with an IOException.
                    _socket.Connect();
                }
                catch (IOException e)
                {
                    e.PrintStackTrace();
                    // Failure is reported before the socket is closed, and errors from that close
                    // are only logged.
                    ConnectionFailedAction?.Invoke();
                    try
                    {
                        _socket.Close();
                    }
                    catch (IOException e2)
                    {
                        e2.PrintStackTrace();
                        Log.Error(TAG, "unable to close() socket during connection failure", e2);
                    }
                    return;
                }

                ConnectedAction?.Invoke(_socket, _device);
            }

            /// <summary>
            /// Closes the streams and the socket; a null socket is skipped.
            /// </summary>
            public void Cancel()
            {
                Log.Info(TAG, "ConnectThread CANCEL");
                try
                {
                    if (_socket != null)
                    {
                        _socket.InputStream.Close();
                        _socket.OutputStream.Close();
                        _socket.Close();
                    }
                    Log.Info(TAG, "ConnectThread CLOSED");
                }
                catch (IOException e)
                {
                    Log.Error(TAG, "close() of connect socket failed", e);
                }
            }
        }
        #endregion
    }
}
