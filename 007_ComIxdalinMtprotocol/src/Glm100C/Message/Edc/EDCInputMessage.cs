/*
 * Wraps a Java message class so managed code can create it and read or write its fields through
 * JNI. Each property forwards to a Java getter or setter found by name and signature through the
 * shared _members table. Each property also has a static callback pair that lets Java reach an
 * override in a managed subclass. The integer constants are the values the int fields use, and the
 * three static methods pass a single number to Java static methods and return what Java computes.
 */
using System;
using Android.Runtime;
using Java.Interop;
using JavaObject = Java.Lang.Object;
using JavaException = Java.Lang.Exception;
using IJavaObject = Android.Runtime.IJavaObject;

namespace Com.Ixdalin.Mtprotocol.Glm100C.Message.Edc {
	/// <summary>
	/// The Register name ties this type to its Java class, and DoNotGenerateAcw = true tells the
	/// Android build not to create a Java wrapper class for it, because the Java class already
	/// exists.
	/// </summary>
	[Register ("com/ixdalin/mtprotocol/glm100C/message/edc/EDCInputMessage", DoNotGenerateAcw = true)]
	public class EDCInputMessage : JavaObject, IMtMessage, IJavaObject, IDisposable, IJavaPeerable {
		/// <summary>
		/// Units values for ConfigUnits: 0 means metric and 1 means imperial. Neither ConfigUnits
		/// accessor checks a value against these.
		/// </summary>
		[Register ("CONFIG_UNITS_IMPERIAL")]
		public const int ConfigUnitsImperial = 1;
		[Register ("CONFIG_UNITS_METRIC")]
		public const int ConfigUnitsMetric = 0;
		/// <summary>
		/// Only the off value (0) is declared for LaserOn; any other int is passed to Java
		/// unchanged.
		/// </summary>
		[Register ("LASER_OFF")]
		public const int LaserOff = 0;
		/// <summary>
		/// MODE_ values are not numbered in declaration order, and the range has gaps. Multi-step
		/// measurements use consecutive numbers for their steps: area is 3 then 4, and volume is 5,
		/// 6, 7.
		/// </summary>
		[Register ("MODE_AREA_FINAL")]
		public const int ModeAreaFinal = 4;
		[Register ("MODE_AREA_PART_1")]
		public const int ModeAreaPart1 = 3;
		[Register ("MODE_CALCULATED_AREA_MINUS")]
		public const int ModeCalculatedAreaMinus = 19;
		[Register ("MODE_CALCULATED_AREA_PLUS")]
		public const int ModeCalculatedAreaPlus = 18;
		[Register ("MODE_CALCULATED_DISTANCE_MINUS")]
		public const int ModeCalculatedDistanceMinus = 17;
		[Register ("MODE_CALCULATED_DISTANCE_PLUS")]
		public const int ModeCalculatedDistancePlus = 16;
		[Register ("MODE_CALCULATED_VOLUME_MINUS")]
		public const int ModeCalculatedVolumeMinus = 21;
		[Register ("MODE_CALCULATED_VOLUME_PLUS")]
		public const int ModeCalculatedVolumePlus = 20;
		[Register ("MODE_CONTINUOUS_ANGLE")]
		public const int ModeContinuousAngle = 9;
		[Register ("MODE_CONTINUOUS_DISTANCE")]
		public const int ModeContinuousDistance = 2;
		[Register ("MODE_CONTINUOUS_LEVEL")]
		public const int ModeContinuousLevel = 23;
		[Register ("MODE_DOUBLE_INDIRECT_HEIGHT_FINAL")]
		public const int ModeDoubleIndirectHeightFinal = 13;
		[Register ("MODE_DOUBLE_INDIRECT_HEIGHT_PART_1")]
		public const int ModeDoubleIndirectHeightPart1 = 12;
		/// <summary>
		/// The values 57 to 63 stand apart from the measurement values 0 to 26, with nothing
		/// defined between them.
		/// </summary>
		[Register ("MODE_ERROR_RESPONSE")]
		public const int ModeErrorResponse = 63;
		[Register ("MODE_GET_LIST_ITEM_BY_INDEX")]
		public const int ModeGetListItemByIndex = 58;
		[Register ("MODE_GET_TIMESTAMP_OF_LIST_ITEM")]
		public const int ModeGetTimestampOfListItem = 57;
		[Register ("MODE_INDIRECT_HEIGHT")]
		public const int ModeIndirectHeight = 10;
		[Register ("MODE_INDIRECT_LENGTH")]
		public const int ModeIndirectLength = 11;
		[Register ("MODE_NO_ACTION")]
		public const int ModeNoAction = 0;
		[Register ("MODE_SET_ANGLE_REFERENCE")]
		public const int ModeSetAngleReference = 61;
		[Register ("MODE_SET_DEV_MODE")]
		public const int ModeSetDevMode = 60;
		[Register ("MODE_SET_DISTANCE_REFERENCE")]
		public const int ModeSetDistanceReference = 62;
		[Register ("MODE_SINGLE_ANGLE")]
		public const int ModeSingleAngle = 8;
		[Register ("MODE_SINGLE_DISTANCE")]
		public const int ModeSingleDistance = 1;
		[Register ("MODE_SINGLE_LEVEL")]
		public const int ModeSingleLevel = 22;
		[Register ("MODE_TEMPERATURE_AND_SOC")]
		public const int ModeTemperatureAndSoc = 59;
		[Register ("MODE_TRAPEZOID_FINAL")]
		public const int ModeTrapezoidFinal = 26;
		/// <summary>
		/// Trapezoid steps run 24, 25, 26, following the same part-then-final numbering as volume.
		/// </summary>
		[Register ("MODE_TRAPEZOID_PART_1")]
		public const int ModeTrapezoidPart1 = 24;
		[Register ("MODE_TRAPEZOID_PART_2")]
		public const int ModeTrapezoidPart2 = 25;
		[Register ("MODE_VOLUME_FINAL")]
		public const int ModeVolumeFinal = 7;
		[Register ("MODE_VOLUME_PART_1")]
		public const int ModeVolumePart1 = 5;
		[Register ("MODE_VOLUME_PART_2")]
		public const int ModeVolumePart2 = 6;
		[Register ("MODE_WALL_AREA_FINAL")]
		public const int ModeWallAreaFinal = 15;
		[Register ("MODE_WALL_AREA_PART_1")]
		public const int ModeWallAreaPart1 = 14;
		/// <summary>
		/// Angle edges use 0 to 2 and distance edges use 0 to 3, so the groups overlap. A RefEdge
		/// of 0 matches both RefEdgeAngleBack and RefEdgeDistanceFront, and nothing in this class
		/// tells them apart.
		/// </summary>
		[Register ("REF_EDGE_ANGLE_BACK")]
		public const int RefEdgeAngleBack = 0;
		[Register ("REF_EDGE_ANGLE_RAIL")]
		public const int RefEdgeAngleRail = 2;
		[Register ("REF_EDGE_ANGLE_SIDE")]
		public const int RefEdgeAngleSide = 1;
		[Register ("REF_EDGE_DISTANCE_FRONT")]
		public const int RefEdgeDistanceFront = 0;
		[Register ("REF_EDGE_DISTANCE_PIN")]
		public const int RefEdgeDistancePin = 3;
		[Register ("REF_EDGE_DISTANCE_REAR")]
		public const int RefEdgeDistanceRear = 2;
		[Register ("REF_EDGE_DISTANCE_TRIPOD")]
		public const int RefEdgeDistanceTripod = 1;
		/// <summary>
		/// The warning constants are on/off pairs coded as 1 and 0.
		/// </summary>
		[Register ("WARNING_BATT_STATUS_OFF")]
		public const int WarningBattStatusOff = 0;
		[Register ("WARNING_BATT_STATUS_ON")]
		public const int WarningBattStatusOn = 1;
		[Register ("WARNING_TEMP_STATUS_OFF")]
		public const int WarningTempStatusOff = 0;
		[Register ("WARNING_TEMP_STATUS_ON")]
		public const int WarningTempStatusOn = 1;

		/// <summary>
		/// One shared lookup table for the Java class. It caches the class reference and the method
		/// IDs that the property bodies resolve by their "name.(signature)" strings, so each Java
		/// method is looked up once and reused.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/glm100C/message/edc/EDCInputMessage", typeof (EDCInputMessage));

		/// <summary>
		/// Raw JNI handle of the Java class, read from the cached peer type in _members.
		/// </summary>
		internal static nint class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
		[System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
		public override JniPeerMembers JniPeerMembers {
			// Returns the shared table so that base-class code resolves members against this Java
			// class.
			get { return _members; }
		}

		[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
		[System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
		protected override nint ThresholdClass {
			// The runtime compares ThresholdClass and ThresholdType with the object's actual type.
			// It uses them to decide whether an InvokeVirtual call can dispatch normally or must
			// call this class's Java implementation directly, so that a managed subclass override
			// does not call itself in a loop.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
		[System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			// Managed type registered in _members, which is EDCInputMessage.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap a Java object that already exists; transfer says whether the
		/// wrapper takes ownership of the reference.
		/// </summary>
		protected EDCInputMessage (nint javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "()V", "")]
		public unsafe EDCInputMessage () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "()V";
			// If a handle is already attached, a Java peer already exists, so no second one is
			// created.
			if (Handle != IntPtr.Zero)
				return;
			// Passing GetType() lets a managed subclass create an instance of its own matching
			// Java type instead of always this class.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
			// Takes over the local reference returned by the creation step, so this object now
			// holds the Java peer.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			// Runs the Java constructor on the new instance. Handle must be set first, which is
			// why this call comes after SetHandle.
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		/// <summary>
		/// Delegate for the Java-to-managed getter callback, built on first use and then kept for
		/// every later request.
		/// </summary>
		static Delegate cb_getBatLowStatus;
		/// <summary>
		/// The third argument of the getter's Register attribute names this method, so the runtime
		/// calls it when it registers a managed subclass's override with Java. The same pattern
		/// repeats for every property below.
		/// </summary>
		static Delegate GetGetBatLowStatusHandler ()
		{
			if (cb_getBatLowStatus == null)
				cb_getBatLowStatus = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_I (n_GetBatLowStatus));
			return cb_getBatLowStatus;
		}

		/// <summary>
		/// Java calls this entry point when getBatLowStatus runs on an object whose Java class is
		/// backed by a managed subclass.
		/// </summary>
		static int n_GetBatLowStatus (nint jnienv, nint native__this)
		{
			// Finds the managed object for the Java reference without taking ownership of it,
			// because JNI owns native__this for the duration of the call.
			var __this = JavaObject.GetObject<EDCInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Reads through the virtual property, so a subclass override supplies the value Java
			// receives.
			return __this.BatLowStatus;
		}

		static Delegate cb_setBatLowStatus_I;
		static Delegate GetSetBatLowStatus_IHandler ()
		{
			if (cb_setBatLowStatus_I == null)
				cb_setBatLowStatus_I = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPI_V (n_SetBatLowStatus_I));
			return cb_setBatLowStatus_I;
		}

		static void n_SetBatLowStatus_I (nint jnienv, nint native__this, int p0)
		{
			var __this = JavaObject.GetObject<EDCInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Writes through the virtual property, so a subclass override sees the value Java
			// passed in.
			__this.BatLowStatus = p0;
		}

		/// <summary>
		/// Integer field read and written on the Java object; the managed side keeps no copy. A
		/// value such as WarningBattStatusOn is forwarded as given, with no range check.
		/// </summary>
		public virtual unsafe int BatLowStatus {
			[Register ("getBatLowStatus", "()I", "GetGetBatLowStatusHandler")]
			get {
				const string __id = "getBatLowStatus.()I";
				// Passing null means the Java method takes no arguments; the int it returns is
				// passed back unchanged.
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			[Register ("setBatLowStatus", "(I)V", "GetSetBatLowStatus_IHandler")]
			set {
				const string __id = "setBatLowStatus.(I)V";
				// Space for exactly one JNI argument is reserved on the stack, which avoids a heap
				// allocation for each set.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		static Delegate cb_getComp1;
		static Delegate GetGetComp1Handler ()
		{
			if (cb_getComp1 == null)
				cb_getComp1 = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_F (n_GetComp1));
			return cb_getComp1;
		}

		/// <summary>
		/// Float callbacks have the same shape as the int ones, but their delegates use the F
		/// marshal types so the JNI signature matches ()F and (F)V.
		/// </summary>
		static float n_GetComp1 (nint jnienv, nint native__this)
		{
			var __this = JavaObject.GetObject<EDCInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Comp1;
		}

		static Delegate cb_setComp1_F;
		static Delegate GetSetComp1_FHandler ()
		{
			if (cb_setComp1_F == null)
				cb_setComp1_F = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPF_V (n_SetComp1_F));
			return cb_setComp1_F;
		}

		static void n_SetComp1_F (nint jnienv, nint native__this, float p0)
		{
			var __this = JavaObject.GetObject<EDCInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Comp1 = p0;
		}

		/// <summary>
		/// First of two float fields, stored and read on the Java object. The managed property adds
		/// no conversion or rounding.
		/// </summary>
		public virtual unsafe float Comp1 {
			[Register ("getComp1", "()F", "GetGetComp1Handler")]
			get {
				const string __id = "getComp1.()F";
				return _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
			}
			[Register ("setComp1", "(F)V", "GetSetComp1_FHandler")]
			set {
				const string __id = "setComp1.(F)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		static Delegate cb_getComp2;
		static Delegate GetGetComp2Handler ()
		{
			if (cb_getComp2 == null)
				cb_getComp2 = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_F (n_GetComp2));
			return cb_getComp2;
		}

		static float n_GetComp2 (nint jnienv, nint native__this)
		{
			var __this = JavaObject.GetObject<EDCInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Comp2;
		}

		static Delegate cb_setComp2_F;
		static Delegate GetSetComp2_FHandler ()
		{
			if (cb_setComp2_F == null)
				cb_setComp2_F = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPF_V (n_SetComp2_F));
			return cb_setComp2_F;
		}

		static void n_SetComp2_F (nint jnienv, nint native__this, float p0)
		{
			var __this = JavaObject.GetObject<EDCInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Comp2 = p0;
		}

		/// <summary>
		/// Second float field, handled the same way as Comp1 through getComp2 and setComp2.
		/// </summary>
		public virtual unsafe float Comp2 {
			[Register ("getComp2", "()F", "GetGetComp2Handler")]
			get {
				const string __id = "getComp2.()F";
				return _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
			}
			[Register ("setComp2", "(F)V", "GetSetComp2_FHandler")]
			set {
				const string __id = "setComp2.(F)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		static Delegate cb_getConfigUnits;
		static Delegate GetGetConfigUnitsHandler ()
		{
			if (cb_getConfigUnits == null)
				cb_getConfigUnits = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_I (n_GetConfigUnits));
			return cb_getConfigUnits;
		}

		static int n_GetConfigUnits (nint jnienv, nint native__this)
		{
			var __this = JavaObject.GetObject<EDCInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ConfigUnits;
		}

		static Delegate cb_setConfigUnits_I;
		static Delegate GetSetConfigUnits_IHandler ()
		{
			if (cb_setConfigUnits_I == null)
				cb_setConfigUnits_I = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPI_V (n_SetConfigUnits_I));
			return cb_setConfigUnits_I;
		}

		static void n_SetConfigUnits_I (nint jnienv, nint native__this, int p0)
		{
			var __this = JavaObject.GetObject<EDCInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ConfigUnits = p0;
		}

		/// <summary>
		/// Units setting stored on the Java object; ConfigUnitsMetric (0) and ConfigUnitsImperial
		/// (1) are the declared values.
		/// </summary>
		public virtual unsafe int ConfigUnits {
			[Register ("getConfigUnits", "()I", "GetGetConfigUnitsHandler")]
			get {
				const string __id = "getConfigUnits.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			[Register ("setConfigUnits", "(I)V", "GetSetConfigUnits_IHandler")]
			set {
				const string __id = "setConfigUnits.(I)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		static Delegate cb_getDevMode;
		static Delegate GetGetDevModeHandler ()
		{
			if (cb_getDevMode == null)
				cb_getDevMode = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_I (n_GetDevMode));
			return cb_getDevMode;
		}

		static int n_GetDevMode (nint jnienv, nint native__this)
		{
			var __this = JavaObject.GetObject<EDCInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DevMode;
		}

		static Delegate cb_setDevMode_I;
		static Delegate GetSetDevMode_IHandler ()
		{
			if (cb_setDevMode_I == null)
				cb_setDevMode_I = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPI_V (n_SetDevMode_I));
			return cb_setDevMode_I;
		}

		static void n_SetDevMode_I (nint jnienv, nint native__this, int p0)
		{
			var __this = JavaObject.GetObject<EDCInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.DevMode = p0;
		}

		/// <summary>
		/// Integer field stored on the Java object. The class also declares ModeSetDevMode (60)
		/// among the mode values.
		/// </summary>
		public virtual unsafe int DevMode {
			[Register ("getDevMode", "()I", "GetGetDevModeHandler")]
			get {
				const string __id = "getDevMode.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			[Register ("setDevMode", "(I)V", "GetSetDevMode_IHandler")]
			set {
				const string __id = "setDevMode.(I)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		static Delegate cb_getLaserOn;
		static Delegate GetGetLaserOnHandler ()
		{
			if (cb_getLaserOn == null)
				cb_getLaserOn = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_I (n_GetLaserOn));
			return cb_getLaserOn;
		}

		static int n_GetLaserOn (nint jnienv, nint native__this)
		{
			var __this = JavaObject.GetObject<EDCInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.LaserOn;
		}

		static Delegate cb_setLaserOn_I;
		static Delegate GetSetLaserOn_IHandler ()
		{
			if (cb_setLaserOn_I == null)
				cb_setLaserOn_I = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPI_V (n_SetLaserOn_I));
			return cb_setLaserOn_I;
		}

		static void n_SetLaserOn_I (nint jnienv, nint native__this, int p0)
		{
			var __this = JavaObject.GetObject<EDCInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.LaserOn = p0;
		}

		/// <summary>
		/// Integer field stored on the Java object. LaserOff (0) is the only declared constant for
		/// it.
		/// </summary>
		public virtual unsafe int LaserOn {
			[Register ("getLaserOn", "()I", "GetGetLaserOnHandler")]
			get {
				const string __id = "getLaserOn.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			[Register ("setLaserOn", "(I)V", "GetSetLaserOn_IHandler")]
			set {
				const string __id = "setLaserOn.(I)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		static Delegate cb_getMeasID;
		static Delegate GetGetMeasIDHandler ()
		{
			if (cb_getMeasID == null)
				cb_getMeasID = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_I (n_GetMeasID));
			return cb_getMeasID;
		}

		static int n_GetMeasID (nint jnienv, nint native__this)
		{
			var __this = JavaObject.GetObject<EDCInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.MeasID;
		}

		static Delegate cb_setMeasID_I;
		static Delegate GetSetMeasID_IHandler ()
		{
			if (cb_setMeasID_I == null)
				cb_setMeasID_I = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPI_V (n_SetMeasID_I));
			return cb_setMeasID_I;
		}

		static void n_SetMeasID_I (nint jnienv, nint native__this, int p0)
		{
			var __this = JavaObject.GetObject<EDCInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.MeasID = p0;
		}

		/// <summary>
		/// Integer field stored on the Java object and forwarded to Java as is. The mode constants
		/// appear to belong to this field, but nothing here enforces that.
		/// </summary>
		public virtual unsafe int MeasID {
			[Register ("getMeasID", "()I", "GetGetMeasIDHandler")]
			get {
				const string __id = "getMeasID.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			[Register ("setMeasID", "(I)V", "GetSetMeasID_IHandler")]
			set {
				const string __id = "setMeasID.(I)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		static Delegate cb_getRefEdge;
		static Delegate GetGetRefEdgeHandler ()
		{
			if (cb_getRefEdge == null)
				cb_getRefEdge = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_I (n_GetRefEdge));
			return cb_getRefEdge;
		}

		static int n_GetRefEdge (nint jnienv, nint native__this)
		{
			var __this = JavaObject.GetObject<EDCInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.RefEdge;
		}

		static Delegate cb_setRefEdge_I;
		static Delegate GetSetRefEdge_IHandler ()
		{
			if (cb_setRefEdge_I == null)
				cb_setRefEdge_I = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPI_V (n_SetRefEdge_I));
			return cb_setRefEdge_I;
		}

		static void n_SetRefEdge_I (nint jnienv, nint native__this, int p0)
		{
			var __this = JavaObject.GetObject<EDCInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.RefEdge = p0;
		}

		/// <summary>
		/// Integer field stored on the Java object. Its value is read against either the
		/// RefEdgeAngle or the RefEdgeDistance group of constants, which overlap.
		/// </summary>
		public virtual unsafe int RefEdge {
			[Register ("getRefEdge", "()I", "GetGetRefEdgeHandler")]
			get {
				const string __id = "getRefEdge.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			[Register ("setRefEdge", "(I)V", "GetSetRefEdge_IHandler")]
			set {
				const string __id = "setRefEdge.(I)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		static Delegate cb_getResult;
		static Delegate GetGetResultHandler ()
		{
			if (cb_getResult == null)
				cb_getResult = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_F (n_GetResult));
			return cb_getResult;
		}

		static float n_GetResult (nint jnienv, nint native__this)
		{
			var __this = JavaObject.GetObject<EDCInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Result;
		}

		static Delegate cb_setResult_F;
		static Delegate GetSetResult_FHandler ()
		{
			if (cb_setResult_F == null)
				cb_setResult_F = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPF_V (n_SetResult_F));
			return cb_setResult_F;
		}

		static void n_SetResult_F (nint jnienv, nint native__this, float p0)
		{
			var __this = JavaObject.GetObject<EDCInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Result = p0;
		}

		/// <summary>
		/// Float field stored on the Java object. Java-side code sets it in callbacks through
		/// n_SetResult_F, and managed code reads it through getResult.
		/// </summary>
		public virtual unsafe float Result {
			[Register ("getResult", "()F", "GetGetResultHandler")]
			get {
				const string __id = "getResult.()F";
				return _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
			}
			[Register ("setResult", "(F)V", "GetSetResult_FHandler")]
			set {
				const string __id = "setResult.(F)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		static Delegate cb_getStatus;
		static Delegate GetGetStatusHandler ()
		{
			if (cb_getStatus == null)
				cb_getStatus = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_I (n_GetStatus));
			return cb_getStatus;
		}

		static int n_GetStatus (nint jnienv, nint native__this)
		{
			var __this = JavaObject.GetObject<EDCInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Status;
		}

		static Delegate cb_setStatus_I;
		static Delegate GetSetStatus_IHandler ()
		{
			if (cb_setStatus_I == null)
				cb_setStatus_I = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPI_V (n_SetStatus_I));
			return cb_setStatus_I;
		}

		static void n_SetStatus_I (nint jnienv, nint native__this, int p0)
		{
			var __this = JavaObject.GetObject<EDCInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Status = p0;
		}

		/// <summary>
		/// Integer field stored on the Java object. No constant in this class is declared for it.
		/// </summary>
		public virtual unsafe int Status {
			[Register ("getStatus", "()I", "GetGetStatusHandler")]
			get {
				const string __id = "getStatus.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			[Register ("setStatus", "(I)V", "GetSetStatus_IHandler")]
			set {
				const string __id = "setStatus.(I)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		static Delegate cb_getTempStatus;
		static Delegate GetGetTempStatusHandler ()
		{
			if (cb_getTempStatus == null)
				cb_getTempStatus = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_I (n_GetTempStatus));
			return cb_getTempStatus;
		}

		static int n_GetTempStatus (nint jnienv, nint native__this)
		{
			var __this = JavaObject.GetObject<EDCInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.TempStatus;
		}

		static Delegate cb_setTempStatus_I;
		static Delegate GetSetTempStatus_IHandler ()
		{
			if (cb_setTempStatus_I == null)
				cb_setTempStatus_I = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPI_V (n_SetTempStatus_I));
			return cb_setTempStatus_I;
		}

		static void n_SetTempStatus_I (nint jnienv, nint native__this, int p0)
		{
			var __this = JavaObject.GetObject<EDCInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.TempStatus = p0;
		}

		/// <summary>
		/// Integer field stored on the Java object. WarningTempStatusOff (0) and
		/// WarningTempStatusOn (1) are the declared values.
		/// </summary>
		public virtual unsafe int TempStatus {
			[Register ("getTempStatus", "()I", "GetGetTempStatusHandler")]
			get {
				const string __id = "getTempStatus.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			[Register ("setTempStatus", "(I)V", "GetSetTempStatus_IHandler")]
			set {
				const string __id = "setTempStatus.(I)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Static call into Java: it takes a float and returns an int. How the float becomes an int
		/// is decided on the Java side, not here.
		/// </summary>
		[Register ("mtCastFromFloatToInt", "(F)I", "")]
		public static unsafe int MtCastFromFloatToInt (float p0)
		{
			const string __id = "mtCastFromFloatToInt.(F)I";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			// Static methods run through StaticMethods with no instance, so they work without
			// creating an EDCInputMessage.
			return _members.StaticMethods.InvokeInt32Method (__id, __args);
		}

		/// <summary>
		/// Passes one int mode value to a Java static method and returns the int it produces. This
		/// method adds no mapping or check of its own.
		/// </summary>
		[Register ("turnEDCModeToSyncMode", "(I)I", "")]
		public static unsafe int TurnEDCModeToSyncMode (int p0)
		{
			const string __id = "turnEDCModeToSyncMode.(I)I";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			return _members.StaticMethods.InvokeInt32Method (__id, __args);
		}

		/// <summary>
		/// Calls a separate Java static method that converts in the other direction. The two calls
		/// are not checked to undo each other on the managed side.
		/// </summary>
		[Register ("turnSyncModeToEDCMode", "(I)I", "")]
		public static unsafe int TurnSyncModeToEDCMode (int p0)
		{
			const string __id = "turnSyncModeToEDCMode.(I)I";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			return _members.StaticMethods.InvokeInt32Method (__id, __args);
		}
	}
}
