/*
 * Wraps a Java frame factory so managed code can call its createFrame method, and so Java can call
 * back into a managed subclass that overrides it. Every call goes through the static _members
 * table, which ties the JNI class name to this managed type and resolves methods by
 * "name.signature" strings. A managed call to CreateFrame passes the message handle to Java and
 * wraps the returned frame. A Java call on an overriding managed object arrives at
 * n_CreateFrame_..., which finds the managed peer and calls CreateFrame on it. The nested
 * InterfaceConsts class repeats the frame constants as C# constants.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.List
{
	/// <summary>
	/// Base wrapper type for <c>com.ixdalin.mtprotocol.glm100C.message.sync.list.SyncListFrameFactory</c>.
	/// </summary>
	[Register ("com/ixdalin/mtprotocol/glm100C/message/sync/list/SyncListFrameFactory", DoNotGenerateAcw=true)]
	public class SyncListFrameFactory : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtFrameFactory, global::Com.Ixdalin.Mtprotocol.Glm100C.IMtFrameConstants {

		/// <summary>
		/// Raw JNI handle of the Java class, read from _members on every access, for code in this
		/// assembly that needs the class reference directly.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Java.Lang.Object uses these members to look up method IDs. Returning this class's
		/// _members makes those lookups resolve against the Java class named in the Register
		/// attribute, not a base class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdType, this marks this class as the boundary between the bound
		/// Java type and any managed subclass. Both read from the same _members, so they stay
		/// consistent.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The <see cref='global::System.Type'/> threshold type for <c>SyncListFrameFactory</c>.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The runtime uses this when an existing Java object must be wrapped. The transfer value
		/// says whether this wrapper takes ownership of javaReference, so passing the wrong value
		/// either leaks the reference or releases one that someone else still uses.
		/// </summary>
		protected SyncListFrameFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.sync.list']/class[@name='SyncListFrameFactory']/constructor[@name='SyncListFrameFactory' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe SyncListFrameFactory () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle here means the Java object already exists, as when Java
			// constructed an instance of a managed subclass and the runtime is now building its
			// peer. Creating a second Java object must be skipped.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// StartCreateInstance is given GetType() rather than this class, so that a managed
				// subclass gets a Java object of its own registered class.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// The local reference from StartCreateInstance is handed over to this object. This
				// must happen before FinishCreateInstance, which passes this and needs a valid
				// Handle.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java no-argument constructor "()V" on the new object.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Holds the delegate after its first creation, so the JNI registration for createFrame
		/// gets the same callback each time.
		/// </summary>
		static Delegate? cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on CreateFrame. The runtime calls it when a managed
		/// subclass overrides CreateFrame, to bind the Java method to n_CreateFrame_....
		/// </summary>
		static Delegate GetCreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_Handler ()
		{
			if (cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_ == null)
				cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_CreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_);
			return cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_;
		}

		/// <summary>
		/// Entry point when Java calls createFrame on an object backed by a managed subclass. Both
		/// incoming handles are owned by the Java caller, hence DoNotTransfer.
		/// </summary>
		static IntPtr n_CreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.List.SyncListFrameFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The null-forgiving operator only silences the compiler. If Java passes null, p0 is
			// null and CreateFrame receives null.
			var p0 = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtMessage> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			// The result becomes a new local reference that Java takes over. A null frame becomes
			// IntPtr.Zero, which Java sees as null.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.CreateFrame (p0));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.sync.list']/class[@name='SyncListFrameFactory']/method[@name='createFrame' and count(parameter)=1 and parameter[1][@type='com.ixdalin.mtprotocol.MtMessage']]"
		[Register ("createFrame", "(Lcom/ixdalin/mtprotocol/MtMessage;)Lcom/ixdalin/mtprotocol/MtFrame;", "GetCreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_Handler")]
		public virtual unsafe global::Com.Ixdalin.Mtprotocol.IMtFrame? CreateFrame (global::Com.Ixdalin.Mtprotocol.IMtMessage? p0)
		{
			try {
				// Holds one argument slot on the stack, matching the single parameter in the
				// "(Lcom/ixdalin/mtprotocol/MtMessage;)" signature.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null message is sent as a Java null. A non-null message must be a
				// Java.Lang.Object, because the cast throws InvalidCastException for any other
				// implementation of IMtMessage.
				__args [0] = new JniArgumentValue ((p0 is null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// The call is dispatched virtually, so a Java subclass's override of createFrame
				// runs when this wrapper stands for one.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("createFrame.(Lcom/ixdalin/mtprotocol/MtMessage;)Lcom/ixdalin/mtprotocol/MtFrame;", this, __args);
				// GetObject takes ownership of the returned local reference. A zero handle yields
				// null.
				return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtFrame> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the managed wrapper of p0 reachable until the Java call has returned, so
				// collection cannot release its Java reference mid-call.
				global::System.GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Created once per type. The JNI class name here must match the Register attribute on the
		/// class, or the class lookup fails on first use.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/glm100C/message/sync/list/SyncListFrameFactory", typeof (SyncListFrameFactory));

		/// <summary>
		/// Holds the frame constants as compile-time values: status codes 0 to 6, frame formats 0
		/// to 3, frame modes 192 to 202, frame types, TX FIFO offsets and field sizes in bytes.
		/// Because they are const, their values are baked into callers at build time. A change on
		/// the Java side therefore needs a matching edit here and a rebuild of the callers.
		/// </summary>
		public static class InterfaceConsts {

			/// <summary>Value <c>5</c></summary>
			[Register ("EN_COMM_STATUS_ACCESS_DENIED")]
			public const int EnCommStatusAccessDenied = 5;

			/// <summary>Value <c>3</c></summary>
			[Register ("EN_COMM_STATUS_CHECKSUM_ERROR")]
			public const int EnCommStatusChecksumError = 3;

			/// <summary>Value <c>4</c></summary>
			[Register ("EN_COMM_STATUS_CMD_UNKONWN")]
			public const int EnCommStatusCmdUnkonwn = 4;

			/// <summary>Value <c>2</c></summary>
			[Register ("EN_COMM_STATUS_MODE_NOT_SUPPORTED_OR_INVALID")]
			public const int EnCommStatusModeNotSupportedOrInvalid = 2;

			/// <summary>Value <c>6</c></summary>
			[Register ("EN_COMM_STATUS_PARAM_OR_DATA_ERROR")]
			public const int EnCommStatusParamOrDataError = 6;

			/// <summary>Value <c>0</c></summary>
			[Register ("EN_COMM_STATUS_SUCCESS")]
			public const int EnCommStatusSuccess = 0;

			/// <summary>Value <c>1</c></summary>
			[Register ("EN_COMM_STATUS_TIMEOUT")]
			public const int EnCommStatusTimeout = 1;

			/// <summary>Value <c>2</c></summary>
			[Register ("EN_FRAME_FORMAT_EXT")]
			public const int EnFrameFormatExt = 2;

			/// <summary>Value <c>0</c></summary>
			[Register ("EN_FRAME_FORMAT_LONG")]
			public const int EnFrameFormatLong = 0;

			/// <summary>Value <c>3</c></summary>
			[Register ("EN_FRAME_FORMAT_RESERVED")]
			public const int EnFrameFormatReserved = 3;

			/// <summary>Value <c>1</c></summary>
			[Register ("EN_FRAME_FORMAT_SHORT")]
			public const int EnFrameFormatShort = 1;

			/// <summary>Value <c>202</c></summary>
			[Register ("EN_FRAME_MODE_EXT_REQ_EXT_RESP")]
			public const int EnFrameModeExtReqExtResp = 202;

			/// <summary>Value <c>200</c></summary>
			[Register ("EN_FRAME_MODE_EXT_REQ_LONG_RESP")]
			public const int EnFrameModeExtReqLongResp = 200;

			/// <summary>Value <c>201</c></summary>
			[Register ("EN_FRAME_MODE_EXT_REQ_SHORT_RESP")]
			public const int EnFrameModeExtReqShortResp = 201;

			/// <summary>Value <c>194</c></summary>
			[Register ("EN_FRAME_MODE_LONG_REQ_EXT_RESP")]
			public const int EnFrameModeLongReqExtResp = 194;

			/// <summary>Value <c>192</c></summary>
			[Register ("EN_FRAME_MODE_LONG_REQ_LONG_RESP")]
			public const int EnFrameModeLongReqLongResp = 192;

			/// <summary>Value <c>193</c></summary>
			[Register ("EN_FRAME_MODE_LONG_REQ_SHORT_RESP")]
			public const int EnFrameModeLongReqShortResp = 193;

			/// <summary>Value <c>198</c></summary>
			[Register ("EN_FRAME_MODE_SHORT_REQ_EXT_RESP")]
			public const int EnFrameModeShortReqExtResp = 198;

			/// <summary>Value <c>196</c></summary>
			[Register ("EN_FRAME_MODE_SHORT_REQ_LONG_RESP")]
			public const int EnFrameModeShortReqLongResp = 196;

			/// <summary>Value <c>197</c></summary>
			[Register ("EN_FRAME_MODE_SHORT_REQ_SHORT_RESP")]
			public const int EnFrameModeShortReqShortResp = 197;

			/// <summary>Value <c>3</c></summary>
			[Register ("EN_FRAME_TYPE_REQUEST")]
			public const int EnFrameTypeRequest = 3;

			/// <summary>Value <c>0</c></summary>
			[Register ("EN_FRAME_TYPE_RESPONSE")]
			public const int EnFrameTypeResponse = 0;

			/// <summary>Value <c>1</c></summary>
			[Register ("EN_TX_FIFO_OFFSET_REQ_CMD")]
			public const int EnTxFifoOffsetReqCmd = 1;

			/// <summary>Value <c>0</c></summary>
			[Register ("EN_TX_FIFO_OFFSET_REQ_MODE")]
			public const int EnTxFifoOffsetReqMode = 0;

			/// <summary>Value <c>2</c></summary>
			[Register ("EN_TX_FIFO_OFFSET_REQ_SIZE_LSB")]
			public const int EnTxFifoOffsetReqSizeLsb = 2;

			/// <summary>Value <c>3</c></summary>
			[Register ("EN_TX_FIFO_OFFSET_REQ_SIZE_MSB")]
			public const int EnTxFifoOffsetReqSizeMsb = 3;

			/// <summary>Value <c>1</c></summary>
			[Register ("EN_TX_FIFO_OFFSET_RESP_CMD_EXT")]
			public const int EnTxFifoOffsetRespCmdExt = 1;

			/// <summary>Value <c>1</c></summary>
			[Register ("EN_TX_FIFO_OFFSET_RESP_SIZE_LONG")]
			public const int EnTxFifoOffsetRespSizeLong = 1;

			/// <summary>Value <c>2</c></summary>
			[Register ("EN_TX_FIFO_OFFSET_RESP_SIZE_LSB_EXT")]
			public const int EnTxFifoOffsetRespSizeLsbExt = 2;

			/// <summary>Value <c>3</c></summary>
			[Register ("EN_TX_FIFO_OFFSET_RESP_SIZE_MSB_EXT")]
			public const int EnTxFifoOffsetRespSizeMsbExt = 3;

			/// <summary>Value <c>0</c></summary>
			[Register ("EN_TX_FIFO_OFFSET_RESP_STATUS")]
			public const int EnTxFifoOffsetRespStatus = 0;

			/// <summary>Value <c>4</c></summary>
			[Register ("SIZE_FLOAT")]
			public const int SizeFloat = 4;

			/// <summary>Value <c>2</c></summary>
			[Register ("SIZE_UINT16")]
			public const int SizeUint16 = 2;

			/// <summary>Value <c>4</c></summary>
			[Register ("SIZE_UINT32")]
			public const int SizeUint32 = 4;

			/// <summary>Value <c>1</c></summary>
			[Register ("SIZE_UINT8")]
			public const int SizeUint8 = 1;
		}
	}
}
