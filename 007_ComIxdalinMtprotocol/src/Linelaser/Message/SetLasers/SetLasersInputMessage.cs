/*
 * Wraps a Java message object whose only exposed state is an integer, read and written through
 * Java's getResponse and setResponse, so no value is kept on the managed side. Construction
 * follows the same peer-creation steps as the factory classes in this namespace. The handler
 * getters and their n_ methods let Java calls reach a Response override in a managed subclass.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Linelaser.Message.SetLasers {

	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/linelaser/message/SetLasers/SetLasersInputMessage", DoNotGenerateAcw=true)]
	public class SetLasersInputMessage : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtMessage {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/linelaser/message/SetLasers/SetLasersInputMessage", typeof (SetLasersInputMessage));

		internal static IntPtr class_ref {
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
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Usage", "RS0016:Add public types and members to the declared API", Justification = "Generator internal.")]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Usage", "RS0016:Add public types and members to the declared API", Justification = "Generator internal.")]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected SetLasersInputMessage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[Register (".ctor", "()V", "")]
		public unsafe SetLasersInputMessage () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "()V";

			// An existing handle means the Java object came first, so no second Java object is
			// created.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		/// <summary>
		/// Both delegates stay null until Java first requests the matching handler, and each is
		/// cached after that.
		/// </summary>
		static Delegate cb_getResponse;
		static Delegate cb_setResponse_I;
		/// <summary>
		/// The value lives on the Java object. The int passes through unchanged in both directions,
		/// and any range check is up to Java.
		/// </summary>
		public unsafe virtual int Response {
			[Register ("getResponse", "()I", "GetGetResponseHandler")]
			get {
				const string __id = "getResponse.()I";
				// Each read is a fresh JNI call, so the getter sees changes made to the object
				// from the Java side.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}

			[Register ("setResponse", "(I)V", "GetSetResponse_IHandler")]
			set {
				const string __id = "setResponse.(I)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The new value is packed into the single JNI argument slot that setResponse
				// takes.
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Builds the getter's delegate the first time Java requests it and returns the cached one
		/// after that.
		/// </summary>
		static Delegate GetGetResponseHandler ()
		{
			if (cb_getResponse == null)
				cb_getResponse = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetResponse);
			return cb_getResponse;
		}

		/// <summary>
		/// Java enters here for getResponse; reading Response dispatches virtually, so a managed
		/// override supplies the int.
		/// </summary>
		static int n_GetResponse (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SetLasers.SetLasersInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Response;
		}

		static Delegate GetSetResponse_IHandler ()
		{
			if (cb_setResponse_I == null)
				cb_setResponse_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetResponse_I);
			return cb_setResponse_I;
		}

		/// <summary>
		/// Java enters here for setResponse with the new int in p0. Assigning Response sends it
		/// through the managed setter, or through an override if one exists.
		/// </summary>
		static void n_SetResponse_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SetLasers.SetLasersInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Response = p0;
		}

	}
}
