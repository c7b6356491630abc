/*
 * Exposes a Java message class to C# as a managed peer: static constants mirror the Java class's
 * integer codes, and each instance property forwards a get or set across JNI to the matching Java
 * getter or setter. All calls go through the one static _members table, which looks up and caches
 * the Java class and method IDs by name plus JNI signature. When a managed subclass overrides a
 * property, the direction reverses: Java calls a native n_ method, which finds the managed peer
 * and reads or writes the overridden property. The Register attribute on each accessor names a
 * Get…Handler method, and each handler lazily builds and caches the delegate for its n_ method.
 * Values pass through unchanged in managed code; nothing here checks them against the constants.
 */
using Android.Runtime;
using Java.Interop;
using System;

namespace Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync
{

	/// <summary>
	/// DoNotGenerateAcw = true means no Java wrapper class is produced for this type; it binds the
	/// existing Java class with this JNI name, and the same name string appears again in _members,
	/// so the two must stay equal.
	/// </summary>
	[global::Android.Runtime.RegisterAttribute("com/ixdalin/mtprotocol/glm100C/message/sync/SyncInputMessage", DoNotGenerateAcw = true)]
	public class SyncInputMessage : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtMessage
	{
		// Metadata.xml XPath class reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.sync']/class[@name='SyncInputMessage']"
		[Register("ANGLE_REFERENCE_BACK")]
		public const int AngleReferenceBack = 0;

		/// <summary>
		/// The AngleReference codes are 0 back, 1 side, 2 rail and 3 invalid. Like every const
		/// here, they are compiled into calling assemblies, so if the Java values change, callers
		/// must be rebuilt to see the change.
		/// </summary>
		[Register("ANGLE_REFERENCE_INVALID")]
		public const int AngleReferenceInvalid = 3;

		/// <summary>
		/// Each Register string keeps the Java field's exact spelling, while the C# name is the
		/// converted form; the two are linked only by this attribute.
		/// </summary>
		[Register("ANGLE_REFERENCE_RAIL")]
		public const int AngleReferenceRail = 2;

		[Register("ANGLE_REFERENCE_SIDE")]
		public const int AngleReferenceSide = 1;

		/// <summary>
		/// The CalcIndicator codes run 0 ignore, 1 plus, 2 minus, 3 plus-equal and 4 minus-equal;
		/// the "equal" variants take the two highest values.
		/// </summary>
		[Register("CALCIND_IGNORE")]
		public const int CalcindIgnore = 0;

		[Register("CALCIND_MINUS")]
		public const int CalcindMinus = 2;

		/// <summary>
		/// The Java field name ends in an underscore that the C# name drops; the attribute must
		/// keep the Java spelling for the mapping to hold.
		/// </summary>
		[Register("CALCIND_MINUS_EQUAL_")]
		public const int CalcindMinusEqual = 4;

		[Register("CALCIND_PLUS")]
		public const int CalcindPlus = 1;

		[Register("CALCIND_PLUS_EQUAL_")]
		public const int CalcindPlusEqual = 3;

		/// <summary>
		/// The ConfigUnits codes are 0 metric and 1 imperial; the property itself is a plain int,
		/// so any other value also passes through.
		/// </summary>
		[Register("CONFIG_UNITS_IMPERIAL")]
		public const int ConfigUnitsImperial = 1;

		[Register("CONFIG_UNITS_METRIC")]
		public const int ConfigUnitsMetric = 0;

		/// <summary>
		/// The DistReference codes are 0 front, 1 tripod, 2 rear and 3 pin, in a separate 0–3 range
		/// from the AngleReference codes.
		/// </summary>
		[Register("DIST_REFERENCE_FRONT")]
		public const int DistReferenceFront = 0;

		[Register("DIST_REFERENCE_PIN")]
		public const int DistReferencePin = 3;

		[Register("DIST_REFERENCE_REAR")]
		public const int DistReferenceRear = 2;

		[Register("DIST_REFERENCE_TRIPOD")]
		public const int DistReferenceTripod = 1;

		/// <summary>
		/// The Mode codes run from 1 to 14 with no 0 defined, and they are listed by name, not by
		/// value: Single is 1, Area 2, Volume 3, Angle 4, Rail 5, MinMax 6 and so on, up to
		/// Trapezoid at 14.
		/// </summary>
		[Register("MEAS_MODE_ANGLE")]
		public const int MeasModeAngle = 4;

		[Register("MEAS_MODE_AREA")]
		public const int MeasModeArea = 2;

		/// <summary>
		/// Calibration is 12 and MeasList is 13, placed between Setup (11) and Trapezoid (14) in
		/// value order.
		/// </summary>
		[Register("MEAS_MODE_CALIBRATION")]
		public const int MeasModeCalibration = 12;

		/// <summary>
		/// MeasModeDoubleIndirectHright keeps the same spelling as its Java field, so renaming it
		/// in C# alone would not break the JNI link but would break C# callers.
		/// </summary>
		[Register("MEAS_MODE_DOUBLE_INDIRECT_HRIGHT")]
		public const int MeasModeDoubleIndirectHright = 9;

		[Register("MEAS_MODE_INDIRECT_HEIGHT")]
		public const int MeasModeIndirectHeight = 7;

		[Register("MEAS_MODE_INDIRECT_LENGTH")]
		public const int MeasModeIndirectLength = 8;

		[Register("MEAS_MODE_MEAS_LIST")]
		public const int MeasModeMeasList = 13;

		[Register("MEAS_MODE_MIN_MAX")]
		public const int MeasModeMinMax = 6;

		[Register("MEAS_MODE_RAIL")]
		public const int MeasModeRail = 5;

		[Register("MEAS_MODE_SETUP")]
		public const int MeasModeSetup = 11;

		[Register("MEAS_MODE_SINGLE")]
		public const int MeasModeSingle = 1;

		[Register("MEAS_MODE_TRAPEZOID")]
		public const int MeasModeTrapezoid = 14;

		[Register("MEAS_MODE_VOLUME")]
		public const int MeasModeVolume = 3;

		[Register("MEAS_MODE_WALL_AREA")]
		public const int MeasModeWallArea = 10;

		/// <summary>
		/// The operation codes are 0 stop and 1 start.
		/// </summary>
		[Register("OPERATION_START")]
		public const int OperationStart = 1;

		[Register("OPERATION_STOP")]
		public const int OperationStop = 0;
		/// <summary>
		/// Returns the raw JNI class handle, read from the shared _members on each call; it stays
		/// valid for the life of _members and is not a per-instance value.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returns the shared member table, so the base Java.Lang.Object routes its own JNI lookups
		/// through the same cached class and method IDs as the properties below.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Both threshold values resolve through _members, so they always describe this bound
		/// class, even when the runtime object is a managed subclass.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Returns the managed type that _members was built with, which is SyncInputMessage itself
		/// and not GetType().
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when the runtime wraps a Java object that already exists; the transfer flag says
		/// whether this peer takes over the incoming reference or only copies it.
		/// </summary>
		protected SyncInputMessage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		/// <summary>
		/// Creates a fresh Java object through its no-argument constructor, whose JNI signature is
		/// "()V".
		/// </summary>
		[global::Android.Runtime.RegisterAttribute(".ctor", "()V", "")]
		public unsafe SyncInputMessage () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The handle is already set when the Java side created the object first and is now
			// building its managed peer; calling the Java constructor again would create a second
			// object, so the method stops here.
			if (Handle != IntPtr.Zero)
				return;

			{
				// Passing GetType() lets a managed subclass get an instance of its own Java class,
				// not of this base class; the returned value holds a local JNI reference.
				var __rm = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// The handle is set before the constructor runs, so the peer is registered by the
				// time Java code in the constructor calls back into managed overrides;
				// TransferLocalRef lets the peer take over the local reference instead of leaking
				// it.
				SetHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java "()V" constructor on the object allocated by StartCreateInstance;
				// the three steps must stay in this order.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			}
		}

		/// <summary>
		/// Java calls this through JNI when a managed subclass overrides Angle; jnienv is the
		/// calling thread's JNI environment and native__this is the Java object.
		/// </summary>
		static float n_GetAngle (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer is used because the JNI caller still owns native__this; the "!"
			// assumes a managed peer always exists for an object that reached this callback.
			global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Reading through the virtual property runs the subclass override, not the base getter
			// that would call back into Java.
			return __this.Angle;
		}

		/// <summary>
		/// The float p0 arrives already unpacked by JNI and is written through the virtual setter,
		/// so the override sees it unchanged.
		/// </summary>
		static void n_SetAngle_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Angle = p0;
		}
		/// <summary>
		/// Cache for the getter delegate. It is read only by name through the Register attribute's
		/// handler string, so warning 0169 (field never used) is switched off around each handler.
		/// </summary>
		static Delegate? cb_getAngle;
#pragma warning disable 0169
		/// <summary>
		/// Its name matches the third argument of the getAngle Register attribute; renaming either
		/// one breaks the Java-to-managed link without a compile error.
		/// </summary>
		static Delegate GetGetAngleHandler ()
		{
			// The delegate is built on first request and reused after that; CreateDelegate wraps
			// n_GetAngle so that managed exceptions are handled at the JNI boundary. The cast type
			// is the marshal signature: two pointers, returning a float.
			if (cb_getAngle == null)
				cb_getAngle = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_F) n_GetAngle);
			return cb_getAngle;
		}
#pragma warning restore 0169
		/// <summary>
		/// Cache for the setter delegate, filled by GetSetAngle_FHandler on first use.
		/// </summary>
		static Delegate? cb_setAngle_F;
#pragma warning disable 0169
		static Delegate GetSetAngle_FHandler ()
		{
			// _JniMarshal_PPF_V takes the two JNI pointers plus one float and returns void,
			// matching the setAngle "(F)V" signature.
			if (cb_setAngle_F == null)
				cb_setAngle_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPF_V) n_SetAngle_F);
			return cb_setAngle_F;
		}
#pragma warning restore 0169

		/// <summary>
		/// Int-valued callback for an overridden AngleReference; it follows the same steps as
		/// n_GetAngle, with an int return.
		/// </summary>
		static int n_GetAngleReference (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.AngleReference;
		}

		/// <summary>
		/// Writes the raw int into AngleReference with no check against the AngleReference
		/// constants; for example, 7 is passed on as 7.
		/// </summary>
		static void n_SetAngleReference_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.AngleReference = p0;
		}
		static Delegate? cb_getAngleReference;
#pragma warning disable 0169
		/// <summary>
		/// Named in the getAngleReference Register attribute; it caches a _JniMarshal_PP_I delegate
		/// (two pointers, returning an int).
		/// </summary>
		static Delegate GetGetAngleReferenceHandler ()
		{
			if (cb_getAngleReference == null)
				cb_getAngleReference = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetAngleReference);
			return cb_getAngleReference;
		}
#pragma warning restore 0169
		static Delegate? cb_setAngleReference_I;
#pragma warning disable 0169
		static Delegate GetSetAngleReference_IHandler ()
		{
			// _JniMarshal_PPI_V matches the "(I)V" setter signature: two JNI pointers plus one
			// int, returning void.
			if (cb_setAngleReference_I == null)
				cb_setAngleReference_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetAngleReference_I);
			return cb_setAngleReference_I;
		}
#pragma warning restore 0169

		/// <summary>
		/// Callback for an overridden CalcIndicator, reached only through
		/// GetGetCalcIndicatorHandler.
		/// </summary>
		static int n_GetCalcIndicator (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.CalcIndicator;
		}

		/// <summary>
		/// Forwards p0 unchecked, so values outside the 0–4 CalcIndicator codes also reach the
		/// override.
		/// </summary>
		static void n_SetCalcIndicator_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.CalcIndicator = p0;
		}
		static Delegate? cb_getCalcIndicator;
#pragma warning disable 0169
		static Delegate GetGetCalcIndicatorHandler ()
		{
			// Lazy creation means two threads asking at once can each build a delegate; the later
			// assignment wins, and both wrap the same method.
			if (cb_getCalcIndicator == null)
				cb_getCalcIndicator = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetCalcIndicator);
			return cb_getCalcIndicator;
		}
#pragma warning restore 0169
		static Delegate? cb_setCalcIndicator_I;
#pragma warning disable 0169
		static Delegate GetSetCalcIndicator_IHandler ()
		{
			if (cb_setCalcIndicator_I == null)
				cb_setCalcIndicator_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetCalcIndicator_I);
			return cb_setCalcIndicator_I;
		}
#pragma warning restore 0169

		/// <summary>
		/// Callback for an overridden ConfigUnits; it resolves the peer the same way as the other
		/// n_ getters.
		/// </summary>
		static int n_GetConfigUnits (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.ConfigUnits;
		}

		/// <summary>
		/// Stores whatever int Java passes, including codes other than 0 and 1.
		/// </summary>
		static void n_SetConfigUnits_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.ConfigUnits = p0;
		}
		static Delegate? cb_getConfigUnits;
#pragma warning disable 0169
		static Delegate GetGetConfigUnitsHandler ()
		{
			if (cb_getConfigUnits == null)
				cb_getConfigUnits = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetConfigUnits);
			return cb_getConfigUnits;
		}
#pragma warning restore 0169
		static Delegate? cb_setConfigUnits_I;
#pragma warning disable 0169
		static Delegate GetSetConfigUnits_IHandler ()
		{
			if (cb_setConfigUnits_I == null)
				cb_setConfigUnits_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetConfigUnits_I);
			return cb_setConfigUnits_I;
		}
#pragma warning restore 0169

		/// <summary>
		/// Callback for an overridden DistReference getter.
		/// </summary>
		static int n_GetDistReference (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.DistReference;
		}

		/// <summary>
		/// Callback for an overridden DistReference setter; p0 is not checked against the 0–3
		/// codes.
		/// </summary>
		static void n_SetDistReference_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.DistReference = p0;
		}
		static Delegate? cb_getDistReference;
#pragma warning disable 0169
		static Delegate GetGetDistReferenceHandler ()
		{
			// Int getter delegate, cached in cb_getDistReference after its first creation.
			if (cb_getDistReference == null)
				cb_getDistReference = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetDistReference);
			return cb_getDistReference;
		}
#pragma warning restore 0169
		static Delegate? cb_setDistReference_I;
#pragma warning disable 0169
		static Delegate GetSetDistReference_IHandler ()
		{
			if (cb_setDistReference_I == null)
				cb_setDistReference_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetDistReference_I);
			return cb_setDistReference_I;
		}
#pragma warning restore 0169

		/// <summary>
		/// The three Distance properties are independent floats; each one has its own callback,
		/// delegate cache and handler.
		/// </summary>
		static float n_GetDistance1 (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Distance1;
		}

		/// <summary>
		/// Float setter callback for Distance1; the value is copied as a JNI float with no
		/// conversion.
		/// </summary>
		static void n_SetDistance1_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Distance1 = p0;
		}
		static Delegate? cb_getDistance1;
#pragma warning disable 0169
		static Delegate GetGetDistance1Handler ()
		{
			// Uses the float-returning marshal type, because the Register signature for
			// getDistance1 is "()F".
			if (cb_getDistance1 == null)
				cb_getDistance1 = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_F) n_GetDistance1);
			return cb_getDistance1;
		}
#pragma warning restore 0169
		static Delegate? cb_setDistance1_F;
#pragma warning disable 0169
		static Delegate GetSetDistance1_FHandler ()
		{
			if (cb_setDistance1_F == null)
				cb_setDistance1_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPF_V) n_SetDistance1_F);
			return cb_setDistance1_F;
		}
#pragma warning restore 0169

		/// <summary>
		/// Callback for an overridden Distance2 getter.
		/// </summary>
		static float n_GetDistance2 (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Distance2;
		}

		/// <summary>
		/// Callback for an overridden Distance2 setter.
		/// </summary>
		static void n_SetDistance2_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Distance2 = p0;
		}
		static Delegate? cb_getDistance2;
#pragma warning disable 0169
		static Delegate GetGetDistance2Handler ()
		{
			// Cached the same way as the Distance1 getter delegate.
			if (cb_getDistance2 == null)
				cb_getDistance2 = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_F) n_GetDistance2);
			return cb_getDistance2;
		}
#pragma warning restore 0169
		static Delegate? cb_setDistance2_F;
#pragma warning disable 0169
		static Delegate GetSetDistance2_FHandler ()
		{
			if (cb_setDistance2_F == null)
				cb_setDistance2_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPF_V) n_SetDistance2_F);
			return cb_setDistance2_F;
		}
#pragma warning restore 0169

		/// <summary>
		/// Callback for an overridden Distance3 getter.
		/// </summary>
		static float n_GetDistance3 (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Distance3;
		}

		/// <summary>
		/// Callback for an overridden Distance3 setter.
		/// </summary>
		static void n_SetDistance3_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Distance3 = p0;
		}
		static Delegate? cb_getDistance3;
#pragma warning disable 0169
		static Delegate GetGetDistance3Handler ()
		{
			// Float getter delegate for Distance3, created once and then reused.
			if (cb_getDistance3 == null)
				cb_getDistance3 = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_F) n_GetDistance3);
			return cb_getDistance3;
		}
#pragma warning restore 0169
		static Delegate? cb_setDistance3_F;
#pragma warning disable 0169
		static Delegate GetSetDistance3_FHandler ()
		{
			if (cb_setDistance3_F == null)
				cb_setDistance3_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPF_V) n_SetDistance3_F);
			return cb_setDistance3_F;
		}
#pragma warning restore 0169

		/// <summary>
		/// Errors is carried as a single int; this class does not split or read its bits.
		/// </summary>
		static int n_GetErrors (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Errors;
		}

		/// <summary>
		/// Writes the int that Java supplied into Errors.
		/// </summary>
		static void n_SetErrors_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Errors = p0;
		}
		static Delegate? cb_getErrors;
#pragma warning disable 0169
		static Delegate GetGetErrorsHandler ()
		{
			// Int getter delegate for Errors.
			if (cb_getErrors == null)
				cb_getErrors = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetErrors);
			return cb_getErrors;
		}
#pragma warning restore 0169
		static Delegate? cb_setErrors_I;
#pragma warning disable 0169
		static Delegate GetSetErrors_IHandler ()
		{
			if (cb_setErrors_I == null)
				cb_setErrors_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetErrors_I);
			return cb_setErrors_I;
		}
#pragma warning restore 0169

		/// <summary>
		/// LaserOn is an int, not a bool, so the callback returns the raw value.
		/// </summary>
		static int n_GetLaserOn (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.LaserOn;
		}

		/// <summary>
		/// Any int, not only 0 or 1, is passed on to the LaserOn override.
		/// </summary>
		static void n_SetLaserOn_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.LaserOn = p0;
		}
		static Delegate? cb_getLaserOn;
#pragma warning disable 0169
		static Delegate GetGetLaserOnHandler ()
		{
			// Int getter delegate for LaserOn.
			if (cb_getLaserOn == null)
				cb_getLaserOn = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetLaserOn);
			return cb_getLaserOn;
		}
#pragma warning restore 0169
		static Delegate? cb_setLaserOn_I;
#pragma warning disable 0169
		static Delegate GetSetLaserOn_IHandler ()
		{
			if (cb_setLaserOn_I == null)
				cb_setLaserOn_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetLaserOn_I);
			return cb_setLaserOn_I;
		}
#pragma warning restore 0169

		/// <summary>
		/// Callback for an overridden MeasListIndex getter.
		/// </summary>
		static int n_GetMeasListIndex (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.MeasListIndex;
		}

		/// <summary>
		/// Passes the index through with no range check in managed code.
		/// </summary>
		static void n_SetMeasListIndex_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.MeasListIndex = p0;
		}
		static Delegate? cb_getMeasListIndex;
#pragma warning disable 0169
		static Delegate GetGetMeasListIndexHandler ()
		{
			// Int getter delegate for MeasListIndex.
			if (cb_getMeasListIndex == null)
				cb_getMeasListIndex = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetMeasListIndex);
			return cb_getMeasListIndex;
		}
#pragma warning restore 0169
		static Delegate? cb_setMeasListIndex_I;
#pragma warning disable 0169
		static Delegate GetSetMeasListIndex_IHandler ()
		{
			if (cb_setMeasListIndex_I == null)
				cb_setMeasListIndex_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetMeasListIndex_I);
			return cb_setMeasListIndex_I;
		}
#pragma warning restore 0169

		/// <summary>
		/// Mode returns one of the MeasMode codes or any other int the Java side holds.
		/// </summary>
		static int n_GetMode (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Mode;
		}

		/// <summary>
		/// No check against the 1–14 MeasMode codes; 0 is forwarded like any other value.
		/// </summary>
		static void n_SetMode_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Mode = p0;
		}
		static Delegate? cb_getMode;
#pragma warning disable 0169
		static Delegate GetGetModeHandler ()
		{
			// Int getter delegate for Mode.
			if (cb_getMode == null)
				cb_getMode = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetMode);
			return cb_getMode;
		}
#pragma warning restore 0169
		static Delegate? cb_setMode_I;
#pragma warning disable 0169
		static Delegate GetSetMode_IHandler ()
		{
			if (cb_setMode_I == null)
				cb_setMode_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetMode_I);
			return cb_setMode_I;
		}
#pragma warning restore 0169

		/// <summary>
		/// Result is a float kept separately from the three Distance values.
		/// </summary>
		static float n_GetResult (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Result;
		}

		/// <summary>
		/// Float setter callback for Result.
		/// </summary>
		static void n_SetResult_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Result = p0;
		}
		static Delegate? cb_getResult;
#pragma warning disable 0169
		static Delegate GetGetResultHandler ()
		{
			// Float getter delegate for Result.
			if (cb_getResult == null)
				cb_getResult = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_F) n_GetResult);
			return cb_getResult;
		}
#pragma warning restore 0169
		static Delegate? cb_setResult_F;
#pragma warning disable 0169
		static Delegate GetSetResult_FHandler ()
		{
			if (cb_setResult_F == null)
				cb_setResult_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPF_V) n_SetResult_F);
			return cb_setResult_F;
		}
#pragma warning restore 0169

		/// <summary>
		/// Callback for an overridden Soc getter.
		/// </summary>
		static int n_GetSoc (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Soc;
		}

		/// <summary>
		/// Callback for an overridden Soc setter; the int is forwarded as is.
		/// </summary>
		static void n_SetSoc_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Soc = p0;
		}
		static Delegate? cb_getSoc;
#pragma warning disable 0169
		static Delegate GetGetSocHandler ()
		{
			// Int getter delegate for Soc.
			if (cb_getSoc == null)
				cb_getSoc = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetSoc);
			return cb_getSoc;
		}
#pragma warning restore 0169
		static Delegate? cb_setSoc_I;
#pragma warning disable 0169
		static Delegate GetSetSoc_IHandler ()
		{
			if (cb_setSoc_I == null)
				cb_setSoc_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetSoc_I);
			return cb_setSoc_I;
		}
#pragma warning restore 0169

		/// <summary>
		/// Temperature is an int; no scaling happens in this class.
		/// </summary>
		static int n_GetTemperature (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Temperature;
		}

		/// <summary>
		/// Forwards the int temperature value unchanged.
		/// </summary>
		static void n_SetTemperature_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Temperature = p0;
		}
		static Delegate? cb_getTemperature;
#pragma warning disable 0169
		static Delegate GetGetTemperatureHandler ()
		{
			// Int getter delegate for Temperature.
			if (cb_getTemperature == null)
				cb_getTemperature = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetTemperature);
			return cb_getTemperature;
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
#pragma warning restore 0169

		/// <summary>
		/// Timestamp is a 32-bit int here, so the managed side sees exactly the value the Java int
		/// holds.
		/// </summary>
		static int n_GetTimestamp (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Timestamp;
		}

		/// <summary>
		/// Callback for an overridden Timestamp setter.
		/// </summary>
		static void n_SetTimestamp_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Timestamp = p0;
		}
		static Delegate? cb_getTimestamp;
#pragma warning disable 0169
		static Delegate GetGetTimestampHandler ()
		{
			// Int getter delegate for Timestamp; it is the last of the lazily built callbacks.
			if (cb_getTimestamp == null)
				cb_getTimestamp = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetTimestamp);
			return cb_getTimestamp;
		}
#pragma warning restore 0169
		static Delegate? cb_setTimestamp_I;
#pragma warning disable 0169
		static Delegate GetSetTimestamp_IHandler ()
		{
			if (cb_setTimestamp_I == null)
				cb_setTimestamp_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetTimestamp_I);
			return cb_setTimestamp_I;
		}
#pragma warning restore 0169

		/// <summary>
		/// Shared by every instance and built once at type initialization. It maps the JNI class
		/// name to SyncInputMessage and caches the method IDs looked up by the "name.signature"
		/// keys used below, so class_ref, JniPeerMembers and every property depend on it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/glm100C/message/sync/SyncInputMessage", typeof (SyncInputMessage));

		/// <summary>
		/// Float property backed by the Java getAngle/setAngle pair; it is virtual so that a
		/// managed subclass can override it and be reached from Java through n_GetAngle.
		/// </summary>
		public virtual unsafe float Angle {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.sync']/class[@name='SyncInputMessage']/method[@name='getAngle' and count(parameter)=0]"
			[Register ("getAngle", "()F", "GetGetAngleHandler")]
			get {
				// The key joins the Java method name with its JNI signature; "()F" means no
				// arguments and a float result, and it must match the Register attribute above.
				const string __id = "getAngle.()F";
				// The method ID is resolved on first use and cached; a virtual call means Java
				// overrides of getAngle also take effect.
				return _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.sync']/class[@name='SyncInputMessage']/method[@name='setAngle' and count(parameter)=1 and parameter[1][@type='float']]"
			[Register ("setAngle", "(F)V", "GetSetAngle_FHandler")]
			set {
				// "(F)V" means one float argument and a void return.
				const string __id = "setAngle.(F)V";
				// A one-slot argument array on the stack, valid only during this call, so nothing
				// needs freeing afterwards.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (value);
				// The value crosses JNI as a float, so there is no rounding for a C# float.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Int property over getAngleReference/setAngleReference; its values are meant to match the
		/// AngleReference constants, but none is enforced.
		/// </summary>
		public virtual unsafe int AngleReference {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.sync']/class[@name='SyncInputMessage']/method[@name='getAngleReference' and count(parameter)=0]"
			[Register ("getAngleReference", "()I", "GetGetAngleReferenceHandler")]
			get {
				const string __id = "getAngleReference.()I";
				// InvokeVirtualInt32Method matches the "I" return type in the signature; calling
				// the float variant with this key would fail.
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.sync']/class[@name='SyncInputMessage']/method[@name='setAngleReference' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setAngleReference", "(I)V", "GetSetAngleReference_IHandler")]
			set {
				const string __id = "setAngleReference.(I)V";
				// The setter follows the same stack-allocated, single-argument pattern as Angle,
				// carrying an int.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Int property over the Java calc-indicator accessors, paired with the Calcind constants.
		/// </summary>
		public virtual unsafe int CalcIndicator {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.sync']/class[@name='SyncInputMessage']/method[@name='getCalcIndicator' and count(parameter)=0]"
			[Register ("getCalcIndicator", "()I", "GetGetCalcIndicatorHandler")]
			get {
				const string __id = "getCalcIndicator.()I";
				// Each read is a fresh JNI call; no value is cached in managed code.
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.sync']/class[@name='SyncInputMessage']/method[@name='setCalcIndicator' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setCalcIndicator", "(I)V", "GetSetCalcIndicator_IHandler")]
			set {
				const string __id = "setCalcIndicator.(I)V";
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Int property for the unit setting, paired with ConfigUnitsMetric (0) and
		/// ConfigUnitsImperial (1).
		/// </summary>
		public virtual unsafe int ConfigUnits {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.sync']/class[@name='SyncInputMessage']/method[@name='getConfigUnits' and count(parameter)=0]"
			[Register ("getConfigUnits", "()I", "GetGetConfigUnitsHandler")]
			get {
				const string __id = "getConfigUnits.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.sync']/class[@name='SyncInputMessage']/method[@name='setConfigUnits' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setConfigUnits", "(I)V", "GetSetConfigUnits_IHandler")]
			set {
				const string __id = "setConfigUnits.(I)V";
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (value);
				// Writing here changes the Java object directly; managed code keeps no shadow
				// copy.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Int property over the Java dist-reference accessors, paired with the DistReference
		/// constants.
		/// </summary>
		public virtual unsafe int DistReference {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.sync']/class[@name='SyncInputMessage']/method[@name='getDistReference' and count(parameter)=0]"
			[Register ("getDistReference", "()I", "GetGetDistReferenceHandler")]
			get {
				const string __id = "getDistReference.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.sync']/class[@name='SyncInputMessage']/method[@name='setDistReference' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setDistReference", "(I)V", "GetSetDistReference_IHandler")]
			set {
				const string __id = "setDistReference.(I)V";
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// First of three float distance properties; each one calls its own Java getter and setter.
		/// </summary>
		public virtual unsafe float Distance1 {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.sync']/class[@name='SyncInputMessage']/method[@name='getDistance1' and count(parameter)=0]"
			[Register ("getDistance1", "()F", "GetGetDistance1Handler")]
			get {
				const string __id = "getDistance1.()F";
				return _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.sync']/class[@name='SyncInputMessage']/method[@name='setDistance1' and count(parameter)=1 and parameter[1][@type='float']]"
			[Register ("setDistance1", "(F)V", "GetSetDistance1_FHandler")]
			set {
				const string __id = "setDistance1.(F)V";
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (value);
				// Passes the float to setDistance1 through a one-slot argument array.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Second float distance property, backed by getDistance2 and setDistance2.
		/// </summary>
		public virtual unsafe float Distance2 {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.sync']/class[@name='SyncInputMessage']/method[@name='getDistance2' and count(parameter)=0]"
			[Register ("getDistance2", "()F", "GetGetDistance2Handler")]
			get {
				const string __id = "getDistance2.()F";
				return _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.sync']/class[@name='SyncInputMessage']/method[@name='setDistance2' and count(parameter)=1 and parameter[1][@type='float']]"
			[Register ("setDistance2", "(F)V", "GetSetDistance2_FHandler")]
			set {
				const string __id = "setDistance2.(F)V";
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Third float distance property, backed by getDistance3 and setDistance3.
		/// </summary>
		public virtual unsafe float Distance3 {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.sync']/class[@name='SyncInputMessage']/method[@name='getDistance3' and count(parameter)=0]"
			[Register ("getDistance3", "()F", "GetGetDistance3Handler")]
			get {
				const string __id = "getDistance3.()F";
				return _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.sync']/class[@name='SyncInputMessage']/method[@name='setDistance3' and count(parameter)=1 and parameter[1][@type='float']]"
			[Register ("setDistance3", "(F)V", "GetSetDistance3_FHandler")]
			set {
				const string __id = "setDistance3.(F)V";
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Int property over getErrors/setErrors; the value is returned exactly as Java holds it.
		/// </summary>
		public virtual unsafe int Errors {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.sync']/class[@name='SyncInputMessage']/method[@name='getErrors' and count(parameter)=0]"
			[Register ("getErrors", "()I", "GetGetErrorsHandler")]
			get {
				const string __id = "getErrors.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.sync']/class[@name='SyncInputMessage']/method[@name='setErrors' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setErrors", "(I)V", "GetSetErrors_IHandler")]
			set {
				const string __id = "setErrors.(I)V";
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Int property over getLaserOn/setLaserOn; callers compare the int themselves.
		/// </summary>
		public virtual unsafe int LaserOn {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.sync']/class[@name='SyncInputMessage']/method[@name='getLaserOn' and count(parameter)=0]"
			[Register ("getLaserOn", "()I", "GetGetLaserOnHandler")]
			get {
				const string __id = "getLaserOn.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.sync']/class[@name='SyncInputMessage']/method[@name='setLaserOn' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setLaserOn", "(I)V", "GetSetLaserOn_IHandler")]
			set {
				const string __id = "setLaserOn.(I)V";
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Int property over the Java measurement-list index accessors.
		/// </summary>
		public virtual unsafe int MeasListIndex {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.sync']/class[@name='SyncInputMessage']/method[@name='getMeasListIndex' and count(parameter)=0]"
			[Register ("getMeasListIndex", "()I", "GetGetMeasListIndexHandler")]
			get {
				const string __id = "getMeasListIndex.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.sync']/class[@name='SyncInputMessage']/method[@name='setMeasListIndex' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setMeasListIndex", "(I)V", "GetSetMeasListIndex_IHandler")]
			set {
				const string __id = "setMeasListIndex.(I)V";
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Int property over getMode/setMode, meant to hold one of the MeasMode codes.
		/// </summary>
		public virtual unsafe int Mode {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.sync']/class[@name='SyncInputMessage']/method[@name='getMode' and count(parameter)=0]"
			[Register ("getMode", "()I", "GetGetModeHandler")]
			get {
				const string __id = "getMode.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.sync']/class[@name='SyncInputMessage']/method[@name='setMode' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setMode", "(I)V", "GetSetMode_IHandler")]
			set {
				const string __id = "setMode.(I)V";
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Float property over getResult/setResult, using the single-precision call variants.
		/// </summary>
		public virtual unsafe float Result {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.sync']/class[@name='SyncInputMessage']/method[@name='getResult' and count(parameter)=0]"
			[Register ("getResult", "()F", "GetGetResultHandler")]
			get {
				const string __id = "getResult.()F";
				return _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.sync']/class[@name='SyncInputMessage']/method[@name='setResult' and count(parameter)=1 and parameter[1][@type='float']]"
			[Register ("setResult", "(F)V", "GetSetResult_FHandler")]
			set {
				const string __id = "setResult.(F)V";
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Int property over getSoc/setSoc.
		/// </summary>
		public virtual unsafe int Soc {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.sync']/class[@name='SyncInputMessage']/method[@name='getSoc' and count(parameter)=0]"
			[Register ("getSoc", "()I", "GetGetSocHandler")]
			get {
				const string __id = "getSoc.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.sync']/class[@name='SyncInputMessage']/method[@name='setSoc' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setSoc", "(I)V", "GetSetSoc_IHandler")]
			set {
				const string __id = "setSoc.(I)V";
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Int property over getTemperature/setTemperature.
		/// </summary>
		public virtual unsafe int Temperature {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.sync']/class[@name='SyncInputMessage']/method[@name='getTemperature' and count(parameter)=0]"
			[Register ("getTemperature", "()I", "GetGetTemperatureHandler")]
			get {
				const string __id = "getTemperature.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.sync']/class[@name='SyncInputMessage']/method[@name='setTemperature' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setTemperature", "(I)V", "GetSetTemperature_IHandler")]
			set {
				const string __id = "setTemperature.(I)V";
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Int property over getTimestamp/setTimestamp; values past the int range cannot appear,
		/// because both sides use a 32-bit int.
		/// </summary>
		public virtual unsafe int Timestamp {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.sync']/class[@name='SyncInputMessage']/method[@name='getTimestamp' and count(parameter)=0]"
			[Register ("getTimestamp", "()I", "GetGetTimestampHandler")]
			get {
				const string __id = "getTimestamp.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.sync']/class[@name='SyncInputMessage']/method[@name='setTimestamp' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setTimestamp", "(I)V", "GetSetTimestamp_IHandler")]
			set {
				const string __id = "setTimestamp.(I)V";
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (value);
				// As in every setter here, the call returns only after the Java setter finishes,
				// so a later read sees the new value unless Java code changes it.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}
	}
}
