/*
 * Wraps a Java message class that derives from SimpleMessage and adds no members of its own, only
 * constructors; all behaviour comes from the base wrapper. Its own _members table points at this
 * Java class, so creating it makes a LaserOnMessage Java object rather than a plain SimpleMessage.
 */
using System;
using Android.Runtime;

namespace Com.Ixdalin.Mtprotocol.Glm100C.Message.Laser {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.laser']/class[@name='LaserOnMessage']"
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/glm100C/message/laser/LaserOnMessage", DoNotGenerateAcw=true)]
	public class LaserOnMessage : global::Com.Ixdalin.Mtprotocol.Glm100C.Message.SimpleMessage {
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// The extended JniPeerMembers for this object.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE1006:Naming Styles", Justification = "This is intentionally obscurely named; the name itself should never be used by user code.")]
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Passes an existing Java reference and its ownership mode up to SimpleMessage's wrapping
		/// constructor.
		/// </summary>
		protected LaserOnMessage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Kept separate from the base class's table so class_ref and construction resolve against
		/// this Java class.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/glm100C/message/laser/LaserOnMessage", typeof (LaserOnMessage));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.laser']/class[@name='LaserOnMessage']/constructor[@name='LaserOnMessage' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe LaserOnMessage () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base constructor was given a zero handle, so a nonzero Handle here means the
			// runtime already bound a Java object during activation. Returning keeps that object.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// GetType() selects the Java class to instantiate, so a managed subclass of
				// LaserOnMessage gets its own Java peer.
				var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// Takes over the new reference and binds this wrapper before the constructor call
				// completes.
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

	}
}
