/*
 * Wraps the Java event class MtProtocolReceiveMessageEvent, which holds an IMtMessage.
 * Constructing it passes the message's handle to the Java constructor, and the Message property
 * reads it back by calling getMessage on the Java object. The static handler and n_GetMessage form
 * the reverse route, letting Java call getMessage on a managed subclass that overrides Message.
 */
using Android.Runtime;
using Java.Interop;
using System;
using System.Runtime.CompilerServices;

namespace Com.Ixdalin.Mtprotocol.Glm100C.Event;

[Register ("com/ixdalin/mtprotocol/glm100C/event/MtProtocolReceiveMessageEvent", DoNotGenerateAcw = true)]
public class MtProtocolReceiveMessageEvent : global::Java.Lang.Object, IMtProtocolMTProtocolEvent {
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/glm100C/event/MtProtocolReceiveMessageEvent", typeof (MtProtocolReceiveMessageEvent));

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

	protected MtProtocolReceiveMessageEvent (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

	[Register (".ctor", "(Lcom/ixdalin/mtprotocol/MtMessage;)V", "")]
	public unsafe MtProtocolReceiveMessageEvent (IMtMessage? p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		if (Handle != IntPtr.Zero)
			return;

		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null message is passed as a zero handle, which Java receives as null.
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/ixdalin/mtprotocol/MtMessage;)V", GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			// StartCreateInstance allocates the Java object, SetHandle takes ownership of its
			// local reference, and FinishCreateInstance then runs the Java constructor with the
			// same arguments.
			_members.InstanceMethods.FinishCreateInstance ("(Lcom/ixdalin/mtprotocol/MtMessage;)V", this, __args);
		} finally {
			// Keeps p0, and so its handle, alive until the Java constructor has taken the message.
			global::System.GC.KeepAlive (p0);
		}
	}

#pragma warning disable 0169
	static Delegate? cb_getMessage;
	static Delegate GetGetMessageHandler ()
	{
		if (cb_getMessage == null)
			cb_getMessage = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetMessage);
		return cb_getMessage;
	}

	/// <summary>
	/// Returns a new local reference to the managed Message, or zero for null, for Java to own.
	/// </summary>
	static IntPtr n_GetMessage (IntPtr jnienv, IntPtr native__this)
	{
		var __this = global::Java.Lang.Object.GetObject<MtProtocolReceiveMessageEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		return JNIEnv.ToLocalJniHandle (__this.Message);
	}
#pragma warning restore 0169

	public virtual unsafe IMtMessage? Message {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.event']/class[@name='MtProtocolReceiveMessageEvent']/method[@name='getMessage' and count(parameter)=0]"
		[Register ("getMessage", "()Lcom/ixdalin/mtprotocol/MtMessage;", "GetGetMessageHandler")]
		get {
			// TransferLocalRef hands the returned local reference to the wrapper; a null result
			// from Java yields null.
			return global::Java.Lang.Object.GetObject<IMtMessage> (_members.InstanceMethods.InvokeVirtualObjectMethod ("getMessage.()Lcom/ixdalin/mtprotocol/MtMessage;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}
	}
}
