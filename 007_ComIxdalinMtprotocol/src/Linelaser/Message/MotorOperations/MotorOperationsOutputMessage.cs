/*
 * Wraps a Java message object that implements IMtMessage and carries six integer values, reading
 * and writing each one through its Java getter and setter over JNI. Every property accessor looks
 * up its Java method in the shared static member table and invokes it on this instance, so the
 * values live in the Java object and no managed copy is kept. In the other direction, each Java
 * method is paired with a lazily created delegate and a static n_ callback, so Java calls reach a
 * managed subclass's override through the peer lookup. All accesses go through the handle that one
 * of the constructors sets.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Linelaser.Message.MotorOperations
{
	/// <summary>
	/// DoNotGenerateAcw marks this as a binding to an existing Java class, so no Java callable
	/// wrapper is made for this type itself.
	/// </summary>
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/linelaser/message/MotorOperations/MotorOperationsOutputMessage", DoNotGenerateAcw=true)]
	public class MotorOperationsOutputMessage : global::Java.Lang.Object, IMtMessage
	{
		/// <summary>
		/// Shared JNI lookup for this class. It caches the Java class reference and the method IDs,
		/// keyed by the name-and-signature strings used in the properties below, and resolves each
		/// one on first use.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/linelaser/message/MotorOperations/MotorOperationsOutputMessage", typeof (MotorOperationsOutputMessage));

		/// <summary>
		/// Raw JNI handle of the Java class, read from the shared member table.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Overriding this makes the inherited invocation helpers resolve methods against this Java
		/// class rather than the parent's.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdType, this marks where calls stop being virtual. For a managed
		/// subclass, base property calls run this class's Java implementation directly instead of
		/// dispatching back into the managed override.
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
		/// Used by the runtime to wrap a Java object that already exists; transfer says whether
		/// this wrapper takes over the given JNI reference.
		/// </summary>
		protected MotorOperationsOutputMessage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Passing IntPtr.Zero leaves the base without a handle, so the body below decides whether
		/// a Java object still has to be created.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe MotorOperationsOutputMessage () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The handle is already set when Java created the object first and is activating this
			// managed peer; going on would build a second, unrelated Java object.
			if (Handle != IntPtr.Zero)
				return;

			JniObjectReference o;
			// Uses GetType() rather than this class, so a managed subclass is backed by its own
			// Java class. Together with FinishCreateInstance, this runs the Java no-argument
			// constructor.
			o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			// The handle must be set before FinishCreateInstance, which needs this object's Java
			// reference. TransferLocalRef lets the wrapper take over and release the local
			// reference.
			SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// Cached delegate for Java's getDegreeSpeed callback; it stays null until first requested
		/// and is then reused.
		/// </summary>
		static Delegate cb_getDegreeSpeed;
#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on the getter and called while native methods of a
		/// managed subclass are registered. JNINativeWrapper wraps the delegate so a managed
		/// exception is handled at the boundary rather than unwinding through native frames.
		/// </summary>
		static Delegate GetGetDegreeSpeedHandler ()
		{
			if (cb_getDegreeSpeed == null)
				cb_getDegreeSpeed = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetDegreeSpeed);
			return cb_getDegreeSpeed;
		}

		/// <summary>
		/// Entry point from Java. It recovers the managed peer for native__this and reads the
		/// virtual property, so an override in a managed subclass answers the Java call.
		/// </summary>
		static int n_GetDegreeSpeed (IntPtr jnienv, IntPtr native__this)
		{
			// Uses DoNotTransfer because the reference belongs to the JNI call; the wrapper must
			// neither take it over nor free it.
			global::Com.Ixdalin.Mtprotocol.Linelaser.Message.MotorOperations.MotorOperationsOutputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.MotorOperations.MotorOperationsOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DegreeSpeed;
		}
#pragma warning restore 0169

		static Delegate cb_setDegreeSpeed_I;
#pragma warning disable 0169
		static Delegate GetSetDegreeSpeed_IHandler ()
		{
			if (cb_setDegreeSpeed_I == null)
				cb_setDegreeSpeed_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetDegreeSpeed_I);
			return cb_setDegreeSpeed_I;
		}

		/// <summary>
		/// Same path as n_GetDegreeSpeed but writes p0 into the property unchanged; nothing on this
		/// side checks its range.
		/// </summary>
		static void n_SetDegreeSpeed_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Ixdalin.Mtprotocol.Linelaser.Message.MotorOperations.MotorOperationsOutputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.MotorOperations.MotorOperationsOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.DegreeSpeed = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// No managed field backs this value: each get and set is a round trip to the Java object,
		/// and an override in a subclass also receives the calls made from Java.
		/// </summary>
		public virtual unsafe int DegreeSpeed {
			[Register ("getDegreeSpeed", "()I", "GetGetDegreeSpeedHandler")]
			get {
				const string __id = "getDegreeSpeed.()I";
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}

			[Register ("setDegreeSpeed", "(I)V", "GetSetDegreeSpeed_IHandler")] set {
				const string __id = "setDegreeSpeed.(I)V";
				// A single int argument fits in a stack-allocated array, which needs the unsafe
				// context and lives only for this call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// The remaining properties repeat the DegreeSpeed pattern: a cached delegate, a lazy
		/// handler getter, a static n_ callback for Java, and a virtual property that forwards to
		/// the Java getter or setter.
		/// </summary>
		static Delegate cb_getMotorDirection;
#pragma warning disable 0169
		static Delegate GetGetMotorDirectionHandler ()
		{
			if (cb_getMotorDirection == null)
				cb_getMotorDirection = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetMotorDirection);
			return cb_getMotorDirection;
		}

		static int n_GetMotorDirection (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Linelaser.Message.MotorOperations.MotorOperationsOutputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.MotorOperations.MotorOperationsOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.MotorDirection;
		}
#pragma warning restore 0169

		static Delegate cb_setMotorDirection_I;
#pragma warning disable 0169
		static Delegate GetSetMotorDirection_IHandler ()
		{
			if (cb_setMotorDirection_I == null)
				cb_setMotorDirection_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetMotorDirection_I);
			return cb_setMotorDirection_I;
		}

		/// <summary>
		/// Reached from Java only through a managed subclass. If that subclass does not override
		/// the setter, the base setter calls Java's setMotorDirection directly rather than
		/// virtually, so the call does not loop.
		/// </summary>
		static void n_SetMotorDirection_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Ixdalin.Mtprotocol.Linelaser.Message.MotorOperations.MotorOperationsOutputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.MotorOperations.MotorOperationsOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.MotorDirection = p0;
		}
#pragma warning restore 0169

		public virtual unsafe int MotorDirection {
			[Register ("getMotorDirection", "()I", "GetGetMotorDirectionHandler")]
			get {
				const string __id = "getMotorDirection.()I";
				// Returns whatever int the Java getter yields; no conversion or validation happens
				// here.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}

			[Register ("setMotorDirection", "(I)V", "GetSetMotorDirection_IHandler")] set {
				const string __id = "setMotorDirection.(I)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Static, so the delegate is created at most once per process, not once per message
		/// instance.
		/// </summary>
		static Delegate cb_getMotorSpeed;
#pragma warning disable 0169
		static Delegate GetGetMotorSpeedHandler ()
		{
			if (cb_getMotorSpeed == null)
				cb_getMotorSpeed = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetMotorSpeed);
			return cb_getMotorSpeed;
		}

		static int n_GetMotorSpeed (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Linelaser.Message.MotorOperations.MotorOperationsOutputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.MotorOperations.MotorOperationsOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.MotorSpeed;
		}
#pragma warning restore 0169

		static Delegate cb_setMotorSpeed_I;
#pragma warning disable 0169
		static Delegate GetSetMotorSpeed_IHandler ()
		{
			if (cb_setMotorSpeed_I == null)
				cb_setMotorSpeed_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetMotorSpeed_I);
			return cb_setMotorSpeed_I;
		}

		/// <summary>
		/// Writes through the virtual setter, so a managed override sees the value Java passed
		/// before anything is forwarded back to Java.
		/// </summary>
		static void n_SetMotorSpeed_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Ixdalin.Mtprotocol.Linelaser.Message.MotorOperations.MotorOperationsOutputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.MotorOperations.MotorOperationsOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.MotorSpeed = p0;
		}
#pragma warning restore 0169

		public virtual unsafe int MotorSpeed {
			[Register ("getMotorSpeed", "()I", "GetGetMotorSpeedHandler")]
			get {
				const string __id = "getMotorSpeed.()I";
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}

			[Register ("setMotorSpeed", "(I)V", "GetSetMotorSpeed_IHandler")] set {
				const string __id = "setMotorSpeed.(I)V";
				// The value is copied into the argument array as a plain 32-bit int; the signature
				// (I)V must match the Java method or the lookup fails.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		static Delegate cb_getReservedBits;
#pragma warning disable 0169
		static Delegate GetGetReservedBitsHandler ()
		{
			if (cb_getReservedBits == null)
				cb_getReservedBits = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetReservedBits);
			return cb_getReservedBits;
		}

		static int n_GetReservedBits (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Linelaser.Message.MotorOperations.MotorOperationsOutputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.MotorOperations.MotorOperationsOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The int is passed through unchanged in both directions, so any meaning given to its
			// bits belongs to the Java class.
			return __this.ReservedBits;
		}
#pragma warning restore 0169

		static Delegate cb_setReservedBits_I;
#pragma warning disable 0169
		static Delegate GetSetReservedBits_IHandler ()
		{
			if (cb_setReservedBits_I == null)
				cb_setReservedBits_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetReservedBits_I);
			return cb_setReservedBits_I;
		}

		static void n_SetReservedBits_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Ixdalin.Mtprotocol.Linelaser.Message.MotorOperations.MotorOperationsOutputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.MotorOperations.MotorOperationsOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ReservedBits = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Like every property here, this is virtual so a subclass can override it; Java then
		/// reaches the override through GetGetReservedBitsHandler and GetSetReservedBits_IHandler.
		/// </summary>
		public virtual unsafe int ReservedBits {
			[Register ("getReservedBits", "()I", "GetGetReservedBitsHandler")]
			get {
				const string __id = "getReservedBits.()I";
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}

			[Register ("setReservedBits", "(I)V", "GetSetReservedBits_IHandler")] set {
				const string __id = "setReservedBits.(I)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		static Delegate cb_getSingleStep;
#pragma warning disable 0169
		static Delegate GetGetSingleStepHandler ()
		{
			if (cb_getSingleStep == null)
				cb_getSingleStep = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetSingleStep);
			return cb_getSingleStep;
		}

		/// <summary>
		/// Reads SingleStep on the managed peer; for this class itself that getter simply calls
		/// back into Java's getSingleStep.
		/// </summary>
		static int n_GetSingleStep (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Linelaser.Message.MotorOperations.MotorOperationsOutputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.MotorOperations.MotorOperationsOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SingleStep;
		}
#pragma warning restore 0169

		static Delegate cb_setSingleStep_I;
#pragma warning disable 0169
		static Delegate GetSetSingleStep_IHandler ()
		{
			if (cb_setSingleStep_I == null)
				cb_setSingleStep_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetSingleStep_I);
			return cb_setSingleStep_I;
		}

		static void n_SetSingleStep_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Ixdalin.Mtprotocol.Linelaser.Message.MotorOperations.MotorOperationsOutputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.MotorOperations.MotorOperationsOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SingleStep = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Getter and setter resolve separate method IDs, each cached under its own
		/// name-and-signature key on first use.
		/// </summary>
		public virtual unsafe int SingleStep {
			[Register ("getSingleStep", "()I", "GetGetSingleStepHandler")]
			get {
				const string __id = "getSingleStep.()I";
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}

			[Register ("setSingleStep", "(I)V", "GetSetSingleStep_IHandler")] set {
				const string __id = "setSingleStep.(I)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		static Delegate cb_getTurnOnMotor;
#pragma warning disable 0169
		static Delegate GetGetTurnOnMotorHandler ()
		{
			// Null check and assignment are not locked, so two threads racing here may each build
			// a delegate; either one works, since both wrap the same n_GetTurnOnMotor.
			if (cb_getTurnOnMotor == null)
				cb_getTurnOnMotor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetTurnOnMotor);
			return cb_getTurnOnMotor;
		}

		static int n_GetTurnOnMotor (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Linelaser.Message.MotorOperations.MotorOperationsOutputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.MotorOperations.MotorOperationsOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.TurnOnMotor;
		}
#pragma warning restore 0169

		static Delegate cb_setTurnOnMotor_I;
#pragma warning disable 0169
		static Delegate GetSetTurnOnMotor_IHandler ()
		{
			if (cb_setTurnOnMotor_I == null)
				cb_setTurnOnMotor_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetTurnOnMotor_I);
			return cb_setTurnOnMotor_I;
		}

		/// <summary>
		/// Same callback shape as the other setters: look up the peer without taking the reference,
		/// then assign through the virtual property.
		/// </summary>
		static void n_SetTurnOnMotor_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Ixdalin.Mtprotocol.Linelaser.Message.MotorOperations.MotorOperationsOutputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.MotorOperations.MotorOperationsOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.TurnOnMotor = p0;
		}
#pragma warning restore 0169

		public virtual unsafe int TurnOnMotor {
			[Register ("getTurnOnMotor", "()I", "GetGetTurnOnMotorHandler")]
			get {
				const string __id = "getTurnOnMotor.()I";
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}

			// setTurnOnMotor has the signature (I)V, meaning one int and no result, so the
			// argument buffer holds exactly one entry.
			[Register ("setTurnOnMotor", "(I)V", "GetSetTurnOnMotor_IHandler")] set {
				const string __id = "setTurnOnMotor.(I)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}
	}
}
