// Stand-in for the Android host: the GATT service, characteristic and descriptor (client configuration) of a stand-in meter.
using System.Collections.Generic;
using System.Linq;

namespace Android.Bluetooth
{
    public sealed class BluetoothGattService : Java.Lang.Object
    {
        /// <summary>
        /// Each service here holds one characteristic, which has only the client configuration
        /// descriptor.
        /// </summary>
        internal BluetoothGattService(Java.Util.UUID uuid, Java.Util.UUID characteristic)
        {
            Uuid = uuid;
            Characteristics = new List<BluetoothGattCharacteristic> { new BluetoothGattCharacteristic(characteristic) };
        }

        public Java.Util.UUID Uuid { get; }

        public IList<BluetoothGattCharacteristic> Characteristics { get; }

        public BluetoothGattCharacteristic GetCharacteristic(Java.Util.UUID uuid) => Characteristics.FirstOrDefault(c => c.Uuid.Equals(uuid));
    }

    public sealed class BluetoothGattCharacteristic : Java.Lang.Object
    {
        private static readonly Java.Util.UUID ClientConfiguration = Java.Util.UUID.FromString("00002902-0000-1000-8000-00805f9b34fb");

        private readonly BluetoothGattDescriptor configuration;
        private byte[] value;

        internal BluetoothGattCharacteristic(Java.Util.UUID uuid)
        {
            Uuid = uuid;
            configuration = new BluetoothGattDescriptor(ClientConfiguration);
        }

        public Java.Util.UUID Uuid { get; }

        internal bool Notifying { get; set; }

        // The remote side sends only once its client configuration asks for notifications or indications.
        internal bool Subscribed => configuration.GetValue() is byte[] v && v.Length > 0 && v[0] != 0;

        public BluetoothGattDescriptor GetDescriptor(Java.Util.UUID uuid) => configuration.Uuid.Equals(uuid) ? configuration : null;

        public byte[] GetValue() => value;

        public bool SetValue(byte[] value)
        {
            this.value = value;
            return true;
        }
    }

    public sealed class BluetoothGattDescriptor : Java.Lang.Object
    {
        public static readonly IList<byte> EnableNotificationValue = new byte[] { 0x01, 0x00 };
        public static readonly IList<byte> EnableIndicationValue = new byte[] { 0x02, 0x00 };

        private byte[] value;

        internal BluetoothGattDescriptor(Java.Util.UUID uuid) { Uuid = uuid; }

        public Java.Util.UUID Uuid { get; }

        public byte[] GetValue() => value;

        /// <summary>
        /// Setting this value alone lets the stub's meter send, where on Android the remote device
        /// learns it only through BluetoothGatt.WriteDescriptor.
        /// </summary>
        public bool SetValue(byte[] value)
        {
            this.value = value;
            return true;
        }
    }
}
