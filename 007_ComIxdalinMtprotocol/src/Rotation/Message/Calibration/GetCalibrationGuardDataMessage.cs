/*
 * Binds a Java message class that adds no members of its own beyond SimpleMessage, so it inherits
 * all behaviour from that base and carries only its own class lookup and constructors.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Rotation.Message.Calibration {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.calibration']/class[@name='GetCalibrationGuardDataMessage']"
	[Register ("com/ixdalin/mtprotocol/rotation/message/calibration/GetCalibrationGuardDataMessage", DoNotGenerateAcw=true)]
	public class GetCalibrationGuardDataMessage : global::Com.Ixdalin.Mtprotocol.Glm100C.Message.SimpleMessage {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/rotation/message/calibration/GetCalibrationGuardDataMessage", typeof (GetCalibrationGuardDataMessage));
		/// <summary>
		/// Declared with new so this type's class_ref hides the base's and returns this Java class,
		/// not SimpleMessage's.
		/// </summary>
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

		protected GetCalibrationGuardDataMessage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[Register (".ctor", "()V", "")]
		public unsafe GetCalibrationGuardDataMessage () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "()V";

			// Skips creating a Java instance when one is already attached, as happens when Java
			// built the object first.
			if (Handle != IntPtr.Zero)
				return;

			// Uses GetType so a managed subclass gets its own Java class instead of this one.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}
	}
}
