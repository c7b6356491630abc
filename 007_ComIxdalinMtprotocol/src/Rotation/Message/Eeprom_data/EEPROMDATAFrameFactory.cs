/*
 * Wraps a Java class that turns a protocol message into a frame, so managed code can call it and
 * managed subclasses can override it. Construction either adopts a Java object that already exists
 * or creates one and stores its handle. CreateFrame passes the message's JNI handle to the Java
 * createFrame method and wraps the Java object it returns as an IMtFrame. When Java calls
 * createFrame on an object whose managed peer overrides it, the runtime reaches the override
 * through the cached delegate from the handler getter and the static n_ callback. Every JNI lookup
 * goes through the shared static _members table, which is keyed by the Java class name.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Rotation.Message.Eeprom_data
{
    /// <summary>
    /// The Register name ties this type to an existing Java class of that name, and
    /// DoNotGenerateAcw means no Java wrapper class is produced for this type itself.
    /// </summary>
    [global::Android.Runtime.Register ("com/ixdalin/mtprotocol/rotation/message/eeprom_data/EEPROMDATAFrameFactory", DoNotGenerateAcw=true)]
    public class EEPROMDATAFrameFactory : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtFrameFactory, global::Com.Ixdalin.Mtprotocol.Glm100C.IMtFrameConstants {
        /// <summary>
        /// Raw JNI handle of the Java class, read from _members; `new` hides the base member of the
        /// same name, so lookups made against this type use this class and not java.lang.Object.
        /// </summary>
        internal static new IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Hands the base class this type's member table, so JNI calls the base makes on this peer
        /// are resolved against this Java class.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        /// <summary>
        /// ThresholdClass and ThresholdType let the base class tell this exact type apart from a
        /// managed subclass; both come from _members, so they always agree with the Java class name
        /// stored there.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// The runtime uses this to wrap a Java object that already exists; transfer says whether
        /// the wrapper takes over the given JNI reference.
        /// </summary>
        protected EEPROMDATAFrameFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

        /// <summary>
        /// Creates the Java object through its no-argument constructor; passing GetType() means a
        /// managed subclass gets an instance of its own Java type.
        /// </summary>
        [global::Android.Runtime.Register (".ctor", "()V", "")]
        public unsafe EEPROMDATAFrameFactory () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A handle is already set when the Java side built this managed peer itself, and
            // creating a second Java object here would leave the peer bound to the wrong one.
            if (Handle != IntPtr.Zero)
                return;

            try {
                // The steps run in a fixed order: allocate the Java object, bind its local
                // reference to this peer, then run the Java constructor, so that calls made during
                // Java construction can find this peer.
                JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
                SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
            } finally {
            }
        }

        /// <summary>
        /// Delegate for the createFrame callback, built on first request and then reused; holding
        /// it in a static field keeps it reachable while Java may still call through it.
        /// </summary>
        static Delegate? cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_;
#pragma warning disable 0169
        /// <summary>
        /// This is the connector named in CreateFrame's Register attribute, which the runtime asks
        /// for when it hooks up a managed subclass that overrides CreateFrame.
        /// </summary>
        static Delegate GetCreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_Handler ()
        {
            if (cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_ == null)
                cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_CreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_);
            return cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_;
        }

        /// <summary>
        /// Java reaches this entry point when createFrame runs on an overriding managed peer. It
        /// finds the managed object for the Java this, wraps the argument without taking its
        /// reference, calls the virtual CreateFrame, and returns a local reference to the result.
        /// </summary>
        static IntPtr n_CreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Rotation.Message.Eeprom_data.EEPROMDATAFrameFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // A null Java message arrives here as null; the `!` only silences the nullable
            // warning.
            var p0 = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtMessage> (native_p0, JniHandleOwnership.DoNotTransfer)!;
            // A null frame from the override becomes a null Java reference.
            IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.CreateFrame (p0));
            return __ret;
        }
#pragma warning restore 0169

        /// <summary>
        /// Binds CreateFrame to the Java method name and signature, and names the connector that
        /// routes Java calls to managed overrides.
        /// </summary>
        [Register ("createFrame", "(Lcom/ixdalin/mtprotocol/MtMessage;)Lcom/ixdalin/mtprotocol/MtFrame;", "GetCreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_Handler")]
        public virtual unsafe global::Com.Ixdalin.Mtprotocol.IMtFrame? CreateFrame (global::Com.Ixdalin.Mtprotocol.IMtMessage? p0)
        {
            // Method name plus JNI signature; _members uses this string as the key for the cached
            // method ID.
            const string __id = "createFrame.(Lcom/ixdalin/mtprotocol/MtMessage;)Lcom/ixdalin/mtprotocol/MtFrame;";
            try {
                var __args = stackalloc JniArgumentValue [1];
                // The message crosses as its JNI handle, so it must be a Java.Lang.Object
                // subclass, or the cast throws InvalidCastException; a null message goes through
                // as a null Java reference.
                __args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                // Dispatch is virtual on the Java side, so if this object is a Java subclass, that
                // subclass's createFrame runs.
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
                // TransferLocalRef hands the returned local reference to the wrapper, which
                // releases it; a null Java result comes back as null.
                return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtFrame> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                // Keeps p0 reachable until the Java call returns, so its peer cannot be collected
                // while Java is still using its handle.
                global::System.GC.KeepAlive (p0);
            }
        }

        /// <summary>
        /// Built once per type and shared by all instances; the string must match the Java class
        /// name, because every class handle and method ID above is resolved from it.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/rotation/message/eeprom_data/EEPROMDATAFrameFactory", typeof (EEPROMDATAFrameFactory));

        /// <summary>
        /// C# consts mirroring the Java static fields named in each Register attribute, from the
        /// constants interface this class implements. Because they are compile-time constants,
        /// their values are copied into calling code when it is built, so callers must be rebuilt
        /// if these values change.
        /// </summary>
        public static class InterfaceConsts {

            /// <summary>
            /// Status codes cover 0 through 6 with no gaps or repeats; EnCommStatusSuccess is 0.
            /// </summary>
            [global::Android.Runtime.Register ("EN_COMM_STATUS_ACCESS_DENIED")]
            public const int EnCommStatusAccessDenied = (int) 5;

            [global::Android.Runtime.Register ("EN_COMM_STATUS_CHECKSUM_ERROR")]
            public const int EnCommStatusChecksumError = (int) 3;

            [global::Android.Runtime.Register ("EN_COMM_STATUS_CMD_UNKONWN")]
            public const int EnCommStatusCmdUnkonwn = (int) 4;

            [global::Android.Runtime.Register ("EN_COMM_STATUS_MODE_NOT_SUPPORTED_OR_INVALID")]
            public const int EnCommStatusModeNotSupportedOrInvalid = (int) 2;

            [global::Android.Runtime.Register ("EN_COMM_STATUS_PARAM_OR_DATA_ERROR")]
            public const int EnCommStatusParamOrDataError = (int) 6;

            [global::Android.Runtime.Register ("EN_COMM_STATUS_SUCCESS")]
            public const int EnCommStatusSuccess = (int) 0;

            [global::Android.Runtime.Register ("EN_COMM_STATUS_TIMEOUT")]
            public const int EnCommStatusTimeout = (int) 1;

            /// <summary>
            /// Frame formats take 0 to 3: long is 0, short 1, ext 2 and reserved 3.
            /// </summary>
            [global::Android.Runtime.Register ("EN_FRAME_FORMAT_EXT")]
            public const int EnFrameFormatExt = (int) 2;

            [global::Android.Runtime.Register ("EN_FRAME_FORMAT_LONG")]
            public const int EnFrameFormatLong = (int) 0;

            [global::Android.Runtime.Register ("EN_FRAME_FORMAT_RESERVED")]
            public const int EnFrameFormatReserved = (int) 3;

            [global::Android.Runtime.Register ("EN_FRAME_FORMAT_SHORT")]
            public const int EnFrameFormatShort = (int) 1;

            /// <summary>
            /// Within each request group, the response formats long, short and ext sit at base+0,
            /// +1 and +2. The bases are 192 for long requests, 196 for short and 200 for ext; for
            /// example, a short request with an ext response is 196+2 = 198.
            /// </summary>
            [global::Android.Runtime.Register ("EN_FRAME_MODE_EXT_REQ_EXT_RESP")]
            public const int EnFrameModeExtReqExtResp = (int) 202;

            [global::Android.Runtime.Register ("EN_FRAME_MODE_EXT_REQ_LONG_RESP")]
            public const int EnFrameModeExtReqLongResp = (int) 200;

            [global::Android.Runtime.Register ("EN_FRAME_MODE_EXT_REQ_SHORT_RESP")]
            public const int EnFrameModeExtReqShortResp = (int) 201;

            [global::Android.Runtime.Register ("EN_FRAME_MODE_LONG_REQ_EXT_RESP")]
            public const int EnFrameModeLongReqExtResp = (int) 194;

            [global::Android.Runtime.Register ("EN_FRAME_MODE_LONG_REQ_LONG_RESP")]
            public const int EnFrameModeLongReqLongResp = (int) 192;

            [global::Android.Runtime.Register ("EN_FRAME_MODE_LONG_REQ_SHORT_RESP")]
            public const int EnFrameModeLongReqShortResp = (int) 193;

            [global::Android.Runtime.Register ("EN_FRAME_MODE_SHORT_REQ_EXT_RESP")]
            public const int EnFrameModeShortReqExtResp = (int) 198;

            [global::Android.Runtime.Register ("EN_FRAME_MODE_SHORT_REQ_LONG_RESP")]
            public const int EnFrameModeShortReqLongResp = (int) 196;

            [global::Android.Runtime.Register ("EN_FRAME_MODE_SHORT_REQ_SHORT_RESP")]
            public const int EnFrameModeShortReqShortResp = (int) 197;

            /// <summary>
            /// Request is 3 and response is 0; no other frame types are defined here.
            /// </summary>
            [global::Android.Runtime.Register ("EN_FRAME_TYPE_REQUEST")]
            public const int EnFrameTypeRequest = (int) 3;

            [global::Android.Runtime.Register ("EN_FRAME_TYPE_RESPONSE")]
            public const int EnFrameTypeResponse = (int) 0;

            /// <summary>
            /// Request field offsets: mode at 0, cmd at 1, then a two-byte size with its low byte
            /// at 2 and its high byte at 3.
            /// </summary>
            [global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_REQ_CMD")]
            public const int EnTxFifoOffsetReqCmd = (int) 1;

            [global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_REQ_MODE")]
            public const int EnTxFifoOffsetReqMode = (int) 0;

            [global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_REQ_SIZE_LSB")]
            public const int EnTxFifoOffsetReqSizeLsb = (int) 2;

            [global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_REQ_SIZE_MSB")]
            public const int EnTxFifoOffsetReqSizeMsb = (int) 3;

            /// <summary>
            /// Response field offsets: status is at 0, and offset 1 is shared by
            /// EnTxFifoOffsetRespCmdExt and EnTxFifoOffsetRespSizeLong; the ext size bytes are at 2
            /// (low) and 3 (high).
            /// </summary>
            [global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_RESP_CMD_EXT")]
            public const int EnTxFifoOffsetRespCmdExt = (int) 1;

            [global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_RESP_SIZE_LONG")]
            public const int EnTxFifoOffsetRespSizeLong = (int) 1;

            [global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_RESP_SIZE_LSB_EXT")]
            public const int EnTxFifoOffsetRespSizeLsbExt = (int) 2;

            [global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_RESP_SIZE_MSB_EXT")]
            public const int EnTxFifoOffsetRespSizeMsbExt = (int) 3;

            [global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_RESP_STATUS")]
            public const int EnTxFifoOffsetRespStatus = (int) 0;

            /// <summary>
            /// Byte widths of field types: float and uint32 take 4, uint16 takes 2 and uint8 takes
            /// 1.
            /// </summary>
            [global::Android.Runtime.Register ("SIZE_FLOAT")]
            public const int SizeFloat = (int) 4;

            [global::Android.Runtime.Register ("SIZE_UINT16")]
            public const int SizeUint16 = (int) 2;

            [global::Android.Runtime.Register ("SIZE_UINT32")]
            public const int SizeUint32 = (int) 4;

            [global::Android.Runtime.Register ("SIZE_UINT8")]
            public const int SizeUint8 = (int) 1;
        }
    }
}
