/*
 * Returns a device object only for Bluetooth devices whose name contains the creator's name
 * constant, ignoring case. A null or empty name returns null.
 */
using Android.Bluetooth;
using System;

namespace Gartatec.Bluetooth.Dobiy
{
    public class DobiyDeviceCreator : BleDeviceCreator
    {
        private const string DOBIY_COMPANY_NAME = "dobiy";
        public override BleDevice CreateBleDevice(BluetoothDevice device)
        {
            if (!MatchDobiy(device)) return null;

            return new DobiyBleDevice(device);
        }

        private bool MatchDobiy(BluetoothDevice device)
        {
            string name = device.Name;
            if (string.IsNullOrEmpty(name)) return false;

            return name.Contains(DOBIY_COMPANY_NAME, StringComparison.OrdinalIgnoreCase);
        }
    }
}
