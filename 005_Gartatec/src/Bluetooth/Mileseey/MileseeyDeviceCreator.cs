/*
 * Returns a device object only for Bluetooth devices whose name contains the creator's name
 * constant, ignoring case. A null or empty name never matches and returns null.
 */
using Android.Bluetooth;
using System;

namespace Gartatec.Bluetooth.Mileseey
{
    public class MileseeyDeviceCreator : BleDeviceCreator
    {
        private const string MILESEEY_COMPANY_NAME = "mileseey";
        public override BleDevice CreateBleDevice(BluetoothDevice device)
        {
            if (!MatchMileseey(device)) return null;

            return new MileseeyBleDevice(device);
        }

        private bool MatchMileseey(BluetoothDevice device)
        {
            string name = device.Name;
            if (string.IsNullOrEmpty(name)) return false;

            return name.Contains(MILESEEY_COMPANY_NAME, StringComparison.OrdinalIgnoreCase);
        }
    }
}
