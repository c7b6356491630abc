/*
 * Exposes to .NET a Java factory that turns an IMtMessage into an IMtFrame, together with the
 * integer constants of the IMtFrameConstants interface it implements. The object holds no managed
 * state: every call reaches the Java peer through JNI using the method ids cached in _members.
 * Managed code calls CreateFrame, which forwards to Java. When Java calls createFrame on a managed
 * subclass, the call enters through n_CreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_ and is routed
 * back to the C# override. The public constructor must finish before CreateFrame is used, because
 * the JNI handle it sets is what every call is made on.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.General.Message.Trace_data;

/// <summary>
/// Ties this type to the named Java class. DoNotGenerateAcw stops a Java wrapper class from being
/// emitted for this type, because the Java class it names is used directly.
/// </summary>
[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/general/message/trace_data/TraceDataFrameFactory", DoNotGenerateAcw=true)]
public class TraceDataFrameFactory : global::Java.Lang.Object, Com.Ixdalin.Mtprotocol.IMtFrameFactory, Com.Ixdalin.Mtprotocol.Glm100C.IMtFrameConstants {
	/// <summary>
	/// Binds the Java class name to this managed type and caches its class reference and method
	/// ids. Each call looks up its method by an id string of the form "name.signature".
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/general/message/trace_data/TraceDataFrameFactory", typeof (TraceDataFrameFactory));

	/// <summary>
	/// Raw JNI handle of the Java class, taken from the peer type that _members has already
	/// resolved.
	/// </summary>
	internal static IntPtr class_ref {
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	/// <summary>
	/// Returns the shared member cache, so base-class code looks up methods on this Java class and
	/// not on a parent.
	/// </summary>
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get { return _members; }
	}

	/// <summary>
	/// ThresholdClass and ThresholdType mark this binding type for the runtime. If the instance is
	/// a managed subclass that overrides CreateFrame, the runtime can then call the Java method
	/// non-virtually and avoid re-entering the override.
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
	/// Used by the runtime to wrap a Java object that already exists. The transfer flag tells it
	/// whether the wrapper takes over the given reference.
	/// </summary>
	protected TraceDataFrameFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
	{
	}

	/// <summary>
	/// Creates a new Java object through its no-argument constructor and attaches it to this
	/// wrapper.
	/// </summary>
	[global::Android.Runtime.Register (".ctor", "()V", "")]
	public unsafe TraceDataFrameFactory () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		const string __id = "()V";
		// A handle is already present when Java itself created this instance and is activating its
		// managed peer, so building a second Java object here would duplicate it.
		if (Handle != IntPtr.Zero)
			return;
		// Passing GetType() lets a managed subclass get its own Java type allocated instead of the
		// base Java class.
		var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
		// Takes ownership of the local reference returned by allocation, so the wrapper controls
		// its lifetime from here on.
		SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
		// Runs the Java constructor on the allocated object. Until this returns, the Java side is
		// not initialized.
		_members.InstanceMethods.FinishCreateInstance (__id, this, null);
	}

	/// <summary>
	/// Delegate cached across all instances, so the marshaling wrapper is built at most once.
	/// </summary>
	static Delegate cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_;
	/// <summary>
	/// Named in the Register attribute on CreateFrame, which is how the runtime finds the callback
	/// when it binds the Java method to a managed override.
	/// </summary>
	static Delegate GetCreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_Handler ()
	{
		if (cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_ is null)
			cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_CreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_);
		return cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_;
	}

	/// <summary>
	/// Entry point from Java into managed code. It resolves both the receiver and the argument to
	/// managed objects, calls the virtual CreateFrame, and hands the result back as a JNI handle.
	/// </summary>
	static IntPtr n_CreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
	{
		// DoNotTransfer: the references belong to the Java caller, so the wrapper must not release
		// them.
		var __this = Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.General.Message.Trace_data.TraceDataFrameFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		var p0 = Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.IMtMessage> (native_p0, JniHandleOwnership.DoNotTransfer)!;
		// Returns a new local reference, which the Java caller owns once the call returns.
		return JNIEnv.ToLocalJniHandle (__this.CreateFrame (p0));
	}

	/// <summary>
	/// Forwards to the Java createFrame. A null message is passed to Java as a null reference, and
	/// a null handle from Java comes back as null.
	/// </summary>
	[global::Android.Runtime.Register ("createFrame", "(Lcom/ixdalin/mtprotocol/MtMessage;)Lcom/ixdalin/mtprotocol/MtFrame;", "GetCreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_Handler")]
	public virtual unsafe Com.Ixdalin.Mtprotocol.IMtFrame? CreateFrame (Com.Ixdalin.Mtprotocol.IMtMessage? p0)
	{
		const string __id = "createFrame.(Lcom/ixdalin/mtprotocol/MtMessage;)Lcom/ixdalin/mtprotocol/MtFrame;";
		try {
			var __args = stackalloc JniArgumentValue [1];
			// The cast requires p0 to be a Java.Lang.Object. An IMtMessage implemented by a plain
			// managed class would throw InvalidCastException here.
			__args [0] = new JniArgumentValue ((p0 is null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			// TransferLocalRef makes the returned wrapper take over and release the local
			// reference from the call.
			return global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.IMtFrame> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			// Keeps p0 reachable until the Java call has returned, so its handle cannot be
			// collected and released while Java still uses it.
			GC.KeepAlive (p0);
		}
	}

	/// <summary>
	/// Copies of the constant fields of the Java constants interface. C# const values are compiled
	/// into every caller, so a change on the Java side reaches callers only when they are rebuilt
	/// against new values.
	/// </summary>
	public static class InterfaceConsts {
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

		[global::Android.Runtime.Register ("EN_FRAME_FORMAT_EXT")]
		public const int EnFrameFormatExt = (int) 2;

		[global::Android.Runtime.Register ("EN_FRAME_FORMAT_LONG")]
		public const int EnFrameFormatLong = (int) 0;

		[global::Android.Runtime.Register ("EN_FRAME_FORMAT_RESERVED")]
		public const int EnFrameFormatReserved = (int) 3;

		[global::Android.Runtime.Register ("EN_FRAME_FORMAT_SHORT")]
		public const int EnFrameFormatShort = (int) 1;

		/// <summary>
		/// The nine frame-mode values occupy 192 through 202, with gaps at 195, 199 and 203.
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

		[global::Android.Runtime.Register ("EN_FRAME_TYPE_REQUEST")]
		public const int EnFrameTypeRequest = (int) 3;

		[global::Android.Runtime.Register ("EN_FRAME_TYPE_RESPONSE")]
		public const int EnFrameTypeResponse = (int) 0;

		[global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_REQ_CMD")]
		public const int EnTxFifoOffsetReqCmd = (int) 1;

		[global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_REQ_MODE")]
		public const int EnTxFifoOffsetReqMode = (int) 0;

		[global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_REQ_SIZE_LSB")]
		public const int EnTxFifoOffsetReqSizeLsb = (int) 2;

		[global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_REQ_SIZE_MSB")]
		public const int EnTxFifoOffsetReqSizeMsb = (int) 3;

		/// <summary>
		/// Offset values repeat across names; for example this one and EnTxFifoOffsetRespSizeLong
		/// are both 1. A single switch that used both as case labels would not compile.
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
		/// Byte widths: 1 for UINT8, 2 for UINT16, and 4 for both UINT32 and FLOAT.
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
