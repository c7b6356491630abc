/*
 * Wraps a Java message holding three int values, a device variant, a manufacturing year and a
 * software revision, as C# properties whose accessors call the Java getX and setX methods. Each
 * accessor carries a Register attribute naming a connector, so Java reaches a managed subclass's
 * override through the cached delegate and the matching n_ callback. Values cross as plain ints in
 * both directions, and this class does no range check on them. The two DevVariant constants give
 * names to the values 0 and 1.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Rotation.Message.Grl_info
{
    /// <summary>
    /// Binds to the existing Java class of this name; no Java wrapper is produced for this type
    /// itself.
    /// </summary>
    [global::Android.Runtime.Register ("com/ixdalin/mtprotocol/rotation/message/grl_info/GRLDevInfoMessage", DoNotGenerateAcw=true)]
    public class GRLDevInfoMessage : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtMessage {
        internal static new IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps a Java object that already exists; transfer decides whether this wrapper takes
        /// over the JNI reference.
        /// </summary>
        protected GRLDevInfoMessage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

        /// <summary>
        /// Creates a new Java instance through its no-argument constructor, passing GetType() so a
        /// managed subclass gets its own Java type.
        /// </summary>
        [global::Android.Runtime.Register (".ctor", "()V", "")]
        public unsafe GRLDevInfoMessage () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A non-zero handle means the Java side constructed this peer and has already bound
            // it.
            if (Handle != IntPtr.Zero)
                return;

            try {
                // The order matters: allocate the object, take over its local reference, then run
                // the Java constructor.
                JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
                SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
            } finally {
            }
        }

        /// <summary>
        /// Named values for DevVariant; for example, setting DevVariant = DevVariantHv passes 1 to
        /// setDevVariant, and reading back 0 matches DevVariantH.
        /// </summary>
        [global::Android.Runtime.Register ("DEV_VARIANT_H")]
        public const int DevVariantH = (int) 0;

        [global::Android.Runtime.Register ("DEV_VARIANT_HV")]
        public const int DevVariantHv = (int) 1;

        /// <summary>
        /// Built on first request and then reused, so every request gets the same delegate, and the
        /// static field keeps it reachable while Java may call it.
        /// </summary>
        static Delegate? cb_getDevVariant;
#pragma warning disable 0169
        static Delegate GetGetDevVariantHandler ()
        {
            if (cb_getDevVariant == null)
                cb_getDevVariant = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetDevVariant);
            return cb_getDevVariant;
        }

        /// <summary>
        /// Java calls this for getDevVariant on an overriding peer. It reads the managed property,
        /// which runs the override, and returns the int directly, since a primitive needs no
        /// conversion across JNI.
        /// </summary>
        static int n_GetDevVariant (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Rotation.Message.Grl_info.GRLDevInfoMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            int __ret = __this.DevVariant;
            return __ret;
        }
#pragma warning restore 0169

        static Delegate? cb_setDevVariant_I;
#pragma warning disable 0169
        static Delegate GetSetDevVariant_IHandler ()
        {
            if (cb_setDevVariant_I == null)
                cb_setDevVariant_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetDevVariant_I);
            return cb_setDevVariant_I;
        }

        /// <summary>
        /// Java calls this for setDevVariant on an overriding peer; the int goes straight into the
        /// managed property setter.
        /// </summary>
        static void n_SetDevVariant_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Rotation.Message.Grl_info.GRLDevInfoMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.DevVariant = p0;
        }
#pragma warning restore 0169

        /// <summary>
        /// Both accessors dispatch virtually, so the Java object's own getDevVariant and
        /// setDevVariant run, including any override in a Java subclass.
        /// </summary>
        public virtual unsafe int DevVariant {
            // Java sees the getter and the setter as two separate methods with their own
            // signatures, so each accessor needs its own Register attribute.
            [Register ("getDevVariant", "()I", "GetGetDevVariantHandler")]
            get {
                const string __id = "getDevVariant.()I";

                try {
                    return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
                } finally {
                }
            }

            [Register ("setDevVariant", "(I)V", "GetSetDevVariant_IHandler")]
            set {
                const string __id = "setDevVariant.(I)V";

                try {
                    var __args = stackalloc JniArgumentValue [1];
                    // The int fills a one-element argument block on the stack; as a primitive, it
                    // needs no KeepAlive and no reference cleanup afterwards.
                    __args [0] = new JniArgumentValue (value);
                    _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
                } finally {
                }
            }
        }

        /// <summary>
        /// Connector delegate for getManufacturingYear, cached in the same way as the DevVariant
        /// ones.
        /// </summary>
        static Delegate? cb_getManufacturingYear;
#pragma warning disable 0169
        static Delegate GetGetManufacturingYearHandler ()
        {
            if (cb_getManufacturingYear == null)
                cb_getManufacturingYear = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetManufacturingYear);
            return cb_getManufacturingYear;
        }

        /// <summary>
        /// Hands the override's int straight back to Java with no conversion.
        /// </summary>
        static int n_GetManufacturingYear (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Rotation.Message.Grl_info.GRLDevInfoMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            int __ret = __this.ManufacturingYear;
            return __ret;
        }
#pragma warning restore 0169

        static Delegate? cb_setManufacturingYear_I;
#pragma warning disable 0169
        static Delegate GetSetManufacturingYear_IHandler ()
        {
            if (cb_setManufacturingYear_I == null)
                cb_setManufacturingYear_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetManufacturingYear_I);
            return cb_setManufacturingYear_I;
        }

        /// <summary>
        /// Stores the Java int argument through the managed property setter, which runs any
        /// override.
        /// </summary>
        static void n_SetManufacturingYear_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Rotation.Message.Grl_info.GRLDevInfoMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.ManufacturingYear = p0;
        }
#pragma warning restore 0169

        /// <summary>
        /// The year is read and written only as an int, through getManufacturingYear and
        /// setManufacturingYear on the Java object.
        /// </summary>
        public virtual unsafe int ManufacturingYear {
            [Register ("getManufacturingYear", "()I", "GetGetManufacturingYearHandler")]
            get {
                const string __id = "getManufacturingYear.()I";

                try {
                    return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
                } finally {
                }
            }

            [Register ("setManufacturingYear", "(I)V", "GetSetManufacturingYear_IHandler")]
            set {
                const string __id = "setManufacturingYear.(I)V";

                try {
                    var __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue (value);
                    _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
                } finally {
                }
            }
        }

        /// <summary>
        /// Connector delegate for getSwRevision, built once on first request.
        /// </summary>
        static Delegate? cb_getSwRevision;
#pragma warning disable 0169
        static Delegate GetGetSwRevisionHandler ()
        {
            if (cb_getSwRevision == null)
                cb_getSwRevision = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetSwRevision);
            return cb_getSwRevision;
        }

        /// <summary>
        /// Java calls this for getSwRevision on an overriding peer; it returns the managed property
        /// value unchanged.
        /// </summary>
        static int n_GetSwRevision (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Rotation.Message.Grl_info.GRLDevInfoMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            int __ret = __this.SwRevision;
            return __ret;
        }
#pragma warning restore 0169

        static Delegate? cb_setSwRevision_I;
#pragma warning disable 0169
        static Delegate GetSetSwRevision_IHandler ()
        {
            if (cb_setSwRevision_I == null)
                cb_setSwRevision_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetSwRevision_I);
            return cb_setSwRevision_I;
        }

        /// <summary>
        /// Java calls this for setSwRevision; the int is passed straight into the managed setter.
        /// </summary>
        static void n_SetSwRevision_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Rotation.Message.Grl_info.GRLDevInfoMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.SwRevision = p0;
        }
#pragma warning restore 0169

        /// <summary>
        /// Like the other two properties, nothing is cached on the managed side, so a set followed
        /// by a get returns whatever the Java getter reports.
        /// </summary>
        public virtual unsafe int SwRevision {
            [Register ("getSwRevision", "()I", "GetGetSwRevisionHandler")]
            get {
                const string __id = "getSwRevision.()I";

                try {
                    return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
                } finally {
                }
            }

            [Register ("setSwRevision", "(I)V", "GetSetSwRevision_IHandler")]
            set {
                const string __id = "setSwRevision.(I)V";

                try {
                    var __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue (value);
                    _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
                } finally {
                }
            }
        }

        /// <summary>
        /// Per-type lookup table keyed by the Java class name; all three properties resolve their
        /// method IDs through it.
        /// </summary>
        private static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/rotation/message/grl_info/GRLDevInfoMessage", typeof (GRLDevInfoMessage));
    }
}
