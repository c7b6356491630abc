// Stand-in for the Android host: Bluetooth LE scanning. A scan reports every stand-in LE laser meter (LaserMeter)
// once, later, on another thread; filters and settings are taken and change nothing.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Android.Bluetooth.LE
{
    public sealed class BluetoothLeScanner : Java.Lang.Object
    {
        internal BluetoothLeScanner() { }

        public void StartScan(IList<ScanFilter> filters, ScanSettings settings, ScanCallback callback)
        {
            Task.Run(() =>
            {
                foreach (var meter in LaserMeter.Meters.Where(m => m.Service != null))
                    callback.OnScanResult(ScanCallbackType.AllMatches, new ScanResult(new BluetoothDevice(meter)));
            });
        }

        public void StopScan(ScanCallback callback) { }
    }

    public abstract class ScanCallback : Java.Lang.Object
    {
        public virtual void OnScanResult(ScanCallbackType callbackType, ScanResult result) { }

        public virtual void OnScanFailed(ScanFailure errorCode) { }
    }

    public enum ScanCallbackType
    {
        AllMatches = 1,
    }

    public enum ScanFailure
    {
    }

    public enum ScanMode
    {
        LowLatency = 2,
    }

    public sealed class ScanResult : Java.Lang.Object
    {
        internal ScanResult(BluetoothDevice device)
        {
            Device = device;
            ScanRecord = new ScanRecord(device.Name);
        }

        public BluetoothDevice Device { get; }

        public ScanRecord ScanRecord { get; }
    }

    // The advertisement: flags (general discoverable, LE only) and the complete local name.
    public sealed class ScanRecord : Java.Lang.Object
    {
        private readonly byte[] bytes;

        internal ScanRecord(string name)
        {
            var nameBytes = Encoding.UTF8.GetBytes(name);
            var record = new List<byte> { 0x02, 0x01, 0x06, (byte)(nameBytes.Length + 1), 0x09 };
            record.AddRange(nameBytes);
            bytes = record.ToArray();
        }

        public byte[] GetBytes() => bytes;
    }

    public class ScanFilter : Java.Lang.Object { }

    public sealed class ScanSettings : Java.Lang.Object
    {
        private ScanSettings() { }

        public sealed class Builder : Java.Lang.Object
        {
            // The stand-in's scan is the same in every mode.
            public Builder SetScanMode(ScanMode scanMode) => this;

            public ScanSettings Build() => new ScanSettings();
        }
    }
}
