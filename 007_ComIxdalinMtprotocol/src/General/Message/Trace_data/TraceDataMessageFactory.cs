/*
 * Wraps the Java TraceDataMessageFactory, an MtMessageFactory, so .NET code can turn frames into
 * messages. CreateMessage accepts any IMtFrame and returns the general IMtMessage, while
 * CreateTraceDataInputMessage takes an MtBaseFrame and returns the concrete TraceDataInputMessage
 * wrapper. Each public method passes the frame's JNI handle to the Java method through _members
 * and wraps the returned reference; each n_ handler does the reverse when Java calls into a
 * managed subclass.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.General.Message.Trace_data {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.ixdalin.mtprotocol.general.message.trace_data']/class[@name='TraceDataMessageFactory']"
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/general/message/trace_data/TraceDataMessageFactory", DoNotGenerateAcw=true)]
	public class TraceDataMessageFactory : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtMessageFactory {
		/// <summary>
		/// Ties this managed type to its Java class name; every JNI lookup here goes through it.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/general/message/trace_data/TraceDataMessageFactory", typeof (TraceDataMessageFactory));

		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdType, tells the Java.Lang.Object base which Java class and
		/// managed type this binding stands for.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object instead of creating one; transfer says whether this peer
		/// takes over javaReference.
		/// </summary>
		protected TraceDataMessageFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.general.message.trace_data']/class[@name='TraceDataMessageFactory']/constructor[@name='TraceDataMessageFactory' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe TraceDataMessageFactory () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when a handle is already set, so one managed object never gets two
			// Java objects.
			if (Handle != IntPtr.Zero)
				return;

			global::Java.Interop.JniObjectReference reference;
			reference = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (reference.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// Cached handler delegate, built once on first request and reused on later requests.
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
		/// Called from Java; converts the this pointer and the frame argument to managed peers
		/// without taking ownership of either reference.
		/// </summary>
		static nint n_CreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_ (nint jnienv, nint native__this, nint native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.General.Message.Trace_data.TraceDataMessageFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtFrame> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			// ToLocalJniHandle gives Java a local reference to the result.
			return JNIEnv.ToLocalJniHandle (__this.CreateMessage (p0));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.general.message.trace_data']/class[@name='TraceDataMessageFactory']/method[@name='createMessage' and count(parameter)=1 and parameter[1][@type='com.ixdalin.mtprotocol.MtFrame']]"
		[Register ("createMessage", "(Lcom/ixdalin/mtprotocol/MtFrame;)Lcom/ixdalin/mtprotocol/MtMessage;", "GetCreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_Handler")]
		public virtual unsafe global::Com.Ixdalin.Mtprotocol.IMtMessage? CreateMessage (global::Com.Ixdalin.Mtprotocol.IMtFrame? p0)
		{
			const string __id = "createMessage.(Lcom/ixdalin/mtprotocol/MtFrame;)Lcom/ixdalin/mtprotocol/MtMessage;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null frame is sent as a zero handle; otherwise the cast needs p0 to be a
				// Java.Lang.Object, and any other IMtFrame implementation throws
				// InvalidCastException here.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// GetObject wraps the returned local reference and takes ownership of it; a zero
				// handle yields null.
				return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtMessage> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps p0 alive so its handle stays valid while Java uses it.
				global::System.GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Cached handler delegate for createTraceDataInputMessage, built on first request.
		/// </summary>
		static Delegate? cb_createTraceDataInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_;
#pragma warning disable 0169
		static Delegate GetCreateTraceDataInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_Handler ()
		{
			if (cb_createTraceDataInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_ == null)
				cb_createTraceDataInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_CreateTraceDataInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_);
			return cb_createTraceDataInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_;
		}

		static nint n_CreateTraceDataInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_ (nint jnienv, nint native__this, nint native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.General.Message.Trace_data.TraceDataMessageFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Java's argument is viewed as an MtBaseFrame, matching the parameter type in the JNI
			// signature.
			var p0 = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtBaseFrame> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.CreateTraceDataInputMessage (p0));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.general.message.trace_data']/class[@name='TraceDataMessageFactory']/method[@name='createTraceDataInputMessage' and count(parameter)=1 and parameter[1][@type='com.ixdalin.mtprotocol.glm100C.frame.MtBaseFrame']]"
		[Register ("createTraceDataInputMessage", "(Lcom/ixdalin/mtprotocol/glm100C/frame/MtBaseFrame;)Lcom/ixdalin/mtprotocol/general/message/trace_data/TraceDataInputMessage;", "GetCreateTraceDataInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_Handler")]
		public virtual unsafe global::Com.Ixdalin.Mtprotocol.General.Message.Trace_data.TraceDataInputMessage? CreateTraceDataInputMessage (global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtBaseFrame? p0)
		{
			const string __id = "createTraceDataInputMessage.(Lcom/ixdalin/mtprotocol/glm100C/frame/MtBaseFrame;)Lcom/ixdalin/mtprotocol/general/message/trace_data/TraceDataInputMessage;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// MtBaseFrame is a class with its own Handle, so no cast is needed here, unlike in
				// CreateMessage.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// The result is typed as the concrete TraceDataInputMessage, so callers get
				// GetRawData and SetRawData without a cast.
				return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.General.Message.Trace_data.TraceDataInputMessage> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}
	}
}
