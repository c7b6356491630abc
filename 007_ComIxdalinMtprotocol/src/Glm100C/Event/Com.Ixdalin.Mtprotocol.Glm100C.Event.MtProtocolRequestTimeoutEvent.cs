/*
 * Wraps the Java event class MtProtocolRequestTimeoutEvent, an implementation of
 * IMtProtocolMTProtocolEvent with no members of its own here. A peer is either attached to an
 * existing Java instance or backed by a new Java object made with the no-argument constructor.
 */
using Android.Runtime;
using Java.Interop;
using System;
using System.Runtime.CompilerServices;

namespace Com.Ixdalin.Mtprotocol.Glm100C.Event;

[Register ("com/ixdalin/mtprotocol/glm100C/event/MtProtocolRequestTimeoutEvent", DoNotGenerateAcw = true)]
public class MtProtocolRequestTimeoutEvent : global::Java.Lang.Object, IMtProtocolMTProtocolEvent {
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/glm100C/event/MtProtocolRequestTimeoutEvent", typeof (MtProtocolRequestTimeoutEvent));

	internal static new IntPtr class_ref {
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

	protected MtProtocolRequestTimeoutEvent (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

	[Register (".ctor", "()V", "")]
	public unsafe MtProtocolRequestTimeoutEvent () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		if (Handle != IntPtr.Zero)
			return;

		// Creation is two-phase: allocate with the type of this peer, hand the local reference to
		// SetHandle, then run the Java constructor; an already bound Handle skips all three.
		var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
		SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
		_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
	}
}
