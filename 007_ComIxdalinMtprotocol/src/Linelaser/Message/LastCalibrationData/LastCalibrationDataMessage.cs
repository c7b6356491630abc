/*
 * Wraps a Java message object so managed code can read and write its seven int values, each held
 * in the Java object and reached through JNI getter and setter calls rather than a managed field.
 * Every call goes through the single static _members table, which caches the Java class and method
 * IDs keyed by name plus JNI signature. Each property also has a lazily built delegate and a
 * static n_ callback, so Java calls to the getter or setter on an instance of a managed subclass
 * land in the managed property. Instances come either from the public constructor, which creates a
 * new Java object, or from the protected handle constructor, which wraps an existing one.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Com.Ixdalin.Mtprotocol;

#pragma warning disable 1591

namespace Com.Ixdalin.Mtprotocol.Linelaser.Message.LastCalibrationData {
	/// <summary>
	/// Maps this type to the named Java class; DoNotGenerateAcw=true tells the Android build not to
	/// emit a Java callable wrapper for it, because the Java class already exists.
	/// </summary>
	[global::Android.Runtime.RegisterAttribute ("com/ixdalin/mtprotocol/linelaser/message/LastCalibrationData/LastCalibrationDataMessage", DoNotGenerateAcw=true)]
	public class LastCalibrationDataMessage : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtMessage {

		/// <summary>
		/// JNI class reference for the Java type, read from _members; it hides the inherited
		/// class_ref so this type reports its own Java class.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returns the shared static _members table, so operations in the Java.Lang.Object base use
		/// this class's cached class and method lookups.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType report the Java class and managed type this wrapper
		/// binds; the base object compares its runtime type against them when choosing between a
		/// virtual and a non-virtual Java call.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java instance; transfer says whether this object takes over
		/// javaReference or only borrows it, as when the runtime builds a peer for a reference
		/// handed in from Java.
		/// </summary>
		protected LastCalibrationDataMessage (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.RegisterAttribute (".ctor", "()V", "")]
		public unsafe LastCalibrationDataMessage () : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means the object is already bound to a Java instance, as when Java
			// constructed it and the runtime is activating the managed peer; returning keeps that
			// instance instead of creating a second one.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// GetType() rather than the declared type is passed, so a managed subclass gets an
			// instance of its own Java class.
			global::Java.Interop.JniObjectReference native__p = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			// TransferLocalRef hands the new local reference to this object, which keeps its own
			// longer-lived reference instead; the handle has to be set before
			// FinishCreateInstance, which is given this.
			SetHandle (native__p.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);

			// Completes the ()V construction for the object whose handle was just set; both steps
			// must use the same signature string.
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// Cached delegate for the Java-to-managed getter callback; it stays null until the handler
		/// below is first asked for it.
		/// </summary>
		static global::System.Delegate? cb_getLastCalibrationTimestamp;
		#pragma warning disable 0169
		/// <summary>
		/// Named as the third argument of the getter's Register attribute, this handler is looked
		/// up by name rather than called directly; it wraps n_GetLastCalibrationTimestamp once and
		/// returns that same delegate on every later call.
		/// </summary>
		static global::System.Delegate GetGetLastCalibrationTimestampHandler ()
		{
			if (cb_getLastCalibrationTimestamp == null)
				cb_getLastCalibrationTimestamp = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetLastCalibrationTimestamp);
			return cb_getLastCalibrationTimestamp;
		}

		/// <summary>
		/// Entry point for Java calls to getLastCalibrationTimestamp on a managed subclass:
		/// native__this is resolved to its managed peer with DoNotTransfer, so the caller's
		/// reference is not taken over, and the virtual property is read, running any override.
		/// </summary>
		static int n_GetLastCalibrationTimestamp (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.LastCalibrationData.LastCalibrationDataMessage> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!.LastCalibrationTimestamp;
		}
		#pragma warning restore 0169

		static global::System.Delegate? cb_setLastCalibrationTimestamp_I;
		#pragma warning disable 0169
		static global::System.Delegate GetSetLastCalibrationTimestamp_IHandler ()
		{
			if (cb_setLastCalibrationTimestamp_I == null)
				cb_setLastCalibrationTimestamp_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetLastCalibrationTimestamp_I);
			return cb_setLastCalibrationTimestamp_I;
		}

		/// <summary>
		/// Same path for the setter: the int p0 passed from Java is assigned to the managed
		/// property, so an override of the setter sees it.
		/// </summary>
		static void n_SetLastCalibrationTimestamp_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.LastCalibrationData.LastCalibrationDataMessage> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!.LastCalibrationTimestamp = p0;
		}
		#pragma warning restore 0169

		public virtual unsafe int LastCalibrationTimestamp {
			[global::Android.Runtime.Register ("getLastCalibrationTimestamp", "()I", "GetGetLastCalibrationTimestampHandler")]
			get {
				// The __id string joins method name and signature with a dot; _members uses it to
				// look up and cache the Java method ID, so it must match the Java method exactly
				// or the lookup fails at run time.
				const string __id = "getLastCalibrationTimestamp.()I";
				try {
					// Calls getLastCalibrationTimestamp on the Java object; the value is whatever
					// the Java side holds, since no managed copy is kept.
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}

			[global::Android.Runtime.Register ("setLastCalibrationTimestamp", "(I)V", "GetSetLastCalibrationTimestamp_IHandler")]
			set {
				const string __id = "setLastCalibrationTimestamp.(I)V";
				try {
					// One JniArgumentValue slot on the stack holds the int argument; this
					// stackalloc is why the accessor is marked unsafe, and the slot lives only for
					// this call.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					// Invokes setLastCalibrationTimestamp with that slot; the value is stored on
					// the Java side, so the getter reads it back from there.
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// The six remaining properties repeat this pattern: a cached getter delegate, a cached
		/// setter delegate, two n_ callbacks and a virtual int property whose accessors call the
		/// Java getter and setter.
		/// </summary>
		static global::System.Delegate? cb_getShockEventsFactoryCounter;
		#pragma warning disable 0169
		static global::System.Delegate GetGetShockEventsFactoryCounterHandler ()
		{
			if (cb_getShockEventsFactoryCounter == null)
				cb_getShockEventsFactoryCounter = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetShockEventsFactoryCounter);
			return cb_getShockEventsFactoryCounter;
		}

		/// <summary>
		/// The ! after GetObject asserts that a peer exists for native__this; the value returned to
		/// Java is the managed property, which unless overridden calls
		/// getShockEventsFactoryCounter.
		/// </summary>
		static int n_GetShockEventsFactoryCounter (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.LastCalibrationData.LastCalibrationDataMessage> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!.ShockEventsFactoryCounter;
		}
		#pragma warning restore 0169

		static global::System.Delegate? cb_setShockEventsFactoryCounter_I;
		#pragma warning disable 0169
		static global::System.Delegate GetSetShockEventsFactoryCounter_IHandler ()
		{
			if (cb_setShockEventsFactoryCounter_I == null)
				cb_setShockEventsFactoryCounter_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetShockEventsFactoryCounter_I);
			return cb_setShockEventsFactoryCounter_I;
		}

		static void n_SetShockEventsFactoryCounter_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.LastCalibrationData.LastCalibrationDataMessage> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!.ShockEventsFactoryCounter = p0;
		}
		#pragma warning restore 0169

		/// <summary>
		/// Reads and writes through getShockEventsFactoryCounter and setShockEventsFactoryCounter;
		/// it is virtual, so a subclass can override it, and Java calls reach that override through
		/// the n_ callbacks above.
		/// </summary>
		public virtual unsafe int ShockEventsFactoryCounter {
			[global::Android.Runtime.Register ("getShockEventsFactoryCounter", "()I", "GetGetShockEventsFactoryCounterHandler")]
			get {
				const string __id = "getShockEventsFactoryCounter.()I";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}

			[global::Android.Runtime.Register ("setShockEventsFactoryCounter", "(I)V", "GetSetShockEventsFactoryCounter_IHandler")]
			set {
				const string __id = "setShockEventsFactoryCounter.(I)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// JniArgumentValue(int) carries the value as a JNI jint, so the full 32-bit
					// range, negatives included, passes through unchanged.
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Getter callback cache for ShockEventsSinceLastClear, filled on first request like the
		/// others.
		/// </summary>
		static global::System.Delegate? cb_getShockEventsSinceLastClear;
		#pragma warning disable 0169
		static global::System.Delegate GetGetShockEventsSinceLastClearHandler ()
		{
			if (cb_getShockEventsSinceLastClear == null)
				cb_getShockEventsSinceLastClear = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetShockEventsSinceLastClear);
			return cb_getShockEventsSinceLastClear;
		}

		static int n_GetShockEventsSinceLastClear (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.LastCalibrationData.LastCalibrationDataMessage> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!.ShockEventsSinceLastClear;
		}
		#pragma warning restore 0169

		static global::System.Delegate? cb_setShockEventsSinceLastClear_I;
		#pragma warning disable 0169
		static global::System.Delegate GetSetShockEventsSinceLastClear_IHandler ()
		{
			if (cb_setShockEventsSinceLastClear_I == null)
				cb_setShockEventsSinceLastClear_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetShockEventsSinceLastClear_I);
			return cb_setShockEventsSinceLastClear_I;
		}

		static void n_SetShockEventsSinceLastClear_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.LastCalibrationData.LastCalibrationDataMessage> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!.ShockEventsSinceLastClear = p0;
		}
		#pragma warning restore 0169

		/// <summary>
		/// Maps to getShockEventsSinceLastClear and setShockEventsSinceLastClear; getter and setter
		/// are separate JNI calls, so a read after a write returns whatever the Java object holds
		/// at that moment.
		/// </summary>
		public virtual unsafe int ShockEventsSinceLastClear {
			[global::Android.Runtime.Register ("getShockEventsSinceLastClear", "()I", "GetGetShockEventsSinceLastClearHandler")]
			get {
				const string __id = "getShockEventsSinceLastClear.()I";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}

			[global::Android.Runtime.Register ("setShockEventsSinceLastClear", "(I)V", "GetSetShockEventsSinceLastClear_IHandler")]
			set {
				const string __id = "setShockEventsSinceLastClear.(I)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Getter callback cache for TempHighEventsFactoryCounter.
		/// </summary>
		static global::System.Delegate? cb_getTempHighEventsFactoryCounter;
		#pragma warning disable 0169
		static global::System.Delegate GetGetTempHighEventsFactoryCounterHandler ()
		{
			if (cb_getTempHighEventsFactoryCounter == null)
				cb_getTempHighEventsFactoryCounter = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetTempHighEventsFactoryCounter);
			return cb_getTempHighEventsFactoryCounter;
		}

		static int n_GetTempHighEventsFactoryCounter (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.LastCalibrationData.LastCalibrationDataMessage> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!.TempHighEventsFactoryCounter;
		}
		#pragma warning restore 0169

		static global::System.Delegate? cb_setTempHighEventsFactoryCounter_I;
		#pragma warning disable 0169
		static global::System.Delegate GetSetTempHighEventsFactoryCounter_IHandler ()
		{
			if (cb_setTempHighEventsFactoryCounter_I == null)
				cb_setTempHighEventsFactoryCounter_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetTempHighEventsFactoryCounter_I);
			return cb_setTempHighEventsFactoryCounter_I;
		}

		static void n_SetTempHighEventsFactoryCounter_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.LastCalibrationData.LastCalibrationDataMessage> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!.TempHighEventsFactoryCounter = p0;
		}
		#pragma warning restore 0169

		/// <summary>
		/// Maps to getTempHighEventsFactoryCounter and setTempHighEventsFactoryCounter on the Java
		/// object.
		/// </summary>
		public virtual unsafe int TempHighEventsFactoryCounter {
			[global::Android.Runtime.Register ("getTempHighEventsFactoryCounter", "()I", "GetGetTempHighEventsFactoryCounterHandler")]
			get {
				const string __id = "getTempHighEventsFactoryCounter.()I";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}

			[global::Android.Runtime.Register ("setTempHighEventsFactoryCounter", "(I)V", "GetSetTempHighEventsFactoryCounter_IHandler")]
			set {
				const string __id = "setTempHighEventsFactoryCounter.(I)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Getter callback cache for TempHighEventsSinceLastClear.
		/// </summary>
		static global::System.Delegate? cb_getTempHighEventsSinceLastClear;
		#pragma warning disable 0169
		static global::System.Delegate GetGetTempHighEventsSinceLastClearHandler ()
		{
			if (cb_getTempHighEventsSinceLastClear == null)
				cb_getTempHighEventsSinceLastClear = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetTempHighEventsSinceLastClear);
			return cb_getTempHighEventsSinceLastClear;
		}

		static int n_GetTempHighEventsSinceLastClear (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.LastCalibrationData.LastCalibrationDataMessage> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!.TempHighEventsSinceLastClear;
		}
		#pragma warning restore 0169

		static global::System.Delegate? cb_setTempHighEventsSinceLastClear_I;
		#pragma warning disable 0169
		static global::System.Delegate GetSetTempHighEventsSinceLastClear_IHandler ()
		{
			if (cb_setTempHighEventsSinceLastClear_I == null)
				cb_setTempHighEventsSinceLastClear_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetTempHighEventsSinceLastClear_I);
			return cb_setTempHighEventsSinceLastClear_I;
		}

		static void n_SetTempHighEventsSinceLastClear_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.LastCalibrationData.LastCalibrationDataMessage> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!.TempHighEventsSinceLastClear = p0;
		}
		#pragma warning restore 0169

		/// <summary>
		/// Maps to getTempHighEventsSinceLastClear and setTempHighEventsSinceLastClear; as with
		/// every property here, its value lives only in the Java object.
		/// </summary>
		public virtual unsafe int TempHighEventsSinceLastClear {
			[global::Android.Runtime.Register ("getTempHighEventsSinceLastClear", "()I", "GetGetTempHighEventsSinceLastClearHandler")]
			get {
				const string __id = "getTempHighEventsSinceLastClear.()I";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}

			[global::Android.Runtime.Register ("setTempHighEventsSinceLastClear", "(I)V", "GetSetTempHighEventsSinceLastClear_IHandler")]
			set {
				const string __id = "setTempHighEventsSinceLastClear.(I)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Getter callback cache for TempLowEventsFactoryCounter.
		/// </summary>
		static global::System.Delegate? cb_getTempLowEventsFactoryCounter;
		#pragma warning disable 0169
		static global::System.Delegate GetGetTempLowEventsFactoryCounterHandler ()
		{
			if (cb_getTempLowEventsFactoryCounter == null)
				cb_getTempLowEventsFactoryCounter = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetTempLowEventsFactoryCounter);
			return cb_getTempLowEventsFactoryCounter;
		}

		static int n_GetTempLowEventsFactoryCounter (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.LastCalibrationData.LastCalibrationDataMessage> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!.TempLowEventsFactoryCounter;
		}
		#pragma warning restore 0169

		static global::System.Delegate? cb_setTempLowEventsFactoryCounter_I;
		#pragma warning disable 0169
		static global::System.Delegate GetSetTempLowEventsFactoryCounter_IHandler ()
		{
			if (cb_setTempLowEventsFactoryCounter_I == null)
				cb_setTempLowEventsFactoryCounter_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetTempLowEventsFactoryCounter_I);
			return cb_setTempLowEventsFactoryCounter_I;
		}

		static void n_SetTempLowEventsFactoryCounter_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.LastCalibrationData.LastCalibrationDataMessage> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!.TempLowEventsFactoryCounter = p0;
		}
		#pragma warning restore 0169

		/// <summary>
		/// Maps to getTempLowEventsFactoryCounter and setTempLowEventsFactoryCounter on the Java
		/// object.
		/// </summary>
		public virtual unsafe int TempLowEventsFactoryCounter {
			[global::Android.Runtime.Register ("getTempLowEventsFactoryCounter", "()I", "GetGetTempLowEventsFactoryCounterHandler")]
			get {
				const string __id = "getTempLowEventsFactoryCounter.()I";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}

			[global::Android.Runtime.Register ("setTempLowEventsFactoryCounter", "(I)V", "GetSetTempLowEventsFactoryCounter_IHandler")]
			set {
				const string __id = "setTempLowEventsFactoryCounter.(I)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Getter callback cache for TempLowEventsSinceLastClear, the last of the seven properties.
		/// </summary>
		static global::System.Delegate? cb_getTempLowEventsSinceLastClear;
		#pragma warning disable 0169
		static global::System.Delegate GetGetTempLowEventsSinceLastClearHandler ()
		{
			if (cb_getTempLowEventsSinceLastClear == null)
				cb_getTempLowEventsSinceLastClear = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetTempLowEventsSinceLastClear);
			return cb_getTempLowEventsSinceLastClear;
		}

		static int n_GetTempLowEventsSinceLastClear (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.LastCalibrationData.LastCalibrationDataMessage> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!.TempLowEventsSinceLastClear;
		}
		#pragma warning restore 0169

		static global::System.Delegate? cb_setTempLowEventsSinceLastClear_I;
		#pragma warning disable 0169
		static global::System.Delegate GetSetTempLowEventsSinceLastClear_IHandler ()
		{
			if (cb_setTempLowEventsSinceLastClear_I == null)
				cb_setTempLowEventsSinceLastClear_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetTempLowEventsSinceLastClear_I);
			return cb_setTempLowEventsSinceLastClear_I;
		}

		static void n_SetTempLowEventsSinceLastClear_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.LastCalibrationData.LastCalibrationDataMessage> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!.TempLowEventsSinceLastClear = p0;
		}
		#pragma warning restore 0169

		/// <summary>
		/// Maps to getTempLowEventsSinceLastClear and setTempLowEventsSinceLastClear, following the
		/// same get and set path as the first property.
		/// </summary>
		public virtual unsafe int TempLowEventsSinceLastClear {
			[global::Android.Runtime.Register ("getTempLowEventsSinceLastClear", "()I", "GetGetTempLowEventsSinceLastClearHandler")]
			get {
				const string __id = "getTempLowEventsSinceLastClear.()I";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}

			[global::Android.Runtime.Register ("setTempLowEventsSinceLastClear", "(I)V", "GetSetTempLowEventsSinceLastClear_IHandler")]
			set {
				const string __id = "setTempLowEventsSinceLastClear.(I)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Static lookup table keyed by the JNI class name and tied to this managed type;
		/// class_ref, the threshold properties, the constructor and every accessor above go through
		/// it.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("com/ixdalin/mtprotocol/linelaser/message/LastCalibrationData/LastCalibrationDataMessage", typeof (LastCalibrationDataMessage));
	}
}
