/*
 * Returns a device object only for Bluetooth devices whose name contains the creator's name
 * constant, ignoring case. A null or empty name returns null.
 */
using Android.Bluetooth;
using System;

namespace Gartatec.Bluetooth.Disto
{
    public class DistoDeviceCreator : BleDeviceCreator
    {
        private const string DISTO_COMPANY_NAME = "disto";
        public override BleDevice CreateBleDevice(BluetoothDevice device)
        {
            if (!MatchDisto(device)) return null;

            return new DistoBleDevice(device);
        }

        private bool MatchDisto(BluetoothDevice device)
        {
            string name = device.Name;
            if (string.IsNullOrEmpty(name)) return false;

            return name.Contains(DISTO_COMPANY_NAME, StringComparison.OrdinalIgnoreCase);
        }
    }
}
