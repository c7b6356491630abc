/*
 * Binds a Java class that extends java.util.ArrayList so .NET code can read and write its int
 * field and call its four getter/setter pairs over JNI. It also lets Java call back into managed
 * overrides of those accessors. Managed calls go through the shared static _members, which looks
 * up the Java class, field and method IDs by their JNI names and signatures. For calls from Java,
 * each Register attribute on an accessor names a static Get...Handler method. The runtime calls
 * that method to get a cached delegate for an n_ method, which finds the managed peer of the Java
 * object and forwards to the virtual property. BitFieldInvoker gives this abstract class a
 * concrete type that can wrap a Java-created instance.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Type.Field {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.ixdalin.mtprotocol.type.field']/class[@name='BitField']"
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/type/field/BitField", DoNotGenerateAcw=true)]
	public abstract class BitField : global::Java.Util.ArrayList {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.type.field']/class[@name='BitField']/field[@name='nextFieldPosition']"
		[Register ("nextFieldPosition")]
		protected int NextFieldPosition {
			// Reads the Java instance field directly by name and JNI type "I", so no Java accessor
			// code runs on the way.
			get {
				const string __id = "nextFieldPosition.I";
			try {
					return _members.InstanceFields.GetInt32Value (__id, this);
			} finally {
			}
			}
			// Writes straight into the Java object's field, so Java code on the same object sees
			// the new value on its next read.
			set {
				const string __id = "nextFieldPosition.I";
			try {
					_members.InstanceFields.SetValue (__id, this, value);
			} finally {
			}
			}
		}

		/// <summary>
		/// Internal, so types in this assembly can get the JNI class handle without needing an
		/// instance.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// The runtime uses this table for every field and method lookup on the object, and
			// each subclass overrides it with its own table.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// Together with ThresholdType, this names the Java class and managed type that this
			// binding layer stands for.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object handle, and transfer says whether the wrapper takes over
		/// the JNI reference. The runtime and subclasses such as BitFieldInvoker build wrappers
		/// through this constructor.
		/// </summary>
		protected BitField (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Static, so all instances share one lookup table. The JNI class name must match the Java
		/// class, because every ID below is resolved against it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/type/field/BitField", typeof (BitField));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.type.field']/class[@name='BitField']/constructor[@name='BitField' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe BitField () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// JNI signature of the Java constructor that takes no arguments.
			const string __id = "()V";
			// A handle is already set when the Java side is creating this object. In that case
			// only the managed peer is needed, so no second Java object is made.
			if (Handle != IntPtr.Zero)
				return;
			
			try {
				// Passes the runtime type so that a managed subclass gets its own Java peer class
				// constructed, instead of BitField.
				var __o = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
				// TransferLocalRef makes the wrapper turn the returned local reference into its
				// own reference and release the local one.
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java constructor only after SetHandle, so that a callback made during
				// construction can find this managed peer.
				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.type.field']/class[@name='BitField']/constructor[@name='BitField' and count(parameter)=1 and parameter[1][@type='byte']]"
		[Register (".ctor", "(B)V", "")]
		public unsafe BitField (sbyte p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Signature "(B)V" takes one Java byte, which is signed, so it maps to sbyte in the
			// range -128 to 127.
			const string __id = "(B)V";
			if (Handle != IntPtr.Zero)
				return;
			
			// The argument array lives on the stack, which is enough because both create calls
			// finish before the constructor returns.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			try {
				var __o = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.type.field']/class[@name='BitField']/constructor[@name='BitField' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register (".ctor", "(I)V", "")]
		public unsafe BitField (int p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Follows the same steps as the byte constructor, but calls the Java constructor that
			// takes an int.
			const string __id = "(I)V";
			if (Handle != IntPtr.Zero)
				return;
			
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			try {
				var __o = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
			}
		}
		/// <summary>
		/// Cached delegate for Java calls to getByte. It is built on first request and reused
		/// afterwards.
		/// </summary>
		static Delegate? cb_getByte;
#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on the Byte getter names this method, and the runtime calls it
		/// when wiring Java's getByte to managed code.
		/// </summary>
		static Delegate GetGetByteHandler ()
		{
			// CreateDelegate wraps n_GetByte so that managed exceptions are routed to the
			// runtime's handler instead of unwinding into native code.
			if (cb_getByte == null)
				cb_getByte = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_B) n_GetByte);
			return cb_getByte;
		}

		/// <summary>
		/// Turns the raw Java this pointer into its managed peer without taking ownership of the
		/// reference. It then reads the virtual Byte, so any managed override runs.
		/// </summary>
		static sbyte n_GetByte (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Type.Field.BitField> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Byte;
		}
#pragma warning restore 0169

		static Delegate? cb_setByte_B;
#pragma warning disable 0169
		static Delegate GetSetByte_BHandler ()
		{
			if (cb_setByte_B == null)
				cb_setByte_B = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPB_V) n_SetByte_B);
			return cb_setByte_B;
		}

		/// <summary>
		/// Java's setByte lands here, and p0 is passed on to the virtual Byte setter.
		/// </summary>
		static void n_SetByte_B (IntPtr jnienv, IntPtr native__this, sbyte p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Type.Field.BitField> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Byte = p0;
		}
#pragma warning restore 0169

		static Delegate? cb_getLong;
#pragma warning disable 0169
		/// <summary>
		/// Handler for getLong, cached the same way as the getByte handler.
		/// </summary>
		static Delegate GetGetLongHandler ()
		{
			if (cb_getLong == null)
				cb_getLong = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_J) n_GetLong);
			return cb_getLong;
		}

		/// <summary>
		/// Returns the virtual Long of the managed peer to Java as a 64-bit value.
		/// </summary>
		static long n_GetLong (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Type.Field.BitField> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Long;
		}
#pragma warning restore 0169

		static Delegate? cb_setLong_J;
#pragma warning disable 0169
		static Delegate GetSetLong_JHandler ()
		{
			if (cb_setLong_J == null)
				cb_setLong_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJ_V) n_SetLong_J);
			return cb_setLong_J;
		}

		/// <summary>
		/// Java's setLong lands here, and p0 is passed on to the virtual Long setter.
		/// </summary>
		static void n_SetLong_J (IntPtr jnienv, IntPtr native__this, long p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Type.Field.BitField> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Long = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls getByte and setByte on the Java object. A managed subclass may override this
		/// property, and Java callers reach that override through the n_ handlers above.
		/// </summary>
		public virtual unsafe sbyte Byte {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.type.field']/class[@name='BitField']/method[@name='getByte' and count(parameter)=0]"
			[Register ("getByte", "()B", "GetGetByteHandler")]
			get {
				const string __id = "getByte.()B";
				try {
					// The method ID is resolved from the name and signature in __id, and the call
					// returns Java's signed byte.
					return _members.InstanceMethods.InvokeVirtualSByteMethod (__id, this, null);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.type.field']/class[@name='BitField']/method[@name='setByte' and count(parameter)=1 and parameter[1][@type='byte']]"
			[Register ("setByte", "(B)V", "GetSetByte_BHandler")]
			set {
				const string __id = "setByte.(B)V";
				// The setter's argument is packed into a one-element stack array in JNI argument
				// order.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				try {
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Maps Java's getLong and setLong, which use the 64-bit signature J.
		/// </summary>
		public virtual unsafe long Long {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.type.field']/class[@name='BitField']/method[@name='getLong' and count(parameter)=0]"
			[Register ("getLong", "()J", "GetGetLongHandler")]
			get {
				const string __id = "getLong.()J";
				try {
					// Returns Java's long unchanged as a C# long, since both are 64-bit signed
					// values.
					return _members.InstanceMethods.InvokeVirtualInt64Method (__id, this, null);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.type.field']/class[@name='BitField']/method[@name='setLong' and count(parameter)=1 and parameter[1][@type='long']]"
			[Register ("setLong", "(J)V", "GetSetLong_JHandler")]
			set {
				const string __id = "setLong.(J)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				try {
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		static Delegate? cb_getShort;
#pragma warning disable 0169
		/// <summary>
		/// Handler for getShort, cached like the others.
		/// </summary>
		static Delegate GetGetShortHandler ()
		{
			if (cb_getShort == null)
				cb_getShort = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_S) n_GetShort);
			return cb_getShort;
		}

		static short n_GetShort (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Type.Field.BitField> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Forwards to the virtual Short, so a managed override answers Java's call.
			return __this.Short;
		}
#pragma warning restore 0169

		static Delegate? cb_setShort_S;
#pragma warning disable 0169
		static Delegate GetSetShort_SHandler ()
		{
			if (cb_setShort_S == null)
				cb_setShort_S = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPS_V) n_SetShort_S);
			return cb_setShort_S;
		}

		static void n_SetShort_S (IntPtr jnienv, IntPtr native__this, short p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Type.Field.BitField> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Java's setShort lands here, and p0 is passed on to the virtual Short setter.
			__this.Short = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Maps Java's getShort and setShort, which use signature S, a 16-bit signed value.
		/// </summary>
		public virtual unsafe short Short {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.type.field']/class[@name='BitField']/method[@name='getShort' and count(parameter)=0]"
			[Register ("getShort", "()S", "GetGetShortHandler")]
			get {
				const string __id = "getShort.()S";
				try {
					return _members.InstanceMethods.InvokeVirtualInt16Method (__id, this, null);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.type.field']/class[@name='BitField']/method[@name='setShort' and count(parameter)=1 and parameter[1][@type='short']]"
			[Register ("setShort", "(S)V", "GetSetShort_SHandler")]
			set {
				const string __id = "setShort.(S)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				try {
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		static Delegate? cb_getValue;
#pragma warning disable 0169
		/// <summary>
		/// Handler for getValue, cached like the others.
		/// </summary>
		static Delegate GetGetValueHandler ()
		{
			if (cb_getValue == null)
				cb_getValue = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetValue);
			return cb_getValue;
		}

		static int n_GetValue (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Type.Field.BitField> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Forwards to the virtual Value, so a managed override answers Java's call.
			return __this.Value;
		}
#pragma warning restore 0169

		static Delegate? cb_setValue_I;
#pragma warning disable 0169
		static Delegate GetSetValue_IHandler ()
		{
			if (cb_setValue_I == null)
				cb_setValue_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetValue_I);
			return cb_setValue_I;
		}

		static void n_SetValue_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Type.Field.BitField> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Java's setValue lands here, and p0 is passed on to the virtual Value setter.
			__this.Value = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Maps Java's getValue and setValue, which take an int (signature I). The Java method
		/// supplies the result.
		/// </summary>
		public virtual unsafe int Value {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.type.field']/class[@name='BitField']/method[@name='getValue' and count(parameter)=0]"
			[Register ("getValue", "()I", "GetGetValueHandler")]
			get {
				const string __id = "getValue.()I";
				try {
					return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.type.field']/class[@name='BitField']/method[@name='setValue' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setValue", "(I)V", "GetSetValue_IHandler")]
			set {
				const string __id = "setValue.(I)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				try {
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

	}

	/// <summary>
	/// Concrete subclass that the runtime can instantiate to wrap a Java object of this class when
	/// no more specific managed type applies. It adds nothing except its own lookup table.
	/// </summary>
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/type/field/BitField", DoNotGenerateAcw=true)]
	internal class BitFieldInvoker : BitField {

		public BitFieldInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Uses the same Java class name as BitField but its own managed type, so ManagedPeerType
		/// reports BitFieldInvoker.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/type/field/BitField", typeof (BitFieldInvoker));
	}
}
