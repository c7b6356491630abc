/*
 * Binds a Java message class as a subclass of SimpleMessage that adds nothing of its own.
 * Constructing one only creates the Java object through its no-argument constructor; all other
 * behaviour comes from the base binding.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Linelaser.Message.LastCalibrationData
{
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/linelaser/message/LastCalibrationData/GetLastCalibrationDataMessage", DoNotGenerateAcw=true)]
	public class GetLastCalibrationDataMessage : global::Com.Ixdalin.Mtprotocol.Glm100C.Message.SimpleMessage
	{
		/// <summary>
		/// Caches the JNI class and method IDs for the Java class named here. The managed type is
		/// passed so the runtime can tell this class apart from a managed subclass.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/linelaser/message/LastCalibrationData/GetLastCalibrationDataMessage", typeof (GetLastCalibrationDataMessage));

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
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected GetLastCalibrationDataMessage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe GetLastCalibrationDataMessage () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means Java built this object first and is now activating its
			// managed peer, so a second Java instance must not be created.
			if (Handle != IntPtr.Zero)
				return;

			JniObjectReference o;
			o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			// The handle has to be in place before FinishCreateInstance runs the Java constructor
			// on this object. TransferLocalRef hands the local reference over to this wrapper.
			SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}
	}
}
