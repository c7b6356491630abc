/*
 * Mirrors a Java sync output message through JNI. It exposes six integer properties
 * (AngleReference, DistReference, Mode, SignalOperation, SwitchMode and SyncControl), each read
 * and written through a Java getter and setter. Every property forwards to the Java object by name
 * and signature via the shared _members table, so the values live on the Java side and no managed
 * field caches them. The static n_ methods carry calls from Java back into managed overrides of
 * those properties; their delegates are built once, on first request. The constants are named
 * integer codes grouped by prefix, and the managed setters check no value against them.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync {

	/// <summary>
	/// DoNotGenerateAcw binds this type to the existing Java class instead of producing a new Java
	/// class.
	/// </summary>
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/glm100C/message/sync/SyncOutputMessage", DoNotGenerateAcw=true)]
	public class SyncOutputMessage : global::Java.Lang.Object, IMtMessage {

		/// <summary>
		/// Angle reference codes are 0, 1, 2 and 7; no constant here uses 3 to 6.
		/// </summary>
		[global::Android.Runtime.Register ("ANGLE_REFERENCE_BACK")]
		public const int AngleReferenceBack = (int) 0;

		[global::Android.Runtime.Register ("ANGLE_REFERENCE_INVALID")]
		public const int AngleReferenceInvalid = (int) 7;

		[global::Android.Runtime.Register ("ANGLE_REFERENCE_RAIL")]
		public const int AngleReferenceRail = (int) 2;

		[global::Android.Runtime.Register ("ANGLE_REFERENCE_SIDE")]
		public const int AngleReferenceSide = (int) 1;

		/// <summary>
		/// Distance reference codes cover 0 to 3 but are listed by name rather than value, so Rear
		/// (2) comes before Tripod (1).
		/// </summary>
		[global::Android.Runtime.Register ("DIST_REFERENCE_FRONT")]
		public const int DistReferenceFront = (int) 0;

		[global::Android.Runtime.Register ("DIST_REFERENCE_PIN")]
		public const int DistReferencePin = (int) 3;

		[global::Android.Runtime.Register ("DIST_REFERENCE_REAR")]
		public const int DistReferenceRear = (int) 2;

		[global::Android.Runtime.Register ("DIST_REFERENCE_TRIPOD")]
		public const int DistReferenceTripod = (int) 1;

		/// <summary>
		/// Measurement mode codes cover 0 to 11 and 14, with no constant for 12 or 13, and appear
		/// in name order rather than value order.
		/// </summary>
		[global::Android.Runtime.Register ("MEAS_MODE_ANGLE")]
		public const int MeasModeAngle = (int) 4;

		[global::Android.Runtime.Register ("MEAS_MODE_AREA")]
		public const int MeasModeArea = (int) 2;

		[global::Android.Runtime.Register ("MEAS_MODE_DOUBLE_INDIRECT_HRIGHT")]
		public const int MeasModeDoubleIndirectHright = (int) 9;

		[global::Android.Runtime.Register ("MEAS_MODE_GETSYNC")]
		public const int MeasModeGetsync = (int) 0;

		[global::Android.Runtime.Register ("MEAS_MODE_INDIRECT_HEIGHT")]
		public const int MeasModeIndirectHeight = (int) 7;

		[global::Android.Runtime.Register ("MEAS_MODE_INDIRECT_LENGTH")]
		public const int MeasModeIndirectLength = (int) 8;

		[global::Android.Runtime.Register ("MEAS_MODE_MIN_MAX")]
		public const int MeasModeMinMax = (int) 6;

		[global::Android.Runtime.Register ("MEAS_MODE_RAIL")]
		public const int MeasModeRail = (int) 5;

		[global::Android.Runtime.Register ("MEAS_MODE_SETUP")]
		public const int MeasModeSetup = (int) 11;

		[global::Android.Runtime.Register ("MEAS_MODE_SINGLE")]
		public const int MeasModeSingle = (int) 1;

		[global::Android.Runtime.Register ("MEAS_MODE_TRAPEZOID")]
		public const int MeasModeTrapezoid = (int) 14;

		[global::Android.Runtime.Register ("MEAS_MODE_VOLUME")]
		public const int MeasModeVolume = (int) 3;

		[global::Android.Runtime.Register ("MEAS_MODE_WALL_AREA")]
		public const int MeasModeWallArea = (int) 10;

		/// <summary>
		/// Autosync control and switch constants both use 0 for off and 1 for on, so a bare 0 or 1
		/// does not show which group it belongs to.
		/// </summary>
		[global::Android.Runtime.Register ("MODE_AUTOSYNC_CONTROL_OFF")]
		public const int ModeAutosyncControlOff = (int) 0;

		[global::Android.Runtime.Register ("MODE_AUTOSYNC_CONTROL_ON")]
		public const int ModeAutosyncControlOn = (int) 1;

		[global::Android.Runtime.Register ("MODE_SWITCH_OFF")]
		public const int ModeSwitchOff = (int) 0;

		[global::Android.Runtime.Register ("MODE_SWITCH_ON")]
		public const int ModeSwitchOn = (int) 1;

		[global::Android.Runtime.Register ("OPERATION_START")]
		public const int OperationStart = (int) 1;

		[global::Android.Runtime.Register ("OPERATION_STOP")]
		public const int OperationStop = (int) 0;

		/// <summary>
		/// OperationUndefined and OperationStop are both 0, so a 0 cannot tell these two apart.
		/// </summary>
		[global::Android.Runtime.Register ("OPERATION_UNDEFINED")]
		public const int OperationUndefined = (int) 0;
		/// <summary>
		/// JNI class handle taken from _members on each access.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// The base class compares ThresholdClass and ThresholdType with the runtime type when
		/// choosing how to dispatch calls.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Each method string passed to _members must be "name.signature" and match the Java
		/// declaration, or the lookup fails at call time.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("com/ixdalin/mtprotocol/glm100C/message/sync/SyncOutputMessage", typeof (SyncOutputMessage));

		/// <summary>
		/// Wraps an existing Java object; transfer decides whether this wrapper owns the reference
		/// it is handed.
		/// </summary>
		protected SyncOutputMessage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}


		static Delegate cb_getAngleReference;
#pragma warning disable 0169
		/// <summary>
		/// The delegate type in the cast must match n_GetAngleReference, which takes two IntPtr and
		/// returns int. The delegate is created once and then reused from cb_getAngleReference.
		/// </summary>
		static Delegate GetGetAngleReferenceHandler ()
		{
			if (cb_getAngleReference == null)
				cb_getAngleReference = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetAngleReference);
			return cb_getAngleReference;
		}

		/// <summary>
		/// Reads the managed property, so a managed override of AngleReference answers Java's
		/// getAngleReference call.
		/// </summary>
		static int n_GetAngleReference (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.AngleReference;
		}
#pragma warning restore 0169

		static Delegate cb_setAngleReference_I;
#pragma warning disable 0169
		/// <summary>
		/// Setter handlers use a delegate type that takes an extra int and returns nothing,
		/// matching n_SetAngleReference_I.
		/// </summary>
		static Delegate GetSetAngleReference_IHandler ()
		{
			if (cb_setAngleReference_I == null)
				cb_setAngleReference_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetAngleReference_I);
			return cb_setAngleReference_I;
		}

		/// <summary>
		/// Java keeps ownership of native__this (DoNotTransfer). The int arrives by value and is
		/// assigned through the managed setter.
		/// </summary>
		static void n_SetAngleReference_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.AngleReference = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Neither accessor holds state. Each one crosses to the Java object, so a read right after
		/// a write returns whatever the Java getter reports.
		/// </summary>
		public virtual unsafe int AngleReference {
			[Register ("getAngleReference", "()I", "GetGetAngleReferenceHandler")]
			get {
				return _members.InstanceMethods.InvokeVirtualInt32Method ("getAngleReference.()I", this, null);
			}
			[Register ("setAngleReference", "(I)V", "GetSetAngleReference_IHandler")]
			set {
				// The one int argument is stack-allocated as the JNI value that the (I)V signature
				// expects.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setAngleReference.(I)V", this, __args);
			}
		}

		static Delegate cb_getDistReference;
#pragma warning disable 0169
		static Delegate GetGetDistReferenceHandler ()
		{
			if (cb_getDistReference == null)
				cb_getDistReference = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetDistReference);
			return cb_getDistReference;
		}

		/// <summary>
		/// Routes Java's getDistReference into the managed DistReference, so an override there is
		/// what Java sees.
		/// </summary>
		static int n_GetDistReference (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DistReference;
		}
#pragma warning restore 0169

		static Delegate cb_setDistReference_I;
#pragma warning disable 0169
		static Delegate GetSetDistReference_IHandler ()
		{
			if (cb_setDistReference_I == null)
				cb_setDistReference_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetDistReference_I);
			return cb_setDistReference_I;
		}

		static void n_SetDistReference_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.DistReference = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Forwards like AngleReference. Its "getDistReference.()I" and "setDistReference.(I)V"
		/// strings must match the Register entries on the accessors.
		/// </summary>
		public virtual unsafe int DistReference {
			[Register ("getDistReference", "()I", "GetGetDistReferenceHandler")]
			get {
				return _members.InstanceMethods.InvokeVirtualInt32Method ("getDistReference.()I", this, null);
			}
			[Register ("setDistReference", "(I)V", "GetSetDistReference_IHandler")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setDistReference.(I)V", this, __args);
			}
		}

		static Delegate cb_getMode;
#pragma warning disable 0169
		static Delegate GetGetModeHandler ()
		{
			if (cb_getMode == null)
				cb_getMode = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetMode);
			return cb_getMode;
		}

		/// <summary>
		/// Java's getMode lands here and returns the managed Mode value, including any override.
		/// </summary>
		static int n_GetMode (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Mode;
		}
#pragma warning restore 0169

		static Delegate cb_setMode_I;
#pragma warning disable 0169
		static Delegate GetSetMode_IHandler ()
		{
			if (cb_setMode_I == null)
				cb_setMode_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetMode_I);
			return cb_setMode_I;
		}

		static void n_SetMode_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Mode = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Passes any int through to Java setMode unchanged; nothing on this side limits it to the
		/// listed mode codes.
		/// </summary>
		public virtual unsafe int Mode {
			[Register ("getMode", "()I", "GetGetModeHandler")]
			get {
				return _members.InstanceMethods.InvokeVirtualInt32Method ("getMode.()I", this, null);
			}
			[Register ("setMode", "(I)V", "GetSetMode_IHandler")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setMode.(I)V", this, __args);
			}
		}

		static Delegate cb_getSignalOperation;
#pragma warning disable 0169
		static Delegate GetGetSignalOperationHandler ()
		{
			if (cb_getSignalOperation == null)
				cb_getSignalOperation = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetSignalOperation);
			return cb_getSignalOperation;
		}

		static int n_GetSignalOperation (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SignalOperation;
		}
#pragma warning restore 0169

		static Delegate cb_setSignalOperation_I;
#pragma warning disable 0169
		static Delegate GetSetSignalOperation_IHandler ()
		{
			if (cb_setSignalOperation_I == null)
				cb_setSignalOperation_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetSignalOperation_I);
			return cb_setSignalOperation_I;
		}

		/// <summary>
		/// Assigns through the managed SignalOperation setter, which then calls the Java setter.
		/// </summary>
		static void n_SetSignalOperation_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SignalOperation = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Reads and writes go straight to the Java getSignalOperation and setSignalOperation
		/// methods on each access.
		/// </summary>
		public virtual unsafe int SignalOperation {
			[Register ("getSignalOperation", "()I", "GetGetSignalOperationHandler")]
			get {
				return _members.InstanceMethods.InvokeVirtualInt32Method ("getSignalOperation.()I", this, null);
			}
			[Register ("setSignalOperation", "(I)V", "GetSetSignalOperation_IHandler")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setSignalOperation.(I)V", this, __args);
			}
		}

		static Delegate cb_getSwitchMode;
#pragma warning disable 0169
		static Delegate GetGetSwitchModeHandler ()
		{
			if (cb_getSwitchMode == null)
				cb_getSwitchMode = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetSwitchMode);
			return cb_getSwitchMode;
		}

		static int n_GetSwitchMode (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SwitchMode;
		}
#pragma warning restore 0169

		static Delegate cb_setSwitchMode_I;
#pragma warning disable 0169
		static Delegate GetSetSwitchMode_IHandler ()
		{
			if (cb_setSwitchMode_I == null)
				cb_setSwitchMode_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetSwitchMode_I);
			return cb_setSwitchMode_I;
		}

		/// <summary>
		/// Called from Java's setSwitchMode, so a managed override of SwitchMode sees values that
		/// Java code writes.
		/// </summary>
		static void n_SetSwitchMode_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SwitchMode = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Same forwarding pattern; a 0 or 1 written here reaches Java as-is through
		/// setSwitchMode.(I)V.
		/// </summary>
		public virtual unsafe int SwitchMode {
			[Register ("getSwitchMode", "()I", "GetGetSwitchModeHandler")]
			get {
				return _members.InstanceMethods.InvokeVirtualInt32Method ("getSwitchMode.()I", this, null);
			}
			[Register ("setSwitchMode", "(I)V", "GetSetSwitchMode_IHandler")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setSwitchMode.(I)V", this, __args);
			}
		}

		static Delegate cb_getSyncControl;
#pragma warning disable 0169
		static Delegate GetGetSyncControlHandler ()
		{
			if (cb_getSyncControl == null)
				cb_getSyncControl = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetSyncControl);
			return cb_getSyncControl;
		}

		static int n_GetSyncControl (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SyncControl;
		}
#pragma warning restore 0169

		static Delegate cb_setSyncControl_I;
#pragma warning disable 0169
		static Delegate GetSetSyncControl_IHandler ()
		{
			if (cb_setSyncControl_I == null)
				cb_setSyncControl_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetSyncControl_I);
			return cb_setSyncControl_I;
		}

		/// <summary>
		/// Entry from Java's setSyncControl into the managed SyncControl setter.
		/// </summary>
		static void n_SetSyncControl_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SyncControl = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Last of the six forwarded properties. Its getter and setter strings pair with
		/// GetGetSyncControlHandler and GetSetSyncControl_IHandler.
		/// </summary>
		public virtual unsafe int SyncControl {
			[Register ("getSyncControl", "()I", "GetGetSyncControlHandler")]
			get {
				return _members.InstanceMethods.InvokeVirtualInt32Method ("getSyncControl.()I", this, null);
			}
			[Register ("setSyncControl", "(I)V", "GetSetSyncControl_IHandler")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setSyncControl.(I)V", this, __args);
			}
		}

		/// <summary>
		/// If Java has already created the object and activated this peer, Handle is set and no
		/// second Java object is made.
		/// </summary>
		[Register (".ctor", "()V", "")]
		public unsafe SyncOutputMessage () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// GetType() gives a managed subclass a Java peer of its own class. The handle is
			// stored before FinishCreateInstance runs the Java ()V constructor on it.
			var __rm = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}
	}
}
