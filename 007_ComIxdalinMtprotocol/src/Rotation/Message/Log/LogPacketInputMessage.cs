/*
 * Wraps a Java log-packet input message so .NET code can use it. It exposes six int properties,
 * and each get or set is forwarded through JNI to the matching Java getter or setter. All calls go
 * through the shared static _members, which looks up the Java class and method IDs and caches
 * them. The n_ callbacks run the other way: the Get*Handler methods named in the Register
 * attributes create them lazily, and when Java invokes one of these methods on a managed subclass,
 * the callback finds the managed peer and runs the same virtual property, so overrides take
 * effect. An instance either wraps an existing Java reference or creates a new Java object through
 * the no-argument constructor.
 */
#nullable restore
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Rotation.Message.Log {
	/// <summary>
	/// Binds this class to the named Java class. DoNotGenerateAcw=true means no Java callable
	/// wrapper is produced for this type, because the Java class already exists.
	/// </summary>
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/rotation/message/log/LogPacketInputMessage", DoNotGenerateAcw=true)]
	public class LogPacketInputMessage : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtMessage {

		/// <summary>
		/// Java static final int fields bound as C# constants. The values are compiled into calling
		/// code, so if the Java values change, every caller must be rebuilt.
		/// </summary>
		[Register ("TYPE_OF_DATA_POWER_ON_OFF")]
		public const int TypeOfDataPowerOnOff = 1;

		[Register ("TYPE_OF_DATA_TEMPERATURE")]
		public const int TypeOfDataTemperature = 0;

		/// <summary>
		/// Shared by every member of this class: it resolves the Java class from the given JNI name
		/// on demand and caches the method IDs looked up by the __id keys below.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/rotation/message/log/LogPacketInputMessage", typeof (LogPacketInputMessage));

		/// <summary>
		/// Raw JNI handle of the Java class; other bindings in the assembly use it when they need
		/// this class reference.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Gives the base Java.Lang.Object this class's peer member table, so inherited calls
		/// resolve against this Java class and not a parent one.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Threshold class and type let the base object tell whether the instance is exactly this
		/// bound type or a managed subclass. That choice decides whether inherited calls are
		/// dispatched virtually or nonvirtually.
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
		/// Called by the runtime to wrap a Java object that already exists. The transfer argument
		/// states whether this wrapper takes ownership of the given JNI reference.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE0060:Remove unused parameter", Justification = "Required to preserve the correct constructor for marshaling")]
		protected LogPacketInputMessage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Creates a new Java object through its ()V, no-argument constructor.
		/// </summary>
		[Register (".ctor", "()V", "")]
		public unsafe LogPacketInputMessage () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle can already be set when the Java side is activating this managed peer for
			// an object it created itself; creating a second Java object then would orphan the
			// first.
			if (Handle != IntPtr.Zero)
				return;

			// Allocates the Java object for the runtime type of this instance but does not yet run
			// its constructor.
			var local_ref = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			// TransferLocalRef hands ownership of the local reference to this wrapper, so the
			// wrapper manages and releases it; it must not be deleted separately.
			SetHandle (local_ref.Handle, JniHandleOwnership.TransferLocalRef);
			// Runs the Java ()V constructor on the allocated object. This must come after
			// SetHandle, because the constructor may call back into this peer.
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// Cached delegate for the Java-to-managed getDataP1 callback. It stays null until its
		/// handler is first requested.
		/// </summary>
		static Delegate? cb_getDataP1;
#pragma warning disable 0169
		/// <summary>
		/// Named in the getter's Register attribute. It creates the JNI-callable delegate on first
		/// use and returns the same instance afterwards, so the native method is bound to one
		/// stable delegate.
		/// </summary>
		static Delegate GetGetDataP1Handler ()
		{
			if (cb_getDataP1 == null)
				cb_getDataP1 = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetDataP1);
			return cb_getDataP1;
		}

		/// <summary>
		/// Entry point for Java calls to getDataP1 on a managed subclass. It maps the JNI this
		/// pointer to its managed peer and reads the virtual property, so a managed override
		/// supplies the value.
		/// </summary>
		static int n_GetDataP1 (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer: the JNI reference belongs to the Java caller, so the lookup must not
			// take ownership of it or release it.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Rotation.Message.Log.LogPacketInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.DataP1;
		}
#pragma warning restore 0169

		static Delegate? cb_setDataP1_I;
#pragma warning disable 0169
		static Delegate GetSetDataP1_IHandler ()
		{
			if (cb_setDataP1_I == null)
				cb_setDataP1_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetDataP1_I);
			return cb_setDataP1_I;
		}

		/// <summary>
		/// Setter counterpart of n_GetDataP1. Java passes the new int as p0, and it is assigned
		/// through the virtual property so that overrides run.
		/// </summary>
		static void n_SetDataP1_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Rotation.Message.Log.LogPacketInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.DataP1 = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Each access is a JNI call to the Java object, not a read of a managed field, so the
		/// value always comes from the Java side.
		/// </summary>
		public virtual unsafe int DataP1 {
			[Register ("getDataP1", "()I", "GetGetDataP1Handler")]
			get {
				const string __id = "getDataP1.()I";

				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			[Register ("setDataP1", "(I)V", "GetSetDataP1_IHandler")]
			set {
				const string __id = "setDataP1.(I)V";

				// One stack-allocated JNI argument slot holds the int for the (I)V signature,
				// which takes an int and returns void. No heap allocation is made per call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				// InvokeVirtualVoidMethod calls setDataP1 on the Java object and passes the int in
				// the argument slot.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		static Delegate? cb_getDataP2;
#pragma warning disable 0169
		static Delegate GetGetDataP2Handler ()
		{
			if (cb_getDataP2 == null)
				cb_getDataP2 = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetDataP2);
			return cb_getDataP2;
		}

		static int n_GetDataP2 (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Rotation.Message.Log.LogPacketInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.DataP2;
		}
#pragma warning restore 0169

		static Delegate? cb_setDataP2_I;
#pragma warning disable 0169
		static Delegate GetSetDataP2_IHandler ()
		{
			if (cb_setDataP2_I == null)
				cb_setDataP2_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetDataP2_I);
			return cb_setDataP2_I;
		}

		static void n_SetDataP2_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Rotation.Message.Log.LogPacketInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.DataP2 = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Same forwarding as DataP1, but bound to getDataP2 and setDataP2.
		/// </summary>
		public virtual unsafe int DataP2 {
			[Register ("getDataP2", "()I", "GetGetDataP2Handler")]
			get {
				const string __id = "getDataP2.()I";

				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			[Register ("setDataP2", "(I)V", "GetSetDataP2_IHandler")]
			set {
				const string __id = "setDataP2.(I)V";

				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		static Delegate? cb_getDataType;
#pragma warning disable 0169
		static Delegate GetGetDataTypeHandler ()
		{
			if (cb_getDataType == null)
				cb_getDataType = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetDataType);
			return cb_getDataType;
		}

		static int n_GetDataType (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Rotation.Message.Log.LogPacketInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.DataType;
		}
#pragma warning restore 0169

		static Delegate? cb_setDataType_I;
#pragma warning disable 0169
		static Delegate GetSetDataType_IHandler ()
		{
			if (cb_setDataType_I == null)
				cb_setDataType_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetDataType_I);
			return cb_setDataType_I;
		}

		static void n_SetDataType_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Rotation.Message.Log.LogPacketInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.DataType = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Same forwarding scheme, bound to getDataType and setDataType.
		/// </summary>
		public virtual unsafe int DataType {
			[Register ("getDataType", "()I", "GetGetDataTypeHandler")]
			get {
				const string __id = "getDataType.()I";

				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			[Register ("setDataType", "(I)V", "GetSetDataType_IHandler")]
			set {
				const string __id = "setDataType.(I)V";

				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		static Delegate? cb_getPacketNumber;
#pragma warning disable 0169
		static Delegate GetGetPacketNumberHandler ()
		{
			if (cb_getPacketNumber == null)
				cb_getPacketNumber = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetPacketNumber);
			return cb_getPacketNumber;
		}

		static int n_GetPacketNumber (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Rotation.Message.Log.LogPacketInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.PacketNumber;
		}
#pragma warning restore 0169

		static Delegate? cb_setPacketNumber_I;
#pragma warning disable 0169
		static Delegate GetSetPacketNumber_IHandler ()
		{
			if (cb_setPacketNumber_I == null)
				cb_setPacketNumber_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetPacketNumber_I);
			return cb_setPacketNumber_I;
		}

		static void n_SetPacketNumber_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Rotation.Message.Log.LogPacketInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.PacketNumber = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Same forwarding scheme, bound to getPacketNumber and setPacketNumber.
		/// </summary>
		public virtual unsafe int PacketNumber {
			[Register ("getPacketNumber", "()I", "GetGetPacketNumberHandler")]
			get {
				const string __id = "getPacketNumber.()I";

				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			[Register ("setPacketNumber", "(I)V", "GetSetPacketNumber_IHandler")]
			set {
				const string __id = "setPacketNumber.(I)V";

				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		static Delegate? cb_getTimestampP1;
#pragma warning disable 0169
		static Delegate GetGetTimestampP1Handler ()
		{
			if (cb_getTimestampP1 == null)
				cb_getTimestampP1 = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetTimestampP1);
			return cb_getTimestampP1;
		}

		static int n_GetTimestampP1 (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Rotation.Message.Log.LogPacketInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.TimestampP1;
		}
#pragma warning restore 0169

		static Delegate? cb_setTimestampP1_I;
#pragma warning disable 0169
		static Delegate GetSetTimestampP1_IHandler ()
		{
			if (cb_setTimestampP1_I == null)
				cb_setTimestampP1_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetTimestampP1_I);
			return cb_setTimestampP1_I;
		}

		static void n_SetTimestampP1_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Rotation.Message.Log.LogPacketInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.TimestampP1 = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Same forwarding scheme, bound to getTimestampP1 and setTimestampP1.
		/// </summary>
		public virtual unsafe int TimestampP1 {
			[Register ("getTimestampP1", "()I", "GetGetTimestampP1Handler")]
			get {
				const string __id = "getTimestampP1.()I";

				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			[Register ("setTimestampP1", "(I)V", "GetSetTimestampP1_IHandler")]
			set {
				const string __id = "setTimestampP1.(I)V";

				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		static Delegate? cb_getTimestampP2;
#pragma warning disable 0169
		static Delegate GetGetTimestampP2Handler ()
		{
			if (cb_getTimestampP2 == null)
				cb_getTimestampP2 = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetTimestampP2);
			return cb_getTimestampP2;
		}

		static int n_GetTimestampP2 (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Rotation.Message.Log.LogPacketInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.TimestampP2;
		}
#pragma warning restore 0169

		static Delegate? cb_setTimestampP2_I;
#pragma warning disable 0169
		static Delegate GetSetTimestampP2_IHandler ()
		{
			if (cb_setTimestampP2_I == null)
				cb_setTimestampP2_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetTimestampP2_I);
			return cb_setTimestampP2_I;
		}

		static void n_SetTimestampP2_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Rotation.Message.Log.LogPacketInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.TimestampP2 = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Same forwarding scheme, bound to getTimestampP2 and setTimestampP2. It is the last of
		/// the six int properties.
		/// </summary>
		public virtual unsafe int TimestampP2 {
			[Register ("getTimestampP2", "()I", "GetGetTimestampP2Handler")]
			get {
				const string __id = "getTimestampP2.()I";

				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			[Register ("setTimestampP2", "(I)V", "GetSetTimestampP2_IHandler")]
			set {
				const string __id = "setTimestampP2.(I)V";

				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}
	}
}
