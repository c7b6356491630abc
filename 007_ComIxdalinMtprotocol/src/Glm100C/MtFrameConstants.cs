/*
 * Exposes the integer constants of a Java protocol interface to .NET and wraps Java objects that
 * implement it. By name, the constants fall into groups: communication status codes 0 to 6, frame
 * formats 0 to 3, frame modes from 192 to 202, byte offsets into request and response frames, and
 * byte sizes of numeric fields. They are C# const fields, so each value is copied into calling
 * code at compile time and is never read back from Java; a change here only reaches callers after
 * they are rebuilt. Values repeat across groups: EnTxFifoOffsetRespCmdExt and
 * EnTxFifoOffsetRespSizeLong are both 1, so a number only has meaning together with its group.
 * IMtFrameConstantsInvoker handles Java instances: it checks a handle's class, keeps a global
 * reference to that class while alive and frees it on Dispose.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Glm100C {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/interface[@name='MtFrameConstants']"
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/glm100C/MtFrameConstants", DoNotGenerateAcw=true)]
	public abstract class MtFrameConstants : global::Java.Lang.Object {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/interface[@name='MtFrameConstants']/field[@name='EN_COMM_STATUS_ACCESS_DENIED']"
		[global::Android.Runtime.Register ("EN_COMM_STATUS_ACCESS_DENIED")]
		public const int EnCommStatusAccessDenied = (int) 5;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/interface[@name='MtFrameConstants']/field[@name='EN_COMM_STATUS_CHECKSUM_ERROR']"
		[global::Android.Runtime.Register ("EN_COMM_STATUS_CHECKSUM_ERROR")]
		public const int EnCommStatusChecksumError = (int) 3;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/interface[@name='MtFrameConstants']/field[@name='EN_COMM_STATUS_CMD_UNKONWN']"
		[global::Android.Runtime.Register ("EN_COMM_STATUS_CMD_UNKONWN")]
		public const int EnCommStatusCmdUnkonwn = (int) 4;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/interface[@name='MtFrameConstants']/field[@name='EN_COMM_STATUS_MODE_NOT_SUPPORTED_OR_INVALID']"
		[global::Android.Runtime.Register ("EN_COMM_STATUS_MODE_NOT_SUPPORTED_OR_INVALID")]
		public const int EnCommStatusModeNotSupportedOrInvalid = (int) 2;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/interface[@name='MtFrameConstants']/field[@name='EN_COMM_STATUS_PARAM_OR_DATA_ERROR']"
		[global::Android.Runtime.Register ("EN_COMM_STATUS_PARAM_OR_DATA_ERROR")]
		public const int EnCommStatusParamOrDataError = (int) 6;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/interface[@name='MtFrameConstants']/field[@name='EN_COMM_STATUS_SUCCESS']"
		[global::Android.Runtime.Register ("EN_COMM_STATUS_SUCCESS")]
		public const int EnCommStatusSuccess = (int) 0;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/interface[@name='MtFrameConstants']/field[@name='EN_COMM_STATUS_TIMEOUT']"
		[global::Android.Runtime.Register ("EN_COMM_STATUS_TIMEOUT")]
		public const int EnCommStatusTimeout = (int) 1;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/interface[@name='MtFrameConstants']/field[@name='EN_FRAME_FORMAT_EXT']"
		[global::Android.Runtime.Register ("EN_FRAME_FORMAT_EXT")]
		public const int EnFrameFormatExt = (int) 2;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/interface[@name='MtFrameConstants']/field[@name='EN_FRAME_FORMAT_LONG']"
		[global::Android.Runtime.Register ("EN_FRAME_FORMAT_LONG")]
		public const int EnFrameFormatLong = (int) 0;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/interface[@name='MtFrameConstants']/field[@name='EN_FRAME_FORMAT_RESERVED']"
		[global::Android.Runtime.Register ("EN_FRAME_FORMAT_RESERVED")]
		public const int EnFrameFormatReserved = (int) 3;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/interface[@name='MtFrameConstants']/field[@name='EN_FRAME_FORMAT_SHORT']"
		[global::Android.Runtime.Register ("EN_FRAME_FORMAT_SHORT")]
		public const int EnFrameFormatShort = (int) 1;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/interface[@name='MtFrameConstants']/field[@name='EN_FRAME_MODE_EXT_REQ_EXT_RESP']"
		[global::Android.Runtime.Register ("EN_FRAME_MODE_EXT_REQ_EXT_RESP")]
		public const int EnFrameModeExtReqExtResp = (int) 202;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/interface[@name='MtFrameConstants']/field[@name='EN_FRAME_MODE_EXT_REQ_LONG_RESP']"
		[global::Android.Runtime.Register ("EN_FRAME_MODE_EXT_REQ_LONG_RESP")]
		public const int EnFrameModeExtReqLongResp = (int) 200;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/interface[@name='MtFrameConstants']/field[@name='EN_FRAME_MODE_EXT_REQ_SHORT_RESP']"
		[global::Android.Runtime.Register ("EN_FRAME_MODE_EXT_REQ_SHORT_RESP")]
		public const int EnFrameModeExtReqShortResp = (int) 201;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/interface[@name='MtFrameConstants']/field[@name='EN_FRAME_MODE_LONG_REQ_EXT_RESP']"
		[global::Android.Runtime.Register ("EN_FRAME_MODE_LONG_REQ_EXT_RESP")]
		public const int EnFrameModeLongReqExtResp = (int) 194;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/interface[@name='MtFrameConstants']/field[@name='EN_FRAME_MODE_LONG_REQ_LONG_RESP']"
		[global::Android.Runtime.Register ("EN_FRAME_MODE_LONG_REQ_LONG_RESP")]
		public const int EnFrameModeLongReqLongResp = (int) 192;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/interface[@name='MtFrameConstants']/field[@name='EN_FRAME_MODE_LONG_REQ_SHORT_RESP']"
		[global::Android.Runtime.Register ("EN_FRAME_MODE_LONG_REQ_SHORT_RESP")]
		public const int EnFrameModeLongReqShortResp = (int) 193;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/interface[@name='MtFrameConstants']/field[@name='EN_FRAME_MODE_SHORT_REQ_EXT_RESP']"
		[global::Android.Runtime.Register ("EN_FRAME_MODE_SHORT_REQ_EXT_RESP")]
		public const int EnFrameModeShortReqExtResp = (int) 198;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/interface[@name='MtFrameConstants']/field[@name='EN_FRAME_MODE_SHORT_REQ_LONG_RESP']"
		[global::Android.Runtime.Register ("EN_FRAME_MODE_SHORT_REQ_LONG_RESP")]
		public const int EnFrameModeShortReqLongResp = (int) 196;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/interface[@name='MtFrameConstants']/field[@name='EN_FRAME_MODE_SHORT_REQ_SHORT_RESP']"
		[global::Android.Runtime.Register ("EN_FRAME_MODE_SHORT_REQ_SHORT_RESP")]
		public const int EnFrameModeShortReqShortResp = (int) 197;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/interface[@name='MtFrameConstants']/field[@name='EN_FRAME_TYPE_REQUEST']"
		[global::Android.Runtime.Register ("EN_FRAME_TYPE_REQUEST")]
		public const int EnFrameTypeRequest = (int) 3;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/interface[@name='MtFrameConstants']/field[@name='EN_FRAME_TYPE_RESPONSE']"
		[global::Android.Runtime.Register ("EN_FRAME_TYPE_RESPONSE")]
		public const int EnFrameTypeResponse = (int) 0;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/interface[@name='MtFrameConstants']/field[@name='EN_TX_FIFO_OFFSET_REQ_CMD']"
		[global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_REQ_CMD")]
		public const int EnTxFifoOffsetReqCmd = (int) 1;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/interface[@name='MtFrameConstants']/field[@name='EN_TX_FIFO_OFFSET_REQ_MODE']"
		[global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_REQ_MODE")]
		public const int EnTxFifoOffsetReqMode = (int) 0;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/interface[@name='MtFrameConstants']/field[@name='EN_TX_FIFO_OFFSET_REQ_SIZE_LSB']"
		[global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_REQ_SIZE_LSB")]
		public const int EnTxFifoOffsetReqSizeLsb = (int) 2;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/interface[@name='MtFrameConstants']/field[@name='EN_TX_FIFO_OFFSET_REQ_SIZE_MSB']"
		[global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_REQ_SIZE_MSB")]
		public const int EnTxFifoOffsetReqSizeMsb = (int) 3;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/interface[@name='MtFrameConstants']/field[@name='EN_TX_FIFO_OFFSET_RESP_CMD_EXT']"
		[global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_RESP_CMD_EXT")]
		public const int EnTxFifoOffsetRespCmdExt = (int) 1;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/interface[@name='MtFrameConstants']/field[@name='EN_TX_FIFO_OFFSET_RESP_SIZE_LONG']"
		[global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_RESP_SIZE_LONG")]
		public const int EnTxFifoOffsetRespSizeLong = (int) 1;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/interface[@name='MtFrameConstants']/field[@name='EN_TX_FIFO_OFFSET_RESP_SIZE_LSB_EXT']"
		[global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_RESP_SIZE_LSB_EXT")]
		public const int EnTxFifoOffsetRespSizeLsbExt = (int) 2;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/interface[@name='MtFrameConstants']/field[@name='EN_TX_FIFO_OFFSET_RESP_SIZE_MSB_EXT']"
		[global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_RESP_SIZE_MSB_EXT")]
		public const int EnTxFifoOffsetRespSizeMsbExt = (int) 3;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/interface[@name='MtFrameConstants']/field[@name='EN_TX_FIFO_OFFSET_RESP_STATUS']"
		[global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_RESP_STATUS")]
		public const int EnTxFifoOffsetRespStatus = (int) 0;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/interface[@name='MtFrameConstants']/field[@name='SIZE_FLOAT']"
		[global::Android.Runtime.Register ("SIZE_FLOAT")]
		public const int SizeFloat = (int) 4;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/interface[@name='MtFrameConstants']/field[@name='SIZE_UINT16']"
		[global::Android.Runtime.Register ("SIZE_UINT16")]
		public const int SizeUint16 = (int) 2;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/interface[@name='MtFrameConstants']/field[@name='SIZE_UINT32']"
		[global::Android.Runtime.Register ("SIZE_UINT32")]
		public const int SizeUint32 = (int) 4;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/interface[@name='MtFrameConstants']/field[@name='SIZE_UINT8']"
		[global::Android.Runtime.Register ("SIZE_UINT8")]
		public const int SizeUint8 = (int) 1;

		/// <summary>
		/// The internal constructor keeps code outside this assembly from deriving from the
		/// abstract class, so outside code can only read its constants.
		/// </summary>
		internal MtFrameConstants ()
		{
		}
	}

	/// <summary>
	/// This class maps to the same Java name as MtFrameConstants and inherits all of its constants.
	/// It is marked obsolete with error set to true, so any reference to it stops compilation and
	/// callers must use MtFrameConstants instead.
	/// </summary>
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/glm100C/MtFrameConstants", DoNotGenerateAcw=true)]
	[global::System.ObsoleteAttribute ("Use the 'MtFrameConstants' type. This type will be removed in a future release.", error: true)]
	public abstract class MtFrameConstantsConsts : global::Com.Ixdalin.Mtprotocol.Glm100C.MtFrameConstants {

		/// <summary>
		/// With only a private constructor, no other type can derive from this class or create it.
		/// </summary>
		MtFrameConstantsConsts ()
		{
		}
	}

	/// <summary>
	/// Wraps a Java object reached through a raw JNI handle as IMtFrameConstants. Construction
	/// checks that the object is an instance of the registered Java type, then keeps a global
	/// reference to the object's own class for as long as the wrapper lives.
	/// </summary>
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/glm100C/MtFrameConstants", DoNotGenerateAcw=true)]
	internal class IMtFrameConstantsInvoker : global::Java.Lang.Object, IMtFrameConstants {

		/// <summary>
		/// Global reference to the runtime class of the wrapped object, which may be a subclass of
		/// the registered type. It is set in the constructor, then deleted and zeroed in Dispose.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Handle of the registered Java type as resolved by _members. Validate tests incoming
		/// handles against this rather than against class_ref, because class_ref does not exist yet
		/// when Validate runs.
		/// </summary>
		static IntPtr java_class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Returns the shared static peer-member table, so JNI field and method lookups for
			// every wrapper instance use the same registered Java type.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			// Returns the per-instance class reference, unlike the static java_class_ref. After
			// Dispose it is IntPtr.Zero.
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			// The managed type tied to the peer members, which is IMtFrameConstantsInvoker itself.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Hides the inherited GetObject and returns the wrapper typed as the interface. transfer
		/// says whether the handle's reference is taken over or left with the caller.
		/// </summary>
		public static new global::Com.Ixdalin.Mtprotocol.Glm100C.IMtFrameConstants GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.IMtFrameConstants> (handle, transfer);
		}

		/// <summary>
		/// Called from the constructor's base-call argument, so it runs before the base constructor
		/// stores the handle. A handle whose object is not an instance of the registered Java type
		/// throws InvalidCastException before any wrapper state exists.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			// The message puts the object's real Java class name next to the expected one, which
			// tells a caller which kind of object was passed.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.ixdalin.mtprotocol.glm100C.MtFrameConstants"));
			// The same handle is returned unchanged so it can go straight on to the base
			// constructor.
			return handle;
		}

		/// <summary>
		/// Releases the extra class reference before the base class disposes the object reference
		/// itself.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			// The zero check lets Dispose run more than once: a second call finds class_ref
			// already cleared and deletes nothing.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// transfer decides whether the wrapper takes ownership of handle. The class lookup below
		/// reads Handle from the base, so it depends on the base constructor having run first.
		/// </summary>
		public IMtFrameConstantsInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference, which is only valid within the current JNI
			// call frame.
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			// Promoting it to a global reference keeps class_ref valid across calls and threads
			// until Dispose deletes it.
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			// The local reference is no longer needed once the global one exists. Deleting it
			// keeps the thread's local reference table from growing.
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Binds peer lookups to the Java name of MtFrameConstants. The same name appears in all
		/// three Register attributes in this file, so all three types refer to one Java type.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/glm100C/MtFrameConstants", typeof (IMtFrameConstantsInvoker));
	}
}
