// Stand-in for the MT protocol library's framing (com.ixdalin.mtprotocol): how messages travel as bytes between the
// app's protocol replacement (MtProtocolImpl) and the stand-in meter (Android.Bluetooth.LaserMeter, "Ixdalin ...").
// Written from the binding's frame constants, not from the library: a request is [frame mode 192][command][length]
// [payload][CRC-8], a response is [status][length][payload][CRC-8]; numbers are little-endian.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace JavaSide.Ixdalin.Mtprotocol
{
    public static class MtFrames
    {
        public const byte FrameModeLongReqLongResp = 192;
        public const byte StatusSuccess = 0;
        public const byte StatusChecksumError = 3;
        public const byte StatusCmdUnknown = 4;

        // The commands of the messages the app sends and reads.
        public const byte CmdSync = 0x55;
        public const byte CmdEdc = 0x56;
        public const byte CmdEdct = 0x57;

        /// <summary>CRC-8 (polynomial 0x07) over the frame without its last byte.</summary>
        public static byte Crc8(IEnumerable<byte> bytes)
        {
            byte crc = 0;
            foreach (var b in bytes)
            {
                crc ^= b;
                for (int i = 0; i < 8; i++)
                    crc = (byte)((crc & 0x80) != 0 ? (crc << 1) ^ 0x07 : crc << 1);
            }
            return crc;
        }

        public static byte[] Request(byte command, byte[] payload) => Seal(new[] { FrameModeLongReqLongResp, command, (byte)payload.Length }.Concat(payload));

        public static byte[] Response(byte status, byte[] payload) => Seal(new[] { status, (byte)payload.Length }.Concat(payload));

        static byte[] Seal(IEnumerable<byte> frame)
        {
            var bytes = frame.ToList();
            bytes.Add(Crc8(bytes));
            return bytes.ToArray();
        }

        /// <summary>A received frame: Command is null for a response.</summary>
        public sealed class Frame
        {
            public byte? Command;
            public byte Status;
            public byte[] Payload;
            public bool ChecksumOk;
        }

        /// <summary>Collects bytes as they arrive and gives each whole frame once.</summary>
        public sealed class Reader
        {
            readonly List<byte> buffer = new List<byte>();

            public void Reset() => buffer.Clear();

            public List<Frame> Add(byte[] data, int count)
            {
                buffer.AddRange(data.Take(count));
                var frames = new List<Frame>();
                while (buffer.Count > 0)
                {
                    bool request = buffer[0] >= FrameModeLongReqLongResp;
                    int head = request ? 3 : 2;
                    if (buffer.Count < head)
                        break;
                    int total = head + buffer[head - 1] + 1;
                    if (buffer.Count < total)
                        break;
                    var frame = buffer.Take(total).ToArray();
                    buffer.RemoveRange(0, total);
                    frames.Add(new Frame
                    {
                        Command = request ? frame[1] : (byte?)null,
                        Status = request ? StatusSuccess : frame[0],
                        Payload = frame.Skip(head).Take(total - head - 1).ToArray(),
                        ChecksumOk = Crc8(frame.Take(total - 1)) == frame[total - 1],
                    });
                }
                return frames;
            }
        }

        // --- payloads

        internal static byte[] Pack(Action<BinaryWriter> write)
        {
            var ms = new MemoryStream();
            using (var w = new BinaryWriter(ms))
                write(w);
            return ms.ToArray();
        }

        internal static BinaryReader Unpack(byte[] payload) => new BinaryReader(new MemoryStream(payload));

        /// <summary>The frame that carries an outgoing message, or null for a message the stand-in does not frame.</summary>
        public static byte[] Encode(object message) => message switch
        {
            SyncOutputMessage m => Request(CmdSync, m.Payload()),
            EDCOutputMessage m => Request(CmdEdc, m.Payload()),
            EDCTOutputMessage m => Request(CmdEdct, m.Payload()),
            _ => null,
        };

        /// <summary>The message a frame carries, by its command (a response answers the pending request's command).</summary>
        public static object Decode(byte command, byte[] payload) => command switch
        {
            CmdSync => SyncInputMessage.From(payload),
            CmdEdc => EDCInputMessage.From(payload),
            CmdEdct => EDCTInputMessage.From(payload),
            _ => null,
        };

        public static bool Known(byte command) => command == CmdSync || command == CmdEdc || command == CmdEdct;

        // --- the stand-in meter's side

        /// <summary>The stand-in meter of this protocol: it answers a request with its current reading and, once
        /// the app has turned sync on, sends each new reading as a single measurement.</summary>
        public static class Meter
        {
            static readonly object gate = new object();
            static byte command = CmdSync;
            static float last;

            /// <summary>Gives the stand-in meters of this protocol their byte format.</summary>
            public static void Attach()
            {
                foreach (var meter in Android.Bluetooth.LaserMeter.Meters.Where(m => m.Name.StartsWith("Ixdalin", StringComparison.OrdinalIgnoreCase)))
                {
                    meter.Encode ??= metres => Reading((float)metres);
                    meter.Reply ??= Reply;
                }
            }

            static byte[] Payload(byte cmd, float metres) => cmd switch
            {
                CmdEdc => new EDCInputMessage { DevMode = 1, Result = metres }.Payload(),
                CmdEdct => new EDCTInputMessage { PacketNum = 1, Result = metres }.Payload(),
                _ => new SyncInputMessage { Mode = 1, LaserOn = 0, Result = metres }.Payload(),
            };

            static byte[] Reading(float metres)
            {
                lock (gate)
                {
                    last = metres;
                    return Request(command, Payload(command, metres));
                }
            }

            static byte[] Reply(byte[] written)
            {
                var frames = new Reader().Add(written, written.Length);
                var request = frames.FirstOrDefault(f => f.Command != null);
                if (request == null)
                    return null;
                if (!request.ChecksumOk)
                    return Response(StatusChecksumError, Array.Empty<byte>());
                if (!Known(request.Command.Value))
                    return Response(StatusCmdUnknown, Array.Empty<byte>());
                lock (gate)
                {
                    command = request.Command.Value;
                    return Response(StatusSuccess, Payload(command, last));
                }
            }
        }
    }
}
