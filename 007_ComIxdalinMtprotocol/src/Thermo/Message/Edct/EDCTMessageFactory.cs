/*
 * Wraps a Java factory that builds message objects from received frames: CreateMessage maps any
 * frame to a generic message, and CreateEDCTInputMessage maps a base frame to an EDCT input
 * message. Each method has two paths. A managed call packs the frame's handle into one JNI
 * argument and invokes the Java method of the same name. A Java call on a managed subclass enters
 * through a static callback, which unwraps the handles and calls the virtual C# method so the
 * override runs. Both paths share the static member table, and the object needs its Java peer from
 * the constructor before any of this works.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Thermo.Message.Edct {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.edct']/class[@name='EDCTMessageFactory']"
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/thermo/message/edct/EDCTMessageFactory", DoNotGenerateAcw=true)]
	public class EDCTMessageFactory : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtMessageFactory {
		/// <summary>
		/// Member table tied to the Java factory class; both factory methods look up their Java
		/// method IDs through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/thermo/message/edct/EDCTMessageFactory", typeof (EDCTMessageFactory));

		internal static new IntPtr class_ref {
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

		/// <summary>
		/// Builds the wrapper around a Java reference that already exists, with transfer deciding
		/// ownership.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE0060:Remove unused parameter", Justification = "Called from native code.")]
		protected EDCTMessageFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE0060:Remove unused parameter", Justification = "Called from native code.")]
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe EDCTMessageFactory ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns early when a Java instance is already attached, so no second Java object is
			// created.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				JniObjectReference o;
				// The runtime type picks the Java counterpart of a managed subclass, and the
				// handle is set before the Java constructor runs.
				o = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Cached once and reused for every request from the runtime.
		/// </summary>
		static Delegate? cb_createEDCTInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_;
#pragma warning disable 0169
		/// <summary>
		/// The runtime binds this delegate as the native body of createEDCTInputMessage for managed
		/// subclasses that override CreateEDCTInputMessage.
		/// </summary>
		static Delegate GetCreateEDCTInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_Handler ()
		{
			if (cb_createEDCTInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_ == null)
				cb_createEDCTInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_CreateEDCTInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_);
			return cb_createEDCTInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_;
		}

		/// <summary>
		/// Converts Java's receiver and frame handles into managed objects without taking
		/// ownership, calls the virtual method, and returns the result as a new local reference.
		/// </summary>
		static IntPtr n_CreateEDCTInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Thermo.Message.Edct.EDCTMessageFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtBaseFrame> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			var __ret = __this.CreateEDCTInputMessage (p0);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		/// <summary>
		/// The frame is sent as a null Java reference when p0 is null; whether that yields null or
		/// fails is decided by the Java method.
		/// </summary>
		[global::Android.Runtime.Register ("createEDCTInputMessage", "(Lcom/ixdalin/mtprotocol/glm100C/frame/MtBaseFrame;)Lcom/ixdalin/mtprotocol/thermo/message/edct/EDCTInputMessage;", "GetCreateEDCTInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_Handler")]
		public virtual unsafe global::Com.Ixdalin.Mtprotocol.Thermo.Message.Edct.EDCTInputMessage? CreateEDCTInputMessage (global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtBaseFrame? p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Looks up the Java method by its name plus full signature; a change in either
				// parameter or return type on the Java side makes this lookup fail.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("createEDCTInputMessage.(Lcom/ixdalin/mtprotocol/glm100C/frame/MtBaseFrame;)Lcom/ixdalin/mtprotocol/thermo/message/edct/EDCTInputMessage;", this, __args);
				// Takes ownership of the returned local reference; a zero handle comes back as
				// null.
				return global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Thermo.Message.Edct.EDCTInputMessage> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the frame alive for the whole call, so its handle is not released while
				// Java is still reading it.
				global::System.GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Holds the callback delegate for createMessage, created on first use.
		/// </summary>
		static Delegate? cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_;
#pragma warning disable 0169
		static Delegate GetCreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_Handler ()
		{
			if (cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_ == null)
				cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_CreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_);
			return cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_;
		}

		/// <summary>
		/// The argument is unwrapped as the frame interface, so any Java object of that type is
		/// accepted here, not only base frames.
		/// </summary>
		static IntPtr n_CreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Thermo.Message.Edct.EDCTMessageFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.IMtFrame> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			var __ret = __this.CreateMessage (p0);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		/// <summary>
		/// Returns the result as the message interface; GetObject picks a wrapper for whatever Java
		/// class came back, and a null result stays null.
		/// </summary>
		[global::Android.Runtime.Register ("createMessage", "(Lcom/ixdalin/mtprotocol/MtFrame;)Lcom/ixdalin/mtprotocol/MtMessage;", "GetCreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_Handler")]
		public virtual unsafe global::Com.Ixdalin.Mtprotocol.IMtMessage? CreateMessage (global::Com.Ixdalin.Mtprotocol.IMtFrame? p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("createMessage.(Lcom/ixdalin/mtprotocol/MtFrame;)Lcom/ixdalin/mtprotocol/MtMessage;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.IMtMessage> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the frame argument alive until createMessage has returned.
				global::System.GC.KeepAlive (p0);
			}
		}

	}
}
