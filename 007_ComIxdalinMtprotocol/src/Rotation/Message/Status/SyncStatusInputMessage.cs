/*
 * Managed binding for a Java class, where each instance wraps a Java object. The JNI member table
 * is built once for the type and supplies the class handle and the managed type that the runtime
 * uses to reach the Java side. DoNotGenerateAcw means no Java wrapper class is generated for it,
 * because the Java class already exists.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Rotation.Message.Status {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.status']/class[@name='SyncStatusInputMessage']"
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/rotation/message/status/SyncStatusInputMessage", DoNotGenerateAcw=true)]
	public class SyncStatusInputMessage : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtMessage {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/rotation/message/status/SyncStatusInputMessage", typeof (SyncStatusInputMessage));

		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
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

		/// <summary>
		/// The runtime calls this to wrap an existing Java object; transfer says who owns the
		/// handle.
		/// </summary>
		protected SyncStatusInputMessage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
