/*
 * Turns scan results or known devices into IxdalinDevice objects, filtered by name. For scan
 * results the name may be rebuilt from the advertisement bytes: a tool number mapped to a model
 * name, plus a serial, joined by IxdalinDevice.CreateDisplayName.
 */
using Android.Bluetooth.LE;
using Android.OS;
using System.Text;

namespace Gartatec.Bluetooth.Ixdalin
{
    /// <summary>
    /// Builds a IxdalinDevice only for names recognised as supported models; anything else yields
    /// null.
    /// </summary>
    public class IxdalinDeviceCreator : BleDeviceCreator
    {
        public override BleDevice CreateBleDevice(ScanResult scanResult)
        {
            string displayName = GetDisplayName(scanResult);
            if (!CheckDeviceName(displayName))
            {
                return null;
            }
            return new IxdalinDevice(scanResult.Device, displayName);
        }

        public override BleDevice CreateBleDevice(Android.Bluetooth.BluetoothDevice device)
        {
            string displayName = device.Name;
            if (!CheckDeviceName(displayName))
            {
                return null;
            }
            return new IxdalinDevice(device, displayName);
        }

        private string GetDisplayName(ScanResult scanResult)
        {
            byte[] scanRecord = scanResult.ScanRecord?.GetBytes();
            // Without raw advertisement bytes the system device name is used.
            if (scanRecord == null || scanRecord.Length == 0)
            {
                return scanResult.Device.Name;
            }

            bool manufacturerDataAvailable = false;
            if (scanRecord.Length >= 30)
            {
                // Bit 3 of byte 11 decides whether the tool and serial fields are read; records
                // shorter than 30 bytes never read them.
                manufacturerDataAvailable = ((scanRecord[11] >> 3) & 1) == 1;
            }
            // The fields end at byte 47, hence the 48-byte minimum.
            if (manufacturerDataAvailable && scanRecord.Length >= 48)
            {
                byte[] toolNr = new byte[10];
                System.Array.Copy(scanRecord, 33, toolNr, 0, 10);
                // Ten bytes from offset 33, reversed before lookup; the tables hold both orders,
                // so "3601K72F00" and "00F27K1063" both give "Ixdalin GLM 120 C".
                System.Array.Reverse(toolNr);
                string bareTn = GetDisplayNameFromBareToolNr(toolNr);

                byte[] serialNr = new byte[4];
                System.Array.Copy(scanRecord, 44, serialNr, 0, 4);
                // Four bytes from offset 44 become the serial text.
                string serialNrStr = BytesToString(serialNr);

                // An unknown tool number yields an empty model and a name of " x" plus serial,
                // which CheckDeviceName rejects because every validator needs "ixdalin" or a table
                // model name.
                return IxdalinDevice.CreateDisplayName(bareTn, serialNrStr);
            }
            else
            {             
                return scanResult.Device.Name;
            }
        }

        private bool CheckDeviceName(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }

            // A name passes if any of the six model checks accepts it.
            return IxdalinUtils.ValidateGLM50Name(name) ||
                IxdalinUtils.ValidateGLM100Name(name) ||
                IxdalinUtils.ValidatePLRName(name) ||
                IxdalinUtils.ValidateGISName(name) ||
                IxdalinUtils.ValidateGLM120Name(name) ||
                IxdalinUtils.ValidateGLM50_2Name(name);
        }

        private string GetDisplayNameFromBareToolNr(byte[] toolNr)
        {
            return IxdalinUtils.GetDisplayNameFromBareToolNr(BytesToString(toolNr));
        }

        private string BytesToString(byte[] nr)
        {
            try
            {
                // Decoded with Encoding.Default; a decoding failure gives an empty string instead
                // of an exception.
                return System.Text.Encoding.Default.GetString(nr);
            }
            catch
            {
                return string.Empty;
            }
        }
    }
}
