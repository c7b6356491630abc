/*
 * Lets managed code create a Java message-factory object and call its two methods over JNI, each
 * turning a frame into a message, and lets Java reach managed overrides of either. A static
 * peer-member table keyed by the Java class name drives construction and every call. Each method
 * has a cached callback getter, a static Java-to-managed entry and a virtual managed-to-Java
 * wrapper. createMessage takes the frame interface, while createSystemStateInputMessage takes the
 * MtBaseFrame class and returns SystemStateInputMessage.
 */
#pragma warning disable 1591

using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Linelaser.Message.SystemStates {
	/// <summary>
	/// The name must equal the one passed to _members below; no Java wrapper class is produced for
	/// this type.
	/// </summary>
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/linelaser/message/SystemStates/SystemStateMessageFactory", DoNotGenerateAcw=true)]
	public class SystemStateMessageFactory : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtMessageFactory {

		/// <summary>
		/// Shared by the constructor and both wrapper methods; each call passes a
		/// name-and-signature string that must match the Java declaration.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/ixdalin/mtprotocol/linelaser/message/SystemStates/SystemStateMessageFactory", typeof (SystemStateMessageFactory));

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Java class and managed type at which these members are declared. The runtime compares
		/// them with an instance's real type to choose how to dispatch calls on managed subclasses.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }

		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when a Java object of this class arrives in managed code without a wrapper.
		/// </summary>
		protected SystemStateMessageFactory (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe SystemStateMessageFactory () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when a subclass or the runtime has already bound a Java object.
			if (Handle != IntPtr.Zero)
				return;

			// The handle is bound before the Java constructor runs, so callbacks during
			// construction resolve to this object.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		static Delegate cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_;
#pragma warning disable 0169
		/// <summary>
		/// Builds the callback once and reuses it. The Register attribute on CreateMessage refers
		/// to this method by name, so Java calls can reach a managed override.
		/// </summary>
		static Delegate GetCreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_Handler ()
		{
			if (cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_ == null)
				cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_CreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_);
			return cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_;
		}

		/// <summary>
		/// Borrows the caller's local references and returns the message as a new local reference
		/// for Java.
		/// </summary>
		static IntPtr n_CreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SystemStates.SystemStateMessageFactory __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SystemStates.SystemStateMessageFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Ixdalin.Mtprotocol.IMtFrame? p0 = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtFrame> (native_p0, JniHandleOwnership.DoNotTransfer);
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.CreateMessage (p0));
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("createMessage", "(Lcom/ixdalin/mtprotocol/MtFrame;)Lcom/ixdalin/mtprotocol/MtMessage;", "GetCreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_Handler")]
		public unsafe virtual global::Com.Ixdalin.Mtprotocol.IMtMessage CreateMessage (global::Com.Ixdalin.Mtprotocol.IMtFrame p0)
		{
			try {
				var __args = stackalloc JniArgumentValue [1];
				// A null frame is sent as Java null; a non-null one must derive from
				// Java.Lang.Object, or the cast throws.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("createMessage.(Lcom/ixdalin/mtprotocol/MtFrame;)Lcom/ixdalin/mtprotocol/MtMessage;", this, __args);
				// The ! only silences the nullable warning: if Java returns null, this still
				// returns null despite the non-nullable return type.
				return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtMessage> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				GC.KeepAlive (p0);
			}
		}

		static Delegate cb_createSystemStateInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_;
#pragma warning disable 0169
		/// <summary>
		/// Same caching pattern, for Java calls to createSystemStateInputMessage.
		/// </summary>
		static Delegate GetCreateSystemStateInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_Handler ()
		{
			if (cb_createSystemStateInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_ == null)
				cb_createSystemStateInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_CreateSystemStateInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_);
			return cb_createSystemStateInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_;
		}

		static IntPtr n_CreateSystemStateInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SystemStates.SystemStateMessageFactory __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SystemStates.SystemStateMessageFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtBaseFrame? p0 = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtBaseFrame> (native_p0, JniHandleOwnership.DoNotTransfer);
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.CreateSystemStateInputMessage (p0));
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("createSystemStateInputMessage", "(Lcom/ixdalin/mtprotocol/glm100C/frame/MtBaseFrame;)Lcom/ixdalin/mtprotocol/linelaser/message/SystemStates/SystemStateInputMessage;", "GetCreateSystemStateInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_Handler")]
		public unsafe virtual global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SystemStates.SystemStateInputMessage? CreateSystemStateInputMessage (global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtBaseFrame? p0)
		{
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// The signature names the concrete MtBaseFrame and SystemStateInputMessage
				// classes, so it differs from createMessage's and must track the Java declaration.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("createSystemStateInputMessage.(Lcom/ixdalin/mtprotocol/glm100C/frame/MtBaseFrame;)Lcom/ixdalin/mtprotocol/linelaser/message/SystemStates/SystemStateInputMessage;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SystemStates.SystemStateInputMessage> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Holds p0's wrapper alive through the call so its handle stays valid.
				GC.KeepAlive (p0);
			}
		}

	}
}
#pragma warning restore 1591
