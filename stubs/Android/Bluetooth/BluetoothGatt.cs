// Stand-in for the Android host: BluetoothGatt and BluetoothGattCallback, a GATT client of a stand-in laser meter.
// As on a phone, the callbacks come later on another thread, in order, and none after Close.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Android.Bluetooth
{
    public sealed class BluetoothGatt : Java.Lang.Object
    {
        private readonly BluetoothDevice device;
        private readonly BluetoothGattCallback callback;
        private readonly List<BluetoothGattService> services = new List<BluetoothGattService>();
        private Task queue = Task.CompletedTask;
        private bool closed;

        internal BluetoothGatt(BluetoothDevice device, BluetoothGattCallback callback)
        {
            this.device = device;
            this.callback = callback;
        }

        public BluetoothDevice Device => device;

        public IList<BluetoothGattService> Services
        {
            get { lock (services) return services.ToList(); }
        }

        internal void Connect()
        {
            LaserMeter.Open(this);
            // The stub links at once and only ever reports Success, where Android may fail a
            // connection or report other statuses.
            Post(() => callback?.OnConnectionStateChange(this, GattStatus.Success, ProfileState.Connected));
        }

        public bool DiscoverServices()
        {
            Post(() =>
            {
                lock (services)
                {
                    services.Clear();
                    if (device.Meter.Service != null)
                        services.Add(new BluetoothGattService(device.Meter.Service, device.Meter.Characteristic));
                }
                callback?.OnServicesDiscovered(this, GattStatus.Success);
            });
            return true;
        }

        public BluetoothGattService GetService(Java.Util.UUID uuid) => Services.FirstOrDefault(s => s.Uuid.Equals(uuid));

        public bool SetCharacteristicNotification(BluetoothGattCharacteristic characteristic, bool enable)
        {
            if (characteristic == null) return false;
            characteristic.Notifying = enable;
            return true;
        }

        /// <summary>
        /// This stub accepts every non-null descriptor even while an earlier request awaits its
        /// callback, where Android returns false until that callback has come.
        /// </summary>
        public bool WriteDescriptor(BluetoothGattDescriptor descriptor)
        {
            if (descriptor == null) return false;
            Post(() => callback?.OnDescriptorWrite(this, descriptor, GattStatus.Success));
            return true;
        }

        public bool WriteCharacteristic(BluetoothGattCharacteristic characteristic)
        {
            if (characteristic == null) return false;
            var written = characteristic.GetValue();
            Post(() =>
            {
                callback?.OnCharacteristicWrite(this, characteristic, GattStatus.Success);
                var reply = device.Meter.Reply?.Invoke(written);
                if (reply != null) Notify(characteristic, reply);
            });
            return true;
        }

        public void Disconnect()
        {
            LaserMeter.Close(this);
            Post(() => callback?.OnConnectionStateChange(this, GattStatus.Success, ProfileState.Disconnected));
        }

        public void Close()
        {
            LaserMeter.Close(this);
            closed = true;
        }

        // The meter sends a reading: every characteristic whose notifications or indications are on gets it.
        internal bool Send(byte[] value)
        {
            var targets = Services.SelectMany(s => s.Characteristics).Where(c => c.Notifying && c.Subscribed).ToList();
            foreach (var characteristic in targets)
                Post(() => Notify(characteristic, value));
            return targets.Count > 0;
        }

        private void Notify(BluetoothGattCharacteristic characteristic, byte[] value)
        {
            characteristic.SetValue(value);
            callback?.OnCharacteristicChanged(this, characteristic);
        }

        private void Post(Action action)
        {
            lock (this)
            {
                queue = queue.ContinueWith(_ =>
                {
                    if (closed) return;
                    try { action(); }
                    catch (Exception e) { Console.Error.WriteLine("bluetooth callback failed: " + e); }
                }, TaskScheduler.Default);
            }
        }
    }

    public abstract class BluetoothGattCallback : Java.Lang.Object
    {
        public virtual void OnConnectionStateChange(BluetoothGatt gatt, GattStatus status, ProfileState newState) { }
        public virtual void OnServicesDiscovered(BluetoothGatt gatt, GattStatus status) { }
        public virtual void OnDescriptorWrite(BluetoothGatt gatt, BluetoothGattDescriptor descriptor, GattStatus status) { }
        public virtual void OnCharacteristicRead(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic, GattStatus status) { }
        public virtual void OnCharacteristicWrite(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic, GattStatus status) { }
        public virtual void OnCharacteristicChanged(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic) { }
        public virtual void OnMtuChanged(BluetoothGatt gatt, int mtu, GattStatus status) { }
    }
}
