/*
 * Lets managed code create a Java frame-factory object and call its createFrame method across JNI,
 * turning a message into a frame. The static _members table ties this type to its Java class name,
 * and every property, constructor and call below resolves through it. A managed call to
 * CreateFrame passes the message's JNI handle to Java and wraps the returned reference. When a
 * managed subclass overrides CreateFrame, Java reaches it the other way: through the handler
 * getter named in the Register attribute and the static n_ callback that getter wraps.
 * InterfaceConsts copies the Java interface's int constants as C# const values, which are compiled
 * into callers and cost no JNI call.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Glm100C.Message.Edc {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCDoRemoteFrameFactory']"
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/glm100C/message/edc/EDCDoRemoteFrameFactory", DoNotGenerateAcw=true)]
	public class EDCDoRemoteFrameFactory : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtFrameFactory, global::Com.Ixdalin.Mtprotocol.Glm100C.IMtFrameConstants {
		/// <summary>
		/// Gives the JNI class reference for this Java class from the shared _members table. The
		/// new modifier hides the base member of the same name, so code on this type gets this
		/// class rather than the base Java type.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// The extended JniPeerMembers for this object.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE1006:Naming Styles", Justification = "This is intentionally obscurely named; the name itself should never be used by user code.")]
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Returns the per-class table rather than a per-instance one, so all instances of this
			// type share one cache of JNI method IDs. The base class uses it to resolve the method
			// strings passed below.
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType both read _members. They name the Java class and the
		/// managed type where this binding's members are declared, which lets the runtime tell an
		/// exact instance of this type from a managed subclass.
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
		/// Wraps an existing Java object instead of creating one. The runtime uses it when a Java
		/// reference must surface as this managed type, and transfer decides whether the wrapper
		/// takes over the reference passed in or leaves it with the caller.
		/// </summary>
		protected EDCDoRemoteFrameFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// One table per class, built from the JNI class name and the managed type. The name must
		/// match the Java class exactly, because class_ref, construction and every method lookup
		/// depend on it.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/glm100C/message/edc/EDCDoRemoteFrameFactory", typeof (EDCDoRemoteFrameFactory));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCDoRemoteFrameFactory']/constructor[@name='EDCDoRemoteFrameFactory' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe EDCDoRemoteFrameFactory () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Handle can already be set when the Java side built the object first and the runtime
			// is activating this managed peer for it. Returning here keeps that single Java
			// instance instead of creating a second one.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Starts creating a Java object for the no-argument constructor. Passing GetType()
				// instead of a fixed type means a managed subclass is created as its own Java peer
				// class rather than as this one.
				var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// SetHandle sits between the two creation calls for a reason. It takes over the
				// new local reference, keeping a reference the wrapper owns and dropping the local
				// one, and binds this object to it before FinishCreateInstance completes
				// construction. As a result, a callback into managed overrides during the Java
				// constructor finds this peer.
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Metadata.xml XPath interface reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCDoRemoteFrameFactory']/interface[@name='EDCDoRemoteFrameFactory.InterfaceConsts']"
		/// </summary>
		[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/glm100C/message/edc/EDCDoRemoteFrameFactory$InterfaceConsts", DoNotGenerateAcw=true)]
		public static class InterfaceConsts {
			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCDoRemoteFrameFactory']/interface[@name='EDCDoRemoteFrameFactory.InterfaceConsts']/field[@name='EN_COMM_STATUS_ACCESS_DENIED']"
			/// </summary>
			[Register ("EN_COMM_STATUS_ACCESS_DENIED")]
			public const int EnCommStatusAccessDenied = (int)5;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCDoRemoteFrameFactory']/interface[@name='EDCDoRemoteFrameFactory.InterfaceConsts']/field[@name='EN_COMM_STATUS_CHECKSUM_ERROR']"
			/// </summary>
			[Register ("EN_COMM_STATUS_CHECKSUM_ERROR")]
			public const int EnCommStatusChecksumError = (int)3;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCDoRemoteFrameFactory']/interface[@name='EDCDoRemoteFrameFactory.InterfaceConsts']/field[@name='EN_COMM_STATUS_CMD_UNKONWN']"
			/// </summary>
			[Register ("EN_COMM_STATUS_CMD_UNKONWN")]
			public const int EnCommStatusCmdUnkonwn = (int)4;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCDoRemoteFrameFactory']/interface[@name='EDCDoRemoteFrameFactory.InterfaceConsts']/field[@name='EN_COMM_STATUS_MODE_NOT_SUPPORTED_OR_INVALID']"
			/// </summary>
			[Register ("EN_COMM_STATUS_MODE_NOT_SUPPORTED_OR_INVALID")]
			public const int EnCommStatusModeNotSupportedOrInvalid = (int)2;
			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCDoRemoteFrameFactory']/interface[@name='EDCDoRemoteFrameFactory.InterfaceConsts']/field[@name='EN_COMM_STATUS_PARAM_OR_DATA_ERROR']"
			/// </summary>
			[Register ("EN_COMM_STATUS_PARAM_OR_DATA_ERROR")]
			public const int EnCommStatusParamOrDataError = (int)6;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCDoRemoteFrameFactory']/interface[@name='EDCDoRemoteFrameFactory.InterfaceConsts']/field[@name='EN_COMM_STATUS_SUCCESS']"
			/// </summary>
			[Register ("EN_COMM_STATUS_SUCCESS")]
			public const int EnCommStatusSuccess = (int)0;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCDoRemoteFrameFactory']/interface[@name='EDCDoRemoteFrameFactory.InterfaceConsts']/field[@name='EN_COMM_STATUS_TIMEOUT']"
			/// </summary>
			[Register ("EN_COMM_STATUS_TIMEOUT")]
			public const int EnCommStatusTimeout = (int)1;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCDoRemoteFrameFactory']/interface[@name='EDCDoRemoteFrameFactory.InterfaceConsts']/field[@name='EN_FRAME_FORMAT_EXT']"
			/// </summary>
			[Register ("EN_FRAME_FORMAT_EXT")]
			public const int EnFrameFormatExt = (int)2;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCDoRemoteFrameFactory']/interface[@name='EDCDoRemoteFrameFactory.InterfaceConsts']/field[@name='EN_FRAME_FORMAT_LONG']"
			/// </summary>
			[Register ("EN_FRAME_FORMAT_LONG")]
			public const int EnFrameFormatLong = (int)0;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCDoRemoteFrameFactory']/interface[@name='EDCDoRemoteFrameFactory.InterfaceConsts']/field[@name='EN_FRAME_FORMAT_RESERVED']"
			/// </summary>
			[Register ("EN_FRAME_FORMAT_RESERVED")]
			public const int EnFrameFormatReserved = (int)3;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCDoRemoteFrameFactory']/interface[@name='EDCDoRemoteFrameFactory.InterfaceConsts']/field[@name='EN_FRAME_FORMAT_SHORT']"
			/// </summary>
			[Register ("EN_FRAME_FORMAT_SHORT")]
			public const int EnFrameFormatShort = (int)1;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCDoRemoteFrameFactory']/interface[@name='EDCDoRemoteFrameFactory.InterfaceConsts']/field[@name='EN_FRAME_MODE_EXT_REQ_EXT_RESP']"
			/// </summary>
			[Register ("EN_FRAME_MODE_EXT_REQ_EXT_RESP")]
			public const int EnFrameModeExtReqExtResp = (int)202;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCDoRemoteFrameFactory']/interface[@name='EDCDoRemoteFrameFactory.InterfaceConsts']/field[@name='EN_FRAME_MODE_EXT_REQ_LONG_RESP']"
			/// </summary>
			[Register ("EN_FRAME_MODE_EXT_REQ_LONG_RESP")]
			public const int EnFrameModeExtReqLongResp = (int)200;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCDoRemoteFrameFactory']/interface[@name='EDCDoRemoteFrameFactory.InterfaceConsts']/field[@name='EN_FRAME_MODE_EXT_REQ_SHORT_RESP']"
			/// </summary>
			[Register ("EN_FRAME_MODE_EXT_REQ_SHORT_RESP")]
			public const int EnFrameModeExtReqShortResp = (int)201;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCDoRemoteFrameFactory']/interface[@name='EDCDoRemoteFrameFactory.InterfaceConsts']/field[@name='EN_FRAME_MODE_LONG_REQ_EXT_RESP']"
			/// </summary>
			[Register ("EN_FRAME_MODE_LONG_REQ_EXT_RESP")]
			public const int EnFrameModeLongReqExtResp = (int)194;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCDoRemoteFrameFactory']/interface[@name='EDCDoRemoteFrameFactory.InterfaceConsts']/field[@name='EN_FRAME_MODE_LONG_REQ_LONG_RESP']"
			/// </summary>
			[Register ("EN_FRAME_MODE_LONG_REQ_LONG_RESP")]
			public const int EnFrameModeLongReqLongResp = (int)192;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCDoRemoteFrameFactory']/interface[@name='EDCDoRemoteFrameFactory.InterfaceConsts']/field[@name='EN_FRAME_MODE_LONG_REQ_SHORT_RESP']"
			/// </summary>
			[Register ("EN_FRAME_MODE_LONG_REQ_SHORT_RESP")]
			public const int EnFrameModeLongReqShortResp = (int)193;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCDoRemoteFrameFactory']/interface[@name='EDCDoRemoteFrameFactory.InterfaceConsts']/field[@name='EN_FRAME_MODE_SHORT_REQ_EXT_RESP']"
			/// </summary>
			[Register ("EN_FRAME_MODE_SHORT_REQ_EXT_RESP")]
			public const int EnFrameModeShortReqExtResp = (int)198;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCDoRemoteFrameFactory']/interface[@name='EDCDoRemoteFrameFactory.InterfaceConsts']/field[@name='EN_FRAME_MODE_SHORT_REQ_LONG_RESP']"
			/// </summary>
			[Register ("EN_FRAME_MODE_SHORT_REQ_LONG_RESP")]
			public const int EnFrameModeShortReqLongResp = (int)196;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCDoRemoteFrameFactory']/interface[@name='EDCDoRemoteFrameFactory.InterfaceConsts']/field[@name='EN_FRAME_MODE_SHORT_REQ_SHORT_RESP']"
			/// </summary>
			[Register ("EN_FRAME_MODE_SHORT_REQ_SHORT_RESP")]
			public const int EnFrameModeShortReqShortResp = (int)197;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCDoRemoteFrameFactory']/interface[@name='EDCDoRemoteFrameFactory.InterfaceConsts']/field[@name='EN_FRAME_TYPE_REQUEST']"
			/// </summary>
			[Register ("EN_FRAME_TYPE_REQUEST")]
			public const int EnFrameTypeRequest = (int)3;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCDoRemoteFrameFactory']/interface[@name='EDCDoRemoteFrameFactory.InterfaceConsts']/field[@name='EN_FRAME_TYPE_RESPONSE']"
			/// </summary>
			[Register ("EN_FRAME_TYPE_RESPONSE")]
			public const int EnFrameTypeResponse = (int)0;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCDoRemoteFrameFactory']/interface[@name='EDCDoRemoteFrameFactory.InterfaceConsts']/field[@name='EN_TX_FIFO_OFFSET_REQ_CMD']"
			/// </summary>
			[Register ("EN_TX_FIFO_OFFSET_REQ_CMD")]
			public const int EnTxFifoOffsetReqCmd = (int)1;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCDoRemoteFrameFactory']/interface[@name='EDCDoRemoteFrameFactory.InterfaceConsts']/field[@name='EN_TX_FIFO_OFFSET_REQ_MODE']"
			/// </summary>
			[Register ("EN_TX_FIFO_OFFSET_REQ_MODE")]
			public const int EnTxFifoOffsetReqMode = (int)0;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCDoRemoteFrameFactory']/interface[@name='EDCDoRemoteFrameFactory.InterfaceConsts']/field[@name='EN_TX_FIFO_OFFSET_REQ_SIZE_LSB']"
			/// </summary>
			[Register ("EN_TX_FIFO_OFFSET_REQ_SIZE_LSB")]
			public const int EnTxFifoOffsetReqSizeLsb = (int)2;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCDoRemoteFrameFactory']/interface[@name='EDCDoRemoteFrameFactory.InterfaceConsts']/field[@name='EN_TX_FIFO_OFFSET_REQ_SIZE_MSB']"
			/// </summary>
			[Register ("EN_TX_FIFO_OFFSET_REQ_SIZE_MSB")]
			public const int EnTxFifoOffsetReqSizeMsb = (int)3;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCDoRemoteFrameFactory']/interface[@name='EDCDoRemoteFrameFactory.InterfaceConsts']/field[@name='EN_TX_FIFO_OFFSET_RESP_CMD_EXT']"
			/// </summary>
			[Register ("EN_TX_FIFO_OFFSET_RESP_CMD_EXT")]
			public const int EnTxFifoOffsetRespCmdExt = (int)1;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCDoRemoteFrameFactory']/interface[@name='EDCDoRemoteFrameFactory.InterfaceConsts']/field[@name='EN_TX_FIFO_OFFSET_RESP_SIZE_LONG']"
			/// </summary>
			[Register ("EN_TX_FIFO_OFFSET_RESP_SIZE_LONG")]
			public const int EnTxFifoOffsetRespSizeLong = (int)1;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCDoRemoteFrameFactory']/interface[@name='EDCDoRemoteFrameFactory.InterfaceConsts']/field[@name='EN_TX_FIFO_OFFSET_RESP_SIZE_LSB_EXT']"
			/// </summary>
			[Register ("EN_TX_FIFO_OFFSET_RESP_SIZE_LSB_EXT")]
			public const int EnTxFifoOffsetRespSizeLsbExt = (int)2;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCDoRemoteFrameFactory']/interface[@name='EDCDoRemoteFrameFactory.InterfaceConsts']/field[@name='EN_TX_FIFO_OFFSET_RESP_SIZE_MSB_EXT']"
			/// </summary>
			[Register ("EN_TX_FIFO_OFFSET_RESP_SIZE_MSB_EXT")]
			public const int EnTxFifoOffsetRespSizeMsbExt = (int)3;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCDoRemoteFrameFactory']/interface[@name='EDCDoRemoteFrameFactory.InterfaceConsts']/field[@name='EN_TX_FIFO_OFFSET_RESP_STATUS']"
			/// </summary>
			[Register ("EN_TX_FIFO_OFFSET_RESP_STATUS")]
			public const int EnTxFifoOffsetRespStatus = (int)0;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCDoRemoteFrameFactory']/interface[@name='EDCDoRemoteFrameFactory.InterfaceConsts']/field[@name='SIZE_FLOAT']"
			/// </summary>
			[Register ("SIZE_FLOAT")]
			public const int SizeFloat = (int)4;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCDoRemoteFrameFactory']/interface[@name='EDCDoRemoteFrameFactory.InterfaceConsts']/field[@name='SIZE_UINT16']"
			/// </summary>
			[Register ("SIZE_UINT16")]
			public const int SizeUint16 = (int)2;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCDoRemoteFrameFactory']/interface[@name='EDCDoRemoteFrameFactory.InterfaceConsts']/field[@name='SIZE_UINT32']"
			/// </summary>
			[Register ("SIZE_UINT32")]
			public const int SizeUint32 = (int)4;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCDoRemoteFrameFactory']/interface[@name='EDCDoRemoteFrameFactory.InterfaceConsts']/field[@name='SIZE_UINT8']"
			/// </summary>
			[Register ("SIZE_UINT8")]
			public const int SizeUint8 = (int)1;
		}


		/// <summary>
		/// Caches the JNI-callable delegate for a managed override of CreateFrame. It stays null
		/// until the handler getter first runs and is then reused.
		/// </summary>
		static Delegate? cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_;
#pragma warning disable 0169
		/// <summary>
		/// The runtime finds this getter by the name given in the Register attribute on CreateFrame
		/// and calls it when registering native methods for a managed subclass. Renaming it without
		/// updating that string breaks the override. JNINativeWrapper.CreateDelegate wraps
		/// n_CreateFrame so that a managed exception is passed back to Java instead of crossing JNI
		/// unhandled.
		/// </summary>
		static Delegate GetCreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_Handler ()
		{
			if (cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_ == null)
				cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_CreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_);
			return cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_;
		}

		/// <summary>
		/// Entry point from Java: jnienv and native__this come from the JNI call, and native_p0 is
		/// the message argument. Both objects are looked up with DoNotTransfer because those
		/// references belong to the JNI call frame, not to the wrappers.
		/// </summary>
		static IntPtr n_CreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Edc.EDCDoRemoteFrameFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// A null native_p0 yields a null p0. The ! only silences the nullability warning, so
			// an override must accept a null message.
			var p0 = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtMessage> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			// Calls the virtual CreateFrame, which reaches the managed override, and turns the
			// returned frame into a new local reference for Java to own. A null frame goes back as
			// a zero handle, which Java sees as null.
			return JNIEnv.ToLocalJniHandle (__this.CreateFrame (p0));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCDoRemoteFrameFactory']/method[@name='createFrame' and count(parameter)=1 and parameter[1][@type='com.ixdalin.mtprotocol.MtMessage']]"
		[Register ("createFrame", "(Lcom/ixdalin/mtprotocol/MtMessage;)Lcom/ixdalin/mtprotocol/MtFrame;", "GetCreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_Handler")]
		public unsafe virtual global::Com.Ixdalin.Mtprotocol.IMtFrame? CreateFrame (global::Com.Ixdalin.Mtprotocol.IMtMessage? p0)
		{
			// Managed entry point: forwards to the Java createFrame method and wraps its result.
			// The try exists so the finally below runs whether the call returns or throws.
			try {
				var __args = stackalloc JniArgumentValue [1];
				// A null message is passed as a zero handle, which Java receives as null. The cast
				// requires p0 to derive from Java.Lang.Object; an IMtMessage implemented by a
				// managed type that does not derive from it throws InvalidCastException here.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// The string must equal the Java method name followed by its JNI signature, and
				// _members resolves and caches the method ID from it. When this instance is a
				// managed subclass, the call is made non-virtually, so it runs the Java
				// implementation instead of looping back into the managed override.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("createFrame.(Lcom/ixdalin/mtprotocol/MtMessage;)Lcom/ixdalin/mtprotocol/MtFrame;", this, __args);
				// The returned local reference is handed to the wrapper with TransferLocalRef, so
				// the wrapper releases it. A Java null result comes back as null.
				return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtFrame> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the message wrapper reachable until the Java call has returned. Without
				// it, a collection could release its Java reference while Java still uses the
				// handle copied into __args.
				GC.KeepAlive (p0);
			}
		}

	}
}
