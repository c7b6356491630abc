/*
 * Wraps the Java event class MtProtocolFatalErrorEvent, which exposes no members of its own here.
 * A peer is obtained either by wrapping an existing Java instance through the protected
 * constructor or by creating a new Java object with the no-argument constructor.
 */
using Android.Runtime;
using Java.Interop;
using System;
using System.Runtime.CompilerServices;

namespace Com.Ixdalin.Mtprotocol.Glm100C.Event;

[Register ("com/ixdalin/mtprotocol/glm100C/event/MtProtocolFatalErrorEvent", DoNotGenerateAcw = true)]
public class MtProtocolFatalErrorEvent : global::Java.Lang.Object, IMtProtocolMTProtocolEvent {
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/glm100C/event/MtProtocolFatalErrorEvent", typeof (MtProtocolFatalErrorEvent));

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

	protected MtProtocolFatalErrorEvent (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

	[Register (".ctor", "()V", "")]
	public unsafe MtProtocolFatalErrorEvent () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		// A nonzero Handle means a Java object is already bound to this peer, so no second one is
		// created.
		if (Handle != IntPtr.Zero)
			return;

		var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
		SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
		_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
	}
}
