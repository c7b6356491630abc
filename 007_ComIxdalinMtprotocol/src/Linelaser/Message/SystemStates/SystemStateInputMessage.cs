/*
 * Wraps a Java message class so C# code can read and write its integer status values, all of which
 * are held by the Java object rather than in C# instance fields. Each getter or setter forwards to
 * the Java method of the same name through the shared `_members` table, which looks up JNI method
 * ids by name plus signature. Calls also run the other way: Java reaches the static `n_` callbacks
 * through delegates that the `Get...Handler` methods build lazily. Those callbacks find the
 * managed instance and call its virtual member, so a C# subclass override runs. An instance needs
 * a live Java handle before any member is used.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Linelaser.Message.SystemStates {
	/// <summary>
	/// `DoNotGenerateAcw=true` tells the Android build not to emit a Java wrapper for this type,
	/// because the named Java class already exists; the string must match that class's JNI path
	/// exactly or lookups fail at runtime.
	/// </summary>
	[global::Android.Runtime.RegisterAttribute ("com/ixdalin/mtprotocol/linelaser/message/SystemStates/SystemStateInputMessage", DoNotGenerateAcw=true)]
	public class SystemStateInputMessage : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtMessage {

		/// <summary>
		/// Returns the JNI class reference that `_members` resolved for the Java class. It is
		/// static, so it needs no instance and does not create one.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// The base `Java.Lang.Object` machinery reads this to find method ids for this class.
		/// Returning the static `_members` means every instance shares one lookup cache instead of
		/// resolving per object.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Gives the runtime the Java class of this binding so it can tell a plain instance from a
		/// managed subclass when it dispatches calls.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The managed counterpart of `ThresholdClass`. When an instance's runtime type differs
		/// from this type, the `InvokeVirtual...` calls below reach the Java implementation
		/// non-virtually, so a C# override that calls `base` does not loop back into itself.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap a Java object that already exists, such as one returned from
		/// Java code. `transfer` says whether this wrapper takes over the incoming JNI reference or
		/// leaves it to the caller.
		/// </summary>
		protected SystemStateInputMessage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		/// <summary>
		/// One table per class, keyed by the Java class path and the managed type. Every property
		/// and method below passes its `"name.(signature)"` id through this table, which caches the
		/// resolved method ids after first use.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("com/ixdalin/mtprotocol/linelaser/message/SystemStates/SystemStateInputMessage", typeof (SystemStateInputMessage));

		/// <summary>
		/// Creates a new Java object through its no-argument constructor, whose JNI signature is
		/// `()V`. The base call passes `IntPtr.Zero` so no handle is bound until the steps below
		/// run.
		/// </summary>
		[global::Android.Runtime.RegisterAttribute (".ctor", "()V", "")]
		public unsafe SystemStateInputMessage () : base (global::System.IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle can already be set when Java itself started the construction and the
			// runtime is activating this managed peer. Creating a second Java object here would
			// detach the peer from the one Java holds, so the method stops.
			if (((global::Java.Lang.Object) this).Handle != global::System.IntPtr.Zero)
				return;

			// Resolves the constructor for the actual runtime type, which may be a subclass of
			// this one. It returns a local reference to the new object.
			var __o = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
			// Binds the new object to this wrapper and turns the local reference into one the
			// wrapper owns. This must come before `FinishCreateInstance`, so any Java code that
			// runs during construction already maps back to this instance.
			SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
			// Completes construction with the same `()V` signature. For a managed subclass, this
			// is where the Java constructor body is run on the object allocated above.
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);

		}

		/// <summary>
		/// Caches the delegate that Java uses to call `n_GetBattery`. It stays null until the
		/// handler is first requested and is then reused.
		/// </summary>
		static Delegate? cb_getBattery;
#pragma warning disable 0169
		/// <summary>
		/// Found by name through the third argument of the `Register` attribute on the `Battery`
		/// getter; nothing in the C# code calls it directly. The cast to `_JniMarshal_PP_I` fixes
		/// the native shape: env pointer, object pointer, int return.
		/// </summary>
		static Delegate GetGetBatteryHandler ()
		{
			if (cb_getBattery == null)
				cb_getBattery = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetBattery);
			return cb_getBattery;
		}

		/// <summary>
		/// Entry point when Java calls `getBattery()` on an object backed by a managed subclass. It
		/// routes the call into the virtual `Battery` property, so the override's value is returned
		/// to Java.
		/// </summary>
		static int n_GetBattery (IntPtr jnienv, IntPtr native__this)
		{
			// `DoNotTransfer` leaves the JNI reference with the Java caller's frame. The `!`
			// asserts that the lookup finds a peer, because this callback is only registered for
			// objects that have one.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SystemStates.SystemStateInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Battery;
		}
#pragma warning restore 0169

		/// <summary>
		/// Same caching pattern as `cb_getBattery`, but for the setter callback, whose delegate
		/// takes an extra int argument.
		/// </summary>
		static Delegate? cb_setBattery_I;
#pragma warning disable 0169
		/// <summary>
		/// Named by the `Register` attribute on the `Battery` setter. `_JniMarshal_PPI_V` matches
		/// the Java signature `(I)V`: one int in, nothing returned.
		/// </summary>
		static Delegate GetSetBattery_IHandler ()
		{
			if (cb_setBattery_I == null)
				cb_setBattery_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetBattery_I);
			return cb_setBattery_I;
		}

		/// <summary>
		/// Called from Java's `setBattery(int)`. `p0` is the raw Java int and reaches the property
		/// unchanged.
		/// </summary>
		static void n_SetBattery_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SystemStates.SystemStateInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Assigning through the virtual property lets a managed override intercept the value.
			// If nothing overrides it, this goes straight back to Java through the setter below.
			__this.Battery = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// No C# field backs this property. Each read or write is a JNI round trip, so reading it
		/// twice can return different values if Java code changes it in between.
		/// </summary>
		public virtual unsafe int Battery {
			[Register ("getBattery", "()I", "GetGetBatteryHandler")]
			get {
				// The id combines the Java method name with its JNI signature, `()I`: no
				// arguments, int result. `_members` uses this string as its cache key, so it must
				// match the Java method exactly.
				const string __id = "getBattery.()I";
				try {
					// A `null` argument pointer is valid here because the signature takes no
					// parameters.
					return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				} finally {
				}
			}
			[Register ("setBattery", "(I)V", "GetSetBattery_IHandler")]
			set {
				const string __id = "setBattery.(I)V";
				try {
					// Space for exactly one JNI argument is reserved on the stack, which is why
					// the member is `unsafe`. The signature `(I)V` needs exactly one slot.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// No range check happens in C#. For example, setting `Battery = -5` puts -5 in
					// the slot, and Java receives -5.
					__args [0] = new JniArgumentValue (value);
					// Calls Java's `setBattery`. The returned `void` is discarded, and any Java
					// exception surfaces from this call.
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate cache for the `getBuzzer` callback. It has the same lazy create-once behaviour
		/// as the `Battery` handlers.
		/// </summary>
		static Delegate? cb_getBuzzer;
#pragma warning disable 0169
		static Delegate GetGetBuzzerHandler ()
		{
			if (cb_getBuzzer == null)
				cb_getBuzzer = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetBuzzer);
			return cb_getBuzzer;
		}

		/// <summary>
		/// Java-to-C# path for `getBuzzer()`. It returns whatever the virtual `Buzzer` property
		/// yields for the resolved managed instance.
		/// </summary>
		static int n_GetBuzzer (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SystemStates.SystemStateInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Buzzer;
		}
#pragma warning restore 0169

		static Delegate? cb_setBuzzer_I;
#pragma warning disable 0169
		static Delegate GetSetBuzzer_IHandler ()
		{
			if (cb_setBuzzer_I == null)
				cb_setBuzzer_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetBuzzer_I);
			return cb_setBuzzer_I;
		}

		/// <summary>
		/// Java-to-C# path for `setBuzzer(int)`. It assigns `p0` to the `Buzzer` property without
		/// changing it.
		/// </summary>
		static void n_SetBuzzer_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SystemStates.SystemStateInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Buzzer = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Integer value stored on the Java object. The getter uses the `()I` id and the setter
		/// uses the `(I)V` id, both through `_members`.
		/// </summary>
		public virtual unsafe int Buzzer {
			[Register ("getBuzzer", "()I", "GetGetBuzzerHandler")]
			get {
				const string __id = "getBuzzer.()I";
				try {
					return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				} finally {
				}
			}
			[Register ("setBuzzer", "(I)V", "GetSetBuzzer_IHandler")]
			set {
				const string __id = "setBuzzer.(I)V";
				try {
					// Single stack slot for the int passed to `setBuzzer`. The memory is released
					// when the setter returns.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate cache for the `getLaser1` callback.
		/// </summary>
		static Delegate? cb_getLaser1;
#pragma warning disable 0169
		static Delegate GetGetLaser1Handler ()
		{
			if (cb_getLaser1 == null)
				cb_getLaser1 = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetLaser1);
			return cb_getLaser1;
		}

		/// <summary>
		/// Resolves the managed peer from the Java object pointer and returns its `Laser1` value to
		/// Java.
		/// </summary>
		static int n_GetLaser1 (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SystemStates.SystemStateInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Laser1;
		}
#pragma warning restore 0169

		static Delegate? cb_setLaser1_I;
#pragma warning disable 0169
		static Delegate GetSetLaser1_IHandler ()
		{
			if (cb_setLaser1_I == null)
				cb_setLaser1_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetLaser1_I);
			return cb_setLaser1_I;
		}

		static void n_SetLaser1_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SystemStates.SystemStateInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Laser1 = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// `Laser1`, `Laser2` and `Laser3` are separate Java getter/setter pairs, each with its own
		/// method id and callback. Writing one does not touch the others on the C# side.
		/// </summary>
		public virtual unsafe int Laser1 {
			[Register ("getLaser1", "()I", "GetGetLaser1Handler")]
			get {
				const string __id = "getLaser1.()I";
				try {
					return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				} finally {
				}
			}
			[Register ("setLaser1", "(I)V", "GetSetLaser1_IHandler")]
			set {
				const string __id = "setLaser1.(I)V";
				try {
					// One-int argument buffer. A value such as 1 is passed to `setLaser1` as-is.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate cache for the `getLaser2` callback. The delegate is built on first request and
		/// then shared by all instances.
		/// </summary>
		static Delegate? cb_getLaser2;
#pragma warning disable 0169
		static Delegate GetGetLaser2Handler ()
		{
			if (cb_getLaser2 == null)
				cb_getLaser2 = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetLaser2);
			return cb_getLaser2;
		}

		static int n_GetLaser2 (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SystemStates.SystemStateInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Laser2;
		}
#pragma warning restore 0169

		static Delegate? cb_setLaser2_I;
#pragma warning disable 0169
		static Delegate GetSetLaser2_IHandler ()
		{
			if (cb_setLaser2_I == null)
				cb_setLaser2_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetLaser2_I);
			return cb_setLaser2_I;
		}

		/// <summary>
		/// Routes Java's `setLaser2(int)` into the managed `Laser2` setter.
		/// </summary>
		static void n_SetLaser2_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SystemStates.SystemStateInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Laser2 = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Integer state held on the Java object. Reads use `"getLaser2.()I"`.
		/// </summary>
		public virtual unsafe int Laser2 {
			[Register ("getLaser2", "()I", "GetGetLaser2Handler")]
			get {
				const string __id = "getLaser2.()I";
				try {
					return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				} finally {
				}
			}
			[Register ("setLaser2", "(I)V", "GetSetLaser2_IHandler")]
			set {
				const string __id = "setLaser2.(I)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate cache for the `getLaser3` callback.
		/// </summary>
		static Delegate? cb_getLaser3;
#pragma warning disable 0169
		static Delegate GetGetLaser3Handler ()
		{
			if (cb_getLaser3 == null)
				cb_getLaser3 = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetLaser3);
			return cb_getLaser3;
		}

		static int n_GetLaser3 (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SystemStates.SystemStateInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Laser3;
		}
#pragma warning restore 0169

		static Delegate? cb_setLaser3_I;
#pragma warning disable 0169
		static Delegate GetSetLaser3_IHandler ()
		{
			if (cb_setLaser3_I == null)
				cb_setLaser3_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetLaser3_I);
			return cb_setLaser3_I;
		}

		/// <summary>
		/// Routes Java's `setLaser3(int)` into the managed `Laser3` setter, so a subclass override
		/// sees the value first.
		/// </summary>
		static void n_SetLaser3_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SystemStates.SystemStateInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Laser3 = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Integer state held on the Java object. Writes pass through `"setLaser3.(I)V"` with one
		/// stack argument.
		/// </summary>
		public virtual unsafe int Laser3 {
			[Register ("getLaser3", "()I", "GetGetLaser3Handler")]
			get {
				const string __id = "getLaser3.()I";
				try {
					return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				} finally {
				}
			}
			[Register ("setLaser3", "(I)V", "GetSetLaser3_IHandler")]
			set {
				const string __id = "setLaser3.(I)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate cache for the `getOol` callback.
		/// </summary>
		static Delegate? cb_getOol;
#pragma warning disable 0169
		static Delegate GetGetOolHandler ()
		{
			if (cb_getOol == null)
				cb_getOol = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetOol);
			return cb_getOol;
		}

		/// <summary>
		/// Returns the managed `Ool` value when Java calls `getOol()` on a managed-backed object.
		/// </summary>
		static int n_GetOol (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SystemStates.SystemStateInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Ool;
		}
#pragma warning restore 0169

		static Delegate? cb_setOol_I;
#pragma warning disable 0169
		static Delegate GetSetOol_IHandler ()
		{
			if (cb_setOol_I == null)
				cb_setOol_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetOol_I);
			return cb_setOol_I;
		}

		static void n_SetOol_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SystemStates.SystemStateInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Ool = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Integer read and written on the Java side. Any int value is forwarded with no
		/// conversion.
		/// </summary>
		public virtual unsafe int Ool {
			[Register ("getOol", "()I", "GetGetOolHandler")]
			get {
				const string __id = "getOol.()I";
				try {
					return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				} finally {
				}
			}
			[Register ("setOol", "(I)V", "GetSetOol_IHandler")]
			set {
				const string __id = "setOol.(I)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate cache for the `getPendulumLocked` callback.
		/// </summary>
		static Delegate? cb_getPendulumLocked;
#pragma warning disable 0169
		static Delegate GetGetPendulumLockedHandler ()
		{
			if (cb_getPendulumLocked == null)
				cb_getPendulumLocked = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetPendulumLocked);
			return cb_getPendulumLocked;
		}

		static int n_GetPendulumLocked (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SystemStates.SystemStateInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.PendulumLocked;
		}
#pragma warning restore 0169

		static Delegate? cb_setPendulumLocked_I;
#pragma warning disable 0169
		static Delegate GetSetPendulumLocked_IHandler ()
		{
			if (cb_setPendulumLocked_I == null)
				cb_setPendulumLocked_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetPendulumLocked_I);
			return cb_setPendulumLocked_I;
		}

		/// <summary>
		/// Receives `setPendulumLocked(int)` from Java and forwards `p0` to the virtual property.
		/// </summary>
		static void n_SetPendulumLocked_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SystemStates.SystemStateInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.PendulumLocked = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Typed as `int`, not `bool`, because the Java signatures are `()I` and `(I)V`. Any int
		/// passes through, not only 0 and 1.
		/// </summary>
		public virtual unsafe int PendulumLocked {
			[Register ("getPendulumLocked", "()I", "GetGetPendulumLockedHandler")]
			get {
				const string __id = "getPendulumLocked.()I";
				try {
					return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				} finally {
				}
			}
			[Register ("setPendulumLocked", "(I)V", "GetSetPendulumLocked_IHandler")]
			set {
				const string __id = "setPendulumLocked.(I)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate cache for the `getPulseMode` callback.
		/// </summary>
		static Delegate? cb_getPulseMode;
#pragma warning disable 0169
		static Delegate GetGetPulseModeHandler ()
		{
			if (cb_getPulseMode == null)
				cb_getPulseMode = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetPulseMode);
			return cb_getPulseMode;
		}

		/// <summary>
		/// Java-side read of `PulseMode`, dispatched into the managed property.
		/// </summary>
		static int n_GetPulseMode (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SystemStates.SystemStateInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.PulseMode;
		}
#pragma warning restore 0169

		static Delegate? cb_setPulseMode_I;
#pragma warning disable 0169
		static Delegate GetSetPulseMode_IHandler ()
		{
			if (cb_setPulseMode_I == null)
				cb_setPulseMode_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetPulseMode_I);
			return cb_setPulseMode_I;
		}

		static void n_SetPulseMode_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SystemStates.SystemStateInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.PulseMode = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// An int passed straight through to and from Java. This wrapper defines no constants or
		/// enum for the values.
		/// </summary>
		public virtual unsafe int PulseMode {
			[Register ("getPulseMode", "()I", "GetGetPulseModeHandler")]
			get {
				const string __id = "getPulseMode.()I";
				try {
					return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				} finally {
				}
			}
			[Register ("setPulseMode", "(I)V", "GetSetPulseMode_IHandler")]
			set {
				const string __id = "setPulseMode.(I)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate cache for the `getReserveBits` callback.
		/// </summary>
		static Delegate? cb_getReserveBits;
#pragma warning disable 0169
		static Delegate GetGetReserveBitsHandler ()
		{
			if (cb_getReserveBits == null)
				cb_getReserveBits = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetReserveBits);
			return cb_getReserveBits;
		}

		static int n_GetReserveBits (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SystemStates.SystemStateInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.ReserveBits;
		}
#pragma warning restore 0169

		static Delegate? cb_setReserveBits_I;
#pragma warning disable 0169
		static Delegate GetSetReserveBits_IHandler ()
		{
			if (cb_setReserveBits_I == null)
				cb_setReserveBits_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetReserveBits_I);
			return cb_setReserveBits_I;
		}

		/// <summary>
		/// Forwards Java's `setReserveBits(int)` argument to the managed property.
		/// </summary>
		static void n_SetReserveBits_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SystemStates.SystemStateInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.ReserveBits = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Held as a whole int on the Java object. This wrapper does no bit masking or shifting, so
		/// every bit of the value is passed through.
		/// </summary>
		public virtual unsafe int ReserveBits {
			[Register ("getReserveBits", "()I", "GetGetReserveBitsHandler")]
			get {
				const string __id = "getReserveBits.()I";
				try {
					return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				} finally {
				}
			}
			[Register ("setReserveBits", "(I)V", "GetSetReserveBits_IHandler")]
			set {
				const string __id = "setReserveBits.(I)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate cache for the `getRotaryBasePluggedIn` callback.
		/// </summary>
		static Delegate? cb_getRotaryBasePluggedIn;
#pragma warning disable 0169
		static Delegate GetGetRotaryBasePluggedInHandler ()
		{
			if (cb_getRotaryBasePluggedIn == null)
				cb_getRotaryBasePluggedIn = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetRotaryBasePluggedIn);
			return cb_getRotaryBasePluggedIn;
		}

		static int n_GetRotaryBasePluggedIn (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SystemStates.SystemStateInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.RotaryBasePluggedIn;
		}
#pragma warning restore 0169

		static Delegate? cb_setRotaryBasePluggedIn_I;
#pragma warning disable 0169
		static Delegate GetSetRotaryBasePluggedIn_IHandler ()
		{
			if (cb_setRotaryBasePluggedIn_I == null)
				cb_setRotaryBasePluggedIn_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetRotaryBasePluggedIn_I);
			return cb_setRotaryBasePluggedIn_I;
		}

		/// <summary>
		/// Forwards Java's `setRotaryBasePluggedIn(int)` into the managed property.
		/// </summary>
		static void n_SetRotaryBasePluggedIn_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SystemStates.SystemStateInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.RotaryBasePluggedIn = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// An int-typed flag on the Java object, read with `()I` and written with `(I)V`.
		/// </summary>
		public virtual unsafe int RotaryBasePluggedIn {
			[Register ("getRotaryBasePluggedIn", "()I", "GetGetRotaryBasePluggedInHandler")]
			get {
				const string __id = "getRotaryBasePluggedIn.()I";
				try {
					return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				} finally {
				}
			}
			[Register ("setRotaryBasePluggedIn", "(I)V", "GetSetRotaryBasePluggedIn_IHandler")]
			set {
				const string __id = "setRotaryBasePluggedIn.(I)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate cache for the `getShockCalGuardTriggered` callback.
		/// </summary>
		static Delegate? cb_getShockCalGuardTriggered;
#pragma warning disable 0169
		static Delegate GetGetShockCalGuardTriggeredHandler ()
		{
			if (cb_getShockCalGuardTriggered == null)
				cb_getShockCalGuardTriggered = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetShockCalGuardTriggered);
			return cb_getShockCalGuardTriggered;
		}

		static int n_GetShockCalGuardTriggered (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SystemStates.SystemStateInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.ShockCalGuardTriggered;
		}
#pragma warning restore 0169

		static Delegate? cb_setShockCalGuardTriggered_I;
#pragma warning disable 0169
		static Delegate GetSetShockCalGuardTriggered_IHandler ()
		{
			if (cb_setShockCalGuardTriggered_I == null)
				cb_setShockCalGuardTriggered_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetShockCalGuardTriggered_I);
			return cb_setShockCalGuardTriggered_I;
		}

		/// <summary>
		/// Forwards the Java setter's argument to `ShockCalGuardTriggered` on the resolved
		/// instance.
		/// </summary>
		static void n_SetShockCalGuardTriggered_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SystemStates.SystemStateInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.ShockCalGuardTriggered = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Int value held by Java. Like the other properties here, it has no managed backing field,
		/// so the Java object is the only copy.
		/// </summary>
		public virtual unsafe int ShockCalGuardTriggered {
			[Register ("getShockCalGuardTriggered", "()I", "GetGetShockCalGuardTriggeredHandler")]
			get {
				const string __id = "getShockCalGuardTriggered.()I";
				try {
					return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				} finally {
				}
			}
			[Register ("setShockCalGuardTriggered", "(I)V", "GetSetShockCalGuardTriggered_IHandler")]
			set {
				const string __id = "setShockCalGuardTriggered.(I)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate cache for the `getTemperature` callback.
		/// </summary>
		static Delegate? cb_getTemperature;
#pragma warning disable 0169
		static Delegate GetGetTemperatureHandler ()
		{
			if (cb_getTemperature == null)
				cb_getTemperature = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetTemperature);
			return cb_getTemperature;
		}

		/// <summary>
		/// Returns the managed `Temperature` value to a Java caller.
		/// </summary>
		static int n_GetTemperature (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SystemStates.SystemStateInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Temperature;
		}
#pragma warning restore 0169

		static Delegate? cb_setTemperature_I;
#pragma warning disable 0169
		static Delegate GetSetTemperature_IHandler ()
		{
			if (cb_setTemperature_I == null)
				cb_setTemperature_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetTemperature_I);
			return cb_setTemperature_I;
		}

		static void n_SetTemperature_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SystemStates.SystemStateInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Temperature = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// The raw int is passed both ways with no scaling or unit conversion in this wrapper. A
		/// value of 25 written here reads back as 25 unless Java changes it.
		/// </summary>
		public virtual unsafe int Temperature {
			[Register ("getTemperature", "()I", "GetGetTemperatureHandler")]
			get {
				const string __id = "getTemperature.()I";
				try {
					return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				} finally {
				}
			}
			[Register ("setTemperature", "(I)V", "GetSetTemperature_IHandler")]
			set {
				const string __id = "setTemperature.(I)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate cache for the `getTimeCalGuardTriggered` callback.
		/// </summary>
		static Delegate? cb_getTimeCalGuardTriggered;
#pragma warning disable 0169
		static Delegate GetGetTimeCalGuardTriggeredHandler ()
		{
			if (cb_getTimeCalGuardTriggered == null)
				cb_getTimeCalGuardTriggered = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetTimeCalGuardTriggered);
			return cb_getTimeCalGuardTriggered;
		}

		static int n_GetTimeCalGuardTriggered (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SystemStates.SystemStateInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.TimeCalGuardTriggered;
		}
#pragma warning restore 0169

		static Delegate? cb_setTimeCalGuardTriggered_I;
#pragma warning disable 0169
		static Delegate GetSetTimeCalGuardTriggered_IHandler ()
		{
			if (cb_setTimeCalGuardTriggered_I == null)
				cb_setTimeCalGuardTriggered_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetTimeCalGuardTriggered_I);
			return cb_setTimeCalGuardTriggered_I;
		}

		/// <summary>
		/// Forwards Java's `setTimeCalGuardTriggered(int)` into the managed property.
		/// </summary>
		static void n_SetTimeCalGuardTriggered_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SystemStates.SystemStateInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.TimeCalGuardTriggered = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Int state on the Java object, reached through the `"getTimeCalGuardTriggered.()I"` and
		/// `"setTimeCalGuardTriggered.(I)V"` ids.
		/// </summary>
		public virtual unsafe int TimeCalGuardTriggered {
			[Register ("getTimeCalGuardTriggered", "()I", "GetGetTimeCalGuardTriggeredHandler")]
			get {
				const string __id = "getTimeCalGuardTriggered.()I";
				try {
					return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				} finally {
				}
			}
			[Register ("setTimeCalGuardTriggered", "(I)V", "GetSetTimeCalGuardTriggered_IHandler")]
			set {
				const string __id = "setTimeCalGuardTriggered.(I)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate cache for the `getTmtOff` callback.
		/// </summary>
		static Delegate? cb_getTmtOff;
#pragma warning disable 0169
		static Delegate GetGetTmtOffHandler ()
		{
			if (cb_getTmtOff == null)
				cb_getTmtOff = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetTmtOff);
			return cb_getTmtOff;
		}

		static int n_GetTmtOff (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SystemStates.SystemStateInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.TmtOff;
		}
#pragma warning restore 0169

		static Delegate? cb_setTmtOff_I;
#pragma warning disable 0169
		static Delegate GetSetTmtOff_IHandler ()
		{
			if (cb_setTmtOff_I == null)
				cb_setTmtOff_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetTmtOff_I);
			return cb_setTmtOff_I;
		}

		/// <summary>
		/// Forwards Java's `setTmtOff(int)` into the managed `TmtOff` property.
		/// </summary>
		static void n_SetTmtOff_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SystemStates.SystemStateInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.TmtOff = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Int value held by Java. The getter and setter are each one JNI call with no caching in
		/// C#.
		/// </summary>
		public virtual unsafe int TmtOff {
			[Register ("getTmtOff", "()I", "GetGetTmtOffHandler")]
			get {
				const string __id = "getTmtOff.()I";
				try {
					return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				} finally {
				}
			}
			[Register ("setTmtOff", "(I)V", "GetSetTmtOff_IHandler")]
			set {
				const string __id = "setTmtOff.(I)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate cache for the `gettHighCalGuardTriggered` callback. The Java method name is
		/// used exactly as spelled.
		/// </summary>
		static Delegate? cb_gettHighCalGuardTriggered;
#pragma warning disable 0169
		static Delegate GetGettHighCalGuardTriggeredHandler ()
		{
			if (cb_gettHighCalGuardTriggered == null)
				cb_gettHighCalGuardTriggered = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GettHighCalGuardTriggered);
			return cb_gettHighCalGuardTriggered;
		}

		/// <summary>
		/// Unlike the property callbacks, this one calls the virtual method
		/// `GettHighCalGuardTriggered()`, because that member is bound as a method.
		/// </summary>
		static int n_GettHighCalGuardTriggered (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SystemStates.SystemStateInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.GettHighCalGuardTriggered ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Bound as a plain method rather than a property, with its write counterpart
		/// `SettHighCalGuardTriggered` bound separately. The id must keep the Java spelling
		/// `gettHighCalGuardTriggered` for the lookup to succeed.
		/// </summary>
		[Register ("gettHighCalGuardTriggered", "()I", "GetGettHighCalGuardTriggeredHandler")]
		public virtual unsafe int GettHighCalGuardTriggered ()
		{
			const string __id = "gettHighCalGuardTriggered.()I";
			try {
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the `gettLowCalGuardTriggered` callback.
		/// </summary>
		static Delegate? cb_gettLowCalGuardTriggered;
#pragma warning disable 0169
		static Delegate GetGettLowCalGuardTriggeredHandler ()
		{
			if (cb_gettLowCalGuardTriggered == null)
				cb_gettLowCalGuardTriggered = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GettLowCalGuardTriggered);
			return cb_gettLowCalGuardTriggered;
		}

		static int n_GettLowCalGuardTriggered (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SystemStates.SystemStateInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.GettLowCalGuardTriggered ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Reads the Java int through `"gettLowCalGuardTriggered.()I"`. This method pairs with
		/// `SettLowCalGuardTriggered` for writes.
		/// </summary>
		[Register ("gettLowCalGuardTriggered", "()I", "GetGettLowCalGuardTriggeredHandler")]
		public virtual unsafe int GettLowCalGuardTriggered ()
		{
			const string __id = "gettLowCalGuardTriggered.()I";
			try {
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the `settHighCalGuardTriggered` callback. It is built with the
		/// one-int, void-return shape.
		/// </summary>
		static Delegate? cb_settHighCalGuardTriggered_I;
#pragma warning disable 0169
		static Delegate GetSettHighCalGuardTriggered_IHandler ()
		{
			if (cb_settHighCalGuardTriggered_I == null)
				cb_settHighCalGuardTriggered_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SettHighCalGuardTriggered_I);
			return cb_settHighCalGuardTriggered_I;
		}

		/// <summary>
		/// Java-to-C# path for `settHighCalGuardTriggered(int)`. It calls the virtual method, so a
		/// managed override receives `p0`.
		/// </summary>
		static void n_SettHighCalGuardTriggered_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SystemStates.SystemStateInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SettHighCalGuardTriggered (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Write side of the high guard value. `p0` goes to Java unchanged, and reading it back
		/// requires calling `GettHighCalGuardTriggered`.
		/// </summary>
		[Register ("settHighCalGuardTriggered", "(I)V", "GetSettHighCalGuardTriggered_IHandler")]
		public virtual unsafe void SettHighCalGuardTriggered (int p0)
		{
			const string __id = "settHighCalGuardTriggered.(I)V";
			try {
				// One stack slot for the single int argument required by `(I)V`.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the `settLowCalGuardTriggered` callback.
		/// </summary>
		static Delegate? cb_settLowCalGuardTriggered_I;
#pragma warning disable 0169
		static Delegate GetSettLowCalGuardTriggered_IHandler ()
		{
			if (cb_settLowCalGuardTriggered_I == null)
				cb_settLowCalGuardTriggered_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SettLowCalGuardTriggered_I);
			return cb_settLowCalGuardTriggered_I;
		}

		/// <summary>
		/// Forwards Java's `settLowCalGuardTriggered(int)` argument into the managed virtual
		/// method.
		/// </summary>
		static void n_SettLowCalGuardTriggered_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SystemStates.SystemStateInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SettLowCalGuardTriggered (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Write side of the low guard value. Any int, including 0 or a negative number, is passed
		/// through to Java unchanged.
		/// </summary>
		[Register ("settLowCalGuardTriggered", "(I)V", "GetSettLowCalGuardTriggered_IHandler")]
		public virtual unsafe void SettLowCalGuardTriggered (int p0)
		{
			const string __id = "settLowCalGuardTriggered.(I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

	}
}
