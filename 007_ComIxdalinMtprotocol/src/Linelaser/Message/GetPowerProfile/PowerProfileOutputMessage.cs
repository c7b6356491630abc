/*
 * Wraps a Java message that carries one integer, the profile number. The ProfileNumber property
 * forwards get and set to Java getProfileNumber and setProfileNumber. The two n_ handlers let Java
 * calls reach a managed override of that property. No managed field holds the value; every read
 * and write crosses JNI.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Linelaser.Message.GetPowerProfile {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.GetPowerProfile']/class[@name='PowerProfileOutputMessage']"
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/linelaser/message/GetPowerProfile/PowerProfileOutputMessage", DoNotGenerateAcw=true)]
	#pragma warning disable CS1591
	public partial class PowerProfileOutputMessage : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtMessage {
		/// <summary>
		/// Hides the base class_ref with the Java class handle resolved by _members.
		/// </summary>
		internal static new nint class_ref {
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
		protected override nint ThresholdClass {
			// With ThresholdType, tells the invoke helpers whether to call this Java class
			// directly or to dispatch virtually.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object; transfer decides whether this wrapper owns the reference.
		/// </summary>
		protected PowerProfileOutputMessage (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.GetPowerProfile']/class[@name='PowerProfileOutputMessage']/constructor[@name='PowerProfileOutputMessage' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe PowerProfileOutputMessage () : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when a subclass constructor or the runtime has already bound a Java
			// object.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// GetType() lets a managed subclass get its own Java peer; the handle is set
				// before FinishCreateInstance.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		static Delegate cb_getProfileNumber;
		/// <summary>
		/// Found by the name in the getter's Register attribute; builds the delegate once and
		/// reuses it.
		/// </summary>
		private static Delegate GetGetProfileNumberHandler ()
		{
			if (cb_getProfileNumber == null)
				cb_getProfileNumber = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetProfileNumber);
			return cb_getProfileNumber;
		}

		/// <summary>
		/// Java enters here for an overridden getProfileNumber and gets the managed property value
		/// as a plain int.
		/// </summary>
		static int n_GetProfileNumber (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Linelaser.Message.GetPowerProfile.PowerProfileOutputMessage> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return __this.ProfileNumber;
		}

		static Delegate cb_setProfileNumber_I;
		/// <summary>
		/// Found by the name in the setter's Register attribute; builds the delegate once.
		/// </summary>
		private static Delegate GetSetProfileNumber_IHandler ()
		{
			if (cb_setProfileNumber_I == null)
				cb_setProfileNumber_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetProfileNumber_I);
			return cb_setProfileNumber_I;
		}

		/// <summary>
		/// Java enters here for an overridden setProfileNumber; the int arrives unchanged and goes
		/// to the managed setter.
		/// </summary>
		static void n_SetProfileNumber_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Linelaser.Message.GetPowerProfile.PowerProfileOutputMessage> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			__this.ProfileNumber = p0;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.GetPowerProfile']/class[@name='PowerProfileOutputMessage']/method[@name='getProfileNumber' and count(parameter)=0]"
		public virtual unsafe int ProfileNumber {
			[global::Android.Runtime.Register ("getProfileNumber", "()I", "GetGetProfileNumberHandler")] get {
				const string __id = "getProfileNumber.()I";
				// Calls Java getProfileNumber each time; no managed copy is kept.
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			[global::Android.Runtime.Register ("setProfileNumber", "(I)V", "GetSetProfileNumber_IHandler")] set {
				const string __id = "setProfileNumber.(I)V";
				var __args = stackalloc JniArgumentValue [1];
				// The int is packed into a one-slot JNI argument array for setProfileNumber.
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Static readonly, so it is ready before the property first uses it; the class path must
		/// match the Java class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/linelaser/message/GetPowerProfile/PowerProfileOutputMessage", typeof (PowerProfileOutputMessage));
	}
}
