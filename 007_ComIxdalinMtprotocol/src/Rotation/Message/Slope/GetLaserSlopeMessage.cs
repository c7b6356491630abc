/*
 * Wraps a Java message class of the same JNI name so managed code can create one and pass it where
 * a SimpleMessage is expected. It adds no methods and inherits all behaviour from SimpleMessage.
 * The static _members table binds every JNI lookup here to that Java class. One constructor adopts
 * an existing Java reference; the other builds a new Java object through its no-argument
 * constructor.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Rotation.Message.Slope {
	/// <java-name>com/ixdalin/mtprotocol/rotation/message/slope/GetLaserSlopeMessage</java-name>
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/rotation/message/slope/GetLaserSlopeMessage", DoNotGenerateAcw=true)]
	public class GetLaserSlopeMessage : global::Com.Ixdalin.Mtprotocol.Glm100C.Message.SimpleMessage {
		/// <summary>
		/// The new modifier hides SimpleMessage's class_ref, so this type reports its own Java
		/// class handle and not its parent's.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when a Java object already exists; transfer says whether this wrapper takes over
		/// the given reference or leaves it with the caller.
		/// </summary>
		protected GetLaserSlopeMessage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.slope']/class[@name='GetLaserSlopeMessage']/constructor[@name='GetLaserSlopeMessage' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe GetLaserSlopeMessage () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Handle is already set when the Java side built the object first and is now
			// activating its managed peer, so a second Java instance must not be created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniObjectReference __result = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
				SetHandle (__result.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/rotation/message/slope/GetLaserSlopeMessage", typeof (GetLaserSlopeMessage));

	}
}
