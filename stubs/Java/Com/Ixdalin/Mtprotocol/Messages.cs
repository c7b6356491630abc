// Stand-in for the MT protocol library's messages (com.ixdalin.mtprotocol...message): the sync, EDC and EDCT messages
// the app sends and reads, with the payloads of the stand-in's framing (MtFrames).
using System;
using System.Globalization;
using Java.Interop;

namespace JavaSide.Ixdalin.Mtprotocol
{
    /// <summary>com.ixdalin.mtprotocol.MtMessage.</summary>
    [JniTypeSignature("com/ixdalin/mtprotocol/MtMessage")]
    public interface IMtMessage
    {
    }

    [JniTypeSignature("com/ixdalin/mtprotocol/glm100C/message/sync/SyncOutputMessage")]
    public class SyncOutputMessage : IMtMessage
    {
        public int SyncControl { get; set; }
        public int Mode { get; set; }
        public int DistReference { get; set; }
        public int AngleReference { get; set; }
        public int SwitchMode { get; set; }
        public int SignalOperation { get; set; }

        internal byte[] Payload() => MtFrames.Pack(w =>
        {
            w.Write((byte)SyncControl); w.Write((byte)Mode); w.Write((byte)DistReference);
            w.Write((byte)AngleReference); w.Write((byte)SwitchMode); w.Write((byte)SignalOperation);
        });
    }

    [JniTypeSignature("com/ixdalin/mtprotocol/glm100C/message/sync/SyncInputMessage")]
    public class SyncInputMessage : IMtMessage
    {
        public int Mode { get; set; }
        public int Errors { get; set; }
        public int LaserOn { get; set; }
        public int CalcIndicator { get; set; }
        public int DistReference { get; set; }
        public int AngleReference { get; set; }
        public int ConfigUnits { get; set; }
        public int Temperature { get; set; }
        public int Soc { get; set; }
        public int MeasListIndex { get; set; }
        public float Result { get; set; }
        public float Angle { get; set; }
        public int Timestamp { get; set; }

        internal byte[] Payload() => MtFrames.Pack(w =>
        {
            w.Write((byte)Mode); w.Write((byte)Errors); w.Write((byte)LaserOn); w.Write((byte)CalcIndicator);
            w.Write((byte)DistReference); w.Write((byte)AngleReference); w.Write((byte)ConfigUnits);
            w.Write((byte)Temperature); w.Write((byte)Soc); w.Write((ushort)MeasListIndex);
            w.Write(Result); w.Write(Angle); w.Write(Timestamp);
        });

        internal static SyncInputMessage From(byte[] payload)
        {
            using var r = MtFrames.Unpack(payload);
            return new SyncInputMessage
            {
                Mode = r.ReadByte(), Errors = r.ReadByte(), LaserOn = r.ReadByte(), CalcIndicator = r.ReadByte(),
                DistReference = r.ReadByte(), AngleReference = r.ReadByte(), ConfigUnits = r.ReadByte(),
                Temperature = r.ReadByte(), Soc = r.ReadByte(), MeasListIndex = r.ReadUInt16(),
                Result = r.ReadSingle(), Angle = r.ReadSingle(), Timestamp = r.ReadInt32(),
            };
        }

        public override string ToString() => string.Format(CultureInfo.InvariantCulture,
            "SyncInputMessage [mode={0}, laserOn={1}, result={2}, errors={3}]", Mode, LaserOn, Result, Errors);
    }

    [JniTypeSignature("com/ixdalin/mtprotocol/glm100C/message/edc/EDCOutputMessage")]
    public class EDCOutputMessage : IMtMessage
    {
        public int SyncControl { get; set; }
        public int DevMode { get; set; }
        public int KeypadBypass { get; set; }
        public int RemoteCtrlData { get; set; }

        internal byte[] Payload() => MtFrames.Pack(w =>
        {
            w.Write((byte)SyncControl); w.Write((byte)DevMode); w.Write((byte)KeypadBypass); w.Write((byte)RemoteCtrlData);
        });
    }

    [JniTypeSignature("com/ixdalin/mtprotocol/glm100C/message/edc/EDCInputMessage")]
    public class EDCInputMessage : IMtMessage
    {
        public int DevMode { get; set; }
        public int Status { get; set; }
        public int RefEdge { get; set; }
        public int ConfigUnits { get; set; }
        public int LaserOn { get; set; }
        public int TempStatus { get; set; }
        public int BatLowStatus { get; set; }
        public int MeasID { get; set; }
        public float Result { get; set; }

        internal byte[] Payload() => MtFrames.Pack(w =>
        {
            w.Write((byte)DevMode); w.Write((byte)Status); w.Write((byte)RefEdge); w.Write((byte)ConfigUnits);
            w.Write((byte)LaserOn); w.Write((byte)TempStatus); w.Write((byte)BatLowStatus); w.Write((ushort)MeasID);
            w.Write(Result);
        });

        internal static EDCInputMessage From(byte[] payload)
        {
            using var r = MtFrames.Unpack(payload);
            return new EDCInputMessage
            {
                DevMode = r.ReadByte(), Status = r.ReadByte(), RefEdge = r.ReadByte(), ConfigUnits = r.ReadByte(),
                LaserOn = r.ReadByte(), TempStatus = r.ReadByte(), BatLowStatus = r.ReadByte(), MeasID = r.ReadUInt16(),
                Result = r.ReadSingle(),
            };
        }

        public override string ToString() => string.Format(CultureInfo.InvariantCulture,
            "EDCInputMessage [devMode={0}, result={1}, status={2}]", DevMode, Result, Status);
    }

    [JniTypeSignature("com/ixdalin/mtprotocol/thermo/message/edct/EDCTOutputMessage")]
    public class EDCTOutputMessage : IMtMessage
    {
        public int SyncControl { get; set; }
        public int RemoteMode { get; set; }
        public int RemoteCtrlData { get; set; }

        internal byte[] Payload() => MtFrames.Pack(w =>
        {
            w.Write((byte)SyncControl); w.Write((byte)RemoteMode); w.Write((byte)RemoteCtrlData);
        });
    }

    [JniTypeSignature("com/ixdalin/mtprotocol/thermo/message/edct/EDCTInputMessage")]
    public class EDCTInputMessage : IMtMessage
    {
        public int DevMode { get; set; }
        public int PacketNum { get; set; }
        public int MeasID { get; set; }
        public int WarnHumidity { get; set; }
        public int WarnAmbTemp { get; set; }
        public int WarnDewPoint { get; set; }
        public int Alarms { get; set; }
        public int Reserved { get; set; }
        public float Result { get; set; }

        internal byte[] Payload() => MtFrames.Pack(w =>
        {
            w.Write((byte)DevMode); w.Write((byte)PacketNum); w.Write((ushort)MeasID); w.Write((byte)WarnHumidity);
            w.Write((byte)WarnAmbTemp); w.Write((byte)WarnDewPoint); w.Write((byte)Alarms); w.Write((byte)Reserved);
            w.Write(Result);
        });

        internal static EDCTInputMessage From(byte[] payload)
        {
            using var r = MtFrames.Unpack(payload);
            return new EDCTInputMessage
            {
                DevMode = r.ReadByte(), PacketNum = r.ReadByte(), MeasID = r.ReadUInt16(), WarnHumidity = r.ReadByte(),
                WarnAmbTemp = r.ReadByte(), WarnDewPoint = r.ReadByte(), Alarms = r.ReadByte(), Reserved = r.ReadByte(),
                Result = r.ReadSingle(),
            };
        }

        public override string ToString() => string.Format(CultureInfo.InvariantCulture,
            "EDCTInputMessage [packetNum={0}, result={1}]", PacketNum, Result);
    }

    /// <summary>com.ixdalin.mtprotocol.MtProtocol.MTProtocolEvent.</summary>
    [JniTypeSignature("com/ixdalin/mtprotocol/MtProtocol$MTProtocolEvent")]
    public interface IMtProtocolEvent
    {
    }

    [JniTypeSignature("com/ixdalin/mtprotocol/glm100C/event/MtProtocolReceiveMessageEvent")]
    public class MtProtocolReceiveMessageEvent : IMtProtocolEvent
    {
        public MtProtocolReceiveMessageEvent(object message) { Message = message; }

        public object Message { get; }
    }

    [JniTypeSignature("com/ixdalin/mtprotocol/glm100C/event/MtProtocolFatalErrorEvent")]
    public class MtProtocolFatalErrorEvent : IMtProtocolEvent
    {
    }

    [JniTypeSignature("com/ixdalin/mtprotocol/glm100C/event/MtProtocolRequestTimeoutEvent")]
    public class MtProtocolRequestTimeoutEvent : IMtProtocolEvent
    {
    }
}
