/*
 * Wraps a Java object that turns a message into a frame, so managed code can call it and Java can
 * call managed overrides. The constructor creates the Java instance. CreateFrame forwards to the
 * Java createFrame method by its JNI signature. Calls made from Java come back through
 * n_CreateFrame, which is exposed by a delegate built on first request and then cached.
 * InterfaceConsts repeats the implemented interface's constants as C# consts. Every member looks
 * up the Java class and methods through the one static _members table.
 */
using System;
using System.Linq;

using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Linelaser.Message.ClearCalibrationEvents
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.ClearCalibrationEvents']/class[@name='ClearCalibrationEventsFrameFactory']"
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/linelaser/message/ClearCalibrationEvents/ClearCalibrationEventsFrameFactory", DoNotGenerateAcw=true)]
	public class ClearCalibrationEventsFrameFactory : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtFrameFactory, global::Com.Ixdalin.Mtprotocol.Glm100C.IMtFrameConstants {

		/// <summary>
		/// These are compile-time copies of the interface's constants, so they are baked into
		/// callers. Several share a value: SizeFloat and SizeUint32 are both 4, and
		/// EnTxFifoOffsetReqCmd, EnTxFifoOffsetRespCmdExt and EnTxFifoOffsetRespSizeLong are all 1.
		/// A number on its own therefore does not say which constant produced it.
		/// </summary>
		public static class InterfaceConsts {

			// The following are fields from: com.ixdalin.mtprotocol.glm100C.IMtFrameConstants

			[Register ("EN_COMM_STATUS_ACCESS_DENIED")]
			public const int EnCommStatusAccessDenied = (int) 5;
			[Register ("EN_COMM_STATUS_CHECKSUM_ERROR")]
			public const int EnCommStatusChecksumError = (int) 3;
			[Register ("EN_COMM_STATUS_CMD_UNKONWN")]
			public const int EnCommStatusCmdUnkonwn = (int) 4;
			[Register ("EN_COMM_STATUS_MODE_NOT_SUPPORTED_OR_INVALID")]
			public const int EnCommStatusModeNotSupportedOrInvalid = (int) 2;
			[Register ("EN_COMM_STATUS_PARAM_OR_DATA_ERROR")]
			public const int EnCommStatusParamOrDataError = (int) 6;
			[Register ("EN_COMM_STATUS_SUCCESS")]
			public const int EnCommStatusSuccess = (int) 0;
			[Register ("EN_COMM_STATUS_TIMEOUT")]
			public const int EnCommStatusTimeout = (int) 1;
			/// <summary>
			/// The four frame formats take the values 0 to 3 with no gaps, but not in the order
			/// they are declared here.
			/// </summary>
			[Register ("EN_FRAME_FORMAT_EXT")]
			public const int EnFrameFormatExt = (int) 2;
			[Register ("EN_FRAME_FORMAT_LONG")]
			public const int EnFrameFormatLong = (int) 0;
			[Register ("EN_FRAME_FORMAT_RESERVED")]
			public const int EnFrameFormatReserved = (int) 3;
			[Register ("EN_FRAME_FORMAT_SHORT")]
			public const int EnFrameFormatShort = (int) 1;
			/// <summary>
			/// The nine frame-mode values are 192, 193, 194, 196, 197, 198, 200, 201 and 202. 195
			/// and 199 are not among them, so a mode can't be derived as a plain offset from 192.
			/// </summary>
			[Register ("EN_FRAME_MODE_EXT_REQ_EXT_RESP")]
			public const int EnFrameModeExtReqExtResp = (int) 202;
			[Register ("EN_FRAME_MODE_EXT_REQ_LONG_RESP")]
			public const int EnFrameModeExtReqLongResp = (int) 200;
			[Register ("EN_FRAME_MODE_EXT_REQ_SHORT_RESP")]
			public const int EnFrameModeExtReqShortResp = (int) 201;
			[Register ("EN_FRAME_MODE_LONG_REQ_EXT_RESP")]
			public const int EnFrameModeLongReqExtResp = (int) 194;
			[Register ("EN_FRAME_MODE_LONG_REQ_LONG_RESP")]
			public const int EnFrameModeLongReqLongResp = (int) 192;
			[Register ("EN_FRAME_MODE_LONG_REQ_SHORT_RESP")]
			public const int EnFrameModeLongReqShortResp = (int) 193;
			[Register ("EN_FRAME_MODE_SHORT_REQ_EXT_RESP")]
			public const int EnFrameModeShortReqExtResp = (int) 198;
			[Register ("EN_FRAME_MODE_SHORT_REQ_LONG_RESP")]
			public const int EnFrameModeShortReqLongResp = (int) 196;
			[Register ("EN_FRAME_MODE_SHORT_REQ_SHORT_RESP")]
			public const int EnFrameModeShortReqShortResp = (int) 197;
			[Register ("EN_FRAME_TYPE_REQUEST")]
			public const int EnFrameTypeRequest = (int) 3;
			[Register ("EN_FRAME_TYPE_RESPONSE")]
			public const int EnFrameTypeResponse = (int) 0;
			/// <summary>
			/// The request offsets place the mode at 0, the command at 1, and the size low and high
			/// bytes at 2 and 3. The response offsets reuse 0 to 3 for different fields, so read
			/// them only with the matching frame type.
			/// </summary>
			[Register ("EN_TX_FIFO_OFFSET_REQ_CMD")]
			public const int EnTxFifoOffsetReqCmd = (int) 1;
			[Register ("EN_TX_FIFO_OFFSET_REQ_MODE")]
			public const int EnTxFifoOffsetReqMode = (int) 0;
			[Register ("EN_TX_FIFO_OFFSET_REQ_SIZE_LSB")]
			public const int EnTxFifoOffsetReqSizeLsb = (int) 2;
			[Register ("EN_TX_FIFO_OFFSET_REQ_SIZE_MSB")]
			public const int EnTxFifoOffsetReqSizeMsb = (int) 3;
			[Register ("EN_TX_FIFO_OFFSET_RESP_CMD_EXT")]
			public const int EnTxFifoOffsetRespCmdExt = (int) 1;
			[Register ("EN_TX_FIFO_OFFSET_RESP_SIZE_LONG")]
			public const int EnTxFifoOffsetRespSizeLong = (int) 1;
			[Register ("EN_TX_FIFO_OFFSET_RESP_SIZE_LSB_EXT")]
			public const int EnTxFifoOffsetRespSizeLsbExt = (int) 2;
			[Register ("EN_TX_FIFO_OFFSET_RESP_SIZE_MSB_EXT")]
			public const int EnTxFifoOffsetRespSizeMsbExt = (int) 3;
			[Register ("EN_TX_FIFO_OFFSET_RESP_STATUS")]
			public const int EnTxFifoOffsetRespStatus = (int) 0;
			[Register ("SIZE_FLOAT")]
			public const int SizeFloat = (int) 4;
			[Register ("SIZE_UINT16")]
			public const int SizeUint16 = (int) 2;
			[Register ("SIZE_UINT32")]
			public const int SizeUint32 = (int) 4;
			[Register ("SIZE_UINT8")]
			public const int SizeUint8 = (int) 1;
		}

		/// <summary>
		/// Binds this type to its Java class by JNI name, and every lookup below goes through it.
		/// The string must match the Register attribute on the class, or class and method
		/// resolution fail.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/linelaser/message/ClearCalibrationEvents/ClearCalibrationEventsFrameFactory", typeof (ClearCalibrationEventsFrameFactory));

		/// <summary>
		/// Raw JNI handle of the Java class, taken from the cached peer type and not looked up
		/// again on each call.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType let the base class tell this binding apart from a
		/// managed subclass when it chooses how to dispatch the InstanceMethods calls.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference instead of creating one. The transfer value decides
		/// whether this wrapper takes over the reference or leaves it with the caller.
		/// </summary>
		protected ClearCalibrationEventsFrameFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.ClearCalibrationEvents']/class[@name='ClearCalibrationEventsFrameFactory']/constructor[@name='ClearCalibrationEventsFrameFactory' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe ClearCalibrationEventsFrameFactory () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means the Java object exists. Creating another here
			// would leave two Java instances for one managed object.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Passing GetType() lets a managed subclass get its own Java type. SetHandle must
				// take over the local reference before FinishCreateInstance runs the Java
				// constructor against this peer.
				JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Holds the Java-to-managed callback. It stays null until the handler getter first runs,
		/// and is reused after that.
		/// </summary>
		static Delegate cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_;
#pragma warning disable 0169
		static Delegate GetCreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_Handler ()
		{
			if (cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_ == null)
				cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_CreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_);
			return cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_;
		}

		/// <summary>
		/// Entry point when Java calls createFrame. It looks up both peers without taking over
		/// their references, calls the virtual CreateFrame so managed overrides run, and returns
		/// the result as a new local reference that belongs to the Java caller.
		/// </summary>
		static IntPtr n_CreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			ClearCalibrationEventsFrameFactory __this = global::Java.Lang.Object.GetObject<ClearCalibrationEventsFrameFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Ixdalin.Mtprotocol.IMtMessage p0 = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtMessage> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Ixdalin.Mtprotocol.IMtFrame __ret = __this.CreateFrame (p0);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.ClearCalibrationEvents']/class[@name='ClearCalibrationEventsFrameFactory']/method[@name='createFrame' and count(parameter)=1 and parameter[1][@type='com.ixdalin.mtprotocol.MtMessage']]"
		[Register ("createFrame", "(Lcom/ixdalin/mtprotocol/MtMessage;)Lcom/ixdalin/mtprotocol/MtFrame;", "GetCreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_Handler")]
		public unsafe virtual global::Com.Ixdalin.Mtprotocol.IMtFrame CreateFrame (global::Com.Ixdalin.Mtprotocol.IMtMessage p0)
		{
			try {
				// One argument slot on the stack. A null message is passed to Java as IntPtr.Zero,
				// a Java null.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("createFrame.(Lcom/ixdalin/mtprotocol/MtMessage;)Lcom/ixdalin/mtprotocol/MtFrame;", this, __args);
				// Takes over the returned local reference, so the wrapper releases it rather than
				// the caller.
				return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtFrame> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps p0's managed peer alive until the Java call has returned, so its handle
				// can't be collected while it is in use.
				GC.KeepAlive (p0);
			}
		}

	}
}
