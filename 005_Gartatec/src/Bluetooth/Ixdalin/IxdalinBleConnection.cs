/*
 * Drives a Bluetooth Low Energy GATT link to a meter for the Ixdalin protocol library.
 * OpenConnection starts a GATT connection and a 7000 ms timer. The connection callback starts
 * service discovery, discovery looks up one service and its characteristic, and enabling
 * indications on that characteristic moves State to connected. Outgoing bytes are written to that
 * characteristic, and incoming values and write results are passed to the registered callback
 * recipients. A failure goes through RetryConnection, which closes the link and then reports
 * STATE_FAILED, and every State change reaches observers such as IxdalinDevice synchronously.
 */
using Android.Bluetooth;
using Android.OS;
using Com.Ixdalin.Mtprotocol.Glm100C.Connection;
using Java.Lang;
using Java.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Gartatec.Bluetooth.Ixdalin
{
    public class IxdalinBleConnection : Java.Lang.Object, IMtAsyncBLEConnection
    {
        /// <summary>
        /// Milliseconds an attempt may stay in STATE_CONNECTING before the timer armed in
        /// OpenConnection fails it.
        /// </summary>
        private const long CONNECTING_TIMEOUT_PERIOD = 7000;

        /// <summary>
        /// Same numbers as in IxdalinConnection and IxdalinDevice, which compare State by value;
        /// STATE_FAILED is set only by RetryConnection.
        /// </summary>
        private const int STATE_DISCONNECTED = 0;
        private const int STATE_CONNECTING = 1;
        private const int STATE_CONNECTED = 2;
        private const int STATE_FAILED = 3;

        /// <summary>
        /// The standard Client Characteristic Configuration descriptor, written in
        /// SetCharacteristicIndication to switch indications on.
        /// </summary>
        private const string DESCRIPTOR_UUID = "00002902-0000-1000-8000-00805f9b34fb";
        /// <summary>
        /// Service searched for after discovery; the characteristic below is looked up only inside
        /// it.
        /// </summary>
        private const string MIRX_SERVICE_UUID_GENERIC = "02A6C0D0-0451-4000-B000-FB3210111989";
        private const string MIRX_CHAR_UUID_LEGACY = "02A6C0D1-0451-4000-B000-FB3210111989";

        private readonly Android.Content.Context _context;
        private BluetoothGatt _bluetoothGatt;
        private BluetoothGattCharacteristic _genericCharacteristic;
        /// <summary>
        /// Written only through the State setter, so observers hear about every change.
        /// </summary>
        private int _connectionState;

        public int State
        {
            get => _connectionState;
            // Synchronized because writers run on different threads (the main-looper timer and
            // GATT callbacks); assigning the current value notifies nobody, so repeated
            // CloseConnection calls stay quiet.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            protected set
            {
                if (_connectionState != value)
                {
                    _connectionState = value;
                    // Observers run on the setting thread before the setter returns, so they can
                    // call back into this object, as IxdalinDevice does with CloseConnection.
                    NotifyObservers();
                }
            }
        }

        public bool IsOpen => State == STATE_CONNECTED;

        /// <summary>
        /// Receivers of incoming characteristic values and write-finished statuses, called in the
        /// order they were added.
        /// </summary>
        private readonly List<IMtAsyncBLEConnectionMTAsyncBLEConnectionCallbackRecipient> _callbackRecipients =
            new List<IMtAsyncBLEConnectionMTAsyncBLEConnectionCallbackRecipient>();
        private readonly List<IMtAsyncConnectionMTAsyncConnectionObserver> _observers =
            new List<IMtAsyncConnectionMTAsyncConnectionObserver>();
        protected BluetoothDevice Device { get; private set; }

        public IxdalinBleConnection(BluetoothDevice device)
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
                // State.
                _observers.ForEach(o => o.OnConnectionStateChanged(this));
            }
        }
        #endregion

        #region IMtAsyncConnection
        public void CloseConnection()
        {
            // When IxdalinDevice observes this link, this assignment makes it call CloseConnection
            // again, which disconnects, closes and nulls _bluetoothGatt first, so the null check
            // below then skips.
            State = STATE_DISCONNECTED;
            if (_bluetoothGatt != null)
            {
                _bluetoothGatt.Disconnect();
                _bluetoothGatt.Close();
                _bluetoothGatt = null;
            }
        }

        public void OpenConnection()
        {
            // Each call marks the attempt as connecting and arms a fresh timeout, even when a GATT
            // object already exists and no new connect is started.
            State = STATE_CONNECTING;

            // 超时机制
            new Handler(Looper.MainLooper).PostDelayed(() =>
            {
                // Runs on the main looper 7000 ms later; if the attempt never reached
                // STATE_CONNECTED, for example because the service was not found, it is closed and
                // reported as failed. Timers from earlier calls also fire and test the State
                // current at that moment.
                if (STATE_CONNECTING == State)
                {
                    RetryConnection();
                }
            }, CONNECTING_TIMEOUT_PERIOD);

            // An existing GATT object is reused: the call only resets State and the timer, then
            // waits for its callbacks.
            if (_bluetoothGatt != null)
            {
                return;
            }

            // True only below API level 21 (Lollipop); from Lollipop on, the connect is direct.
            bool autoConnect = (int)Android.OS.Build.VERSION.SdkInt < (int)Android.OS.BuildVersionCodes.Lollipop;
            // The callback object routes the four GATT events to the Handle methods below, and the
            // returned handle is kept for writes, discovery and CloseConnection.
            _bluetoothGatt = Device.ConnectGatt(
                _context,
                autoConnect,
                new BluetoothGattCallbackClass()
                {
                        OnConnectionStateChangeAction = HandleConnectionChanged,
                        OnServicesDiscoveredAction = HandleServicesDiscovered,
                        OnCharacteristicChangedAction = HandleCharacteristicChanged,
                        OnCharacteristicWriteAction = HandleOnCharacteristicWrite
                });
        }
        #endregion

        # region IMtAsyncBLEConnection

        public int Read(byte[] p0)
        {
            return 0;
        }

        public void Write(byte[] data)
        {
            // Writes are dropped without error until HandleServicesDiscovered has found the
            // characteristic.
            if (_genericCharacteristic == null)
            {
                return;
            }

            _genericCharacteristic.SetValue(data);
            // The result arrives later through HandleOnCharacteristicWrite, which forwards the
            // GATT status to every recipient.
            _bluetoothGatt?.WriteCharacteristic(_genericCharacteristic);
        }

        public void AddCallbackRecipient(IMtAsyncBLEConnectionMTAsyncBLEConnectionCallbackRecipient recipient) 
        {
            _callbackRecipients.Add(recipient);
        }

        public void RemoveCallbackRecipient(IMtAsyncBLEConnectionMTAsyncBLEConnectionCallbackRecipient recipient) 
        {
            _callbackRecipients.Remove(recipient);
        }

        #endregion

        /// <summary>
        /// Closing first sends a STATE_DISCONNECTED notification, then STATE_FAILED follows;
        /// IxdalinDevice answers STATE_FAILED by calling Connect again, so a failure leads to a new
        /// attempt.
        /// </summary>
        private void RetryConnection()
        {
            CloseConnection();
            State = STATE_FAILED;
        }

        private void HandleConnectionChanged(BluetoothGatt gatt, GattStatus status, ProfileState profileState)
        {
            System.Console.WriteLine($"IxdalinBleConnection OnConnectionStateChange gatt: {gatt}, status: {status}, profileState: {profileState}");
            // Success with Connected starts discovery unless already connected, Success with any
            // other profile state marks the link disconnected, status 133 retries and any other
            // status closes. For example, a Success/Disconnected event sets State to 0 and
            // observers close the link.
            if (status == GattStatus.Success)
            {
                if (ProfileState.Connected != profileState)
                {
                    State = STATE_DISCONNECTED;
                }
                else if (STATE_CONNECTED == State)
                {
                    return;
                }
                else
                {
                    // False means discovery could not be started, which counts as a failed
                    // attempt.
                    if (!gatt.DiscoverServices())
                    {
                        RetryConnection();
                    }
                }
            }
            else if (133 == (int)status)
            {
                RetryConnection();
            }
            else
            {
                CloseConnection();
            }
        }

        private void HandleServicesDiscovered(BluetoothGatt gatt, GattStatus status)
        {
            System.Console.WriteLine($"IxdalinBleConnection OnServicesDiscoveredAction gatt: {gatt}, status: {status}");
            // Ignores a repeated discovery once connected, so indications are not enabled twice.
            if (STATE_CONNECTED == State)
            {
                return;
            }
            UUID mirxServiceUuid = UUID.FromString(MIRX_SERVICE_UUID_GENERIC);
            BluetoothGattService mirxGattService = gatt.Services?.FirstOrDefault(s => mirxServiceUuid.Equals(s.Uuid));
            // A missing service or characteristic returns without changing State, leaving the
            // attempt connecting until the 7000 ms timer fails it.
            if (mirxGattService == null)
            {
                return;
            }

            UUID mirxCharUuid = UUID.FromString(MIRX_CHAR_UUID_LEGACY);
            _genericCharacteristic = mirxGattService.Characteristics?.FirstOrDefault(c => mirxCharUuid.Equals(c.Uuid));
            if (_genericCharacteristic == null)
            {
                return;
            }

            if (SetCharacteristicIndication(gatt, _genericCharacteristic))
            {
                // Set as soon as the descriptor write has been started, not when its completion is
                // reported.
                State = STATE_CONNECTED;
            }
            else
            {
                RetryConnection();
            }
        }

        private void HandleCharacteristicChanged(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic)
        {
            System.Console.WriteLine($"IxdalinBleConnection OnCharacteristicChangedAction gatt: {gatt}, characteristic: {characteristic}");
            // Values from any other characteristic are ignored.
            if (UUID.FromString(MIRX_CHAR_UUID_LEGACY).Equals(characteristic.Uuid))
            {
                var data = characteristic.GetValue();
                ForwardBleCallback(data);
            }
        }

        private void HandleOnCharacteristicWrite(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic, GattStatus status)
        {
            ForwardWriteFinished((int)status);
        }

        private bool SetCharacteristicIndication(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic)
        {
            if (gatt == null)
            {
                return false;
            }

            // This result is only logged; success depends only on the descriptor lookup and write
            // below.
            bool result = gatt.SetCharacteristicNotification(characteristic, true);
            System.Console.WriteLine($"SetCharacteristicNotification: {result}");

            UUID uuid = UUID.FromString(DESCRIPTOR_UUID);
            BluetoothGattDescriptor descriptor = characteristic.GetDescriptor(uuid);
            if (descriptor == null)
            {
                return false;
            }

            // Writes the indication-enable value to the configuration descriptor so the device
            // starts sending indications.
            descriptor.SetValue(BluetoothGattDescriptor.EnableIndicationValue.ToArray());
            result = gatt.WriteDescriptor(descriptor);
            // WriteDescriptor reports whether the write was started; false makes
            // HandleServicesDiscovered retry.
            return result;
        }


        private void ForwardBleCallback(byte[] data)
        {
            // Passes the raw characteristic bytes to each recipient in turn.
            _callbackRecipients.ForEach(callback => callback.OnBLECharacteristicChanged(data));
        }

        private void ForwardWriteFinished(int status)
        {
            _callbackRecipients.ForEach(callback => callback.OnBLEWriteFinished(status));
        }
    }
}
