/*
 * Binds a Java factory that turns a frame into a message, the reverse of the frame factories.
 * CreateMessage passes the frame's JNI handle to Java's createMessage and wraps the result as an
 * IMtMessage. The static n_ method, reached through the cached handler, lets Java call a managed
 * override. All lookups go through the static _members table.
 */
using System;

#nullable enable

namespace Com.Ixdalin.Mtprotocol.General.Message.Rtc {
	/// <summary>
	/// The Java class already exists, so no Java wrapper is generated.
	/// </summary>
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/general/message/rtc/RTCTimestampMessageFactory", DoNotGenerateAcw=true)]
	public class RTCTimestampMessageFactory : global::Java.Lang.Object, IMtMessageFactory {
		/// <summary>
		/// Built when the runtime first requests it, then reused.
		/// </summary>
		static Delegate? cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_;

		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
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

		protected RTCTimestampMessageFactory (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe RTCTimestampMessageFactory () : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "()V";

			// Skips creating a Java object if one was attached before this constructor body ran.
			if (Handle != IntPtr.Zero)
				return;

			var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
			SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		static Delegate GetCreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_Handler ()
		{
			if (cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_ == null)
				cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_L (n_CreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_));
			return cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_;
		}

		/// <summary>
		/// Wraps the Java receiver and frame without taking their references and runs the virtual
		/// CreateMessage. It returns the message as a new local reference, or zero when the message
		/// is null.
		/// </summary>
		static IntPtr n_CreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<RTCTimestampMessageFactory> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<IMtFrame> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.CreateMessage (p0));
		}

		/// <summary>
		/// A null p0 is sent as a zero handle; a non-null one must derive from Java.Lang.Object or
		/// the cast throws InvalidCastException. The returned local reference is handed to the
		/// wrapper, which yields null for a Java null.
		/// </summary>
		[global::Android.Runtime.Register ("createMessage", "(Lcom/ixdalin/mtprotocol/MtFrame;)Lcom/ixdalin/mtprotocol/MtMessage;", "GetCreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_Handler")]
		public virtual unsafe IMtMessage? CreateMessage (IMtFrame? p0)
		{
			const string __id = "createMessage.(Lcom/ixdalin/mtprotocol/MtFrame;)Lcom/ixdalin/mtprotocol/MtMessage;";
			try {
				// Stack space for the single frame argument, freed on return.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<IMtMessage> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps p0 alive until Java has finished with its handle, even if the call throws.
				global::System.GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Its class name must match the Register attribute, since every __id string in this class
		/// is resolved through it.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/ixdalin/mtprotocol/general/message/rtc/RTCTimestampMessageFactory", typeof (RTCTimestampMessageFactory));
	}
}
