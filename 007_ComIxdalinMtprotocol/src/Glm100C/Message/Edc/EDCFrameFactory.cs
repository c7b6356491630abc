/*
 * Exposes a second Java frame-factory class to managed code with the same shape as
 * EDCDoRemoteFrameFactory: a no-argument constructor, one createFrame call that turns a message
 * into a frame, and a nested InterfaceConsts copy of its Java interface constants. Those constants
 * match that class's set value for value. Calls flow from CreateFrame through the static _members
 * table, which names this class's Java type, so the Java implementation invoked here is this
 * factory's and not the other's. The reverse path, from Java into a managed override, runs through
 * the handler getter and n_ callback, which are found by name from the Register attribute.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Glm100C.Message.Edc {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCFrameFactory']"
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/glm100C/message/edc/EDCFrameFactory", DoNotGenerateAcw=true)]
	public class EDCFrameFactory : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtFrameFactory, global::Com.Ixdalin.Mtprotocol.Glm100C.IMtFrameConstants {
		/// <summary>
		/// Class reference read from _members. The new modifier hides the base class member so code
		/// on this type gets this Java class rather than the base one.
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
			// Exposes the class-wide table. The base object resolves every method string below
			// against it, so all instances share one cache of method IDs.
			get { return _members; }
		}

		/// <summary>
		/// Both threshold members read _members and identify where this binding's Java members are
		/// declared, letting the runtime tell an exact instance from a managed subclass.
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
		/// Used by the runtime to wrap a Java object that already exists. Transfer says whether the
		/// wrapper takes ownership of javaReference or only borrows it.
		/// </summary>
		protected EDCFrameFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Keyed by the exact JNI class name. A mismatch would make the class reference,
		/// construction and the createFrame lookup all fail to resolve.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/glm100C/message/edc/EDCFrameFactory", typeof (EDCFrameFactory));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCFrameFactory']/constructor[@name='EDCFrameFactory' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe EDCFrameFactory () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Handle is already set when Java built the object and the runtime is creating this
			// managed peer for it. Returning avoids making a second Java instance.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// GetType() rather than a fixed type lets a managed subclass be created as its own
				// Java peer class.
				var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// Between the two creation calls the wrapper takes over the new local reference,
				// keeping its own reference and dropping the local one, and is bound to it. This
				// way a callback into managed code during the Java constructor finds this object.
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Metadata.xml XPath interface reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCFrameFactory']/interface[@name='EDCFrameFactory.InterfaceConsts']"
		/// </summary>
		[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/glm100C/message/edc/EDCFrameFactory$InterfaceConsts", DoNotGenerateAcw=true)]
		public static class InterfaceConsts {
			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCFrameFactory']/interface[@name='EDCFrameFactory.InterfaceConsts']/field[@name='EN_COMM_STATUS_ACCESS_DENIED']"
			/// </summary>
			[Register ("EN_COMM_STATUS_ACCESS_DENIED")]
			public const int EnCommStatusAccessDenied = (int)5;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCFrameFactory']/interface[@name='EDCFrameFactory.InterfaceConsts']/field[@name='EN_COMM_STATUS_CHECKSUM_ERROR']"
			/// </summary>
			[Register ("EN_COMM_STATUS_CHECKSUM_ERROR")]
			public const int EnCommStatusChecksumError = (int)3;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCFrameFactory']/interface[@name='EDCFrameFactory.InterfaceConsts']/field[@name='EN_COMM_STATUS_CMD_UNKONWN']"
			/// </summary>
			[Register ("EN_COMM_STATUS_CMD_UNKONWN")]
			public const int EnCommStatusCmdUnkonwn = (int)4;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCFrameFactory']/interface[@name='EDCFrameFactory.InterfaceConsts']/field[@name='EN_COMM_STATUS_MODE_NOT_SUPPORTED_OR_INVALID']"
			/// </summary>
			[Register ("EN_COMM_STATUS_MODE_NOT_SUPPORTED_OR_INVALID")]
			public const int EnCommStatusModeNotSupportedOrInvalid = (int)2;
			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCFrameFactory']/interface[@name='EDCFrameFactory.InterfaceConsts']/field[@name='EN_COMM_STATUS_PARAM_OR_DATA_ERROR']"
			/// </summary>
			[Register ("EN_COMM_STATUS_PARAM_OR_DATA_ERROR")]
			public const int EnCommStatusParamOrDataError = (int)6;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCFrameFactory']/interface[@name='EDCFrameFactory.InterfaceConsts']/field[@name='EN_COMM_STATUS_SUCCESS']"
			/// </summary>
			[Register ("EN_COMM_STATUS_SUCCESS")]
			public const int EnCommStatusSuccess = (int)0;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCFrameFactory']/interface[@name='EDCFrameFactory.InterfaceConsts']/field[@name='EN_COMM_STATUS_TIMEOUT']"
			/// </summary>
			[Register ("EN_COMM_STATUS_TIMEOUT")]
			public const int EnCommStatusTimeout = (int)1;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCFrameFactory']/interface[@name='EDCFrameFactory.InterfaceConsts']/field[@name='EN_FRAME_FORMAT_EXT']"
			/// </summary>
			[Register ("EN_FRAME_FORMAT_EXT")]
			public const int EnFrameFormatExt = (int)2;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCFrameFactory']/interface[@name='EDCFrameFactory.InterfaceConsts']/field[@name='EN_FRAME_FORMAT_LONG']"
			/// </summary>
			[Register ("EN_FRAME_FORMAT_LONG")]
			public const int EnFrameFormatLong = (int)0;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCFrameFactory']/interface[@name='EDCFrameFactory.InterfaceConsts']/field[@name='EN_FRAME_FORMAT_RESERVED']"
			/// </summary>
			[Register ("EN_FRAME_FORMAT_RESERVED")]
			public const int EnFrameFormatReserved = (int)3;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCFrameFactory']/interface[@name='EDCFrameFactory.InterfaceConsts']/field[@name='EN_FRAME_FORMAT_SHORT']"
			/// </summary>
			[Register ("EN_FRAME_FORMAT_SHORT")]
			public const int EnFrameFormatShort = (int)1;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCFrameFactory']/interface[@name='EDCFrameFactory.InterfaceConsts']/field[@name='EN_FRAME_MODE_EXT_REQ_EXT_RESP']"
			/// </summary>
			[Register ("EN_FRAME_MODE_EXT_REQ_EXT_RESP")]
			public const int EnFrameModeExtReqExtResp = (int)202;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCFrameFactory']/interface[@name='EDCFrameFactory.InterfaceConsts']/field[@name='EN_FRAME_MODE_EXT_REQ_LONG_RESP']"
			/// </summary>
			[Register ("EN_FRAME_MODE_EXT_REQ_LONG_RESP")]
			public const int EnFrameModeExtReqLongResp = (int)200;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCFrameFactory']/interface[@name='EDCFrameFactory.InterfaceConsts']/field[@name='EN_FRAME_MODE_EXT_REQ_SHORT_RESP']"
			/// </summary>
			[Register ("EN_FRAME_MODE_EXT_REQ_SHORT_RESP")]
			public const int EnFrameModeExtReqShortResp = (int)201;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCFrameFactory']/interface[@name='EDCFrameFactory.InterfaceConsts']/field[@name='EN_FRAME_MODE_LONG_REQ_EXT_RESP']"
			/// </summary>
			[Register ("EN_FRAME_MODE_LONG_REQ_EXT_RESP")]
			public const int EnFrameModeLongReqExtResp = (int)194;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCFrameFactory']/interface[@name='EDCFrameFactory.InterfaceConsts']/field[@name='EN_FRAME_MODE_LONG_REQ_LONG_RESP']"
			/// </summary>
			[Register ("EN_FRAME_MODE_LONG_REQ_LONG_RESP")]
			public const int EnFrameModeLongReqLongResp = (int)192;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCFrameFactory']/interface[@name='EDCFrameFactory.InterfaceConsts']/field[@name='EN_FRAME_MODE_LONG_REQ_SHORT_RESP']"
			/// </summary>
			[Register ("EN_FRAME_MODE_LONG_REQ_SHORT_RESP")]
			public const int EnFrameModeLongReqShortResp = (int)193;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCFrameFactory']/interface[@name='EDCFrameFactory.InterfaceConsts']/field[@name='EN_FRAME_MODE_SHORT_REQ_EXT_RESP']"
			/// </summary>
			[Register ("EN_FRAME_MODE_SHORT_REQ_EXT_RESP")]
			public const int EnFrameModeShortReqExtResp = (int)198;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCFrameFactory']/interface[@name='EDCFrameFactory.InterfaceConsts']/field[@name='EN_FRAME_MODE_SHORT_REQ_LONG_RESP']"
			/// </summary>
			[Register ("EN_FRAME_MODE_SHORT_REQ_LONG_RESP")]
			public const int EnFrameModeShortReqLongResp = (int)196;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCFrameFactory']/interface[@name='EDCFrameFactory.InterfaceConsts']/field[@name='EN_FRAME_MODE_SHORT_REQ_SHORT_RESP']"
			/// </summary>
			[Register ("EN_FRAME_MODE_SHORT_REQ_SHORT_RESP")]
			public const int EnFrameModeShortReqShortResp = (int)197;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCFrameFactory']/interface[@name='EDCFrameFactory.InterfaceConsts']/field[@name='EN_FRAME_TYPE_REQUEST']"
			/// </summary>
			[Register ("EN_FRAME_TYPE_REQUEST")]
			public const int EnFrameTypeRequest = (int)3;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCFrameFactory']/interface[@name='EDCFrameFactory.InterfaceConsts']/field[@name='EN_FRAME_TYPE_RESPONSE']"
			/// </summary>
			[Register ("EN_FRAME_TYPE_RESPONSE")]
			public const int EnFrameTypeResponse = (int)0;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCFrameFactory']/interface[@name='EDCFrameFactory.InterfaceConsts']/field[@name='EN_TX_FIFO_OFFSET_REQ_CMD']"
			/// </summary>
			[Register ("EN_TX_FIFO_OFFSET_REQ_CMD")]
			public const int EnTxFifoOffsetReqCmd = (int)1;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCFrameFactory']/interface[@name='EDCFrameFactory.InterfaceConsts']/field[@name='EN_TX_FIFO_OFFSET_REQ_MODE']"
			/// </summary>
			[Register ("EN_TX_FIFO_OFFSET_REQ_MODE")]
			public const int EnTxFifoOffsetReqMode = (int)0;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCFrameFactory']/interface[@name='EDCFrameFactory.InterfaceConsts']/field[@name='EN_TX_FIFO_OFFSET_REQ_SIZE_LSB']"
			/// </summary>
			[Register ("EN_TX_FIFO_OFFSET_REQ_SIZE_LSB")]
			public const int EnTxFifoOffsetReqSizeLsb = (int)2;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCFrameFactory']/interface[@name='EDCFrameFactory.InterfaceConsts']/field[@name='EN_TX_FIFO_OFFSET_REQ_SIZE_MSB']"
			/// </summary>
			[Register ("EN_TX_FIFO_OFFSET_REQ_SIZE_MSB")]
			public const int EnTxFifoOffsetReqSizeMsb = (int)3;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCFrameFactory']/interface[@name='EDCFrameFactory.InterfaceConsts']/field[@name='EN_TX_FIFO_OFFSET_RESP_CMD_EXT']"
			/// </summary>
			[Register ("EN_TX_FIFO_OFFSET_RESP_CMD_EXT")]
			public const int EnTxFifoOffsetRespCmdExt = (int)1;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCFrameFactory']/interface[@name='EDCFrameFactory.InterfaceConsts']/field[@name='EN_TX_FIFO_OFFSET_RESP_SIZE_LONG']"
			/// </summary>
			[Register ("EN_TX_FIFO_OFFSET_RESP_SIZE_LONG")]
			public const int EnTxFifoOffsetRespSizeLong = (int)1;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCFrameFactory']/interface[@name='EDCFrameFactory.InterfaceConsts']/field[@name='EN_TX_FIFO_OFFSET_RESP_SIZE_LSB_EXT']"
			/// </summary>
			[Register ("EN_TX_FIFO_OFFSET_RESP_SIZE_LSB_EXT")]
			public const int EnTxFifoOffsetRespSizeLsbExt = (int)2;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCFrameFactory']/interface[@name='EDCFrameFactory.InterfaceConsts']/field[@name='EN_TX_FIFO_OFFSET_RESP_SIZE_MSB_EXT']"
			/// </summary>
			[Register ("EN_TX_FIFO_OFFSET_RESP_SIZE_MSB_EXT")]
			public const int EnTxFifoOffsetRespSizeMsbExt = (int)3;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCFrameFactory']/interface[@name='EDCFrameFactory.InterfaceConsts']/field[@name='EN_TX_FIFO_OFFSET_RESP_STATUS']"
			/// </summary>
			[Register ("EN_TX_FIFO_OFFSET_RESP_STATUS")]
			public const int EnTxFifoOffsetRespStatus = (int)0;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCFrameFactory']/interface[@name='EDCFrameFactory.InterfaceConsts']/field[@name='SIZE_FLOAT']"
			/// </summary>
			[Register ("SIZE_FLOAT")]
			public const int SizeFloat = (int)4;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCFrameFactory']/interface[@name='EDCFrameFactory.InterfaceConsts']/field[@name='SIZE_UINT16']"
			/// </summary>
			[Register ("SIZE_UINT16")]
			public const int SizeUint16 = (int)2;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCFrameFactory']/interface[@name='EDCFrameFactory.InterfaceConsts']/field[@name='SIZE_UINT32']"
			/// </summary>
			[Register ("SIZE_UINT32")]
			public const int SizeUint32 = (int)4;

			/// <summary>
			/// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCFrameFactory']/interface[@name='EDCFrameFactory.InterfaceConsts']/field[@name='SIZE_UINT8']"
			/// </summary>
			[Register ("SIZE_UINT8")]
			public const int SizeUint8 = (int)1;
		}


		/// <summary>
		/// Null until the handler getter first builds the JNI delegate; after that the same
		/// delegate is reused.
		/// </summary>
		static Delegate? cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_;
#pragma warning disable 0169
		/// <summary>
		/// Looked up by name from the Register attribute on CreateFrame when a managed subclass
		/// overrides it, so the name and that string must stay in step.
		/// JNINativeWrapper.CreateDelegate adds handling so a managed exception is raised in Java
		/// instead of escaping across JNI.
		/// </summary>
		static Delegate GetCreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_Handler ()
		{
			if (cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_ == null)
				cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_CreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_);
			return cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_;
		}

		/// <summary>
		/// Java-to-managed path. Both object references belong to the JNI call, so both wrappers
		/// are fetched without taking ownership.
		/// </summary>
		static IntPtr n_CreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Edc.EDCFrameFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// A Java null becomes a null p0 despite the !, which only suppresses the compiler
			// warning.
			var p0 = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtMessage> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			// The virtual call reaches the managed override. Its result goes back to Java as a
			// fresh local reference, or as a zero handle when the override returns null.
			return JNIEnv.ToLocalJniHandle (__this.CreateFrame (p0));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCFrameFactory']/method[@name='createFrame' and count(parameter)=1 and parameter[1][@type='com.ixdalin.mtprotocol.MtMessage']]"
		[Register ("createFrame", "(Lcom/ixdalin/mtprotocol/MtMessage;)Lcom/ixdalin/mtprotocol/MtFrame;", "GetCreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_Handler")]
		public unsafe virtual global::Com.Ixdalin.Mtprotocol.IMtFrame? CreateFrame (global::Com.Ixdalin.Mtprotocol.IMtMessage? p0)
		{
			// Managed-to-Java path. The finally below runs whether the JNI call returns or throws.
			try {
				var __args = stackalloc JniArgumentValue [1];
				// Null maps to a zero handle, which Java reads as null. Otherwise p0 must derive
				// from Java.Lang.Object, or the cast throws InvalidCastException.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// The method string is the Java name plus its JNI signature and must match
				// exactly; _members caches the resolved ID. For a managed subclass the call is
				// non-virtual, which runs the Java body rather than re-entering the override.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("createFrame.(Lcom/ixdalin/mtprotocol/MtMessage;)Lcom/ixdalin/mtprotocol/MtFrame;", this, __args);
				// Ownership of the returned local reference passes to the new wrapper. A Java null
				// comes back as null.
				return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtFrame> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Holds p0 alive past the JNI call, so its Java reference is not released while
				// the handle copied into __args is still in use.
				GC.KeepAlive (p0);
			}
		}

	}
}
