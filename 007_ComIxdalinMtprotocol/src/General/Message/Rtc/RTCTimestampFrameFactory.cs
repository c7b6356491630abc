/*
 * Wraps a Java frame factory class. Managed calls to CreateFrame hand a message to Java's
 * createFrame and get back the built frame as an IMtFrame peer. Java can also call into a managed
 * subclass that overrides CreateFrame, through the handler delegate and the static n_ method.
 * Constructors, the method call and the callback all go through the single static _members table,
 * so its Java class name must stay in line with the Register attribute.
 */
using System;

#nullable enable

namespace Com.Ixdalin.Mtprotocol.General.Message.Rtc {
	/// <summary>
	/// Registers this type under the given Java class name. No Java wrapper is generated for it,
	/// because the Java class is already part of the bound library.
	/// </summary>
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/general/message/rtc/RTCTimestampFrameFactory", DoNotGenerateAcw=true)]
	public class RTCTimestampFrameFactory : global::Java.Lang.Object, IMtFrameFactory, global::Com.Ixdalin.Mtprotocol.Glm100C.IMtFrameConstants {
		/// <summary>
		/// Holds the createFrame callback once it is built; stays null until the runtime first
		/// requests it.
		/// </summary>
		static Delegate? cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_;

		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The managed type this binding represents; the base class checks it, together with
		/// ThresholdClass, against the actual type of the instance.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Called by the runtime to build a managed peer around an existing Java reference, instead
		/// of creating a new Java object.
		/// </summary>
		protected RTCTimestampFrameFactory (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Creates a fresh Java object through its no-argument constructor; the base is given
		/// IntPtr.Zero so nothing is attached yet.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe RTCTimestampFrameFactory () : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "()V";

			// Returning early avoids creating a second Java object when a handle was attached
			// already, as happens when Java itself started construction.
			if (Handle != IntPtr.Zero)
				return;

			// Using GetType() instead of a fixed type lets a derived managed class be created as
			// its own Java type.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
			SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			// Must come after SetHandle, because it runs the Java constructor on the object this
			// peer now owns.
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		/// <summary>
		/// Returns the delegate named in CreateFrame's Register attribute. The runtime binds it to
		/// the Java method when a managed type overrides CreateFrame, and later calls return the
		/// same delegate.
		/// </summary>
		static Delegate GetCreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_Handler ()
		{
			if (cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_ == null)
				cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_L (n_CreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_));
			return cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_;
		}

		/// <summary>
		/// Java-to-managed path. The receiver and message handles are looked up as managed objects
		/// with DoNotTransfer, because they stay owned by the JNI call. The frame from the virtual
		/// CreateFrame goes back to Java as a new local reference, or as zero for null.
		/// </summary>
		static IntPtr n_CreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// A JNI instance call always has a receiver, so the null-forgiving operator is used.
			var __this = global::Java.Lang.Object.GetObject<RTCTimestampFrameFactory> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<IMtMessage> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.CreateFrame (p0));
		}

		/// <summary>
		/// Managed-to-Java path: builds a one-slot argument array on the stack, calls createFrame
		/// by its JNI signature and wraps the result. p0 may be null; otherwise it has to derive
		/// from Java.Lang.Object, or the cast throws InvalidCastException.
		/// </summary>
		[global::Android.Runtime.Register ("createFrame", "(Lcom/ixdalin/mtprotocol/MtMessage;)Lcom/ixdalin/mtprotocol/MtFrame;", "GetCreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_Handler")]
		public virtual unsafe IMtFrame? CreateFrame (IMtMessage? p0)
		{
			const string __id = "createFrame.(Lcom/ixdalin/mtprotocol/MtMessage;)Lcom/ixdalin/mtprotocol/MtFrame;";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// The Java method returns a local reference, or a zero handle for null, which
				// GetObject then turns into null.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Hands over the local reference so it is freed rather than left in the JNI local
				// table.
				return global::Java.Lang.Object.GetObject<IMtFrame> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				// The finally block keeps p0 alive through the JNI call even if the call throws,
				// so the handle passed to Java stays valid.
				global::System.GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Lookup table shared by all instances; its class name string must match the Register
		/// attribute on the class.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/ixdalin/mtprotocol/general/message/rtc/RTCTimestampFrameFactory", typeof (RTCTimestampFrameFactory));

		/// <summary>
		/// The frame constants, copied as compile-time ints, so callers get the values built into
		/// their own code. Values overlap between groups: 1 is used by EnCommStatusTimeout,
		/// EnFrameFormatShort and EnTxFifoOffsetReqCmd among others, so compare a value only
		/// against its own group. The SIZE_ values 1, 2, 4 and 4 equal the byte widths of an 8-bit,
		/// 16-bit and 32-bit integer and a float.
		/// </summary>
		public static class InterfaceConsts {
			// The following are fields from: Com.Ixdalin.Mtprotocol.Glm100C.IMtFrameConstants

			/// <summary>
			/// Constant value: 5
			/// </summary>
			[global::Android.Runtime.Register ("EN_COMM_STATUS_ACCESS_DENIED")]
			public const int EnCommStatusAccessDenied = (int) 5;
			
				/// <summary>
			/// Constant value: 3
			/// </summary>
			[global::Android.Runtime.Register ("EN_COMM_STATUS_CHECKSUM_ERROR")]
			public const int EnCommStatusChecksumError = (int) 3;
			
				/// <summary>
			/// Constant value: 4
			/// </summary>
			[global::Android.Runtime.Register ("EN_COMM_STATUS_CMD_UNKONWN")]
			public const int EnCommStatusCmdUnkonwn = (int) 4;
			
				/// <summary>
			/// Constant value: 2
			/// </summary>
			[global::Android.Runtime.Register ("EN_COMM_STATUS_MODE_NOT_SUPPORTED_OR_INVALID")]
			public const int EnCommStatusModeNotSupportedOrInvalid = (int) 2;
			
				/// <summary>
			/// Constant value: 6
			/// </summary>
			[global::Android.Runtime.Register ("EN_COMM_STATUS_PARAM_OR_DATA_ERROR")]
			public const int EnCommStatusParamOrDataError = (int) 6;
			
				/// <summary>
			/// Constant value: 0
			/// </summary>
			[global::Android.Runtime.Register ("EN_COMM_STATUS_SUCCESS")]
			public const int EnCommStatusSuccess = (int) 0;
			
				/// <summary>
			/// Constant value: 1
			/// </summary>
			[global::Android.Runtime.Register ("EN_COMM_STATUS_TIMEOUT")]
			public const int EnCommStatusTimeout = (int) 1;
			
				/// <summary>
			/// Constant value: 2
			/// </summary>
			[global::Android.Runtime.Register ("EN_FRAME_FORMAT_EXT")]
			public const int EnFrameFormatExt = (int) 2;
			
				/// <summary>
			/// Constant value: 0
			/// </summary>
			[global::Android.Runtime.Register ("EN_FRAME_FORMAT_LONG")]
			public const int EnFrameFormatLong = (int) 0;
			
				/// <summary>
			/// Constant value: 3
			/// </summary>
			[global::Android.Runtime.Register ("EN_FRAME_FORMAT_RESERVED")]
			public const int EnFrameFormatReserved = (int) 3;
			
				/// <summary>
			/// Constant value: 1
			/// </summary>
			[global::Android.Runtime.Register ("EN_FRAME_FORMAT_SHORT")]
			public const int EnFrameFormatShort = (int) 1;
			
				/// <summary>
			/// Constant value: 202
			/// </summary>
			[global::Android.Runtime.Register ("EN_FRAME_MODE_EXT_REQ_EXT_RESP")]
			public const int EnFrameModeExtReqExtResp = (int) 202;
			
				/// <summary>
			/// Constant value: 200
			/// </summary>
			[global::Android.Runtime.Register ("EN_FRAME_MODE_EXT_REQ_LONG_RESP")]
			public const int EnFrameModeExtReqLongResp = (int) 200;
			
				/// <summary>
			/// Constant value: 201
			/// </summary>
			[global::Android.Runtime.Register ("EN_FRAME_MODE_EXT_REQ_SHORT_RESP")]
			public const int EnFrameModeExtReqShortResp = (int) 201;
			
				/// <summary>
			/// Constant value: 194
			/// </summary>
			[global::Android.Runtime.Register ("EN_FRAME_MODE_LONG_REQ_EXT_RESP")]
			public const int EnFrameModeLongReqExtResp = (int) 194;
			
				/// <summary>
			/// Constant value: 192
			/// </summary>
			[global::Android.Runtime.Register ("EN_FRAME_MODE_LONG_REQ_LONG_RESP")]
			public const int EnFrameModeLongReqLongResp = (int) 192;
			
				/// <summary>
			/// Constant value: 193
			/// </summary>
			[global::Android.Runtime.Register ("EN_FRAME_MODE_LONG_REQ_SHORT_RESP")]
			public const int EnFrameModeLongReqShortResp = (int) 193;
			
				/// <summary>
			/// Constant value: 198
			/// </summary>
			[global::Android.Runtime.Register ("EN_FRAME_MODE_SHORT_REQ_EXT_RESP")]
			public const int EnFrameModeShortReqExtResp = (int) 198;
			
				/// <summary>
			/// Constant value: 196
			/// </summary>
			[global::Android.Runtime.Register ("EN_FRAME_MODE_SHORT_REQ_LONG_RESP")]
			public const int EnFrameModeShortReqLongResp = (int) 196;
			
				/// <summary>
			/// Constant value: 197
			/// </summary>
			[global::Android.Runtime.Register ("EN_FRAME_MODE_SHORT_REQ_SHORT_RESP")]
			public const int EnFrameModeShortReqShortResp = (int) 197;
			
				/// <summary>
			/// Constant value: 3
			/// </summary>
			[global::Android.Runtime.Register ("EN_FRAME_TYPE_REQUEST")]
			public const int EnFrameTypeRequest = (int) 3;
			
				/// <summary>
			/// Constant value: 0
			/// </summary>
			[global::Android.Runtime.Register ("EN_FRAME_TYPE_RESPONSE")]
			public const int EnFrameTypeResponse = (int) 0;
			
				/// <summary>
			/// Constant value: 1
			/// </summary>
			[global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_REQ_CMD")]
			public const int EnTxFifoOffsetReqCmd = (int) 1;
			
				/// <summary>
			/// Constant value: 0
			/// </summary>
			[global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_REQ_MODE")]
			public const int EnTxFifoOffsetReqMode = (int) 0;
			
				/// <summary>
			/// Constant value: 2
			/// </summary>
			[global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_REQ_SIZE_LSB")]
			public const int EnTxFifoOffsetReqSizeLsb = (int) 2;
			
				/// <summary>
			/// Constant value: 3
			/// </summary>
			[global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_REQ_SIZE_MSB")]
			public const int EnTxFifoOffsetReqSizeMsb = (int) 3;
			
				/// <summary>
			/// Constant value: 1
			/// </summary>
			[global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_RESP_CMD_EXT")]
			public const int EnTxFifoOffsetRespCmdExt = (int) 1;
			
				/// <summary>
			/// Constant value: 1
			/// </summary>
			[global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_RESP_SIZE_LONG")]
			public const int EnTxFifoOffsetRespSizeLong = (int) 1;
			
				/// <summary>
			/// Constant value: 2
			/// </summary>
			[global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_RESP_SIZE_LSB_EXT")]
			public const int EnTxFifoOffsetRespSizeLsbExt = (int) 2;
			
				/// <summary>
			/// Constant value: 3
			/// </summary>
			[global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_RESP_SIZE_MSB_EXT")]
			public const int EnTxFifoOffsetRespSizeMsbExt = (int) 3;
			
				/// <summary>
			/// Constant value: 0
			/// </summary>
			[global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_RESP_STATUS")]
			public const int EnTxFifoOffsetRespStatus = (int) 0;
			
				/// <summary>
			/// Constant value: 4
			/// </summary>
			[global::Android.Runtime.Register ("SIZE_FLOAT")]
			public const int SizeFloat = (int) 4;
			
				/// <summary>
			/// Constant value: 2
			/// </summary>
			[global::Android.Runtime.Register ("SIZE_UINT16")]
			public const int SizeUint16 = (int) 2;
			
				/// <summary>
			/// Constant value: 4
			/// </summary>
			[global::Android.Runtime.Register ("SIZE_UINT32")]
			public const int SizeUint32 = (int) 4;
			
				/// <summary>
			/// Constant value: 1
			/// </summary>
			[global::Android.Runtime.Register ("SIZE_UINT8")]
			public const int SizeUint8 = (int) 1;
		}
	}
}
