/*
 * Wraps a Java message class that holds an int payload and a byte-array payload, exposed to .NET
 * as the Payload property and the GetByteload/SetByteload pair. Calls from .NET reach Java through
 * _members by JNI name and signature. Calls from Java into .NET subclass overrides enter through
 * the static n_ callbacks, each paired with a delegate that is cached on first request and named
 * in the matching Register attribute. Byte arrays cross the boundary as copies, so after each set
 * call the other side's array is copied back to carry over changes.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.General.Message.Echo
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.ixdalin.mtprotocol.general.message.echo']/class[@name='DoEchoMessage']"
	[Register ("com/ixdalin/mtprotocol/general/message/echo/DoEchoMessage", DoNotGenerateAcw=true)]
	public class DoEchoMessage : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtMessage {

		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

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
		/// Used by the runtime to wrap an existing Java object; transfer decides who owns the JNI
		/// reference.
		/// </summary>
		protected DoEchoMessage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.general.message.echo']/class[@name='DoEchoMessage']/constructor[@name='DoEchoMessage' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe DoEchoMessage () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// When a Java object is already attached, as when Java created this object, no second
			// instance is made; otherwise the wrapper is bound to the new object before the
			// no-argument constructor finishes.
			if (Handle != IntPtr.Zero)
				return;

			JniObjectReference reference = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (reference.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// Each Java-callable member has a cached delegate like this one, built by its handler
		/// method on first request and reused afterwards.
		/// </summary>
		static Delegate cb_getPayload;
#pragma warning disable 0169
		static Delegate GetGetPayloadHandler ()
		{
			if (cb_getPayload == null)
				cb_getPayload = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetPayload);
			return cb_getPayload;
		}

		/// <summary>
		/// Java getPayload on a .NET subclass lands here and reads the virtual Payload, so Java
		/// sees the value that a .NET override returns.
		/// </summary>
		static int n_GetPayload (IntPtr jnienv, IntPtr native__this)
		{
			DoEchoMessage __this = global::Java.Lang.Object.GetObject<DoEchoMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			int __ret = __this.Payload;
			return __ret;
		}
#pragma warning restore 0169

		static Delegate cb_setPayload_I;
#pragma warning disable 0169
		static Delegate GetSetPayload_IHandler ()
		{
			if (cb_setPayload_I == null)
				cb_setPayload_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetPayload_I);
			return cb_setPayload_I;
		}

		/// <summary>
		/// Java setPayload on a .NET subclass lands here and assigns the virtual Payload, so a .NET
		/// override of the setter receives Java's int.
		/// </summary>
		static void n_SetPayload_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			DoEchoMessage __this = global::Java.Lang.Object.GetObject<DoEchoMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Payload = p0;
		}
#pragma warning restore 0169

		public virtual unsafe int Payload {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.general.message.echo']/class[@name='DoEchoMessage']/method[@name='getPayload' and count(parameter)=0]"
			[Register ("getPayload", "()I", "GetGetPayloadHandler")]
			get {
				const string __id = "getPayload.()I";
				
			// Calls getPayload virtually on the Java object; it takes no arguments, so the
			// argument pointer is null.
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			} finally {
			}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.general.message.echo']/class[@name='DoEchoMessage']/method[@name='setPayload' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setPayload", "(I)V", "GetSetPayload_IHandler")]
			set {
				const string __id = "setPayload.(I)V";
				
				try {
					// The int goes to Java by value in a one-slot argument array on the stack.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		static Delegate cb_getByteload;
#pragma warning disable 0169
		static Delegate GetGetByteloadHandler ()
		{
			if (cb_getByteload == null)
				cb_getByteload = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetByteload);
			return cb_getByteload;
		}

		/// <summary>
		/// Builds a new Java byte array from the managed result and returns it to Java; a null
		/// result becomes a null reference.
		/// </summary>
		static IntPtr n_GetByteload (IntPtr jnienv, IntPtr native__this)
		{
			DoEchoMessage __this = global::Java.Lang.Object.GetObject<DoEchoMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			IntPtr __ret = JNIEnv.NewArray (__this.GetByteload ());
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.general.message.echo']/class[@name='DoEchoMessage']/method[@name='getByteload' and count(parameter)=0]"
		[Register ("getByteload", "()[B", "GetGetByteloadHandler")]
		public virtual unsafe byte[] GetByteload ()
		{
			const string __id = "getByteload.()[B";
			
		try {
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// Copies the Java array into a new .NET array and releases the local reference, so
			// later changes to the returned array do not reach Java's copy.
			return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
		} finally {
		}
		}

		static Delegate cb_setByteload_arrayB;
#pragma warning disable 0169
		static Delegate GetSetByteload_arrayBHandler ()
		{
			if (cb_setByteload_arrayB == null)
				cb_setByteload_arrayB = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetByteload_arrayB);
			return cb_setByteload_arrayB;
		}

		/// <summary>
		/// Java's array is copied into a managed array for the override. After the override
		/// returns, the managed contents are copied back into Java's array so its writes show on
		/// the Java side; a null argument skips the copy back.
		/// </summary>
		static void n_SetByteload_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			DoEchoMessage __this = global::Java.Lang.Object.GetObject<DoEchoMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			byte[]? p0 = (byte[]?) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.SetByteload (p0);
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.general.message.echo']/class[@name='DoEchoMessage']/method[@name='setByteload' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("setByteload", "([B)V", "GetSetByteload_arrayBHandler")]
		public virtual unsafe void SetByteload (byte[]? p0)
		{
			const string __id = "setByteload.([B)V";
			
			// Makes a Java copy of p0 to pass as the argument; null p0 gives a null reference.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// After the call, Java's possibly changed contents are copied into p0 and the
				// local reference is freed; for null p0 no Java array was made, so nothing is
				// copied or deleted.
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Per-class JNI lookup table keyed by the Java class name; the property, the byte-array
		/// methods and the constructor resolve through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/general/message/echo/DoEchoMessage", typeof (DoEchoMessage));
	}
}
