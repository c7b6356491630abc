/*
 * Wraps the Java class GetRTCTimestampMessage, a subclass of the bound SimpleMessage, so .NET code
 * can create it; it adds no methods of its own. All JNI access goes through the shared _members
 * table, and the public constructor builds the Java object in two steps around attaching its
 * handle.
 */
using System;
using Com.Ixdalin.Mtprotocol.Glm100C.Message;
using Android.Runtime;

namespace Com.Ixdalin.Mtprotocol.General.Message.Rtc {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.ixdalin.mtprotocol.general.message.rtc']/class[@name='GetRTCTimestampMessage']"
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/general/message/rtc/GetRTCTimestampMessage", DoNotGenerateAcw=true)]
	public class GetRTCTimestampMessage : global::Com.Ixdalin.Mtprotocol.Glm100C.Message.SimpleMessage {
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/general/message/rtc/GetRTCTimestampMessage", typeof (GetRTCTimestampMessage));

		/// <summary>
		/// Hides the base class's class_ref and returns the JNI class handle of this Java class
		/// instead.
		/// </summary>
		internal new static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected GetRTCTimestampMessage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.general.message.rtc']/class[@name='GetRTCTimestampMessage']/constructor[@name='GetRTCTimestampMessage' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe GetRTCTimestampMessage () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means this peer already wraps a Java object, so no second one is
			// created.
			if (Handle != IntPtr.Zero)
				return;

			global::Java.Interop.JniObjectReference reference;
			reference = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			// The handle is attached before FinishCreateInstance so the peer is already registered
			// while the Java constructor step completes.
			SetHandle (reference.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}
	}
}
