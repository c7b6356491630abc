/*
 * Lets managed code read and write the fields of a Java-side measurement message through JNI, as a
 * set of int and float properties plus named integer codes. Each property getter and setter
 * forwards to the Java getter or setter of the same name, using a key made of the method name and
 * its JNI signature, which the shared static _members table resolves against the Java class. Each
 * accessor also has a cached delegate and a static n_ callback; the Android runtime uses these
 * when Java code calls an accessor that a managed subclass overrides. Values pass through
 * unchanged in both directions, and nothing here checks them against the constants.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Thermo.Message.Edct {
	/// <summary>
	/// Binds this managed type to the named Java class. DoNotGenerateAcw=true means the Java class
	/// already exists, so no Java wrapper class is produced for this type itself.
	/// </summary>
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/thermo/message/edct/EDCTInputMessage", DoNotGenerateAcw=true)]
	public class EDCTInputMessage : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtMessage {

		/// <summary>
		/// The alarm codes run from 0 to 2; with AlarmTempIrLow = 1 and AlarmTempIrOff = 0 they are
		/// the only three values defined for them here.
		/// </summary>
		[Register ("ALARM_TEMP_IR_HIGH")]
		public const int AlarmTempIrHigh = 2;

		[Register ("ALARM_TEMP_IR_LOW")]
		public const int AlarmTempIrLow = 1;

		[Register ("ALARM_TEMP_IR_OFF")]
		public const int AlarmTempIrOff = 0;

		/// <summary>
		/// Only the OK value is defined for error status, and no property in this class carries
		/// that name.
		/// </summary>
		[Register ("ERROR_STATUS_OK")]
		public const int ErrorStatusOk = 0;

		/// <summary>
		/// The mode codes are 0 to 3, but two names share 0 (ModeRequestSync and
		/// ModeSurfaceTemperature), so an int holding 0 cannot by itself tell which of the two was
		/// meant.
		/// </summary>
		[Register ("MODE_DEW_POINT")]
		public const int ModeDewPoint = 2;

		/// <summary>
		/// Same value as ModeSurfaceTemperature below; the caller must know from context which
		/// meaning applies.
		/// </summary>
		[Register ("MODE_REQUEST_SYNC")]
		public const int ModeRequestSync = 0;

		[Register ("MODE_SURFACE_TEMPERATURE")]
		public const int ModeSurfaceTemperature = 0;

		[Register ("MODE_THERMAL_BRIDGE")]
		public const int ModeThermalBridge = 1;

		[Register ("MODE_USER_DEFINED")]
		public const int ModeUserDefined = 3;

		/// <summary>
		/// Packet numbers start at 1, not 0; the four constants cover 1 through 4.
		/// </summary>
		[Register ("PACKET_NUM_1")]
		public const int PacketNum1 = 1;

		[Register ("PACKET_NUM_2")]
		public const int PacketNum2 = 2;

		[Register ("PACKET_NUM_3")]
		public const int PacketNum3 = 3;

		[Register ("PACKET_NUM_4")]
		public const int PacketNum4 = 4;

		/// <summary>
		/// Each warning pair below uses the same scheme: 0 means off and 1 means on.
		/// </summary>
		[Register ("WARNING_AMB_TEMP_STATUS_OFF")]
		public const int WarningAmbTempStatusOff = 0;

		[Register ("WARNING_AMB_TEMP_STATUS_ON")]
		public const int WarningAmbTempStatusOn = 1;

		[Register ("WARNING_DEW_POINT_STATUS_OFF")]
		public const int WarningDewPointStatusOff = 0;

		[Register ("WARNING_DEW_POINT_STATUS_ON")]
		public const int WarningDewPointStatusOn = 1;

		[Register ("WARNING_HUMIDITY_STATUS_OFF")]
		public const int WarningHumidityStatusOff = 0;

		[Register ("WARNING_HUMIDITY_STATUS_ON")]
		public const int WarningHumidityStatusOn = 1;

		/// <summary>
		/// Raw JNI class handle taken from the cached peer type. It is not a new reference, so
		/// callers must not delete it; it stays valid as long as _members holds it.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the base class this type's member table, so lookups made by shared runtime code
		/// resolve against this Java class rather than a base one.
		/// </summary>
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType let the runtime compare an instance's actual type with
		/// this declared one, to tell whether it is exactly this type or a managed subclass.
		/// </summary>
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists; transfer says whether the new wrapper takes
		/// ownership of javaReference or only borrows it.
		/// </summary>
		protected EDCTInputMessage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}


		/// <summary>
		/// Creates a new Java object through its no-argument constructor, whose JNI signature is
		/// ()V.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe EDCTInputMessage ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a handle is already attached by the time the base constructor returns, a Java
			// object exists for this instance, and creating another one would leave two Java
			// peers.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Passing GetType() rather than this class means a managed subclass gets its own
				// Java peer class instantiated, so Java calls to overridden accessors can reach
				// the subclass.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// Takes ownership of the local reference returned by the start call and keeps it
				// as this wrapper's handle; later calls rely on the handle being set.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Completes the construction begun above. It runs after SetHandle because it is
				// given this instance and works through its handle.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for the Java-to-managed getAlarms callback; null until the runtime first
		/// asks for it, then reused.
		/// </summary>
		static Delegate cb_getAlarms;
#pragma warning disable 0169
		/// <summary>
		/// Named as the connector in the Register attribute on the Alarms getter; the runtime calls
		/// it when it registers native methods for a managed subclass that overrides Alarms.
		/// </summary>
		static Delegate GetGetAlarmsHandler ()
		{
			if (cb_getAlarms == null)
				cb_getAlarms = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetAlarms);
			return cb_getAlarms;
		}

		/// <summary>
		/// Entry point when Java calls getAlarms on an object whose managed subclass overrides
		/// Alarms. Reading __this.Alarms dispatches virtually, so the override supplies the int
		/// returned to Java.
		/// </summary>
		static int n_GetAlarms (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer because native__this belongs to the current JNI call and is not owned
			// by the managed wrapper that is looked up.
			global::Com.Ixdalin.Mtprotocol.Thermo.Message.Edct.EDCTInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Thermo.Message.Edct.EDCTInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Alarms;
		}
#pragma warning restore 0169

		static Delegate cb_setAlarms_I;
#pragma warning disable 0169
		static Delegate GetSetAlarms_IHandler ()
		{
			if (cb_setAlarms_I == null)
				cb_setAlarms_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetAlarms_I);
			return cb_setAlarms_I;
		}

		/// <summary>
		/// Java-to-managed counterpart for setAlarms; p0 arrives as the raw Java int and is
		/// assigned with no range check.
		/// </summary>
		static void n_SetAlarms_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Ixdalin.Mtprotocol.Thermo.Message.Edct.EDCTInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Thermo.Message.Edct.EDCTInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Alarms = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Alarms is stored on the Java object, not in a managed field, so every read and write
		/// crosses JNI.
		/// </summary>
		public virtual unsafe int Alarms {
			[Register ("getAlarms", "()I", "GetGetAlarmsHandler")]
			get {
				// Key format is method name, a dot, then the JNI signature; "()I" means no
				// arguments and an int result. _members resolves and caches the method ID under
				// this key.
				const string __id = "getAlarms.()I";

				try {
					// Goes through the member table rather than a direct JNI call so that the
					// runtime can pick virtual or non-virtual dispatch depending on whether this
					// is a managed subclass.
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}

			[Register ("setAlarms", "(I)V", "GetSetAlarms_IHandler")]
			set {
				// "(I)V" is one int argument and no result.
				const string __id = "setAlarms.(I)V";

				try {
					// One argument slot on the stack; it only has to live for the duration of the
					// call below.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Comp1 follows the same pattern as Alarms, but its value is a float, so the delegate type
		/// and callback signature use F instead of I.
		/// </summary>
		static Delegate cb_getComp1;
#pragma warning disable 0169
		static Delegate GetGetComp1Handler ()
		{
			if (cb_getComp1 == null)
				cb_getComp1 = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_F) n_GetComp1);
			return cb_getComp1;
		}

		/// <summary>
		/// Returns the managed Comp1 value to Java, which dispatches to a subclass override if
		/// there is one.
		/// </summary>
		static float n_GetComp1 (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Thermo.Message.Edct.EDCTInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Thermo.Message.Edct.EDCTInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Comp1;
		}
#pragma warning restore 0169

		static Delegate cb_setComp1_F;
#pragma warning disable 0169
		static Delegate GetSetComp1_FHandler ()
		{
			if (cb_setComp1_F == null)
				cb_setComp1_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPF_V) n_SetComp1_F);
			return cb_setComp1_F;
		}

		static void n_SetComp1_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			global::Com.Ixdalin.Mtprotocol.Thermo.Message.Edct.EDCTInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Thermo.Message.Edct.EDCTInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Comp1 = p0;
		}
#pragma warning restore 0169

		public virtual unsafe float Comp1 {
			[Register ("getComp1", "()F", "GetGetComp1Handler")]
			get {
				// "()F" is a no-argument method returning a Java float, which maps onto a C#
				// float.
				const string __id = "getComp1.()F";

				try {
					// The Single variant of the invoke call is used because the Java return type
					// is float.
					var __rm = _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}

			[Register ("setComp1", "(F)V", "GetSetComp1_FHandler")]
			set {
				// "(F)V" takes one float and returns nothing.
				const string __id = "setComp1.(F)V";

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Comp2 mirrors Comp1 exactly, down to the float signatures; only the Java method names
		/// differ.
		/// </summary>
		static Delegate cb_getComp2;
#pragma warning disable 0169
		static Delegate GetGetComp2Handler ()
		{
			if (cb_getComp2 == null)
				cb_getComp2 = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_F) n_GetComp2);
			return cb_getComp2;
		}

		static float n_GetComp2 (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Thermo.Message.Edct.EDCTInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Thermo.Message.Edct.EDCTInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Comp2;
		}
#pragma warning restore 0169

		static Delegate cb_setComp2_F;
#pragma warning disable 0169
		static Delegate GetSetComp2_FHandler ()
		{
			if (cb_setComp2_F == null)
				cb_setComp2_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPF_V) n_SetComp2_F);
			return cb_setComp2_F;
		}

		/// <summary>
		/// The float from Java is assigned directly; NaN or infinity are not filtered here.
		/// </summary>
		static void n_SetComp2_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			global::Com.Ixdalin.Mtprotocol.Thermo.Message.Edct.EDCTInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Thermo.Message.Edct.EDCTInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Comp2 = p0;
		}
#pragma warning restore 0169

		public virtual unsafe float Comp2 {
			[Register ("getComp2", "()F", "GetGetComp2Handler")]
			get {
				const string __id = "getComp2.()F";

				try {
					// Any exception raised by the Java getter reaches the caller, since the
					// finally block does nothing.
					var __rm = _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}

			[Register ("setComp2", "(F)V", "GetSetComp2_FHandler")]
			set {
				const string __id = "setComp2.(F)V";

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// DevMode is an int accessor; the Mode constants above are plain ints, and nothing binds
		/// this property to them.
		/// </summary>
		static Delegate cb_getDevMode;
#pragma warning disable 0169
		static Delegate GetGetDevModeHandler ()
		{
			if (cb_getDevMode == null)
				cb_getDevMode = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetDevMode);
			return cb_getDevMode;
		}

		static int n_GetDevMode (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Thermo.Message.Edct.EDCTInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Thermo.Message.Edct.EDCTInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DevMode;
		}
#pragma warning restore 0169

		static Delegate cb_setDevMode_I;
#pragma warning disable 0169
		static Delegate GetSetDevMode_IHandler ()
		{
			if (cb_setDevMode_I == null)
				cb_setDevMode_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetDevMode_I);
			return cb_setDevMode_I;
		}

		/// <summary>
		/// A mode value from Java that matches no Mode constant is stored all the same.
		/// </summary>
		static void n_SetDevMode_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Ixdalin.Mtprotocol.Thermo.Message.Edct.EDCTInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Thermo.Message.Edct.EDCTInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.DevMode = p0;
		}
#pragma warning restore 0169

		public virtual unsafe int DevMode {
			[Register ("getDevMode", "()I", "GetGetDevModeHandler")]
			get {
				const string __id = "getDevMode.()I";

				try {
					// Returns the Java value as is; a result of 0 matches both ModeRequestSync and
					// ModeSurfaceTemperature.
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}

			[Register ("setDevMode", "(I)V", "GetSetDevMode_IHandler")]
			set {
				const string __id = "setDevMode.(I)V";

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// MeasID is an int accessor built on the same callback and caching pattern.
		/// </summary>
		static Delegate cb_getMeasID;
#pragma warning disable 0169
		static Delegate GetGetMeasIDHandler ()
		{
			if (cb_getMeasID == null)
				cb_getMeasID = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetMeasID);
			return cb_getMeasID;
		}

		static int n_GetMeasID (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Thermo.Message.Edct.EDCTInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Thermo.Message.Edct.EDCTInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.MeasID;
		}
#pragma warning restore 0169

		static Delegate cb_setMeasID_I;
#pragma warning disable 0169
		static Delegate GetSetMeasID_IHandler ()
		{
			if (cb_setMeasID_I == null)
				cb_setMeasID_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetMeasID_I);
			return cb_setMeasID_I;
		}

		/// <summary>
		/// Sets MeasID on the managed peer when Java calls setMeasID on an overriding subclass.
		/// </summary>
		static void n_SetMeasID_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Ixdalin.Mtprotocol.Thermo.Message.Edct.EDCTInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Thermo.Message.Edct.EDCTInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.MeasID = p0;
		}
#pragma warning restore 0169

		public virtual unsafe int MeasID {
			[Register ("getMeasID", "()I", "GetGetMeasIDHandler")]
			get {
				const string __id = "getMeasID.()I";

				try {
					// The raw Java int is returned with no mapping or range check.
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}

			[Register ("setMeasID", "(I)V", "GetSetMeasID_IHandler")]
			set {
				const string __id = "setMeasID.(I)V";

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// PacketNum is an int accessor; the PacketNum constants cover 1 to 4, but any int passes
		/// through.
		/// </summary>
		static Delegate cb_getPacketNum;
#pragma warning disable 0169
		static Delegate GetGetPacketNumHandler ()
		{
			if (cb_getPacketNum == null)
				cb_getPacketNum = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetPacketNum);
			return cb_getPacketNum;
		}

		static int n_GetPacketNum (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Thermo.Message.Edct.EDCTInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Thermo.Message.Edct.EDCTInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.PacketNum;
		}
#pragma warning restore 0169

		static Delegate cb_setPacketNum_I;
#pragma warning disable 0169
		static Delegate GetSetPacketNum_IHandler ()
		{
			if (cb_setPacketNum_I == null)
				cb_setPacketNum_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetPacketNum_I);
			return cb_setPacketNum_I;
		}

		/// <summary>
		/// A packet number of 0 or above 4 is accepted here just like any other int.
		/// </summary>
		static void n_SetPacketNum_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Ixdalin.Mtprotocol.Thermo.Message.Edct.EDCTInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Thermo.Message.Edct.EDCTInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.PacketNum = p0;
		}
#pragma warning restore 0169

		public virtual unsafe int PacketNum {
			[Register ("getPacketNum", "()I", "GetGetPacketNumHandler")]
			get {
				const string __id = "getPacketNum.()I";

				try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}

			[Register ("setPacketNum", "(I)V", "GetSetPacketNum_IHandler")]
			set {
				// Signature "(I)V": a single int argument, so one JniArgumentValue slot is enough.
				const string __id = "setPacketNum.(I)V";

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Reserved is an int accessor with the same structure as the others.
		/// </summary>
		static Delegate cb_getReserved;
#pragma warning disable 0169
		static Delegate GetGetReservedHandler ()
		{
			if (cb_getReserved == null)
				cb_getReserved = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetReserved);
			return cb_getReserved;
		}

		static int n_GetReserved (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Thermo.Message.Edct.EDCTInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Thermo.Message.Edct.EDCTInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Reserved;
		}
#pragma warning restore 0169

		static Delegate cb_setReserved_I;
#pragma warning disable 0169
		static Delegate GetSetReserved_IHandler ()
		{
			if (cb_setReserved_I == null)
				cb_setReserved_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetReserved_I);
			return cb_setReserved_I;
		}

		/// <summary>
		/// Writes the Java-supplied int through the managed property, so an override in a subclass
		/// sees it first.
		/// </summary>
		static void n_SetReserved_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Ixdalin.Mtprotocol.Thermo.Message.Edct.EDCTInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Thermo.Message.Edct.EDCTInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Reserved = p0;
		}
#pragma warning restore 0169

		public virtual unsafe int Reserved {
			[Register ("getReserved", "()I", "GetGetReservedHandler")]
			get {
				const string __id = "getReserved.()I";

				try {
					// Reads the value from the Java object every time; nothing is cached on the
					// managed side.
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}

			[Register ("setReserved", "(I)V", "GetSetReserved_IHandler")]
			set {
				const string __id = "setReserved.(I)V";

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Result is a float accessor, so it uses the _JniMarshal_PP_F and _JniMarshal_PPF_V
		/// delegate shapes, as Comp1 and Comp2 do.
		/// </summary>
		static Delegate cb_getResult;
#pragma warning disable 0169
		static Delegate GetGetResultHandler ()
		{
			if (cb_getResult == null)
				cb_getResult = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_F) n_GetResult);
			return cb_getResult;
		}

		static float n_GetResult (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Thermo.Message.Edct.EDCTInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Thermo.Message.Edct.EDCTInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Result;
		}
#pragma warning restore 0169

		static Delegate cb_setResult_F;
#pragma warning disable 0169
		static Delegate GetSetResult_FHandler ()
		{
			if (cb_setResult_F == null)
				cb_setResult_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPF_V) n_SetResult_F);
			return cb_setResult_F;
		}

		/// <summary>
		/// Stores the Java float into Result on the managed peer.
		/// </summary>
		static void n_SetResult_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			global::Com.Ixdalin.Mtprotocol.Thermo.Message.Edct.EDCTInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Thermo.Message.Edct.EDCTInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Result = p0;
		}
#pragma warning restore 0169

		public virtual unsafe float Result {
			[Register ("getResult", "()F", "GetGetResultHandler")]
			get {
				const string __id = "getResult.()F";

				try {
					// The Single variant of the invoke call matches the ()F signature in __id.
					var __rm = _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}

			[Register ("setResult", "(F)V", "GetSetResult_FHandler")]
			set {
				const string __id = "setResult.(F)V";

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// WarnAmbTemp is an int accessor; by name it pairs with the WarningAmbTempStatus
		/// constants, which are 0 and 1.
		/// </summary>
		static Delegate cb_getWarnAmbTemp;
#pragma warning disable 0169
		static Delegate GetGetWarnAmbTempHandler ()
		{
			if (cb_getWarnAmbTemp == null)
				cb_getWarnAmbTemp = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetWarnAmbTemp);
			return cb_getWarnAmbTemp;
		}

		static int n_GetWarnAmbTemp (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Thermo.Message.Edct.EDCTInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Thermo.Message.Edct.EDCTInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.WarnAmbTemp;
		}
#pragma warning restore 0169

		static Delegate cb_setWarnAmbTemp_I;
#pragma warning disable 0169
		static Delegate GetSetWarnAmbTemp_IHandler ()
		{
			if (cb_setWarnAmbTemp_I == null)
				cb_setWarnAmbTemp_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetWarnAmbTemp_I);
			return cb_setWarnAmbTemp_I;
		}

		/// <summary>
		/// Any int from Java is stored, including values other than 0 or 1.
		/// </summary>
		static void n_SetWarnAmbTemp_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Ixdalin.Mtprotocol.Thermo.Message.Edct.EDCTInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Thermo.Message.Edct.EDCTInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.WarnAmbTemp = p0;
		}
#pragma warning restore 0169

		public virtual unsafe int WarnAmbTemp {
			[Register ("getWarnAmbTemp", "()I", "GetGetWarnAmbTempHandler")]
			get {
				const string __id = "getWarnAmbTemp.()I";

				try {
					// The caller must compare the result with WarningAmbTempStatusOn or
					// WarningAmbTempStatusOff itself.
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}

			[Register ("setWarnAmbTemp", "(I)V", "GetSetWarnAmbTemp_IHandler")]
			set {
				const string __id = "setWarnAmbTemp.(I)V";

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// WarnDewPoint follows the same int pattern; by name it pairs with
		/// WarningDewPointStatusOff (0) and WarningDewPointStatusOn (1).
		/// </summary>
		static Delegate cb_getWarnDewPoint;
#pragma warning disable 0169
		static Delegate GetGetWarnDewPointHandler ()
		{
			if (cb_getWarnDewPoint == null)
				cb_getWarnDewPoint = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetWarnDewPoint);
			return cb_getWarnDewPoint;
		}

		static int n_GetWarnDewPoint (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Thermo.Message.Edct.EDCTInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Thermo.Message.Edct.EDCTInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.WarnDewPoint;
		}
#pragma warning restore 0169

		static Delegate cb_setWarnDewPoint_I;
#pragma warning disable 0169
		static Delegate GetSetWarnDewPoint_IHandler ()
		{
			if (cb_setWarnDewPoint_I == null)
				cb_setWarnDewPoint_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetWarnDewPoint_I);
			return cb_setWarnDewPoint_I;
		}

		/// <summary>
		/// Sets WarnDewPoint on the managed peer when Java calls setWarnDewPoint on an overriding
		/// subclass.
		/// </summary>
		static void n_SetWarnDewPoint_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Ixdalin.Mtprotocol.Thermo.Message.Edct.EDCTInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Thermo.Message.Edct.EDCTInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.WarnDewPoint = p0;
		}
#pragma warning restore 0169

		public virtual unsafe int WarnDewPoint {
			[Register ("getWarnDewPoint", "()I", "GetGetWarnDewPointHandler")]
			get {
				const string __id = "getWarnDewPoint.()I";

				try {
					// Returns the raw Java int, with no mapping to the status constants.
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}

			[Register ("setWarnDewPoint", "(I)V", "GetSetWarnDewPoint_IHandler")]
			set {
				const string __id = "setWarnDewPoint.(I)V";

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// WarnHumidity is the last int accessor; by name it pairs with WarningHumidityStatusOff
		/// (0) and WarningHumidityStatusOn (1).
		/// </summary>
		static Delegate cb_getWarnHumidity;
#pragma warning disable 0169
		static Delegate GetGetWarnHumidityHandler ()
		{
			if (cb_getWarnHumidity == null)
				cb_getWarnHumidity = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetWarnHumidity);
			return cb_getWarnHumidity;
		}

		static int n_GetWarnHumidity (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Thermo.Message.Edct.EDCTInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Thermo.Message.Edct.EDCTInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.WarnHumidity;
		}
#pragma warning restore 0169

		static Delegate cb_setWarnHumidity_I;
#pragma warning disable 0169
		static Delegate GetSetWarnHumidity_IHandler ()
		{
			if (cb_setWarnHumidity_I == null)
				cb_setWarnHumidity_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetWarnHumidity_I);
			return cb_setWarnHumidity_I;
		}

		/// <summary>
		/// The Java int is forwarded to the managed property unchanged.
		/// </summary>
		static void n_SetWarnHumidity_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Ixdalin.Mtprotocol.Thermo.Message.Edct.EDCTInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Thermo.Message.Edct.EDCTInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.WarnHumidity = p0;
		}
#pragma warning restore 0169

		public virtual unsafe int WarnHumidity {
			[Register ("getWarnHumidity", "()I", "GetGetWarnHumidityHandler")]
			get {
				const string __id = "getWarnHumidity.()I";

				try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}

			[Register ("setWarnHumidity", "(I)V", "GetSetWarnHumidity_IHandler")]
			set {
				const string __id = "setWarnHumidity.(I)V";

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The value is wrapped as a JNI int argument; a value outside 0 and 1 still
					// reaches the Java setter as it is.
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Shared by every accessor, constructor and class_ref. It ties the Java class name to this
		/// managed type and caches method IDs under the "name.signature" keys used above. As a
		/// static readonly field it is set once, before any member of the class is first used.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/thermo/message/edct/EDCTInputMessage", typeof (EDCTInputMessage));
	}
}
