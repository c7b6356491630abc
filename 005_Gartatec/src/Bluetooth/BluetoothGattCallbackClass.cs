/*
 * Adapts Android's BluetoothGattCallback to settable delegates. Each override first runs the base
 * implementation and then forwards the same arguments unchanged to its matching Action, doing
 * nothing when that Action is unset. An instance given to a GATT connection receives all its
 * events, and users assign only the handlers they need.
 */
using System;
using Android.Bluetooth;
using Android.Runtime;

namespace Gartatec.Bluetooth
{
    public class BluetoothGattCallbackClass : BluetoothGattCallback
    {
        public Action<BluetoothGatt, GattStatus, ProfileState> OnConnectionStateChangeAction { get; set; }
        public Action<BluetoothGatt, GattStatus> OnServicesDiscoveredAction { get; set; }
        public Action<BluetoothGatt, BluetoothGattDescriptor, GattStatus> OnDescriptorWriteAction { get; set; }
        public Action<BluetoothGatt, BluetoothGattCharacteristic, GattStatus> OnCharacteristicReadAction { get; set; }
        public Action<BluetoothGatt, BluetoothGattCharacteristic> OnCharacteristicChangedAction { get; set; }

        /// <summary>
        /// A public field rather than a property, but assigned and invoked the same way as the
        /// others.
        /// </summary>
        public Action<BluetoothGatt, BluetoothGattCharacteristic, GattStatus> OnCharacteristicWriteAction;

        public Action<BluetoothGatt, int, GattStatus> OnMtuChangedAction { get; set; }

        /// <summary>
        /// status tells whether the operation succeeded and newState gives the link state, as
        /// Android reports them.
        /// </summary>
        public override void OnConnectionStateChange(BluetoothGatt gatt, [GeneratedEnum] GattStatus status, [GeneratedEnum] ProfileState newState)
        {
            base.OnConnectionStateChange(gatt, status, newState);
            OnConnectionStateChangeAction?.Invoke(gatt, status, newState);
        }

        /// <summary>
        /// Fires once service discovery finishes; only after it do the gatt's services and
        /// characteristics become available.
        /// </summary>
        public override void OnServicesDiscovered(BluetoothGatt gatt, [GeneratedEnum] GattStatus status)
        {
            base.OnServicesDiscovered(gatt, status);
            OnServicesDiscoveredAction?.Invoke(gatt, status);
        }

        public override void OnDescriptorWrite(BluetoothGatt gatt, BluetoothGattDescriptor descriptor, GattStatus status)
        {
            base.OnDescriptorWrite(gatt, descriptor, status);
            OnDescriptorWriteAction?.Invoke(gatt, descriptor, status);
        }

        public override void OnCharacteristicRead(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic, GattStatus status)
        {
            base.OnCharacteristicRead(gatt, characteristic, status);
            OnCharacteristicReadAction?.Invoke(gatt, characteristic, status);
        }

        /// <summary>
        /// Fires for notifications or indications from the remote device; the characteristic
        /// carries the new value.
        /// </summary>
        public override void OnCharacteristicChanged(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic)
        {
            base.OnCharacteristicChanged(gatt, characteristic);
            OnCharacteristicChangedAction?.Invoke(gatt, characteristic);
        }

        public override void OnCharacteristicWrite(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic, [GeneratedEnum] GattStatus status)
        {
            base.OnCharacteristicWrite(gatt, characteristic, status);
            OnCharacteristicWriteAction?.Invoke(gatt, characteristic, status);
        }

        /// <summary>
        /// mtu is the negotiated size in bytes, with status reporting whether the request
        /// succeeded.
        /// </summary>
        public override void OnMtuChanged(BluetoothGatt gatt, int mtu, [GeneratedEnum] GattStatus status)
        {
            base.OnMtuChanged(gatt, mtu, status);
            OnMtuChangedAction?.Invoke(gatt, mtu, status);
        }
    }
}
