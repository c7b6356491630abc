/*
 * Binds the Java LaserOffMessage class to .NET as a subclass of SimpleMessage. It declares nothing
 * of its own beyond the JNI peer plumbing and a no-argument constructor, so all message behaviour
 * comes from SimpleMessage. The static _members table resolves the Java class by name, and every
 * member here uses it.
 */
using System;

using Android.Runtime;
using Java.Interop;
using Com.Ixdalin.Mtprotocol;
using System.ComponentModel;

namespace Com.Ixdalin.Mtprotocol.Glm100C.Message.Laser
{
    /// <summary>
    /// DoNotGenerateAcw stops the build from emitting a Java wrapper for this type, because the
    /// registered Java class already exists.
    /// </summary>
    [global::Android.Runtime.Register("com/ixdalin/mtprotocol/glm100C/message/laser/LaserOffMessage", DoNotGenerateAcw = true)]
    public class LaserOffMessage : SimpleMessage
    {
        internal static new global::System.IntPtr class_ref
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Caches the Java class and its constructor ID. The string must match the Java class path
        /// exactly, because every handle below is read from this table.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("com/ixdalin/mtprotocol/glm100C/message/laser/LaserOffMessage", typeof(LaserOffMessage));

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

        /// <summary>
        /// The runtime uses this constructor to wrap a Java object that already exists; transfer
        /// says whether this wrapper takes over the JNI reference.
        /// </summary>
        protected LaserOffMessage(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        [Register(".ctor", "()V", "")]
        public unsafe LaserOffMessage() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // If a derived constructor or the runtime has already bound a Java object, building
            // another one would leave the first unowned, so the constructor stops here.
            if (((global::Java.Lang.Object)this).Handle != IntPtr.Zero)
                return;

            const string __id = "()V";

            try
            {
                var __r = _members.InstanceMethods.StartCreateInstance(__id, ((object)this).GetType(), null);
                // The local reference becomes one owned by this wrapper before
                // FinishCreateInstance runs the ()V constructor, so callbacks made during
                // construction find the peer.
                SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance(__id, this, null);
            }
            finally
            {
            }
        }
    }
}
