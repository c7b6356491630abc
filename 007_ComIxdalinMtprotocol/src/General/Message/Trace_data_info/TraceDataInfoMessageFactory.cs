/*
 * Exposes to .NET a Java factory that builds an IMtMessage from an IMtFrame. This is the opposite
 * direction to CreateFrame in the trace-data frame factory. The object holds no managed state.
 * CreateMessage forwards to Java over JNI using method ids cached in _members. When Java calls
 * createMessage on a managed subclass, n_CreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_ routes the
 * call back to the C# override.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.General.Message.Trace_data_info;

/// <summary>
/// Binds this type to the named Java class, for which no separate Java wrapper class is emitted.
/// </summary>
[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/general/message/trace_data_info/TraceDataInfoMessageFactory", DoNotGenerateAcw=true)]
public class TraceDataInfoMessageFactory : global::Java.Lang.Object, Com.Ixdalin.Mtprotocol.IMtMessageFactory {
	/// <summary>
	/// Cache of the Java class reference and method ids, looked up by "name.signature" strings.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/general/message/trace_data_info/TraceDataInfoMessageFactory", typeof (TraceDataInfoMessageFactory));

	internal static IntPtr class_ref {
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get { return _members; }
	}

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	protected override IntPtr ThresholdClass {
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	protected override global::System.Type ThresholdType {
		get { return _members.ManagedPeerType; }
	}

	/// <summary>
	/// Wraps an existing Java object; the transfer flag says whether the wrapper takes over the
	/// reference.
	/// </summary>
	protected TraceDataInfoMessageFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
	{
	}

	/// <summary>
	/// Builds the Java object through its no-argument constructor. If Java already created it and
	/// is activating this peer, the handle check returns early.
	/// </summary>
	[global::Android.Runtime.Register (".ctor", "()V", "")]
	public unsafe TraceDataInfoMessageFactory () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		const string __id = "()V";
		if (Handle != IntPtr.Zero)
			return;
		var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
		SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
		_members.InstanceMethods.FinishCreateInstance (__id, this, null);
	}

	/// <summary>
	/// Shared delegate, created at most once, that Java uses to reach a managed override of
	/// CreateMessage.
	/// </summary>
	static Delegate cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_;
	static Delegate GetCreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_Handler ()
	{
		if (cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_ is null)
			cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_CreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_);
		return cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_;
	}

	/// <summary>
	/// Entry from Java. It resolves the receiver and the frame without taking ownership of either
	/// reference, calls the virtual CreateMessage, and returns a new local reference that the Java
	/// caller owns.
	/// </summary>
	static IntPtr n_CreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
	{
		var __this = Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.General.Message.Trace_data_info.TraceDataInfoMessageFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		var p0 = Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.IMtFrame> (native_p0, JniHandleOwnership.DoNotTransfer)!;
		return JNIEnv.ToLocalJniHandle (__this.CreateMessage (p0));
	}

	/// <summary>
	/// Forwards the frame to Java's createMessage and wraps whatever comes back. A null frame is
	/// sent to Java as a null reference, and a null result is returned as null.
	/// </summary>
	[global::Android.Runtime.Register ("createMessage", "(Lcom/ixdalin/mtprotocol/MtFrame;)Lcom/ixdalin/mtprotocol/MtMessage;", "GetCreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_Handler")]
	public virtual unsafe Com.Ixdalin.Mtprotocol.IMtMessage? CreateMessage (Com.Ixdalin.Mtprotocol.IMtFrame? p0)
	{
		const string __id = "createMessage.(Lcom/ixdalin/mtprotocol/MtFrame;)Lcom/ixdalin/mtprotocol/MtMessage;";
		try {
			var __args = stackalloc JniArgumentValue [1];
			// The cast requires p0 to be a Java.Lang.Object; any other IMtFrame implementation
			// throws InvalidCastException.
			__args [0] = new JniArgumentValue ((p0 is null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			// The wrapper takes over the returned local reference and releases it when done.
			return global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.IMtMessage> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			// Holds p0 alive until the Java call has finished, so its reference stays valid
			// throughout the call.
			GC.KeepAlive (p0);
		}
	}

}
