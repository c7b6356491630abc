/*
 * Wraps a Java object that is built around one IMtFrame. GetBytes forwards a ByteBuffer and
 * returns a managed copy of the Java byte array, and Write forwards a byte array and returns the
 * Java int. Each call is sent by JNI name and signature through the shared _members table. The n_
 * methods with their cached delegates carry calls from Java back into managed overrides.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Com.Ixdalin.Mtprotocol;
using Java.Nio;

namespace Com.Ixdalin.Mtprotocol.Glm100C.Frame {

	/// <summary>
	/// Binds to an existing Java class; no Java wrapper class is emitted for this type.
	/// </summary>
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/glm100C/frame/MtFrameByteWriter", DoNotGenerateAcw=true)]
	public class MtFrameByteWriter : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.Glm100C.IMtFrameConstants {
		/// <summary>
		/// Hides the inherited class_ref with the handle of this Java class.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Lets the runtime call the Java method non-virtually when a managed subclass's override
		/// calls the base, which stops it from recursing into itself.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The same names and values appear in MtFrameByteReader.InterfaceConsts, for example
		/// EnCommStatusSuccess as 0 and EnFrameModeLongReqLongResp as 192.
		/// </summary>
		public static class InterfaceConsts {

			[global::Android.Runtime.Register ("EN_COMM_STATUS_ACCESS_DENIED")]
			public const int EnCommStatusAccessDenied = 5;

			[global::Android.Runtime.Register ("EN_COMM_STATUS_CHECKSUM_ERROR")]
			public const int EnCommStatusChecksumError = 3;

			[global::Android.Runtime.Register ("EN_COMM_STATUS_CMD_UNKONWN")]
			public const int EnCommStatusCmdUnkonwn = 4;

			[global::Android.Runtime.Register ("EN_COMM_STATUS_MODE_NOT_SUPPORTED_OR_INVALID")]
			public const int EnCommStatusModeNotSupportedOrInvalid = 2;

			[global::Android.Runtime.Register ("EN_COMM_STATUS_PARAM_OR_DATA_ERROR")]
			public const int EnCommStatusParamOrDataError = 6;

			[global::Android.Runtime.Register ("EN_COMM_STATUS_SUCCESS")]
			public const int EnCommStatusSuccess = 0;

			[global::Android.Runtime.Register ("EN_COMM_STATUS_TIMEOUT")]
			public const int EnCommStatusTimeout = 1;

			[global::Android.Runtime.Register ("EN_FRAME_FORMAT_EXT")]
			public const int EnFrameFormatExt = 2;

			[global::Android.Runtime.Register ("EN_FRAME_FORMAT_LONG")]
			public const int EnFrameFormatLong = 0;

			[global::Android.Runtime.Register ("EN_FRAME_FORMAT_RESERVED")]
			public const int EnFrameFormatReserved = 3;

			[global::Android.Runtime.Register ("EN_FRAME_FORMAT_SHORT")]
			public const int EnFrameFormatShort = 1;

			[global::Android.Runtime.Register ("EN_FRAME_MODE_EXT_REQ_EXT_RESP")]
			public const int EnFrameModeExtReqExtResp = 202;

			[global::Android.Runtime.Register ("EN_FRAME_MODE_EXT_REQ_LONG_RESP")]
			public const int EnFrameModeExtReqLongResp = 200;

			[global::Android.Runtime.Register ("EN_FRAME_MODE_EXT_REQ_SHORT_RESP")]
			public const int EnFrameModeExtReqShortResp = 201;

			[global::Android.Runtime.Register ("EN_FRAME_MODE_LONG_REQ_EXT_RESP")]
			public const int EnFrameModeLongReqExtResp = 194;

			[global::Android.Runtime.Register ("EN_FRAME_MODE_LONG_REQ_LONG_RESP")]
			public const int EnFrameModeLongReqLongResp = 192;

			[global::Android.Runtime.Register ("EN_FRAME_MODE_LONG_REQ_SHORT_RESP")]
			public const int EnFrameModeLongReqShortResp = 193;

			[global::Android.Runtime.Register ("EN_FRAME_MODE_SHORT_REQ_EXT_RESP")]
			public const int EnFrameModeShortReqExtResp = 198;

			[global::Android.Runtime.Register ("EN_FRAME_MODE_SHORT_REQ_LONG_RESP")]
			public const int EnFrameModeShortReqLongResp = 196;

			[global::Android.Runtime.Register ("EN_FRAME_MODE_SHORT_REQ_SHORT_RESP")]
			public const int EnFrameModeShortReqShortResp = 197;

			[global::Android.Runtime.Register ("EN_FRAME_TYPE_REQUEST")]
			public const int EnFrameTypeRequest = 3;

			[global::Android.Runtime.Register ("EN_FRAME_TYPE_RESPONSE")]
			public const int EnFrameTypeResponse = 0;

			[global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_REQ_CMD")]
			public const int EnTxFifoOffsetReqCmd = 1;

			[global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_REQ_MODE")]
			public const int EnTxFifoOffsetReqMode = 0;

			[global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_REQ_SIZE_LSB")]
			public const int EnTxFifoOffsetReqSizeLsb = 2;

			[global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_REQ_SIZE_MSB")]
			public const int EnTxFifoOffsetReqSizeMsb = 3;

			[global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_RESP_CMD_EXT")]
			public const int EnTxFifoOffsetRespCmdExt = 1;

			[global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_RESP_SIZE_LONG")]
			public const int EnTxFifoOffsetRespSizeLong = 1;

			[global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_RESP_SIZE_LSB_EXT")]
			public const int EnTxFifoOffsetRespSizeLsbExt = 2;

			[global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_RESP_SIZE_MSB_EXT")]
			public const int EnTxFifoOffsetRespSizeMsbExt = 3;

			[global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_RESP_STATUS")]
			public const int EnTxFifoOffsetRespStatus = 0;

			[global::Android.Runtime.Register ("SIZE_FLOAT")]
			public const int SizeFloat = 4;

			[global::Android.Runtime.Register ("SIZE_UINT16")]
			public const int SizeUint16 = 2;

			[global::Android.Runtime.Register ("SIZE_UINT32")]
			public const int SizeUint32 = 4;

			[global::Android.Runtime.Register ("SIZE_UINT8")]
			public const int SizeUint8 = 1;
		}

		/// <summary>
		/// The class table every invoke below relies on; its JNI class name must match the Java
		/// class exactly.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/glm100C/frame/MtFrameByteWriter", typeof (MtFrameByteWriter));

		/// <summary>
		/// Wraps an existing Java object, with transfer deciding who owns the reference.
		/// </summary>
		protected MtFrameByteWriter (global::System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "(Lcom/ixdalin/mtprotocol/MtFrame;)V", "")]
		public unsafe MtFrameByteWriter (global::Com.Ixdalin.Mtprotocol.IMtFrame p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when this peer already wraps a Java object, so no second Java
			// instance is made.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The frame's handle is read through a cast to Java.Lang.Object, so an IMtFrame
				// implemented by a plain managed class throws InvalidCastException here. A null
				// frame reaches Java as a null reference.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/ixdalin/mtprotocol/MtFrame;)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/ixdalin/mtprotocol/MtFrame;)V", this, __args);
			} finally {
				// Keeps the frame's managed peer alive until the Java constructor has used its
				// handle.
				global::System.GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Cached delegate for the Java-to-managed path of getBytes, created on first request.
		/// </summary>
		static Delegate cb_getBytes_Ljava_nio_ByteBuffer_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.frame']/class[@name='MtFrameByteWriter']/method[@name='getBytes' and count(parameter)=1 and parameter[1][@type='java.nio.ByteBuffer']]"
		[Register ("getBytes", "(Ljava/nio/ByteBuffer;)[B", "GetGetBytes_Ljava_nio_ByteBuffer_Handler")]
		public virtual unsafe byte[] GetBytes (global::Java.Nio.ByteBuffer? p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null buffer is sent as a null Java reference instead of failing on the managed
				// side.
				__args [0] = new JniArgumentValue ((object) p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getBytes.(Ljava/nio/ByteBuffer;)[B", this, __args);
				// Copies the returned Java array into a new managed byte[] and releases the local
				// reference, so the caller's array is independent of Java.
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Java-to-managed path: wraps native_p0 without taking ownership, runs the managed
		/// GetBytes, and copies its result into a new Java array for the Java caller.
		/// </summary>
		static IntPtr n_GetBytes_Ljava_nio_ByteBuffer_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtFrameByteWriter __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtFrameByteWriter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Nio.ByteBuffer? p0 = global::Java.Lang.Object.GetObject<global::Java.Nio.ByteBuffer> (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewArray (__this.GetBytes (p0));
		}

		/// <summary>
		/// Builds the callable wrapper for n_GetBytes_Ljava_nio_ByteBuffer_ on first use and
		/// returns the cached one afterwards.
		/// </summary>
		static Delegate GetGetBytes_Ljava_nio_ByteBuffer_Handler ()
		{
			if (cb_getBytes_Ljava_nio_ByteBuffer_ == null)
				cb_getBytes_Ljava_nio_ByteBuffer_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetBytes_Ljava_nio_ByteBuffer_);
			return cb_getBytes_Ljava_nio_ByteBuffer_;
		}

		static Delegate cb_write_arrayB;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.frame']/class[@name='MtFrameByteWriter']/method[@name='write' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("write", "([B)I", "GetWrite_arrayBHandler")]
		public virtual unsafe int Write (byte[] p0)
		{
			// Java receives a copy of p0. The finally block copies back whatever Java wrote into
			// it, so Write can change the caller's array in place.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				// Returns the Java int result without conversion.
				return _members.InstanceMethods.InvokeVirtualInt32Method ("write.([B)I", this, __args);
			} finally {
				// Skipped for a null p0, which has no Java copy to read back or free.
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
				global::System.GC.KeepAlive (p0);
			}
		}

		static int n_Write_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtFrameByteWriter __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtFrameByteWriter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Makes a managed copy of the Java caller's array for the override to work on.
			byte[] p0 = (byte[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			var __ret = __this.Write (p0);
					// Writes the managed copy back, so changes made by a managed override reach
					// the Java caller's array.
					if (p0 != null)
						JNIEnv.CopyArray (p0, native_p0);
			return __ret;
		}

		/// <summary>
		/// Created once and reused; named by the Register attribute on Write.
		/// </summary>
		static Delegate GetWrite_arrayBHandler ()
		{
			if (cb_write_arrayB == null)
				cb_write_arrayB = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, int>) n_Write_arrayB);
			return cb_write_arrayB;
		}
	}
}
