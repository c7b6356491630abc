/*
 * Decodes each UTF-8 notification as a reading followed by a unit of m, ft or in. It drops the
 * last three characters and converts the number through Length, so every unit ends on the same
 * scale. Positive results are broadcast. A raw status value is set as Special for failed
 * disconnects.
 */
using Android.Bluetooth;
using Gartatec.Dimensions;
using Gartatec.Fep.Converters;
using System;

namespace Gartatec.Bluetooth.Mileseey
{
    public class MileseeyBleDevice : CommonBleDevice
    {
        protected override Java.Util.UUID ServiceUuid => Java.Util.UUID.FromString("0000FFB0-0000-1000-8000-00805f9b34fb");

        protected override Java.Util.UUID ChastrcteristicUuid => Java.Util.UUID.FromString("0000FFB2-0000-1000-8000-00805f9b34fb");
        protected override Java.Util.UUID DescriptorUuid => Java.Util.UUID.FromString("00002902-0000-1000-8000-00805f9b34fb");

        /// <summary>
        /// As Special, a disconnect reported with this status sets Failed and closes the gatt; any
        /// other failure status only sets Failed.
        /// </summary>
        private const GattStatus ConnectionTerminatedByPeer = (GattStatus)19;

        public override GattStatus Special => ConnectionTerminatedByPeer;

        private const string METER = "m";
        private const string FOOT = "ft";
        private const string INCH = "in";

        public MileseeyBleDevice(BluetoothDevice device) : base(device)
        {
        }

        protected override void OnCharacteristicChanged(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic)
        {
            if (ChastrcteristicUuid.Equals(characteristic.Uuid))
            {
                var data = characteristic.GetValue();

                if (data == null) return;

                var str = System.Text.Encoding.UTF8.GetString(data);
                if (str.Length < 3) return;
                // Drops the last three characters. For example, "1.234mXYZ" becomes "1.234m".
                var result = str.Remove(str.Length - 3);

                var distance = ConvertLength(result);

                // The failure value -1, and also a zero reading, are never broadcast.
                if (distance > 0) BroadcastMeasurement(new MeasureData(distance));
            }
        }

        private float ConvertLength(string str)
        {
            int index = -1;
            string unit = string.Empty;
            // Units are tried in the order m, ft, in, and the first occurrence of the matched unit
            // is used.
            if (str.Contains(METER))
            {
                index = str.IndexOf(METER);
                unit = METER;
            }
            else if (str.Contains(FOOT))
            {
                index = str.IndexOf(FOOT);
                unit = FOOT;
            }
            else if (str.Contains(INCH))
            {
                index = str.IndexOf(INCH);
                unit = INCH;
            }

            // The unit must follow at least one character. Everything from the unit onward is
            // removed before parsing, and -1 is returned on any failure.
            if (index > 0 && float.TryParse(str.Remove(index), out var result))
            {
                var l = Length.FromMeter(-1);
                switch (unit)
                {
                    case METER:
                        l = Length.FromMeter(result);
                        break;
                    case FOOT:
                        // Decimal feet are split into whole feet, whole inches and a fractional
                        // inch. For example, 2.25 gives 2 ft and 3 in with no remainder.
                        var ft = (int)result;
                        var inch = (int)((result - ft) * 12);
                        var remainder = ((result - ft) * 12) - inch;
                        l = Length.FromFeetInchesRemainder((int)result, inch, remainder * LengthConverter.LogicUnitPerInch);
                        break;
                    case INCH:
                        var g_ft = 0;
                        var g_inch = (int)result;
                        var g_remainder = result - g_inch;
                        // For example, 10.5 in gives 0 ft, 10 in, and 0.5 times LogicUnitPerInch
                        // as the remainder.
                        l = Length.FromFeetInchesRemainder(g_ft, g_inch, g_remainder * LengthConverter.LogicUnitPerInch);
                        break;
                }

                return (float)l.Value;
            }

            return -1;
        }
    }
}
