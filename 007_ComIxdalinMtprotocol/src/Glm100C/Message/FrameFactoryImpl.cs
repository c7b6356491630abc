/*
 * Wraps a Java frame-factory object for .NET and lets calls cross JNI in both directions. A
 * managed call to CreateFrame passes the message's handle to the Java createFrame method and wraps
 * the returned object as an IMtFrame. A call from Java arrives at n_CreateFrame through the
 * delegate cached by GetCreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_Handler. That method finds
 * the managed peer and calls the virtual CreateFrame, so an override in a managed subclass is the
 * code that runs. Every JNI lookup goes through the one static _members table, which is keyed by
 * the Java class name.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Glm100C.Message {
	/// <java-name>
	/// com/ixdalin/mtprotocol/glm100C/message/FrameFactoryImpl
	/// </java-name>
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/glm100C/message/FrameFactoryImpl", DoNotGenerateAcw=true)]
	public partial class FrameFactoryImpl : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtFrameFactory {
		/// <summary>
		/// Returns the JNI class handle that _members resolves, and hides the base member of the
		/// same name so that lookups use this Java class.
		/// </summary>
		internal static new nint class_ref {
			get => _members.JniPeerType.PeerReference.Handle;
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Used from generated code")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get => _members;
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Used from generated code")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override nint ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Used from generated code")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists. The transfer value decides whether this wrapper
		/// takes over the incoming reference or leaves it with the caller.
		/// </summary>
		protected FrameFactoryImpl (global::System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// A static table that resolves each constructor and method by name and JNI signature
		/// against this Java class, so a mismatched string fails at lookup time.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/glm100C/message/FrameFactoryImpl", typeof (FrameFactoryImpl));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message']/class[@name='FrameFactoryImpl']/constructor[@name='FrameFactoryImpl' and count(parameter)=0]"
		[global::Android.Runtime.RegisterAttribute (".ctor", "()V", "")]
		public unsafe FrameFactoryImpl ()
			: base (global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// If the Java side already made this object and a handle is attached, construction
			// stops here so that no second Java instance is created.
			if (((global::Java.Lang.Object) this).Handle != global::System.IntPtr.Zero)
				return;

			// The runtime type is passed in so that a managed subclass gets its matching Java
			// class instantiated instead of this one.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
			// TransferLocalRef makes the wrapper the owner of the new local reference, so it is
			// not freed separately.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			// Completes construction by running the Java no-argument constructor now that the
			// handle is attached.
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// Created on first use by the handler getter and reused for every later callback from
		/// Java.
		/// </summary>
		static global::System.Delegate? cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_;
#pragma warning disable 0169
		static global::System.Delegate GetCreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_Handler ()
		{
			if (cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_ is null)
				cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_CreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_);
			return cb_createFrame_Lcom_ixdalin_mtprotocol_MtMessage_;
		}

		/// <summary>
		/// Called from Java with references that JNI owns, hence DoNotTransfer; the result is
		/// returned to Java as a fresh local reference.
		/// </summary>
		static global::System.IntPtr n_CreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_ (nint jnienv, nint native__this, nint native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.Message.FrameFactoryImpl> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.IMtMessage> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.CreateFrame (p0));
		}
#pragma warning restore 0169

		// Metadata.xml XPath interface implementation
		[global::Android.Runtime.Register ("createFrame", "(Lcom/ixdalin/mtprotocol/MtMessage;)Lcom/ixdalin/mtprotocol/MtFrame;", "GetCreateFrame_Lcom_ixdalin_mtprotocol_MtMessage_Handler")]
		public virtual unsafe global::Com.Ixdalin.Mtprotocol.IMtFrame? CreateFrame (global::Com.Ixdalin.Mtprotocol.IMtMessage? p0)
		{
			// The key is the method name joined with its JNI signature, which picks out the one
			// Java createFrame overload.
			const string __id = "createFrame.(Lcom/ixdalin/mtprotocol/MtMessage;)Lcom/ixdalin/mtprotocol/MtFrame;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null message is sent as a zero handle, so Java receives null.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// The wrapper takes ownership of the local reference that the call returns.
				return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtFrame> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps p0 reachable until the Java call has returned, so its handle cannot be
				// released while Java still uses it.
				global::System.GC.KeepAlive (p0);
			}
		}
	}
}
