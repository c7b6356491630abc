/*
 * Base for per-brand creators: each turns a BluetoothDevice into a BleDevice, and a scan result
 * defaults to its device.
 */
using Android.Bluetooth;
using Android.Bluetooth.LE;
namespace Gartatec.Bluetooth
{
    /// <summary>
    /// BLE藍芽廠牌裝置創造者[工廠設計模式]。
    /// </summary>
    public abstract class BleDeviceCreator
    {
        public abstract BleDevice CreateBleDevice(BluetoothDevice device);

        public virtual BleDevice CreateBleDevice(ScanResult scanResult)
        {
            return CreateBleDevice(scanResult.Device);
        }
    }
}
