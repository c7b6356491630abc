/*
 * Subscribes to one characteristic with indications instead of notifications and reads each value
 * as a little-endian 32-bit float scaled by 1000. InsufficientAuthorization is set as Special,
 * which changes how a failed disconnect is handled.
 */
using Android.Bluetooth;
using Android.Content;
using Android.OS;
using System.Linq;
using System.Threading.Tasks;

namespace Gartatec.Bluetooth.Disto
{
    public class DistoBleDevice : CommonBleDevice
    {
        protected override Java.Util.UUID ServiceUuid => Java.Util.UUID.FromString("3ab10100-f831-4395-b29d-570977d5bf94");
        protected override Java.Util.UUID ChastrcteristicUuid => Java.Util.UUID.FromString("3ab10101-f831-4395-b29d-570977d5bf94");
        protected override Java.Util.UUID DescriptorUuid => Java.Util.UUID.FromString("00002902-0000-1000-8000-00805f9b34fb");

        /// <summary>
        /// With this value, a disconnect reported with InsufficientAuthorization sets Failed and
        /// closes the gatt. The same status with any other profile state leaves the state
        /// unchanged.
        /// </summary>
        public override GattStatus Special => GattStatus.InsufficientAuthorization;

        public DistoBleDevice(BluetoothDevice device) : base(device)
        {
        }

        protected override void OnCharacteristicChanged(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic)
        {
            // Changes from any other characteristic are ignored.
            if (ChastrcteristicUuid.Equals(characteristic.Uuid))
            {
                var data = characteristic.GetValue();
                if (data == null) return;
                float meter;
                // Only the first four bytes are read; any further bytes are ignored.
                var buffer = Java.Nio.ByteBuffer.Wrap(data);
                // A Java ByteBuffer is big-endian by default, so the order must be set before
                // reading. For example, bytes 00 00 C0 3F give 1.5, broadcast as 1500.
                buffer.Order(Java.Nio.ByteOrder.LittleEndian);
                meter = buffer.Float * 1000;

                BroadcastMeasurement(new MeasureData(meter));
            }
        }

        /// <summary>
        /// Same flow as the base handler, except that the descriptor gets the indication value.
        /// </summary>
        protected override void OnServicesDiscovered(BluetoothGatt gatt, GattStatus status)
        {
            if (status != GattStatus.Success) { BleConnectionState = BleConnectionState.Failed; return; }

            var characteristic = GetCharacteristic();
            var descriptor = GetDescriptor(characteristic);
            if (descriptor == null) { BleConnectionState = BleConnectionState.Failed; return; }

            Task.Run(async () =>
            {
                await Task.Delay(500);
                var flag = EnableIndicationValue(gatt, characteristic, descriptor);
                BleConnectionState = flag ? BleConnectionState.Connected : BleConnectionState.Failed;
            });
        }
    }
}
