/*
 * Returns a device object only for Bluetooth devices whose name contains the creator's name
 * constant, ignoring case. A null or empty name returns null.
 */
using Android.Bluetooth;
using System;

namespace Gartatec.Bluetooth.Meazor
{
    public class MeazorDeviceCreator : BleDeviceCreator
    {
        private const string MEAZOR_COMPANY_NAME = "meazor";
        public override BleDevice CreateBleDevice(BluetoothDevice device)
        {
            if (!MatchMeasor(device)) return null;

            return new MeazorBleDevice(device);
        }

        private bool MatchMeasor(BluetoothDevice device)
        {
            string name = device.Name;
            if (string.IsNullOrEmpty(name)) return false;

            return name.Contains(MEAZOR_COMPANY_NAME, StringComparison.OrdinalIgnoreCase);
        }
    }
}
