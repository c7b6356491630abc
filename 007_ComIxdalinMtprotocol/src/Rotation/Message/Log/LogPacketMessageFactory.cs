/*
 * Wraps a Java factory that turns an IMtFrame into an IMtMessage. Managed calls to CreateMessage
 * pass the frame's JNI handle to the Java createMessage method and wrap the returned Java object.
 * When Java calls createMessage on a managed subclass, the n_ callback sends the call back to the
 * managed override.
 */
#nullable restore
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Rotation.Message.Log {
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/rotation/message/log/LogPacketMessageFactory", DoNotGenerateAcw=true)]
	public class LogPacketMessageFactory : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtMessageFactory {

		/// <summary>
		/// Caches the Java class and the createMessage method ID for every call made through this
		/// factory.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/rotation/message/log/LogPacketMessageFactory", typeof (LogPacketMessageFactory));

		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE0060:Remove unused parameter", Justification = "Required to preserve the correct constructor for marshaling")]
		protected LogPacketMessageFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "()V", "")]
		public unsafe LogPacketMessageFactory () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			var local_ref = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (local_ref.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		static Delegate? cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_;
#pragma warning disable 0169
		/// <summary>
		/// Named in CreateMessage's Register attribute. It builds the Java-to-managed delegate once
		/// and reuses it.
		/// </summary>
		static Delegate GetCreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_Handler ()
		{
			if (cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_ == null)
				cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_CreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_);
			return cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_;
		}

		/// <summary>
		/// Java-side entry for createMessage on a managed subclass. It wraps the frame argument
		/// without taking ownership, calls the virtual CreateMessage, and returns the result to
		/// Java.
		/// </summary>
		static IntPtr n_CreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Rotation.Message.Log.LogPacketMessageFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtFrame> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			// ToLocalJniHandle gives the Java caller a new local reference to the result, which it
			// can use after this method returns.
			return JNIEnv.ToLocalJniHandle (__this.CreateMessage (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// The JNI signature takes a com/ixdalin/mtprotocol/MtFrame and returns a
		/// com/ixdalin/mtprotocol/MtMessage.
		/// </summary>
		[Register ("createMessage", "(Lcom/ixdalin/mtprotocol/MtFrame;)Lcom/ixdalin/mtprotocol/MtMessage;", "GetCreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_Handler")]
		public virtual unsafe global::Com.Ixdalin.Mtprotocol.IMtMessage? CreateMessage (global::Com.Ixdalin.Mtprotocol.IMtFrame? p0)
		{
			const string __id = "createMessage.(Lcom/ixdalin/mtprotocol/MtFrame;)Lcom/ixdalin/mtprotocol/MtMessage;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null frame is passed to Java as a zero handle. A non-null frame is cast to
				// Java.Lang.Object to read its handle, so an IMtFrame that does not derive from
				// Java.Lang.Object causes an InvalidCastException here.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// The returned local reference is handed to the wrapper with TransferLocalRef. A
				// zero handle from Java yields null.
				return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtMessage> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the frame's managed peer alive until the Java call has returned, so its
				// handle cannot be released while Java is still using it.
				GC.KeepAlive (p0);
			}
		}
	}
}
