/*
 * Gives managed code a constructible peer for the Java GetSystemStateMessage class, which adds
 * nothing to its SimpleMessage base except construction. The managed object holds only a JNI
 * handle, and every lookup goes through the static peer-member cache.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Linelaser.Message.SystemStates {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.SystemStates']/class[@name='GetSystemStateMessage']"
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/linelaser/message/SystemStates/GetSystemStateMessage", DoNotGenerateAcw=true)]
	public partial class GetSystemStateMessage : global::Com.Ixdalin.Mtprotocol.Glm100C.Message.SimpleMessage {
		/// <summary>
		/// Caches the Java class reference and method IDs by JNI name and signature. Every member
		/// below resolves through it, so the path string must match the Java class exactly.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/linelaser/message/SystemStates/GetSystemStateMessage", typeof (GetSystemStateMessage));

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap a Java object that already exists; transfer says whether
		/// this wrapper takes over the passed reference.
		/// </summary>
		protected GetSystemStateMessage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.SystemStates']/class[@name='GetSystemStateMessage']/constructor[@name='GetSystemStateMessage' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe GetSystemStateMessage () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means the Java side already built this object and is activating its
			// managed peer, so no second Java instance may be made.
			if (Handle != IntPtr.Zero)
				return;

			// GetType() rather than the declared type lets a managed subclass get its own Java
			// counterpart. The handle is set before FinishCreateInstance runs the Java
			// constructor, so callbacks made during construction can find this peer.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

	}
}
