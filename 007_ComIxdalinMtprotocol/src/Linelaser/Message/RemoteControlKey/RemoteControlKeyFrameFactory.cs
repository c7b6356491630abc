/*
 * Wraps a Java frame-factory class so managed code can create it and call it, and so Java can call
 * back into managed subclasses. The constructor creates the Java object and binds its handle.
 * CreateFrame passes an IMtMessage's handle to Java's createFrame and wraps the returned object as
 * an IMtFrame. When a managed subclass overrides CreateFrame, Java reaches it through the cached
 * delegate and n_CreateFrame, which turn raw JNI pointers back into managed objects. Every JNI
 * lookup goes through the shared static _members, and InterfaceConsts exposes the Java int
 * constants as C# const fields.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Linelaser.Message.RemoteControlKey
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.RemoteControlKey']/class[@name='RemoteControlKeyFrameFactory']"
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/linelaser/message/RemoteControlKey/RemoteControlKeyFrameFactory", DoNotGenerateAcw=true)]
	public partial class RemoteControlKeyFrameFactory : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtFrameFactory, global::Com.Ixdalin.Mtprotocol.Glm100C.IMtFrameConstants {
		/// <summary>
		/// Handle of the Java class, read from _members so every caller shares one class reference.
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
		/// ThresholdClass and ThresholdType tell the Java.Lang.Object base which Java class and
		/// managed type this wrapper stands for. _members compares the runtime type against them to
		/// choose between a virtual Java call and a non-virtual call to this class's own Java
		/// method, so a managed override that calls base does not loop back into itself.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap a Java object that already exists; transfer says whether
		/// this wrapper takes ownership of the passed reference.
		/// </summary>
		protected RemoteControlKeyFrameFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.RemoteControlKey']/class[@name='RemoteControlKeyFrameFactory']/constructor[@name='RemoteControlKeyFrameFactory' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe RemoteControlKeyFrameFactory () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "()V";

			// A non-zero handle means a Java object is already bound to this wrapper, so a second
			// one must not be created.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// StartCreateInstance uses the runtime type, so a managed subclass gets its own Java
			// class. SetHandle must bind the new local reference before FinishCreateInstance runs
			// the Java ()V constructor on it.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		/// <summary>
		/// Created lazily by the getter below and reused afterwards; the Register attribute on
		/// CreateFrame names that getter as the handler for a managed override of createFrame.
		/// </summary>
		static Delegate cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_;
#pragma warning disable 0169
		static Delegate GetCreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_Handler ()
		{
			if (cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_ == null)
				cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_CreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_);
			return cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_;
		}

		/// <summary>
		/// Entry point for Java. Both pointers are looked up with DoNotTransfer because the
		/// references belong to the Java caller. The virtual CreateFrame call then reaches the
		/// managed override, and its result goes back to Java as a new local reference.
		/// </summary>
		static IntPtr n_CreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Ixdalin.Mtprotocol.Linelaser.Message.RemoteControlKey.RemoteControlKeyFrameFactory __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.RemoteControlKey.RemoteControlKeyFrameFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// A Java null in native_p0 becomes a null p0, which is handed to CreateFrame
			// unchanged.
			global::Com.Ixdalin.Mtprotocol.IMtMessage? p0 = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtMessage> (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.CreateFrame (p0));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.RemoteControlKey']/class[@name='RemoteControlKeyFrameFactory']/method[@name='createFrame' and count(parameter)=1 and parameter[1][@type='com.ixdalin.mtprotocol.MtMessage']]"
		[Register ("createFrame", "(Lcom/ixdalin/mtprotocol/MtMessage;)Lcom/ixdalin/mtprotocol/MtFrame;", "GetCreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_Handler")]
		public virtual unsafe global::Com.Ixdalin.Mtprotocol.IMtFrame CreateFrame (global::Com.Ixdalin.Mtprotocol.IMtMessage p0)
		{
			// Joins the method name with its JNI signature; _members uses this key to look up and
			// cache the Java method ID.
			const string __id = "createFrame.(Lcom/ixdalin/mtprotocol/MtMessage;)Lcom/ixdalin/mtprotocol/MtFrame;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null message is sent as a Java null. A non-null message must derive from
				// Java.Lang.Object, or the cast throws InvalidCastException before any Java call
				// is made.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// TransferLocalRef hands the returned local reference to the wrapper, which then
				// owns and releases it.
				return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtFrame> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps p0's wrapper alive until the Java call returns, so its handle cannot be
				// collected while Java is still using it.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Binds this type to its Java class name; every handle, method-ID and dispatch lookup
		/// above goes through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/linelaser/message/RemoteControlKey/RemoteControlKeyFrameFactory", typeof (RemoteControlKeyFrameFactory));

		/// <summary>
		/// These are C# const values, so they are copied into calling assemblies at build time
		/// rather than read from Java at run time. Values repeat across groups:
		/// EnTxFifoOffsetReqCmd, EnTxFifoOffsetRespCmdExt and EnTxFifoOffsetRespSizeLong are all 1,
		/// and SizeFloat and SizeUint32 are both 4, so a value alone does not tell which constant
		/// was meant.
		/// </summary>
		public static class InterfaceConsts {

			/// <summary>Required field getter: value of <java-name>EN_COMM_STATUS_ACCESS_DENIED</java-name></summary>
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
