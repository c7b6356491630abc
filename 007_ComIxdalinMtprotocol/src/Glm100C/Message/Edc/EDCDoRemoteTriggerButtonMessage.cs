/*
 * Wraps a Java message object that carries one int, ButtonNumber, so managed code can create it
 * and read or write that value across JNI. The value lives in the Java object: the getter and
 * setter forward to getButtonNumber and setButtonNumber through _members, and the wrapper keeps no
 * copy. The static n_ callbacks let Java reach a managed subclass that overrides ButtonNumber.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Glm100C.Message.Edc {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCDoRemoteTriggerButtonMessage']"
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/glm100C/message/edc/EDCDoRemoteTriggerButtonMessage", DoNotGenerateAcw=true)]
	public class EDCDoRemoteTriggerButtonMessage : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtMessage {
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// The extended JniPeerMembers for this object.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE1006:Naming Styles", Justification = "This is intentionally obscurely named; the name itself should never be used by user code.")]
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected EDCDoRemoteTriggerButtonMessage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Table keyed by this Java class name; construction and both accessor calls in this class
		/// resolve through it.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/glm100C/message/edc/EDCDoRemoteTriggerButtonMessage", typeof (EDCDoRemoteTriggerButtonMessage));
		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCDoRemoteTriggerButtonMessage']/field[@name='EN_BUTTON_MEASURE']"
		[Register ("EN_BUTTON_MEASURE")]
		public const int EnButtonMeasure = (int)0;

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCDoRemoteTriggerButtonMessage']/constructor[@name='EDCDoRemoteTriggerButtonMessage' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe EDCDoRemoteTriggerButtonMessage () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns when Java created the object first and the runtime is activating this peer,
			// so that a second Java instance is not made for it.
			if (Handle != IntPtr.Zero)
				return;

			try {
				var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Cached JNI delegate for a getter override. It is built once by its handler getter, which
		/// the runtime finds by the name in the Register attribute on the matching accessor;
		/// cb_setButtonNumber_I below does the same for the setter.
		/// </summary>
		static Delegate? cb_getButtonNumber;
#pragma warning disable 0169
		static Delegate GetGetButtonNumberHandler ()
		{
			if (cb_getButtonNumber == null)
				cb_getButtonNumber = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetButtonNumber);
			return cb_getButtonNumber;
		}

		static int n_GetButtonNumber (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Edc.EDCDoRemoteTriggerButtonMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Reads the virtual property, so Java callers of getButtonNumber run a managed
			// override when one exists.
			return __this.ButtonNumber;
		}
#pragma warning restore 0169

		static Delegate? cb_setButtonNumber_I;
#pragma warning disable 0169
		static Delegate GetSetButtonNumber_IHandler ()
		{
			if (cb_setButtonNumber_I == null)
				cb_setButtonNumber_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetButtonNumber_I);
			return cb_setButtonNumber_I;
		}

		static void n_SetButtonNumber_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Edc.EDCDoRemoteTriggerButtonMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Stores through the virtual property. Any int is passed on unchanged, since nothing
			// here checks its range.
			__this.ButtonNumber = p0;
		}
#pragma warning restore 0169

		public virtual unsafe int ButtonNumber {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCDoRemoteTriggerButtonMessage']/method[@name='getButtonNumber' and count(parameter)=0]"
			[Register ("getButtonNumber", "()I", "GetGetButtonNumberHandler")]
			get {
				const string __id = "getButtonNumber.()I";

				// Passes null because the getter takes no arguments. The value is read from the
				// Java getter on each access, and the call is non-virtual for a managed subclass
				// so that its override is not re-entered.
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCDoRemoteTriggerButtonMessage']/method[@name='setButtonNumber' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setButtonNumber", "(I)V", "GetSetButtonNumber_IHandler")]
			set {
				const string __id = "setButtonNumber.(I)V";
				// Packs the int into a one-slot argument array on the stack. It only has to live
				// for this call, since JNI takes the primitive by value.
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

	}
}
