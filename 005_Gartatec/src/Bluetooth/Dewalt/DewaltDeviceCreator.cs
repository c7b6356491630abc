/*
 * Creates the device object for a Bluetooth device only when its name contains one of three model
 * strings, ignoring case. Otherwise it returns null.
 */
using Android.Bluetooth;
using System;

namespace Gartatec.Bluetooth.Dewalt
{
    public class DewaltDeviceCreator : BleDeviceCreator
    {
        private const string DW_099S = "DW099s";
        private const string DW_0165S = "DW0165s";
        private const string DW_0330S = "DW0330s";

        public override BleDevice CreateBleDevice(BluetoothDevice device)
        {
            if (!MatchDewalt(device)) return null;

            return new DewaltBleDevice(device);
        }

        private bool MatchDewalt(BluetoothDevice device)
        {
            string name = device.Name;
            // A device with no name, or an empty name, never matches.
            if (string.IsNullOrEmpty(name)) return false;

            // This is a substring test, so names with extra text around a model string also match.
            return name.Contains(DW_099S, StringComparison.OrdinalIgnoreCase) ||
                name.Contains(DW_0165S, StringComparison.OrdinalIgnoreCase) ||
                name.Contains(DW_0330S, StringComparison.OrdinalIgnoreCase);
        }
    }
}
