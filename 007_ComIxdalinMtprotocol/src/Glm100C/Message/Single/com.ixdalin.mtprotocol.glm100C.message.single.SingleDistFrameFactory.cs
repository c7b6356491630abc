/*
 * Lets .NET code call a Java factory that builds an IMtFrame from an IMtMessage, and lets Java
 * reach a managed override of that factory. A .NET call to CreateFrame packs the message handle
 * into a JNI argument, invokes Java createFrame through the shared _members table by its name and
 * signature, and wraps the returned Java object. In the other direction, Java reaches
 * n_CreateFrame through the delegate that the handler method caches, and that callback maps raw
 * handles back to managed peers. InterfaceConsts repeats the integer values of IMtFrameConstants
 * as C# constants.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Glm100C.Message.Single {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.single']/class[@name='SingleDistFrameFactory']"
	[Register ("com/ixdalin/mtprotocol/glm100C/message/single/SingleDistFrameFactory", DoNotGenerateAcw=true)]
	public class SingleDistFrameFactory : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtFrameFactory, global::Com.Ixdalin.Mtprotocol.Glm100C.IMtFrameConstants {
		static Delegate cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on CreateFrame, so the runtime asks for it when binding
		/// Java's createFrame to a managed subclass; the delegate is built on the first request
		/// only and reused after that.
		/// </summary>
		static Delegate GetCreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_Handler ()
		{
			if (cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_ == null)
				cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_CreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_);
			return cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_;
		}

		/// <summary>
		/// Both handles are borrowed with DoNotTransfer, so the wrappers made here neither own nor
		/// free the references Java passed in.
		/// </summary>
		static IntPtr n_CreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Single.SingleDistFrameFactory __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Single.SingleDistFrameFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Ixdalin.Mtprotocol.IMtMessage p0 = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtMessage> (native_p0, JniHandleOwnership.DoNotTransfer);
			// CreateFrame is virtual, so a managed override supplies the frame; the result becomes
			// a local JNI reference, the form a native method hands back to Java.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.CreateFrame (p0));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Binds the Java class to this managed type. The constructor, CreateFrame and the class
		/// handle all resolve Java members through this one static table, keyed by strings such as
		/// the __id in CreateFrame.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/glm100C/message/single/SingleDistFrameFactory", typeof (SingleDistFrameFactory));

		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType give the base class the Java class and managed type
		/// this binding covers. This lets a call from a managed subclass reach the Java
		/// implementation instead of looping back into its own override.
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
		/// Wraps a Java object that already exists, such as a result mapped by GetObject; transfer
		/// says whether this wrapper takes ownership of javaReference.
		/// </summary>
		protected SingleDistFrameFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.single']/class[@name='SingleDistFrameFactory']/constructor[@name='SingleDistFrameFactory' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe SingleDistFrameFactory () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle means this peer is already tied to a Java object, so a second Java
			// instance must not be made.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// GetType() is the runtime type, so a managed subclass gets a Java object of its
				// own registered class rather than a plain instance of this one.
				JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// TransferLocalRef gives this wrapper ownership of the new reference; the handle
				// has to be set before FinishCreateInstance completes construction with this peer.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Calls Java createFrame with p0 and returns the wrapped frame; what a null or malformed
		/// message yields is decided by the Java method.
		/// </summary>
		[Register ("createFrame", "(Lcom/ixdalin/mtprotocol/MtMessage;)Lcom/ixdalin/mtprotocol/MtFrame;", "GetCreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_Handler")]
		public virtual unsafe global::Com.Ixdalin.Mtprotocol.IMtFrame CreateFrame (global::Com.Ixdalin.Mtprotocol.IMtMessage p0)
		{
			const string __id = "createFrame.(Lcom/ixdalin/mtprotocol/MtMessage;)Lcom/ixdalin/mtprotocol/MtFrame;";
		
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// The result arrives as a local reference; TransferLocalRef lets the wrapper take
				// it over and release it, so none is leaked.
				return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtFrame> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps p0 reachable until Java returns, so a collection cannot release its handle
				// while the call still uses it.
				global::System.GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Values of IMtFrameConstants as C# const fields, each Register naming the Java field it
		/// mirrors. Because they are const, they are compiled into calling code: a change needs
		/// callers rebuilt, and they never track the Java library on their own.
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
			/// Each mode value equals 192 + 4 × request format + response format, using the
			/// EnFrameFormat numbers. For example, short request (1) with ext response (2) gives
			/// 192 + 4 + 2 = 198, matching EnFrameModeShortReqExtResp.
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
			/// Numbers repeat across groups (3 is also EnCommStatusChecksumError and
			/// EnFrameFormatReserved), so a value means nothing without knowing its group.
			/// </summary>
			[global::Android.Runtime.Register ("EN_FRAME_TYPE_REQUEST")]
			public const int EnFrameTypeRequest = (int) 3;

			[global::Android.Runtime.Register ("EN_FRAME_TYPE_RESPONSE")]
			public const int EnFrameTypeResponse = (int) 0;

			/// <summary>
			/// Request positions: mode 0, command 1, then the size's low byte at 2 and high byte at
			/// 3, two adjacent bytes matching SizeUint16.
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
			/// Response positions overlap: RespCmdExt and RespSizeLong are both 1, so a reader must
			/// know which layout applies before using either.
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
			/// Sizes in bytes; SizeFloat and SizeUint32 are both 4.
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
