/*
 * Exposes a Java message object holding five integers as C# properties: a profile number, an
 * estimated battery voltage and three estimated time-left values. The managed object keeps no
 * copies of these values. Every getter and setter calls the matching Java getX or setX method
 * through the shared _members table, so the values live only on the Java object. For each
 * accessor, a cached delegate and a static n_ method form the reverse path, so Java calls to that
 * accessor reach a managed override. The class implements IMtMessage, so an instance can be passed
 * to a frame factory's CreateFrame.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Linelaser.Message.GetPowerProfile
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.GetPowerProfile']/class[@name='PowerProfileInputMessage']"
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/linelaser/message/GetPowerProfile/PowerProfileInputMessage", DoNotGenerateAcw=true)]
	public class PowerProfileInputMessage : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtMessage {
		/// <summary>
		/// Cached delegate for Java calls into getEstimatedBatteryVoltage. It is built on the first
		/// request to the handler below and reused afterwards. Each cb_ field in this class follows
		/// the same pattern for one Java method.
		/// </summary>
		static Delegate? cb_getEstimatedBatteryVoltage;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on the property getter. This lets the runtime bind
		/// Java's getEstimatedBatteryVoltage to a managed override.
		/// </summary>
		static Delegate GetGetEstimatedBatteryVoltageHandler ()
		{
			if (cb_getEstimatedBatteryVoltage == null)
				cb_getEstimatedBatteryVoltage = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetEstimatedBatteryVoltage);
			return cb_getEstimatedBatteryVoltage;
		}

		/// <summary>
		/// Java calls this with the receiver's raw handle, and DoNotTransfer only borrows that
		/// reference. Reading the virtual property lets a managed override supply the int that is
		/// returned to Java.
		/// </summary>
		static int n_GetEstimatedBatteryVoltage (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.GetPowerProfile.PowerProfileInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var __ret = __this.EstimatedBatteryVoltage;
			return __ret;
		}
#pragma warning restore 0169

		static Delegate? cb_setEstimatedBatteryVoltage_I;
#pragma warning disable 0169
		static Delegate GetSetEstimatedBatteryVoltage_IHandler ()
		{
			if (cb_setEstimatedBatteryVoltage_I == null)
				cb_setEstimatedBatteryVoltage_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetEstimatedBatteryVoltage_I);
			return cb_setEstimatedBatteryVoltage_I;
		}

		/// <summary>
		/// Setter counterpart: the int from Java is passed unchanged to the virtual property
		/// setter, so a managed override sees every Java-side write.
		/// </summary>
		static void n_SetEstimatedBatteryVoltage_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.GetPowerProfile.PowerProfileInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.EstimatedBatteryVoltage = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Both accessors call the Java methods on every use. Nothing is cached on the managed
		/// side, so a read right after a write returns whatever the Java getter reports.
		/// </summary>
		public virtual unsafe int EstimatedBatteryVoltage {
			[global::Android.Runtime.Register ("getEstimatedBatteryVoltage", "()I", "GetGetEstimatedBatteryVoltageHandler")]
			get {
				const string __id = "getEstimatedBatteryVoltage.()I";
				try {
					// The argument pointer is null because the Java getter takes no parameters.
					// The int comes back directly, with no handle to manage.
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
			[global::Android.Runtime.Register ("setEstimatedBatteryVoltage", "(I)V", "GetSetEstimatedBatteryVoltage_IHandler")]
			set {
				const string __id = "setEstimatedBatteryVoltage.(I)V";
				try {
					// A single JNI argument slot on the stack holds the int, and it is valid only
					// during this call.
					var __a = stackalloc JniArgumentValue [1];
					__a [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __a);
				} finally {
				}
			}
		}

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Lookup table for the Java class, shared by every accessor and the constructor. Each __id
		/// string, made of a method name plus its JNI signature, is resolved through this table.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/linelaser/message/GetPowerProfile/PowerProfileInputMessage", typeof (PowerProfileInputMessage));
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2091:UnrecognizedReflectionPattern", Justification = "XAPeerMembers", Scope = "member", Target = "get_JniPeerMembers")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports this class as the boundary the base type uses to tell this exact class apart
		/// from a managed subclass when choosing how to dispatch calls.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2091:UnrecognizedReflectionPattern", Justification = "XAPeerMembers", Scope = "member", Target = "get_ThresholdClass")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2091:UnrecognizedReflectionPattern", Justification = "XAPeerMembers", Scope = "member", Target = "get_ThresholdType")]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object when a Java reference needs a managed peer of this type.
		/// The transfer argument decides whether the reference is taken over or only borrowed.
		/// </summary>
		protected PowerProfileInputMessage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Creates the Java object with its no-argument constructor, unless Handle is already set.
		/// Handle is already set when Java created the object first and is attaching this peer.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe PowerProfileInputMessage () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Using GetType() lets a managed subclass create its own Java class. SetHandle
				// must run before FinishCreateInstance invokes the Java constructor on that
				// object.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// The same callback pattern repeats for EstimatedTimeLeftP1, P2 and P3, each tied to its
		/// own Java getter and setter names.
		/// </summary>
		static Delegate? cb_getEstimatedTimeLeftP1;
#pragma warning disable 0169
		static Delegate GetGetEstimatedTimeLeftP1Handler ()
		{
			if (cb_getEstimatedTimeLeftP1 == null)
				cb_getEstimatedTimeLeftP1 = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetEstimatedTimeLeftP1);
			return cb_getEstimatedTimeLeftP1;
		}

		static int n_GetEstimatedTimeLeftP1 (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.GetPowerProfile.PowerProfileInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var __ret = __this.EstimatedTimeLeftP1;
			return __ret;
		}
#pragma warning restore 0169

		static Delegate? cb_setEstimatedTimeLeftP1_I;
#pragma warning disable 0169
		static Delegate GetSetEstimatedTimeLeftP1_IHandler ()
		{
			if (cb_setEstimatedTimeLeftP1_I == null)
				cb_setEstimatedTimeLeftP1_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetEstimatedTimeLeftP1_I);
			return cb_setEstimatedTimeLeftP1_I;
		}

		static void n_SetEstimatedTimeLeftP1_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.GetPowerProfile.PowerProfileInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.EstimatedTimeLeftP1 = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Backed by getEstimatedTimeLeftP1 and setEstimatedTimeLeftP1. The P2 and P3 properties
		/// below differ only in their Java method names.
		/// </summary>
		public virtual unsafe int EstimatedTimeLeftP1 {
			[global::Android.Runtime.Register ("getEstimatedTimeLeftP1", "()I", "GetGetEstimatedTimeLeftP1Handler")]
			get {
				const string __id = "getEstimatedTimeLeftP1.()I";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
			[global::Android.Runtime.Register ("setEstimatedTimeLeftP1", "(I)V", "GetSetEstimatedTimeLeftP1_IHandler")]
			set {
				// The __id string combines the method name and the JNI signature. It is a plain
				// string, so a mismatch with the Java method shows up only when the call runs, not
				// at build time.
				const string __id = "setEstimatedTimeLeftP1.(I)V";
				try {
					var __a = stackalloc JniArgumentValue [1];
					__a [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __a);
				} finally {
				}
			}
		}

		static Delegate? cb_getEstimatedTimeLeftP2;
#pragma warning disable 0169
		static Delegate GetGetEstimatedTimeLeftP2Handler ()
		{
			if (cb_getEstimatedTimeLeftP2 == null)
				cb_getEstimatedTimeLeftP2 = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetEstimatedTimeLeftP2);
			return cb_getEstimatedTimeLeftP2;
		}

		static int n_GetEstimatedTimeLeftP2 (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.GetPowerProfile.PowerProfileInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var __ret = __this.EstimatedTimeLeftP2;
			return __ret;
		}
#pragma warning restore 0169

		static Delegate? cb_setEstimatedTimeLeftP2_I;
#pragma warning disable 0169
		static Delegate GetSetEstimatedTimeLeftP2_IHandler ()
		{
			if (cb_setEstimatedTimeLeftP2_I == null)
				cb_setEstimatedTimeLeftP2_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetEstimatedTimeLeftP2_I);
			return cb_setEstimatedTimeLeftP2_I;
		}

		static void n_SetEstimatedTimeLeftP2_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.GetPowerProfile.PowerProfileInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.EstimatedTimeLeftP2 = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Same JNI path as EstimatedTimeLeftP1, but calls getEstimatedTimeLeftP2 and
		/// setEstimatedTimeLeftP2.
		/// </summary>
		public virtual unsafe int EstimatedTimeLeftP2 {
			[global::Android.Runtime.Register ("getEstimatedTimeLeftP2", "()I", "GetGetEstimatedTimeLeftP2Handler")]
			get {
				const string __id = "getEstimatedTimeLeftP2.()I";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
			[global::Android.Runtime.Register ("setEstimatedTimeLeftP2", "(I)V", "GetSetEstimatedTimeLeftP2_IHandler")]
			set {
				const string __id = "setEstimatedTimeLeftP2.(I)V";
				try {
					var __a = stackalloc JniArgumentValue [1];
					__a [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __a);
				} finally {
				}
			}
		}

		static Delegate? cb_getEstimatedTimeLeftP3;
#pragma warning disable 0169
		static Delegate GetGetEstimatedTimeLeftP3Handler ()
		{
			if (cb_getEstimatedTimeLeftP3 == null)
				cb_getEstimatedTimeLeftP3 = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetEstimatedTimeLeftP3);
			return cb_getEstimatedTimeLeftP3;
		}

		static int n_GetEstimatedTimeLeftP3 (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.GetPowerProfile.PowerProfileInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var __ret = __this.EstimatedTimeLeftP3;
			return __ret;
		}
#pragma warning restore 0169

		static Delegate? cb_setEstimatedTimeLeftP3_I;
#pragma warning disable 0169
		static Delegate GetSetEstimatedTimeLeftP3_IHandler ()
		{
			if (cb_setEstimatedTimeLeftP3_I == null)
				cb_setEstimatedTimeLeftP3_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetEstimatedTimeLeftP3_I);
			return cb_setEstimatedTimeLeftP3_I;
		}

		static void n_SetEstimatedTimeLeftP3_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.GetPowerProfile.PowerProfileInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.EstimatedTimeLeftP3 = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Same JNI path as EstimatedTimeLeftP1, but calls getEstimatedTimeLeftP3 and
		/// setEstimatedTimeLeftP3.
		/// </summary>
		public virtual unsafe int EstimatedTimeLeftP3 {
			[global::Android.Runtime.Register ("getEstimatedTimeLeftP3", "()I", "GetGetEstimatedTimeLeftP3Handler")]
			get {
				const string __id = "getEstimatedTimeLeftP3.()I";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
			[global::Android.Runtime.Register ("setEstimatedTimeLeftP3", "(I)V", "GetSetEstimatedTimeLeftP3_IHandler")]
			set {
				const string __id = "setEstimatedTimeLeftP3.(I)V";
				try {
					var __a = stackalloc JniArgumentValue [1];
					__a [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __a);
				} finally {
				}
			}
		}

		/// <summary>
		/// Callbacks for ProfileNumber, the last of the five properties, built the same way as the
		/// others.
		/// </summary>
		static Delegate? cb_getProfileNumber;
#pragma warning disable 0169
		static Delegate GetGetProfileNumberHandler ()
		{
			if (cb_getProfileNumber == null)
				cb_getProfileNumber = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetProfileNumber);
			return cb_getProfileNumber;
		}

		static int n_GetProfileNumber (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.GetPowerProfile.PowerProfileInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var __ret = __this.ProfileNumber;
			return __ret;
		}
#pragma warning restore 0169

		static Delegate? cb_setProfileNumber_I;
#pragma warning disable 0169
		static Delegate GetSetProfileNumber_IHandler ()
		{
			if (cb_setProfileNumber_I == null)
				cb_setProfileNumber_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetProfileNumber_I);
			return cb_setProfileNumber_I;
		}

		static void n_SetProfileNumber_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.GetPowerProfile.PowerProfileInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.ProfileNumber = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Example: setting ProfileNumber to 3 calls setProfileNumber(3) on the Java object, and a
		/// later read calls getProfileNumber(). No range check is made on this side, so any int,
		/// including a negative one, is sent as it is.
		/// </summary>
		public virtual unsafe int ProfileNumber {
			[global::Android.Runtime.Register ("getProfileNumber", "()I", "GetGetProfileNumberHandler")]
			get {
				const string __id = "getProfileNumber.()I";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
			[global::Android.Runtime.Register ("setProfileNumber", "(I)V", "GetSetProfileNumber_IHandler")]
			set {
				const string __id = "setProfileNumber.(I)V";
				try {
					var __a = stackalloc JniArgumentValue [1];
					__a [0] = new JniArgumentValue (value);
					// The setter returns nothing. An exception thrown by the Java method surfaces
					// here as a managed exception.
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __a);
				} finally {
				}
			}
		}
	}
}
