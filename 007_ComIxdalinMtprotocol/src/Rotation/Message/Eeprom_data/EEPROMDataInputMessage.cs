/*
 * Wraps a Java message that carries a byte array, exposing its getData and setData methods to
 * managed code and letting managed subclasses override them. A JNI array cannot be shared with a
 * managed byte[], so every crossing copies the data. GetData copies the Java array into a new
 * managed array. SetData copies the managed array into a new Java array before the call and copies
 * it back afterwards. The n_ callbacks make the same copies in the other direction when Java calls
 * an overriding managed peer.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Rotation.Message.Eeprom_data
{
    /// <summary>
    /// Binds to the existing Java class of this name; no Java wrapper is produced for this type
    /// itself.
    /// </summary>
    [global::Android.Runtime.Register ("com/ixdalin/mtprotocol/rotation/message/eeprom_data/EEPROMDataInputMessage", DoNotGenerateAcw=true)]
    public class EEPROMDataInputMessage : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtMessage {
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
        protected EEPROMDataInputMessage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

        /// <summary>
        /// Creates a fresh Java instance through the no-argument constructor, with GetType()
        /// choosing the Java type for a managed subclass.
        /// </summary>
        [global::Android.Runtime.Register (".ctor", "()V", "")]
        public unsafe EEPROMDataInputMessage () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A non-zero handle means the Java side built this peer already; otherwise the code
            // allocates the object, binds the handle and then runs the Java constructor.
            if (Handle != IntPtr.Zero)
                return;

            try {
                JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
                SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
            } finally {
            }
        }

        /// <summary>
        /// Cached connector delegate for getData, built once on first request and kept reachable by
        /// the static field.
        /// </summary>
        static Delegate? cb_getData;
#pragma warning disable 0169
        static Delegate GetGetDataHandler ()
        {
            if (cb_getData == null)
                cb_getData = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetData);
            return cb_getData;
        }

        /// <summary>
        /// Java calls this on an overriding peer: the managed array from GetData is copied into a
        /// new Java array, and its local reference is returned to Java.
        /// </summary>
        static IntPtr n_GetData (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Rotation.Message.Eeprom_data.EEPROMDataInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            IntPtr __ret = JNIEnv.NewArray (__this.GetData ());
            return __ret;
        }
#pragma warning restore 0169

        [Register ("getData", "()[B", "GetGetDataHandler")]
        public virtual unsafe byte[] GetData ()
        {
            const string __id = "getData.()[B";
            try {
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                // Copies the Java array into a managed byte[] and releases the local reference; a
                // null Java result comes back as null.
                return (byte[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
            } finally {
            }
        }

        static Delegate? cb_setData_arrayB;
#pragma warning disable 0169
        static Delegate GetSetData_arrayBHandler ()
        {
            if (cb_setData_arrayB == null)
                cb_setData_arrayB = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetData_arrayB);
            return cb_setData_arrayB;
        }

        /// <summary>
        /// Java calls this on an overriding peer. The Java array is copied into p0, and after
        /// SetData returns the managed contents are copied back, so changes made by the override
        /// reach the Java caller's array.
        /// </summary>
        static void n_SetData_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Rotation.Message.Eeprom_data.EEPROMDataInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            var p0 = (byte[]?) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
            __this.SetData (p0);
            if (p0 != null)
                JNIEnv.CopyArray (p0, native_p0);
        }
#pragma warning restore 0169

        [Register ("setData", "([B)V", "GetSetData_arrayBHandler")]
        public virtual unsafe void SetData (byte[]? p0)
        {
            const string __id = "setData.([B)V";
            // The Java method receives a copy of p0, not p0 itself; a null p0 reaches Java as a
            // null array.
            IntPtr native_p0 = JNIEnv.NewArray (p0);
            try {
                var __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_p0);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
                // Copying back keeps p0 in step with any writes Java made to the array. The local
                // reference is released only for a non-null array, since a null array never
                // created one.
                if (p0 != null) {
                    JNIEnv.CopyArray (native_p0, p0);
                    JNIEnv.DeleteLocalRef (native_p0);
                }
                global::System.GC.KeepAlive (p0);
            }
        }

        /// <summary>
        /// Shared per-type lookup table keyed by the Java class name; the method IDs for getData
        /// and setData are resolved through it.
        /// </summary>
        private static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/rotation/message/eeprom_data/EEPROMDataInputMessage", typeof (EEPROMDataInputMessage));
    }
}
