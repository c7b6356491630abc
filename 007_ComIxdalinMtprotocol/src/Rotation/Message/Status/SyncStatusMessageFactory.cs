/*
 * Exposes a Java factory that turns received frames into message objects. CreateMessage accepts
 * any frame interface, and CreateSyncStatusInputMessage accepts the concrete base frame type. Each
 * marshals the frame across JNI, calls the Java method of the same name and wraps the Java result.
 * Each method also has a cached delegate and an n_ callback so Java can reach a managed subclass's
 * override. Every lookup resolves through the static _members table bound to the Java class name.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Rotation.Message.Status {
	/// <java-name>com/ixdalin/mtprotocol/rotation/message/status/SyncStatusMessageFactory</java-name>
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/rotation/message/status/SyncStatusMessageFactory", DoNotGenerateAcw=true)]
	public class SyncStatusMessageFactory : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtMessageFactory {
		/// <summary>
		/// Hides the inherited class_ref and returns this Java class's handle from _members.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands _members to the base class so its JNI calls resolve against this Java class.
		/// </summary>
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
		/// Wraps an existing Java reference; transfer decides whether this wrapper takes ownership
		/// of it.
		/// </summary>
		protected SyncStatusMessageFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.status']/class[@name='SyncStatusMessageFactory']/constructor[@name='SyncStatusMessageFactory' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe SyncStatusMessageFactory () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns early when Java created the object and is activating its managed peer, which
			// prevents a second Java instance.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Passing the runtime type gives a managed subclass its own Java peer class.
				// SetHandle takes over the local reference, and the two steps together run the
				// Java no-argument constructor.
				JniObjectReference __result = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
				SetHandle (__result.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// The JNI name must match the Java class exactly, or every lookup through this table
		/// fails.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/rotation/message/status/SyncStatusMessageFactory", typeof (SyncStatusMessageFactory));

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.status']/class[@name='SyncStatusMessageFactory']/method[@name='createMessage' and count(parameter)=1 and parameter[1][@type='com.ixdalin.mtprotocol.MtFrame']]"
		[Register ("createMessage", "(Lcom/ixdalin/mtprotocol/MtFrame;)Lcom/ixdalin/mtprotocol/MtMessage;", "GetCreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_Handler")]
		public virtual unsafe global::Com.Ixdalin.Mtprotocol.IMtMessage CreateMessage (global::Com.Ixdalin.Mtprotocol.IMtFrame p0)
		{
			// A null frame is passed as a zero handle and arrives in Java as null. A non-null
			// frame must be a Java.Lang.Object, or the cast throws InvalidCastException.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// The call is virtual and found by name plus signature, so a Java override of
				// createMessage runs.
				JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod ("createMessage.(Lcom/ixdalin/mtprotocol/MtFrame;)Lcom/ixdalin/mtprotocol/MtMessage;", this, __args);
				// The wrapper takes over the returned local reference; a Java null comes back as
				// null.
				return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtMessage> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the frame alive until Java has finished with its reference.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Caches the JNI delegate for createMessage, created on first request and reused
		/// afterward.
		/// </summary>
		static Delegate cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_;
#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on CreateMessage names this method, and it is looked up by that
		/// name when a managed subclass overrides CreateMessage.
		/// </summary>
		static Delegate GetCreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_Handler ()
		{
			if (cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_ == null)
				cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_CreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_);
			return cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_;
		}

		static IntPtr n_CreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Ixdalin.Mtprotocol.Rotation.Message.Status.SyncStatusMessageFactory __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Rotation.Message.Status.SyncStatusMessageFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The frame is wrapped without taking ownership; despite the !, a Java null arrives
			// here as null.
			global::Com.Ixdalin.Mtprotocol.IMtFrame p0 = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtFrame> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			// Runs the virtual CreateMessage, so a managed override produces the result, which
			// goes back to Java as a new local reference.
			global::Com.Ixdalin.Mtprotocol.IMtMessage __ret = __this.CreateMessage (p0);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.status']/class[@name='SyncStatusMessageFactory']/method[@name='createSyncStatusInputMessage' and count(parameter)=1 and parameter[1][@type='com.ixdalin.mtprotocol.glm100C.frame.MtBaseFrame']]"
		[Register ("createSyncStatusInputMessage", "(Lcom/ixdalin/mtprotocol/glm100C/frame/MtBaseFrame;)Lcom/ixdalin/mtprotocol/rotation/message/status/SyncStatusInputMessage;", "GetCreateSyncStatusInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_Handler")]
		public virtual unsafe global::Com.Ixdalin.Mtprotocol.Rotation.Message.Status.SyncStatusInputMessage CreateSyncStatusInputMessage (global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtBaseFrame p0)
		{
			// Follows the same steps as CreateMessage but takes the concrete base frame and
			// returns the specific input message type.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Casting to object makes this a plain reference comparison that bypasses any ==
				// operator declared on the frame type.
				__args [0] = new JniArgumentValue ((object) p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod ("createSyncStatusInputMessage.(Lcom/ixdalin/mtprotocol/glm100C/frame/MtBaseFrame;)Lcom/ixdalin/mtprotocol/rotation/message/status/SyncStatusInputMessage;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Rotation.Message.Status.SyncStatusInputMessage> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Holds p0 reachable until the Java call has returned.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Caches the JNI delegate for createSyncStatusInputMessage.
		/// </summary>
		static Delegate cb_createSyncStatusInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_;
#pragma warning disable 0169
		/// <summary>
		/// Looked up by the name given in the Register attribute when a managed subclass overrides
		/// CreateSyncStatusInputMessage.
		/// </summary>
		static Delegate GetCreateSyncStatusInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_Handler ()
		{
			if (cb_createSyncStatusInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_ == null)
				cb_createSyncStatusInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_CreateSyncStatusInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_);
			return cb_createSyncStatusInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_;
		}

		static IntPtr n_CreateSyncStatusInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// Finds the managed peer for the Java this; the JNI caller keeps ownership of the
			// reference.
			global::Com.Ixdalin.Mtprotocol.Rotation.Message.Status.SyncStatusMessageFactory __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Rotation.Message.Status.SyncStatusMessageFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtBaseFrame p0 = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtBaseFrame> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			// The virtual call runs a managed override if there is one, and its result is returned
			// as a new local reference, with null becoming a zero handle.
			global::Com.Ixdalin.Mtprotocol.Rotation.Message.Status.SyncStatusInputMessage __ret = __this.CreateSyncStatusInputMessage (p0);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

	}
}
