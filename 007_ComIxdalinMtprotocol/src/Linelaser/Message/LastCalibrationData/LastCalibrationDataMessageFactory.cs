/*
 * Wraps a Java factory that turns protocol frames into LastCalibrationDataMessage objects, with
 * one typed method taking an MtBaseFrame and one interface method taking any IMtFrame and
 * returning an IMtMessage. Both methods pass the frame's JNI handle to the Java method of the same
 * name and wrap the returned local reference as a managed peer. Each method also has a cached
 * delegate and an n_ callback, so Java calls on a managed subclass reach the managed override. The
 * no-argument constructor creates the Java object the same way the message class does.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Com.Ixdalin.Mtprotocol;

#pragma warning disable 1591

namespace Com.Ixdalin.Mtprotocol.Linelaser.Message.LastCalibrationData {
	/// <summary>
	/// Maps this type to the existing Java factory class; no Java callable wrapper is emitted for
	/// it.
	/// </summary>
	[global::Android.Runtime.RegisterAttribute ("com/ixdalin/mtprotocol/linelaser/message/LastCalibrationData/LastCalibrationDataMessageFactory", DoNotGenerateAcw=true)]
	public class LastCalibrationDataMessageFactory : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtMessageFactory {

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
		/// Wraps an existing Java factory instance, taking over or borrowing the reference as
		/// transfer says.
		/// </summary>
		protected LastCalibrationDataMessageFactory (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.RegisterAttribute (".ctor", "()V", "")]
		public unsafe LastCalibrationDataMessageFactory () : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when the runtime has already bound this object to a Java instance.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			global::Java.Interop.JniObjectReference native__p = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (native__p.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);

			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// Cached delegate for Java calls to createLastCalibrationDataMessage, built on first
		/// request by the handler named in that method's Register attribute.
		/// </summary>
		static global::System.Delegate? cb_createLastCalibrationDataMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_;
		#pragma warning disable 0169
		static global::System.Delegate GetCreateLastCalibrationDataMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_Handler ()
		{
			if (cb_createLastCalibrationDataMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_ == null)
				cb_createLastCalibrationDataMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_CreateLastCalibrationDataMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_);
			return cb_createLastCalibrationDataMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_;
		}

		static IntPtr n_CreateLastCalibrationDataMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// Both references are resolved with DoNotTransfer, so they stay owned by the Java
			// caller; the frame may be null here and is passed on as null.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.LastCalibrationData.LastCalibrationDataMessageFactory> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtBaseFrame> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle returns a new local reference to the result's Java object, which
			// Java receives as the method's return value.
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.CreateLastCalibrationDataMessage (p0));
		}
		#pragma warning restore 0169

		/// <summary>
		/// Typed entry point: the Register signature ties it to the Java overload that takes an
		/// MtBaseFrame and returns a LastCalibrationDataMessage.
		/// </summary>
		[global::Android.Runtime.Register ("createLastCalibrationDataMessage", "(Lcom/ixdalin/mtprotocol/glm100C/frame/MtBaseFrame;)Lcom/ixdalin/mtprotocol/linelaser/message/LastCalibrationData/LastCalibrationDataMessage;", "GetCreateLastCalibrationDataMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_Handler")]
		public virtual unsafe global::Com.Ixdalin.Mtprotocol.Linelaser.Message.LastCalibrationData.LastCalibrationDataMessage CreateLastCalibrationDataMessage (global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtBaseFrame? p0)
		{
			const string __id = "createLastCalibrationDataMessage.(Lcom/ixdalin/mtprotocol/glm100C/frame/MtBaseFrame;)Lcom/ixdalin/mtprotocol/linelaser/message/LastCalibrationData/LastCalibrationDataMessage;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null frame is passed to Java as IntPtr.Zero, which JNI treats as null.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// TransferLocalRef lets the returned wrapper take over the call's local reference;
				// GetObject reuses an existing managed peer for that Java object when one is
				// registered.
				return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.LastCalibrationData.LastCalibrationDataMessage> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
			} finally {
				// KeepAlive keeps p0 reachable until the Java call returns, so its finalizer
				// cannot release the handle that __args still points at.
				GC.KeepAlive (p0);
			}
		}

		static global::System.Delegate? cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_;
		#pragma warning disable 0169
		static global::System.Delegate GetCreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_Handler ()
		{
			if (cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_ == null)
				cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_CreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_);
			return cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_;
		}

		static IntPtr n_CreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.LastCalibrationData.LastCalibrationDataMessageFactory> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			// GetObject<IMtFrame> wraps the Java frame through the interface, so any Java object
			// implementing it can be passed, not only MtBaseFrame.
			var p0 = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtFrame> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.CreateMessage (p0));
		}
		#pragma warning restore 0169

		/// <summary>
		/// Interface entry point: createMessage takes a generic MtFrame and returns the MtMessage
		/// interface, so callers that hold only an IMtMessageFactory can get messages without
		/// naming this class.
		/// </summary>
		[global::Android.Runtime.Register ("createMessage", "(Lcom/ixdalin/mtprotocol/MtFrame;)Lcom/ixdalin/mtprotocol/MtMessage;", "GetCreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_Handler")]
		public virtual unsafe global::Com.Ixdalin.Mtprotocol.IMtMessage CreateMessage (global::Com.Ixdalin.Mtprotocol.IMtFrame p0)
		{
			const string __id = "createMessage.(Lcom/ixdalin/mtprotocol/MtFrame;)Lcom/ixdalin/mtprotocol/MtMessage;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// The returned local reference is taken over with TransferLocalRef and wrapped as
				// IMtMessage.
				return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtMessage> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
			} finally {
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Static table keyed by the factory's JNI class name; it supplies class_ref, the threshold
		/// properties and every method lookup above.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("com/ixdalin/mtprotocol/linelaser/message/LastCalibrationData/LastCalibrationDataMessageFactory", typeof (LastCalibrationDataMessageFactory));
	}
}
