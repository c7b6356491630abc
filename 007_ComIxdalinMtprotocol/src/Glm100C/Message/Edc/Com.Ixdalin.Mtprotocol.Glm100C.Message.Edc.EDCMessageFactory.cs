/*
 * Lets .NET code use a Java factory that builds message objects from protocol frames. Each call
 * turns its frame argument into a JNI handle, invokes the Java method and wraps the returned Java
 * object as a managed peer. Calls can also arrive from Java: when Java invokes
 * createEDCInputMessage or createMessage on an instance whose C# type overrides them, the runtime
 * gets cached delegates from the Get...Handler connectors, and their n_ entry points call the
 * virtual C# method. Both directions share the static _members, which ties this managed type to
 * the Java class name.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Glm100C.Message.Edc
{
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/glm100C/message/edc/EDCMessageFactory", DoNotGenerateAcw=true)]
	public partial class EDCMessageFactory : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtMessageFactory {

		/// <summary>
		/// Gives the JNI class handle held by _members, the same value ThresholdClass returns, for
		/// code in the assembly that needs this Java class.
		/// </summary>
		internal new static nint class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		protected EDCMessageFactory (global::System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCMessageFactory']/constructor[@name='EDCMessageFactory' and count(parameter)=0]"
		[global::Android.Runtime.RegisterAttribute (".ctor", "()V", "")]
		public unsafe EDCMessageFactory () : base (global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means Java is already constructing this object and created the
			// managed peer along the way, so a second Java instance must not be made.
			if (((global::Java.Lang.Object) this).Handle != global::System.IntPtr.Zero)
				return;

			// StartCreateInstance yields the Java object for the no-argument "()V" constructor,
			// and SetHandle binds it to this wrapper and takes over its local reference.
			// FinishCreateInstance then completes construction, so these three calls must stay in
			// this order.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
			SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		static Delegate? cb_createEDCInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_;
#pragma warning disable IL2026 // Removing code may change behavior at runtime. Consider testing by setting property 'UseInterpretedCode' in your project file.
		static Delegate GetCreateEDCInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_Handler ()
		{
			if (cb_createEDCInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_ == null)
				cb_createEDCInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_CreateEDCInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_);
			return cb_createEDCInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_;
		}

		/// <summary>
		/// Runs when Java calls createEDCInputMessage on an object with a C# override. It finds the
		/// existing peer for native__this, wraps the frame without taking its reference, calls the
		/// virtual method, and returns the result to Java as a new local reference.
		/// </summary>
		static IntPtr n_CreateEDCInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.Message.Edc.EDCMessageFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtBaseFrame> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			var __ret = JNIEnv.ToLocalJniHandle (__this.CreateEDCInputMessage (p0));
			return __ret;
		}
#pragma warning restore IL2026

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCMessageFactory']/method[@name='createEDCInputMessage' and count(parameter)=1 and parameter[1][@type='com.ixdalin.mtprotocol.glm100C.frame.MtBaseFrame']]"
		[global::Android.Runtime.Register ("createEDCInputMessage", "(Lcom/ixdalin/mtprotocol/glm100C/frame/MtBaseFrame;)Lcom/ixdalin/mtprotocol/glm100C/message/edc/EDCInputMessage;", "GetCreateEDCInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_Handler")]
		public virtual unsafe global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Edc.EDCInputMessage? CreateEDCInputMessage (global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtBaseFrame? p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null frame reaches Java as a null reference, since its handle is IntPtr.Zero.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// For an object of exactly this type the Java method is called virtually. For a C#
				// subclass it is called non-virtually, so an override that calls base runs the
				// Java code instead of looping back through the n_ entry point.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("createEDCInputMessage.(Lcom/ixdalin/mtprotocol/glm100C/frame/MtBaseFrame;)Lcom/ixdalin/mtprotocol/glm100C/message/edc/EDCInputMessage;", this, __args);
				// TransferLocalRef hands the call's local reference to the returned wrapper, which
				// then releases it; a zero handle yields null.
				return global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.Message.Edc.EDCInputMessage> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				// Keeps p0's wrapper reachable until Java returns, so the collector cannot free
				// its handle while Java still uses it.
				global::System.GC.KeepAlive (p0);
			}
		}

		static Delegate? cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_;
#pragma warning disable IL2026 // Removing code may change behavior at runtime. Consider testing by setting property 'UseInterpretedCode' in your project file.
		static Delegate GetCreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_Handler ()
		{
			if (cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_ == null)
				cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_CreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_);
			return cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_;
		}

		/// <summary>
		/// Same path as the createEDCInputMessage entry point, except the argument is wrapped as
		/// IMtFrame and the result comes from CreateMessage.
		/// </summary>
		static IntPtr n_CreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.Message.Edc.EDCMessageFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.IMtFrame> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			var __ret = JNIEnv.ToLocalJniHandle (__this.CreateMessage (p0));
			return __ret;
		}
#pragma warning restore IL2026

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.edc']/class[@name='EDCMessageFactory']/method[@name='createMessage' and count(parameter)=1 and parameter[1][@type='com.ixdalin.mtprotocol.MtFrame']]"
		[global::Android.Runtime.Register ("createMessage", "(Lcom/ixdalin/mtprotocol/MtFrame;)Lcom/ixdalin/mtprotocol/MtMessage;", "GetCreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_Handler")]
		public virtual unsafe global::Com.Ixdalin.Mtprotocol.IMtMessage? CreateMessage (global::Com.Ixdalin.Mtprotocol.IMtFrame? p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("createMessage.(Lcom/ixdalin/mtprotocol/MtFrame;)Lcom/ixdalin/mtprotocol/MtMessage;", this, __args);
				// The Java method is declared to return MtMessage, so the object is wrapped as
				// IMtMessage whatever concrete class Java created.
				return global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.IMtMessage> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Shared by every call in this class; the static initializer has run before class_ref, the
		/// constructors or any method first use it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/glm100C/message/edc/EDCMessageFactory", typeof (EDCMessageFactory));

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// ThresholdClass and ThresholdType report the Java class and managed type this wrapper
			// binds, which the base Java.Lang.Object uses when deciding how to dispatch calls.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

	}
}
