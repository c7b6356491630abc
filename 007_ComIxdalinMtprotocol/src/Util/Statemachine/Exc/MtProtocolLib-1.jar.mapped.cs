/*
 * Wraps five Java classes so managed code can create and use them through JNI: two exceptions
 * derived from StateMachineDescriptorException, and three BitField subclasses whose Java fields of
 * type Field are exposed as properties, with UnionFloat also exposing a float getter and setter
 * pair. Each class keeps one static JniPeerMembers table keyed by its Java class name, and every
 * constructor, field access and method call is resolved through that table by a name and JNI
 * signature string. Each public constructor does its steps in a fixed order: return early if a
 * handle exists, marshal arguments, StartCreateInstance, SetHandle, FinishCreateInstance, then
 * free temporary references. Field properties go to the Java object on every get and set, so
 * nothing is cached on the managed side.
 */
namespace Com.Ixdalin.Mtprotocol.Util.Statemachine.Exc {
	using System;
	using Android.Runtime;
	using Java.Interop;

	// Metadata.xml XPath class reference: path="/api/package[@name='com.ixdalin.mtprotocol.util.statemachine.exc']/class[@name='StateNotDefinedException']"
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/util/statemachine/exc/StateNotDefinedException", DoNotGenerateAcw=true)]
	public class StateNotDefinedException : global::Com.Ixdalin.Mtprotocol.Util.Statemachine.Exc.StateMachineDescriptorException {
		/// <summary>
		/// Returns the JNI class handle of StateNotDefinedException's own Java class; the new
		/// modifier hides the base exception's class_ref, so code in this type that names class_ref
		/// gets this class and not StateMachineDescriptorException.
		/// </summary>
		internal new static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the base Java.Lang.Object code this type's member table, so field and method
		/// lookups by name go to this Java class rather than to the parent's.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType mark this binding as the point where bound members
		/// stop, and the base object compares them with an instance's runtime type when it decides
		/// how to dispatch calls into Java.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get {
				return _members.ManagedPeerType;
			}
		}

		/// <summary>
		/// Wraps a Java object that already exists, for example one thrown from Java and caught in
		/// managed code; transfer says whether this wrapper takes over the incoming reference or
		/// leaves it with the caller.
		/// </summary>
		protected StateNotDefinedException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Built once per type when the class is first used, before any constructor body reads it;
		/// the string is the JNI class name that every later lookup depends on, so it must match
		/// the Java package path exactly.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("com/ixdalin/mtprotocol/util/statemachine/exc/StateNotDefinedException", typeof (StateNotDefinedException));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.util.statemachine.exc']/class[@name='StateNotDefinedException']/constructor[@name='StateNotDefinedException' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;)V", "")]
		public unsafe StateNotDefinedException (string? p0)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Handle is already set when Java created the object first and is now attaching this
			// managed instance; returning keeps exactly one Java object behind the wrapper.
			if (Handle != IntPtr.Zero)
				return;

			// Turns the managed message into a JNI local reference that must be deleted by hand,
			// which the finally block below does.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// The argument array lives on the stack only for this call and has one slot because
			// the Java constructor signature (String)V takes one argument.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_p0);
			try {
				// Passing the runtime type rather than this class lets a managed subclass get an
				// instance of its own Java class; for this exact type the start step only prepares
				// the object.
				JniObjectReference __result = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;)V", ((object) this).GetType (), __args);
				// The handle is attached before FinishCreateInstance so the wrapper is registered
				// while the Java constructor runs; TransferLocalRef means the wrapper now owns the
				// returned local reference and it must not be deleted here.
				SetHandle (__result.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java constructor matching the same signature and argument array,
				// completing construction begun in the start step.
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;)V", this, __args);
			} finally {
				// Deleted in finally so a failed construction does not leak the string's local
				// reference; the Java object holds its own reference if it kept the message.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.util.statemachine.exc']/class[@name='StateNotDefinedException']/constructor[@name='StateNotDefinedException' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Throwable']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;Ljava/lang/Throwable;)V", "")]
		public unsafe StateNotDefinedException (string? p0, global::Java.Lang.Throwable? p1)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Same early exit as the one-argument constructor; this overload takes a message and a
			// cause.
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_p0 = JNIEnv.NewString (p0);
			// Two slots, in the order of the signature (String, Throwable)V: message first, cause
			// second.
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_p0);
			// A null cause is passed as a zero handle, which Java receives as a null Throwable;
			// otherwise the existing Java object behind p1 is passed without a new reference.
			__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : p1.Handle);
			try {
				JniObjectReference __result = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;Ljava/lang/Throwable;)V", ((object) this).GetType (), __args);
				SetHandle (__result.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;Ljava/lang/Throwable;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// KeepAlive keeps p1 reachable until the JNI calls finish, so the garbage
				// collector cannot finalize it and release the handle that sits in the argument
				// array mid-call.
				global::System.GC.KeepAlive (p1);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.util.statemachine.exc']/class[@name='StateNotDefinedException']/constructor[@name='StateNotDefinedException' and count(parameter)=1 and parameter[1][@type='java.lang.Throwable']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/Throwable;)V", "")]
		public unsafe StateNotDefinedException (global::Java.Lang.Throwable? p0)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Cause-only overload; with no string argument there is no local reference to delete
			// afterwards.
			if (Handle != IntPtr.Zero)
				return;

			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Same null rule as the two-argument constructor: no cause becomes a Java null.
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
			try {
				JniObjectReference __result = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/Throwable;)V", ((object) this).GetType (), __args);
				SetHandle (__result.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/Throwable;)V", this, __args);
			} finally {
				// Only KeepAlive is needed here, holding p0 alive across StartCreateInstance and
				// FinishCreateInstance.
				global::System.GC.KeepAlive (p0);
			}
		}
	}
}
namespace Com.Ixdalin.Mtprotocol.Util.Statemachine.Exc {
	using System;
	using Android.Runtime;
	using Java.Interop;

	// Metadata.xml XPath class reference: path="/api/package[@name='com.ixdalin.mtprotocol.util.statemachine.exc']/class[@name='TransitionNotDefinedException']"
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/util/statemachine/exc/TransitionNotDefinedException", DoNotGenerateAcw=true)]
	public class TransitionNotDefinedException : global::Com.Ixdalin.Mtprotocol.Util.Statemachine.Exc.StateMachineDescriptorException {
		/// <summary>
		/// Resolves TransitionNotDefinedException's Java class; the members of this exception
		/// mirror StateNotDefinedException, differing only in the class name and registered names.
		/// </summary>
		internal new static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returning this type's table matters even though the layout matches the sibling
		/// exception, since each table is bound to a different Java class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get {
				return _members.ManagedPeerType;
			}
		}

		/// <summary>
		/// Used when a Java TransitionNotDefinedException crosses into managed code, such as a
		/// thrown exception being wrapped.
		/// </summary>
		protected TransitionNotDefinedException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Any change to the Java class name or package must be reflected in this string, or
		/// lookups fail at first use.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("com/ixdalin/mtprotocol/util/statemachine/exc/TransitionNotDefinedException", typeof (TransitionNotDefinedException));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.util.statemachine.exc']/class[@name='TransitionNotDefinedException']/constructor[@name='TransitionNotDefinedException' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;)V", "")]
		public unsafe TransitionNotDefinedException (string? p0)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returning here avoids creating a second Java exception when Java already made the
			// object.
			if (Handle != IntPtr.Zero)
				return;

			// The local reference for the message is released in the finally block whether or not
			// construction succeeds.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_p0);
			try {
				JniObjectReference __result = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;)V", ((object) this).GetType (), __args);
				// Ownership of the new local reference moves into this wrapper; deleting it here
				// as well would free it twice.
				SetHandle (__result.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.util.statemachine.exc']/class[@name='TransitionNotDefinedException']/constructor[@name='TransitionNotDefinedException' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Throwable']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;Ljava/lang/Throwable;)V", "")]
		public unsafe TransitionNotDefinedException (string? p0, global::Java.Lang.Throwable? p1)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Message-and-cause overload; argument order must follow (String, Throwable)V.
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_p0 = JNIEnv.NewString (p0);
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_p0);
			// A null cause maps to a zero handle, so Java sees no cause.
			__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : p1.Handle);
			try {
				JniObjectReference __result = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;Ljava/lang/Throwable;)V", ((object) this).GetType (), __args);
				SetHandle (__result.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;Ljava/lang/Throwable;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// Keeps the cause's managed wrapper alive until both creation steps have used its
				// handle.
				global::System.GC.KeepAlive (p1);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.util.statemachine.exc']/class[@name='TransitionNotDefinedException']/constructor[@name='TransitionNotDefinedException' and count(parameter)=1 and parameter[1][@type='java.lang.Throwable']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/Throwable;)V", "")]
		public unsafe TransitionNotDefinedException (global::Java.Lang.Throwable? p0)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Cause-only overload, with no string to convert.
			if (Handle != IntPtr.Zero)
				return;

			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
			try {
				JniObjectReference __result = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/Throwable;)V", ((object) this).GetType (), __args);
				SetHandle (__result.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/Throwable;)V", this, __args);
			} finally {
				// No local reference was created here, so KeepAlive is the only cleanup.
				global::System.GC.KeepAlive (p0);
			}
		}
	}
}
namespace Com.Ixdalin.Mtprotocol.Type {
	using System;
	using Android.Runtime;
	using Java.Interop;

	// Metadata.xml XPath class reference: path="/api/package[@name='com.ixdalin.mtprotocol.type']/class[@name='UnionFloat']"
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/type/UnionFloat", DoNotGenerateAcw=true)]
	public class UnionFloat : global::Com.Ixdalin.Mtprotocol.Type.Field.BitField {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.type']/class[@name='UnionFloat']/field[@name='ui8Byte0']"
		[Register ("ui8Byte0")]
		public global::Com.Ixdalin.Mtprotocol.Type.Field.Field Ui8Byte0 {
			// GetObjectValue returns a new local reference to the Java field's value, and
			// TransferLocalRef hands it to GetObject, which reuses an existing wrapper for that
			// Java object or makes one.
			get {
				// The key joins the Java field name and its JNI type descriptor; if either changes
				// on the Java side the lookup fails at runtime, not at build time.
				return GetObject<global::Com.Ixdalin.Mtprotocol.Type.Field.Field> (_members.InstanceFields.GetObjectValue ("ui8Byte0.Lcom/ixdalin/mtprotocol/type/field/Field;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// ToLocalJniHandle makes a fresh local reference for the value, which is needed
				// only for SetValue and is deleted in the finally block.
				IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("ui8Byte0.Lcom/ixdalin/mtprotocol/type/field/Field;", this, new JniObjectReference (native_value));
				} finally {
					// Deleting the temporary reference does not clear the field; the Java object
					// keeps its own reference once SetValue stores it.
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.type']/class[@name='UnionFloat']/field[@name='ui8Byte1']"
		[Register ("ui8Byte1")]
		public global::Com.Ixdalin.Mtprotocol.Type.Field.Field Ui8Byte1 {
			// Reads ui8Byte1 from the Java object on each access, so two reads can return
			// different wrappers if Java code replaced the field between them.
			get {
				return GetObject<global::Com.Ixdalin.Mtprotocol.Type.Field.Field> (_members.InstanceFields.GetObjectValue ("ui8Byte1.Lcom/ixdalin/mtprotocol/type/field/Field;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// Same reference handling as the ui8Byte0 setter: a temporary local reference is
				// created, stored into the field, then deleted.
				IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("ui8Byte1.Lcom/ixdalin/mtprotocol/type/field/Field;", this, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.type']/class[@name='UnionFloat']/field[@name='ui8Byte2']"
		[Register ("ui8Byte2")]
		public global::Com.Ixdalin.Mtprotocol.Type.Field.Field Ui8Byte2 {
			// Each getter here differs only in the field key; the descriptor part must stay
			// Lcom/ixdalin/mtprotocol/type/field/Field; to match the Java field type.
			get {
				return GetObject<global::Com.Ixdalin.Mtprotocol.Type.Field.Field> (_members.InstanceFields.GetObjectValue ("ui8Byte2.Lcom/ixdalin/mtprotocol/type/field/Field;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("ui8Byte2.Lcom/ixdalin/mtprotocol/type/field/Field;", this, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.type']/class[@name='UnionFloat']/field[@name='ui8Byte3']"
		[Register ("ui8Byte3")]
		public global::Com.Ixdalin.Mtprotocol.Type.Field.Field Ui8Byte3 {
			// The fourth field, ui8Byte3, follows the same read path.
			get {
				return GetObject<global::Com.Ixdalin.Mtprotocol.Type.Field.Field> (_members.InstanceFields.GetObjectValue ("ui8Byte3.Lcom/ixdalin/mtprotocol/type/field/Field;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("ui8Byte3.Lcom/ixdalin/mtprotocol/type/field/Field;", this, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Hides BitField's class_ref so this type's JNI class is the one returned here.
		/// </summary>
		internal new static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Gives the base classes the UnionFloat table, which holds the four fields and the
		/// getFloat and setFloat methods used below.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get {
				return _members.ManagedPeerType;
			}
		}

		/// <summary>
		/// Wraps an existing Java UnionFloat, for example one returned from a Java method as a
		/// BitField or Field owner.
		/// </summary>
		protected UnionFloat (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// The table is static and shared by all UnionFloat wrappers; only the Java object behind
		/// each one differs.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("com/ixdalin/mtprotocol/type/UnionFloat", typeof (UnionFloat));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.type']/class[@name='UnionFloat']/constructor[@name='UnionFloat' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe UnionFloat ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Java already created the object when Handle is set, so no new one is made.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// The signature ()V takes no arguments, so null is passed in place of an argument
				// array in both creation steps.
				JniObjectReference __result = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
				SetHandle (__result.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate that Java calls when getFloat reaches a managed override; the Register
		/// attribute on the Float getter names GetGetFloatHandler as the method that supplies it.
		/// </summary>
		static Delegate? cb_getFloat;
#pragma warning disable 0169
		static Delegate GetGetFloatHandler ()
		{
			// The delegate is created on first request and reused afterwards;
			// JNINativeWrapper.CreateDelegate wraps n_GetFloat so managed exceptions are handled
			// at the boundary instead of escaping into native code.
			if (cb_getFloat == null)
				cb_getFloat = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_F (n_GetFloat));
			return cb_getFloat;
		}

		/// <summary>
		/// Java invokes this with its environment pointer and its own object reference; the
		/// reference belongs to the caller, hence DoNotTransfer when finding the managed wrapper.
		/// </summary>
		static float n_GetFloat (IntPtr jnienv, IntPtr native__this)
		{
			// Reading the virtual Float property lets a managed subclass's override supply the
			// value returned to Java.
			global::Com.Ixdalin.Mtprotocol.Type.UnionFloat __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Type.UnionFloat> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Float;
		}
#pragma warning restore 0169

		static Delegate? cb_setFloat_F;
#pragma warning disable 0169
		/// <summary>
		/// Supplies the setFloat callback delegate, created once on first request like the
		/// getter's.
		/// </summary>
		static Delegate GetSetFloat_FHandler ()
		{
			if (cb_setFloat_F == null)
				cb_setFloat_F = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPF_V (n_SetFloat_F));
			return cb_setFloat_F;
		}

		/// <summary>
		/// Receives the float argument from Java and forwards it through the virtual Float setter,
		/// so an override in a subclass runs.
		/// </summary>
		static void n_SetFloat_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			global::Com.Ixdalin.Mtprotocol.Type.UnionFloat __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Type.UnionFloat> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Float = p0;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.type']/class[@name='UnionFloat']/method[@name='getFloat' and count(parameter)=0]"
		public virtual unsafe float Float {
			// Maps this getter to Java getFloat with signature ()F; the third argument names the
			// connector that provides the callback delegate above.
			[Register ("getFloat", "()F", "GetGetFloatHandler")]
			get {
				const string __id = "getFloat.()F";
				try {
					// InvokeVirtualSingleMethod returns a Java float; when the instance's runtime
					// type is a managed subclass it calls the Java method non-virtually, so an
					// override calling base.Float does not loop back through n_GetFloat.
					var __rm = _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
			// Maps the setter to Java setFloat (F)V, with GetSetFloat_FHandler as its callback
			// connector.
			[Register ("setFloat", "(F)V", "GetSetFloat_FHandler")]
			set {
				const string __id = "setFloat.(F)V";
				// One stack slot holds the float argument, matching the single F in the signature.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				try {
					// Same dispatch rule as the getter: non-virtual when called from a managed
					// subclass, avoiding a loop through n_SetFloat_F.
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

	}
}
namespace Com.Ixdalin.Mtprotocol.Type {
	using System;
	using Android.Runtime;
	using Java.Interop;

	// Metadata.xml XPath class reference: path="/api/package[@name='com.ixdalin.mtprotocol.type']/class[@name='UnionFrameMode']"
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/type/UnionFrameMode", DoNotGenerateAcw=true)]
	public class UnionFrameMode : global::Com.Ixdalin.Mtprotocol.Type.Field.BitField {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.type']/class[@name='UnionFrameMode']/field[@name='ui2FrameType']"
		[Register ("ui2FrameType")]
		public global::Com.Ixdalin.Mtprotocol.Type.Field.Field Ui2FrameType {
			// Reads ui2FrameType from the Java object on every access; the same name also appears
			// on UnionStatusByte, but each is looked up through its own class's table.
			get {
				return GetObject<global::Com.Ixdalin.Mtprotocol.Type.Field.Field> (_members.InstanceFields.GetObjectValue ("ui2FrameType.Lcom/ixdalin/mtprotocol/type/field/Field;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// A temporary local reference carries the new value into the Java field and is
				// freed afterwards.
				IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("ui2FrameType.Lcom/ixdalin/mtprotocol/type/field/Field;", this, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.type']/class[@name='UnionFrameMode']/field[@name='ui2RequestFrameFormat']"
		[Register ("ui2RequestFrameFormat")]
		public global::Com.Ixdalin.Mtprotocol.Type.Field.Field Ui2RequestFrameFormat {
			// Reads ui2RequestFrameFormat through the name-and-descriptor key, with the reference
			// ownership moving into GetObject.
			get {
				return GetObject<global::Com.Ixdalin.Mtprotocol.Type.Field.Field> (_members.InstanceFields.GetObjectValue ("ui2RequestFrameFormat.Lcom/ixdalin/mtprotocol/type/field/Field;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("ui2RequestFrameFormat.Lcom/ixdalin/mtprotocol/type/field/Field;", this, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.type']/class[@name='UnionFrameMode']/field[@name='ui2Reserved']"
		[Register ("ui2Reserved")]
		public global::Com.Ixdalin.Mtprotocol.Type.Field.Field Ui2Reserved {
			// Reads ui2Reserved in the same way; the property still maps to a real Java field and
			// can be read or replaced.
			get {
				return GetObject<global::Com.Ixdalin.Mtprotocol.Type.Field.Field> (_members.InstanceFields.GetObjectValue ("ui2Reserved.Lcom/ixdalin/mtprotocol/type/field/Field;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("ui2Reserved.Lcom/ixdalin/mtprotocol/type/field/Field;", this, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.type']/class[@name='UnionFrameMode']/field[@name='ui2ResponseFrameFormat']"
		[Register ("ui2ResponseFrameFormat")]
		public global::Com.Ixdalin.Mtprotocol.Type.Field.Field Ui2ResponseFrameFormat {
			// Reads ui2ResponseFrameFormat; like the other three, it returns a wrapper for the
			// Java Field object, not a copy of its contents.
			get {
				return GetObject<global::Com.Ixdalin.Mtprotocol.Type.Field.Field> (_members.InstanceFields.GetObjectValue ("ui2ResponseFrameFormat.Lcom/ixdalin/mtprotocol/type/field/Field;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("ui2ResponseFrameFormat.Lcom/ixdalin/mtprotocol/type/field/Field;", this, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Returns the JNI class handle for UnionFrameMode, hiding the one inherited from BitField.
		/// </summary>
		internal new static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get {
				return _members.ManagedPeerType;
			}
		}

		/// <summary>
		/// Wraps a Java UnionFrameMode that already exists, taking or leaving the reference as
		/// transfer says.
		/// </summary>
		protected UnionFrameMode (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Keyed to the Java class com/ixdalin/mtprotocol/type/UnionFrameMode, which the four field
		/// keys above are resolved against.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("com/ixdalin/mtprotocol/type/UnionFrameMode", typeof (UnionFrameMode));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.type']/class[@name='UnionFrameMode']/constructor[@name='UnionFrameMode' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe UnionFrameMode ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creating a Java object when one is already attached.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// No arguments for ()V, so both creation steps receive null.
				JniObjectReference __result = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
				SetHandle (__result.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}
	}
}
namespace Com.Ixdalin.Mtprotocol.Type {
	using System;
	using Android.Runtime;
	using Java.Interop;

	// Metadata.xml XPath class reference: path="/api/package[@name='com.ixdalin.mtprotocol.type']/class[@name='UnionStatusByte']"
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/type/UnionStatusByte", DoNotGenerateAcw=true)]
	public class UnionStatusByte : global::Com.Ixdalin.Mtprotocol.Type.Field.BitField {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.type']/class[@name='UnionStatusByte']/field[@name='ui2FrameType']"
		[Register ("ui2FrameType")]
		public global::Com.Ixdalin.Mtprotocol.Type.Field.Field Ui2FrameType {
			// UnionStatusByte has its own ui2FrameType field, separate from UnionFrameMode's,
			// resolved through this class's table.
			get {
				return GetObject<global::Com.Ixdalin.Mtprotocol.Type.Field.Field> (_members.InstanceFields.GetObjectValue ("ui2FrameType.Lcom/ixdalin/mtprotocol/type/field/Field;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("ui2FrameType.Lcom/ixdalin/mtprotocol/type/field/Field;", this, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.type']/class[@name='UnionStatusByte']/field[@name='ui3ComStatus']"
		[Register ("ui3ComStatus")]
		public global::Com.Ixdalin.Mtprotocol.Type.Field.Field Ui3ComStatus {
			// Reads ui3ComStatus from the Java object, taking ownership of the returned local
			// reference.
			get {
				return GetObject<global::Com.Ixdalin.Mtprotocol.Type.Field.Field> (_members.InstanceFields.GetObjectValue ("ui3ComStatus.Lcom/ixdalin/mtprotocol/type/field/Field;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("ui3ComStatus.Lcom/ixdalin/mtprotocol/type/field/Field;", this, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.type']/class[@name='UnionStatusByte']/field[@name='ui3DeviceStatus']"
		[Register ("ui3DeviceStatus")]
		public global::Com.Ixdalin.Mtprotocol.Type.Field.Field Ui3DeviceStatus {
			// Reads ui3DeviceStatus through the same path as the other two fields.
			get {
				return GetObject<global::Com.Ixdalin.Mtprotocol.Type.Field.Field> (_members.InstanceFields.GetObjectValue ("ui3DeviceStatus.Lcom/ixdalin/mtprotocol/type/field/Field;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// The setter's temporary reference is deleted in finally even if SetValue throws.
				IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("ui3DeviceStatus.Lcom/ixdalin/mtprotocol/type/field/Field;", this, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Returns the JNI class handle of UnionStatusByte itself rather than BitField's.
		/// </summary>
		internal new static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get {
				return _members.ManagedPeerType;
			}
		}

		/// <summary>
		/// Used when a Java UnionStatusByte is handed to managed code and needs a wrapper.
		/// </summary>
		protected UnionStatusByte (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Static table for UnionStatusByte, holding the three field keys used above.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("com/ixdalin/mtprotocol/type/UnionStatusByte", typeof (UnionStatusByte));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.type']/class[@name='UnionStatusByte']/constructor[@name='UnionStatusByte' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe UnionStatusByte ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns at once when Java created the object first.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Passes the runtime type so that a managed subclass of UnionStatusByte gets its
				// own Java class instance instead of the plain bound one.
				JniObjectReference __result = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
				SetHandle (__result.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}
	}
}
