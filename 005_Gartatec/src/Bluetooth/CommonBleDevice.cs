/*
 * Manages one GATT connection to a BLE measuring device and takes it from connect through service
 * discovery to a subscription on one characteristic. Connect opens the gatt with a callback object
 * whose actions point at the virtual handlers below. A successful connect starts discovery.
 * Discovery looks up the characteristic and descriptor from the subclass UUIDs, then after a 500
 * ms pause enables notifications and sets Connected or Failed. Subclasses supply the three UUIDs
 * and the decoding in OnCharacteristicChanged, and may override Special to change how a failed
 * status is handled.
 */
using Android.Bluetooth;
using Android.Content;
using Android.OS;
using Android.Runtime;
using System.Linq;
using System.Threading.Tasks;

namespace Gartatec.Bluetooth
{
    public abstract class CommonBleDevice : BleDevice
    {
        /// <summary>
        /// The open client: Connect sets it, ReleaseGatt clears it, and GetCharacteristic reads it,
        /// so lookups return null once it has been released.
        /// </summary>
        private BluetoothGatt _bluetoothGatt;
        /// <summary>
        /// Built once and reused by every Connect; its actions route platform callbacks into this
        /// instance's handlers.
        /// </summary>
        private readonly BluetoothGattCallbackClass _bluetoothGattCallback;

        public CommonBleDevice(BluetoothDevice device) : base(device)
        {
            DisplayName = device.Name;

            _bluetoothGattCallback = new BluetoothGattCallbackClass
            {
                OnConnectionStateChangeAction = OnConnectionStateChange,
                OnServicesDiscoveredAction = OnServicesDiscovered,
                OnCharacteristicChangedAction = OnCharacteristicChanged,
                OnCharacteristicReadAction = OnCharacteristicRead,
                OnCharacteristicWriteAction = OnCharacteristicWrite,
                OnDescriptorWriteAction = OnDescriptorWrite,
            };
        }

        protected abstract Java.Util.UUID ServiceUuid { get; }

        protected abstract Java.Util.UUID ChastrcteristicUuid { get; }

        protected abstract Java.Util.UUID DescriptorUuid { get; }

        protected abstract void OnCharacteristicChanged(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic);

        /// <summary>
        /// A non-success status that OnConnectionStateChange handles apart from other failures. The
        /// default is Success, which the failure branch can never match, so in the base class every
        /// failed status just sets Failed.
        /// </summary>
        public virtual GattStatus Special => GattStatus.Success;

        public override bool Connect(Context context)
        {
            // Closing any earlier client first keeps a repeated Connect from leaving two gatt
            // connections open.
            ReleaseGatt();

            BleConnectionState = BleConnectionState.Connecting;

            // The overload with a transport argument exists from API 23 and forces the LE
            // transport; older versions use the default overload.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
            {
                _bluetoothGatt = Device.ConnectGatt(context, false, _bluetoothGattCallback, BluetoothTransports.Le);
            }
            else
            {
                _bluetoothGatt = Device.ConnectGatt(context, false, _bluetoothGattCallback);
            }

            // Returns true at once; whether the connection succeeds is reported later through
            // BleConnectionState.
            return true;
        }

        public override void Disconnect()
        {
            ReleaseGatt();
            BleConnectionState = BleConnectionState.Disconnected;
        }

        /// <summary>
        /// A second call does nothing, because the field is null after the first.
        /// </summary>
        private void ReleaseGatt()
        {
            if (_bluetoothGatt != null)
            {
                _bluetoothGatt.Disconnect();
                _bluetoothGatt.Close();
                _bluetoothGatt = null;
            }
        }


        protected virtual void OnConnectionStateChange(BluetoothGatt gatt, GattStatus status, ProfileState profileState)
        {
            if (status == GattStatus.Success)
            {
                switch (profileState)
                {
                    // Connected is set here, before notifications are on; OnServicesDiscovered
                    // sets it again or replaces it with Failed.
                    case ProfileState.Connected:
                        BleConnectionState = BleConnectionState.Connected;
                        gatt.DiscoverServices();
                        break;
                    case ProfileState.Disconnected:
                        BleConnectionState = BleConnectionState.Disconnected;
                        gatt.Close();
                        break;
                }
            }
            else
            {
                // For the special status, only a Disconnected report counts: it sets Failed and
                // closes the gatt. The same status with any other profile state leaves the state
                // unchanged.
                if (Special == status)
                {
                    if (profileState == ProfileState.Disconnected)
                    {
                        BleConnectionState = BleConnectionState.Failed;
                        gatt.Close();
                    }
                }
                else
                {
                    // Any other failure status sets Failed but does not close the gatt.
                    BleConnectionState = BleConnectionState.Failed;
                }
            }
        }

        protected virtual void OnServicesDiscovered(BluetoothGatt gatt, GattStatus status)
        {
            // On a failed discovery notifications are never enabled, and the state is set to
            // Failed.
            if (status != GattStatus.Success) { BleConnectionState = BleConnectionState.Failed; return; }

            // Reads from the stored client, not the gatt argument. A missing service or
            // characteristic gives null, which GetDescriptor passes on, so the check below covers
            // all three lookups.
            var characteristic = GetCharacteristic();
            var descriptor = GetDescriptor(characteristic);
            if (descriptor == null) { BleConnectionState = BleConnectionState.Failed; return; }

            // The descriptor write runs on a pool thread after 500 ms. Its result only says
            // whether the write request was accepted, not whether the device confirmed it.
            Task.Run(async () =>
            {
                await Task.Delay(500);
                var flag = EnableNotification(gatt, characteristic, descriptor);
                BleConnectionState = flag ? BleConnectionState.Connected : BleConnectionState.Failed;
            });
        }

     
        protected virtual void OnCharacteristicRead(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic, GattStatus status)
        {

        }

        protected virtual void OnCharacteristicWrite(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic, GattStatus status)
        {
           
        }

        protected virtual void OnDescriptorWrite(BluetoothGatt gatt, BluetoothGattDescriptor descriptor, GattStatus status)
        {
    
        }

        protected virtual void OnMtuChanged(BluetoothGatt gatt, int mtu, [GeneratedEnum] GattStatus status)
        {

        }

        protected BluetoothGattCharacteristic GetCharacteristic()
        {
            var service = _bluetoothGatt?.GetService(ServiceUuid);
            return service?.GetCharacteristic(ChastrcteristicUuid);
        }

        protected BluetoothGattDescriptor GetDescriptor(BluetoothGattCharacteristic characteristic)
        {
            if (characteristic == null) return null;

            return characteristic.GetDescriptor(DescriptorUuid);
        }

        /// <summary>
        /// 启用指定特征的通知
        /// </summary>
        /// <param name="gatt">设备的gatt实例</param>
        /// <param name="chara">待启用的特征</param>
        /// <param name="desc">POST通知的描述符</param>
        protected bool EnableIndicationValue(BluetoothGatt gatt, BluetoothGattCharacteristic chara, BluetoothGattDescriptor desc)
        {
            if (gatt == null) return false;

            // The notification is first enabled locally. The descriptor is written only if that
            // succeeds, and a false from either step is returned.
            if (gatt.SetCharacteristicNotification(chara, true))
            {
                // The platform value is a list, so it is copied to an array for SetValue.
                desc.SetValue(BluetoothGattDescriptor.EnableIndicationValue.ToArray());
                return gatt.WriteDescriptor(desc);
            }
            return false;
        }

        /// <summary>
        /// Same steps as EnableIndicationValue, but writes the notification value, so the device
        /// sends unacknowledged notifications instead of indications.
        /// </summary>
        protected bool EnableNotification(BluetoothGatt gatt, BluetoothGattCharacteristic chara, BluetoothGattDescriptor desc)
        {
            if (gatt == null) return false;

            if (gatt.SetCharacteristicNotification(chara, true))
            {
                desc.SetValue(BluetoothGattDescriptor.EnableNotificationValue.ToArray());
                return gatt.WriteDescriptor(desc);
            }
            return false;
        }

    }
}
