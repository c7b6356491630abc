/*
 * Exposes five Java classes of a frame/message protocol library to .NET as managed peers, so
 * managed code can call them over JNI and Java can call back into managed overrides. Each class
 * holds a static JniPeerMembers table keyed by its Java class name. Managed members forward to
 * Java by "name.signature" strings, and static n_ callbacks, found lazily through the Get…Handler
 * methods named in the Register attributes, route Java calls back to the virtual managed member.
 * Two factories turn a frame into a message, one turns a message into a frame, and two message
 * classes each wrap one int property.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Linelaser.Message.RemoteControlKey
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.RemoteControlKey']/class[@name='RemoteControlKeyMessageFactory']"
    [global::Android.Runtime.Register("com/ixdalin/mtprotocol/linelaser/message/RemoteControlKey/RemoteControlKeyMessageFactory", DoNotGenerateAcw=true)]
    public class RemoteControlKeyMessageFactory : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtMessageFactory
    {
        /// <summary>
        /// Per-class JNI lookup table; its Java class name must match the Register attribute above.
        /// Every constructor, method and property call below resolves its Java method against this
        /// table.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("com/ixdalin/mtprotocol/linelaser/message/RemoteControlKey/RemoteControlKeyMessageFactory", typeof(RemoteControlKeyMessageFactory));

        /// <summary>
        /// Raw JNI class handle for this Java class, read from the same table on each access rather
        /// than cached separately.
        /// </summary>
        internal static IntPtr class_ref {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// Returning the static table lets the Java.Lang.Object base resolve methods against this
        /// class, not a base class's table.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        /// <summary>
        /// ThresholdClass and ThresholdType report this wrapper's Java class and managed type. The
        /// runtime compares them with an instance's actual type when deciding how to dispatch calls
        /// for subclasses.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps a Java object that already exists, such as one returned from a Java call; transfer
        /// decides whether this wrapper takes over and later releases the incoming reference.
        /// </summary>
        protected RemoteControlKeyMessageFactory(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.RemoteControlKey']/class[@name='RemoteControlKeyMessageFactory']/constructor[@name='RemoteControlKeyMessageFactory' and count(parameter)=0]"
        [global::Android.Runtime.Register(".ctor", "()V", "")]
        public unsafe RemoteControlKeyMessageFactory() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A non-zero Handle means a Java peer is already attached to this instance. Creating
            // another Java object here would leave the first one unattached, so the constructor
            // returns early.
            if (Handle != IntPtr.Zero)
                return;

            // GetType() is passed instead of this class so a managed subclass gets its own Java
            // type created. The handle must be set before FinishCreateInstance runs the Java
            // constructor, so that any callback made during construction can find this managed
            // peer.
            var __id = _members.InstanceMethods.StartCreateInstance("()V", GetType(), null);
            SetHandle(__id.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance("()V", this, null);
        }

        /// <summary>
        /// Cached callback delegate, null until Java first asks for the native implementation of
        /// createMessage.
        /// </summary>
        static Delegate? cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_;
#pragma warning disable 0169
        /// <summary>
        /// Named as the third Register argument on CreateMessage. It builds the delegate once and
        /// reuses it on later lookups.
        /// </summary>
        static Delegate GetCreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_Handler() {
            if (cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_ == null)
                cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_L) n_CreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_);
            return cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_;
        }

        /// <summary>
        /// Entry point when Java calls createMessage on an object whose managed type overrides
        /// CreateMessage. Both incoming handles are borrowed from the JNI call, hence
        /// DoNotTransfer. The result is returned as a new local reference for Java to own.
        /// </summary>
        static IntPtr n_CreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            // The null-forgiving operator relies on Java always passing a live receiver for an
            // instance method call.
            var __this = global::Java.Lang.Object.GetObject<RemoteControlKeyMessageFactory>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // Unlike the receiver, the frame argument may be a Java null and reaches CreateMessage
            // as null.
            var p0 = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtFrame>(native_p0, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle(__this.CreateMessage (p0));
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.RemoteControlKey']/class[@name='RemoteControlKeyMessageFactory']/method[@name='createMessage' and count(parameter)=1 and parameter[1][@type='com.ixdalin.mtprotocol.MtFrame']]"
        [global::Android.Runtime.Register("createMessage", "(Lcom/ixdalin/mtprotocol/MtFrame;)Lcom/ixdalin/mtprotocol/MtMessage;", "GetCreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_Handler")]
        public unsafe virtual global::Com.Ixdalin.Mtprotocol.IMtMessage? CreateMessage(global::Com.Ixdalin.Mtprotocol.IMtFrame? p0)
        {
            // The key is the Java method name plus its JNI signature; a change to either on the
            // Java side must be matched here or the lookup will not find the method.
            const string __id = "createMessage.(Lcom/ixdalin/mtprotocol/MtFrame;)Lcom/ixdalin/mtprotocol/MtMessage;";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // A null frame is passed to Java as a null reference. A non-null frame is cast to
                // Java.Lang.Object to read its handle, so an IMtFrame implementation that is not a
                // Java.Lang.Object would throw here.
                __args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                // The call dispatches virtually, so a Java subclass's createMessage runs if one
                // exists.
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
                // The Java method returns a local reference, and TransferLocalRef hands it to the
                // returned wrapper. A null Java result gives a null message.
                return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtMessage>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                // Keeps the frame wrapper reachable until the Java call has finished, so its
                // handle cannot be released while Java is still using it.
                GC.KeepAlive(p0);
            }
        }

    }

    // Metadata.xml XPath class reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.RemoteControlKey']/class[@name='RemoteControlKeyOutputMessage']"
    [global::Android.Runtime.Register("com/ixdalin/mtprotocol/linelaser/message/RemoteControlKey/RemoteControlKeyOutputMessage", DoNotGenerateAcw=true)]
    public class RemoteControlKeyOutputMessage : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtMessage
    {
        // Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.RemoteControlKey']/class[@name='RemoteControlKeyOutputMessage']/field[@name='KEY_FAST_CCW']"
        [global::Android.Runtime.Register ("KEY_FAST_CCW")]
        public const int KeyFastCcw = (int)2;

        // Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.RemoteControlKey']/class[@name='RemoteControlKeyOutputMessage']/field[@name='KEY_FAST_CW']"
        [global::Android.Runtime.Register ("KEY_FAST_CW")]
        public const int KeyFastCw = (int)1;

        // Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.RemoteControlKey']/class[@name='RemoteControlKeyOutputMessage']/field[@name='KEY_PULSE_MODE']"
        [global::Android.Runtime.Register ("KEY_PULSE_MODE")]
        public const int KeyPulseMode = (int)8;

        // Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.RemoteControlKey']/class[@name='RemoteControlKeyOutputMessage']/field[@name='KEY_SELECTION_MODE']"
        [global::Android.Runtime.Register ("KEY_SELECTION_MODE")]
        public const int KeySelectionMode = (int)7;

        // Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.RemoteControlKey']/class[@name='RemoteControlKeyOutputMessage']/field[@name='KEY_SLOW_CCW']"
        [global::Android.Runtime.Register ("KEY_SLOW_CCW")]
        public const int KeySlowCcw = (int)4;

        // Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.RemoteControlKey']/class[@name='RemoteControlKeyOutputMessage']/field[@name='KEY_SLOW_CW']"
        [global::Android.Runtime.Register ("KEY_SLOW_CW")]
        public const int KeySlowCw = (int)3;

        // Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.RemoteControlKey']/class[@name='RemoteControlKeyOutputMessage']/field[@name='KEY_STEP_CCW']"
        [global::Android.Runtime.Register ("KEY_STEP_CCW")]
        public const int KeyStepCcw = (int)6;

        // Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.RemoteControlKey']/class[@name='RemoteControlKeyOutputMessage']/field[@name='KEY_STEP_CW']"
        [global::Android.Runtime.Register ("KEY_STEP_CW")]
        public const int KeyStepCw = (int)5;

        /// <summary>
        /// The eight Key* constants above use the distinct values 1 through 8, with no zero. As C#
        /// consts they are copied into calling code when it is built, so they do not follow later
        /// changes on the Java side. Nothing in this class checks KeyValue against them. The table
        /// here is keyed to the output-message Java class.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/linelaser/message/RemoteControlKey/RemoteControlKeyOutputMessage", typeof (RemoteControlKeyOutputMessage));

        /// <summary>
        /// JNI class handle for RemoteControlKeyOutputMessage, taken from the table just above.
        /// </summary>
        internal static IntPtr class_ref {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// Supplies this class's table to the base object so member lookups use the output-message
        /// Java class.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        /// <summary>
        /// Report this wrapper's Java class and managed type for the runtime's dispatch decision on
        /// subclasses.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps an existing Java message. The n_ callbacks below reach instances through
        /// GetObject, which wraps borrowed handles without taking ownership.
        /// </summary>
        protected RemoteControlKeyOutputMessage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.RemoteControlKey']/class[@name='RemoteControlKeyOutputMessage']/constructor[@name='RemoteControlKeyOutputMessage' and count(parameter)=0]"
        [global::Android.Runtime.Register (".ctor", "()V", "")]
        public unsafe RemoteControlKeyOutputMessage () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Same early return as the factory constructor: an already attached Java peer means no
            // second Java object is created.
            if (Handle != IntPtr.Zero)
                return;

            // Creates the Java object for the runtime type, takes ownership of its reference, then
            // runs the Java no-argument constructor, in that order.
            var __id = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
            SetHandle (__id.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
        }

        /// <summary>
        /// Cached delegate for Java's getKeyValue, created on first request.
        /// </summary>
        static Delegate? cb_getKeyValue;
#pragma warning disable 0169
        /// <summary>
        /// Referenced by name from the KeyValue getter's Register attribute.
        /// </summary>
        static Delegate GetGetKeyValueHandler ()
        {
            if (cb_getKeyValue == null)
                cb_getKeyValue = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetKeyValue);
            return cb_getKeyValue;
        }

        /// <summary>
        /// Java calling getKeyValue on a managed subclass lands here and reads the managed
        /// KeyValue. If that getter is not overridden, it calls back into Java's getKeyValue.
        /// </summary>
        static int n_GetKeyValue (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<RemoteControlKeyOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return __this.KeyValue;
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached delegate for Java's setKeyValue, kept separate from the getter's because the two
        /// have different signatures.
        /// </summary>
        static Delegate? cb_setKeyValue_I;
#pragma warning disable 0169
        /// <summary>
        /// Referenced by name from the KeyValue setter's Register attribute; the (int) to void
        /// marshaler shape matches setKeyValue's (I)V signature.
        /// </summary>
        static Delegate GetSetKeyValue_IHandler ()
        {
            if (cb_setKeyValue_I == null)
                cb_setKeyValue_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetKeyValue_I);
            return cb_setKeyValue_I;
        }

        /// <summary>
        /// Forwards an int from Java unchanged into the managed setter. Range checking, if any, is
        /// left to the Java implementation.
        /// </summary>
        static void n_SetKeyValue_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            var __this = global::Java.Lang.Object.GetObject<RemoteControlKeyOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.KeyValue = p0;
        }
#pragma warning restore 0169

        /// <summary>
        /// The key code held by the Java object. The value is never stored on the managed side:
        /// each get and set is a JNI call, so reading it twice can give two different values if
        /// Java changed it in between.
        /// </summary>
        public virtual unsafe int KeyValue {
			[Register ("getKeyValue", "()I", "GetGetKeyValueHandler")]
			get {
				const string __id = "getKeyValue.()I";
				// Plain int call with no arguments; a Java exception raised by getKeyValue
				// surfaces from this call.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}
			[Register ("setKeyValue", "(I)V", "GetSetKeyValue_IHandler")]
			set {
				const string __id = "setKeyValue.(I)V";
				// One stack slot for the single int argument. The value is copied into the slot,
				// so no pinning or KeepAlive is needed.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				// The void call returns nothing to check; any rejection of the value has to come
				// from the Java side.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

	}
}

namespace Com.Ixdalin.Mtprotocol.Linelaser.Message.MotorOperations
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.MotorOperations']/class[@name='MotorOperationsFrameFactory']"
    [global::Android.Runtime.Register("com/ixdalin/mtprotocol/linelaser/message/MotorOperations/MotorOperationsFrameFactory", DoNotGenerateAcw=true)]
    public class MotorOperationsFrameFactory : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtFrameFactory, global::Com.Ixdalin.Mtprotocol.Glm100C.IMtFrameConstants
    {
        /// <summary>
        /// Copies of the constants from the frame-constants interface this factory implements,
        /// reachable as MotorOperationsFrameFactory.InterfaceConsts. The values are fixed in this
        /// assembly and have no link back to Java at runtime.
        /// </summary>
        public static class InterfaceConsts
        {
            /// <summary>
            /// Status codes cover 0 through 6, with EnCommStatusSuccess as the only zero. A check
            /// like status != 0 therefore catches every listed failure.
            /// </summary>
            [global::Android.Runtime.Register ("EN_COMM_STATUS_ACCESS_DENIED")]
            public const int EnCommStatusAccessDenied = (int)5;

            [global::Android.Runtime.Register ("EN_COMM_STATUS_CHECKSUM_ERROR")]
            public const int EnCommStatusChecksumError = (int)3;

            /// <summary>
            /// The misspelled name follows the Java field name given in Register, and must stay as
            /// it is to keep that mapping.
            /// </summary>
            [global::Android.Runtime.Register ("EN_COMM_STATUS_CMD_UNKONWN")]
            public const int EnCommStatusCmdUnkonwn = (int)4;

            [global::Android.Runtime.Register ("EN_COMM_STATUS_MODE_NOT_SUPPORTED_OR_INVALID")]
            public const int EnCommStatusModeNotSupportedOrInvalid = (int)2;

            [global::Android.Runtime.Register ("EN_COMM_STATUS_PARAM_OR_DATA_ERROR")]
            public const int EnCommStatusParamOrDataError = (int)6;

            [global::Android.Runtime.Register ("EN_COMM_STATUS_SUCCESS")]
            public const int EnCommStatusSuccess = (int)0;

            [global::Android.Runtime.Register ("EN_COMM_STATUS_TIMEOUT")]
            public const int EnCommStatusTimeout = (int)1;

            /// <summary>
            /// Frame formats take the values 0 through 3, each used once.
            /// </summary>
            [global::Android.Runtime.Register ("EN_FRAME_FORMAT_EXT")]
            public const int EnFrameFormatExt = (int)2;

            [global::Android.Runtime.Register ("EN_FRAME_FORMAT_LONG")]
            public const int EnFrameFormatLong = (int)0;

            [global::Android.Runtime.Register ("EN_FRAME_FORMAT_RESERVED")]
            public const int EnFrameFormatReserved = (int)3;

            [global::Android.Runtime.Register ("EN_FRAME_FORMAT_SHORT")]
            public const int EnFrameFormatShort = (int)1;

            /// <summary>
            /// The frame mode values are 192, 193, 194, 196, 197, 198, 200, 201 and 202. Neither
            /// 195 nor 199 appears, so a range test over 192..202 would also accept two unnamed
            /// values.
            /// </summary>
            [global::Android.Runtime.Register ("EN_FRAME_MODE_EXT_REQ_EXT_RESP")]
            public const int EnFrameModeExtReqExtResp = (int)202;

            [global::Android.Runtime.Register ("EN_FRAME_MODE_EXT_REQ_LONG_RESP")]
            public const int EnFrameModeExtReqLongResp = (int)200;

            [global::Android.Runtime.Register ("EN_FRAME_MODE_EXT_REQ_SHORT_RESP")]
            public const int EnFrameModeExtReqShortResp = (int)201;

            [global::Android.Runtime.Register ("EN_FRAME_MODE_LONG_REQ_EXT_RESP")]
            public const int EnFrameModeLongReqExtResp = (int)194;

            [global::Android.Runtime.Register ("EN_FRAME_MODE_LONG_REQ_LONG_RESP")]
            public const int EnFrameModeLongReqLongResp = (int)192;

            [global::Android.Runtime.Register ("EN_FRAME_MODE_LONG_REQ_SHORT_RESP")]
            public const int EnFrameModeLongReqShortResp = (int)193;

            [global::Android.Runtime.Register ("EN_FRAME_MODE_SHORT_REQ_EXT_RESP")]
            public const int EnFrameModeShortReqExtResp = (int)198;

            [global::Android.Runtime.Register ("EN_FRAME_MODE_SHORT_REQ_LONG_RESP")]
            public const int EnFrameModeShortReqLongResp = (int)196;

            [global::Android.Runtime.Register ("EN_FRAME_MODE_SHORT_REQ_SHORT_RESP")]
            public const int EnFrameModeShortReqShortResp = (int)197;

            /// <summary>
            /// The two frame types are 3 and 0, so the response type shares its value with the zero
            /// entries of the other groups. A bare int does not show which group it belongs to.
            /// </summary>
            [global::Android.Runtime.Register ("EN_FRAME_TYPE_REQUEST")]
            public const int EnFrameTypeRequest = (int)3;

            [global::Android.Runtime.Register ("EN_FRAME_TYPE_RESPONSE")]
            public const int EnFrameTypeResponse = (int)0;

            /// <summary>
            /// The request offsets use 0 through 3 for mode, command, size LSB and size MSB.
            /// </summary>
            [global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_REQ_CMD")]
            public const int EnTxFifoOffsetReqCmd = (int)1;

            [global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_REQ_MODE")]
            public const int EnTxFifoOffsetReqMode = (int)0;

            [global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_REQ_SIZE_LSB")]
            public const int EnTxFifoOffsetReqSizeLsb = (int)2;

            [global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_REQ_SIZE_MSB")]
            public const int EnTxFifoOffsetReqSizeMsb = (int)3;

            /// <summary>
            /// EnTxFifoOffsetRespCmdExt and EnTxFifoOffsetRespSizeLong are both 1. They cannot both
            /// be case labels in one C# switch, because duplicate constant labels do not compile.
            /// </summary>
            [global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_RESP_CMD_EXT")]
            public const int EnTxFifoOffsetRespCmdExt = (int)1;

            [global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_RESP_SIZE_LONG")]
            public const int EnTxFifoOffsetRespSizeLong = (int)1;

            [global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_RESP_SIZE_LSB_EXT")]
            public const int EnTxFifoOffsetRespSizeLsbExt = (int)2;

            [global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_RESP_SIZE_MSB_EXT")]
            public const int EnTxFifoOffsetRespSizeMsbExt = (int)3;

            [global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_RESP_STATUS")]
            public const int EnTxFifoOffsetRespStatus = (int)0;

            /// <summary>
            /// Byte widths of the scalar types: float and uint32 are both 4, uint16 is 2 and uint8
            /// is 1.
            /// </summary>
            [global::Android.Runtime.Register ("SIZE_FLOAT")]
            public const int SizeFloat = (int)4;

            [global::Android.Runtime.Register ("SIZE_UINT16")]
            public const int SizeUint16 = (int)2;

            [global::Android.Runtime.Register ("SIZE_UINT32")]
            public const int SizeUint32 = (int)4;

            [global::Android.Runtime.Register ("SIZE_UINT8")]
            public const int SizeUint8 = (int)1;
        }

        /// <summary>
        /// Lookup table keyed to the MotorOperations frame factory's Java class; it serves
        /// createFrame and the constructor.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/linelaser/message/MotorOperations/MotorOperationsFrameFactory", typeof (MotorOperationsFrameFactory));

        /// <summary>
        /// JNI class handle for the frame factory, taken from the table above.
        /// </summary>
        internal static IntPtr class_ref {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// Points the base object at this factory's table rather than an inherited one.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        /// <summary>
        /// Type information the runtime uses when a managed subclass of this factory is dispatched.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps an existing Java frame factory, such as the receiver passed into the createFrame
        /// callback.
        /// </summary>
        protected MotorOperationsFrameFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.MotorOperations']/class[@name='MotorOperationsFrameFactory']/constructor[@name='MotorOperationsFrameFactory' and count(parameter)=0]"
        [global::Android.Runtime.Register (".ctor", "()V", "")]
        public unsafe MotorOperationsFrameFactory() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Returns early when a Java peer already exists, so no duplicate Java factory is
            // created.
            if (Handle != IntPtr.Zero)
                return;

            // Same three-step sequence as the other constructors: start creation for the runtime
            // type, take ownership of the new reference, then run the Java constructor.
            var __id = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
            SetHandle (__id.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
        }

        /// <summary>
        /// Cached delegate for Java's createFrame, null until the first registration request.
        /// </summary>
        static Delegate? cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_;
#pragma warning disable 0169
        /// <summary>
        /// Named as the third Register argument on CreateFrame. The (pointer, pointer, object) to
        /// object marshaler shape matches a one-object-argument method that returns an object.
        /// </summary>
        static Delegate GetCreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_Handler ()
        {
            if (cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_ == null)
                cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_CreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_);
            return cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_;
        }

        /// <summary>
        /// Mirror of the createMessage callback in the opposite direction: Java passes a message
        /// and receives a frame reference produced by the managed CreateFrame override.
        /// </summary>
        static IntPtr n_CreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            // The receiver handle is borrowed and always present for an instance call, hence
            // DoNotTransfer and the null-forgiving operator.
            var __this = global::Java.Lang.Object.GetObject<MotorOperationsFrameFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // The message argument is borrowed too and may be null.
            var p0 = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtMessage> (native_p0, JniHandleOwnership.DoNotTransfer);
            // The managed result becomes a fresh local reference for the Java caller.
            return JNIEnv.ToLocalJniHandle (__this.CreateFrame (p0));
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.MotorOperations']/class[@name='MotorOperationsFrameFactory']/method[@name='createFrame' and count(parameter)=1 and parameter[1][@type='com.ixdalin.mtprotocol.MtMessage']]"
        [global::Android.Runtime.Register ("createFrame", "(Lcom/ixdalin/mtprotocol/MtMessage;)Lcom/ixdalin/mtprotocol/MtFrame;", "GetCreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_Handler")]
        public unsafe virtual global::Com.Ixdalin.Mtprotocol.IMtFrame? CreateFrame (global::Com.Ixdalin.Mtprotocol.IMtMessage? p0)
        {
            // The lookup key pairs createFrame with a signature that takes a message and returns a
            // frame.
            const string __id = "createFrame.(Lcom/ixdalin/mtprotocol/MtMessage;)Lcom/ixdalin/mtprotocol/MtFrame;";
            try {
                // One slot holds the message handle for the Java call.
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // A null message is sent as a Java null; a non-null one must derive from
                // Java.Lang.Object for the cast to succeed.
                __args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                // Virtual dispatch, so a Java subclass's createFrame is the one that runs.
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
                // Takes ownership of the returned local reference and wraps it as a frame; null
                // from Java becomes null here.
                return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtFrame> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                // The message wrapper stays alive until Java has returned, even if the caller
                // drops it right after the call.
                GC.KeepAlive (p0);
            }
        }
    }

    // Metadata.xml XPath class reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.MotorOperations']/class[@name='MotorOperationsInputMessage']"
    [global::Android.Runtime.Register("com/ixdalin/mtprotocol/linelaser/message/MotorOperations/MotorOperationsInputMessage", DoNotGenerateAcw=true)]
    public class MotorOperationsInputMessage : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtMessage
    {
        /// <summary>
        /// Lookup table keyed to the MotorOperations input message's Java class; it serves Response
        /// and the constructor.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/linelaser/message/MotorOperations/MotorOperationsInputMessage", typeof (MotorOperationsInputMessage));

        /// <summary>
        /// JNI class handle for the input message, read from the table above on every access.
        /// </summary>
        internal static IntPtr class_ref {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// Hands the base object this message class's own table.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        /// <summary>
        /// Java class and managed type reported for dispatch decisions on subclasses of this
        /// message.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps an existing Java input message, for example a message returned by a factory.
        /// </summary>
        protected MotorOperationsInputMessage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.MotorOperations']/class[@name='MotorOperationsInputMessage']/constructor[@name='MotorOperationsInputMessage' and count(parameter)=0]"
        [global::Android.Runtime.Register (".ctor", "()V", "")]
        public unsafe MotorOperationsInputMessage() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Skips creation when a Java peer is already attached to this instance.
            if (Handle != IntPtr.Zero)
                return;

            // Creates and attaches the Java input message, then runs its constructor.
            var __id = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
            SetHandle (__id.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
        }

        /// <summary>
        /// Cached delegate for Java's getResponse.
        /// </summary>
        static Delegate? cb_getResponse;
#pragma warning disable 0169
        /// <summary>
        /// Built once on the first request and reused for every later lookup.
        /// </summary>
        static Delegate GetGetResponseHandler ()
        {
            if (cb_getResponse == null)
                cb_getResponse = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetResponse);
            return cb_getResponse;
        }

        /// <summary>
        /// Routes Java's getResponse to the managed Response getter on a subclass.
        /// </summary>
        static int n_GetResponse (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<MotorOperationsInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return __this.Response;
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached delegate for Java's setResponse.
        /// </summary>
        static Delegate? cb_setResponse_I;
#pragma warning disable 0169
        /// <summary>
        /// Referenced by name from the Response setter's Register attribute.
        /// </summary>
        static Delegate GetSetResponse_IHandler ()
        {
            if (cb_setResponse_I == null)
                cb_setResponse_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetResponse_I);
            return cb_setResponse_I;
        }

        /// <summary>
        /// Passes Java's int straight to the managed Response setter.
        /// </summary>
        static void n_SetResponse_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            var __this = global::Java.Lang.Object.GetObject<MotorOperationsInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.Response = p0;
        }
#pragma warning restore 0169

        /// <summary>
        /// The Response value lives only in the Java object; each read and write makes a JNI call.
        /// Nothing here ties it to the EnCommStatus* codes or limits its range.
        /// </summary>
        public virtual unsafe int Response {
			[Register ("getResponse", "()I", "GetGetResponseHandler")]
			get {
				const string __id = "getResponse.()I";
				// Reads the int directly from the Java getter; there is no managed copy to fall
				// back on.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}

			[Register ("setResponse", "(I)V", "GetSetResponse_IHandler")]
			set {
				const string __id = "setResponse.(I)V";
				// The single int argument is copied into one stack slot for the call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				// Writes through to Java immediately; a later read goes back to Java for the
				// value.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

	}

    // Metadata.xml XPath class reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.MotorOperations']/class[@name='MotorOperationsMessageFactory']"
    [global::Android.Runtime.Register("com/ixdalin/mtprotocol/linelaser/message/MotorOperations/MotorOperationsMessageFactory", DoNotGenerateAcw=true)]
    public class MotorOperationsMessageFactory : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtMessageFactory
    {
        /// <summary>
        /// Lookup table keyed to the MotorOperations message factory's Java class, separate from
        /// the RemoteControlKey factory's even though both expose the same createMessage method.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/linelaser/message/MotorOperations/MotorOperationsMessageFactory", typeof (MotorOperationsMessageFactory));

        /// <summary>
        /// JNI class handle for this message factory.
        /// </summary>
        internal static IntPtr class_ref {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// Directs base-object lookups to this factory's table.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        /// <summary>
        /// Type information for dispatch when this factory is subclassed in managed code.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps an existing Java message factory without creating a new one.
        /// </summary>
        protected MotorOperationsMessageFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.MotorOperations']/class[@name='MotorOperationsMessageFactory']/constructor[@name='MotorOperationsMessageFactory' and count(parameter)=0]"
        [global::Android.Runtime.Register (".ctor", "()V", "")]
        public unsafe MotorOperationsMessageFactory() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Early return when a Java peer is already attached.
            if (Handle != IntPtr.Zero)
                return;

            // Starts creation for the runtime type, takes the reference, then finishes with the
            // Java constructor.
            var __id = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
            SetHandle (__id.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
        }

        /// <summary>
        /// This static cache belongs to this class alone, so the same-named field in the
        /// RemoteControlKey factory is a separate delegate.
        /// </summary>
        static Delegate? cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_;
#pragma warning disable 0169
        /// <summary>
        /// Creates the callback delegate on first use and returns the cached one afterwards.
        /// </summary>
        static Delegate GetCreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_Handler ()
        {
            if (cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_ == null)
                cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_CreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_);
            return cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_;
        }

        /// <summary>
        /// Java's createMessage on a managed subclass of this factory arrives here. The frame may
        /// be null, and the resulting message goes back to Java as a new local reference.
        /// </summary>
        static IntPtr n_CreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = global::Java.Lang.Object.GetObject<MotorOperationsMessageFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            var p0 = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtFrame> (native_p0, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.CreateMessage (p0));
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.MotorOperations']/class[@name='MotorOperationsMessageFactory']/method[@name='createMessage' and count(parameter)=1 and parameter[1][@type='com.ixdalin.mtprotocol.MtFrame']]"
        [global::Android.Runtime.Register ("createMessage", "(Lcom/ixdalin/mtprotocol/MtFrame;)Lcom/ixdalin/mtprotocol/MtMessage;", "GetCreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_Handler")]
        public unsafe virtual global::Com.Ixdalin.Mtprotocol.IMtMessage? CreateMessage (global::Com.Ixdalin.Mtprotocol.IMtFrame? p0)
        {
            // The key must match the Java method name and signature exactly for the lookup to
            // succeed.
            const string __id = "createMessage.(Lcom/ixdalin/mtprotocol/MtFrame;)Lcom/ixdalin/mtprotocol/MtMessage;";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // A null frame becomes a Java null; any other frame must be a Java.Lang.Object for
                // its handle to be read.
                __args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                // Virtual dispatch to the Java createMessage of the actual object.
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
                // Wraps the returned message and takes ownership of its local reference; a null
                // from Java gives null.
                return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtMessage> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                // Keeps the frame argument reachable until the Java call has returned.
                GC.KeepAlive (p0);
            }
        }
    }
}
