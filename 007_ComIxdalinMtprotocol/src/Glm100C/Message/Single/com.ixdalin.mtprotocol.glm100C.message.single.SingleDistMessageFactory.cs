/*
 * Wraps a Java factory that turns frames into messages, the opposite direction of
 * SingleDistFrameFactory. CreateMessage takes any IMtFrame and returns an IMtMessage.
 * CreateSingleDistInputMessage takes an MtBaseFrame and returns the concrete
 * SingleDistInputMessage, whose Distance can be read without a cast. Both calls go through
 * _members using their JNI signatures, and each has a cached delegate and n_ callback so Java can
 * reach managed overrides. Any decoding of the frame happens in Java; this class only passes
 * handles across.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Glm100C.Message.Single {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.single']/class[@name='SingleDistMessageFactory']"
	[Register ("com/ixdalin/mtprotocol/glm100C/message/single/SingleDistMessageFactory", DoNotGenerateAcw=true)]
	public class SingleDistMessageFactory : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtMessageFactory {
		static Delegate cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on CreateMessage; builds the callback delegate on first
		/// request and returns the cached one after that.
		/// </summary>
		static Delegate GetCreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_Handler ()
		{
			if (cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_ == null)
				cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_CreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_);
			return cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_;
		}

		/// <summary>
		/// Borrows both handles with DoNotTransfer, then calls the virtual CreateMessage so a
		/// managed override decides which message Java receives.
		/// </summary>
		static IntPtr n_CreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Single.SingleDistMessageFactory __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Single.SingleDistMessageFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Ixdalin.Mtprotocol.IMtFrame p0 = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtFrame> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The managed result is returned as a local JNI reference, the form a native method
			// gives back to Java.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.CreateMessage (p0));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// One static table per type; every Java call in this class is resolved through it by its
		/// __id string.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/glm100C/message/single/SingleDistMessageFactory", typeof (SingleDistMessageFactory));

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

		protected SingleDistMessageFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.single']/class[@name='SingleDistMessageFactory']/constructor[@name='SingleDistMessageFactory' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe SingleDistMessageFactory () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// An already bound peer keeps its Java object; no second instance is created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Calls Java createMessage with p0 and wraps the result; what an unknown or malformed
		/// frame produces is decided by the Java method.
		/// </summary>
		[Register ("createMessage", "(Lcom/ixdalin/mtprotocol/MtFrame;)Lcom/ixdalin/mtprotocol/MtMessage;", "GetCreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_Handler")]
		public virtual unsafe global::Com.Ixdalin.Mtprotocol.IMtMessage CreateMessage (global::Com.Ixdalin.Mtprotocol.IMtFrame p0)
		{
			const string __id = "createMessage.(Lcom/ixdalin/mtprotocol/MtFrame;)Lcom/ixdalin/mtprotocol/MtMessage;";
		
			try {
				// A single stack slot holds p0, matching the one MtFrame parameter in the JNI
				// signature.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// The local reference is taken over by the wrapper. The static type is only
				// IMtMessage; CreateSingleDistInputMessage returns the concrete type directly.
				return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtMessage> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps p0 reachable until Java returns, so its handle is not released during the
				// call.
				global::System.GC.KeepAlive (p0);
			}
		}

		static Delegate cb_createSingleDistInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_;
#pragma warning disable 0169
		/// <summary>
		/// Lazily builds and caches the callback named in the Register attribute on
		/// CreateSingleDistInputMessage.
		/// </summary>
		static Delegate GetCreateSingleDistInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_Handler ()
		{
			if (cb_createSingleDistInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_ == null)
				cb_createSingleDistInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_CreateSingleDistInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_);
			return cb_createSingleDistInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_;
		}

		/// <summary>
		/// Maps the borrowed frame handle to an MtBaseFrame, a narrower type than the IMtFrame in
		/// CreateMessage, before calling the managed method.
		/// </summary>
		static IntPtr n_CreateSingleDistInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Single.SingleDistMessageFactory __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Single.SingleDistMessageFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtBaseFrame p0 = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtBaseFrame> (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.CreateSingleDistInputMessage (p0));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.single']/class[@name='SingleDistMessageFactory']/method[@name='createSingleDistInputMessage' and count(parameter)=1 and parameter[1][@type='com.ixdalin.mtprotocol.glm100C.frame.MtBaseFrame']]"
		[Register ("createSingleDistInputMessage", "(Lcom/ixdalin/mtprotocol/glm100C/frame/MtBaseFrame;)Lcom/ixdalin/mtprotocol/glm100C/message/single/SingleDistInputMessage;", "GetCreateSingleDistInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_Handler")]
		public virtual unsafe global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Single.SingleDistInputMessage CreateSingleDistInputMessage (global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtBaseFrame p0)
		{
			// The JNI signature fixes both the MtBaseFrame parameter and the
			// SingleDistInputMessage return type; a mismatch with the Java method makes the lookup
			// fail.
			const string __id = "createSingleDistInputMessage.(Lcom/ixdalin/mtprotocol/glm100C/frame/MtBaseFrame;)Lcom/ixdalin/mtprotocol/glm100C/message/single/SingleDistInputMessage;";
		
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// TransferLocalRef hands the result's local reference to the new
				// SingleDistInputMessage wrapper, which then releases it.
				return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Single.SingleDistInputMessage> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Holds p0 alive until the Java call has finished with its handle.
				global::System.GC.KeepAlive (p0);
			}
		}

	}
}
