/*
 * Lets managed code create a Java frame-factory object and call its createFrame method over JNI,
 * and lets Java reach a managed override of that method. One static peer-member table, keyed by
 * the Java class name, serves construction, method lookup and dispatch. Managed calls turn the
 * message into a JNI handle and wrap the frame handle that comes back. Java calls enter through a
 * static callback that finds the managed peer and forwards to the virtual method. The nested
 * constants copy values from the frame-constant interface the class implements.
 */
#pragma warning disable 1591

using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Linelaser.Message.SyncCalibrationData {
	/// <summary>
	/// The registered name must equal the one given to _members. DoNotGenerateAcw means no Java
	/// wrapper class is produced for this type, so the named Java class must already exist.
	/// </summary>
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/linelaser/message/SyncCalibrationData/SyncCalibrationDataFrameFactory", DoNotGenerateAcw=true)]
	public class SyncCalibrationDataFrameFactory : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtFrameFactory, global::Com.Ixdalin.Mtprotocol.Glm100C.IMtFrameConstants {

		/// <summary>
		/// Being const, each value is compiled into its callers, so an edit here reaches them only
		/// after they rebuild and never changes the Java side. Values repeat across groups:
		/// SizeFloat and SizeUint32 are both 4, and EnTxFifoOffsetRespCmdExt and
		/// EnTxFifoOffsetRespSizeLong are both 1.
		/// </summary>
		public static class InterfaceConsts {

			[Register ("EN_COMM_STATUS_ACCESS_DENIED")]
			public const int EnCommStatusAccessDenied =  (int) 5;

			[Register ("EN_COMM_STATUS_CHECKSUM_ERROR")]
			public const int EnCommStatusChecksumError =  (int) 3;

			[Register ("EN_COMM_STATUS_CMD_UNKONWN")]
			public const int EnCommStatusCmdUnkonwn =  (int) 4;

			[Register ("EN_COMM_STATUS_MODE_NOT_SUPPORTED_OR_INVALID")]
			public const int EnCommStatusModeNotSupportedOrInvalid =  (int) 2;

			[Register ("EN_COMM_STATUS_PARAM_OR_DATA_ERROR")]
			public const int EnCommStatusParamOrDataError =  (int) 6;

			[Register ("EN_COMM_STATUS_SUCCESS")]
			public const int EnCommStatusSuccess =  (int) 0;

			[Register ("EN_COMM_STATUS_TIMEOUT")]
			public const int EnCommStatusTimeout =  (int) 1;

			[Register ("EN_FRAME_FORMAT_EXT")]
			public const int EnFrameFormatExt =  (int) 2;

			[Register ("EN_FRAME_FORMAT_LONG")]
			public const int EnFrameFormatLong =  (int) 0;

			[Register ("EN_FRAME_FORMAT_RESERVED")]
			public const int EnFrameFormatReserved =  (int) 3;

			[Register ("EN_FRAME_FORMAT_SHORT")]
			public const int EnFrameFormatShort =  (int) 1;

			[Register ("EN_FRAME_MODE_EXT_REQ_EXT_RESP")]
			public const int EnFrameModeExtReqExtResp =  (int) 202;

			[Register ("EN_FRAME_MODE_EXT_REQ_LONG_RESP")]
			public const int EnFrameModeExtReqLongResp =  (int) 200;

			[Register ("EN_FRAME_MODE_EXT_REQ_SHORT_RESP")]
			public const int EnFrameModeExtReqShortResp =  (int) 201;

			[Register ("EN_FRAME_MODE_LONG_REQ_EXT_RESP")]
			public const int EnFrameModeLongReqExtResp =  (int) 194;

			[Register ("EN_FRAME_MODE_LONG_REQ_LONG_RESP")]
			public const int EnFrameModeLongReqLongResp =  (int) 192;

			[Register ("EN_FRAME_MODE_LONG_REQ_SHORT_RESP")]
			public const int EnFrameModeLongReqShortResp =  (int) 193;

			[Register ("EN_FRAME_MODE_SHORT_REQ_EXT_RESP")]
			public const int EnFrameModeShortReqExtResp =  (int) 198;

			[Register ("EN_FRAME_MODE_SHORT_REQ_LONG_RESP")]
			public const int EnFrameModeShortReqLongResp =  (int) 196;

			[Register ("EN_FRAME_MODE_SHORT_REQ_SHORT_RESP")]
			public const int EnFrameModeShortReqShortResp =  (int) 197;

			[Register ("EN_FRAME_TYPE_REQUEST")]
			public const int EnFrameTypeRequest =  (int) 3;

			[Register ("EN_FRAME_TYPE_RESPONSE")]
			public const int EnFrameTypeResponse =  (int) 0;

			[Register ("EN_TX_FIFO_OFFSET_REQ_CMD")]
			public const int EnTxFifoOffsetReqCmd =  (int) 1;

			[Register ("EN_TX_FIFO_OFFSET_REQ_MODE")]
			public const int EnTxFifoOffsetReqMode =  (int) 0;

			[Register ("EN_TX_FIFO_OFFSET_REQ_SIZE_LSB")]
			public const int EnTxFifoOffsetReqSizeLsb =  (int) 2;

			[Register ("EN_TX_FIFO_OFFSET_REQ_SIZE_MSB")]
			public const int EnTxFifoOffsetReqSizeMsb =  (int) 3;

			[Register ("EN_TX_FIFO_OFFSET_RESP_CMD_EXT")]
			public const int EnTxFifoOffsetRespCmdExt =  (int) 1;

			[Register ("EN_TX_FIFO_OFFSET_RESP_SIZE_LONG")]
			public const int EnTxFifoOffsetRespSizeLong =  (int) 1;

			[Register ("EN_TX_FIFO_OFFSET_RESP_SIZE_LSB_EXT")]
			public const int EnTxFifoOffsetRespSizeLsbExt =  (int) 2;

			[Register ("EN_TX_FIFO_OFFSET_RESP_SIZE_MSB_EXT")]
			public const int EnTxFifoOffsetRespSizeMsbExt =  (int) 3;

			[Register ("EN_TX_FIFO_OFFSET_RESP_STATUS")]
			public const int EnTxFifoOffsetRespStatus =  (int) 0;

			[Register ("SIZE_FLOAT")]
			public const int SizeFloat =  (int) 4;

			[Register ("SIZE_UINT16")]
			public const int SizeUint16 =  (int) 2;

			[Register ("SIZE_UINT32")]
			public const int SizeUint32 =  (int) 4;

			[Register ("SIZE_UINT8")]
			public const int SizeUint8 =  (int) 1;
		}

		/// <summary>
		/// Method IDs are looked up from the name-and-signature strings passed to this table, so a
		/// string that does not match the Java side fails when that method is first called.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/ixdalin/mtprotocol/linelaser/message/SyncCalibrationData/SyncCalibrationDataFrameFactory", typeof (SyncCalibrationDataFrameFactory));

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdType, tells the base class at which Java class and managed type
		/// these members are declared. The runtime compares these with the object's actual type
		/// when dispatching calls for managed subclasses.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }

		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object; transfer says whether this wrapper takes over the given
		/// reference.
		/// </summary>
		protected SyncCalibrationDataFrameFactory (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe SyncCalibrationDataFrameFactory () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A subclass or runtime activation may already have bound a Java object, and creating
			// another would leave that one orphaned.
			if (Handle != IntPtr.Zero)
				return;

			// GetType() lets a managed subclass create its own Java class. The handle is set
			// before FinishCreateInstance runs the Java constructor, so calls back into managed
			// code during construction find this peer.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		static Delegate cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on CreateFrame, so Java calls can reach a managed
		/// override; the delegate is built once and then cached. CreateDelegate's wrapper turns
		/// managed exceptions into Java ones instead of letting them cross JNI.
		/// </summary>
		static Delegate GetCreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_Handler ()
		{
			if (cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_ == null)
				cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_CreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_);
			return cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_;
		}

		/// <summary>
		/// Both handles are local references owned by the JNI caller, hence DoNotTransfer. The
		/// result goes back as a new local reference, and a null frame becomes a zero handle, which
		/// Java sees as null.
		/// </summary>
		static IntPtr n_CreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SyncCalibrationData.SyncCalibrationDataFrameFactory __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SyncCalibrationData.SyncCalibrationDataFrameFactory> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			global::Com.Ixdalin.Mtprotocol.IMtMessage? p0 = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtMessage> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.CreateFrame (p0));
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("createFrame", "(Lcom/ixdalin/mtprotocol/MtMessage;)Lcom/ixdalin/mtprotocol/MtFrame;", "GetCreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_Handler")]
		public unsafe virtual global::Com.Ixdalin.Mtprotocol.IMtFrame? CreateFrame (global::Com.Ixdalin.Mtprotocol.IMtMessage? p0)
		{
			try {
				var __args = stackalloc JniArgumentValue [1];
				// A null message becomes Java null; a non-null one must derive from
				// Java.Lang.Object, or the cast throws before any JNI call.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("createFrame.(Lcom/ixdalin/mtprotocol/MtMessage;)Lcom/ixdalin/mtprotocol/MtFrame;", this, __args);
				// The wrapper takes ownership of the returned local reference; a zero handle
				// yields null.
				return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtFrame> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps p0's wrapper reachable until the JNI call returns, so its handle is not
				// released mid-call.
				GC.KeepAlive (p0);
			}
		}

	}
}
#pragma warning restore 1591
