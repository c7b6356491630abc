/*
 * Wraps a Java response object whose status is read through StatusByte and returned as a
 * UnionStatusByte wrapper. It has two constructors, one with no arguments and one taking an int,
 * and each creates the Java peer with the matching signature. Only a getter is bound, so the
 * status cannot be set through this wrapper. The handler getter and n_ callback let Java read
 * StatusByte from a managed override.
 */
using Android.Runtime;
using Com.Ixdalin.Mtprotocol.Glm100C.Message;
using Java.Interop;
using System;
namespace Com.Ixdalin.Mtprotocol.Glm100C.Message {
	[global::Android.Runtime.RegisterAttribute ("com/ixdalin/mtprotocol/glm100C/message/SimpleResponse", DoNotGenerateAcw=true)]
	public class SimpleResponse : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtMessage {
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
		/// Wraps an existing Java object; transfer sets ownership of the JNI reference.
		/// </summary>
		protected SimpleResponse (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[Register (".ctor", "()V", "")]
		public unsafe SimpleResponse () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns early when a peer is already bound, avoiding a second Java object.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Runtime type is passed so subclasses get their own Java type; the handle is set
				// before the constructor runs.
				var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// The (I)V constructor places the int in a one-slot buffer, which is used by both creation
		/// steps.
		/// </summary>
		[Register (".ctor", "(I)V", "")]
		public unsafe SimpleResponse (int p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __o = _members.InstanceMethods.StartCreateInstance ("(I)V", GetType (), __args);
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(I)V", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for Java calls to getStatusByte, created on first request.
		/// </summary>
		static Delegate cb_getStatusByte;
#pragma warning disable 0169
		static Delegate GetGetStatusByteHandler ()
		{
			if (cb_getStatusByte == null)
				cb_getStatusByte = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetStatusByte);
			return cb_getStatusByte;
		}

		static IntPtr n_GetStatusByte (IntPtr jnienv, IntPtr native__this)
		{
			SimpleResponse __this = global::Java.Lang.Object.GetObject<SimpleResponse> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The managed result goes back to the Java caller as a new local reference.
			return JNIEnv.ToLocalJniHandle (__this.StatusByte);
		}
#pragma warning restore 0169

		/// <summary>
		/// Each read calls Java again, and TransferLocalRef gives the returned local reference to
		/// the new wrapper.
		/// </summary>
		public unsafe virtual global::Com.Ixdalin.Mtprotocol.Type.UnionStatusByte StatusByte {
			[Register ("getStatusByte", "()Lcom/ixdalin/mtprotocol/type/UnionStatusByte;", "GetGetStatusByteHandler")]
			get {
				const string __id = "getStatusByte.()Lcom/ixdalin/mtprotocol/type/UnionStatusByte;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Type.UnionStatusByte> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Static, so the class and method IDs are resolved once and shared.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/glm100C/message/SimpleResponse", typeof (SimpleResponse));
	}
}
