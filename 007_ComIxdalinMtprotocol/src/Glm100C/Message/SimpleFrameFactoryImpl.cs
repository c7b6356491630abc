/*
 * Exposes a Java frame factory that builds a frame from a message, together with the integer
 * constants of the frame-constants interface it implements. The constants sit in the nested
 * InterfaceConsts class, each registered under its Java field name, so reading one needs no JNI
 * call. CreateFrame passes the message handle to the Java createFrame method and wraps the
 * returned frame. The handler getter and n_ callback route Java calls to createFrame back to a
 * managed override. The static _members table supplies the class and method lookups.
 */
using Android.Runtime;
using Com.Ixdalin.Mtprotocol.Glm100C.Message;
using Java.Interop;
using System;
namespace Com.Ixdalin.Mtprotocol.Glm100C.Message {
	[global::Android.Runtime.RegisterAttribute ("com/ixdalin/mtprotocol/glm100C/message/SimpleFrameFactoryImpl", DoNotGenerateAcw=true)]
	public class SimpleFrameFactoryImpl : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtFrameFactory, global::Com.Ixdalin.Mtprotocol.Glm100C.IMtFrameConstants {
		/// <summary>
		/// Each value is a C# const, so code compiled against it embeds the number itself instead
		/// of reading it at run time.
		/// </summary>
		public static class InterfaceConsts {
			/// <summary>
			/// The status codes run from 0 to 6 with no gaps, so each status number maps to exactly
			/// one name here.
			/// </summary>
			[global::Android.Runtime.RegisterAttribute ("EN_COMM_STATUS_SUCCESS")]
			public const int EnCommStatusSuccess = 0;

			[global::Android.Runtime.RegisterAttribute ("EN_COMM_STATUS_TIMEOUT")]
			public const int EnCommStatusTimeout = 1;

			[global::Android.Runtime.RegisterAttribute ("EN_COMM_STATUS_MODE_NOT_SUPPORTED_OR_INVALID")]
			public const int EnCommStatusModeNotSupportedOrInvalid = 2;

			[global::Android.Runtime.RegisterAttribute ("EN_COMM_STATUS_CHECKSUM_ERROR")]
			public const int EnCommStatusChecksumError = 3;

			[global::Android.Runtime.RegisterAttribute ("EN_COMM_STATUS_CMD_UNKONWN")]
			public const int EnCommStatusCmdUnkonwn = 4;

			[global::Android.Runtime.RegisterAttribute ("EN_COMM_STATUS_ACCESS_DENIED")]
			public const int EnCommStatusAccessDenied = 5;

			[global::Android.Runtime.RegisterAttribute ("EN_COMM_STATUS_PARAM_OR_DATA_ERROR")]
			public const int EnCommStatusParamOrDataError = 6;

			/// <summary>
			/// Frame formats use 0 to 3, the same numbers as the first status codes, so a caller
			/// has to know which group a value belongs to before reading it.
			/// </summary>
			[global::Android.Runtime.RegisterAttribute ("EN_FRAME_FORMAT_LONG")]
			public const int EnFrameFormatLong = 0;

			[global::Android.Runtime.RegisterAttribute ("EN_FRAME_FORMAT_SHORT")]
			public const int EnFrameFormatShort = 1;

			[global::Android.Runtime.RegisterAttribute ("EN_FRAME_FORMAT_EXT")]
			public const int EnFrameFormatExt = 2;

			[global::Android.Runtime.RegisterAttribute ("EN_FRAME_FORMAT_RESERVED")]
			public const int EnFrameFormatReserved = 3;

			/// <summary>
			/// The frame modes are not listed in numeric order. Sorted, they are 192, 193, 194,
			/// 196, 197, 198, 200, 201 and 202, so 195 and 199 are not used.
			/// </summary>
			[global::Android.Runtime.RegisterAttribute ("EN_FRAME_MODE_EXT_REQ_EXT_RESP")]
			public const int EnFrameModeExtReqExtResp = 202;

			[global::Android.Runtime.RegisterAttribute ("EN_FRAME_MODE_EXT_REQ_LONG_RESP")]
			public const int EnFrameModeExtReqLongResp = 200;

			[global::Android.Runtime.RegisterAttribute ("EN_FRAME_MODE_EXT_REQ_SHORT_RESP")]
			public const int EnFrameModeExtReqShortResp = 201;

			[global::Android.Runtime.RegisterAttribute ("EN_FRAME_MODE_LONG_REQ_EXT_RESP")]
			public const int EnFrameModeLongReqExtResp = 194;

			[global::Android.Runtime.RegisterAttribute ("EN_FRAME_MODE_LONG_REQ_LONG_RESP")]
			public const int EnFrameModeLongReqLongResp = 192;

			[global::Android.Runtime.RegisterAttribute ("EN_FRAME_MODE_LONG_REQ_SHORT_RESP")]
			public const int EnFrameModeLongReqShortResp = 193;

			[global::Android.Runtime.RegisterAttribute ("EN_FRAME_MODE_SHORT_REQ_EXT_RESP")]
			public const int EnFrameModeShortReqExtResp = 198;

			[global::Android.Runtime.RegisterAttribute ("EN_FRAME_MODE_SHORT_REQ_LONG_RESP")]
			public const int EnFrameModeShortReqLongResp = 196;

			[global::Android.Runtime.RegisterAttribute ("EN_FRAME_MODE_SHORT_REQ_SHORT_RESP")]
			public const int EnFrameModeShortReqShortResp = 197;

			/// <summary>
			/// The request offsets are four distinct positions, 0 to 3.
			/// </summary>
			[global::Android.Runtime.RegisterAttribute ("EN_TX_FIFO_OFFSET_REQ_MODE")]
			public const int EnTxFifoOffsetReqMode = 0;

			[global::Android.Runtime.RegisterAttribute ("EN_TX_FIFO_OFFSET_REQ_CMD")]
			public const int EnTxFifoOffsetReqCmd = 1;

			[global::Android.Runtime.RegisterAttribute ("EN_TX_FIFO_OFFSET_REQ_SIZE_LSB")]
			public const int EnTxFifoOffsetReqSizeLsb = 2;

			[global::Android.Runtime.RegisterAttribute ("EN_TX_FIFO_OFFSET_REQ_SIZE_MSB")]
			public const int EnTxFifoOffsetReqSizeMsb = 3;

			/// <summary>
			/// The response offsets overlap: RespCmdExt and RespSizeLong both equal 1, so the same
			/// offset carries two names.
			/// </summary>
			[global::Android.Runtime.RegisterAttribute ("EN_TX_FIFO_OFFSET_RESP_STATUS")]
			public const int EnTxFifoOffsetRespStatus = 0;

			[global::Android.Runtime.RegisterAttribute ("EN_TX_FIFO_OFFSET_RESP_CMD_EXT")]
			public const int EnTxFifoOffsetRespCmdExt = 1;

			[global::Android.Runtime.RegisterAttribute ("EN_TX_FIFO_OFFSET_RESP_SIZE_LONG")]
			public const int EnTxFifoOffsetRespSizeLong = 1;

			[global::Android.Runtime.RegisterAttribute ("EN_TX_FIFO_OFFSET_RESP_SIZE_LSB_EXT")]
			public const int EnTxFifoOffsetRespSizeLsbExt = 2;

			[global::Android.Runtime.RegisterAttribute ("EN_TX_FIFO_OFFSET_RESP_SIZE_MSB_EXT")]
			public const int EnTxFifoOffsetRespSizeMsbExt = 3;

			/// <summary>
			/// Request is 3, not 1, so the two frame types are not consecutive numbers.
			/// </summary>
			[global::Android.Runtime.RegisterAttribute ("EN_FRAME_TYPE_RESPONSE")]
			public const int EnFrameTypeResponse = 0;

			[global::Android.Runtime.RegisterAttribute ("EN_FRAME_TYPE_REQUEST")]
			public const int EnFrameTypeRequest = 3;

			/// <summary>
			/// Byte widths of field types; float and uint32 are both 4, and uint8 is 1.
			/// </summary>
			[global::Android.Runtime.RegisterAttribute ("SIZE_FLOAT")]
			public const int SizeFloat = 4;

			[global::Android.Runtime.RegisterAttribute ("SIZE_UINT16")]
			public const int SizeUint16 = 2;

			[global::Android.Runtime.RegisterAttribute ("SIZE_UINT32")]
			public const int SizeUint32 = 4;

			[global::Android.Runtime.RegisterAttribute ("SIZE_UINT8")]
			public const int SizeUint8 = 1;

		}
		/// <summary>
		/// Raw JNI class handle taken from _members.
		/// </summary>
		internal new static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}
		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object; transfer says whether this wrapper owns the JNI
		/// reference.
		/// </summary>
		protected SimpleFrameFactoryImpl (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[Register (".ctor", "()V", "")]
		public unsafe SimpleFrameFactoryImpl () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a Java peer is already bound, creating another would orphan one of the two.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Uses the runtime type so a managed subclass gets its own Java type. The handle
				// must be set before the Java constructor runs in FinishCreateInstance.
				var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for Java calls to createFrame.
		/// </summary>
		static Delegate cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_;
#pragma warning disable 0169
		static Delegate GetCreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_Handler ()
		{
			// Created once on first request, then returned unchanged.
			if (cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_ == null)
				cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_CreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_);
			return cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_;
		}

		static IntPtr n_CreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// Both references stay owned by the JNI caller; the managed result goes back to Java
			// as a new local reference.
			SimpleFrameFactoryImpl __this = global::Java.Lang.Object.GetObject<SimpleFrameFactoryImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Ixdalin.Mtprotocol.IMtMessage? p0 = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtMessage> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.CreateFrame (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Binds CreateFrame to the Java createFrame signature and to the handler getter above.
		/// </summary>
		[Register ("createFrame", "(Lcom/ixdalin/mtprotocol/MtMessage;)Lcom/ixdalin/mtprotocol/MtFrame;", "GetCreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_Handler")]
		public unsafe virtual global::Com.Ixdalin.Mtprotocol.IMtFrame? CreateFrame (global::Com.Ixdalin.Mtprotocol.IMtMessage? p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null message is sent as a zero handle, which Java receives as null.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("createFrame.(Lcom/ixdalin/mtprotocol/MtMessage;)Lcom/ixdalin/mtprotocol/MtFrame;", this, __args);
				// The wrapper takes ownership of the returned local reference.
				return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtFrame> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Holds p0 alive until the JNI call finishes, so its handle is not released
				// mid-call.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Static, so class and method IDs are resolved once for all instances.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/glm100C/message/SimpleFrameFactoryImpl", typeof (SimpleFrameFactoryImpl));
	}
}
