/*
 * Provides the shared base for Bluetooth range-finder devices: a connection-state enum and an
 * abstract wrapper around one Android BluetoothDevice. Subclasses implement Connect and Disconnect
 * and set BleConnectionState, whose setter reports each change through OnConnectionChanged with
 * the old and new state. Measurements go through BroadcastMeasurement, which posts OnMeasured to
 * the main looper, so subscribers run on the UI thread.
 */
using Android.Bluetooth;
using Android.Content;
using Android.OS;
using System;

namespace Gartatec.Bluetooth
{
    public enum BleConnectionState
    {
        Connected,
        Disconnected,
        Connecting,
        Failed
    }

    /// <summary>
    /// 定義藍牙測距裝置共通操作、反應、資源。
    /// </summary>
    public abstract class BleDevice : Java.Lang.Object
    {
        private BleConnectionState _connectionState = BleConnectionState.Disconnected;
        protected readonly Handler _mainLooperHandler = new Handler(Looper.MainLooper);

        public string DisplayName { get; protected set; }
        public BluetoothDevice Device { get; private set; }
        public bool IsBondedDevice { get; set; }
        public Action<BleDevice, BleConnectionState, BleConnectionState> OnConnectionChanged { get; set; }
        public Action<BleDevice, MeasureData> OnMeasured { private get; set; }

        public BleConnectionState BleConnectionState
        {
            get { return _connectionState; }
            set
            {
                // Setting the current value again raises nothing, so listeners see only real
                // transitions.
                if (_connectionState == value)
                    return;

                BleConnectionState lastState = _connectionState;
                _connectionState = value;
                OnConnectionChanged?.Invoke(this, lastState, value);
            }
        }

        public BleDevice(BluetoothDevice device)
        {
            Device = device;
        }

        public bool MatchDevice(BluetoothDevice device)
        {
            // Two wrappers match when their hardware addresses are equal, whatever their names or
            // instances.
            return Device.Address.Equals(device.Address);
        }

        public abstract bool Connect(Context context);

        public abstract void Disconnect();

        protected void BroadcastMeasurement(MeasureData distance)
        {
            _mainLooperHandler.Post(() => OnMeasured?.Invoke(this, distance));
        }
    }
}
