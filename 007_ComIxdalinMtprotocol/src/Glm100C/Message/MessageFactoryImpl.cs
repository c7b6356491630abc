/*
 * Lets managed code turn a frame into a message by calling the Java createMessage method on a
 * paired Java object, and lets Java reach a managed override of that method. Construction creates
 * the Java peer first. CreateMessage then passes the frame's handle across JNI and wraps the
 * returned reference. The handler getter and n_ callback serve the other direction: they resolve
 * the managed peer from a JNI handle and call CreateMessage on it. Every lookup goes through the
 * one static _members table tied to the Java class name.
 */
using Android.Runtime;
using Com.Ixdalin.Mtprotocol.Glm100C.Message;
using Java.Interop;
using System;
namespace Com.Ixdalin.Mtprotocol.Glm100C.Message {
	[global::Android.Runtime.RegisterAttribute ("com/ixdalin/mtprotocol/glm100C/message/MessageFactoryImpl", DoNotGenerateAcw=true)]
	public class MessageFactoryImpl : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtMessageFactory {
		/// <summary>
		/// Raw JNI class handle, read from the shared _members table instead of being looked up
		/// again.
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
		/// Reports this class as the threshold the Java.Lang.Object base uses when choosing how to
		/// dispatch calls.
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
		/// Wraps an existing Java object; transfer decides whether this wrapper takes over the JNI
		/// reference.
		/// </summary>
		protected MessageFactoryImpl (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[Register (".ctor", "()V", "")]
		public unsafe MessageFactoryImpl () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means a Java peer is bound, so creating another would
			// leave two Java objects behind one wrapper.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// GetType() is used rather than this class, so a managed subclass gets its own
				// Java type. The handle must be set before FinishCreateInstance runs the Java
				// constructor on this.
				var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for the Java-to-managed path, shared by all instances.
		/// </summary>
		static Delegate cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_;
#pragma warning disable 0169
		static Delegate GetCreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_Handler ()
		{
			// Built on the first request and reused for later ones.
			if (cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_ == null)
				cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_CreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_);
			return cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_;
		}

		static IntPtr n_CreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// Neither reference is owned here, since the JNI caller keeps them; the result is
			// handed back as a new local reference.
			MessageFactoryImpl __this = global::Java.Lang.Object.GetObject<MessageFactoryImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Ixdalin.Mtprotocol.IMtFrame? p0 = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtFrame> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.CreateMessage (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Binds the managed method to the Java name, the JNI signature and the handler getter
		/// above.
		/// </summary>
		[Register ("createMessage", "(Lcom/ixdalin/mtprotocol/MtFrame;)Lcom/ixdalin/mtprotocol/MtMessage;", "GetCreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_Handler")]
		public unsafe virtual global::Com.Ixdalin.Mtprotocol.IMtMessage? CreateMessage (global::Com.Ixdalin.Mtprotocol.IMtFrame? p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null frame crosses as a zero handle, which Java receives as null.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Virtual invocation, so a Java subclass override of createMessage is the one that
				// runs.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("createMessage.(Lcom/ixdalin/mtprotocol/MtFrame;)Lcom/ixdalin/mtprotocol/MtMessage;", this, __args);
				// TransferLocalRef lets the wrapper take ownership of the returned local
				// reference.
				return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtMessage> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps p0 reachable until the call returns, so its handle stays valid during the
				// JNI call.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Static, so class and method IDs are resolved once and shared by every instance.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/glm100C/message/MessageFactoryImpl", typeof (MessageFactoryImpl));
	}
}
