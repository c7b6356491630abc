/*
 * Wraps a Java factory that turns a protocol frame into a message, the opposite direction from a
 * frame factory. CreateMessage passes the frame's JNI handle to the Java createMessage method and
 * wraps the Java object it returns as an IMtMessage. When Java calls createMessage on an object
 * whose managed peer overrides it, the n_ callback forwards the call to the override and returns a
 * local reference to its result. All lookups go through the shared static _members table.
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
    [global::Android.Runtime.Register ("com/ixdalin/mtprotocol/rotation/message/grl_info/GRLDevInfoMessageFactory", DoNotGenerateAcw=true)]
    public class GRLDevInfoMessageFactory : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtMessageFactory {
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
        protected GRLDevInfoMessageFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

        [global::Android.Runtime.Register (".ctor", "()V", "")]
        public unsafe GRLDevInfoMessageFactory () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Skips creating an object when the Java side already built this peer and bound its
            // handle.
            if (Handle != IntPtr.Zero)
                return;

            try {
                // Allocates the Java object, binds its local reference, then runs the no-argument
                // Java constructor, in that order.
                JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
                SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
            } finally {
            }
        }

        /// <summary>
        /// Connector delegate for createMessage, built on first request and then held so that it
        /// stays reachable.
        /// </summary>
        static Delegate? cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_;
#pragma warning disable 0169
        static Delegate GetCreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_Handler ()
        {
            if (cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_ == null)
                cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_CreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_);
            return cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_;
        }

        /// <summary>
        /// Java calls this on an overriding peer: it finds the managed factory, wraps the frame
        /// without taking its reference, and returns a local reference to the message, or a null
        /// reference if the message is null.
        /// </summary>
        static IntPtr n_CreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Rotation.Message.Grl_info.GRLDevInfoMessageFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            var p0 = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtFrame> (native_p0, JniHandleOwnership.DoNotTransfer)!;
            IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.CreateMessage (p0));
            return __ret;
        }
#pragma warning restore 0169

        [Register ("createMessage", "(Lcom/ixdalin/mtprotocol/MtFrame;)Lcom/ixdalin/mtprotocol/MtMessage;", "GetCreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_Handler")]
        public virtual unsafe global::Com.Ixdalin.Mtprotocol.IMtMessage? CreateMessage (global::Com.Ixdalin.Mtprotocol.IMtFrame? p0)
        {
            const string __id = "createMessage.(Lcom/ixdalin/mtprotocol/MtFrame;)Lcom/ixdalin/mtprotocol/MtMessage;";
            try {
                var __args = stackalloc JniArgumentValue [1];
                // The frame must be a Java.Lang.Object subclass, or the cast throws
                // InvalidCastException; a null frame passes as a null Java reference.
                __args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
                // The wrapper takes over the returned local reference and releases it; a null Java
                // result comes back as null.
                return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtMessage> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                // Keeps p0 reachable until createMessage returns, so its handle stays valid for
                // the whole Java call.
                global::System.GC.KeepAlive (p0);
            }
        }

        /// <summary>
        /// Keyed by the Java class name, which must match the Register name above for any lookup to
        /// succeed.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/rotation/message/grl_info/GRLDevInfoMessageFactory", typeof (GRLDevInfoMessageFactory));
    }
}
