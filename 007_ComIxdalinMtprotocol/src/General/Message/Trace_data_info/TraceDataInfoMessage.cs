/*
 * Exposes to .NET a Java message object that holds six integer values: erase-cycle count, payload
 * CRC32, payload size, and three trace-data version parts named Main, Sub and Bug. No managed
 * fields hold these values. Each property getter or setter calls the matching Java getX or setX
 * over JNI, so every read and write reaches the Java object. Each property has a getter and a
 * setter callback pair (a cached delegate, a handler method and a static n_ method). Java uses
 * that pair to call back into a managed subclass that overrides the property. Values pass through
 * unchanged, with no range checks on the C# side.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.General.Message.Trace_data_info;

/// <summary>
/// Binds this type to the named Java class. No Java wrapper class is emitted for it, because the
/// named class is used directly.
/// </summary>
[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/general/message/trace_data_info/TraceDataInfoMessage", DoNotGenerateAcw=true)]
public class TraceDataInfoMessage : global::Java.Lang.Object, Com.Ixdalin.Mtprotocol.IMtMessage {
	/// <summary>
	/// Shared cache of the Java class reference and method ids. Every accessor below looks up its
	/// method by an id string of the form "name.signature", for example "getPayloadSize.()I".
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/general/message/trace_data_info/TraceDataInfoMessage", typeof (TraceDataInfoMessage));

	internal static IntPtr class_ref {
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	/// <summary>
	/// Gives base-class code this type's member cache, so lookups resolve against this Java class.
	/// </summary>
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get { return _members; }
	}

	/// <summary>
	/// ThresholdClass and ThresholdType let the runtime tell the binding type apart from managed
	/// subclasses. For an overriding subclass it can then call the Java accessor non-virtually and
	/// avoid re-entering the override.
	/// </summary>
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
	/// Wraps an existing Java object; the transfer flag decides whether the wrapper takes over the
	/// given reference.
	/// </summary>
	protected TraceDataInfoMessage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
	{
	}

	/// <summary>
	/// Creates a new Java message through its no-argument constructor. Until this completes there
	/// is no handle, and no property can be read or written.
	/// </summary>
	[global::Android.Runtime.Register (".ctor", "()V", "")]
	public unsafe TraceDataInfoMessage () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		const string __id = "()V";
		// A handle is already set when Java created the object and is activating this managed
		// peer, so no second Java object is made.
		if (Handle != IntPtr.Zero)
			return;
		// Allocates the Java object, using the subclass's own Java type when GetType() is a
		// managed subclass.
		var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
		// Takes ownership of the local reference produced by allocation.
		SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
		// Runs the Java constructor on the allocated object.
		_members.InstanceMethods.FinishCreateInstance (__id, this, null);
	}

	/// <summary>
	/// Cached getter delegate, built once and shared by every instance.
	/// </summary>
	static Delegate cb_getNrOfEraseCycles;
	/// <summary>
	/// Named in the Register attribute on the NrOfEraseCycles getter, which is how the runtime
	/// finds this callback for a managed override.
	/// </summary>
	static Delegate GetGetNrOfEraseCyclesHandler ()
	{
		if (cb_getNrOfEraseCycles is null)
			cb_getNrOfEraseCycles = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetNrOfEraseCycles);
		return cb_getNrOfEraseCycles;
	}

	/// <summary>
	/// Called from Java. It resolves the receiver without taking ownership of the reference and
	/// returns the virtual property, so a managed override's value is what Java sees.
	/// </summary>
	static int n_GetNrOfEraseCycles (IntPtr jnienv, IntPtr native__this)
	{
		return Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.General.Message.Trace_data_info.TraceDataInfoMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.NrOfEraseCycles;
	}

	/// <summary>
	/// Cached setter delegate, built the first time Java needs it.
	/// </summary>
	static Delegate cb_setNrOfEraseCycles_I;

	static Delegate GetSetNrOfEraseCycles_IHandler ()
	{
		if (cb_setNrOfEraseCycles_I is null)
			cb_setNrOfEraseCycles_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetNrOfEraseCycles_I);
		return cb_setNrOfEraseCycles_I;
	}

	/// <summary>
	/// Called from Java with the raw int. It assigns through the virtual property, so a managed
	/// override of the setter runs.
	/// </summary>
	static void n_SetNrOfEraseCycles_I (IntPtr jnienv, IntPtr native__this, int p0)
	{
		var __this = Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.General.Message.Trace_data_info.TraceDataInfoMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		__this.NrOfEraseCycles = p0;
	}

	/// <summary>
	/// Erase-cycle count as stored by the Java object. The getter and setter each make one JNI
	/// call, and nothing is cached in managed memory.
	/// </summary>
	public virtual unsafe int NrOfEraseCycles {
		[global::Android.Runtime.Register ("getNrOfEraseCycles", "()I", "GetGetNrOfEraseCyclesHandler")]
		get {
			const string __id = "getNrOfEraseCycles.()I";
			// Returns whatever the Java getter yields, with no conversion or checking.
			return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
		}
		[global::Android.Runtime.Register ("setNrOfEraseCycles", "(I)V", "GetSetNrOfEraseCycles_IHandler")]
		set {
			const string __id = "setNrOfEraseCycles.(I)V";
			// A single int argument is packed on the stack for the JNI call. This stack-based
			// packing is the reason the accessor is declared unsafe.
			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (value);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}
	}

	/// <summary>
	/// Cached getter delegate for PayloadCrc32, following the same pattern as the erase-cycle
	/// accessors.
	/// </summary>
	static Delegate cb_getPayloadCrc32;
	static Delegate GetGetPayloadCrc32Handler ()
	{
		if (cb_getPayloadCrc32 is null)
			cb_getPayloadCrc32 = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetPayloadCrc32);
		return cb_getPayloadCrc32;
	}

	/// <summary>
	/// Java-side entry for reading PayloadCrc32 through a possibly overridden managed property.
	/// </summary>
	static int n_GetPayloadCrc32 (IntPtr jnienv, IntPtr native__this)
	{
		return Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.General.Message.Trace_data_info.TraceDataInfoMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.PayloadCrc32;
	}

	static Delegate cb_setPayloadCrc32_I;

	static Delegate GetSetPayloadCrc32_IHandler ()
	{
		if (cb_setPayloadCrc32_I is null)
			cb_setPayloadCrc32_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetPayloadCrc32_I);
		return cb_setPayloadCrc32_I;
	}

	/// <summary>
	/// Java-side entry for writing PayloadCrc32. The value goes to the virtual setter unchanged.
	/// </summary>
	static void n_SetPayloadCrc32_I (IntPtr jnienv, IntPtr native__this, int p0)
	{
		var __this = Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.General.Message.Trace_data_info.TraceDataInfoMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		__this.PayloadCrc32 = p0;
	}

	/// <summary>
	/// CRC32 value held as a signed int. Checksums with the top bit set therefore read back as
	/// negative numbers; for example 0xFFFFFFFF is -1.
	/// </summary>
	public virtual unsafe int PayloadCrc32 {
		[global::Android.Runtime.Register ("getPayloadCrc32", "()I", "GetGetPayloadCrc32Handler")]
		get {
			const string __id = "getPayloadCrc32.()I";
			return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
		}
		[global::Android.Runtime.Register ("setPayloadCrc32", "(I)V", "GetSetPayloadCrc32_IHandler")]
		set {
			const string __id = "setPayloadCrc32.(I)V";
			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (value);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}
	}

	/// <summary>
	/// Cached getter delegate for PayloadSize.
	/// </summary>
	static Delegate cb_getPayloadSize;
	static Delegate GetGetPayloadSizeHandler ()
	{
		if (cb_getPayloadSize is null)
			cb_getPayloadSize = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetPayloadSize);
		return cb_getPayloadSize;
	}

	static int n_GetPayloadSize (IntPtr jnienv, IntPtr native__this)
	{
		return Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.General.Message.Trace_data_info.TraceDataInfoMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.PayloadSize;
	}

	static Delegate cb_setPayloadSize_I;

	static Delegate GetSetPayloadSize_IHandler ()
	{
		if (cb_setPayloadSize_I is null)
			cb_setPayloadSize_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetPayloadSize_I);
		return cb_setPayloadSize_I;
	}

	static void n_SetPayloadSize_I (IntPtr jnienv, IntPtr native__this, int p0)
	{
		var __this = Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.General.Message.Trace_data_info.TraceDataInfoMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		__this.PayloadSize = p0;
	}

	/// <summary>
	/// Payload size as an int; the setter passes any value, including zero or a negative one, to
	/// Java without checking.
	/// </summary>
	public virtual unsafe int PayloadSize {
		[global::Android.Runtime.Register ("getPayloadSize", "()I", "GetGetPayloadSizeHandler")]
		get {
			const string __id = "getPayloadSize.()I";
			return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
		}
		[global::Android.Runtime.Register ("setPayloadSize", "(I)V", "GetSetPayloadSize_IHandler")]
		set {
			const string __id = "setPayloadSize.(I)V";
			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (value);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}
	}

	/// <summary>
	/// Cached getter delegate for TraceDataVersionBug.
	/// </summary>
	static Delegate cb_getTraceDataVersionBug;
	static Delegate GetGetTraceDataVersionBugHandler ()
	{
		if (cb_getTraceDataVersionBug is null)
			cb_getTraceDataVersionBug = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetTraceDataVersionBug);
		return cb_getTraceDataVersionBug;
	}

	static int n_GetTraceDataVersionBug (IntPtr jnienv, IntPtr native__this)
	{
		return Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.General.Message.Trace_data_info.TraceDataInfoMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.TraceDataVersionBug;
	}

	static Delegate cb_setTraceDataVersionBug_I;

	static Delegate GetSetTraceDataVersionBug_IHandler ()
	{
		if (cb_setTraceDataVersionBug_I is null)
			cb_setTraceDataVersionBug_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetTraceDataVersionBug_I);
		return cb_setTraceDataVersionBug_I;
	}

	static void n_SetTraceDataVersionBug_I (IntPtr jnienv, IntPtr native__this, int p0)
	{
		var __this = Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.General.Message.Trace_data_info.TraceDataInfoMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		__this.TraceDataVersionBug = p0;
	}

	/// <summary>
	/// Bug part of the trace-data version, read from and written to the Java object on every
	/// access.
	/// </summary>
	public virtual unsafe int TraceDataVersionBug {
		[global::Android.Runtime.Register ("getTraceDataVersionBug", "()I", "GetGetTraceDataVersionBugHandler")]
		get {
			const string __id = "getTraceDataVersionBug.()I";
			return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
		}
		[global::Android.Runtime.Register ("setTraceDataVersionBug", "(I)V", "GetSetTraceDataVersionBug_IHandler")]
		set {
			const string __id = "setTraceDataVersionBug.(I)V";
			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (value);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}
	}

	/// <summary>
	/// Cached getter delegate for TraceDataVersionMain.
	/// </summary>
	static Delegate cb_getTraceDataVersionMain;
	static Delegate GetGetTraceDataVersionMainHandler ()
	{
		if (cb_getTraceDataVersionMain is null)
			cb_getTraceDataVersionMain = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetTraceDataVersionMain);
		return cb_getTraceDataVersionMain;
	}

	static int n_GetTraceDataVersionMain (IntPtr jnienv, IntPtr native__this)
	{
		return Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.General.Message.Trace_data_info.TraceDataInfoMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.TraceDataVersionMain;
	}

	static Delegate cb_setTraceDataVersionMain_I;

	static Delegate GetSetTraceDataVersionMain_IHandler ()
	{
		if (cb_setTraceDataVersionMain_I is null)
			cb_setTraceDataVersionMain_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetTraceDataVersionMain_I);
		return cb_setTraceDataVersionMain_I;
	}

	static void n_SetTraceDataVersionMain_I (IntPtr jnienv, IntPtr native__this, int p0)
	{
		var __this = Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.General.Message.Trace_data_info.TraceDataInfoMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		__this.TraceDataVersionMain = p0;
	}

	/// <summary>
	/// Main part of the trace-data version, stored only on the Java side.
	/// </summary>
	public virtual unsafe int TraceDataVersionMain {
		[global::Android.Runtime.Register ("getTraceDataVersionMain", "()I", "GetGetTraceDataVersionMainHandler")]
		get {
			const string __id = "getTraceDataVersionMain.()I";
			return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
		}
		[global::Android.Runtime.Register ("setTraceDataVersionMain", "(I)V", "GetSetTraceDataVersionMain_IHandler")]
		set {
			const string __id = "setTraceDataVersionMain.(I)V";
			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (value);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}
	}

	/// <summary>
	/// Cached getter delegate for TraceDataVersionSub.
	/// </summary>
	static Delegate cb_getTraceDataVersionSub;
	static Delegate GetGetTraceDataVersionSubHandler ()
	{
		if (cb_getTraceDataVersionSub is null)
			cb_getTraceDataVersionSub = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetTraceDataVersionSub);
		return cb_getTraceDataVersionSub;
	}

	static int n_GetTraceDataVersionSub (IntPtr jnienv, IntPtr native__this)
	{
		return Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.General.Message.Trace_data_info.TraceDataInfoMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.TraceDataVersionSub;
	}

	static Delegate cb_setTraceDataVersionSub_I;

	static Delegate GetSetTraceDataVersionSub_IHandler ()
	{
		if (cb_setTraceDataVersionSub_I is null)
			cb_setTraceDataVersionSub_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetTraceDataVersionSub_I);
		return cb_setTraceDataVersionSub_I;
	}

	static void n_SetTraceDataVersionSub_I (IntPtr jnienv, IntPtr native__this, int p0)
	{
		var __this = Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.General.Message.Trace_data_info.TraceDataInfoMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		__this.TraceDataVersionSub = p0;
	}

	/// <summary>
	/// Sub part of the trace-data version. Like the other five properties, it has no managed
	/// backing field.
	/// </summary>
	public virtual unsafe int TraceDataVersionSub {
		[global::Android.Runtime.Register ("getTraceDataVersionSub", "()I", "GetGetTraceDataVersionSubHandler")]
		get {
			const string __id = "getTraceDataVersionSub.()I";
			return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
		}
		[global::Android.Runtime.Register ("setTraceDataVersionSub", "(I)V", "GetSetTraceDataVersionSub_IHandler")]
		set {
			// The id string must match the Java method's name and signature exactly, or the method
			// lookup in _members fails at call time.
			const string __id = "setTraceDataVersionSub.(I)V";
			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (value);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}
	}
}
