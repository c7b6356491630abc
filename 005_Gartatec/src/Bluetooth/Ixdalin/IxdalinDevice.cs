/*
 * Adapts an Ixdalin meter to the app's BleDevice model. Connect creates the link on first use (BLE
 * for GLM 120 and GLM50-2 family names, classic serial otherwise), registers itself as the link's
 * observer and opens it. OnConnectionStateChanged then maps link states onto BleConnectionState,
 * rebuilds the device controller on connect so its measurements are broadcast, and answers a
 * failed state with another Connect.
 */
using Android.Bluetooth;
using Android.Content;
using Com.Ixdalin.Mtprotocol.Glm100C.Connection;
using Gartatec.Bluetooth;

namespace Gartatec.Bluetooth.Ixdalin
{
    /// <summary>
    /// Wraps one Ixdalin meter, chooses a BLE or serial link from its name and turns link state into
    /// app connection state and measurements.
    /// </summary>
    public class IxdalinDevice : BleDevice, IMtAsyncConnectionMTAsyncConnectionObserver
    {
        /// <summary>
        /// Letter placed between model name and serial; ValidateGLM120Name and ValidateGLM50_2Name
        /// split names at " x".
        /// </summary>
        private const string SERIAL_PREFIX = "x";

        /// <summary>
        /// Must equal the values used by the link classes; STATE_FAILED comes only from
        /// IxdalinBleConnection.
        /// </summary>
        private const int STATE_DISCONNECTED = 0;
        private const int STATE_CONNECTING = 1;
        private const int STATE_CONNECTED = 2;
        private const int STATE_FAILED = 3;

        private IMtAsyncConnection _connection;
        private IxdalinDeviceController _deviceController;

        public static string CreateDisplayName(string name, string serial)
        {
            // Example: ("Ixdalin GLM 120 C", "1234") gives "Ixdalin GLM 120 C x1234"; a null or
            // empty serial returns the name alone.
            if (string.IsNullOrEmpty(serial))
            {
                return name;
            }

            return name + " " + SERIAL_PREFIX + serial;
        }

        public IxdalinDevice(BluetoothDevice device, string name = null)
            : base(device)
        {
            // DisplayName decides the link type in CreateIxdalinConnection, so it must be set
            // before the first Connect.
            DisplayName = name ?? device.Name ?? string.Empty;
        }

        public override bool Connect(Context context)
        {
            // A context is required only on the first call, which creates the link; later calls,
            // including Connect(null) from the failure path, reuse it.
            if (_connection == null)
            {
                if (context == null)
                {
                    return false;
                }

                _connection = CreateIxdalinConnection();
            }

            if (_connection.IsOpen)
            {
                return true;
            }

            // An attempt already in progress returns false without starting another.
            if (STATE_CONNECTING == _connection?.State)
            {
                return false;
            }

            // Set before opening; the link's own STATE_CONNECTING notification falls into the
            // default case and changes nothing.
            BleConnectionState = BleConnectionState.Connecting;
            _connection.OpenConnection();
            return true;
        }

        public override void Disconnect()
        {
            _connection?.CloseConnection();
            BleConnectionState = BleConnectionState.Disconnected;
        }

        private IMtAsyncConnection CreateIxdalinConnection()
        {
            IMtAsyncConnection connection;
            // Both checks need a known model name followed by " x", as IxdalinDeviceCreator builds
            // from scan data; a plain advertised name gets the serial link.
            if (IxdalinUtils.ValidateGLM120Name(DisplayName) ||
                IxdalinUtils.ValidateGLM50_2Name(DisplayName))
            {
                connection = new IxdalinBleConnection(Device);
            }
            else
            {
                connection = new IxdalinBluetoothConnection(Device);
            }
            connection.AddObserver(this);
            return connection;
        }

        void IMtAsyncConnectionMTAsyncConnectionObserver.OnConnectionStateChanged(IMtAsyncConnection connection)
        {
            // Runs on whichever thread changed the link's State.
            switch (connection.State)
            {
                case STATE_CONNECTED:
                    BleConnectionState = BleConnectionState.Connected;
                    SetupDeviceController();
                    break;
                case STATE_DISCONNECTED:
                    // Makes sure the link is torn down whatever caused the disconnect; its State
                    // is already 0, so this does not notify again.
                    _connection?.CloseConnection();
                    BleConnectionState = BleConnectionState.Disconnected;
                    break;
                case STATE_FAILED:
                    // The link exists and is now failed rather than connecting, so Connect starts
                    // a new attempt; a device that keeps failing keeps being retried.
                    Connect(null);
                    break;
                default:
                    break;
            }
        }

        private void SetupDeviceController()
        {
            // Also used for teardown: when not connected the controller is destroyed.
            if (BleConnectionState != BleConnectionState.Connected)
            {
                DestroyDeviceController();
                return;
            }

            if (_deviceController == null)
            {
                // Each measurement from the controller is wrapped in MeasureData and broadcast.
                _deviceController = new IxdalinDeviceController() { MeasureAction = (d) => { BroadcastMeasurement(new MeasureData(d)); } };
                _deviceController.Init(DisplayName, _connection);
            }
            else
            {
                // An existing controller is replaced: after destruction the field is null, so the
                // recursive call builds a new one bound to the current link.
                DestroyDeviceController();
                SetupDeviceController();
            }
        }

        private void DestroyDeviceController()
        {
            if (_deviceController != null)
            {
                _deviceController.Destory();
                _deviceController = null;
            }
        }
    }
}
