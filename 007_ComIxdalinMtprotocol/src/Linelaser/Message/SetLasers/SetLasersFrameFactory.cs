/*
 * Wraps a Java frame factory so managed code can ask it to turn an IMtMessage into an IMtFrame,
 * and so Java can reach a CreateFrame override written in a managed subclass. The public
 * constructor creates the Java peer, and CreateFrame passes the message handle to the Java
 * createFrame method and wraps the frame that comes back. The handler getter and its n_ method
 * carry calls from Java back into CreateFrame. Class and method lookups go through the single
 * static _members table, keyed by the Java class name. The nested InterfaceConsts class copies the
 * integer constants that this type takes on from IMtFrameConstants.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Linelaser.Message.SetLasers {

	/// <summary>
	/// The Register name is used to find the Java class at run time, so it must match that class
	/// exactly, with slashes and case as written. DoNotGenerateAcw stops the build from generating
	/// a Java wrapper for a class that already exists in Java.
	/// </summary>
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/linelaser/message/SetLasers/SetLasersFrameFactory", DoNotGenerateAcw=true)]
	public class SetLasersFrameFactory : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtFrameFactory, global::Com.Ixdalin.Mtprotocol.Glm100C.IMtFrameConstants {
		/// <summary>
		/// Every instance shares this one table, which resolves the Java class from the name
		/// string. The string must stay identical to the Register name above; if the two differ,
		/// the class lookup fails at run time rather than at compile time.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/linelaser/message/SetLasers/SetLasersFrameFactory", typeof (SetLasersFrameFactory));

		/// <summary>
		/// Returns the raw JNI handle of the Java class for other binding code in this assembly; it
		/// reads the same cached class reference that ThresholdClass returns.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Usage", "RS0016:Add public types and members to the declared API", Justification = "Generator internal.")]
		protected override IntPtr ThresholdClass {
			// Reports the Java class handle for this binding to the Java.Lang.Object base. The
			// value is read from _members, so it always matches the Register name.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Usage", "RS0016:Add public types and members to the declared API", Justification = "Generator internal.")]
		protected override global::System.Type ThresholdType {
			// Reports the managed type recorded in _members, which is SetLasersFrameFactory itself
			// even when the instance is a subclass.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The runtime uses this constructor to wrap an existing Java object. The transfer argument
		/// says whether the wrapper takes over the given JNI reference or leaves it with the
		/// caller.
		/// </summary>
		protected SetLasersFrameFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// The "()V" signature binds this constructor to the Java no-argument constructor.
		/// </summary>
		[Register (".ctor", "()V", "")]
		public unsafe SetLasersFrameFactory () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "()V";

			// A handle is already set when the Java object came first and the runtime is now
			// building its managed peer. Returning here keeps that object as the peer instead of
			// creating a second one.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// Starts construction with the no-argument constructor. Passing the runtime type
			// rather than typeof(SetLasersFrameFactory) lets a managed subclass get its own Java
			// class created.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
			// The new local reference is handed to this object, which keeps its own reference from
			// it. This must happen before FinishCreateInstance, which completes construction
			// against this handle.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		/// <summary>
		/// Caches the delegate Java uses to call CreateFrame. It stays null until Java first asks
		/// for the handler and is reused after that.
		/// </summary>
		static Delegate cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_;
		/// <summary>
		/// Links the Java method name and JNI signature to the handler getter named in the third
		/// argument. Renaming GetCreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_Handler without
		/// updating this string breaks the lookup from Java.
		/// </summary>
		[Register ("createFrame", "(Lcom/ixdalin/mtprotocol/MtMessage;)Lcom/ixdalin/mtprotocol/MtFrame;", "GetCreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_Handler")]
		public virtual unsafe global::Com.Ixdalin.Mtprotocol.IMtFrame CreateFrame (global::Com.Ixdalin.Mtprotocol.IMtMessage p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null message is passed to Java as IntPtr.Zero instead of failing here, and the
				// Java side decides what createFrame does with it. A non-null p0 must derive from
				// Java.Lang.Object; a purely managed IMtMessage makes this cast throw
				// InvalidCastException.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// The key is the method name and its JNI signature joined by a dot. A wrong key is
				// only detected when the method is looked up at run time.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("createFrame.(Lcom/ixdalin/mtprotocol/MtMessage;)Lcom/ixdalin/mtprotocol/MtFrame;", this, __args);
				// TransferLocalRef lets the returned wrapper take over the local reference that
				// Java returned. A null frame from Java comes back as null.
				return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtFrame> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps p0 reachable until the Java call returns. Without it, the managed wrapper
				// could be collected, and its Java reference released, while Java is still using
				// the handle taken from it.
				global::System.GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Builds the delegate on the first request and returns the cached one after that. No lock
		/// is taken, so two concurrent first calls may each build one, and the last one stored is
		/// kept.
		/// </summary>
		static Delegate GetCreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_Handler ()
		{
			// JNINativeWrapper.CreateDelegate wraps
			// n_CreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_ so that an exception thrown in
			// managed code is handled at the JNI boundary instead of crossing into Java unchecked.
			if (cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_ == null)
				cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_CreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_);
			return cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_;
		}

		/// <summary>
		/// Java enters here when it calls createFrame on an object whose managed type is registered
		/// for this method. The object and its argument arrive as raw JNI handles.
		/// </summary>
		static IntPtr n_CreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// DoNotTransfer is used because both references belong to the Java caller, and the
			// wrappers must not release them.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SetLasers.SetLasersFrameFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtMessage> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The call is virtual, so a CreateFrame override in a managed subclass runs here
			// instead of the bound Java method.
			var __ret = __this.CreateFrame (p0);
			// Returns a new local reference for Java to own, leaving the managed wrapper's own
			// reference untouched. A null frame goes back as a null handle.
			return JNIEnv.ToLocalJniHandle (__ret);
		}

		/// <summary>
		/// Holds the IMtFrameConstants values as C# consts. The compiler copies these into every
		/// assembly that uses them, so changing a value here has no effect on callers until they
		/// are rebuilt.
		/// </summary>
		public static class InterfaceConsts {

			/// <summary>
			/// The status codes run from 0 to 6 across this group, and each value is used once, so
			/// a status number maps back to exactly one name.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Usage", "RS0016:Add public types and members to the declared API", Justification = "Bound from a Java source file via the Android Callables Wrapper Generator.")]
			[global::Android.Runtime.Register ("EN_COMM_STATUS_ACCESS_DENIED")]
			public const int EnCommStatusAccessDenied = (int) 5;

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Usage", "RS0016:Add public types and members to the declared API", Justification = "Bound from a Java source file via the Android Callables Wrapper Generator.")]
			[global::Android.Runtime.Register ("EN_COMM_STATUS_CHECKSUM_ERROR")]
			public const int EnCommStatusChecksumError = (int) 3;

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Usage", "RS0016:Add public types and members to the declared API", Justification = "Bound from a Java source file via the Android Callables Wrapper Generator.")]
			[global::Android.Runtime.Register ("EN_COMM_STATUS_CMD_UNKONWN")]
			public const int EnCommStatusCmdUnkonwn = (int) 4;

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Usage", "RS0016:Add public types and members to the declared API", Justification = "Bound from a Java source file via the Android Callables Wrapper Generator.")]
			[global::Android.Runtime.Register ("EN_COMM_STATUS_MODE_NOT_SUPPORTED_OR_INVALID")]
			public const int EnCommStatusModeNotSupportedOrInvalid = (int) 2;

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Usage", "RS0016:Add public types and members to the declared API", Justification = "Bound from a Java source file via the Android Callables Wrapper Generator.")]
			[global::Android.Runtime.Register ("EN_COMM_STATUS_PARAM_OR_DATA_ERROR")]
			public const int EnCommStatusParamOrDataError = (int) 6;

			/// <summary>
			/// EnCommStatusSuccess is the only status equal to 0, so a zero status can be told
			/// apart from every error code without a lookup.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Usage", "RS0016:Add public types and members to the declared API", Justification = "Bound from a Java source file via the Android Callables Wrapper Generator.")]
			[global::Android.Runtime.Register ("EN_COMM_STATUS_SUCCESS")]
			public const int EnCommStatusSuccess = (int) 0;

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Usage", "RS0016:Add public types and members to the declared API", Justification = "Bound from a Java source file via the Android Callables Wrapper Generator.")]
			[global::Android.Runtime.Register ("EN_COMM_STATUS_TIMEOUT")]
			public const int EnCommStatusTimeout = (int) 1;

			/// <summary>
			/// The four frame formats use 0 to 3 with no repeats, so any one of them fits in two
			/// bits.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Usage", "RS0016:Add public types and members to the declared API", Justification = "Bound from a Java source file via the Android Callables Wrapper Generator.")]
			[global::Android.Runtime.Register ("EN_FRAME_FORMAT_EXT")]
			public const int EnFrameFormatExt = (int) 2;

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Usage", "RS0016:Add public types and members to the declared API", Justification = "Bound from a Java source file via the Android Callables Wrapper Generator.")]
			[global::Android.Runtime.Register ("EN_FRAME_FORMAT_LONG")]
			public const int EnFrameFormatLong = (int) 0;

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Usage", "RS0016:Add public types and members to the declared API", Justification = "Bound from a Java source file via the Android Callables Wrapper Generator.")]
			[global::Android.Runtime.Register ("EN_FRAME_FORMAT_RESERVED")]
			public const int EnFrameFormatReserved = (int) 3;

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Usage", "RS0016:Add public types and members to the declared API", Justification = "Bound from a Java source file via the Android Callables Wrapper Generator.")]
			[global::Android.Runtime.Register ("EN_FRAME_FORMAT_SHORT")]
			public const int EnFrameFormatShort = (int) 1;

			/// <summary>
			/// The nine frame modes follow 192 + 4 × request format + response format, using the
			/// EnFrameFormat numbers (Long 0, Short 1, Ext 2). For example, ShortReqExt is 192 + 4
			/// × 1 + 2 = 198. Nothing here computes them that way; each value is a literal.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Usage", "RS0016:Add public types and members to the declared API", Justification = "Bound from a Java source file via the Android Callables Wrapper Generator.")]
			[global::Android.Runtime.Register ("EN_FRAME_MODE_EXT_REQ_EXT_RESP")]
			public const int EnFrameModeExtReqExtResp = (int) 202;

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Usage", "RS0016:Add public types and members to the declared API", Justification = "Bound from a Java source file via the Android Callables Wrapper Generator.")]
			[global::Android.Runtime.Register ("EN_FRAME_MODE_EXT_REQ_LONG_RESP")]
			public const int EnFrameModeExtReqLongResp = (int) 200;

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Usage", "RS0016:Add public types and members to the declared API", Justification = "Bound from a Java source file via the Android Callables Wrapper Generator.")]
			[global::Android.Runtime.Register ("EN_FRAME_MODE_EXT_REQ_SHORT_RESP")]
			public const int EnFrameModeExtReqShortResp = (int) 201;

			/// <summary>
			/// LongReqExt is 192 + 0 + 2 = 194. The value 195 lies between the Long and Short
			/// request groups and is used by no mode.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Usage", "RS0016:Add public types and members to the declared API", Justification = "Bound from a Java source file via the Android Callables Wrapper Generator.")]
			[global::Android.Runtime.Register ("EN_FRAME_MODE_LONG_REQ_EXT_RESP")]
			public const int EnFrameModeLongReqExtResp = (int) 194;

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Usage", "RS0016:Add public types and members to the declared API", Justification = "Bound from a Java source file via the Android Callables Wrapper Generator.")]
			[global::Android.Runtime.Register ("EN_FRAME_MODE_LONG_REQ_LONG_RESP")]
			public const int EnFrameModeLongReqLongResp = (int) 192;

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Usage", "RS0016:Add public types and members to the declared API", Justification = "Bound from a Java source file via the Android Callables Wrapper Generator.")]
			[global::Android.Runtime.Register ("EN_FRAME_MODE_LONG_REQ_SHORT_RESP")]
			public const int EnFrameModeLongReqShortResp = (int) 193;

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Usage", "RS0016:Add public types and members to the declared API", Justification = "Bound from a Java source file via the Android Callables Wrapper Generator.")]
			[global::Android.Runtime.Register ("EN_FRAME_MODE_SHORT_REQ_EXT_RESP")]
			public const int EnFrameModeShortReqExtResp = (int) 198;

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Usage", "RS0016:Add public types and members to the declared API", Justification = "Bound from a Java source file via the Android Callables Wrapper Generator.")]
			[global::Android.Runtime.Register ("EN_FRAME_MODE_SHORT_REQ_LONG_RESP")]
			public const int EnFrameModeShortReqLongResp = (int) 196;

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Usage", "RS0016:Add public types and members to the declared API", Justification = "Bound from a Java source file via the Android Callables Wrapper Generator.")]
			[global::Android.Runtime.Register ("EN_FRAME_MODE_SHORT_REQ_SHORT_RESP")]
			public const int EnFrameModeShortReqShortResp = (int) 197;

			/// <summary>
			/// EnFrameTypeRequest is 3 and EnFrameTypeResponse is 0, so the two are not consecutive
			/// numbers.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Usage", "RS0016:Add public types and members to the declared API", Justification = "Bound from a Java source file via the Android Callables Wrapper Generator.")]
			[global::Android.Runtime.Register ("EN_FRAME_TYPE_REQUEST")]
			public const int EnFrameTypeRequest = (int) 3;

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Usage", "RS0016:Add public types and members to the declared API", Justification = "Bound from a Java source file via the Android Callables Wrapper Generator.")]
			[global::Android.Runtime.Register ("EN_FRAME_TYPE_RESPONSE")]
			public const int EnFrameTypeResponse = (int) 0;

			/// <summary>
			/// The four request offsets (Mode 0, Cmd 1, SizeLsb 2, SizeMsb 3) are all distinct.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Usage", "RS0016:Add public types and members to the declared API", Justification = "Bound from a Java source file via the Android Callables Wrapper Generator.")]
			[global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_REQ_CMD")]
			public const int EnTxFifoOffsetReqCmd = (int) 1;

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Usage", "RS0016:Add public types and members to the declared API", Justification = "Bound from a Java source file via the Android Callables Wrapper Generator.")]
			[global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_REQ_MODE")]
			public const int EnTxFifoOffsetReqMode = (int) 0;

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Usage", "RS0016:Add public types and members to the declared API", Justification = "Bound from a Java source file via the Android Callables Wrapper Generator.")]
			[global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_REQ_SIZE_LSB")]
			public const int EnTxFifoOffsetReqSizeLsb = (int) 2;

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Usage", "RS0016:Add public types and members to the declared API", Justification = "Bound from a Java source file via the Android Callables Wrapper Generator.")]
			[global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_REQ_SIZE_MSB")]
			public const int EnTxFifoOffsetReqSizeMsb = (int) 3;

			/// <summary>
			/// Among the response offsets, CmdExt and SizeLong share the value 1, so the number
			/// alone does not tell which field is meant.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Usage", "RS0016:Add public types and members to the declared API", Justification = "Bound from a Java source file via the Android Callables Wrapper Generator.")]
			[global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_RESP_CMD_EXT")]
			public const int EnTxFifoOffsetRespCmdExt = (int) 1;

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Usage", "RS0016:Add public types and members to the declared API", Justification = "Bound from a Java source file via the Android Callables Wrapper Generator.")]
			[global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_RESP_SIZE_LONG")]
			public const int EnTxFifoOffsetRespSizeLong = (int) 1;

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Usage", "RS0016:Add public types and members to the declared API", Justification = "Bound from a Java source file via the Android Callables Wrapper Generator.")]
			[global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_RESP_SIZE_LSB_EXT")]
			public const int EnTxFifoOffsetRespSizeLsbExt = (int) 2;

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Usage", "RS0016:Add public types and members to the declared API", Justification = "Bound from a Java source file via the Android Callables Wrapper Generator.")]
			[global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_RESP_SIZE_MSB_EXT")]
			public const int EnTxFifoOffsetRespSizeMsbExt = (int) 3;

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Usage", "RS0016:Add public types and members to the declared API", Justification = "Bound from a Java source file via the Android Callables Wrapper Generator.")]
			[global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_RESP_STATUS")]
			public const int EnTxFifoOffsetRespStatus = (int) 0;

			/// <summary>
			/// These sizes match the byte widths of C# float, uint, ushort and byte. SizeFloat and
			/// SizeUint32 are both 4.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Usage", "RS0016:Add public types and members to the declared API", Justification = "Bound from a Java source file via the Android Callables Wrapper Generator.")]
			[global::Android.Runtime.Register ("SIZE_FLOAT")]
			public const int SizeFloat = (int) 4;

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Usage", "RS0016:Add public types and members to the declared API", Justification = "Bound from a Java source file via the Android Callables Wrapper Generator.")]
			[global::Android.Runtime.Register ("SIZE_UINT16")]
			public const int SizeUint16 = (int) 2;

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Usage", "RS0016:Add public types and members to the declared API", Justification = "Bound from a Java source file via the Android Callables Wrapper Generator.")]
			[global::Android.Runtime.Register ("SIZE_UINT32")]
			public const int SizeUint32 = (int) 4;

			/// <summary>
			/// SizeUint8 is 1 and is the smallest of the four sizes.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Usage", "RS0016:Add public types and members to the declared API", Justification = "Bound from a Java source file via the Android Callables Wrapper Generator.")]
			[global::Android.Runtime.Register ("SIZE_UINT8")]
			public const int SizeUint8 = (int) 1;
		}
	}
}
