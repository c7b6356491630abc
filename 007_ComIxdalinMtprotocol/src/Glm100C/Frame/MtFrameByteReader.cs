/*
 * Wraps a Java object so managed code can drive it over JNI. The constructor builds the Java
 * instance from a byte array and an int. Append pushes one signed byte at a time,
 * ClearFrameRcvComplete triggers the Java clearFrameRcvComplete, and ComStatus, Frame and
 * IsFrameRcvComplete read values back. Every call is resolved by Java method name and JNI
 * signature through the shared _members table, so a mismatch with the Java class shows up only at
 * run time. The n_ methods and their Get...Handler factories form the reverse path, letting Java
 * reach managed overrides in a subclass.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Com.Ixdalin.Mtprotocol;

namespace Com.Ixdalin.Mtprotocol.Glm100C.Frame {

	/// <summary>
	/// Register ties this type to the named Java class, and DoNotGenerateAcw means no Java wrapper
	/// class is emitted for it, so that Java class must already exist in the app.
	/// </summary>
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/glm100C/frame/MtFrameByteReader", DoNotGenerateAcw=true)]
	public class MtFrameByteReader : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.Glm100C.IMtFrameConstants {
		/// <summary>
		/// Hides the inherited class_ref with the JNI handle of this exact Java class, taken from
		/// _members.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the base Java.Lang.Object this class's member table, so calls it makes resolve
		/// against this Java class and not a base one.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType let the runtime tell an instance of exactly this type
		/// from a managed subclass. In the subclass case, a base call made from inside an override
		/// goes to the Java method non-virtually, so it does not loop back into the override.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Constants registered under the Java field names of the implemented constants interface,
		/// so callers can reach them through this class. The EnFrameMode values fit 192 + 4 ×
		/// request format + response format, using the EnFrameFormat numbers: ShortReqExtResp is
		/// 192 + 4×1 + 2 = 198, and ExtReqLongResp is 192 + 4×2 + 0 = 200.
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

			/// <summary>
			/// The four request offsets are the distinct positions 0 to 3. Among the response
			/// offsets, RespCmdExt and RespSizeLong share position 1.
			/// </summary>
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

			/// <summary>
			/// Byte widths of 1, 2 and 4; float shares the width of uint32.
			/// </summary>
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
		/// Resolves the Java class by its JNI name when this type is first used. Every invoke below
		/// passes through this table, so the string must match the Java class exactly.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/glm100C/frame/MtFrameByteReader", typeof (MtFrameByteReader));

		/// <summary>
		/// Wraps an already existing Java object; transfer says whether this peer takes over the
		/// given reference or leaves it with the caller.
		/// </summary>
		protected MtFrameByteReader (global::System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Cached delegate for the Java-to-managed path of getComStatus, filled on first request by
		/// GetGetComStatusHandler.
		/// </summary>
		static Delegate cb_getComStatus;
		public virtual unsafe int ComStatus {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.frame']/class[@name='MtFrameByteReader']/method[@name='getComStatus' and count(parameter)=0]"
			[Register ("getComStatus", "()I", "GetGetComStatusHandler")]
			get {
				// Looks the method up by name and signature "()I" and returns the Java int without
				// conversion.
				return _members.InstanceMethods.InvokeVirtualInt32Method ("getComStatus.()I", this, null);
			}
		}

		/// <summary>
		/// Entry point from Java when a managed subclass overrides ComStatus. It finds the existing
		/// managed peer for native__this without taking ownership of that reference, then reads the
		/// property so the override runs.
		/// </summary>
		static int n_GetComStatus (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtFrameByteReader __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtFrameByteReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.ComStatus;
		}

		/// <summary>
		/// Builds the JNI callable wrapper for n_GetComStatus on first use and returns the cached
		/// one afterwards. The Register attribute on the getter names this method as the handler
		/// source.
		/// </summary>
		static Delegate GetGetComStatusHandler ()
		{
			if (cb_getComStatus == null)
				cb_getComStatus = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetComStatus);
			return cb_getComStatus;
		}

		[global::Android.Runtime.Register (".ctor", "([BI)V", "")]
		public unsafe MtFrameByteReader (byte[] p0, int p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// When this peer already wraps a Java object, returning here stops a second Java
			// instance from being created.
			if (Handle != IntPtr.Zero)
				return;

			// Copies the managed array into a new Java byte array held by a local reference; Java
			// works on that copy, not on p0.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				// Passing this.GetType() lets a managed subclass receive an instance of its own
				// Java class. SetHandle has to sit between the two calls, because
				// FinishCreateInstance acts on the handle this peer now owns.
				var __r = _members.InstanceMethods.StartCreateInstance ("([BI)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("([BI)V", this, __args);
			} finally {
				// Runs even if construction throws. Bytes Java changed in its copy are written
				// back into p0, then the local reference is freed; both steps are skipped for a
				// null p0.
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
				// Keeps p0 reachable until the native call is done with its copy.
				global::System.GC.KeepAlive (p0);
			}
		}

		static Delegate cb_getFrame;
		public virtual unsafe global::Com.Ixdalin.Mtprotocol.IMtFrame Frame {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.frame']/class[@name='MtFrameByteReader']/method[@name='getFrame' and count(parameter)=0]"
			[Register ("getFrame", "()Lcom/ixdalin/mtprotocol/MtFrame;", "GetGetFrameHandler")]
			get {
				// Wraps the reference returned by getFrame as IMtFrame, taking ownership of the
				// local reference so it is released along with the wrapper.
				return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtFrame> (_members.InstanceMethods.InvokeVirtualObjectMethod ("getFrame.()Lcom/ixdalin/mtprotocol/MtFrame;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr n_GetFrame (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtFrameByteReader __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtFrameByteReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// ToLocalJniHandle gives the Java caller a new local reference to whatever the managed
			// Frame returned.
			return JNIEnv.ToLocalJniHandle (__this.Frame);
		}

		static Delegate GetGetFrameHandler ()
		{
			if (cb_getFrame == null)
				cb_getFrame = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetFrame);
			return cb_getFrame;
		}

		static Delegate cb_isFrameRcvComplete;
		public virtual unsafe bool IsFrameRcvComplete {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.frame']/class[@name='MtFrameByteReader']/method[@name='isFrameRcvComplete' and count(parameter)=0]"
			[Register ("isFrameRcvComplete", "()Z", "GetIsFrameRcvCompleteHandler")]
			get {
				// Forwards to isFrameRcvComplete with signature "()Z" and returns the Java boolean
				// as a bool.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isFrameRcvComplete.()Z", this, null);
			}
		}

		static bool n_IsFrameRcvComplete (IntPtr jnienv, IntPtr native__this)
		{
			// Wraps the Java-side this without taking ownership, so the reference stays with the
			// JNI caller.
			global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtFrameByteReader __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtFrameByteReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.IsFrameRcvComplete;
		}

		static Delegate GetIsFrameRcvCompleteHandler ()
		{
			if (cb_isFrameRcvComplete == null)
				cb_isFrameRcvComplete = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsFrameRcvComplete);
			return cb_isFrameRcvComplete;
		}

		/// <summary>
		/// Cached delegate for the Java-to-managed path of append(byte), created by
		/// GetAppend_BHandler.
		/// </summary>
		static Delegate cb_append_B;
#pragma warning disable 0169
		static Delegate GetAppend_BHandler ()
		{
			if (cb_append_B == null)
				cb_append_B = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, sbyte>) n_Append_B);
			return cb_append_B;
		}

		/// <summary>
		/// Runs when Java calls append on an object whose managed class overrides Append; the byte
		/// arrives as the same signed value.
		/// </summary>
		static void n_Append_B (IntPtr jnienv, IntPtr native__this, sbyte p0)
		{
			global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtFrameByteReader __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtFrameByteReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Append (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.frame']/class[@name='MtFrameByteReader']/method[@name='append' and count(parameter)=1 and parameter[1][@type='byte']]"
		[Register ("append", "(B)V", "GetAppend_BHandler")]
		public virtual unsafe void Append (sbyte p0)
		{
			// The parameter is sbyte because a Java byte is signed: a raw byte 0xC0 must be passed
			// as -64.
			const string __id = "append.(B)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		static Delegate cb_clearFrameRcvComplete;
#pragma warning disable 0169
		/// <summary>
		/// Built on first use and then reused; named by the Register attribute on
		/// ClearFrameRcvComplete.
		/// </summary>
		static Delegate GetClearFrameRcvCompleteHandler ()
		{
			if (cb_clearFrameRcvComplete == null)
				cb_clearFrameRcvComplete = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_ClearFrameRcvComplete);
			return cb_clearFrameRcvComplete;
		}

		static void n_ClearFrameRcvComplete (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtFrameByteReader __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtFrameByteReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.ClearFrameRcvComplete ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.frame']/class[@name='MtFrameByteReader']/method[@name='clearFrameRcvComplete' and count(parameter)=0]"
		[Register ("clearFrameRcvComplete", "()V", "GetClearFrameRcvCompleteHandler")]
		public virtual unsafe void ClearFrameRcvComplete ()
		{
			// Takes no arguments, so null is passed instead of an argument array.
			const string __id = "clearFrameRcvComplete.()V";
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}
	}
}
