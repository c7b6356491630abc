/*
 * Subclasses such as IxdalinBluetoothConnection implement opening, closing, reading and writing,
 * and report progress only by assigning State. This class turns those assignments into observer
 * callbacks.
 */
using Android.Bluetooth;
using Com.Ixdalin.Mtprotocol.Glm100C.Connection;
using System.Collections.Generic;

namespace Gartatec.Bluetooth.Ixdalin
{
    /// <summary>
    /// Shared base for the Ixdalin links: holds the device, the state value and the observer list,
    /// and notifies observers on every real state change.
    /// </summary>
    public abstract class IxdalinConnection : Java.Lang.Object, IMtAsyncConnection
    {
        /// <summary>
        /// These values must match the constants in IxdalinDevice and IxdalinBleConnection, which
        /// compare State by number.
        /// </summary>
        protected const int STATE_DISCONNECTED = 0;
        protected const int STATE_CONNECTING = 1;
        protected const int STATE_CONNECTED = 2;

        private readonly List<IMtAsyncConnectionMTAsyncConnectionObserver> _observers =
            new List<IMtAsyncConnectionMTAsyncConnectionObserver>();

        private int _connectionState;

        public int State
        {
            get => _connectionState;
            // Synchronized on the instance, the same lock the subclass's synchronized methods
            // take, so a State change from a connect thread cannot interleave with OpenConnection
            // or CloseConnection.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            protected set
            {
                if (_connectionState != value)
                {
                    _connectionState = value;
                    NotifyObservers();
                }
            }
        }

        /// <summary>
        /// True only for STATE_CONNECTED; connecting and disconnected both give false.
        /// </summary>
        public bool IsOpen => State == STATE_CONNECTED;

        protected BluetoothDevice Device { get; private set; }

        public IxdalinConnection(BluetoothDevice device)
        {
            Device = device;
        }

        #region Observer

        public void AddObserver(IMtAsyncConnectionMTAsyncConnectionObserver observer)
        {
            lock (_observers)
            {
                _observers.Add(observer);
            }
        }

        public void RemoveObserver(IMtAsyncConnectionMTAsyncConnectionObserver observer)
        {
            lock (_observers)
            {
                _observers.Remove(observer);
            }
        }

        private void NotifyObservers()
        {
            lock (_observers)
            {
                // Each observer is called while the list lock is held, on the thread that changed
                // State, for example the connect thread of IxdalinBluetoothConnection.
                _observers.ForEach(o => o.OnConnectionStateChanged(this));
            }
        }
        #endregion

        #region IMtAsyncConnection

        public abstract void OpenConnection();
        public abstract void CloseConnection();
        public abstract void Write(byte[] data);
        #endregion

        public abstract int Read(byte[] buffer);
    }
}
