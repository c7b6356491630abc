/*
 * Wraps a Java message that carries one integer sync-control setting, defined here as 0 for
 * autosync off and 1 for on. SyncControl reads and writes that setting through the Java
 * getSyncControl and setSyncControl methods, and ToStirng fetches a string from the Java object.
 * No managed field holds the value; each access is a JNI call. Every Java-visible member also has
 * a cached delegate and an n_ callback, so Java calls reach a managed subclass's overrides.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Rotation.Message.Status {
	/// <java-name>com/ixdalin/mtprotocol/rotation/message/status/SyncStatusOutputMessage</java-name>
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/rotation/message/status/SyncStatusOutputMessage", DoNotGenerateAcw=true)]
	public class SyncStatusOutputMessage : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtMessage {
		/// <summary>
		/// Returns the Java class handle from _members, hiding the inherited member of the same
		/// name.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Shares _members with the base class so its JNI calls target this Java class.
		/// </summary>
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
		/// Wraps an existing Java reference, with transfer deciding ownership.
		/// </summary>
		protected SyncStatusOutputMessage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.status']/class[@name='SyncStatusOutputMessage']/constructor[@name='SyncStatusOutputMessage' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe SyncStatusOutputMessage () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when Java built the object first and is activating this managed peer.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// The runtime type picks the Java peer class for a managed subclass. SetHandle
				// takes over the local reference, and the start and finish steps together run the
				// Java no-argument constructor.
				JniObjectReference __result = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
				SetHandle (__result.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// All member lookups below resolve through this table, keyed by the exact JNI class name.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/rotation/message/status/SyncStatusOutputMessage", typeof (SyncStatusOutputMessage));

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.status']/class[@name='SyncStatusOutputMessage']/field[@name='MODE_AUTOSYNC_CONTROL_OFF']"
		[Register ("MODE_AUTOSYNC_CONTROL_OFF")]
		public  const int ModeAutosyncControlOff = (int) 0;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.status']/class[@name='SyncStatusOutputMessage']/field[@name='MODE_AUTOSYNC_CONTROL_ON']"
		[Register ("MODE_AUTOSYNC_CONTROL_ON")]
		public  const int ModeAutosyncControlOn = (int) 1;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.status']/class[@name='SyncStatusOutputMessage']/method[@name='getSyncControl' and count(parameter)=0]"
		public virtual unsafe int SyncControl {
			// Every read asks Java for the current value, so two reads can differ if Java code
			// changes the setting between them.
			[Register ("getSyncControl", "()I", "GetGetSyncControlHandler")]
			get {
				// The Java getter takes no arguments, so the argument pointer is null.
				return _members.InstanceMethods.InvokeVirtualInt32Method ("getSyncControl.()I", this, null);
			}
			[Register ("setSyncControl", "(I)V", "GetSetSyncControl_IHandler")]
			set {
				// The value is passed through unchecked, so numbers other than the two mode
				// constants reach Java exactly as given.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setSyncControl.(I)V", this, __args);
			}
		}
		/// <summary>
		/// Caches the JNI delegate for getSyncControl after its first creation.
		/// </summary>
		static Delegate cb_getSyncControl;
#pragma warning disable 0169
		/// <summary>
		/// Looked up by the name given in the getter's Register attribute when a managed subclass
		/// overrides SyncControl.
		/// </summary>
		static Delegate GetGetSyncControlHandler ()
		{
			if (cb_getSyncControl == null)
				cb_getSyncControl = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetSyncControl);
			return cb_getSyncControl;
		}

		static int n_GetSyncControl (IntPtr jnienv, IntPtr native__this)
		{
			// Finds the managed peer without taking ownership and reads the virtual property, so
			// an overriding getter supplies the value Java receives.
			global::Com.Ixdalin.Mtprotocol.Rotation.Message.Status.SyncStatusOutputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Rotation.Message.Status.SyncStatusOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.SyncControl;
		}
#pragma warning restore 0169

		/// <summary>
		/// Caches the JNI delegate for setSyncControl.
		/// </summary>
		static Delegate cb_setSyncControl_I;
#pragma warning disable 0169
		/// <summary>
		/// Looked up by the name given in the setter's Register attribute.
		/// </summary>
		static Delegate GetSetSyncControl_IHandler ()
		{
			if (cb_setSyncControl_I == null)
				cb_setSyncControl_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetSyncControl_I);
			return cb_setSyncControl_I;
		}

		static void n_SetSyncControl_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			// The int from Java is assigned through the virtual property, so an overriding setter
			// runs.
			global::Com.Ixdalin.Mtprotocol.Rotation.Message.Status.SyncStatusOutputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Rotation.Message.Status.SyncStatusOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SyncControl = p0;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.status']/class[@name='SyncStatusOutputMessage']/method[@name='toStirng' and count(parameter)=0]"
		[Register ("toStirng", "()Ljava/lang/String;", "GetToStirngHandler")]
		public virtual unsafe string ToStirng ()
		{
			// The id is the Java method name followed by its signature: no arguments, returning a
			// Java string.
			const string __id = "toStirng.()Ljava/lang/String;";
			try {
				JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// GetString copies the Java string into a managed string and releases the local
				// reference; a Java null gives null.
				return JNIEnv.GetString (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Caches the JNI delegate for toStirng.
		/// </summary>
		static Delegate cb_toStirng;
#pragma warning disable 0169
		/// <summary>
		/// Looked up by the name given in the Register attribute on ToStirng when a managed
		/// subclass overrides it.
		/// </summary>
		static Delegate GetToStirngHandler ()
		{
			if (cb_toStirng == null)
				cb_toStirng = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_ToStirng);
			return cb_toStirng;
		}

		static IntPtr n_ToStirng (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Rotation.Message.Status.SyncStatusOutputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Rotation.Message.Status.SyncStatusOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// NewString copies the managed result into a new Java string and returns its local
			// reference to the Java caller.
			return JNIEnv.NewString (__this.ToStirng ());
		}
#pragma warning restore 0169

	}
}
