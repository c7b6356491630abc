/*
 * Binds a Java message that carries a single integer, AccessLock, which managed code reads and
 * writes through JNI calls to getAccessLock and setAccessLock. The value lives only in the Java
 * object, and the property keeps no managed copy. When a managed subclass overrides the property,
 * Java calls come back through n_GetAccessLock and n_SetAccessLock_I, which find the managed peer
 * and run the override.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Rotation.Message.Access_lock {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.access_lock']/class[@name='AccessLockOutputMessage']"
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/rotation/message/access_lock/AccessLockOutputMessage", DoNotGenerateAcw=true)]
	public partial class AccessLockOutputMessage : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtMessage {
		/// <summary>
		/// Caches the Java class and the accessor method IDs; the property calls below look up
		/// their IDs here.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/rotation/message/access_lock/AccessLockOutputMessage", typeof (AccessLockOutputMessage));

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected AccessLockOutputMessage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Both handler pairs build their delegate on first use and reuse it afterward; the handler
		/// names must match the Register attributes on the property.
		/// </summary>
		static Delegate cb_getAccessLock;
#pragma warning disable 0169
		static Delegate GetGetAccessLockHandler ()
		{
			if (cb_getAccessLock == null)
				cb_getAccessLock = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetAccessLock);
			return cb_getAccessLock;
		}

		/// <summary>
		/// Called from Java when a subclass overrides the getter. It looks up the peer without
		/// taking over the reference that JNI passes in, then reads the virtual property.
		/// </summary>
		static int n_GetAccessLock (IntPtr jnienv, IntPtr native__this)
		{
			return Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Rotation.Message.Access_lock.AccessLockOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).AccessLock;
		}
#pragma warning restore 0169

		static Delegate cb_setAccessLock_I;
#pragma warning disable 0169
		static Delegate GetSetAccessLock_IHandler ()
		{
			if (cb_setAccessLock_I == null)
				cb_setAccessLock_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetAccessLock_I);
			return cb_setAccessLock_I;
		}

		/// <summary>
		/// Setter counterpart: p0 is the int Java passed, assigned through the virtual property so
		/// that an override receives it.
		/// </summary>
		static void n_SetAccessLock_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Rotation.Message.Access_lock.AccessLockOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).AccessLock = p0;
		}
#pragma warning restore 0169

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.access_lock']/class[@name='AccessLockOutputMessage']/constructor[@name='AccessLockOutputMessage' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe AccessLockOutputMessage () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means Java already created this object, so no new Java instance is
			// made.
			if (Handle != IntPtr.Zero)
				return;

			// GetType() lets subclasses map to their own Java class. SetHandle comes before
			// FinishCreateInstance so that construction callbacks can reach this peer.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.access_lock']/class[@name='AccessLockOutputMessage']/method[@name='getAccessLock' and count(parameter)=0]"
		public virtual unsafe int AccessLock {
			[Register ("getAccessLock", "()I", "GetGetAccessLockHandler")]
			get {
				const string __id = "getAccessLock.()I";
				// The getter takes no arguments, so null goes in place of an argument buffer.
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			[Register ("setAccessLock", "(I)V", "GetSetAccessLock_IHandler")]
			set {
				const string __id = "setAccessLock.(I)V";
				// No range check happens on the managed side; every int, negatives included, goes
				// straight to the Java setter.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

	}
}
