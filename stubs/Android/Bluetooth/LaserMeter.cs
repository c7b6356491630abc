// Stand-in for the laser meters a phone would reach over Bluetooth (not part of the Android API): one meter of
// each kind the app reads, found by a scan (LE) or paired (serial link). The host's `meter VALUE` calls Send,
// and every connected meter that was asked to notify sends the reading in its own byte format; `meter room X,Y ...`
// calls SendRoom: a meter that measures rooms (the Meazor) sends the outline of corners it measured.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Android.Bluetooth
{
    public static class LaserMeter
    {
        public sealed class Profile
        {
            public string Name { get; init; }

            public string Address { get; init; }

            // The GATT service and the characteristic that notifies readings; null for a serial (RFCOMM) meter.
            public Java.Util.UUID Service { get; init; }

            public Java.Util.UUID Characteristic { get; init; }

            // A reading in metres, as the bytes the meter sends; null while nothing can frame it.
            public Func<double, byte[]> Encode { get; set; }

            // A room outline (corners in metres, x to the right and y up from the meter's place) as the bytes the
            // meter sends; null for a meter that measures no rooms.
            public Func<IList<(double X, double Y)>, byte[]> EncodeRoom { get; init; }

            // The meter's answer to bytes the app writes to it; null: no answer.
            public Func<byte[], byte[]> Reply { get; set; }
        }

        private static readonly List<object> links = new List<object>();

        private static Java.Util.UUID Uuid(string s) => Java.Util.UUID.FromString(s);

        private static string Metres(double m) => m.ToString("0.000", CultureInfo.InvariantCulture);

        public static readonly IReadOnlyList<Profile> Meters = new[]
        {
            // A little-endian 32-bit float, metres.
            new Profile
            {
                Name = "DISTO D2 1234", Address = "00:11:22:33:44:01",
                Service = Uuid("3ab10100-f831-4395-b29d-570977d5bf94"), Characteristic = Uuid("3ab10101-f831-4395-b29d-570977d5bf94"),
                Encode = m => BitConverter.GetBytes((float)m),
            },
            // ASCII "<DT", metres, ">".
            new Profile
            {
                Name = "DW0165s", Address = "00:11:22:33:44:02",
                Service = Uuid("0000face-0000-1000-8000-00805f9b34fb"), Characteristic = Uuid("0000fff2-0000-1000-8000-00805f9b34fb"),
                Encode = m => Encoding.ASCII.GetBytes("<DT" + Metres(m) + ">"),
            },
            // Metres with the unit "m", then three characters that the app drops.
            new Profile
            {
                Name = "Mileseey R2B", Address = "00:11:22:33:44:03",
                Service = Uuid("0000ffb0-0000-1000-8000-00805f9b34fb"), Characteristic = Uuid("0000ffb2-0000-1000-8000-00805f9b34fb"),
                Encode = m => Encoding.UTF8.GetBytes(Metres(m) + "m   "),
            },
            // A five-character prefix, metres, "m".
            new Profile
            {
                Name = "Dobiy D5", Address = "00:11:22:33:44:04",
                Service = Uuid("0000ffe0-0000-1000-8000-00805f9b34fb"), Characteristic = Uuid("0000ffe1-0000-1000-8000-00805f9b34fb"),
                Encode = m => Encoding.UTF8.GetBytes("DATA:" + Metres(m) + "m"),
            },
            // An 18-character hex frame: "AB", type "02" (laser), four reserved, millimetres in eight, a check code
            // (the app does not check it).
            new Profile
            {
                Name = "Meazor 3D", Address = "00:11:22:33:44:05",
                Service = Uuid("0000fff0-0000-1000-8000-00805f9b34fb"), Characteristic = Uuid("0000fff2-0000-1000-8000-00805f9b34fb"),
                Encode = m => Encoding.ASCII.GetBytes("AB020000" + ((int)Math.Round(m * 1000)).ToString("X8") + "00"),
                // "AB", type "03" (room), the corner count three times, then for each corner two reserved, the
                // angle in tenths of a degree (clockwise from x, as the app reads it) in four and millimetres in
                // eight, a check code.
                EncodeRoom = corners => Encoding.ASCII.GetBytes("AB03" + string.Concat(Enumerable.Repeat(corners.Count.ToString("X2"), 3))
                    + string.Concat(corners.Select(c => "00"
                        + ((int)Math.Round((Math.Atan2(-c.Y, c.X) * 180 / Math.PI + 360) % 360 * 10)).ToString("X4")
                        + ((int)Math.Round(Math.Sqrt(c.X * c.X + c.Y * c.Y) * 1000)).ToString("X8"))) + "00"),
            },
            // A serial meter speaking the MT protocol: its frames come from the protocol's replacement, which sets
            // Encode and Reply.
            new Profile { Name = "Ixdalin GLM100C", Address = "00:11:22:33:44:06" },
        };

        // Whether a meter is connected (it may not have been asked to notify yet).
        public static bool Linked
        {
            get { lock (links) return links.Count > 0; }
        }

        // Sends a reading (metres) from every connected meter; returns how many sent it.
        public static int Send(double metres) => Send(meter => meter.Encode?.Invoke(metres));

        // Sends a room outline from every connected meter that measures rooms; returns how many sent it.
        public static int SendRoom(IList<(double X, double Y)> corners) => Send(meter => meter.EncodeRoom?.Invoke(corners));

        private static int Send(Func<Profile, byte[]> encode)
        {
            object[] open;
            lock (links) open = links.ToArray();
            int sent = 0;
            foreach (var link in open)
            {
                var meter = (link as BluetoothGatt)?.Device.Meter ?? (link as BluetoothSocket)?.Meter;
                var bytes = meter == null ? null : encode(meter);
                if (bytes == null) continue;
                if (link is BluetoothGatt gatt ? gatt.Send(bytes) : ((BluetoothSocket)link).Send(bytes)) sent++;
            }
            return sent;
        }

        internal static void Open(object link)
        {
            lock (links) if (!links.Contains(link)) links.Add(link);
        }

        internal static void Close(object link)
        {
            lock (links) links.Remove(link);
        }
    }
}
