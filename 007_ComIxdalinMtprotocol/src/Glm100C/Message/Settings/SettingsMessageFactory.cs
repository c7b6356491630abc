/*
 * Binds the Java SettingsMessageFactory, whose createMessage turns an MtFrame into an MtMessage,
 * for .NET callers and for managed subclasses. Calls from .NET go through CreateMessage, which
 * passes the frame's handle to the Java method and wraps the returned reference. When Java calls
 * createMessage on an object whose managed type overrides it, the cached handler routes the call
 * to n_CreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_. That callback unwraps both references and
 * dispatches to the override.
 */
using System;

using Android.Runtime;
using Java.Interop;
using Com.Ixdalin.Mtprotocol;
using System.ComponentModel;

namespace Com.Ixdalin.Mtprotocol.Glm100C.Message.Settings
{
    [global::Android.Runtime.Register("com/ixdalin/mtprotocol/glm100C/message/settings/SettingsMessageFactory", DoNotGenerateAcw = true)]
    public class SettingsMessageFactory : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtMessageFactory
    {
        internal static new global::System.IntPtr class_ref
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Resolves the Java class and method IDs; CreateMessage looks up createMessage here by its
        /// name and full signature.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("com/ixdalin/mtprotocol/glm100C/message/settings/SettingsMessageFactory", typeof(SettingsMessageFactory));

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get
            {
                return _members;
            }
        }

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

        protected SettingsMessageFactory(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Static so that the delegate stays reachable for as long as Java may call it.
        /// </summary>
        static Delegate cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_;
#pragma warning disable 0169
        static Delegate GetCreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_Handler()
        {
            if (cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_ == null)
                cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_L)n_CreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_);
            return cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_;
        }

        /// <summary>
        /// Java calls this when a managed subclass overrides createMessage. Both incoming
        /// references are borrowed from the caller. The managed result becomes a new local
        /// reference, or IntPtr.Zero if it is null, which Java owns once the call returns.
        /// </summary>
        static IntPtr n_CreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            Com.Ixdalin.Mtprotocol.Glm100C.Message.Settings.SettingsMessageFactory __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.Message.Settings.SettingsMessageFactory>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Com.Ixdalin.Mtprotocol.IMtFrame p0 = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtFrame>(native_p0, JniHandleOwnership.DoNotTransfer);
            return global::Android.Runtime.JNIEnv.ToLocalJniHandle(__this.CreateMessage(p0));
        }
#pragma warning restore 0169

        [global::Android.Runtime.Register("createMessage", "(Lcom/ixdalin/mtprotocol/MtFrame;)Lcom/ixdalin/mtprotocol/MtMessage;", "GetCreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_Handler")]
        public virtual unsafe global::Com.Ixdalin.Mtprotocol.IMtMessage CreateMessage(global::Com.Ixdalin.Mtprotocol.IMtFrame p0)
        {
            try
            {
                const string __id = "createMessage.(Lcom/ixdalin/mtprotocol/MtFrame;)Lcom/ixdalin/mtprotocol/MtMessage;";
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                // A null frame is sent as a Java null. A non-null frame must derive from
                // Java.Lang.Object, because the cast used to read its Handle throws otherwise.
                __args[0] = new JniArgumentValue((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, __args);
                // TransferLocalRef takes over the local reference returned by the call and frees
                // it; a Java null result comes back as null.
                return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtMessage>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                // Keeps the frame's wrapper alive until the Java call has finished, so a finalizer
                // cannot release its handle while Java still uses it.
                GC.KeepAlive(p0);
            }
        }

        [Register(".ctor", "()V", "")]
        public unsafe SettingsMessageFactory() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Returns early if the object is already bound to a Java instance, as when a subclass
            // or the runtime has set the handle.
            if (((global::Java.Lang.Object)this).Handle != IntPtr.Zero)
                return;

            const string __id = "()V";

            try
            {
                var __r = _members.InstanceMethods.StartCreateInstance(__id, ((object)this).GetType(), null);
                SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance(__id, this, null);
            }
            finally
            {
            }
        }

    }
}
