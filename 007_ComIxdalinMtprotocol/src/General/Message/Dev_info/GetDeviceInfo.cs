/*
 * Wraps a Java class as a managed peer that derives from SimpleMessage and adds no members of its
 * own beyond construction. All JNI lookups go through the static _members, which is keyed to the
 * Java class name, so the class handle, the threshold values and the constructor call all resolve
 * against this class. The public constructor creates a new Java instance through the no-argument
 * constructor. The protected constructor only wraps a Java reference that already exists.
 */
using System;
using Android.Runtime;

namespace Com.Ixdalin.Mtprotocol.General.Message.Dev_info
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.ixdalin.mtprotocol.general.message.dev_info']/class[@name='GetDeviceInfo']"
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/general/message/dev_info/GetDeviceInfo", DoNotGenerateAcw=true)]
	public class GetDeviceInfo : global::Com.Ixdalin.Mtprotocol.Glm100C.Message.SimpleMessage
	{
		/// <summary>
		/// Hides the base class_ref so that code in this class gets the JNI class handle of
		/// GetDeviceInfo rather than SimpleMessage's.
		/// </summary>
		internal new static IntPtr class_ref {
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
			// Returning this class's own handle and type means the binding runtime treats
			// GetDeviceInfo, not its base, as the class it is binding.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected GetDeviceInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/general/message/dev_info/GetDeviceInfo", typeof (GetDeviceInfo));
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.general.message.dev_info']/class[@name='GetDeviceInfo']/constructor[@name='GetDeviceInfo' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe GetDeviceInfo () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "()V";

			// If a handle is already set, a Java object is already attached, and going on would
			// create a second one.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			global::Java.Interop.JniObjectReference _o = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
			// The handle must be set before FinishCreateInstance runs. TransferLocalRef hands the
			// local JNI reference to this peer.
			SetHandle (_o.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

	}
}
