// Stand-in for the Android host: BluetoothDevice, one of the stand-in laser meters (LaserMeter) as the phone sees it.
namespace Android.Bluetooth
{
    public sealed class BluetoothDevice : Java.Lang.Object
    {
        internal readonly LaserMeter.Profile Meter;

        internal BluetoothDevice(LaserMeter.Profile meter) { Meter = meter; }

        public string Name => Meter.Name;

        public string Address => Meter.Address;

        public BluetoothGatt ConnectGatt(Android.Content.Context context, bool autoConnect, BluetoothGattCallback callback) =>
            ConnectGatt(context, autoConnect, callback, BluetoothTransports.Auto);

        /// <summary>
        /// autoConnect and transport are ignored in this stub, where Android uses them to pick the
        /// connection mode and link type.
        /// </summary>
        public BluetoothGatt ConnectGatt(Android.Content.Context context, bool autoConnect, BluetoothGattCallback callback, BluetoothTransports transport)
        {
            var gatt = new BluetoothGatt(this, callback);
            gatt.Connect();
            return gatt;
        }

        public BluetoothSocket CreateInsecureRfcommSocketToServiceRecord(Java.Util.UUID uuid) => new BluetoothSocket(this);

        public override string ToString() => Address;
    }
}
