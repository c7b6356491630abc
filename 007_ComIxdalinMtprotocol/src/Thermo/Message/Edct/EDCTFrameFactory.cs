/*
 * Exposes a Java frame factory to C# through JNI. A nested static class mirrors the Java class's
 * integer constants: status codes, frame formats and modes, frame types, offsets and type sizes.
 * CreateFrame passes a message to the Java createFrame method and wraps the frame it returns.
 * Every Java call and type lookup goes through the single static _members table, which is keyed by
 * the JNI class name. Calls run both ways: managed callers reach Java through
 * InvokeVirtualObjectMethod, and Java reaches a managed override of CreateFrame through the
 * registered handler and the n_CreateFrame callback.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Thermo.Message.Edct
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.edct']/class[@name='EDCTFrameFactory']"
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/thermo/message/edct/EDCTFrameFactory", DoNotGenerateAcw=true)]
	public class EDCTFrameFactory : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtFrameFactory, global::Com.Ixdalin.Mtprotocol.Glm100C.IMtFrameConstants {
		/// <summary>
		/// Holds the Java class's integer constants as C# const fields, and each Register attribute
		/// names the matching Java field. C# const values are copied into every assembly that uses
		/// them and are not read from Java at run time. Editing a number here therefore changes
		/// only managed callers that are rebuilt, not the Java side. The status codes run from 0
		/// for success to 6, and the frame mode values sit between 192 and 202.
		/// </summary>
		public static class InterfaceConsts {
			// Metadata.xml XPath interface reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.edct']/class[@name='EDCTFrameFactory']/field[@name='EN_COMM_STATUS_ACCESS_DENIED']"
			[Register ("EN_COMM_STATUS_ACCESS_DENIED")]
			public const int EnCommStatusAccessDenied = (int) 5;

			// Metadata.xml XPath interface reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.edct']/class[@name='EDCTFrameFactory']/field[@name='EN_COMM_STATUS_CHECKSUM_ERROR']"
			[Register ("EN_COMM_STATUS_CHECKSUM_ERROR")]
			public const int EnCommStatusChecksumError = (int) 3;

			// Metadata.xml XPath interface reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.edct']/class[@name='EDCTFrameFactory']/field[@name='EN_COMM_STATUS_CMD_UNKONWN']"
			[Register ("EN_COMM_STATUS_CMD_UNKONWN")]
			public const int EnCommStatusCmdUnkonwn = (int) 4;

			// Metadata.xml XPath interface reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.edct']/class[@name='EDCTFrameFactory']/field[@name='EN_COMM_STATUS_MODE_NOT_SUPPORTED_OR_INVALID']"
			[Register ("EN_COMM_STATUS_MODE_NOT_SUPPORTED_OR_INVALID")]
			public const int EnCommStatusModeNotSupportedOrInvalid = (int) 2;

			// Metadata.xml XPath interface reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.edct']/class[@name='EDCTFrameFactory']/field[@name='EN_COMM_STATUS_PARAM_OR_DATA_ERROR']"
			[Register ("EN_COMM_STATUS_PARAM_OR_DATA_ERROR")]
			public const int EnCommStatusParamOrDataError = (int) 6;

			// Metadata.xml XPath interface reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.edct']/class[@name='EDCTFrameFactory']/field[@name='EN_COMM_STATUS_SUCCESS']"
			[Register ("EN_COMM_STATUS_SUCCESS")]
			public const int EnCommStatusSuccess = (int) 0;

			// Metadata.xml XPath interface reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.edct']/class[@name='EDCTFrameFactory']/field[@name='EN_COMM_STATUS_TIMEOUT']"
			[Register ("EN_COMM_STATUS_TIMEOUT")]
			public const int EnCommStatusTimeout = (int) 1;

			// Metadata.xml XPath interface reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.edct']/class[@name='EDCTFrameFactory']/field[@name='EN_FRAME_FORMAT_EXT']"
			[Register ("EN_FRAME_FORMAT_EXT")]
			public const int EnFrameFormatExt = (int) 2;

			// Metadata.xml XPath interface reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.edct']/class[@name='EDCTFrameFactory']/field[@name='EN_FRAME_FORMAT_LONG']"
			[Register ("EN_FRAME_FORMAT_LONG")]
			public const int EnFrameFormatLong = (int) 0;

			// Metadata.xml XPath interface reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.edct']/class[@name='EDCTFrameFactory']/field[@name='EN_FRAME_FORMAT_RESERVED']"
			[Register ("EN_FRAME_FORMAT_RESERVED")]
			public const int EnFrameFormatReserved = (int) 3;

			// Metadata.xml XPath interface reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.edct']/class[@name='EDCTFrameFactory']/field[@name='EN_FRAME_FORMAT_SHORT']"
			[Register ("EN_FRAME_FORMAT_SHORT")]
			public const int EnFrameFormatShort = (int) 1;

			// Metadata.xml XPath interface reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.edct']/class[@name='EDCTFrameFactory']/field[@name='EN_FRAME_MODE_EXT_REQ_EXT_RESP']"
			[Register ("EN_FRAME_MODE_EXT_REQ_EXT_RESP")]
			public const int EnFrameModeExtReqExtResp = (int) 202;

			// Metadata.xml XPath interface reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.edct']/class[@name='EDCTFrameFactory']/field[@name='EN_FRAME_MODE_EXT_REQ_LONG_RESP']"
			[Register ("EN_FRAME_MODE_EXT_REQ_LONG_RESP")]
			public const int EnFrameModeExtReqLongResp = (int) 200;

			// Metadata.xml XPath interface reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.edct']/class[@name='EDCTFrameFactory']/field[@name='EN_FRAME_MODE_EXT_REQ_SHORT_RESP']"
			[Register ("EN_FRAME_MODE_EXT_REQ_SHORT_RESP")]
			public const int EnFrameModeExtReqShortResp = (int) 201;

			// Metadata.xml XPath interface reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.edct']/class[@name='EDCTFrameFactory']/field[@name='EN_FRAME_MODE_LONG_REQ_EXT_RESP']"
			[Register ("EN_FRAME_MODE_LONG_REQ_EXT_RESP")]
			public const int EnFrameModeLongReqExtResp = (int) 194;

			// Metadata.xml XPath interface reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.edct']/class[@name='EDCTFrameFactory']/field[@name='EN_FRAME_MODE_LONG_REQ_LONG_RESP']"
			[Register ("EN_FRAME_MODE_LONG_REQ_LONG_RESP")]
			public const int EnFrameModeLongReqLongResp = (int) 192;

			// Metadata.xml XPath interface reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.edct']/class[@name='EDCTFrameFactory']/field[@name='EN_FRAME_MODE_LONG_REQ_SHORT_RESP']"
			[Register ("EN_FRAME_MODE_LONG_REQ_SHORT_RESP")]
			public const int EnFrameModeLongReqShortResp = (int) 193;

			// Metadata.xml XPath interface reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.edct']/class[@name='EDCTFrameFactory']/field[@name='EN_FRAME_MODE_SHORT_REQ_EXT_RESP']"
			[Register ("EN_FRAME_MODE_SHORT_REQ_EXT_RESP")]
			public const int EnFrameModeShortReqExtResp = (int) 198;

			// Metadata.xml XPath interface reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.edct']/class[@name='EDCTFrameFactory']/field[@name='EN_FRAME_MODE_SHORT_REQ_LONG_RESP']"
			[Register ("EN_FRAME_MODE_SHORT_REQ_LONG_RESP")]
			public const int EnFrameModeShortReqLongResp = (int) 196;

			// Metadata.xml XPath interface reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.edct']/class[@name='EDCTFrameFactory']/field[@name='EN_FRAME_MODE_SHORT_REQ_SHORT_RESP']"
			[Register ("EN_FRAME_MODE_SHORT_REQ_SHORT_RESP")]
			public const int EnFrameModeShortReqShortResp = (int) 197;

			// Metadata.xml XPath interface reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.edct']/class[@name='EDCTFrameFactory']/field[@name='EN_FRAME_TYPE_REQUEST']"
			[Register ("EN_FRAME_TYPE_REQUEST")]
			public const int EnFrameTypeRequest = (int) 3;

			// Metadata.xml XPath interface reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.edct']/class[@name='EDCTFrameFactory']/field[@name='EN_FRAME_TYPE_RESPONSE']"
			[Register ("EN_FRAME_TYPE_RESPONSE")]
			public const int EnFrameTypeResponse = (int) 0;

			// Metadata.xml XPath interface reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.edct']/class[@name='EDCTFrameFactory']/field[@name='EN_TX_FIFO_OFFSET_REQ_CMD']"
			[Register ("EN_TX_FIFO_OFFSET_REQ_CMD")]
			public const int EnTxFifoOffsetReqCmd = (int) 1;

			// Metadata.xml XPath interface reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.edct']/class[@name='EDCTFrameFactory']/field[@name='EN_TX_FIFO_OFFSET_REQ_MODE']"
			[Register ("EN_TX_FIFO_OFFSET_REQ_MODE")]
			public const int EnTxFifoOffsetReqMode = (int) 0;

			// Metadata.xml XPath interface reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.edct']/class[@name='EDCTFrameFactory']/field[@name='EN_TX_FIFO_OFFSET_REQ_SIZE_LSB']"
			[Register ("EN_TX_FIFO_OFFSET_REQ_SIZE_LSB")]
			public const int EnTxFifoOffsetReqSizeLsb = (int) 2;

			// Metadata.xml XPath interface reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.edct']/class[@name='EDCTFrameFactory']/field[@name='EN_TX_FIFO_OFFSET_REQ_SIZE_MSB']"
			[Register ("EN_TX_FIFO_OFFSET_REQ_SIZE_MSB")]
			public const int EnTxFifoOffsetReqSizeMsb = (int) 3;

			// Metadata.xml XPath interface reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.edct']/class[@name='EDCTFrameFactory']/field[@name='EN_TX_FIFO_OFFSET_RESP_CMD_EXT']"
			[Register ("EN_TX_FIFO_OFFSET_RESP_CMD_EXT")]
			public const int EnTxFifoOffsetRespCmdExt = (int) 1;

			// Metadata.xml XPath interface reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.edct']/class[@name='EDCTFrameFactory']/field[@name='EN_TX_FIFO_OFFSET_RESP_SIZE_LONG']"
			[Register ("EN_TX_FIFO_OFFSET_RESP_SIZE_LONG")]
			public const int EnTxFifoOffsetRespSizeLong = (int) 1;

			// Metadata.xml XPath interface reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.edct']/class[@name='EDCTFrameFactory']/field[@name='EN_TX_FIFO_OFFSET_RESP_SIZE_LSB_EXT']"
			[Register ("EN_TX_FIFO_OFFSET_RESP_SIZE_LSB_EXT")]
			public const int EnTxFifoOffsetRespSizeLsbExt = (int) 2;

			// Metadata.xml XPath interface reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.edct']/class[@name='EDCTFrameFactory']/field[@name='EN_TX_FIFO_OFFSET_RESP_SIZE_MSB_EXT']"
			[Register ("EN_TX_FIFO_OFFSET_RESP_SIZE_MSB_EXT")]
			public const int EnTxFifoOffsetRespSizeMsbExt = (int) 3;

			// Metadata.xml XPath interface reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.edct']/class[@name='EDCTFrameFactory']/field[@name='EN_TX_FIFO_OFFSET_RESP_STATUS']"
			[Register ("EN_TX_FIFO_OFFSET_RESP_STATUS")]
			public const int EnTxFifoOffsetRespStatus = (int) 0;

			// Metadata.xml XPath interface reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.edct']/class[@name='EDCTFrameFactory']/field[@name='SIZE_FLOAT']"
			[Register ("SIZE_FLOAT")]
			public const int SizeFloat = (int) 4;

			// Metadata.xml XPath interface reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.edct']/class[@name='EDCTFrameFactory']/field[@name='SIZE_UINT16']"
			[Register ("SIZE_UINT16")]
			public const int SizeUint16 = (int) 2;

			// Metadata.xml XPath interface reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.edct']/class[@name='EDCTFrameFactory']/field[@name='SIZE_UINT32']"
			[Register ("SIZE_UINT32")]
			public const int SizeUint32 = (int) 4;

			// Metadata.xml XPath interface reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.edct']/class[@name='EDCTFrameFactory']/field[@name='SIZE_UINT8']"
			[Register ("SIZE_UINT8")]
			public const int SizeUint8 = (int) 1;

		}


		/// <summary>
		/// Shared by every instance and subclass of this wrapper. The JNI name string must match
		/// the name in the class's Register attribute, because class lookup, construction and
		/// method calls all resolve through this table.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("com/ixdalin/mtprotocol/thermo/message/edct/EDCTFrameFactory", typeof (EDCTFrameFactory));

		/// <summary>
		/// Hides the base member with new, so code that asks this type for its class reference gets
		/// the JNI class handle for this Java class.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				// Reads the handle from the cached peer type in _members, so repeated reads return
				// the same class reference.
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// The Java.Lang.Object machinery reads this property to decide which member table to use
		/// for calls on this instance.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1414:Mark members as static", Justification = "This member cannot be static because its return type may vary")]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Returns the static table, so an instance of a managed subclass still resolves the
			// Java methods declared by this class.
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdType, this tells the runtime which Java class marks the boundary
		/// between this wrapper and managed subclasses of it.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1414:Mark members as static", Justification = "This member cannot be static because its return type may vary")]
		protected override IntPtr ThresholdClass {
			// Returns the same class handle as class_ref.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The managed type is compared with the instance's runtime type to tell whether the
		/// instance is exactly this wrapper or a subclass of it.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1414:Mark members as static", Justification = "This member cannot be static because its return type may vary")]
		protected override global::System.Type ThresholdType {
			// ManagedPeerType is the typeof(EDCTFrameFactory) passed when _members was built.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The runtime uses this constructor to wrap an existing Java object. The transfer argument
		/// says whether the wrapper takes ownership of the reference or leaves it with the caller.
		/// </summary>
		protected EDCTFrameFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.edct']/class[@name='EDCTFrameFactory']/constructor[@name='EDCTFrameFactory' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe EDCTFrameFactory () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base call passes IntPtr.Zero, so Handle stays zero unless this instance is being
			// activated for a Java object that already exists. In that case no second Java object
			// is created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Passing GetType() lets a managed subclass get an instance of its own Java class
				// rather than this one. The "()V" signature selects the Java no-argument
				// constructor.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// The wrapper takes over the local reference from StartCreateInstance and keeps
				// its own reference, so the Java object stays reachable after this native frame
				// ends.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// The Java constructor runs only after the handle is bound. If that constructor
				// calls back into managed overrides, it then finds this wrapper instead of
				// creating a new one.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Cached marshalling delegate for the Java-to-managed callback. It is built on first
		/// request and then reused.
		/// </summary>
		static Delegate cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_;
#pragma warning disable 0169
		static Delegate GetCreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_Handler ()
		{
			// Lazy creation. JNINativeWrapper.CreateDelegate wraps n_CreateFrame so that a managed
			// exception thrown in the callback is handled before control returns to Java.
			if (cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_ == null)
				cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_CreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_);
			return cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_;
		}

		/// <summary>
		/// Entry point when Java calls createFrame on an object whose managed type overrides
		/// CreateFrame. It turns the raw JNI handles into wrappers, calls the virtual CreateFrame,
		/// and returns a JNI handle for the result.
		/// </summary>
		static IntPtr n_CreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// DoNotTransfer is used because the JNI caller still owns the incoming references. The
			// ! only silences the nullable warning and performs no check.
			var __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Thermo.Message.Edct.EDCTFrameFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The argument is looked up as the IMtMessage interface, so any Java object
			// implementing it can be wrapped.
			var p0 = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.IMtMessage> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			// ToLocalJniHandle gives the returned frame a local reference that Java then owns, so
			// the managed wrapper can be collected without invalidating what Java received.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.CreateFrame (p0));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.edct']/class[@name='EDCTFrameFactory']/method[@name='createFrame' and count(parameter)=1 and parameter[1][@type='com.ixdalin.mtprotocol.MtMessage']]"
		[Register ("createFrame", "(Lcom/ixdalin/mtprotocol/MtMessage;)Lcom/ixdalin/mtprotocol/MtFrame;", "GetCreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_Handler")]
		public unsafe virtual global::Com.Ixdalin.Mtprotocol.IMtFrame? CreateFrame (global::Com.Ixdalin.Mtprotocol.IMtMessage? p0)
		{
			// Java method name plus JNI signature, used as the key for the method ID lookup. Any
			// mismatch with the Java declaration only fails at run time, when the method cannot be
			// found.
			const string __id = "createFrame.(Lcom/ixdalin/mtprotocol/MtMessage;)Lcom/ixdalin/mtprotocol/MtFrame;";
			// The finally block keeps p0 alive even if the Java call throws.
			try {
				// A single argument slot on the stack, which is why the method is unsafe. It needs
				// no heap allocation and lives only for this call.
				var __args = stackalloc JniArgumentValue [1];
				// A null message is sent as a Java null. A non-null p0 must derive from
				// Java.Lang.Object, or the cast throws InvalidCastException before Java is called.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// When this instance's type is a managed subclass, the Java method is called
				// non-virtually so it reaches the Java implementation instead of looping back into
				// the managed override through n_CreateFrame.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// TransferLocalRef hands the returned local reference to the new wrapper, and a
				// Java null result comes back as null.
				return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtFrame> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps p0's managed wrapper reachable until the Java call returns, so garbage
				// collection cannot release its handle while Java is still using it.
				GC.KeepAlive (p0);
			}
		}

	}
}
