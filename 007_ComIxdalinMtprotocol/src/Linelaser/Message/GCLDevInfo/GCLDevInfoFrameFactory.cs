/*
 * Exposes a Java frame-factory class to managed code. A managed CreateFrame call goes through JNI
 * to the Java createFrame method. When Java calls createFrame on an object whose managed subclass
 * overrides it, the handler registered by name routes the call back into the managed override.
 * Every lookup goes through the static _members table, which is keyed by the Java class name. The
 * nested InterfaceConsts copies the integer constants of the implemented frame-constants
 * interface.
 */
using System;
using Android.Runtime;
using Java.Interop;
using System.Diagnostics.CodeAnalysis;

namespace Com.Ixdalin.Mtprotocol.Linelaser.Message.GCLDevInfo {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.GCLDevInfo']/class[@name='GCLDevInfoFrameFactory']"
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/linelaser/message/GCLDevInfo/GCLDevInfoFrameFactory", DoNotGenerateAcw=true)]
	#pragma warning disable CS1591
	public partial class GCLDevInfoFrameFactory : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtFrameFactory, global::Com.Ixdalin.Mtprotocol.Glm100C.IMtFrameConstants {
		/// <summary>
		/// Hides the base class_ref with the handle of the Java class that _members resolved from
		/// the registered class name.
		/// </summary>
		internal static new nint class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override nint ThresholdClass {
			// The invoke helpers compare an object's runtime type with ThresholdClass and
			// ThresholdType. That tells them whether to call this Java class directly or to
			// dispatch virtually for a managed subclass.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists; transfer says whether this wrapper takes over
		/// the given reference or leaves it with the caller.
		/// </summary>
		protected GCLDevInfoFrameFactory (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.GCLDevInfo']/class[@name='GCLDevInfoFrameFactory']/constructor[@name='GCLDevInfoFrameFactory' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe GCLDevInfoFrameFactory () : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means a subclass constructor or the runtime already bound a Java
			// object, so a second one must not be created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Passing GetType() lets a managed subclass get its own Java peer. SetHandle
				// adopts the returned local reference, and the Java constructor completes only
				// after the handle is stored.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		static Delegate cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_;
		/// <summary>
		/// The Register attribute on CreateFrame names this getter, so the runtime finds it when
		/// registering an override; the null check builds the wrapper delegate only once.
		/// </summary>
		private static Delegate GetCreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_Handler ()
		{
			if (cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_ == null)
				cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_CreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_);
			return cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_;
		}

		/// <summary>
		/// Java enters here for an overridden createFrame. Both handles are unwrapped without
		/// taking ownership, the managed CreateFrame runs, and the result returns as a new local
		/// reference.
		/// </summary>
		static IntPtr n_CreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Linelaser.Message.GCLDevInfo.GCLDevInfoFrameFactory> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.IMtMessage> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.CreateFrame (p0));
		}

		/// <summary>
		/// Passes the message handle, or a zero handle when p0 is null, to Java createFrame and
		/// wraps the returned frame; a null Java result gives null.
		/// </summary>
		[global::Android.Runtime.Register ("createFrame", "(Lcom/ixdalin/mtprotocol/MtMessage;)Lcom/ixdalin/mtprotocol/MtFrame;", "GetCreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_Handler")]
		public virtual unsafe global::Com.Ixdalin.Mtprotocol.IMtFrame? CreateFrame (global::Com.Ixdalin.Mtprotocol.IMtMessage? p0)
		{
			try {
				// The lookup key joins method name and JNI descriptor and must match the Java
				// method exactly, or the call fails at run time.
				var __args = stackalloc JniArgumentValue [1];
				// p0 must be a Java.Lang.Object peer for this cast to succeed.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("createFrame.(Lcom/ixdalin/mtprotocol/MtMessage;)Lcom/ixdalin/mtprotocol/MtFrame;", this, __args);
				// TransferLocalRef hands the returned local reference to the wrapper.
				return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtFrame> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps p0 reachable until the Java call returns, since only its raw handle went
				// into __args.
				global::System.GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Being static readonly, it is set before any member above first reads it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/linelaser/message/GCLDevInfo/GCLDevInfoFrameFactory", typeof (GCLDevInfoFrameFactory));

		// Metadata.xml XPath interface reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.GCLDevInfo']/class[@name='GCLDevInfoFrameFactory']/interface[@name='MtFrameConstants']"
		public static class InterfaceConsts {
			/// <summary>
			/// Each constant keeps its Java field name in Register. Being const, the values are
			/// copied into calling assemblies, so a Java-side change also needs those callers
			/// rebuilt.
			/// </summary>
			[Register ("EN_COMM_STATUS_ACCESS_DENIED")]
			public const int EnCommStatusAccessDenied = 5;
			[Register ("EN_COMM_STATUS_CHECKSUM_ERROR")]
			public const int EnCommStatusChecksumError = 3;
			[Register ("EN_COMM_STATUS_CMD_UNKONWN")]
			public const int EnCommStatusCmdUnkonwn = 4;
			[Register ("EN_COMM_STATUS_MODE_NOT_SUPPORTED_OR_INVALID")]
			public const int EnCommStatusModeNotSupportedOrInvalid = 2;
			[Register ("EN_COMM_STATUS_PARAM_OR_DATA_ERROR")]
			public const int EnCommStatusParamOrDataError = 6;
			[Register ("EN_COMM_STATUS_SUCCESS")]
			public const int EnCommStatusSuccess = 0;
			[Register ("EN_COMM_STATUS_TIMEOUT")]
			public const int EnCommStatusTimeout = 1;
			[Register ("EN_FRAME_FORMAT_EXT")]
			public const int EnFrameFormatExt = 2;
			[Register ("EN_FRAME_FORMAT_LONG")]
			public const int EnFrameFormatLong = 0;
			[Register ("EN_FRAME_FORMAT_RESERVED")]
			public const int EnFrameFormatReserved = 3;
			[Register ("EN_FRAME_FORMAT_SHORT")]
			public const int EnFrameFormatShort = 1;
			/// <summary>
			/// The frame modes form three runs of three: 192 to 194, 196 to 198 and 200 to 202.
			/// </summary>
			[Register ("EN_FRAME_MODE_EXT_REQ_EXT_RESP")]
			public const int EnFrameModeExtReqExtResp = 202;
			[Register ("EN_FRAME_MODE_EXT_REQ_LONG_RESP")]
			public const int EnFrameModeExtReqLongResp = 200;
			[Register ("EN_FRAME_MODE_EXT_REQ_SHORT_RESP")]
			public const int EnFrameModeExtReqShortResp = 201;
			[Register ("EN_FRAME_MODE_LONG_REQ_EXT_RESP")]
			public const int EnFrameModeLongReqExtResp = 194;
			[Register ("EN_FRAME_MODE_LONG_REQ_LONG_RESP")]
			public const int EnFrameModeLongReqLongResp = 192;
			[Register ("EN_FRAME_MODE_LONG_REQ_SHORT_RESP")]
			public const int EnFrameModeLongReqShortResp = 193;
			[Register ("EN_FRAME_MODE_SHORT_REQ_EXT_RESP")]
			public const int EnFrameModeShortReqExtResp = 198;
			[Register ("EN_FRAME_MODE_SHORT_REQ_LONG_RESP")]
			public const int EnFrameModeShortReqLongResp = 196;
			[Register ("EN_FRAME_MODE_SHORT_REQ_SHORT_RESP")]
			public const int EnFrameModeShortReqShortResp = 197;
			[Register ("EN_FRAME_TYPE_REQUEST")]
			public const int EnFrameTypeRequest = 3;
			[Register ("EN_FRAME_TYPE_RESPONSE")]
			public const int EnFrameTypeResponse = 0;
			/// <summary>
			/// Request offsets 0 to 3 name mode, command and two size bytes; response offsets reuse
			/// 0 to 3, with two names sharing 1.
			/// </summary>
			[Register ("EN_TX_FIFO_OFFSET_REQ_CMD")]
			public const int EnTxFifoOffsetReqCmd = 1;
			[Register ("EN_TX_FIFO_OFFSET_REQ_MODE")]
			public const int EnTxFifoOffsetReqMode = 0;
			[Register ("EN_TX_FIFO_OFFSET_REQ_SIZE_LSB")]
			public const int EnTxFifoOffsetReqSizeLsb = 2;
			[Register ("EN_TX_FIFO_OFFSET_REQ_SIZE_MSB")]
			public const int EnTxFifoOffsetReqSizeMsb = 3;
			[Register ("EN_TX_FIFO_OFFSET_RESP_CMD_EXT")]
			public const int EnTxFifoOffsetRespCmdExt = 1;
			[Register ("EN_TX_FIFO_OFFSET_RESP_SIZE_LONG")]
			public const int EnTxFifoOffsetRespSizeLong = 1;
			[Register ("EN_TX_FIFO_OFFSET_RESP_SIZE_LSB_EXT")]
			public const int EnTxFifoOffsetRespSizeLsbExt = 2;
			[Register ("EN_TX_FIFO_OFFSET_RESP_SIZE_MSB_EXT")]
			public const int EnTxFifoOffsetRespSizeMsbExt = 3;
			[Register ("EN_TX_FIFO_OFFSET_RESP_STATUS")]
			public const int EnTxFifoOffsetRespStatus = 0;
			[Register ("SIZE_FLOAT")]
			public const int SizeFloat = 4;
			[Register ("SIZE_UINT16")]
			public const int SizeUint16 = 2;
			[Register ("SIZE_UINT32")]
			public const int SizeUint32 = 4;
			[Register ("SIZE_UINT8")]
			public const int SizeUint8 = 1;
		}
	}
}
