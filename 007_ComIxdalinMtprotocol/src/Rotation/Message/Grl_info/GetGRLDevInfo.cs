/*
 * Exposes the Java message class com/ixdalin/mtprotocol/rotation/message/grl_info/GetGRLDevInfo to
 * managed code as a subclass of SimpleMessage. It adds no members of its own, so all message
 * behaviour comes from the base class and the Java object behind it. The class holds only the JNI
 * plumbing: a static peer-member table, overrides that point the runtime at that table, and two
 * constructors. One constructor wraps an existing Java instance; the other creates a new one
 * through the Java no-argument constructor.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;


namespace Com.Ixdalin.Mtprotocol.Rotation.Message.Grl_info {





	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/rotation/message/grl_info/GetGRLDevInfo", DoNotGenerateAcw=true)]
	public class GetGRLDevInfo : global::Com.Ixdalin.Mtprotocol.Glm100C.Message.SimpleMessage {
		/// <summary>
		/// Raw JNI class handle, read from the shared _members table, so each access returns the
		/// same class reference rather than looking the class up again.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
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
		/// Used by the runtime to wrap a Java object that already exists; transfer says whether
		/// this wrapper takes over the incoming JNI reference or leaves it with the caller.
		/// </summary>
		protected GetGRLDevInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/ixdalin/mtprotocol/rotation/message/grl_info/GetGRLDevInfo", typeof (GetGRLDevInfo));

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[Register (".ctor", "()V", "")]
		public unsafe   GetGRLDevInfo () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle here means the Java side created the object first and is now
			// building its managed peer, so creating a second Java instance must be skipped.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			const string __id = "()V";
			var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
			// The handle is bound before FinishCreateInstance runs the Java constructor, so any
			// callback made during construction already finds this managed peer.
			this.SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}
	}
}
