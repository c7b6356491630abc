/*
 * Exposes a Java frame factory to managed code: CreateFrame passes a message object across JNI to
 * the Java createFrame method and wraps the frame that comes back. Calls also run the other way:
 * when a managed subclass overrides CreateFrame, the runtime looks up the handler named in its
 * Register attribute, and Java calls land in n_CreateFrame, which finds the managed peer and
 * dispatches to the override. The nested constants carry the values of the implemented
 * frame-constants interface, covering status codes, frame formats and modes, byte offsets in the
 * transmit buffer and field sizes. All state lives on the Java object; the managed side keeps only
 * its handle and static caches.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Rotation.Message.Access_lock {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.access_lock']/class[@name='AccessLockFrameFactory']"
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/rotation/message/access_lock/AccessLockFrameFactory", DoNotGenerateAcw=true)]
	public partial class AccessLockFrameFactory : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtFrameFactory, global::Com.Ixdalin.Mtprotocol.Glm100C.IMtFrameConstants {
		/// <summary>
		/// Per-class cache of the Java class and its method IDs, keyed by JNI name and signature;
		/// the path must match the Java class exactly.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/rotation/message/access_lock/AccessLockFrameFactory", typeof (AccessLockFrameFactory));
		/// <summary>
		/// Holds the Java interface's constant fields as C# consts. These are copied into calling
		/// code at build time, so editing a value here changes neither the Java library nor code
		/// already built against it.
		/// </summary>
		public static class InterfaceConsts {
			/// <summary>
			/// Status codes run from 0 to 6 with no gaps, and only EnCommStatusSuccess is 0.
			/// </summary>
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
			/// Frame formats take 0 to 3 in a different order from a natural reading: long is 0,
			/// short 1, ext 2 and reserved 3.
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
			/// Frame modes pair a request format with a response format. The values are 192, 193,
			/// 194, 196, 197, 198, 200, 201 and 202, skipping 195 and 199, so they cannot be
			/// treated as a contiguous range.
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

			/// <summary>
			/// Request and response frame types are 3 and 0, not 1 and 0.
			/// </summary>
			[Register ("EN_FRAME_TYPE_REQUEST")]
			public const int EnFrameTypeRequest = (int) 3;

			[Register ("EN_FRAME_TYPE_RESPONSE")]
			public const int EnFrameTypeResponse = (int) 0;

			/// <summary>
			/// Byte offsets in the outgoing buffer for a request header: mode at 0, command at 1,
			/// then a 16-bit size split into LSB at 2 and MSB at 3. A size of 300 is written as 44
			/// at offset 2 and 1 at offset 3.
			/// </summary>
			[Register ("EN_TX_FIFO_OFFSET_REQ_CMD")]
			public const int EnTxFifoOffsetReqCmd = (int) 1;

			[Register ("EN_TX_FIFO_OFFSET_REQ_MODE")]
			public const int EnTxFifoOffsetReqMode = (int) 0;

			[Register ("EN_TX_FIFO_OFFSET_REQ_SIZE_LSB")]
			public const int EnTxFifoOffsetReqSizeLsb = (int) 2;

			[Register ("EN_TX_FIFO_OFFSET_REQ_SIZE_MSB")]
			public const int EnTxFifoOffsetReqSizeMsb = (int) 3;

			/// <summary>
			/// Response offsets overlap: status sits at 0, offset 1 is named both for an extended
			/// command byte and for a long-frame size, and offsets 2 and 3 hold the extended size
			/// bytes.
			/// </summary>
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

			/// <summary>
			/// Field widths in bytes; float and 32-bit integer both take 4.
			/// </summary>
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
		/// JNI class handle taken from the peer cache; new hides the class_ref inherited from the
		/// base class.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returns this type's cache, so the inherited invoke helpers resolve methods against this
		/// Java class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdType, tells the runtime which Java class and managed type this
		/// binding stands for. When an instance's runtime type differs, it is a managed subclass,
		/// and calls go non-virtually to the Java method so that an override does not end up
		/// calling itself.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap an existing Java factory object without running a Java
		/// constructor.
		/// </summary>
		protected AccessLockFrameFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Delegate for the Java-to-managed path, built on first request and reused afterward.
		/// </summary>
		static Delegate cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_;
#pragma warning disable 0169
		/// <summary>
		/// Named in CreateFrame's Register attribute; the runtime calls it when a managed subclass
		/// overrides that method and the Java method must be routed to managed code.
		/// </summary>
		static Delegate GetCreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_Handler ()
		{
			if (cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_ == null)
				cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_CreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_);
			return cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_;
		}

		/// <summary>
		/// Entry point Java uses for an overridden createFrame. Both incoming references belong to
		/// the JNI call, hence DoNotTransfer. The result goes back as a fresh local reference that
		/// Java then owns, and a Java null message arrives as a null p0.
		/// </summary>
		static IntPtr n_CreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			Com.Ixdalin.Mtprotocol.Rotation.Message.Access_lock.AccessLockFrameFactory __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Rotation.Message.Access_lock.AccessLockFrameFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Ixdalin.Mtprotocol.IMtMessage p0 = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtMessage> (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.CreateFrame (p0));
		}
#pragma warning restore 0169

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.access_lock']/class[@name='AccessLockFrameFactory']/constructor[@name='AccessLockFrameFactory' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe AccessLockFrameFactory () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skip making a Java object when the Java side already created this instance.
			if (Handle != IntPtr.Zero)
				return;

			// The handle is stored before the Java constructor runs in FinishCreateInstance, so
			// any callback made during construction finds this peer.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.access_lock']/class[@name='AccessLockFrameFactory']/method[@name='createFrame' and count(parameter)=1 and parameter[1][@type='com.ixdalin.mtprotocol.MtMessage']]"
		[Register ("createFrame", "(Lcom/ixdalin/mtprotocol/MtMessage;)Lcom/ixdalin/mtprotocol/MtFrame;", "GetCreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_Handler")]
		public virtual unsafe global::Com.Ixdalin.Mtprotocol.IMtFrame CreateFrame (global::Com.Ixdalin.Mtprotocol.IMtMessage p0)
		{
			// Cache key for the method ID: the Java name plus the JNI signature, which must match
			// the Java method exactly.
			const string __id = "createFrame.(Lcom/ixdalin/mtprotocol/MtMessage;)Lcom/ixdalin/mtprotocol/MtFrame;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null message becomes a Java null. Any other argument must derive from
				// Java.Lang.Object, or the cast throws InvalidCastException before the call is
				// made.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Dispatch is virtual unless this instance is a managed subclass, as decided by
				// the threshold members above.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Takes ownership of the returned local reference; a null return handle yields a
				// null frame.
				return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtFrame> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the message's managed peer, and so its handle, alive until the Java call
				// has finished using it.
				GC.KeepAlive (p0);
			}
		}

	}
}
