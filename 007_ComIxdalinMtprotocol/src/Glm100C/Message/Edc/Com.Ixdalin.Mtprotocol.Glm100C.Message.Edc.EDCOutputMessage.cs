/*
 * Wraps a Java outgoing EDC message so .NET code can read and set its four int settings (DevMode,
 * KeypadBypass, RemoteCtrlData, SyncControl) and pass it wherever an IMtMessage is expected. Each
 * property get calls the Java getter and each set calls the Java setter through the shared static
 * _members, so the values live in the Java object rather than in managed fields. Each accessor has
 * a delegate cached in a static field and created on first request, and its n_ entry point lets
 * Java reach a C# override of that property. The public int constants copy named Java values; the
 * setters accept any int and do not check it against them.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Glm100C.Message.Edc
{
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/glm100C/message/edc/EDCOutputMessage", DoNotGenerateAcw=true)]
	public partial class EDCOutputMessage : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtMessage {

		/// <summary>
		/// Returns the Java class handle from _members; ThresholdClass returns the same value.
		/// </summary>
		internal new static nint class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCOutputMessage']/field[@name='DISABLE_KEYPAD_BYPASS']"
		[global::Android.Runtime.Register ("DISABLE_KEYPAD_BYPASS")]
		public const int DisableKeypadBypass = (int) 0;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCOutputMessage']/field[@name='ENABLE_KEYPAD_BYPASS']"
		[global::Android.Runtime.Register ("ENABLE_KEYPAD_BYPASS")]
		public const int EnableKeypadBypass = (int) 1;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCOutputMessage']/field[@name='MODE_AUTOSYNC_CONTROL_OFF']"
		[global::Android.Runtime.Register ("MODE_AUTOSYNC_CONTROL_OFF")]
		public const int ModeAutosyncControlOff = (int) 0;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCOutputMessage']/field[@name='MODE_AUTOSYNC_CONTROL_ON']"
		[global::Android.Runtime.Register ("MODE_AUTOSYNC_CONTROL_ON")]
		public const int ModeAutosyncControlOn = (int) 1;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCOutputMessage']/field[@name='READ_ONLY_MODE']"
		[global::Android.Runtime.Register ("READ_ONLY_MODE")]
		public const int ReadOnlyMode = (int) 0;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCOutputMessage']/field[@name='SINGLE_DISTANCE_REQUEST']"
		[global::Android.Runtime.Register ("SINGLE_DISTANCE_REQUEST")]
		public const int SingleDistanceRequest = (int) 1;

		/// <summary>
		/// Lets the runtime wrap an existing Java EDCOutputMessage, such as one returned from a
		/// Java call, without creating a new Java object.
		/// </summary>
		protected EDCOutputMessage (global::System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCOutputMessage']/constructor[@name='EDCOutputMessage' and count(parameter)=0]"
		[global::Android.Runtime.RegisterAttribute (".ctor", "()V", "")]
		public unsafe EDCOutputMessage () : base (global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// If Java's own construction already produced this peer, its handle is set and
			// creating another Java object is skipped.
			if (((global::Java.Lang.Object) this).Handle != global::System.IntPtr.Zero)
				return;

			// Makes the Java object through the no-argument constructor. SetHandle binds the
			// handle before FinishCreateInstance runs, so the peer is already linked when
			// construction finishes.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
			SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// Cache for the delegate behind Java's getDevMode, built on the first request through
		/// GetGetDevModeHandler and reused afterwards.
		/// </summary>
		static Delegate? cb_getDevMode;
#pragma warning disable IL2026 // Removing code may change behavior at runtime. Consider testing by setting property 'UseInterpretedCode' in your project file.
		static Delegate GetGetDevModeHandler ()
		{
			if (cb_getDevMode == null)
				cb_getDevMode = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetDevMode);
			return cb_getDevMode;
		}

		/// <summary>
		/// Reached from Java when getDevMode is called on an object whose C# type overrides
		/// DevMode. native__this is mapped to the existing peer, the property is read, and the int
		/// goes back to Java unchanged.
		/// </summary>
		static int n_GetDevMode (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.Message.Edc.EDCOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var __ret = __this.DevMode;
			return __ret;
		}
#pragma warning restore IL2026

		static Delegate? cb_setDevMode_I;
#pragma warning disable IL2026 // Removing code may change behavior at runtime. Consider testing by setting property 'UseInterpretedCode' in your project file.
		static Delegate GetSetDevMode_IHandler ()
		{
			if (cb_setDevMode_I == null)
				cb_setDevMode_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetDevMode_I);
			return cb_setDevMode_I;
		}

		/// <summary>
		/// The Java setter's int is assigned to DevMode as received, so a C# override of the setter
		/// sees exactly what Java passed.
		/// </summary>
		static void n_SetDevMode_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.Message.Edc.EDCOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.DevMode = p0;
		}
#pragma warning restore IL2026

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCOutputMessage']/method[@name='getDevMode' and count(parameter)=0]"
		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCOutputMessage']/method[@name='setDevMode' and count(parameter)=1 and parameter[1][@type='int']]"
		public virtual unsafe int DevMode {
			[global::Android.Runtime.Register ("getDevMode", "()I", "GetGetDevModeHandler")]
			get {
				// The id must match the Java method's name and signature, since _members resolves
				// the JNI method from it.
				const string __id = "getDevMode.()I";
				// getDevMode takes no arguments, so null is passed. The value is read from the
				// Java object on every access and never kept in a managed field.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}

			[global::Android.Runtime.Register ("setDevMode", "(I)V", "GetSetDevMode_IHandler")]
			set {
				const string __id = "setDevMode.(I)V";
				// One stack slot holds the int, so a set allocates nothing on the heap.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The value is sent unchecked: setting 7 sends 7, even though the constants only
				// name 0 and 1.
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		static Delegate? cb_getKeypadBypass;
#pragma warning disable IL2026 // Removing code may change behavior at runtime. Consider testing by setting property 'UseInterpretedCode' in your project file.
		/// <summary>
		/// Returns the cached delegate, creating it with JNINativeWrapper.CreateDelegate only while
		/// the field is still null.
		/// </summary>
		static Delegate GetGetKeypadBypassHandler ()
		{
			if (cb_getKeypadBypass == null)
				cb_getKeypadBypass = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetKeypadBypass);
			return cb_getKeypadBypass;
		}

		static int n_GetKeypadBypass (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer leaves Java's reference to the object untouched; the wrapper only
			// borrows it.
			var __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.Message.Edc.EDCOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var __ret = __this.KeypadBypass;
			return __ret;
		}
#pragma warning restore IL2026

		static Delegate? cb_setKeypadBypass_I;
#pragma warning disable IL2026 // Removing code may change behavior at runtime. Consider testing by setting property 'UseInterpretedCode' in your project file.
		static Delegate GetSetKeypadBypass_IHandler ()
		{
			if (cb_setKeypadBypass_I == null)
				cb_setKeypadBypass_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetKeypadBypass_I);
			return cb_setKeypadBypass_I;
		}

		static void n_SetKeypadBypass_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.Message.Edc.EDCOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Assigning the property rather than calling Java directly lets a C# override of the
			// setter run when Java calls setKeypadBypass.
			__this.KeypadBypass = p0;
		}
#pragma warning restore IL2026

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCOutputMessage']/method[@name='getKeypadBypass' and count(parameter)=0]"
		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCOutputMessage']/method[@name='setKeypadBypass' and count(parameter)=1 and parameter[1][@type='int']]"
		public virtual unsafe int KeypadBypass {
			[global::Android.Runtime.Register ("getKeypadBypass", "()I", "GetGetKeypadBypassHandler")]
			get {
				const string __id = "getKeypadBypass.()I";
				// Uses the Int32 form of the call because getKeypadBypass returns a Java int;
				// another return type would need the matching Invoke method.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}

			[global::Android.Runtime.Register ("setKeypadBypass", "(I)V", "GetSetKeypadBypass_IHandler")]
			set {
				const string __id = "setKeypadBypass.(I)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				// Dispatch follows the same rule as the getters: virtual for an exact
				// EDCOutputMessage, and non-virtual for a C# subclass so that an override calling
				// base reaches Java.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		static Delegate? cb_getRemoteCtrlData;
#pragma warning disable IL2026 // Removing code may change behavior at runtime. Consider testing by setting property 'UseInterpretedCode' in your project file.
		static Delegate GetGetRemoteCtrlDataHandler ()
		{
			if (cb_getRemoteCtrlData == null)
				cb_getRemoteCtrlData = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetRemoteCtrlData);
			return cb_getRemoteCtrlData;
		}

		static int n_GetRemoteCtrlData (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.Message.Edc.EDCOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// If a subclass overrides RemoteCtrlData, this returns the override's value to the
			// Java caller instead of running Java's getter.
			var __ret = __this.RemoteCtrlData;
			return __ret;
		}
#pragma warning restore IL2026

		static Delegate? cb_setRemoteCtrlData_I;
#pragma warning disable IL2026 // Removing code may change behavior at runtime. Consider testing by setting property 'UseInterpretedCode' in your project file.
		static Delegate GetSetRemoteCtrlData_IHandler ()
		{
			if (cb_setRemoteCtrlData_I == null)
				cb_setRemoteCtrlData_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetRemoteCtrlData_I);
			return cb_setRemoteCtrlData_I;
		}

		static void n_SetRemoteCtrlData_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.Message.Edc.EDCOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.RemoteCtrlData = p0;
		}
#pragma warning restore IL2026

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCOutputMessage']/method[@name='getRemoteCtrlData' and count(parameter)=0]"
		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCOutputMessage']/method[@name='setRemoteCtrlData' and count(parameter)=1 and parameter[1][@type='int']]"
		public virtual unsafe int RemoteCtrlData {
			[global::Android.Runtime.Register ("getRemoteCtrlData", "()I", "GetGetRemoteCtrlDataHandler")]
			get {
				const string __id = "getRemoteCtrlData.()I";
				// Like the other getters, this reads whatever the Java object currently holds, so
				// changes made on the Java side show up on the next read.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}

			[global::Android.Runtime.Register ("setRemoteCtrlData", "(I)V", "GetSetRemoteCtrlData_IHandler")]
			set {
				const string __id = "setRemoteCtrlData.(I)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				// After this returns, the next RemoteCtrlData get asks Java again and reports
				// whatever the Java object then holds.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		static Delegate? cb_getSyncControl;
#pragma warning disable IL2026 // Removing code may change behavior at runtime. Consider testing by setting property 'UseInterpretedCode' in your project file.
		static Delegate GetGetSyncControlHandler ()
		{
			if (cb_getSyncControl == null)
				cb_getSyncControl = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetSyncControl);
			return cb_getSyncControl;
		}

		/// <summary>
		/// Entry point for Java's getSyncControl on an overriding subclass; the override's int is
		/// returned to Java as is.
		/// </summary>
		static int n_GetSyncControl (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.Message.Edc.EDCOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var __ret = __this.SyncControl;
			return __ret;
		}
#pragma warning restore IL2026

		static Delegate? cb_setSyncControl_I;
#pragma warning disable IL2026 // Removing code may change behavior at runtime. Consider testing by setting property 'UseInterpretedCode' in your project file.
		/// <summary>
		/// Returns the setSyncControl delegate, building it only on the first request.
		/// </summary>
		static Delegate GetSetSyncControl_IHandler ()
		{
			if (cb_setSyncControl_I == null)
				cb_setSyncControl_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetSyncControl_I);
			return cb_setSyncControl_I;
		}

		/// <summary>
		/// Entry point for Java's setSyncControl; for example, Java passing 1 makes the SyncControl
		/// setter run with value 1.
		/// </summary>
		static void n_SetSyncControl_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.Message.Edc.EDCOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SyncControl = p0;
		}
#pragma warning restore IL2026

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCOutputMessage']/method[@name='getSyncControl' and count(parameter)=0]"
		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCOutputMessage']/method[@name='setSyncControl' and count(parameter)=1 and parameter[1][@type='int']]"
		public virtual unsafe int SyncControl {
			[global::Android.Runtime.Register ("getSyncControl", "()I", "GetGetSyncControlHandler")]
			get {
				const string __id = "getSyncControl.()I";
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}

			[global::Android.Runtime.Register ("setSyncControl", "(I)V", "GetSetSyncControl_IHandler")]
			set {
				const string __id = "setSyncControl.(I)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Binds the managed type to the Java class name; every property accessor, the constructor
		/// and class_ref go through this one static instance.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/glm100C/message/edc/EDCOutputMessage", typeof (EDCOutputMessage));

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// Together with ThresholdType, this reports the Java class and managed type this
			// wrapper binds, which the base Java.Lang.Object uses when deciding how to dispatch
			// calls.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

	}
}
