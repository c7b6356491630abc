// Stand-in for the Android host: BluetoothManager and BluetoothAdapter. Bluetooth is on; the stand-in laser meters
// (LaserMeter) on a serial link are paired, those on Bluetooth LE are found by a scan.
using System.Collections.Generic;
using System.Linq;

namespace Android.Bluetooth
{
    public class BluetoothManager : Java.Lang.Object
    {
        public BluetoothAdapter Adapter => BluetoothAdapter.DefaultAdapter;
    }

    public sealed class BluetoothAdapter : Java.Lang.Object
    {
        public const string ActionRequestEnable = "android.bluetooth.adapter.action.REQUEST_ENABLE";

        private BluetoothAdapter() { }

        public static BluetoothAdapter DefaultAdapter { get; } = new BluetoothAdapter();

        public bool IsEnabled => true;

        public LE.BluetoothLeScanner BluetoothLeScanner { get; } = new LE.BluetoothLeScanner();

        public ICollection<BluetoothDevice> BondedDevices => LaserMeter.Meters.Where(m => m.Service == null).Select(m => new BluetoothDevice(m)).ToList();
    }
}
