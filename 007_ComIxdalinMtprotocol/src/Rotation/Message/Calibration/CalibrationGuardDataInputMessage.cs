/*
 * Exposes a Java message object's six int values, named for shock, temperature and time failures
 * and their timestamps, to managed code over JNI. Each property getter and setter forwards to the
 * Java get or set method named in its __id string, which is resolved through the shared _members
 * table. Java can also call back in: each lazily cached delegate routes to an n_ method that finds
 * the managed peer and reads or writes the same property. A Java instance must exist before any
 * property is used, made by the public constructor or adopted by the protected one. Two int
 * constants, 1 and 0, mirror Java static fields.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Rotation.Message.Calibration {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.calibration']/class[@name='CalibrationGuardDataInputMessage']"
	[Register ("com/ixdalin/mtprotocol/rotation/message/calibration/CalibrationGuardDataInputMessage", DoNotGenerateAcw=true)]
	public class CalibrationGuardDataInputMessage : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtMessage {
		/// <summary>
		/// There is one table per class, keyed by the JNI class name. It looks up the Java class
		/// once and caches method IDs under their name-and-signature strings, so every __id below
		/// must match a real Java method exactly or the lookup fails when the call is made.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/rotation/message/calibration/CalibrationGuardDataInputMessage", typeof (CalibrationGuardDataInputMessage));
		/// <summary>
		/// Raw JNI handle of the Java class, read from the same cached peer type that
		/// ThresholdClass uses.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the base Java.Lang.Object this class's member table, so inherited calls resolve
		/// methods on this Java class rather than on a parent's.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdType, lets the base class tell whether the instance is exactly
		/// this type or a managed subclass, which decides how virtual Java calls are dispatched.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The managed type recorded in _members; an instance whose GetType differs from it is a
		/// managed subclass.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists instead of creating one. The transfer argument
		/// says whether the wrapper takes over the given reference; the runtime uses this
		/// constructor when a Java object reaches managed code without a peer.
		/// </summary>
		protected CalibrationGuardDataInputMessage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Creates a new Java instance through its no-argument constructor, whose JNI signature is
		/// ()V.
		/// </summary>
		[Register (".ctor", "()V", "")]
		public unsafe CalibrationGuardDataInputMessage () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "()V";

			// If the handle is already set, the Java side built this object first and is now
			// activating its managed peer, so making a second Java instance here would leave one
			// of the two unpaired.
			if (Handle != IntPtr.Zero)
				return;

			// Passing GetType rather than this class lets a managed subclass allocate its own Java
			// class instead of the base Java class.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
			// TransferLocalRef turns the local reference from allocation into a handle this
			// wrapper owns and frees the local one. This must happen before FinishCreateInstance,
			// which needs the handle to run the Java constructor.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			// Runs the Java constructor on the allocated object to complete construction; until it
			// runs, the object's Java fields are not initialised.
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		/// <summary>
		/// Null until Java first asks for the getShockFailTimestamp callback, then reused. The
		/// runtime finds the handler through the name given in the property's Register attribute.
		/// </summary>
		static Delegate? cb_getShockFailTimestamp;
#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate only once. JNINativeWrapper wraps it so that a managed exception is
		/// passed back to Java instead of unwinding through native frames.
		/// </summary>
		static Delegate GetGetShockFailTimestampHandler ()
		{
			if (cb_getShockFailTimestamp == null)
				cb_getShockFailTimestamp = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetShockFailTimestamp);
			return cb_getShockFailTimestamp;
		}

		/// <summary>
		/// Entry point when Java calls getShockFailTimestamp on an object whose managed peer
		/// overrides it; the int result goes straight back as the JNI return value.
		/// </summary>
		static int n_GetShockFailTimestamp (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer leaves native__this owned by the caller. The lookup returns the
			// existing managed peer, and the null-forgiving ! assumes that one exists.
			global::Com.Ixdalin.Mtprotocol.Rotation.Message.Calibration.CalibrationGuardDataInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Rotation.Message.Calibration.CalibrationGuardDataInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.ShockFailTimestamp;
		}
#pragma warning restore 0169

		/// <summary>
		/// Uses the same lazy caching as the getter's delegate, for setShockFailTimestamp with its
		/// one int argument.
		/// </summary>
		static Delegate? cb_setShockFailTimestamp_I;
#pragma warning disable 0169
		static Delegate GetSetShockFailTimestamp_IHandler ()
		{
			if (cb_setShockFailTimestamp_I == null)
				cb_setShockFailTimestamp_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetShockFailTimestamp_I);
			return cb_setShockFailTimestamp_I;
		}

		/// <summary>
		/// Java-to-managed path for the setter: p0 is the int that Java passed, and it is written
		/// through the managed property, which a subclass may override.
		/// </summary>
		static void n_SetShockFailTimestamp_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Ixdalin.Mtprotocol.Rotation.Message.Calibration.CalibrationGuardDataInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Rotation.Message.Calibration.CalibrationGuardDataInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.ShockFailTimestamp = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Nothing is cached on the managed side, so each read or write is a JNI call into the Java
		/// object, and two reads can differ if Java code changes the value between them.
		/// </summary>
		public virtual unsafe int ShockFailTimestamp {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.calibration']/class[@name='CalibrationGuardDataInputMessage']/method[@name='getShockFailTimestamp' and count(parameter)=0]"
			[Register ("getShockFailTimestamp", "()I", "GetGetShockFailTimestampHandler")]
			get {
				const string __id = "getShockFailTimestamp.()I";
				// The call is made virtually, so a Java subclass override runs; null means there
				// are no arguments.
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.calibration']/class[@name='CalibrationGuardDataInputMessage']/method[@name='setShockFailTimestamp' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setShockFailTimestamp", "(I)V", "GetSetShockFailTimestamp_IHandler")]
			set {
				const string __id = "setShockFailTimestamp.(I)V";
				// A one-slot argument array on the stack, so the setter allocates nothing on the
				// heap; the array lives only for this call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				// The (I)V in the id matches this single int argument and the void return.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Cached delegate for the getShockFailure callback, built by the handler below on first
		/// use.
		/// </summary>
		static Delegate? cb_getShockFailure;
#pragma warning disable 0169
		static Delegate GetGetShockFailureHandler ()
		{
			if (cb_getShockFailure == null)
				cb_getShockFailure = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetShockFailure);
			return cb_getShockFailure;
		}

		/// <summary>
		/// Follows the same pattern as n_GetShockFailTimestamp: it finds the peer and returns its
		/// ShockFailure.
		/// </summary>
		static int n_GetShockFailure (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Rotation.Message.Calibration.CalibrationGuardDataInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Rotation.Message.Calibration.CalibrationGuardDataInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.ShockFailure;
		}
#pragma warning restore 0169

		static Delegate? cb_setShockFailure_I;
#pragma warning disable 0169
		static Delegate GetSetShockFailure_IHandler ()
		{
			if (cb_setShockFailure_I == null)
				cb_setShockFailure_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetShockFailure_I);
			return cb_setShockFailure_I;
		}

		static void n_SetShockFailure_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Ixdalin.Mtprotocol.Rotation.Message.Calibration.CalibrationGuardDataInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Rotation.Message.Calibration.CalibrationGuardDataInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.ShockFailure = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Forwards to getShockFailure and setShockFailure in the same way as ShockFailTimestamp.
		/// Any int passes through unchanged, and this class checks no range on either side of the
		/// call.
		/// </summary>
		public virtual unsafe int ShockFailure {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.calibration']/class[@name='CalibrationGuardDataInputMessage']/method[@name='getShockFailure' and count(parameter)=0]"
			[Register ("getShockFailure", "()I", "GetGetShockFailureHandler")]
			get {
				const string __id = "getShockFailure.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.calibration']/class[@name='CalibrationGuardDataInputMessage']/method[@name='setShockFailure' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setShockFailure", "(I)V", "GetSetShockFailure_IHandler")]
			set {
				const string __id = "setShockFailure.(I)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Callback delegate for getTempAtFailure, null until first requested.
		/// </summary>
		static Delegate? cb_getTempAtFailure;
#pragma warning disable 0169
		static Delegate GetGetTempAtFailureHandler ()
		{
			if (cb_getTempAtFailure == null)
				cb_getTempAtFailure = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetTempAtFailure);
			return cb_getTempAtFailure;
		}

		static int n_GetTempAtFailure (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Rotation.Message.Calibration.CalibrationGuardDataInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Rotation.Message.Calibration.CalibrationGuardDataInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.TempAtFailure;
		}
#pragma warning restore 0169

		static Delegate? cb_setTempAtFailure_I;
#pragma warning disable 0169
		static Delegate GetSetTempAtFailure_IHandler ()
		{
			if (cb_setTempAtFailure_I == null)
				cb_setTempAtFailure_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetTempAtFailure_I);
			return cb_setTempAtFailure_I;
		}

		/// <summary>
		/// Writes the int that Java passed through the managed TempAtFailure property.
		/// </summary>
		static void n_SetTempAtFailure_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Ixdalin.Mtprotocol.Rotation.Message.Calibration.CalibrationGuardDataInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Rotation.Message.Calibration.CalibrationGuardDataInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.TempAtFailure = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Forwards to getTempAtFailure and setTempAtFailure on the Java object, with one JNI call
		/// per access.
		/// </summary>
		public virtual unsafe int TempAtFailure {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.calibration']/class[@name='CalibrationGuardDataInputMessage']/method[@name='getTempAtFailure' and count(parameter)=0]"
			[Register ("getTempAtFailure", "()I", "GetGetTempAtFailureHandler")]
			get {
				const string __id = "getTempAtFailure.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.calibration']/class[@name='CalibrationGuardDataInputMessage']/method[@name='setTempAtFailure' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setTempAtFailure", "(I)V", "GetSetTempAtFailure_IHandler")]
			set {
				const string __id = "setTempAtFailure.(I)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		static Delegate? cb_getTempFailTimestamp;
#pragma warning disable 0169
		static Delegate GetGetTempFailTimestampHandler ()
		{
			if (cb_getTempFailTimestamp == null)
				cb_getTempFailTimestamp = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetTempFailTimestamp);
			return cb_getTempFailTimestamp;
		}

		static int n_GetTempFailTimestamp (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Rotation.Message.Calibration.CalibrationGuardDataInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Rotation.Message.Calibration.CalibrationGuardDataInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.TempFailTimestamp;
		}
#pragma warning restore 0169

		static Delegate? cb_setTempFailTimestamp_I;
#pragma warning disable 0169
		static Delegate GetSetTempFailTimestamp_IHandler ()
		{
			if (cb_setTempFailTimestamp_I == null)
				cb_setTempFailTimestamp_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetTempFailTimestamp_I);
			return cb_setTempFailTimestamp_I;
		}

		static void n_SetTempFailTimestamp_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Ixdalin.Mtprotocol.Rotation.Message.Calibration.CalibrationGuardDataInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Rotation.Message.Calibration.CalibrationGuardDataInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.TempFailTimestamp = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Forwards to getTempFailTimestamp and setTempFailTimestamp. The value is a plain Java
		/// int, and nothing here converts or checks it.
		/// </summary>
		public virtual unsafe int TempFailTimestamp {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.calibration']/class[@name='CalibrationGuardDataInputMessage']/method[@name='getTempFailTimestamp' and count(parameter)=0]"
			[Register ("getTempFailTimestamp", "()I", "GetGetTempFailTimestampHandler")]
			get {
				const string __id = "getTempFailTimestamp.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.calibration']/class[@name='CalibrationGuardDataInputMessage']/method[@name='setTempFailTimestamp' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setTempFailTimestamp", "(I)V", "GetSetTempFailTimestamp_IHandler")]
			set {
				const string __id = "setTempFailTimestamp.(I)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		static Delegate? cb_getTempFailure;
#pragma warning disable 0169
		static Delegate GetGetTempFailureHandler ()
		{
			if (cb_getTempFailure == null)
				cb_getTempFailure = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetTempFailure);
			return cb_getTempFailure;
		}

		static int n_GetTempFailure (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Rotation.Message.Calibration.CalibrationGuardDataInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Rotation.Message.Calibration.CalibrationGuardDataInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.TempFailure;
		}
#pragma warning restore 0169

		static Delegate? cb_setTempFailure_I;
#pragma warning disable 0169
		static Delegate GetSetTempFailure_IHandler ()
		{
			if (cb_setTempFailure_I == null)
				cb_setTempFailure_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetTempFailure_I);
			return cb_setTempFailure_I;
		}

		static void n_SetTempFailure_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Ixdalin.Mtprotocol.Rotation.Message.Calibration.CalibrationGuardDataInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Rotation.Message.Calibration.CalibrationGuardDataInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.TempFailure = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Forwards to getTempFailure and setTempFailure on the Java object.
		/// </summary>
		public virtual unsafe int TempFailure {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.calibration']/class[@name='CalibrationGuardDataInputMessage']/method[@name='getTempFailure' and count(parameter)=0]"
			[Register ("getTempFailure", "()I", "GetGetTempFailureHandler")]
			get {
				const string __id = "getTempFailure.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.calibration']/class[@name='CalibrationGuardDataInputMessage']/method[@name='setTempFailure' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setTempFailure", "(I)V", "GetSetTempFailure_IHandler")]
			set {
				const string __id = "setTempFailure.(I)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Delegate cache for the getTimeFailTimestamp callback.
		/// </summary>
		static Delegate? cb_getTimeFailTimestamp;
#pragma warning disable 0169
		static Delegate GetGetTimeFailTimestampHandler ()
		{
			if (cb_getTimeFailTimestamp == null)
				cb_getTimeFailTimestamp = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetTimeFailTimestamp);
			return cb_getTimeFailTimestamp;
		}

		static int n_GetTimeFailTimestamp (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Rotation.Message.Calibration.CalibrationGuardDataInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Rotation.Message.Calibration.CalibrationGuardDataInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.TimeFailTimestamp;
		}
#pragma warning restore 0169

		static Delegate? cb_setTimeFailTimestamp_I;
#pragma warning disable 0169
		static Delegate GetSetTimeFailTimestamp_IHandler ()
		{
			if (cb_setTimeFailTimestamp_I == null)
				cb_setTimeFailTimestamp_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetTimeFailTimestamp_I);
			return cb_setTimeFailTimestamp_I;
		}

		static void n_SetTimeFailTimestamp_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Ixdalin.Mtprotocol.Rotation.Message.Calibration.CalibrationGuardDataInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Rotation.Message.Calibration.CalibrationGuardDataInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.TimeFailTimestamp = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Forwards to getTimeFailTimestamp and setTimeFailTimestamp.
		/// </summary>
		public virtual unsafe int TimeFailTimestamp {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.calibration']/class[@name='CalibrationGuardDataInputMessage']/method[@name='getTimeFailTimestamp' and count(parameter)=0]"
			[Register ("getTimeFailTimestamp", "()I", "GetGetTimeFailTimestampHandler")]
			get {
				const string __id = "getTimeFailTimestamp.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.calibration']/class[@name='CalibrationGuardDataInputMessage']/method[@name='setTimeFailTimestamp' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setTimeFailTimestamp", "(I)V", "GetSetTimeFailTimestamp_IHandler")]
			set {
				const string __id = "setTimeFailTimestamp.(I)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Delegate cache for getTimeFailure, the last of the six getter callbacks.
		/// </summary>
		static Delegate? cb_getTimeFailure;
#pragma warning disable 0169
		static Delegate GetGetTimeFailureHandler ()
		{
			if (cb_getTimeFailure == null)
				cb_getTimeFailure = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetTimeFailure);
			return cb_getTimeFailure;
		}

		static int n_GetTimeFailure (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Rotation.Message.Calibration.CalibrationGuardDataInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Rotation.Message.Calibration.CalibrationGuardDataInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.TimeFailure;
		}
#pragma warning restore 0169

		static Delegate? cb_setTimeFailure_I;
#pragma warning disable 0169
		static Delegate GetSetTimeFailure_IHandler ()
		{
			if (cb_setTimeFailure_I == null)
				cb_setTimeFailure_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetTimeFailure_I);
			return cb_setTimeFailure_I;
		}

		/// <summary>
		/// Java-to-managed setter path for TimeFailure: it finds the peer and assigns the int that
		/// Java passed.
		/// </summary>
		static void n_SetTimeFailure_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Ixdalin.Mtprotocol.Rotation.Message.Calibration.CalibrationGuardDataInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Rotation.Message.Calibration.CalibrationGuardDataInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.TimeFailure = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Forwards to getTimeFailure and setTimeFailure. Like the other five properties it is
		/// virtual, so a managed subclass can override it, and Java calls reach the override
		/// through n_GetTimeFailure and n_SetTimeFailure_I.
		/// </summary>
		public virtual unsafe int TimeFailure {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.calibration']/class[@name='CalibrationGuardDataInputMessage']/method[@name='getTimeFailure' and count(parameter)=0]"
			[Register ("getTimeFailure", "()I", "GetGetTimeFailureHandler")]
			get {
				const string __id = "getTimeFailure.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.calibration']/class[@name='CalibrationGuardDataInputMessage']/method[@name='setTimeFailure' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setTimeFailure", "(I)V", "GetSetTimeFailure_IHandler")]
			set {
				const string __id = "setTimeFailure.(I)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				// JNI reads the value from the one-slot stack array above during this call only.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.calibration']/class[@name='CalibrationGuardDataInputMessage']/field[@name='CALIBRATION_GUARD_FAILURE']"
		[Register ("CALIBRATION_GUARD_FAILURE")]
		public const int CalibrationGuardFailure = (int) 1;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.calibration']/class[@name='CalibrationGuardDataInputMessage']/field[@name='CALIBRATION_GUARD_NO_FAILURE']"
		[Register ("CALIBRATION_GUARD_NO_FAILURE")]
		public const int CalibrationGuardNoFailure = (int) 0;
	}
}
