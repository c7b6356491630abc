/*
 * Gathers notification fragments from one characteristic into a buffer. Once 100 ms pass without a
 * new fragment, it decodes the whole buffer as one MeazorData frame. Every fragment cancels and
 * replaces the pending timer, so only the last one in a burst triggers decoding. The result is
 * broadcast as a distance or a list of room points, and the buffer is then cleared.
 */
using Android.Bluetooth;
using System;
using System.Collections.Generic;

namespace Gartatec.Bluetooth.Meazor
{
    public class MeazorBleDevice : CommonBleDevice
    {
        protected override Java.Util.UUID ServiceUuid => Java.Util.UUID.FromString("0000fff0-0000-1000-8000-00805f9b34fb");

        protected override Java.Util.UUID ChastrcteristicUuid => Java.Util.UUID.FromString("0000fff2-0000-1000-8000-00805f9b34fb");

        protected override Java.Util.UUID DescriptorUuid => Java.Util.UUID.FromString("00002902-0000-1000-8000-00805f9b34fb");

        /// <summary>
        /// The pending debounce timer, or null when none is scheduled.
        /// </summary>
        private Java.Util.Timer _receiveDataTimer = null;

        /// <summary>
        /// Bytes received since the last decode; cleared after each decode attempt.
        /// </summary>
        private readonly List<byte> _receivedData = new List<byte>();

        public MeazorBleDevice(BluetoothDevice device) : base(device)
        {
        }

        protected override void OnCharacteristicChanged(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic)
        {
            if (ChastrcteristicUuid.Equals(characteristic.Uuid))
            {
                _receivedData.AddRange(characteristic.GetValue());

                // A canceled Java Timer cannot be scheduled again, so a new one is made for each
                // fragment.
                _receiveDataTimer?.Cancel();
                _receiveDataTimer = new Java.Util.Timer();
                _receiveDataTimer.Schedule(new ReceiveDataTimerTask(() =>
                {
                    // Canceling after the single run ends the timer's background thread.
                    _receiveDataTimer.Cancel();
                    _receiveDataTimer = null;

                    MeasureData data = null;
                    // Malformed content, such as bad hex or a frame too short for its counts,
                    // throws while parsing, and is treated as no data.
                    try
                    {
                        data = GetMeasureData(_receivedData.ToArray());
                    }
                    catch (Exception)
                    {
                        data = null;
                    }
                    if (data != null) BroadcastMeasurement(data);
                    // The buffer is cleared whether or not decoding succeeded, so one bad frame is
                    // not joined to the next.
                    _receivedData.Clear();
                }), 100);
            }
        }

        private MeasureData GetMeasureData(byte[] bytes)
        {
            // Create returns null for an empty buffer, a wrong head, an unknown type or the wrong
            // length.
            var meazorData = MeazorData.Create(bytes);
            if (meazorData == null) return null;

            switch (meazorData.No)
            {
                case MeazorData.NO_ROLLER:
                case MeazorData.NO_LASER:
                    return new MeasureData(meazorData.GetDistance());
                case MeazorData.NO_ROOM:
                    return new MeasureData(meazorData.GetRoomPoints());
                default:
                    return null;
            }
        }

        /// <summary>
        /// Adapts a .NET Action to Java's TimerTask so the lambda can be scheduled.
        /// </summary>
        private class ReceiveDataTimerTask : Java.Util.TimerTask
        {
            private readonly Action _action = null;

            public ReceiveDataTimerTask(Action action)
            {
                _action = action;
            }
            public override void Run()
            {
                _action?.Invoke();
            }
        }
    }
}
