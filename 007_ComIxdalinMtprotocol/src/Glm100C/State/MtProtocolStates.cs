/*
 * Gives .NET the event and state name strings of a Java state-names type as constants on the
 * abstract class MtProtocolStates. The file also keeps MtProtocolStatesConsts, an obsolete alias
 * whose use is a compile error. IMtProtocolStatesInvoker wraps Java objects of that type. When
 * constructed it checks the object's class, then holds a global reference to the object's runtime
 * class until it is disposed. The constant values match MtProtocolStateMachine.InterfaceConsts one
 * for one, so the two sets have to be changed together.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Glm100C.State {
  /// <java-name>
  /// com/ixdalin/mtprotocol/glm100C/state/MtProtocolStates
  /// </java-name>
  [Register ("com/ixdalin/mtprotocol/glm100C/state/MtProtocolStates", DoNotGenerateAcw=true)]
  [Obsolete ("Use the 'MtProtocolStates' type. This type will be removed in a future release.", true)]
  public abstract partial class MtProtocolStatesConsts : global::Com.Ixdalin.Mtprotocol.Glm100C.State.MtProtocolStates {
    /// <summary>
    /// Private, so no code outside this class can create an instance or derive from it.
    /// </summary>
    private MtProtocolStatesConsts () {}
  }

  /// <java-name>
  /// com/ixdalin/mtprotocol/glm100C/state/MtProtocolStates
  /// </java-name>
  [global::Android.Runtime.Register ("com/ixdalin/mtprotocol/glm100C/state/MtProtocolStates", DoNotGenerateAcw=true)]
  public abstract partial class MtProtocolStates : Java.Lang.Object {
    /// <summary>
    /// Event constants, down to EventSwitchToSlave. Because they are const, their values are copied
    /// into callers when those callers compile.
    /// </summary>
    [global::Android.Runtime.Register ("EVENT_INITIALIZE_MASTER")]
    public const string EventInitializeMaster = (string) "INITIALIZE_MASTER";

    [global::Android.Runtime.Register ("EVENT_INITIALIZE_SLAVE")]
    public const string EventInitializeSlave = (string) "INITIALIZE_SLAVE";

    [global::Android.Runtime.Register ("EVENT_RECEIVE_FINISH")]
    public const string EventReceiveFinish = (string) "RECEIVE_FINISH";

    [global::Android.Runtime.Register ("EVENT_RECEIVE_START")]
    public const string EventReceiveStart = (string) "RECEIVE_START";

    [global::Android.Runtime.Register ("EVENT_RESEND")]
    public const string EventResend = (string) "RESEND";

    [global::Android.Runtime.Register ("EVENT_RESET")]
    public const string EventReset = (string) "RESET";

    [global::Android.Runtime.Register ("EVENT_SEND_ERROR_FRAME")]
    public const string EventSendErrorFrame = (string) "SEND_ERROR_FRAME";

    [global::Android.Runtime.Register ("EVENT_SEND_FINISH")]
    public const string EventSendFinish = (string) "SEND_FINISH";

    [global::Android.Runtime.Register ("EVENT_SEND_START")]
    public const string EventSendStart = (string) "SEND_START";

    [global::Android.Runtime.Register ("EVENT_SET_TIMEOUT")]
    public const string EventSetTimeout = (string) "SET_TIMEOUT";

    [global::Android.Runtime.Register ("EVENT_SWITCH_TO_MASTER")]
    public const string EventSwitchToMaster = (string) "SWITCH_TO_MASTER";

    [global::Android.Runtime.Register ("EVENT_SWITCH_TO_SLAVE")]
    public const string EventSwitchToSlave = (string) "SWITCH_TO_SLAVE";

    /// <summary>
    /// State constants. Each string is its Java field name without the STATE_ prefix.
    /// </summary>
    [global::Android.Runtime.Register ("STATE_MASTER_READY")]
    public const string StateMasterReady = (string) "MASTER_READY";

    [global::Android.Runtime.Register ("STATE_MASTER_RECEIVING")]
    public const string StateMasterReceiving = (string) "MASTER_RECEIVING";

    [global::Android.Runtime.Register ("STATE_MASTER_SENDING")]
    public const string StateMasterSending = (string) "MASTER_SENDING";

    [global::Android.Runtime.Register ("STATE_NOT_INITIALIZED")]
    public const string StateNotInitialized = (string) "NOT_INITIALIZED";

    [global::Android.Runtime.Register ("STATE_SLAVE_LISTENING")]
    public const string StateSlaveListening = (string) "SLAVE_LISTENING";

    [global::Android.Runtime.Register ("STATE_SLAVE_RECEIVING")]
    public const string StateSlaveReceiving = (string) "SLAVE_RECEIVING";

    [global::Android.Runtime.Register ("STATE_SLAVE_SENDING")]
    public const string StateSlaveSending = (string) "SLAVE_SENDING";

    /// <summary>
    /// Internal, so only this assembly can derive from the class.
    /// </summary>
    internal MtProtocolStates() {}
  }

  [global::Android.Runtime.Register ("com/ixdalin/mtprotocol/glm100C/state/MtProtocolStates", DoNotGenerateAcw=true)]
  internal partial class IMtProtocolStatesInvoker : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.Glm100C.State.IMtProtocolStates {

	/// <summary>
	/// Keyed by the Java name of the states type, which Validate checks the wrapped object against.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/glm100C/state/MtProtocolStates", typeof (IMtProtocolStatesInvoker));

	/// <summary>
	/// Global reference to the wrapped object's actual class. It is set in the constructor and
	/// released in Dispose.
	/// </summary>
	IntPtr class_ref;

	static IntPtr java_class_ref {
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get { return _members; }
	}

	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Used from generated code")]
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
	protected override IntPtr ThresholdClass {
		// Returns the object's own class and not the static type, so lookups use the concrete
		// implementation.
		get { return class_ref; }
	}

	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Used from generated code")]
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
	protected override global::System.Type ThresholdType {
		get { return _members.ManagedPeerType; }
	}

	/// <summary>Constructs an instance of IMtProtocolStatesInvoker for the specified handle and transfer value.</summary>
	/// <param name="handle">Handle to use when constructing the instance.</param>
	/// <param name="transfer">How to transfer the instance, see <see cref="global::Android.Runtime.JniHandleOwnership" />.</param>
	public static new global::Com.Ixdalin.Mtprotocol.Glm100C.State.IMtProtocolStates? GetObject (IntPtr handle, JniHandleOwnership transfer)
	{
		// Hides the inherited GetObject and returns the wrapper typed as IMtProtocolStates,
		// reusing an existing wrapper for the handle or creating a new one.
		return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.State.IMtProtocolStates> (handle, transfer);
	}

	/// <summary>
	/// Runs before the base constructor takes the handle. An object of any other type throws
	/// InvalidCastException, naming the actual class.
	/// </summary>
	static IntPtr Validate (IntPtr handle)
	{
		if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
			throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
					JNIEnv.GetClassNameFromInstance (handle), "com.ixdalin.mtprotocol.glm100C.state.MtProtocolStates"));
		return handle;
	}

	/// <summary>
	/// Deletes the global class reference once, and zeroes it so that a repeated Dispose does not
	/// delete it twice.
	/// </summary>
	protected override void Dispose (bool disposing)
	{
		if (this.class_ref != IntPtr.Zero)
			JNIEnv.DeleteGlobalRef (this.class_ref);
		this.class_ref = IntPtr.Zero;
		base.Dispose (disposing);
	}

	public IMtProtocolStatesInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
	{
		// The local class reference would expire with the current JNI call, so it is promoted to a
		// global one and the local reference is freed.
		IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
		this.class_ref = JNIEnv.NewGlobalRef (local_ref);
		JNIEnv.DeleteLocalRef (local_ref);
	}
}
}
