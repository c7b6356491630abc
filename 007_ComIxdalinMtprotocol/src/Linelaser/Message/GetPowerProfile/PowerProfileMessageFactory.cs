/*
 * Bridges a Java factory that builds message objects from frames. Managed calls to CreateMessage
 * and CreatePowerProfileInputMessage go through the static _members table to the Java methods with
 * matching JNI descriptors. When Java calls either method on an object with a managed override,
 * the matching n_ handler unwraps the handles, runs the managed method and returns a local
 * reference. Each handler delegate is built on first lookup and cached in a static field.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Linelaser.Message.GetPowerProfile {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.GetPowerProfile']/class[@name='PowerProfileMessageFactory']"
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/linelaser/message/GetPowerProfile/PowerProfileMessageFactory", DoNotGenerateAcw=true)]
	#pragma warning disable CS1591
	public partial class PowerProfileMessageFactory : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtMessageFactory {
		/// <summary>
		/// Caches the JNI callback delegate for createMessage; only
		/// GetCreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_Handler fills and reads it.
		/// </summary>
		static Delegate cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_;
		/// <summary>
		/// Hides the base class_ref with the Java class handle that _members resolved.
		/// </summary>
		internal static new nint class_ref {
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
		protected override nint ThresholdClass {
			// Along with ThresholdType, tells the invoke helpers whether to call this Java class
			// directly or to dispatch virtually for a managed subclass.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object; transfer decides whether this wrapper owns the reference.
		/// </summary>
		protected PowerProfileMessageFactory (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.GetPowerProfile']/class[@name='PowerProfileMessageFactory']/constructor[@name='PowerProfileMessageFactory' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe PowerProfileMessageFactory () : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// Returns early when a subclass constructor or the runtime has already bound a Java
			// object.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// GetType() lets a managed subclass get its own Java peer; the handle is stored
				// before FinishCreateInstance completes the Java construction.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// The runtime finds this getter by the name in CreateMessage's Register attribute; the
		/// null check creates the wrapper only once.
		/// </summary>
		private static Delegate GetCreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_Handler ()
		{
			if (cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_ == null)
				cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_CreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_);
			return cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_;
		}

		/// <summary>
		/// Entry for Java calls of an overridden createMessage: handles are unwrapped without
		/// taking ownership, and the result returns as a new local reference.
		/// </summary>
		static IntPtr n_CreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Linelaser.Message.GetPowerProfile.PowerProfileMessageFactory> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.IMtFrame> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.CreateMessage (p0));
		}

		/// <summary>
		/// Passes the frame handle, or zero for null, to Java createMessage and wraps the returned
		/// message; a null Java result gives null.
		/// </summary>
		[global::Android.Runtime.Register ("createMessage", "(Lcom/ixdalin/mtprotocol/MtFrame;)Lcom/ixdalin/mtprotocol/MtMessage;", "GetCreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_Handler")]
		public virtual unsafe global::Com.Ixdalin.Mtprotocol.IMtMessage? CreateMessage (global::Com.Ixdalin.Mtprotocol.IMtFrame? p0)
		{
			try {
				var __args = stackalloc JniArgumentValue [1];
				// p0 must be a Java.Lang.Object peer for the cast to succeed.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("createMessage.(Lcom/ixdalin/mtprotocol/MtFrame;)Lcom/ixdalin/mtprotocol/MtMessage;", this, __args);
				// TransferLocalRef gives the returned local reference to the new wrapper.
				return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtMessage> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps p0 alive until Java is done, since only its raw handle was passed.
				global::System.GC.KeepAlive (p0);
			}
		}

		static Delegate cb_createPowerProfileInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_;
		/// <summary>
		/// Same lazy caching as the createMessage handler, for createPowerProfileInputMessage.
		/// </summary>
		private static Delegate GetCreatePowerProfileInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_Handler ()
		{
			if (cb_createPowerProfileInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_ == null)
				cb_createPowerProfileInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_CreatePowerProfileInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_);
			return cb_createPowerProfileInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_;
		}

		static IntPtr n_CreatePowerProfileInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Linelaser.Message.GetPowerProfile.PowerProfileMessageFactory> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			// The Java signature takes MtBaseFrame, so the argument is unwrapped as that class
			// rather than as the IMtFrame interface.
			var p0 = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtBaseFrame> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.CreatePowerProfileInputMessage (p0));
		}

		/// <summary>
		/// Calls Java createPowerProfileInputMessage with the frame handle, or zero for null, and
		/// wraps the result as the concrete PowerProfileInputMessage type.
		/// </summary>
		[global::Android.Runtime.Register ("createPowerProfileInputMessage", "(Lcom/ixdalin/mtprotocol/glm100C/frame/MtBaseFrame;)Lcom/ixdalin/mtprotocol/linelaser/message/GetPowerProfile/PowerProfileInputMessage;", "GetCreatePowerProfileInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_Handler")]
		public virtual unsafe global::Com.Ixdalin.Mtprotocol.Linelaser.Message.GetPowerProfile.PowerProfileInputMessage? CreatePowerProfileInputMessage (global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtBaseFrame? p0)
		{
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// The descriptor must match the Java method exactly, including both full class
				// paths, or the lookup fails at run time.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("createPowerProfileInputMessage.(Lcom/ixdalin/mtprotocol/glm100C/frame/MtBaseFrame;)Lcom/ixdalin/mtprotocol/linelaser/message/GetPowerProfile/PowerProfileInputMessage;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Linelaser.Message.GetPowerProfile.PowerProfileInputMessage> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Static readonly, so it is ready before any member above reads it; the class path must
		/// match the Java class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/linelaser/message/GetPowerProfile/PowerProfileMessageFactory", typeof (PowerProfileMessageFactory));
	}
}
