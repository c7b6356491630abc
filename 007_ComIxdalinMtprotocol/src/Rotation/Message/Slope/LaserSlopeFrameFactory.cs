/*
 * Exposes a Java frame factory to managed code. CreateFrame sends a message object across JNI to
 * the Java createFrame method and wraps the frame it returns. A cached delegate and the n_
 * callback carry calls from Java back into a managed override of CreateFrame. Every JNI lookup
 * goes through the static _members table tied to the Java class name. The nested InterfaceConsts
 * class holds the protocol constants of the implemented constants interface as compile-time
 * values.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Rotation.Message.Slope {
	/// <java-name>com/ixdalin/mtprotocol/rotation/message/slope/LaserSlopeFrameFactory</java-name>
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/rotation/message/slope/LaserSlopeFrameFactory", DoNotGenerateAcw=true)]
	public class LaserSlopeFrameFactory : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtFrameFactory, global::Com.Ixdalin.Mtprotocol.Glm100C.IMtFrameConstants {
		/// <summary>
		/// Returns the JNI class handle held by _members; new hides the member inherited from
		/// Java.Lang.Object.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Gives the shared _members table to Java.Lang.Object, so base-class JNI calls resolve
		/// against this Java class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdType, tells the runtime which Java class and managed type this
		/// wrapper is bound to.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Adopts an existing Java reference; transfer decides whether the wrapper now owns it.
		/// </summary>
		protected LaserSlopeFrameFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.slope']/class[@name='LaserSlopeFrameFactory']/constructor[@name='LaserSlopeFrameFactory' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe LaserSlopeFrameFactory () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means Java created this object and is activating the
			// managed peer, so no new Java instance is made.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Passing the runtime type lets a managed subclass get an instance of its own Java
				// peer class. SetHandle takes over the local reference so it is not leaked, and
				// the start and finish steps together run the Java no-argument constructor.
				JniObjectReference __result = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
				SetHandle (__result.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// The JNI class name must match the Java class exactly; the class handle and every method
		/// lookup above resolve through this one static table.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/rotation/message/slope/LaserSlopeFrameFactory", typeof (LaserSlopeFrameFactory));

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.slope']/class[@name='LaserSlopeFrameFactory']/method[@name='createFrame' and count(parameter)=1 and parameter[1][@type='com.ixdalin.mtprotocol.MtMessage']]"
		[Register ("createFrame", "(Lcom/ixdalin/mtprotocol/MtMessage;)Lcom/ixdalin/mtprotocol/MtFrame;", "GetCreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_Handler")]
		public virtual unsafe global::Com.Ixdalin.Mtprotocol.IMtFrame CreateFrame (global::Com.Ixdalin.Mtprotocol.IMtMessage p0)
		{
			// A null message is sent as a zero handle, which Java receives as null. The cast to
			// Java.Lang.Object means p0 must be Java-backed; any other IMtMessage implementation
			// throws InvalidCastException.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// The call is virtual and found by JNI name and signature, so a Java override of
				// createFrame runs; the string must match the Java declaration or the lookup
				// fails.
				JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod ("createFrame.(Lcom/ixdalin/mtprotocol/MtMessage;)Lcom/ixdalin/mtprotocol/MtFrame;", this, __args);
				// TransferLocalRef lets the wrapper take over and release the returned local
				// reference; a Java null result comes back as null.
				return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtFrame> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps p0 reachable until the Java call returns, so collection cannot release its
				// Java reference while the call is still using it.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Caches the delegate that JNI uses for createFrame; it is built on first request and
		/// reused after that.
		/// </summary>
		static Delegate cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_;
#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on CreateFrame names this method, and it is looked up by that
		/// name when a managed subclass overrides CreateFrame rather than being called directly.
		/// </summary>
		static Delegate GetCreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_Handler ()
		{
			// JNINativeWrapper.CreateDelegate wraps the callback so managed exceptions are passed
			// back as Java exceptions and do not cross JNI unhandled.
			if (cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_ == null)
				cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_CreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_);
			return cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_;
		}

		static IntPtr n_CreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// Looks up the managed peer for the Java this without taking ownership, because the
			// reference belongs to the JNI caller; the ! only silences nullability warnings and
			// performs no check.
			global::Com.Ixdalin.Mtprotocol.Rotation.Message.Slope.LaserSlopeFrameFactory __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Rotation.Message.Slope.LaserSlopeFrameFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Ixdalin.Mtprotocol.IMtMessage p0 = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtMessage> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			// The virtual call runs the managed override. The result goes back as a new local
			// reference for Java, and a null frame becomes a zero handle.
			global::Com.Ixdalin.Mtprotocol.IMtFrame __ret = __this.CreateFrame (p0);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		/// <summary>
		/// Mirrors the constant fields of the implemented constants interface. As C# const values
		/// they are copied into calling code at compile time, so they have to agree with the Java
		/// side.
		/// </summary>
		public static class InterfaceConsts {

			/// <summary>
			/// Communication status codes run from 0 for success through 6; no other values are
			/// defined here.
			/// </summary>
			[Register ("EN_COMM_STATUS_ACCESS_DENIED")]
			public  const int EnCommStatusAccessDenied = (int) 5;

			[Register ("EN_COMM_STATUS_CHECKSUM_ERROR")]
			public  const int EnCommStatusChecksumError = (int) 3;

			[Register ("EN_COMM_STATUS_CMD_UNKONWN")]
			public  const int EnCommStatusCmdUnkonwn = (int) 4;

			[Register ("EN_COMM_STATUS_MODE_NOT_SUPPORTED_OR_INVALID")]
			public  const int EnCommStatusModeNotSupportedOrInvalid = (int) 2;

			[Register ("EN_COMM_STATUS_PARAM_OR_DATA_ERROR")]
			public  const int EnCommStatusParamOrDataError = (int) 6;

			[Register ("EN_COMM_STATUS_SUCCESS")]
			public  const int EnCommStatusSuccess = (int) 0;

			[Register ("EN_COMM_STATUS_TIMEOUT")]
			public  const int EnCommStatusTimeout = (int) 1;

			/// <summary>
			/// Frame formats are long 0, short 1 and ext 2, with 3 reserved.
			/// </summary>
			[Register ("EN_FRAME_FORMAT_EXT")]
			public  const int EnFrameFormatExt = (int) 2;

			[Register ("EN_FRAME_FORMAT_LONG")]
			public  const int EnFrameFormatLong = (int) 0;

			[Register ("EN_FRAME_FORMAT_RESERVED")]
			public  const int EnFrameFormatReserved = (int) 3;

			[Register ("EN_FRAME_FORMAT_SHORT")]
			public  const int EnFrameFormatShort = (int) 1;

			/// <summary>
			/// The frame mode values fit 192 + 4 × request format + response format, using the
			/// format numbers above; for example, a short request (1) with an ext response (2)
			/// gives 192 + 4 + 2 = 198.
			/// </summary>
			[Register ("EN_FRAME_MODE_EXT_REQ_EXT_RESP")]
			public  const int EnFrameModeExtReqExtResp = (int) 202;

			[Register ("EN_FRAME_MODE_EXT_REQ_LONG_RESP")]
			public  const int EnFrameModeExtReqLongResp = (int) 200;

			[Register ("EN_FRAME_MODE_EXT_REQ_SHORT_RESP")]
			public  const int EnFrameModeExtReqShortResp = (int) 201;

			[Register ("EN_FRAME_MODE_LONG_REQ_EXT_RESP")]
			public  const int EnFrameModeLongReqExtResp = (int) 194;

			[Register ("EN_FRAME_MODE_LONG_REQ_LONG_RESP")]
			public  const int EnFrameModeLongReqLongResp = (int) 192;

			[Register ("EN_FRAME_MODE_LONG_REQ_SHORT_RESP")]
			public  const int EnFrameModeLongReqShortResp = (int) 193;

			[Register ("EN_FRAME_MODE_SHORT_REQ_EXT_RESP")]
			public  const int EnFrameModeShortReqExtResp = (int) 198;

			[Register ("EN_FRAME_MODE_SHORT_REQ_LONG_RESP")]
			public  const int EnFrameModeShortReqLongResp = (int) 196;

			[Register ("EN_FRAME_MODE_SHORT_REQ_SHORT_RESP")]
			public  const int EnFrameModeShortReqShortResp = (int) 197;

			/// <summary>
			/// Request frames are type 3 and responses type 0.
			/// </summary>
			[Register ("EN_FRAME_TYPE_REQUEST")]
			public  const int EnFrameTypeRequest = (int) 3;

			[Register ("EN_FRAME_TYPE_RESPONSE")]
			public  const int EnFrameTypeResponse = (int) 0;

			/// <summary>
			/// Byte offsets into the transmit buffer for a request: mode at 0, command at 1, then
			/// the 16-bit size as low byte at 2 and high byte at 3.
			/// </summary>
			[Register ("EN_TX_FIFO_OFFSET_REQ_CMD")]
			public  const int EnTxFifoOffsetReqCmd = (int) 1;

			[Register ("EN_TX_FIFO_OFFSET_REQ_MODE")]
			public  const int EnTxFifoOffsetReqMode = (int) 0;

			[Register ("EN_TX_FIFO_OFFSET_REQ_SIZE_LSB")]
			public  const int EnTxFifoOffsetReqSizeLsb = (int) 2;

			[Register ("EN_TX_FIFO_OFFSET_REQ_SIZE_MSB")]
			public  const int EnTxFifoOffsetReqSizeMsb = (int) 3;

			/// <summary>
			/// Response offsets overlap: offset 1 is both the ext command and the long-format size,
			/// so the frame format decides which field it holds; status is at 0.
			/// </summary>
			[Register ("EN_TX_FIFO_OFFSET_RESP_CMD_EXT")]
			public  const int EnTxFifoOffsetRespCmdExt = (int) 1;

			[Register ("EN_TX_FIFO_OFFSET_RESP_SIZE_LONG")]
			public  const int EnTxFifoOffsetRespSizeLong = (int) 1;

			[Register ("EN_TX_FIFO_OFFSET_RESP_SIZE_LSB_EXT")]
			public  const int EnTxFifoOffsetRespSizeLsbExt = (int) 2;

			[Register ("EN_TX_FIFO_OFFSET_RESP_SIZE_MSB_EXT")]
			public  const int EnTxFifoOffsetRespSizeMsbExt = (int) 3;

			[Register ("EN_TX_FIFO_OFFSET_RESP_STATUS")]
			public  const int EnTxFifoOffsetRespStatus = (int) 0;

			/// <summary>
			/// Byte widths of the encoded value types; float and uint32 both take 4.
			/// </summary>
			[Register ("SIZE_FLOAT")]
			public  const int SizeFloat = (int) 4;

			[Register ("SIZE_UINT16")]
			public  const int SizeUint16 = (int) 2;

			[Register ("SIZE_UINT32")]
			public  const int SizeUint32 = (int) 4;

			[Register ("SIZE_UINT8")]
			public  const int SizeUint8 = (int) 1;
		}

	}
}
