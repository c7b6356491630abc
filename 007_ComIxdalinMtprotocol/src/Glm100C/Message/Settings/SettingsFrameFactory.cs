/*
 * Wraps a Java frame factory whose one operation, CreateFrame, turns a message into a frame by
 * calling the Java createFrame method, and publishes a set of protocol constants as C# consts.
 * Ordinary calls go from CreateFrame through _members into Java. The reverse path runs when a .NET
 * subclass overrides CreateFrame: Java calls n_CreateFrame, which finds the managed objects and
 * invokes the override. The handler getter named in the Register attribute, its delegate cache and
 * the native entry point must keep their names, because the runtime finds them by name.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Glm100C.Message.Settings
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.settings']/class[@name='SettingsFrameFactory']"
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/glm100C/message/settings/SettingsFrameFactory", DoNotGenerateAcw = true)]
	public partial class SettingsFrameFactory : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtFrameFactory, IMtFrameConstants {

		/// <summary>
		/// Protocol values tagged with the Java field names they belong to. Being const, they are
		/// copied into calling code at build time and never read from the JVM, so a change on the
		/// Java side is not picked up here. Values repeat across groups; for example
		/// EnFrameFormatExt and EnTxFifoOffsetRespSizeLsbExt are both 2, so compare a value only
		/// with constants from the group it belongs to.
		/// </summary>
		public static class InterfaceConsts {
			// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.settings']/class[@name='SettingsFrameFactory']/field[@name='EN_COMM_STATUS_ACCESS_DENIED']"
			[Register ("EN_COMM_STATUS_ACCESS_DENIED")]
			public const int EnCommStatusAccessDenied = (int) 5;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.settings']/class[@name='SettingsFrameFactory']/field[@name='EN_COMM_STATUS_CHECKSUM_ERROR']"
			[Register ("EN_COMM_STATUS_CHECKSUM_ERROR")]
			public const int EnCommStatusChecksumError = (int) 3;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.settings']/class[@name='SettingsFrameFactory']/field[@name='EN_COMM_STATUS_CMD_UNKONWN']"
			[Register ("EN_COMM_STATUS_CMD_UNKONWN")]
			public const int EnCommStatusCmdUnkonwn = (int) 4;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.settings']/class[@name='SettingsFrameFactory']/field[@name='EN_COMM_STATUS_MODE_NOT_SUPPORTED_OR_INVALID']"
			[Register ("EN_COMM_STATUS_MODE_NOT_SUPPORTED_OR_INVALID")]
			public const int EnCommStatusModeNotSupportedOrInvalid = (int) 2;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.settings']/class[@name='SettingsFrameFactory']/field[@name='EN_COMM_STATUS_PARAM_OR_DATA_ERROR']"
			[Register ("EN_COMM_STATUS_PARAM_OR_DATA_ERROR")]
			public const int EnCommStatusParamOrDataError = (int) 6;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.settings']/class[@name='SettingsFrameFactory']/field[@name='EN_COMM_STATUS_SUCCESS']"
			[Register ("EN_COMM_STATUS_SUCCESS")]
			public const int EnCommStatusSuccess = (int) 0;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.settings']/class[@name='SettingsFrameFactory']/field[@name='EN_COMM_STATUS_TIMEOUT']"
			[Register ("EN_COMM_STATUS_TIMEOUT")]
			public const int EnCommStatusTimeout = (int) 1;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.settings']/class[@name='SettingsFrameFactory']/field[@name='EN_FRAME_FORMAT_EXT']"
			[Register ("EN_FRAME_FORMAT_EXT")]
			public const int EnFrameFormatExt = (int) 2;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.settings']/class[@name='SettingsFrameFactory']/field[@name='EN_FRAME_FORMAT_LONG']"
			[Register ("EN_FRAME_FORMAT_LONG")]
			public const int EnFrameFormatLong = (int) 0;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.settings']/class[@name='SettingsFrameFactory']/field[@name='EN_FRAME_FORMAT_RESERVED']"
			[Register ("EN_FRAME_FORMAT_RESERVED")]
			public const int EnFrameFormatReserved = (int) 3;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.settings']/class[@name='SettingsFrameFactory']/field[@name='EN_FRAME_FORMAT_SHORT']"
			[Register ("EN_FRAME_FORMAT_SHORT")]
			public const int EnFrameFormatShort = (int) 1;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.settings']/class[@name='SettingsFrameFactory']/field[@name='EN_FRAME_MODE_EXT_REQ_EXT_RESP']"
			[Register ("EN_FRAME_MODE_EXT_REQ_EXT_RESP")]
			public const int EnFrameModeExtReqExtResp = (int) 202;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.settings']/class[@name='SettingsFrameFactory']/field[@name='EN_FRAME_MODE_EXT_REQ_LONG_RESP']"
			[Register ("EN_FRAME_MODE_EXT_REQ_LONG_RESP")]
			public const int EnFrameModeExtReqLongResp = (int) 200;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.settings']/class[@name='SettingsFrameFactory']/field[@name='EN_FRAME_MODE_EXT_REQ_SHORT_RESP']"
			[Register ("EN_FRAME_MODE_EXT_REQ_SHORT_RESP")]
			public const int EnFrameModeExtReqShortResp = (int) 201;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.settings']/class[@name='SettingsFrameFactory']/field[@name='EN_FRAME_MODE_LONG_REQ_EXT_RESP']"
			[Register ("EN_FRAME_MODE_LONG_REQ_EXT_RESP")]
			public const int EnFrameModeLongReqExtResp = (int) 194;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.settings']/class[@name='SettingsFrameFactory']/field[@name='EN_FRAME_MODE_LONG_REQ_LONG_RESP']"
			[Register ("EN_FRAME_MODE_LONG_REQ_LONG_RESP")]
			public const int EnFrameModeLongReqLongResp = (int) 192;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.settings']/class[@name='SettingsFrameFactory']/field[@name='EN_FRAME_MODE_LONG_REQ_SHORT_RESP']"
			[Register ("EN_FRAME_MODE_LONG_REQ_SHORT_RESP")]
			public const int EnFrameModeLongReqShortResp = (int) 193;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.settings']/class[@name='SettingsFrameFactory']/field[@name='EN_FRAME_MODE_SHORT_REQ_EXT_RESP']"
			[Register ("EN_FRAME_MODE_SHORT_REQ_EXT_RESP")]
			public const int EnFrameModeShortReqExtResp = (int) 198;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.settings']/class[@name='SettingsFrameFactory']/field[@name='EN_FRAME_MODE_SHORT_REQ_LONG_RESP']"
			[Register ("EN_FRAME_MODE_SHORT_REQ_LONG_RESP")]
			public const int EnFrameModeShortReqLongResp = (int) 196;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.settings']/class[@name='SettingsFrameFactory']/field[@name='EN_FRAME_MODE_SHORT_REQ_SHORT_RESP']"
			[Register ("EN_FRAME_MODE_SHORT_REQ_SHORT_RESP")]
			public const int EnFrameModeShortReqShortResp = (int) 197;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.settings']/class[@name='SettingsFrameFactory']/field[@name='EN_FRAME_TYPE_REQUEST']"
			[Register ("EN_FRAME_TYPE_REQUEST")]
			public const int EnFrameTypeRequest = (int) 3;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.settings']/class[@name='SettingsFrameFactory']/field[@name='EN_FRAME_TYPE_RESPONSE']"
			[Register ("EN_FRAME_TYPE_RESPONSE")]
			public const int EnFrameTypeResponse = (int) 0;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.settings']/class[@name='SettingsFrameFactory']/field[@name='EN_TX_FIFO_OFFSET_REQ_CMD']"
			[Register ("EN_TX_FIFO_OFFSET_REQ_CMD")]
			public const int EnTxFifoOffsetReqCmd = (int) 1;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.settings']/class[@name='SettingsFrameFactory']/field[@name='EN_TX_FIFO_OFFSET_REQ_MODE']"
			[Register ("EN_TX_FIFO_OFFSET_REQ_MODE")]
			public const int EnTxFifoOffsetReqMode = (int) 0;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.settings']/class[@name='SettingsFrameFactory']/field[@name='EN_TX_FIFO_OFFSET_REQ_SIZE_LSB']"
			[Register ("EN_TX_FIFO_OFFSET_REQ_SIZE_LSB")]
			public const int EnTxFifoOffsetReqSizeLsb = (int) 2;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.settings']/class[@name='SettingsFrameFactory']/field[@name='EN_TX_FIFO_OFFSET_REQ_SIZE_MSB']"
			[Register ("EN_TX_FIFO_OFFSET_REQ_SIZE_MSB")]
			public const int EnTxFifoOffsetReqSizeMsb = (int) 3;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.settings']/class[@name='SettingsFrameFactory']/field[@name='EN_TX_FIFO_OFFSET_RESP_CMD_EXT']"
			[Register ("EN_TX_FIFO_OFFSET_RESP_CMD_EXT")]
			public const int EnTxFifoOffsetRespCmdExt = (int) 1;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.settings']/class[@name='SettingsFrameFactory']/field[@name='EN_TX_FIFO_OFFSET_RESP_SIZE_LONG']"
			[Register ("EN_TX_FIFO_OFFSET_RESP_SIZE_LONG")]
			public const int EnTxFifoOffsetRespSizeLong = (int) 1;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.settings']/class[@name='SettingsFrameFactory']/field[@name='EN_TX_FIFO_OFFSET_RESP_SIZE_LSB_EXT']"
			[Register ("EN_TX_FIFO_OFFSET_RESP_SIZE_LSB_EXT")]
			public const int EnTxFifoOffsetRespSizeLsbExt = (int) 2;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.settings']/class[@name='SettingsFrameFactory']/field[@name='EN_TX_FIFO_OFFSET_RESP_SIZE_MSB_EXT']"
			[Register ("EN_TX_FIFO_OFFSET_RESP_SIZE_MSB_EXT")]
			public const int EnTxFifoOffsetRespSizeMsbExt = (int) 3;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.settings']/class[@name='SettingsFrameFactory']/field[@name='EN_TX_FIFO_OFFSET_RESP_STATUS']"
			[Register ("EN_TX_FIFO_OFFSET_RESP_STATUS")]
			public const int EnTxFifoOffsetRespStatus = (int) 0;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.settings']/class[@name='SettingsFrameFactory']/field[@name='SIZE_FLOAT']"
			[Register ("SIZE_FLOAT")]
			public const int SizeFloat = (int) 4;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.settings']/class[@name='SettingsFrameFactory']/field[@name='SIZE_UINT16']"
			[Register ("SIZE_UINT16")]
			public const int SizeUint16 = (int) 2;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.settings']/class[@name='SettingsFrameFactory']/field[@name='SIZE_UINT32']"
			[Register ("SIZE_UINT32")]
			public const int SizeUint32 = (int) 4;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.settings']/class[@name='SettingsFrameFactory']/field[@name='SIZE_UINT8']"
			[Register ("SIZE_UINT8")]
			public const int SizeUint8 = (int) 1;
		}

		/// <summary>
		/// Holds the Java class reference once class_ref has found it; zero until then.
		/// </summary>
		internal static IntPtr java_class_handle;
		/// <summary>
		/// Each read goes through FindClass, which fills java_class_handle on the first lookup and
		/// returns that cached reference afterwards.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/ixdalin/mtprotocol/glm100C/message/settings/SettingsFrameFactory", ref java_class_handle);
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the runtime which Java class and .NET type this
		/// wrapper stands for. The runtime uses them to tell calls on a plain SettingsFrameFactory
		/// apart from calls on a .NET subclass.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return typeof (SettingsFrameFactory); }
		}

		/// <summary>
		/// Wraps an existing Java object; transfer says whether this wrapper takes over the given
		/// reference or leaves it to the caller.
		/// </summary>
		protected SettingsFrameFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_ctor;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.settings']/class[@name='SettingsFrameFactory']/constructor[@name='SettingsFrameFactory' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe SettingsFrameFactory () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when the runtime has already given this instance a Java object.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// The constructor takes no arguments, so the block is empty; it exists only
				// because the creation calls take a pointer.
				JniArgumentValue* __args = stackalloc JniArgumentValue [0];

				// For a .NET subclass, the Java object must be an instance of that subclass's own
				// peer class, found from GetType(). Otherwise Java calls to overridden methods
				// would not reach the .NET code.
				if (GetType () != typeof (SettingsFrameFactory)) {
					// Allocation and construction are split: the handle is stored first and
					// FinishCreateInstance then runs the Java constructor. The object is therefore
					// already linked to this instance if that constructor calls back into .NET.
					// TransferLocalRef lets the wrapper take over the local reference returned by
					// the allocation.
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "()V", __args),
							JniHandleOwnership.TransferLocalRef);
					global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
					return;
				}

				// Resolved on first use and shared by every later instance.
				if (id_ctor == IntPtr.Zero)
					id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor, __args),
						JniHandleOwnership.TransferLocalRef);
				// Runs the Java no-argument constructor on the object allocated just above, using
				// the cached method ID.
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
			} finally {
			}
		}

		/// <summary>
		/// Cached callback delegate; built once by the handler getter below and returned on every
		/// later request.
		/// </summary>
		static Delegate cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on CreateFrame. The runtime calls it to bind Java's
		/// createFrame to n_CreateFrame when a .NET subclass overrides CreateFrame. CreateDelegate
		/// wraps the method so that a .NET exception is handed to Java instead of crossing the JNI
		/// boundary unhandled.
		/// </summary>
		static Delegate GetCreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_Handler ()
		{
			if (cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_ == null)
				cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_CreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_);
			return cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_;
		}

		/// <summary>
		/// Entry point that Java calls. jnienv is the JNI environment, native__this is the Java
		/// receiver and native_p0 is the message argument, all as raw handles.
		/// </summary>
		static IntPtr n_CreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// DoNotTransfer, because Java still owns these references for the length of the call
			// and the wrappers must not free them.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Settings.SettingsFrameFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtMessage> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			// The override's frame goes back as a new local reference that Java then owns; a null
			// frame becomes a zero handle.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.CreateFrame (p0));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.settings']/class[@name='SettingsFrameFactory']/method[@name='createFrame' and count(parameter)=1 and parameter[1][@type='com.ixdalin.mtprotocol.MtMessage']]"
		[global::Android.Runtime.Register ("createFrame", "(Lcom/ixdalin/mtprotocol/MtMessage;)Lcom/ixdalin/mtprotocol/MtFrame;", "GetCreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_Handler")]
		public virtual unsafe global::Com.Ixdalin.Mtprotocol.IMtFrame? CreateFrame (global::Com.Ixdalin.Mtprotocol.IMtMessage? p0)
		{
			// Java method name and JNI signature joined by a dot; _members uses this key to
			// resolve and cache the method ID.
			const string __id = "createFrame.(Lcom/ixdalin/mtprotocol/MtMessage;)Lcom/ixdalin/mtprotocol/MtFrame;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Carries the message's Java handle; a null message is passed as a null Java
				// reference.
				__args [0] = new JniArgumentValue (p0);
				// Java returns a local reference to the frame. TransferLocalRef hands it to the
				// returned wrapper, which keeps its own reference and releases the local one.
				global::Com.Ixdalin.Mtprotocol.IMtFrame? __result = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtFrame> (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args)!.Handle, JniHandleOwnership.TransferLocalRef)!;
				return __result;
			} finally {
				// Keeps p0's wrapper reachable until the Java call has finished, so its Java
				// reference is not released while Java may still be reading it.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Per-class table of Java members keyed by the Java class name; CreateFrame's method ID is
		/// cached here after its first call.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/glm100C/message/settings/SettingsFrameFactory", typeof (SettingsFrameFactory));
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}
	}
}
