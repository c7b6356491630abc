/*
 * Wraps a Java state machine that extends the bound StateMachineImpl and implements
 * IMtProtocolStates. The only public constructor takes no arguments and creates the Java object.
 * The protected constructor wraps a Java object that already exists. InterfaceConsts repeats the
 * twelve event names and seven state names as string constants so that C# callers can reach them
 * through this class. Each Register attribute ties a constant to the Java field of that name, so
 * the string values must stay identical to the Java ones.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Com.Ixdalin.Mtprotocol.Glm100C.State;

namespace Com.Ixdalin.Mtprotocol.Glm100C.State
{
  /// <java-name>
  /// com/ixdalin/mtprotocol/glm100C/state/MtProtocolStateMachine
  /// </java-name>
  [global::Android.Runtime.Register ("com/ixdalin/mtprotocol/glm100C/state/MtProtocolStateMachine", DoNotGenerateAcw=true)]
  public partial class MtProtocolStateMachine : global::Com.Ixdalin.Mtprotocol.Util.Statemachine.Impl.StateMachineImpl, global::Com.Ixdalin.Mtprotocol.Glm100C.State.IMtProtocolStates {
	/// <summary>
	/// Returns the JNI class handle from _members, and hides the inherited member so that lookups
	/// use this class and not the base state machine.
	/// </summary>
	internal static new IntPtr class_ref {
		get => _members.JniPeerType.PeerReference.Handle;
	}

	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Used from generated code")]
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get => _members;
	}

	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Used from generated code")]
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
	protected override IntPtr ThresholdClass {
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Used from generated code")]
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
	protected override global::System.Type ThresholdType {
		get { return _members.ManagedPeerType; }
	}

	/// <summary>
	/// Wraps a Java object that already exists. The transfer value decides whether the wrapper owns
	/// the incoming reference.
	/// </summary>
	protected MtProtocolStateMachine (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

	/// <summary>
	/// Static table that resolves constructors and methods against this Java class; the constructor
	/// below goes through it.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/glm100C/state/MtProtocolStateMachine", typeof (MtProtocolStateMachine));

	// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.state']/class[@name='MtProtocolStateMachine']/constructor[@name='MtProtocolStateMachine' and count(parameter)=0]"
	[global::Android.Runtime.RegisterAttribute (".ctor", "()V", "")]
	public unsafe MtProtocolStateMachine ()
		: base (global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
	{
		// A handle is already attached when Java created the object itself, and in that case no
		// second instance is made.
		if (((global::Java.Lang.Object) this).Handle != global::System.IntPtr.Zero)
			return;

		// Passing the runtime type means a managed subclass gets its own Java class instantiated.
		var __r = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
		SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
		_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
	}
	/// <summary>
	/// Event names are prefixed with Event and state names with State. Because they are const,
	/// their values are copied into calling assemblies at compile time, so a change here only
	/// reaches callers after they are rebuilt.
	/// </summary>
	public static class InterfaceConsts {
		/// <summary>
		/// Event constants, which run down to EventSwitchToSlave. Each value is its Java field name
		/// without the EVENT_ prefix.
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
		/// State constants, which run to the end of the class. Each value is its Java field name
		/// without the STATE_ prefix.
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
	}
  }
}
