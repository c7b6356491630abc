/*
 * Wraps a Java factory whose createMessage turns an IMtFrame into an IMtMessage, the reverse of
 * createFrame on the frame factory. Calls from .NET go through _members by JNI name and signature.
 * Calls from Java to a .NET override enter through the static n_ callback, whose delegate is
 * cached on first request. Here both the frame argument and the returned message are nullable, so
 * null passes through in either direction.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.General.Message.Echo
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.ixdalin.mtprotocol.general.message.echo']/class[@name='DoEchoMessageFactory']"
	[Register ("com/ixdalin/mtprotocol/general/message/echo/DoEchoMessageFactory", DoNotGenerateAcw=true)]
	public class DoEchoMessageFactory : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtMessageFactory {

		/// <summary>
		/// Returns the JNI handle of the Java class that _members resolved.
		/// </summary>
		internal static IntPtr class_ref {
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
		/// Used by the runtime to wrap an existing Java object; transfer decides who owns the JNI
		/// reference.
		/// </summary>
		protected DoEchoMessageFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Cached marshaling delegate for Java-to-.NET calls of createMessage, built once by the
		/// handler below.
		/// </summary>
		static Delegate cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_;
#pragma warning disable 0169
		static Delegate GetCreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_Handler ()
		{
			if (cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_ == null)
				cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_CreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_);
			return cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_;
		}

		/// <summary>
		/// Looks up the managed peers of the instance and the frame without taking ownership, calls
		/// the virtual CreateMessage, and gives Java a new local reference to the result; a null
		/// message becomes a null reference.
		/// </summary>
		static IntPtr n_CreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			DoEchoMessageFactory __this = global::Java.Lang.Object.GetObject<DoEchoMessageFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Ixdalin.Mtprotocol.IMtFrame? p0 = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtFrame> (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.CreateMessage (p0));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.general.message.echo']/class[@name='DoEchoMessageFactory']/constructor[@name='DoEchoMessageFactory' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe DoEchoMessageFactory () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// When Java created this object and the runtime built its managed peer, a handle
			// already exists and no second Java instance is made.
			if (Handle != IntPtr.Zero)
				return;

			// SetHandle binds this wrapper and takes over the local reference before
			// FinishCreateInstance completes the no-argument constructor call.
			JniObjectReference reference = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (reference.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.general.message.echo']/class[@name='DoEchoMessageFactory']/method[@name='createMessage' and count(parameter)=1 and parameter[1][@type='com.ixdalin.mtprotocol.MtFrame']]"
		[Register ("createMessage", "(Lcom/ixdalin/mtprotocol/MtFrame;)Lcom/ixdalin/mtprotocol/MtMessage;", "GetCreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_Handler")]
		public virtual unsafe global::Com.Ixdalin.Mtprotocol.IMtMessage? CreateMessage (global::Com.Ixdalin.Mtprotocol.IMtFrame? p0)
		{
			// Passes the frame's handle, or a null reference for null p0, calls createMessage
			// virtually, and wraps the returned local reference, which the wrapper then owns; a
			// null result from Java comes back as null. GC.KeepAlive in the finally block keeps p0
			// reachable until Java has finished with its handle.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("createMessage.(Lcom/ixdalin/mtprotocol/MtFrame;)Lcom/ixdalin/mtprotocol/MtMessage;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtMessage> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Per-class JNI lookup table keyed by the Java class name; the constructor and
		/// createMessage resolve through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/general/message/echo/DoEchoMessageFactory", typeof (DoEchoMessageFactory));
	}
}
