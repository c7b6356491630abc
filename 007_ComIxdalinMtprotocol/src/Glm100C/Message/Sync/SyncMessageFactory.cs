/*
 * Exposes a Java message factory to managed code through JNI: CreateMessage turns a frame into a
 * message, and CreateSyncInputMessage turns a base frame into a sync input message. Each managed
 * method packs its argument's JNI handle, calls the Java virtual method by name and signature
 * through the shared _members table, and wraps the returned reference. The static n_ callbacks run
 * the other way, letting Java reach a managed override. Their Get...Handler methods build and
 * cache the delegates that the Register attributes name. A new instance gets its Java peer from
 * the public constructor before any method can be called on it.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync {

	/// <summary>
	/// DoNotGenerateAcw maps this type onto the existing Java class named here instead of producing
	/// a new Java class for it.
	/// </summary>
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/glm100C/message/sync/SyncMessageFactory", DoNotGenerateAcw=true)]
	public class SyncMessageFactory : global::Java.Lang.Object, IMtMessageFactory {
		/// <summary>
		/// JNI class handle, read from _members on each access rather than stored locally.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// The base class compares ThresholdClass and ThresholdType with the runtime type to decide
		/// how calls on this object are dispatched.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Single lookup table for this Java class. Every method string passed to it must be
		/// "name.signature" and match the Java declaration exactly, or the lookup fails when the
		/// call is made.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("com/ixdalin/mtprotocol/glm100C/message/sync/SyncMessageFactory", typeof (SyncMessageFactory));

		/// <summary>
		/// Wraps a Java object that already exists; transfer says whether this wrapper takes over
		/// the reference it receives.
		/// </summary>
		protected SyncMessageFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}


		static Delegate cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_;
#pragma warning disable 0169
		/// <summary>
		/// Built on first request and kept in the static field, so later requests return the same
		/// delegate.
		/// </summary>
		static Delegate GetCreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_Handler ()
		{
			if (cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_ == null)
				cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_CreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_);
			return cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_;
		}

		/// <summary>
		/// Entry point from Java. Both incoming references stay owned by the caller, hence
		/// DoNotTransfer, and the result goes back as a new local reference for Java to own.
		/// </summary>
		static IntPtr n_CreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncMessageFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.IMtFrame> (native_p0, JniHandleOwnership.DoNotTransfer);
			var __ret = JNIEnv.ToLocalJniHandle (__this.CreateMessage (p0));
			return __ret;
		}
#pragma warning restore 0169

		[Register ("createMessage", "(Lcom/ixdalin/mtprotocol/MtFrame;)Lcom/ixdalin/mtprotocol/MtMessage;", "GetCreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_Handler")]
		public virtual unsafe IMtMessage CreateMessage (IMtFrame p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null frame is sent as a zero handle. A non-null frame must be a
				// Java.Lang.Object, or the cast throws InvalidCastException.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("createMessage.(Lcom/ixdalin/mtprotocol/MtFrame;)Lcom/ixdalin/mtprotocol/MtMessage;", this, __args);
				// TransferLocalRef lets the returned wrapper take over, and later release, the
				// local reference from the call.
				return global::Java.Lang.Object.GetObject<IMtMessage> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps p0 alive, and its handle valid, until the Java call has returned.
				GC.KeepAlive (p0);
			}
		}

		static Delegate cb_createSyncInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_;
#pragma warning disable 0169
		static Delegate GetCreateSyncInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_Handler ()
		{
			if (cb_createSyncInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_ == null)
				cb_createSyncInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_CreateSyncInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_);
			return cb_createSyncInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_;
		}

		static IntPtr n_CreateSyncInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncMessageFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtBaseFrame> (native_p0, JniHandleOwnership.DoNotTransfer);
			var __ret = JNIEnv.ToLocalJniHandle (__this.CreateSyncInputMessage (p0));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Same call pattern as CreateMessage, typed to MtBaseFrame in and SyncInputMessage out.
		/// The method string below must stay in step with this attribute's name and signature.
		/// </summary>
		[Register ("createSyncInputMessage", "(Lcom/ixdalin/mtprotocol/glm100C/frame/MtBaseFrame;)Lcom/ixdalin/mtprotocol/glm100C/message/sync/SyncInputMessage;", "GetCreateSyncInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_Handler")]
		public virtual unsafe SyncInputMessage CreateSyncInputMessage (global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtBaseFrame p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("createSyncInputMessage.(Lcom/ixdalin/mtprotocol/glm100C/frame/MtBaseFrame;)Lcom/ixdalin/mtprotocol/glm100C/message/sync/SyncInputMessage;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Handle is already set when Java creates the object and activates this managed peer, so
		/// the constructor returns without making a second Java object.
		/// </summary>
		[Register (".ctor", "()V", "")]
		public unsafe SyncMessageFactory () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// GetType() lets a managed subclass get a Java peer of its own class. The handle is
			// stored before FinishCreateInstance runs the Java ()V constructor on it.
			var __rm = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}
	}
}
