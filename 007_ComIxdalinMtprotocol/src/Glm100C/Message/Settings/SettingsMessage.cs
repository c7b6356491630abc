/*
 * Binds the Java SettingsMessage class, which holds nine int-valued device settings, to .NET. Each
 * setting is a virtual property whose getter and setter call the matching Java accessor through
 * the shared _members table, so the value lives in the Java object and no managed field holds it.
 * Beside each accessor sits a cached handler delegate and a static n_ callback. The Register
 * attribute names the handler, so when a managed subclass overrides a property, Java calls the
 * callback, which finds the wrapper and uses the property. The public constants copy the Java
 * static fields named in their Register attributes.
 */
using System;

using Android.Runtime;
using Java.Interop;
using Com.Ixdalin.Mtprotocol;
using System.ComponentModel;

namespace Com.Ixdalin.Mtprotocol.Glm100C.Message.Settings
{
    /// <summary>
    /// No Java wrapper is emitted for this type itself, and the Register name ties it to the
    /// existing Java class.
    /// </summary>
    [global::Android.Runtime.Register("com/ixdalin/mtprotocol/glm100C/message/settings/SettingsMessage", DoNotGenerateAcw = true)]
    public class SettingsMessage : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtMessage
    {
        /// <summary>
        /// Hides the inherited class_ref, so SettingsMessage.class_ref yields this class's JNI
        /// handle, taken from _members, rather than a base class handle.
        /// </summary>
        internal static new global::System.IntPtr class_ref
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// The angle unit codes run from 16 to 19. The measurement unit codes run from 2 to 9, so
        /// the two sets never overlap. Both AngleUnit and MeasurementUnit are plain ints, so the
        /// type does not enforce either set.
        /// </summary>
        [global::Android.Runtime.Register("ANGLE_UNIT_DEGREE")] public const int AngleUnitDegree = (int)16;

        [global::Android.Runtime.Register("ANGLE_UNIT_IN_FT")] public const int AngleUnitInFt = (int)19;

        [global::Android.Runtime.Register("ANGLE_UNIT_MM_M")] public const int AngleUnitMmM = (int)18;

        [global::Android.Runtime.Register("ANGLE_UNIT_PERCENT")] public const int AngleUnitPercent = (int)17;

        /// <summary>
        /// The backlight codes are 0, 1 and 2 for auto, enabled and disabled. Enabled and disabled
        /// are therefore not a 1/0 pair, and 0 means auto, not off.
        /// </summary>
        [global::Android.Runtime.Register("BACKLIGHT_MODE_AUTO")] public const int BacklightModeAuto = (int)0;

        [global::Android.Runtime.Register("BACKLIGHT_MODE_DISABLED")] public const int BacklightModeDisabled = (int)2;

        [global::Android.Runtime.Register("BACKLIGHT_MODE_ENABLED")] public const int BacklightModeEnabled = (int)1;

        /// <summary>
        /// The measurement unit codes cover 2 through 9 with no gaps, though they are listed out of
        /// numeric order. Codes 0 and 1 are not defined, so an int left at 0 matches none of them.
        /// </summary>
        [global::Android.Runtime.Register("MEASUREMENT_UNIT_CM")] public const int MeasurementUnitCm = (int)3;

        [global::Android.Runtime.Register("MEASUREMENT_UNIT_FEET_INCH_FRACT")] public const int MeasurementUnitFeetInchFract = (int)7;

        [global::Android.Runtime.Register("MEASUREMENT_UNIT_FT")] public const int MeasurementUnitFt = (int)6;

        [global::Android.Runtime.Register("MEASUREMENT_UNIT_INCH")] public const int MeasurementUnitInch = (int)8;

        [global::Android.Runtime.Register("MEASUREMENT_UNIT_INCH_FRACT")] public const int MeasurementUnitInchFract = (int)9;

        [global::Android.Runtime.Register("MEASUREMENT_UNIT_M")] public const int MeasurementUnitM = (int)2;

        [global::Android.Runtime.Register("MEASUREMENT_UNIT_MM")] public const int MeasurementUnitMm = (int)4;

        [global::Android.Runtime.Register("MEASUREMENT_UNIT_YD")] public const int MeasurementUnitYd = (int)5;
        /// <summary>
        /// Caches the Java class and the method IDs, which are looked up by strings such as
        /// getAngleUnit.()I. Every accessor below resolves its method here, so the class path must
        /// match the Java class.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("com/ixdalin/mtprotocol/glm100C/message/settings/SettingsMessage", typeof(SettingsMessage));

        /// <summary>
        /// Returns the shared table, so the JNI calls made by Java.Lang.Object base code target
        /// SettingsMessage and not java.lang.Object.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get
            {
                return _members;
            }
        }

        /// <summary>
        /// ThresholdClass and ThresholdType mark where this binding sits in the class hierarchy.
        /// The runtime compares them with an instance's own type to tell a plain SettingsMessage
        /// from a managed subclass.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override IntPtr ThresholdClass
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override global::System.Type ThresholdType
        {
            get
            {
                return _members.ManagedPeerType;
            }
        }

        /// <summary>
        /// Wraps a Java object that already exists, such as one handed in by a callback. transfer
        /// says whether this wrapper now owns the JNI reference and must release it.
        /// </summary>
        protected SettingsMessage(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Stays null until the runtime first asks for the getAngleUnit handler. After that, the
        /// one delegate is reused for every subclass instance.
        /// </summary>
        static Delegate cb_getAngleUnit;
#pragma warning disable 0169
        /// <summary>
        /// The getter's Register attribute names this method. The runtime calls it when it
        /// registers native methods for a managed subclass, and Java's getAngleUnit call then lands
        /// on the returned delegate.
        /// </summary>
        static Delegate GetGetAngleUnitHandler()
        {
            // JNINativeWrapper.CreateDelegate wraps n_GetAngleUnit so that a managed exception
            // thrown by the property is handled at the JNI boundary and does not unwind through
            // Java frames.
            if (cb_getAngleUnit == null)
                cb_getAngleUnit = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_I)n_GetAngleUnit);
            return cb_getAngleUnit;
        }

        static int n_GetAngleUnit(IntPtr jnienv, IntPtr native__this)
        {
            // DoNotTransfer: the reference belongs to the Java caller, so the wrapper found or
            // created here must not delete it.
            Com.Ixdalin.Mtprotocol.Glm100C.Message.Settings.SettingsMessage __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.Message.Settings.SettingsMessage>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Reading the virtual property reaches the subclass override. If that override calls
            // base.AngleUnit, the base getter invokes the Java method non-virtually for a subclass
            // instance, so control does not loop back into this callback.
            return __this.AngleUnit;
        }
#pragma warning restore 0169

        static Delegate cb_setAngleUnit_I;
#pragma warning disable 0169
        static Delegate GetSetAngleUnit_IHandler()
        {
            if (cb_setAngleUnit_I == null)
                cb_setAngleUnit_I = JNINativeWrapper.CreateDelegate((_JniMarshal_PPI_V)n_SetAngleUnit_I);
            return cb_setAngleUnit_I;
        }

        /// <summary>
        /// Java passes the new value as p0, and it reaches the setter unchecked. For example, 20
        /// matches no angle constant but still reaches the override as is.
        /// </summary>
        static void n_SetAngleUnit_I(IntPtr jnienv, IntPtr native__this, int p0)
        {
            Com.Ixdalin.Mtprotocol.Glm100C.Message.Settings.SettingsMessage __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.Message.Settings.SettingsMessage>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.AngleUnit = p0;
        }
#pragma warning restore 0169

        /// <summary>
        /// Virtual so that a subclass can replace it. Each get or set is a separate JNI call to the
        /// Java object, and nothing is cached on the managed side.
        /// </summary>
        public virtual unsafe int AngleUnit
        {
            [global::Android.Runtime.Register("getAngleUnit", "()I", "GetGetAngleUnitHandler")]
            get
            {
                return _members.InstanceMethods.InvokeVirtualInt32Method("getAngleUnit.()I", this, null);
            }

            [global::Android.Runtime.Register("setAngleUnit", "(I)V", "GetSetAngleUnit_IHandler")]
            set
            {
                const string __id = "setAngleUnit.(I)V";
                // The single int argument lives in stack memory for the length of the call, which
                // is why the accessor is unsafe. For example, AngleUnit = AngleUnitPercent sends
                // 17.
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(value);
                // The call dispatches virtually on the Java side, so a Java subclass that
                // overrides setAngleUnit runs its own version.
                _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
            }
        }

        /// <summary>
        /// Follows the same lazy pattern as the angle-unit handlers. The static field also keeps
        /// the delegate reachable, so the garbage collector cannot free a callback that Java still
        /// holds.
        /// </summary>
        static Delegate cb_getBacklightMode;
#pragma warning disable 0169
        static Delegate GetGetBacklightModeHandler()
        {
            if (cb_getBacklightMode == null)
                cb_getBacklightMode = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_I)n_GetBacklightMode);
            return cb_getBacklightMode;
        }

        static int n_GetBacklightMode(IntPtr jnienv, IntPtr native__this)
        {
            Com.Ixdalin.Mtprotocol.Glm100C.Message.Settings.SettingsMessage __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.Message.Settings.SettingsMessage>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Returns whatever the override returns, including values outside 0 to 2; Java
            // receives it as a plain int.
            return __this.BacklightMode;
        }
#pragma warning restore 0169

        static Delegate cb_setBacklightMode_I;
#pragma warning disable 0169
        static Delegate GetSetBacklightMode_IHandler()
        {
            if (cb_setBacklightMode_I == null)
                cb_setBacklightMode_I = JNINativeWrapper.CreateDelegate((_JniMarshal_PPI_V)n_SetBacklightMode_I);
            return cb_setBacklightMode_I;
        }

        static void n_SetBacklightMode_I(IntPtr jnienv, IntPtr native__this, int p0)
        {
            Com.Ixdalin.Mtprotocol.Glm100C.Message.Settings.SettingsMessage __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.Message.Settings.SettingsMessage>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.BacklightMode = p0;
        }
#pragma warning restore 0169

        /// <summary>
        /// Holds one of the backlight codes. For example, assigning BacklightModeDisabled writes 2
        /// through setBacklightMode(I)V.
        /// </summary>
        public virtual unsafe int BacklightMode
        {
            [global::Android.Runtime.Register("getBacklightMode", "()I", "GetGetBacklightModeHandler")]
            get
            {
                return _members.InstanceMethods.InvokeVirtualInt32Method("getBacklightMode.()I", this, null);
            }

            [global::Android.Runtime.Register("setBacklightMode", "(I)V", "GetSetBacklightMode_IHandler")]
            set
            {
                const string __id = "setBacklightMode.(I)V";
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(value);
                _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
            }
        }

        static Delegate cb_getDevConfiguration;
#pragma warning disable 0169
        static Delegate GetGetDevConfigurationHandler()
        {
            if (cb_getDevConfiguration == null)
                cb_getDevConfiguration = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_I)n_GetDevConfiguration);
            return cb_getDevConfiguration;
        }

        static int n_GetDevConfiguration(IntPtr jnienv, IntPtr native__this)
        {
            Com.Ixdalin.Mtprotocol.Glm100C.Message.Settings.SettingsMessage __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.Message.Settings.SettingsMessage>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.DevConfiguration;
        }
#pragma warning restore 0169

        static Delegate cb_setDevConfiguration_I;
#pragma warning disable 0169
        static Delegate GetSetDevConfiguration_IHandler()
        {
            if (cb_setDevConfiguration_I == null)
                cb_setDevConfiguration_I = JNINativeWrapper.CreateDelegate((_JniMarshal_PPI_V)n_SetDevConfiguration_I);
            return cb_setDevConfiguration_I;
        }

        static void n_SetDevConfiguration_I(IntPtr jnienv, IntPtr native__this, int p0)
        {
            Com.Ixdalin.Mtprotocol.Glm100C.Message.Settings.SettingsMessage __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.Message.Settings.SettingsMessage>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.DevConfiguration = p0;
        }
#pragma warning restore 0169

        /// <summary>
        /// No constants are declared for this setting, so its valid values are set only by the Java
        /// class.
        /// </summary>
        public virtual unsafe int DevConfiguration
        {
            [global::Android.Runtime.Register("getDevConfiguration", "()I", "GetGetDevConfigurationHandler")]
            get
            {
                return _members.InstanceMethods.InvokeVirtualInt32Method("getDevConfiguration.()I", this, null);
            }

            [global::Android.Runtime.Register("setDevConfiguration", "(I)V", "GetSetDevConfiguration_IHandler")]
            set
            {
                // The id must match the Java method exactly, including (I)V. If it does not match,
                // the lookup in _members fails the first time the setter runs, not at load time.
                const string __id = "setDevConfiguration.(I)V";
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(value);
                _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
            }
        }

        static Delegate cb_getDispRotationEnabled;
#pragma warning disable 0169
        static Delegate GetGetDispRotationEnabledHandler()
        {
            if (cb_getDispRotationEnabled == null)
                cb_getDispRotationEnabled = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_I)n_GetDispRotationEnabled);
            return cb_getDispRotationEnabled;
        }

        static int n_GetDispRotationEnabled(IntPtr jnienv, IntPtr native__this)
        {
            Com.Ixdalin.Mtprotocol.Glm100C.Message.Settings.SettingsMessage __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.Message.Settings.SettingsMessage>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.DispRotationEnabled;
        }
#pragma warning restore 0169

        static Delegate cb_setDispRotationEnabled_I;
#pragma warning disable 0169
        static Delegate GetSetDispRotationEnabled_IHandler()
        {
            if (cb_setDispRotationEnabled_I == null)
                cb_setDispRotationEnabled_I = JNINativeWrapper.CreateDelegate((_JniMarshal_PPI_V)n_SetDispRotationEnabled_I);
            return cb_setDispRotationEnabled_I;
        }

        static void n_SetDispRotationEnabled_I(IntPtr jnienv, IntPtr native__this, int p0)
        {
            Com.Ixdalin.Mtprotocol.Glm100C.Message.Settings.SettingsMessage __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.Message.Settings.SettingsMessage>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.DispRotationEnabled = p0;
        }
#pragma warning restore 0169

        /// <summary>
        /// Although named like a flag, the value is an int in both directions, and neither accessor
        /// limits it to 0 or 1.
        /// </summary>
        public virtual unsafe int DispRotationEnabled
        {
            [global::Android.Runtime.Register("getDispRotationEnabled", "()I", "GetGetDispRotationEnabledHandler")]
            get
            {
                return _members.InstanceMethods.InvokeVirtualInt32Method("getDispRotationEnabled.()I", this, null);
            }

            [global::Android.Runtime.Register("setDispRotationEnabled", "(I)V", "GetSetDispRotationEnabled_IHandler")]
            set
            {
                const string __id = "setDispRotationEnabled.(I)V";
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(value);
                _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
            }
        }

        static Delegate cb_getLaserPointerEnabled;
#pragma warning disable 0169
        static Delegate GetGetLaserPointerEnabledHandler()
        {
            if (cb_getLaserPointerEnabled == null)
                cb_getLaserPointerEnabled = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_I)n_GetLaserPointerEnabled);
            return cb_getLaserPointerEnabled;
        }

        static int n_GetLaserPointerEnabled(IntPtr jnienv, IntPtr native__this)
        {
            Com.Ixdalin.Mtprotocol.Glm100C.Message.Settings.SettingsMessage __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.Message.Settings.SettingsMessage>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.LaserPointerEnabled;
        }
#pragma warning restore 0169

        static Delegate cb_setLaserPointerEnabled_I;
#pragma warning disable 0169
        static Delegate GetSetLaserPointerEnabled_IHandler()
        {
            if (cb_setLaserPointerEnabled_I == null)
                cb_setLaserPointerEnabled_I = JNINativeWrapper.CreateDelegate((_JniMarshal_PPI_V)n_SetLaserPointerEnabled_I);
            return cb_setLaserPointerEnabled_I;
        }

        static void n_SetLaserPointerEnabled_I(IntPtr jnienv, IntPtr native__this, int p0)
        {
            Com.Ixdalin.Mtprotocol.Glm100C.Message.Settings.SettingsMessage __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.Message.Settings.SettingsMessage>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.LaserPointerEnabled = p0;
        }
#pragma warning restore 0169

        public virtual unsafe int LaserPointerEnabled
        {
            [global::Android.Runtime.Register("getLaserPointerEnabled", "()I", "GetGetLaserPointerEnabledHandler")]
            get
            {
                return _members.InstanceMethods.InvokeVirtualInt32Method("getLaserPointerEnabled.()I", this, null);
            }

            [global::Android.Runtime.Register("setLaserPointerEnabled", "(I)V", "GetSetLaserPointerEnabled_IHandler")]
            set
            {
                const string __id = "setLaserPointerEnabled.(I)V";
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(value);
                _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
            }
        }

        static Delegate cb_getLastUsedListIndex;
#pragma warning disable 0169
        static Delegate GetGetLastUsedListIndexHandler()
        {
            if (cb_getLastUsedListIndex == null)
                cb_getLastUsedListIndex = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_I)n_GetLastUsedListIndex);
            return cb_getLastUsedListIndex;
        }

        static int n_GetLastUsedListIndex(IntPtr jnienv, IntPtr native__this)
        {
            Com.Ixdalin.Mtprotocol.Glm100C.Message.Settings.SettingsMessage __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.Message.Settings.SettingsMessage>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.LastUsedListIndex;
        }
#pragma warning restore 0169

        static Delegate cb_setLastUsedListIndex_I;
#pragma warning disable 0169
        static Delegate GetSetLastUsedListIndex_IHandler()
        {
            if (cb_setLastUsedListIndex_I == null)
                cb_setLastUsedListIndex_I = JNINativeWrapper.CreateDelegate((_JniMarshal_PPI_V)n_SetLastUsedListIndex_I);
            return cb_setLastUsedListIndex_I;
        }

        static void n_SetLastUsedListIndex_I(IntPtr jnienv, IntPtr native__this, int p0)
        {
            Com.Ixdalin.Mtprotocol.Glm100C.Message.Settings.SettingsMessage __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.Message.Settings.SettingsMessage>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.LastUsedListIndex = p0;
        }
#pragma warning restore 0169

        /// <summary>
        /// The index passes through unchanged. Neither accessor checks it against any list, so a
        /// negative or out-of-range index goes straight to Java.
        /// </summary>
        public virtual unsafe int LastUsedListIndex
        {
            [global::Android.Runtime.Register("getLastUsedListIndex", "()I", "GetGetLastUsedListIndexHandler")]
            get
            {
                return _members.InstanceMethods.InvokeVirtualInt32Method("getLastUsedListIndex.()I", this, null);
            }

            [global::Android.Runtime.Register("setLastUsedListIndex", "(I)V", "GetSetLastUsedListIndex_IHandler")]
            set
            {
                const string __id = "setLastUsedListIndex.(I)V";
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(value);
                _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
            }
        }

        static Delegate cb_getMeasurementUnit;
#pragma warning disable 0169
        static Delegate GetGetMeasurementUnitHandler()
        {
            if (cb_getMeasurementUnit == null)
                cb_getMeasurementUnit = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_I)n_GetMeasurementUnit);
            return cb_getMeasurementUnit;
        }

        static int n_GetMeasurementUnit(IntPtr jnienv, IntPtr native__this)
        {
            Com.Ixdalin.Mtprotocol.Glm100C.Message.Settings.SettingsMessage __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.Message.Settings.SettingsMessage>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.MeasurementUnit;
        }
#pragma warning restore 0169

        static Delegate cb_setMeasurementUnit_I;
#pragma warning disable 0169
        static Delegate GetSetMeasurementUnit_IHandler()
        {
            if (cb_setMeasurementUnit_I == null)
                cb_setMeasurementUnit_I = JNINativeWrapper.CreateDelegate((_JniMarshal_PPI_V)n_SetMeasurementUnit_I);
            return cb_setMeasurementUnit_I;
        }

        static void n_SetMeasurementUnit_I(IntPtr jnienv, IntPtr native__this, int p0)
        {
            Com.Ixdalin.Mtprotocol.Glm100C.Message.Settings.SettingsMessage __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.Message.Settings.SettingsMessage>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.MeasurementUnit = p0;
        }
#pragma warning restore 0169

        /// <summary>
        /// Takes one of the measurement unit codes. For example, MeasurementUnitFeetInchFract
        /// writes 7 and MeasurementUnitYd writes 5, and the getter returns the int the Java object
        /// stores.
        /// </summary>
        public virtual unsafe int MeasurementUnit
        {
            [global::Android.Runtime.Register("getMeasurementUnit", "()I", "GetGetMeasurementUnitHandler")]
            get
            {
                return _members.InstanceMethods.InvokeVirtualInt32Method("getMeasurementUnit.()I", this, null);
            }

            [global::Android.Runtime.Register("setMeasurementUnit", "(I)V", "GetSetMeasurementUnit_IHandler")]
            set
            {
                const string __id = "setMeasurementUnit.(I)V";
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(value);
                _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
            }
        }

        static Delegate cb_getSpeakerEnabled;
#pragma warning disable 0169
        static Delegate GetGetSpeakerEnabledHandler()
        {
            if (cb_getSpeakerEnabled == null)
                cb_getSpeakerEnabled = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_I)n_GetSpeakerEnabled);
            return cb_getSpeakerEnabled;
        }

        static int n_GetSpeakerEnabled(IntPtr jnienv, IntPtr native__this)
        {
            Com.Ixdalin.Mtprotocol.Glm100C.Message.Settings.SettingsMessage __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.Message.Settings.SettingsMessage>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.SpeakerEnabled;
        }
#pragma warning restore 0169

        static Delegate cb_setSpeakerEnabled_I;
#pragma warning disable 0169
        static Delegate GetSetSpeakerEnabled_IHandler()
        {
            if (cb_setSpeakerEnabled_I == null)
                cb_setSpeakerEnabled_I = JNINativeWrapper.CreateDelegate((_JniMarshal_PPI_V)n_SetSpeakerEnabled_I);
            return cb_setSpeakerEnabled_I;
        }

        static void n_SetSpeakerEnabled_I(IntPtr jnienv, IntPtr native__this, int p0)
        {
            Com.Ixdalin.Mtprotocol.Glm100C.Message.Settings.SettingsMessage __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.Message.Settings.SettingsMessage>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.SpeakerEnabled = p0;
        }
#pragma warning restore 0169

        public virtual unsafe int SpeakerEnabled
        {
            [global::Android.Runtime.Register("getSpeakerEnabled", "()I", "GetGetSpeakerEnabledHandler")]
            get
            {
                return _members.InstanceMethods.InvokeVirtualInt32Method("getSpeakerEnabled.()I", this, null);
            }

            [global::Android.Runtime.Register("setSpeakerEnabled", "(I)V", "GetSetSpeakerEnabled_IHandler")]
            set
            {
                const string __id = "setSpeakerEnabled.(I)V";
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(value);
                _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
            }
        }

        /// <summary>
        /// Getter handlers cast to _JniMarshal_PP_I, which takes env and this pointers and returns
        /// an int. Setter handlers use _JniMarshal_PPI_V, which takes one more int and returns
        /// nothing.
        /// </summary>
        static Delegate cb_getSpiritLevelEnabled;
#pragma warning disable 0169
        static Delegate GetGetSpiritLevelEnabledHandler()
        {
            if (cb_getSpiritLevelEnabled == null)
                cb_getSpiritLevelEnabled = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_I)n_GetSpiritLevelEnabled);
            return cb_getSpiritLevelEnabled;
        }

        static int n_GetSpiritLevelEnabled(IntPtr jnienv, IntPtr native__this)
        {
            Com.Ixdalin.Mtprotocol.Glm100C.Message.Settings.SettingsMessage __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.Message.Settings.SettingsMessage>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.SpiritLevelEnabled;
        }
#pragma warning restore 0169

        static Delegate cb_setSpiritLevelEnabled_I;
#pragma warning disable 0169
        static Delegate GetSetSpiritLevelEnabled_IHandler()
        {
            if (cb_setSpiritLevelEnabled_I == null)
                cb_setSpiritLevelEnabled_I = JNINativeWrapper.CreateDelegate((_JniMarshal_PPI_V)n_SetSpiritLevelEnabled_I);
            return cb_setSpiritLevelEnabled_I;
        }

        static void n_SetSpiritLevelEnabled_I(IntPtr jnienv, IntPtr native__this, int p0)
        {
            Com.Ixdalin.Mtprotocol.Glm100C.Message.Settings.SettingsMessage __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.Message.Settings.SettingsMessage>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.SpiritLevelEnabled = p0;
        }
#pragma warning restore 0169

        /// <summary>
        /// Works like the other settings: a JNI call to getSpiritLevelEnabled or
        /// setSpiritLevelEnabled, with the int passed through unchanged.
        /// </summary>
        public virtual unsafe int SpiritLevelEnabled
        {
            [global::Android.Runtime.Register("getSpiritLevelEnabled", "()I", "GetGetSpiritLevelEnabledHandler")]
            get
            {
                return _members.InstanceMethods.InvokeVirtualInt32Method("getSpiritLevelEnabled.()I", this, null);
            }

            [global::Android.Runtime.Register("setSpiritLevelEnabled", "(I)V", "GetSetSpiritLevelEnabled_IHandler")]
            set
            {
                const string __id = "setSpiritLevelEnabled.(I)V";
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(value);
                _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
            }
        }

        /// <summary>
        /// Creates a new Java SettingsMessage through its no-argument constructor, so every setting
        /// starts with whatever that constructor assigns.
        /// </summary>
        [Register(".ctor", "()V", "")]
        public unsafe SettingsMessage() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A derived constructor chain or the runtime may already have bound a Java object.
            // Creating another would leave it unowned, so the constructor returns early.
            if (((global::Java.Lang.Object)this).Handle != IntPtr.Zero)
                return;

            const string __id = "()V";

            try
            {
                // Passing the runtime type lets a managed subclass get an instance of its own Java
                // wrapper class. For SettingsMessage itself, the Java object is fully built here;
                // for a subclass it is only allocated at this point.
                var __r = _members.InstanceMethods.StartCreateInstance(__id, ((object)this).GetType(), null);
                // Registers the peer before FinishCreateInstance runs a subclass's ()V
                // constructor, so callbacks made during construction resolve to this wrapper.
                // TransferLocalRef also releases the temporary local reference.
                SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance(__id, this, null);
            }
            finally
            {
            }
        }

    }
}
