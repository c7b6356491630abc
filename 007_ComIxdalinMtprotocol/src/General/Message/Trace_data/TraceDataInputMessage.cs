/*
 * Wraps the Java TraceDataInputMessage, an MtMessage implementation holding a byte array, and
 * exposes its getRawData and setRawData calls to .NET. Calls from .NET reach the Java methods
 * through _members, while the n_ handlers let Java reach overrides in managed subclasses. In both
 * directions arrays are copied across the boundary rather than shared, and after setRawData the
 * Java copy's contents are copied back into the caller's array.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.General.Message.Trace_data {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.ixdalin.mtprotocol.general.message.trace_data']/class[@name='TraceDataInputMessage']"
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/general/message/trace_data/TraceDataInputMessage", DoNotGenerateAcw=true)]
	public class TraceDataInputMessage : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtMessage {
		/// <summary>
		/// Shared JNI lookup table for this Java class; every method here resolves its Java method
		/// through it by name and signature.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/general/message/trace_data/TraceDataInputMessage", typeof (TraceDataInputMessage));

		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when the runtime wraps a Java object that already exists; ownership of
		/// javaReference follows transfer.
		/// </summary>
		protected TraceDataInputMessage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.general.message.trace_data']/class[@name='TraceDataInputMessage']/constructor[@name='TraceDataInputMessage' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe TraceDataInputMessage () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			global::Java.Interop.JniObjectReference reference;
			reference = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (reference.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// Delegate cache, created on the first request through the handler name in the Register
		/// attribute and reused afterwards.
		/// </summary>
		static Delegate? cb_getRawData;
#pragma warning disable 0169
		static Delegate GetGetRawDataHandler ()
		{
			if (cb_getRawData == null)
				cb_getRawData = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetRawData);
			return cb_getRawData;
		}

		/// <summary>
		/// Entry point for Java calls to getRawData; the peer lookup uses DoNotTransfer because the
		/// reference belongs to the Java caller.
		/// </summary>
		static nint n_GetRawData (nint jnienv, nint native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.General.Message.Trace_data.TraceDataInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// NewArray copies the managed result into a new Java byte array that is handed back to
			// Java.
			return JNIEnv.NewArray (__this.GetRawData ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.general.message.trace_data']/class[@name='TraceDataInputMessage']/method[@name='getRawData' and count(parameter)=0]"
		[Register ("getRawData", "()[B", "GetGetRawDataHandler")]
		public virtual unsafe byte[] GetRawData ()
		{
			const string __id = "getRawData.()[B";
			// The JNI signature ()[B means no arguments and a byte array result.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// GetArray copies the Java array into a new managed byte[] and, with TransferLocalRef,
			// releases the local reference.
			return (byte[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
		}

		static Delegate? cb_setRawData_arrayB;
#pragma warning disable 0169
		static Delegate GetSetRawData_arrayBHandler ()
		{
			if (cb_setRawData_arrayB == null)
				cb_setRawData_arrayB = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetRawData_arrayB);
			return cb_setRawData_arrayB;
		}

		static void n_SetRawData_arrayB (nint jnienv, nint native__this, nint native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.General.Message.Trace_data.TraceDataInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			byte[]? p0 = (byte[]?) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.SetRawData (p0);
			// Copies the managed array back so changes made by SetRawData reach the Java caller's
			// array.
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.general.message.trace_data']/class[@name='TraceDataInputMessage']/method[@name='setRawData' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("setRawData", "([B)V", "GetSetRawData_arrayBHandler")]
		public virtual unsafe void SetRawData (byte[]? p0)
		{
			const string __id = "setRawData.([B)V";

			// Java receives a copy of p0 rather than the managed array itself.
			var native_p0 = JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// After the call, anything the Java side wrote into its copy is copied back into
				// p0; when p0 is null nothing is copied or deleted.
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
				// Keeps p0 from being collected until the Java call and the copy-back have
				// finished.
				global::System.GC.KeepAlive (p0);
			}
		}
	}
}
