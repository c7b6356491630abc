/*
 * Picks the device wrapper for a scan result or a bonded device by asking a fixed, ordered list of
 * brand creators, built once by the static field initializer. Each public method tries the
 * creators in list order and returns the first non-null BleDevice, so a null from a creator means
 * "not mine". When no creator accepts the device the method returns null, and BleManager then
 * skips that device. The private constructor leaves only the static methods for callers.
 */
using Android.Bluetooth;
using Android.Bluetooth.LE;
using Gartatec.Bluetooth.Ixdalin;
using Gartatec.Bluetooth.Dewalt;
using Gartatec.Bluetooth.Disto;
using Gartatec.Bluetooth.Dobiy;
using Gartatec.Bluetooth.Meazor;
using Gartatec.Bluetooth.Mileseey;
using System.Collections.Generic;

namespace Gartatec.Bluetooth
{

    /// <summary>
    /// 藍牙裝置工廠。
    /// </summary>
    public class BleDeviceFactory
    {
        // 所有支援的藍牙裝置。
        private static readonly List<BleDeviceCreator> _creators = CreateCreators();

        private BleDeviceFactory()
        {
        }

        /// <summary>
        /// 由掃描結果依番分析判斷，創造支援設備。
        /// </summary>
        /// <param name="scanResult">掃描結果。</param>
        /// <returns>藍牙測距產品 Ble 工具。</returns>
        public static BleDevice CreateBleDevice(ScanResult scanResult)
        {
            foreach (BleDeviceCreator creator in _creators)
            {
                var bleDevice = creator.CreateBleDevice(scanResult);
                if (bleDevice != null)
                    return bleDevice;
            }

            return null;
        }

        /// <summary>
        /// 由藍牙裝置依番分析判斷，創造支援設備。
        /// </summary>
        /// <param name="device">藍牙裝置。</param>
        /// <returns>藍牙測距產品 Ble 工具。</returns>
        public static BleDevice CreateBleDevice(BluetoothDevice device)
        {
            foreach (BleDeviceCreator creator in _creators)
            {
                var bleDevice = creator.CreateBleDevice(device);
                if (bleDevice != null)
                    return bleDevice;
            }

            return null;
        }

        /// <summary>
        /// 建立支援之 Ble 設備創造者。
        /// </summary>
        private static List<BleDeviceCreator> CreateCreators()
        {
            // Order matters: the first creator that accepts a device wins, so a device that two
            // creators would both accept goes to the one added earlier.
            List<BleDeviceCreator> creators = new List<BleDeviceCreator>();

            // 請確認是否支援修改或附加 BluetoothLE 設備代碼。
            creators.Add(new IxdalinDeviceCreator());
            creators.Add(new DistoDeviceCreator());
            creators.Add(new DewaltDeviceCreator());
            creators.Add(new MileseeyDeviceCreator());
            creators.Add(new DobiyDeviceCreator());
            creators.Add(new MeazorDeviceCreator());

            return creators;
        }
    }
}
