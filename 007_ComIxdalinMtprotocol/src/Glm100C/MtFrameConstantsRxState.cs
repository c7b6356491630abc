/*
 * Binds the Java enum of receive states, ten named constants including StateInit and StateError,
 * to .NET. Every property reads its Java static field at call time and wraps the returned
 * reference. ValueOf and Values forward to the Java enum's static methods. All of these go through
 * the shared _members table bound to the nested RxState class.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Glm100C {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/class[@name='MtFrameConstants.RxState']"
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/glm100C/MtFrameConstants$RxState", DoNotGenerateAcw=true)]
	public sealed class MtFrameConstantsRxState : global::Java.Lang.Enum {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/class[@name='MtFrameConstants.RxState']/field[@name='STATE_CMD']"
		[global::Android.Runtime.Register ("STATE_CMD")]
		public static global::Com.Ixdalin.Mtprotocol.Glm100C.MtFrameConstantsRxState StateCmd {
			get {
				// Reads the static field STATE_CMD, typed as this enum. Ownership of the returned
				// local reference passes to GetObject.
				return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.MtFrameConstantsRxState>(_members.StaticFields.GetObjectValue ("STATE_CMD.Lcom/ixdalin/mtprotocol/glm100C/MtFrameConstants$RxState;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/class[@name='MtFrameConstants.RxState']/field[@name='STATE_CRC_LSB']"
		[global::Android.Runtime.Register ("STATE_CRC_LSB")]
		public static global::Com.Ixdalin.Mtprotocol.Glm100C.MtFrameConstantsRxState StateCrcLsb {
			get {
				// STATE_CRC_LSB and STATE_CRC_MSB below are separate constants, so each of the two
				// names gets its own value.
				return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.MtFrameConstantsRxState>(_members.StaticFields.GetObjectValue ("STATE_CRC_LSB.Lcom/ixdalin/mtprotocol/glm100C/MtFrameConstants$RxState;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/class[@name='MtFrameConstants.RxState']/field[@name='STATE_CRC_MSB']"
		[global::Android.Runtime.Register ("STATE_CRC_MSB")]
		public static global::Com.Ixdalin.Mtprotocol.Glm100C.MtFrameConstantsRxState StateCrcMsb {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.MtFrameConstantsRxState>(_members.StaticFields.GetObjectValue ("STATE_CRC_MSB.Lcom/ixdalin/mtprotocol/glm100C/MtFrameConstants$RxState;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/class[@name='MtFrameConstants.RxState']/field[@name='STATE_DATA']"
		[global::Android.Runtime.Register ("STATE_DATA")]
		public static global::Com.Ixdalin.Mtprotocol.Glm100C.MtFrameConstantsRxState StateData {
			get {
				// Nothing is cached, so each access is a JNI field read plus a wrapper lookup. A
				// loop that compares against this state pays that cost on every pass.
				return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.MtFrameConstantsRxState>(_members.StaticFields.GetObjectValue ("STATE_DATA.Lcom/ixdalin/mtprotocol/glm100C/MtFrameConstants$RxState;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/class[@name='MtFrameConstants.RxState']/field[@name='STATE_ERROR']"
		[global::Android.Runtime.Register ("STATE_ERROR")]
		public static global::Com.Ixdalin.Mtprotocol.Glm100C.MtFrameConstantsRxState StateError {
			get {
				// The lookup id joins the Java field name and its JNI signature with a dot, and
				// the signature names the nested RxState class with a $.
				return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.MtFrameConstantsRxState>(_members.StaticFields.GetObjectValue ("STATE_ERROR.Lcom/ixdalin/mtprotocol/glm100C/MtFrameConstants$RxState;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/class[@name='MtFrameConstants.RxState']/field[@name='STATE_INIT']"
		[global::Android.Runtime.Register ("STATE_INIT")]
		public static global::Com.Ixdalin.Mtprotocol.Glm100C.MtFrameConstantsRxState StateInit {
			get {
				// The field name in the id must match the Java constant exactly, otherwise the
				// lookup fails at run time rather than at compile time.
				return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.MtFrameConstantsRxState>(_members.StaticFields.GetObjectValue ("STATE_INIT.Lcom/ixdalin/mtprotocol/glm100C/MtFrameConstants$RxState;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/class[@name='MtFrameConstants.RxState']/field[@name='STATE_MODE']"
		[global::Android.Runtime.Register ("STATE_MODE")]
		public static global::Com.Ixdalin.Mtprotocol.Glm100C.MtFrameConstantsRxState StateMode {
			get {
				// STATE_MODE, STATE_SIZE_LSB and STATE_SIZE_MSB share their name parts with the
				// request offset constants EnTxFifoOffsetReqMode, EnTxFifoOffsetReqSizeLsb and
				// EnTxFifoOffsetReqSizeMsb in MtFrameConstants.
				return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.MtFrameConstantsRxState>(_members.StaticFields.GetObjectValue ("STATE_MODE.Lcom/ixdalin/mtprotocol/glm100C/MtFrameConstants$RxState;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/class[@name='MtFrameConstants.RxState']/field[@name='STATE_SIZE_LSB']"
		[global::Android.Runtime.Register ("STATE_SIZE_LSB")]
		public static global::Com.Ixdalin.Mtprotocol.Glm100C.MtFrameConstantsRxState StateSizeLsb {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.MtFrameConstantsRxState>(_members.StaticFields.GetObjectValue ("STATE_SIZE_LSB.Lcom/ixdalin/mtprotocol/glm100C/MtFrameConstants$RxState;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/class[@name='MtFrameConstants.RxState']/field[@name='STATE_SIZE_MSB']"
		[global::Android.Runtime.Register ("STATE_SIZE_MSB")]
		public static global::Com.Ixdalin.Mtprotocol.Glm100C.MtFrameConstantsRxState StateSizeMsb {
			get {
				// There are two size states, one for each of the LSB and MSB names, read the same
				// way as every other state.
				return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.MtFrameConstantsRxState>(_members.StaticFields.GetObjectValue ("STATE_SIZE_MSB.Lcom/ixdalin/mtprotocol/glm100C/MtFrameConstants$RxState;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/class[@name='MtFrameConstants.RxState']/field[@name='STATE_STATUS']"
		[global::Android.Runtime.Register ("STATE_STATUS")]
		public static global::Com.Ixdalin.Mtprotocol.Glm100C.MtFrameConstantsRxState StateStatus {
			get {
				// A state added to the Java enum needs a matching property here to be reachable by
				// name. Values() is the only member that returns every constant without one.
				return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.MtFrameConstantsRxState>(_members.StaticFields.GetObjectValue ("STATE_STATUS.Lcom/ixdalin/mtprotocol/glm100C/MtFrameConstants$RxState;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Handle of the Java RxState class, resolved by _members and shared by every lookup in
		/// this type.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			// Returns the enum class itself, because enum wrappers hold no per-instance class
			// reference of their own.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wrappers are only created from handles of existing Java constants. transfer says whether
		/// ownership of that handle moves to the wrapper.
		/// </summary>
		internal MtFrameConstantsRxState (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/class[@name='MtFrameConstants.RxState']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/ixdalin/mtprotocol/glm100C/MtFrameConstants$RxState;", "")]
		public static new unsafe global::Com.Ixdalin.Mtprotocol.Glm100C.MtFrameConstantsRxState ValueOf (string p0)
		{
			// The string becomes a Java string local reference, which the finally block frees even
			// when valueOf throws.
			var native_p0 = JNIEnv.NewString (p0);
			try {
				const string __id = "valueOf.(Ljava/lang/String;)Lcom/ixdalin/mtprotocol/glm100C/MtFrameConstants$RxState;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// Java's valueOf accepts only an exact constant name, such as STATE_INIT, and
				// throws for any other, including the managed name StateInit.
				return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.MtFrameConstantsRxState> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/class[@name='MtFrameConstants.RxState']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/ixdalin/mtprotocol/glm100C/MtFrameConstants$RxState;", "")]
		public static new unsafe global::Com.Ixdalin.Mtprotocol.Glm100C.MtFrameConstantsRxState[] Values ()
		{
			const string __id = "values.()[Lcom/ixdalin/mtprotocol/glm100C/MtFrameConstants$RxState;";
			try {
				// Values() returns states in the Java enum's declaration order, which need not
				// match the alphabetical order of the properties above.
				return (global::Com.Ixdalin.Mtprotocol.Glm100C.MtFrameConstantsRxState[]) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod (__id, null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Ixdalin.Mtprotocol.Glm100C.MtFrameConstantsRxState));
			} finally {
			}
		}

		/// <summary>
		/// Bound to the nested Java class RxState inside MtFrameConstants.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/glm100C/MtFrameConstants$RxState", typeof (MtFrameConstantsRxState));
	}
}
