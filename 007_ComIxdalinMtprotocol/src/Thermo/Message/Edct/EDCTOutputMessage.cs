/*
 * Wraps a Java message object with three integer settings: remote control data, remote mode and
 * sync control. Each C# property holds no value of its own; its getter and setter call the Java
 * getter and setter through JNI, so every read returns the Java object's current state. When a
 * managed subclass overrides a property, Java reaches that override through the matching static
 * callback, which is bound by the handler named in the Register attribute. The setters pass any
 * int straight through without a range check. The class constants give the values 0 and 1 for
 * auto-sync control off and on, 0 for both no remote data and no remote action, and 1 for setting
 * the ping cycle.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Thermo.Message.Edct {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.edct']/class[@name='EDCTOutputMessage']"
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/thermo/message/edct/EDCTOutputMessage", DoNotGenerateAcw=true)]
	public class EDCTOutputMessage : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtMessage {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.edct']/class[@name='EDCTOutputMessage']/field[@name='MODE_AUTOSYNC_CONTROL_OFF']"
		[Register ("MODE_AUTOSYNC_CONTROL_OFF")]
		public const int ModeAutosyncControlOff = (int) 0;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.edct']/class[@name='EDCTOutputMessage']/field[@name='MODE_AUTOSYNC_CONTROL_ON']"
		[Register ("MODE_AUTOSYNC_CONTROL_ON")]
		public const int ModeAutosyncControlOn = (int) 1;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.edct']/class[@name='EDCTOutputMessage']/field[@name='REMOTE_CTRL_NO_DATA']"
		[Register ("REMOTE_CTRL_NO_DATA")]
		public const int RemoteCtrlNoData = (int) 0;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.edct']/class[@name='EDCTOutputMessage']/field[@name='REMOTE_NO_ACTION']"
		[Register ("REMOTE_NO_ACTION")]
		public const int RemoteNoAction = (int) 0;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.edct']/class[@name='EDCTOutputMessage']/field[@name='REMOTE_SET_PING_CYCLE']"
		[Register ("REMOTE_SET_PING_CYCLE")]
		public const int RemoteSetPingCycle = (int) 1;

		/// <summary>
		/// Member table bound to the Java message class; all six property accessors and the
		/// constructor resolve their Java methods through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/thermo/message/edct/EDCTOutputMessage", typeof (EDCTOutputMessage));

		/// <summary>
		/// JNI class handle of the bound Java message class.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Routes the base class's own JNI calls through this class's member table.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Identifies the bound Java class to the binding runtime.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Identifies the managed type this binding stands for.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java message reference; transfer decides whether this wrapper owns it.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE0060:Remove unused parameter", Justification = "Called from native code.")]
		protected EDCTOutputMessage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Creates a fresh Java message; its three settings start with whatever values the Java
		/// constructor gives them.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE0060:Remove unused parameter", Justification = "Called from native code.")]
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe EDCTOutputMessage ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// An already attached handle means the Java object exists, so construction stops here.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				JniObjectReference o;
				// Uses the runtime type so that a managed subclass is backed by its own Java
				// counterpart.
				o = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
				// The handle has to be set before the Java constructor runs, so callbacks during
				// construction can find this object.
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java no-argument constructor on the attached instance.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for the Java getter callback, created on first request.
		/// </summary>
		static Delegate? cb_getRemoteCtrlData;
#pragma warning disable 0169
		/// <summary>
		/// The runtime binds this delegate to getRemoteCtrlData when a managed subclass overrides
		/// RemoteCtrlData.
		/// </summary>
		static Delegate GetGetRemoteCtrlDataHandler ()
		{
			if (cb_getRemoteCtrlData == null)
				cb_getRemoteCtrlData = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetRemoteCtrlData);
			return cb_getRemoteCtrlData;
		}

		/// <summary>
		/// Java calls this with its receiver handle; reading the virtual property lets a subclass
		/// override supply the value.
		/// </summary>
		static int n_GetRemoteCtrlData (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Thermo.Message.Edct.EDCTOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.RemoteCtrlData;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for the setter callback of remote control data.
		/// </summary>
		static Delegate? cb_setRemoteCtrlData_I;
#pragma warning disable 0169
		static Delegate GetSetRemoteCtrlData_IHandler ()
		{
			if (cb_setRemoteCtrlData_I == null)
				cb_setRemoteCtrlData_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetRemoteCtrlData_I);
			return cb_setRemoteCtrlData_I;
		}

		/// <summary>
		/// Unwraps the Java receiver and assigns the int through the virtual property, so a
		/// subclass setter runs.
		/// </summary>
		static void n_SetRemoteCtrlData_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Thermo.Message.Edct.EDCTOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.RemoteCtrlData = p0;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.edct']/class[@name='EDCTOutputMessage']/method[@name='getRemoteCtrlData' and count(parameter)=0]"
		public virtual unsafe int RemoteCtrlData {
			// Reads the value through a virtual Java call with no arguments, so a Java subclass's
			// getter is honoured.
			[Register ("getRemoteCtrlData", "()I", "GetGetRemoteCtrlDataHandler")]
			get {
				const string __id = "getRemoteCtrlData.()I";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
			// Writes the value through setRemoteCtrlData; nothing is kept on the managed side.
			[Register ("setRemoteCtrlData", "(I)V", "GetSetRemoteCtrlData_IHandler")]
			set {
				const string __id = "setRemoteCtrlData.(I)V";
				try {
					// One JNI argument slot on the stack carries the int, so any int value,
					// including negative ones, reaches Java unchanged.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Cached delegate for the getRemoteMode callback.
		/// </summary>
		static Delegate? cb_getRemoteMode;
#pragma warning disable 0169
		static Delegate GetGetRemoteModeHandler ()
		{
			if (cb_getRemoteMode == null)
				cb_getRemoteMode = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetRemoteMode);
			return cb_getRemoteMode;
		}

		/// <summary>
		/// Java reaches a managed RemoteMode getter override through this callback.
		/// </summary>
		static int n_GetRemoteMode (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Thermo.Message.Edct.EDCTOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.RemoteMode;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for the setRemoteMode callback.
		/// </summary>
		static Delegate? cb_setRemoteMode_I;
#pragma warning disable 0169
		static Delegate GetSetRemoteMode_IHandler ()
		{
			if (cb_setRemoteMode_I == null)
				cb_setRemoteMode_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetRemoteMode_I);
			return cb_setRemoteMode_I;
		}

		/// <summary>
		/// Passes Java's int argument on to the virtual RemoteMode setter.
		/// </summary>
		static void n_SetRemoteMode_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Thermo.Message.Edct.EDCTOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.RemoteMode = p0;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.edct']/class[@name='EDCTOutputMessage']/method[@name='getRemoteMode' and count(parameter)=0]"
		public virtual unsafe int RemoteMode {
			// Each read crosses JNI and returns the Java object's current mode.
			[Register ("getRemoteMode", "()I", "GetGetRemoteModeHandler")]
			get {
				const string __id = "getRemoteMode.()I";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
			// Stores the mode only in the Java object, with no range check on the value.
			[Register ("setRemoteMode", "(I)V", "GetSetRemoteMode_IHandler")]
			set {
				const string __id = "setRemoteMode.(I)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Cached delegate for the getSyncControl callback.
		/// </summary>
		static Delegate? cb_getSyncControl;
#pragma warning disable 0169
		static Delegate GetGetSyncControlHandler ()
		{
			if (cb_getSyncControl == null)
				cb_getSyncControl = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetSyncControl);
			return cb_getSyncControl;
		}

		/// <summary>
		/// Lets Java read a managed SyncControl getter override.
		/// </summary>
		static int n_GetSyncControl (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Thermo.Message.Edct.EDCTOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.SyncControl;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for the setSyncControl callback.
		/// </summary>
		static Delegate? cb_setSyncControl_I;
#pragma warning disable 0169
		static Delegate GetSetSyncControl_IHandler ()
		{
			if (cb_setSyncControl_I == null)
				cb_setSyncControl_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetSyncControl_I);
			return cb_setSyncControl_I;
		}

		/// <summary>
		/// Forwards Java's int to the virtual SyncControl setter.
		/// </summary>
		static void n_SetSyncControl_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Thermo.Message.Edct.EDCTOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SyncControl = p0;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.edct']/class[@name='EDCTOutputMessage']/method[@name='getSyncControl' and count(parameter)=0]"
		public virtual unsafe int SyncControl {
			// Reads sync control from the Java object on every access.
			[Register ("getSyncControl", "()I", "GetGetSyncControlHandler")]
			get {
				const string __id = "getSyncControl.()I";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
			// Sends any int to setSyncControl; the constants give 0 for auto-sync off and 1 for
			// on, but other values are not rejected here.
			[Register ("setSyncControl", "(I)V", "GetSetSyncControl_IHandler")]
			set {
				const string __id = "setSyncControl.(I)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

	}
}
