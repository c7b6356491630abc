/*
 * Wraps a second Java message factory whose createMessage turns a frame into a message, reachable
 * both from managed code and, through the callback path, from Java. The constructor binds a new
 * Java peer before any call is made. CreateMessage sends the frame handle over JNI and wraps the
 * returned object. The handler getter and n_ callback map a Java call back onto a managed
 * override. The static _members table resolves the class and its methods.
 */
using Android.Runtime;
using Com.Ixdalin.Mtprotocol.Glm100C.Message;
using Java.Interop;
using System;
namespace Com.Ixdalin.Mtprotocol.Glm100C.Message {
	[global::Android.Runtime.RegisterAttribute ("com/ixdalin/mtprotocol/glm100C/message/SimpleMessageFactory", DoNotGenerateAcw=true)]
	public class SimpleMessageFactory : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtMessageFactory {
		/// <summary>
		/// JNI class handle taken from the shared _members table.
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
		/// Wraps an existing Java object; transfer decides whether this wrapper takes over the
		/// reference.
		/// </summary>
		protected SimpleMessageFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[Register (".ctor", "()V", "")]
		public unsafe SimpleMessageFactory () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when a peer is already bound, so one wrapper never owns two Java
			// objects.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// The runtime type is passed so subclasses get their own Java type. SetHandle has
				// to come before FinishCreateInstance, which runs the constructor on this.
				var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for Java calls to createMessage, shared across instances.
		/// </summary>
		static Delegate cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_;
#pragma warning disable 0169
		static Delegate GetCreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_Handler ()
		{
			// Created on first request and reused for all later calls.
			if (cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_ == null)
				cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_CreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_);
			return cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_;
		}

		static IntPtr n_CreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// References come from the JNI caller and are not owned here; the result is returned
			// as a new local reference.
			SimpleMessageFactory __this = global::Java.Lang.Object.GetObject<SimpleMessageFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Ixdalin.Mtprotocol.IMtFrame? p0 = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtFrame> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.CreateMessage (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Binds CreateMessage to its Java name, its signature and the handler getter above.
		/// </summary>
		[Register ("createMessage", "(Lcom/ixdalin/mtprotocol/MtFrame;)Lcom/ixdalin/mtprotocol/MtMessage;", "GetCreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_Handler")]
		public unsafe virtual global::Com.Ixdalin.Mtprotocol.IMtMessage? CreateMessage (global::Com.Ixdalin.Mtprotocol.IMtFrame? p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null frame is passed as a zero handle, which Java sees as null.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Virtual invocation, so an override on the Java side is the one that runs.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("createMessage.(Lcom/ixdalin/mtprotocol/MtFrame;)Lcom/ixdalin/mtprotocol/MtMessage;", this, __args);
				// TransferLocalRef hands ownership of the returned local reference to the wrapper.
				return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtMessage> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps p0 reachable until the call completes, so its handle remains valid.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Static, so class and method IDs are resolved once for every instance.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/glm100C/message/SimpleMessageFactory", typeof (SimpleMessageFactory));
	}
}
