/*
 * Binds a Java message class holding one int timestamp, exposed as the RtcTimestamp property.
 * Reads and writes from managed code call the Java getter and setter. Java calls reach a managed
 * override through the two cached handler delegates and their static n_ methods.
 */
using System;

#nullable enable

namespace Com.Ixdalin.Mtprotocol.General.Message.Rtc {
	/// <summary>
	/// No Java wrapper is generated; the named Java class already exists.
	/// </summary>
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/general/message/rtc/RTCTimestampMessage", DoNotGenerateAcw=true)]
	public class RTCTimestampMessage : global::Java.Lang.Object, IMtMessage {
		/// <summary>
		/// One cached callback for each accessor of the property, each built when the runtime first
		/// requests it.
		/// </summary>
		static Delegate? cb_getRtcTimestamp;
		static Delegate? cb_setRtcTimestamp_I;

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

		protected RTCTimestampMessage (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe RTCTimestampMessage () : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "()V";

			// An existing handle means Java started this construction, so no second object is
			// created.
			if (Handle != IntPtr.Zero)
				return;

			var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
			SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		static Delegate GetGetRtcTimestampHandler ()
		{
			if (cb_getRtcTimestamp == null)
				cb_getRtcTimestamp = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_I (n_GetRtcTimestamp));
			return cb_getRtcTimestamp;
		}

		/// <summary>
		/// Called from Java's getRtcTimestamp; it reads the virtual property, so a managed override
		/// supplies the answer.
		/// </summary>
		static int n_GetRtcTimestamp (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<RTCTimestampMessage> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return __this.RtcTimestamp;
		}

		static Delegate GetSetRtcTimestamp_IHandler ()
		{
			if (cb_setRtcTimestamp_I == null)
				cb_setRtcTimestamp_I = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PPI_V (n_SetRtcTimestamp_I));
			return cb_setRtcTimestamp_I;
		}

		/// <summary>
		/// Called from Java's setRtcTimestamp; p0 is a Java int, which maps to a 32-bit C# int with
		/// no conversion.
		/// </summary>
		static void n_SetRtcTimestamp_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<RTCTimestampMessage> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			__this.RtcTimestamp = p0;
		}

		/// <summary>
		/// Each access is a JNI call into the Java getter or setter, so the value lives on the Java
		/// side and no field holds it here. A managed subclass that overrides both accessors
		/// receives Java's calls through the handlers above.
		/// </summary>
		public virtual unsafe int RtcTimestamp {
			[global::Android.Runtime.Register ("getRtcTimestamp", "()I", "GetGetRtcTimestampHandler")]
			get {
				const string __id = "getRtcTimestamp.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			[global::Android.Runtime.Register ("setRtcTimestamp", "(I)V", "GetSetRtcTimestamp_IHandler")]
			set {
				const string __id = "setRtcTimestamp.(I)V";
				// One argument slot on the stack, holding the int directly with no handle.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Member lookup table for the Java class; the "name.signature" ids in the property are
		/// resolved through it.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/ixdalin/mtprotocol/general/message/rtc/RTCTimestampMessage", typeof (RTCTimestampMessage));
	}
}
