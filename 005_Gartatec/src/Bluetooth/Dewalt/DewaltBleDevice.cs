/*
 * Reads lengths from a laser meter that may expose either an alternate service or the base one.
 * After discovery the alternate service is tried first, and the base path is used only when it is
 * absent. Each notification is decoded as ASCII text, and the way it is framed depends on which
 * characteristic sent it. A parsed value is broadcast as a measurement.
 */
using Android.Bluetooth;
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Gartatec.Bluetooth.Dewalt
{
    public class DewaltBleDevice : CommonBleDevice
    {

        private const string DW165S_HEAD = "<DT";
        private const string DW165S_TAIL = ">";

        /// <summary>
        /// The alternate service and characteristic are used only when discovery finds them;
        /// otherwise the overridden base UUIDs apply.
        /// </summary>
        private Java.Util.UUID DW165SServiceUuid => Java.Util.UUID.FromString("0000face-0000-1000-8000-00805f9b34fb");

        private Java.Util.UUID DW165SChastrcteristicUuid => Java.Util.UUID.FromString("0000fff2-0000-1000-8000-00805f9b34fb");


        protected override Java.Util.UUID ServiceUuid => Java.Util.UUID.FromString("ffffface-0000-0000-0000-004e00570049");

        protected override Java.Util.UUID ChastrcteristicUuid => Java.Util.UUID.FromString("fffffff2-0000-0000-0000-004e00570049");

        protected override Java.Util.UUID DescriptorUuid => Java.Util.UUID.FromString("00002902-0000-1000-8000-00805f9b34fb");

        public DewaltBleDevice(BluetoothDevice device) : base(device)
        {
        }

        protected override void OnServicesDiscovered(BluetoothGatt gatt, GattStatus status)
        {
            // Searches the discovered services directly instead of using GetCharacteristic, which
            // knows only the base UUIDs.
            var dw165sService = gatt.Services.FirstOrDefault(s => DW165SServiceUuid.Equals(s.Uuid));
            if (dw165sService == null)
            {
                base.OnServicesDiscovered(gatt, status);
                return;
            }

            var characteristic = dw165sService.Characteristics.FirstOrDefault(c => DW165SChastrcteristicUuid.Equals(c.Uuid));
            // The alternate service exists but lacks the expected characteristic, so the
            // connection is marked Failed without trying the base service.
            if (characteristic == null) { BleConnectionState = BleConnectionState.Failed; return; }

            var descriptor = GetDescriptor(characteristic);
            if (descriptor == null) { BleConnectionState = BleConnectionState.Failed; return; }

            Task.Run(async () =>
            {
                await Task.Delay(500);
                var flag = EnableNotification(gatt, characteristic, descriptor);
                BleConnectionState = flag ? BleConnectionState.Connected : BleConnectionState.Failed;
            });
        }

        protected override void OnCharacteristicChanged(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic)
        {
            // A null length means the frame could not be decoded, and nothing is broadcast.
            var length = GetLengthFromCharacteristic(characteristic);
            if (length != null)
            {
                BroadcastMeasurement(new MeasureData((double)length));
            }
        }


        private float? GetLengthFromCharacteristic(BluetoothGattCharacteristic characteristic)
        {
            var bytes = characteristic.GetValue();
            // Values shorter than three bytes are dropped before decoding.
            if (bytes.Length < 3) return null;

            var str = Encoding.ASCII.GetString(bytes);
            if (ChastrcteristicUuid.Equals(characteristic.Uuid))
            {
                // Drops the first and last character and keeps the rest unscaled. For example,
                // "a12.5b" becomes "12.5". Parsing uses the current culture's number format.
                str = str.Substring(1, str.Length - 1 - 1);
                if (float.TryParse(str, out float result))
                {
                    return result;
                }
            }
            else if (DW165SChastrcteristicUuid.Equals(characteristic.Uuid))
            {
                // Head and tail are matched ignoring case.
                if (str.StartsWith(DW165S_HEAD, StringComparison.OrdinalIgnoreCase) && str.EndsWith(DW165S_TAIL, StringComparison.OrdinalIgnoreCase))
                {
                    // Removes the three-character head and the one-character tail, so "<DT1.234>"
                    // gives "1.234", returned as 1234 after the ×1000 scaling.
                    str = str.Substring(3, str.Length - 1 - 3);
                    if (float.TryParse(str, out float result))
                    {
                        return result * 1000;
                    }
                }
            }

            return null;
        }
    }
}
