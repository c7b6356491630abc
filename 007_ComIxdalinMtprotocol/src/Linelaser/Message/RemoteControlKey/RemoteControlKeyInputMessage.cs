/*
 * Wraps a Java message class that holds one int, Response, and keeps it only on the Java object.
 * The C# property reads and writes it through getResponse and setResponse on every access. The
 * constructor creates and binds the Java object. If a managed subclass overrides Response, Java
 * reaches the override through the cached delegates and the n_ callbacks, which map the raw JNI
 * pointer back to the managed wrapper.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Linelaser.Message.RemoteControlKey
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.RemoteControlKey']/class[@name='RemoteControlKeyInputMessage']"
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/linelaser/message/RemoteControlKey/RemoteControlKeyInputMessage", DoNotGenerateAcw=true)]
	public partial class RemoteControlKeyInputMessage : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtMessage {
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
		/// Wraps an existing Java object; transfer decides whether this wrapper owns the reference.
		/// </summary>
		protected RemoteControlKeyInputMessage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.RemoteControlKey']/class[@name='RemoteControlKeyInputMessage']/constructor[@name='RemoteControlKeyInputMessage' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe RemoteControlKeyInputMessage () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "()V";

			// Creation is skipped when a Java object is already bound, so one wrapper never gets
			// two Java objects.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// Creates the Java object for the runtime type, binds it, then runs the no-argument
			// Java constructor. Binding comes first so the constructor runs on an object already
			// tied to this wrapper.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		/// <summary>
		/// Built on the first call to GetGetResponseHandler and reused after that; the Register
		/// attribute on the getter names that handler.
		/// </summary>
		static Delegate cb_getResponse;
#pragma warning disable 0169
		static Delegate GetGetResponseHandler ()
		{
			if (cb_getResponse == null)
				cb_getResponse = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetResponse);
			return cb_getResponse;
		}

		/// <summary>
		/// Called from Java. The this pointer is borrowed, hence DoNotTransfer, and the virtual
		/// Response getter runs any managed override.
		/// </summary>
		static int n_GetResponse (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Linelaser.Message.RemoteControlKey.RemoteControlKeyInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.RemoteControlKey.RemoteControlKeyInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Response;
		}
#pragma warning restore 0169

		static Delegate cb_setResponse_I;
#pragma warning disable 0169
		static Delegate GetSetResponse_IHandler ()
		{
			if (cb_setResponse_I == null)
				cb_setResponse_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetResponse_I);
			return cb_setResponse_I;
		}

		/// <summary>
		/// p0 arrives as a Java int and goes through the virtual setter unchanged, with no range
		/// check.
		/// </summary>
		static void n_SetResponse_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Ixdalin.Mtprotocol.Linelaser.Message.RemoteControlKey.RemoteControlKeyInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.RemoteControlKey.RemoteControlKeyInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Response = p0;
		}
#pragma warning restore 0169

		public virtual unsafe int Response {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.RemoteControlKey']/class[@name='RemoteControlKeyInputMessage']/method[@name='getResponse' and count(parameter)=0]"
			[Register ("getResponse", "()I", "GetGetResponseHandler")]
			get {
				const string __id = "getResponse.()I";
				// Nothing is cached in managed code. Reading after setting Response = 7 makes a
				// fresh Java call and returns whatever the Java getter gives back.
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.RemoteControlKey']/class[@name='RemoteControlKeyInputMessage']/method[@name='setResponse' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setResponse", "(I)V", "GetSetResponse_IHandler")]
			set {
				const string __id = "setResponse.(I)V";
				// A single stack slot holds the int argument and lasts only for this call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Ties this type to its Java class; every lookup above goes through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/linelaser/message/RemoteControlKey/RemoteControlKeyInputMessage", typeof (RemoteControlKeyInputMessage));
	}
}
