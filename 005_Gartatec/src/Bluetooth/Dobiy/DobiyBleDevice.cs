/*
 * Decodes each UTF-8 notification as text: the number between a fixed five-character prefix and
 * the first 'm' is parsed and broadcast times 1000. InsufficientAuthorization is set as Special.
 */
using Android.Bluetooth;
using System;

namespace Gartatec.Bluetooth.Dobiy
{
    public class DobiyBleDevice : CommonBleDevice
    {
        protected override Java.Util.UUID ServiceUuid => Java.Util.UUID.FromString("0000ffe0-0000-1000-8000-00805f9b34fb");
        protected override Java.Util.UUID ChastrcteristicUuid => Java.Util.UUID.FromString("0000ffe1-0000-1000-8000-00805f9b34fb");
        protected override Java.Util.UUID DescriptorUuid => Java.Util.UUID.FromString("00002902-0000-1000-8000-00805f9b34fb");

        /// <summary>
        /// A disconnect reported with this status sets Failed and closes the gatt; the same status
        /// otherwise leaves the state unchanged.
        /// </summary>
        public override GattStatus Special => GattStatus.InsufficientAuthorization;

        public DobiyBleDevice(BluetoothDevice device) : base(device)
        {
        }

        protected override void OnCharacteristicChanged(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic)
        {
            if (ChastrcteristicUuid.Equals(characteristic.Uuid))
            {
                var data = characteristic.GetValue();

                var str = System.Text.Encoding.UTF8.GetString(data);

                var index = str.IndexOf('m');
                // An 'm' that is missing (-1) or falls inside the five-character prefix makes the
                // value unusable.
                if (index < 5) return;

                // Keeps only the text before the first 'm'.
                var result = str.Remove(index);

                float distance;
                // Skips the prefix. For example, "xxxxx1.234m" gives "1.234", broadcast as 1234.
                if (float.TryParse(result.Substring(5, result.Length - 5), out distance))
                {
                    BroadcastMeasurement(new MeasureData(distance * 1000));
                }
            }
        }
    }
}
