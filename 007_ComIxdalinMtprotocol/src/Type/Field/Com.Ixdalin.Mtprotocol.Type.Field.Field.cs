/*
 * Wraps a Java object built from a BitField and an int, and exposes get/set pairs for byte, short,
 * int (Value), long, ShiftedValue, float and double, plus read-only IsSet, Length and Position.
 * Every property forwards to the Java method named in its Register attribute through the shared
 * _members table, so all state lives in the Java object and this class keeps no managed copy. For
 * each Java method a static connector caches a delegate to an n_ callback, which Java calls when
 * dispatching to a managed subclass; the callback finds the managed peer and forwards to the same
 * property. How the typed accessors relate to each other is decided by the Java class, not here.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Type.Field {
	/// <summary>
	/// <para>Represents a generic field</para>
	/// </summary>
	/// <java-name>
	/// com/ixdalin/mtprotocol/type/field/Field
	/// </java-name>
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/type/field/Field", DoNotGenerateAcw=true)]
	public class Field : global::Java.Lang.Object {
		/// <summary>
		/// Cached delegate for the getByte callback, null until GetGetByteHandler first runs and
		/// reused afterwards; every cb_ field in this class follows the same rule.
		/// </summary>
		static Delegate cb_getByte;
#pragma warning disable 0169
		static Delegate GetGetByteHandler ()
		{
			if (cb_getByte == null)
				cb_getByte = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_B) n_GetByte);
			return cb_getByte;
		}

		/// <summary>
		/// Returns sbyte because a Java byte is signed: a stored bit pattern 0xFF comes back as -1,
		/// not 255.
		/// </summary>
		static sbyte n_GetByte (IntPtr jnienv, IntPtr native__this)
		{
			// Finds the managed wrapper for the Java object without taking ownership of the
			// reference Java passed in.
			global::Com.Ixdalin.Mtprotocol.Type.Field.Field __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Type.Field.Field> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Byte;
		}
#pragma warning restore 0169

		static Delegate cb_setByte_B;
#pragma warning disable 0169
		static Delegate GetSetByte_BHandler ()
		{
			if (cb_setByte_B == null)
				cb_setByte_B = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPB_V) n_SetByte_B);
			return cb_setByte_B;
		}

		/// <summary>
		/// Java's byte argument arrives as sbyte and is assigned through the Byte setter, so a
		/// managed override sees it.
		/// </summary>
		static void n_SetByte_B (IntPtr jnienv, IntPtr native__this, sbyte p0)
		{
			global::Com.Ixdalin.Mtprotocol.Type.Field.Field __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Type.Field.Field> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Byte = p0;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.type.field']/class[@name='Field']/method[@name='getByte' and count(parameter)=0]"
		public virtual unsafe sbyte Byte {
			// ()B is the JNI signature for no parameters and a byte result; the setter's (B)V
			// takes one byte and returns nothing.
			[Register ("getByte", "()B", "GetGetByteHandler")]
			get {
				const string __id = "getByte.()B";
				try {
					// InvokeVirtualSByteMethod matches the signed Java byte; to get 0 to 255, mask
					// with 0xFF after reading, so -128 & 0xFF gives 128.
					return _members.InstanceMethods.InvokeVirtualSByteMethod (__id, this, null);
				} finally {
				}
			}
			[Register ("setByte", "(B)V", "GetSetByte_BHandler")]
			set {
				const string __id = "setByte.(B)V";
				// One stack-allocated argument slot for the single byte parameter, valid only for
				// the length of the call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		static Delegate cb_getDouble;
#pragma warning disable 0169
		static Delegate GetGetDoubleHandler ()
		{
			if (cb_getDouble == null)
				cb_getDouble = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_D) n_GetDouble);
			return cb_getDouble;
		}

		/// <summary>
		/// Returns the Java double unchanged; the matching n_SetDouble_D forwards p0 to the Double
		/// setter.
		/// </summary>
		static double n_GetDouble (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Type.Field.Field __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Type.Field.Field> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Double;
		}
#pragma warning restore 0169

		static Delegate cb_setDouble_D;
#pragma warning disable 0169
		static Delegate GetSetDouble_DHandler ()
		{
			if (cb_setDouble_D == null)
				cb_setDouble_D = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPD_V) n_SetDouble_D);
			return cb_setDouble_D;
		}

		static void n_SetDouble_D (IntPtr jnienv, IntPtr native__this, double p0)
		{
			global::Com.Ixdalin.Mtprotocol.Type.Field.Field __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Type.Field.Field> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Double = p0;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.type.field']/class[@name='Field']/method[@name='getDouble' and count(parameter)=0]"
		public virtual unsafe double Double {
			// ()D and (D)V map directly to the C# double, so this wrapper does no conversion or
			// rounding.
			[Register ("getDouble", "()D", "GetGetDoubleHandler")]
			get {
				const string __id = "getDouble.()D";
				try {
					return _members.InstanceMethods.InvokeVirtualDoubleMethod (__id, this, null);
				} finally {
				}
			}
			[Register ("setDouble", "(D)V", "GetSetDouble_DHandler")]
			set {
				const string __id = "setDouble.(D)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		static Delegate cb_getFloat;
#pragma warning disable 0169
		static Delegate GetGetFloatHandler ()
		{
			if (cb_getFloat == null)
				cb_getFloat = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_F) n_GetFloat);
			return cb_getFloat;
		}

		/// <summary>
		/// A Java float, JNI type F, maps to the 32-bit C# float.
		/// </summary>
		static float n_GetFloat (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Type.Field.Field __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Type.Field.Field> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Float;
		}
#pragma warning restore 0169

		static Delegate cb_setFloat_F;
#pragma warning disable 0169
		static Delegate GetSetFloat_FHandler ()
		{
			if (cb_setFloat_F == null)
				cb_setFloat_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPF_V) n_SetFloat_F);
			return cb_setFloat_F;
		}

		static void n_SetFloat_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			global::Com.Ixdalin.Mtprotocol.Type.Field.Field __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Type.Field.Field> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Float = p0;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.type.field']/class[@name='Field']/method[@name='getFloat' and count(parameter)=0]"
		public virtual unsafe float Float {
			[Register ("getFloat", "()F", "GetGetFloatHandler")]
			get {
				const string __id = "getFloat.()F";
				try {
					// The runtime names 32-bit floats Single, hence InvokeVirtualSingleMethod for
					// a Java float result.
					return _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
				} finally {
				}
			}
			[Register ("setFloat", "(F)V", "GetSetFloat_FHandler")]
			set {
				const string __id = "setFloat.(F)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		static Delegate cb_isSet;
#pragma warning disable 0169
		/// <summary>
		/// Only a getter callback exists for isSet, since this wrapper binds no matching setter.
		/// </summary>
		static Delegate GetIsSetHandler ()
		{
			if (cb_isSet == null)
				cb_isSet = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsSet);
			return cb_isSet;
		}

		static bool n_IsSet (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Type.Field.Field __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Type.Field.Field> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.IsSet;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.type.field']/class[@name='Field']/method[@name='isSet' and count(parameter)=0]"
		public virtual unsafe bool IsSet {
			// The Java boolean method isSet binds to the property IsSet; ()Z means no parameters
			// and a boolean result. The property is read-only, so whatever sets it happens inside
			// the Java object.
			[Register ("isSet", "()Z", "GetIsSetHandler")]
			get {
				const string __id = "isSet.()Z";
				try {
					return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				} finally {
				}
			}
		}

		static Delegate cb_getLength;
#pragma warning disable 0169
		static Delegate GetGetLengthHandler ()
		{
			if (cb_getLength == null)
				cb_getLength = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetLength);
			return cb_getLength;
		}

		static int n_GetLength (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Type.Field.Field __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Type.Field.Field> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Length;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.type.field']/class[@name='Field']/method[@name='getLength' and count(parameter)=0]"
		public virtual unsafe int Length {
			// Read-only int from getLength with signature ()I; with no setter here, the length can
			// only change inside the Java object.
			[Register ("getLength", "()I", "GetGetLengthHandler")]
			get {
				const string __id = "getLength.()I";
				try {
					return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				} finally {
				}
			}
		}

		static Delegate cb_getLong;
#pragma warning disable 0169
		static Delegate GetGetLongHandler ()
		{
			if (cb_getLong == null)
				cb_getLong = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_J) n_GetLong);
			return cb_getLong;
		}

		/// <summary>
		/// A Java long is 64-bit like a C# long, so values pass through without truncation; J is
		/// the JNI letter for long, while L marks object types.
		/// </summary>
		static long n_GetLong (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Type.Field.Field __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Type.Field.Field> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Long;
		}
#pragma warning restore 0169

		static Delegate cb_setLong_J;
#pragma warning disable 0169
		static Delegate GetSetLong_JHandler ()
		{
			if (cb_setLong_J == null)
				cb_setLong_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJ_V) n_SetLong_J);
			return cb_setLong_J;
		}

		static void n_SetLong_J (IntPtr jnienv, IntPtr native__this, long p0)
		{
			global::Com.Ixdalin.Mtprotocol.Type.Field.Field __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Type.Field.Field> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Long = p0;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.type.field']/class[@name='Field']/method[@name='getLong' and count(parameter)=0]"
		public virtual unsafe long Long {
			[Register ("getLong", "()J", "GetGetLongHandler")]
			get {
				const string __id = "getLong.()J";
				try {
					// InvokeVirtualInt64Method returns the full 64-bit result of getLong.
					return _members.InstanceMethods.InvokeVirtualInt64Method (__id, this, null);
				} finally {
				}
			}
			[Register ("setLong", "(J)V", "GetSetLong_JHandler")]
			set {
				const string __id = "setLong.(J)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		static Delegate cb_getPosition;
#pragma warning disable 0169
		static Delegate GetGetPositionHandler ()
		{
			if (cb_getPosition == null)
				cb_getPosition = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetPosition);
			return cb_getPosition;
		}

		static int n_GetPosition (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Type.Field.Field __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Type.Field.Field> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Position;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.type.field']/class[@name='Field']/method[@name='getPosition' and count(parameter)=0]"
		public virtual unsafe int Position {
			[Register ("getPosition", "()I", "GetGetPositionHandler")]
			get {
				const string __id = "getPosition.()I";
				try {
					return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				} finally {
				}
			}
		}

		/// <summary>
		/// ShiftedValue uses the same J type as Long but goes through its own Java getter and
		/// setter, so the two are separate calls whose results the Java class defines.
		/// </summary>
		static Delegate cb_getShiftedValue;
#pragma warning disable 0169
		static Delegate GetGetShiftedValueHandler ()
		{
			if (cb_getShiftedValue == null)
				cb_getShiftedValue = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_J) n_GetShiftedValue);
			return cb_getShiftedValue;
		}

		static long n_GetShiftedValue (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Type.Field.Field __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Type.Field.Field> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.ShiftedValue;
		}
#pragma warning restore 0169

		static Delegate cb_setShiftedValue_J;
#pragma warning disable 0169
		static Delegate GetSetShiftedValue_JHandler ()
		{
			if (cb_setShiftedValue_J == null)
				cb_setShiftedValue_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJ_V) n_SetShiftedValue_J);
			return cb_setShiftedValue_J;
		}

		static void n_SetShiftedValue_J (IntPtr jnienv, IntPtr native__this, long p0)
		{
			global::Com.Ixdalin.Mtprotocol.Type.Field.Field __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Type.Field.Field> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.ShiftedValue = p0;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.type.field']/class[@name='Field']/method[@name='getShiftedValue' and count(parameter)=0]"
		public virtual unsafe long ShiftedValue {
			[Register ("getShiftedValue", "()J", "GetGetShiftedValueHandler")]
			get {
				const string __id = "getShiftedValue.()J";
				try {
					return _members.InstanceMethods.InvokeVirtualInt64Method (__id, this, null);
				} finally {
				}
			}
			// (J)V: one long in, nothing out, passed in a single JniArgumentValue slot.
			[Register ("setShiftedValue", "(J)V", "GetSetShiftedValue_JHandler")]
			set {
				const string __id = "setShiftedValue.(J)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		static Delegate cb_getShort;
#pragma warning disable 0169
		static Delegate GetGetShortHandler ()
		{
			if (cb_getShort == null)
				cb_getShort = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_S) n_GetShort);
			return cb_getShort;
		}

		/// <summary>
		/// A Java short (S) and a C# short are both signed 16-bit, so -32768 to 32767 cross
		/// unchanged.
		/// </summary>
		static short n_GetShort (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Type.Field.Field __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Type.Field.Field> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Short;
		}
#pragma warning restore 0169

		static Delegate cb_setShort_S;
#pragma warning disable 0169
		static Delegate GetSetShort_SHandler ()
		{
			if (cb_setShort_S == null)
				cb_setShort_S = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPS_V) n_SetShort_S);
			return cb_setShort_S;
		}

		static void n_SetShort_S (IntPtr jnienv, IntPtr native__this, short p0)
		{
			global::Com.Ixdalin.Mtprotocol.Type.Field.Field __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Type.Field.Field> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Short = p0;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.type.field']/class[@name='Field']/method[@name='getShort' and count(parameter)=0]"
		public virtual unsafe short Short {
			[Register ("getShort", "()S", "GetGetShortHandler")]
			get {
				const string __id = "getShort.()S";
				try {
					// InvokeVirtualInt16Method matches the S return type of getShort.
					return _members.InstanceMethods.InvokeVirtualInt16Method (__id, this, null);
				} finally {
				}
			}
			[Register ("setShort", "(S)V", "GetSetShort_SHandler")]
			set {
				const string __id = "setShort.(S)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		static Delegate cb_getValue;
#pragma warning disable 0169
		static Delegate GetGetValueHandler ()
		{
			if (cb_getValue == null)
				cb_getValue = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetValue);
			return cb_getValue;
		}

		static int n_GetValue (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Type.Field.Field __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Type.Field.Field> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Value;
		}
#pragma warning restore 0169

		static Delegate cb_setValue_I;
#pragma warning disable 0169
		static Delegate GetSetValue_IHandler ()
		{
			if (cb_setValue_I == null)
				cb_setValue_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetValue_I);
			return cb_setValue_I;
		}

		static void n_SetValue_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Ixdalin.Mtprotocol.Type.Field.Field __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Type.Field.Field> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Value = p0;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.type.field']/class[@name='Field']/method[@name='getValue' and count(parameter)=0]"
		public virtual unsafe int Value {
			// Value is the plain int (I) accessor, bound to getValue and setValue.
			[Register ("getValue", "()I", "GetGetValueHandler")]
			get {
				const string __id = "getValue.()I";
				try {
					return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				} finally {
				}
			}
			[Register ("setValue", "(I)V", "GetSetValue_IHandler")]
			set {
				const string __id = "setValue.(I)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Here value is the setter's implicit parameter, the int being assigned to the
				// Value property.
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// JNI class handle for the Field Java class, read from the peer type cached in _members.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Application types will be preserved by the MonoVM/interpreter.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Gives the base class this type's member table so inherited Java.Lang.Object members
			// resolve against the Field Java class.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			// ThresholdClass and ThresholdType report the Java class and managed type this wrapper
			// is bound to, which the base class compares with an instance's runtime type.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Application types will be preserved by the MonoVM/interpreter.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Static and shared by all instances: it resolves the Java class by its slash-form name
		/// and caches the method IDs keyed by the name.signature strings above.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members =  new XAPeerMembers ("com/ixdalin/mtprotocol/type/field/Field", typeof (Field));

		/// <summary>
		/// Wraps an existing Java object without running any Java constructor; transfer decides
		/// whether this wrapper takes ownership of javaReference.
		/// </summary>
		protected Field (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.type.field']/class[@name='Field']/constructor[@name='Field' and count(parameter)=2 and parameter[1][@type='com.ixdalin.mtprotocol.type.field.BitField'] and parameter[2][@type='int']]"
		[Register (".ctor", "(Lcom/ixdalin/mtprotocol/type/field/BitField;I)V", "")]
		public unsafe Field (global::Com.Ixdalin.Mtprotocol.Type.Field.BitField? p0, int p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when the handle is already set, which means the Java object exists
			// and this managed peer is being attached to it.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null BitField is sent as IntPtr.Zero, which Java receives as null; otherwise
				// the wrapper's current handle is passed.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (p1);
				// The signature lists a BitField object (L...;), then an int, then a void result;
				// it must match a Java constructor of the class or instance creation fails.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/ixdalin/mtprotocol/type/field/BitField;I)V", GetType (), __args);
				// Takes ownership of the new Java reference before FinishCreateInstance, so the
				// peer is registered if the Java constructor calls back into managed overrides.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Passes the same signature and arguments again so construction completes with the
				// values given.
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/ixdalin/mtprotocol/type/field/BitField;I)V", this, __args);
			} finally {
				// Keeps the managed BitField wrapper reachable until the JNI calls above return,
				// so garbage collection cannot release its handle while Java may still be using
				// it.
				global::System.GC.KeepAlive (p0);
			}
		}

	}
}
