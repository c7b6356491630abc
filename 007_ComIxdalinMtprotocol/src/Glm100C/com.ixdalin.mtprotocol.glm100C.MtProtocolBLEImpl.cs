/*
 * Gives C# code access to a Java protocol object and lets C# subclasses override its Java methods.
 * Each Java method appears three times. A public virtual method packs the argument into a JNI
 * value and invokes the Java method on the wrapped instance. A static n_ method is what Java calls
 * to reach a C# override. A Get...Handler method builds and caches the delegate for that n_
 * method. All calls share the one static _members table, which binds the Java class and looks up
 * methods by the "name.signature" strings. InterfaceConsts republishes the Java constant fields as
 * C# constants, and no call order is enforced on this side.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Glm100C {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/class[@name='MtProtocolBLEImpl']"
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/glm100C/MtProtocolBLEImpl", DoNotGenerateAcw=true)]
	public class MtProtocolBLEImpl : global::Java.Lang.Object, IMtProtocol, IMtFrameConstants, MtTimer.IMtTimerListener, global::Com.Ixdalin.Mtprotocol.Glm100C.Connection.IMtAsyncBLEConnectionMTAsyncBLEConnectionCallbackRecipient, global::Com.Ixdalin.Mtprotocol.Glm100C.State.IMtProtocolStates {

		/// <summary>
		/// Mirrors Java constant fields, with each Register attribute naming the field a value
		/// comes from. These are C# const values, so they are copied into calling code when that
		/// code is built, and a changed value only reaches code that is rebuilt.
		/// </summary>
		public static class InterfaceConsts {

			/// <summary>
			/// Status codes run 0 through 6, and the same small numbers recur in the frame format,
			/// frame type and offset groups below, so a value only means something together with
			/// the group it was read under.
			/// </summary>
			[Register ("EN_COMM_STATUS_SUCCESS")]
			public const int EnCommStatusSuccess = (int) 0;

			[Register ("EN_COMM_STATUS_TIMEOUT")]
			public const int EnCommStatusTimeout = (int) 1;

			[Register ("EN_COMM_STATUS_MODE_NOT_SUPPORTED_OR_INVALID")]
			public const int EnCommStatusModeNotSupportedOrInvalid = (int) 2;

			[Register ("EN_COMM_STATUS_CHECKSUM_ERROR")]
			public const int EnCommStatusChecksumError = (int) 3;

			[Register ("EN_COMM_STATUS_CMD_UNKONWN")]
			public const int EnCommStatusCmdUnkonwn = (int) 4;

			[Register ("EN_COMM_STATUS_ACCESS_DENIED")]
			public const int EnCommStatusAccessDenied = (int) 5;

			[Register ("EN_COMM_STATUS_PARAM_OR_DATA_ERROR")]
			public const int EnCommStatusParamOrDataError = (int) 6;

			[Register ("EN_FRAME_FORMAT_LONG")]
			public const int EnFrameFormatLong = (int) 0;

			[Register ("EN_FRAME_FORMAT_SHORT")]
			public const int EnFrameFormatShort = (int) 1;

			[Register ("EN_FRAME_FORMAT_EXT")]
			public const int EnFrameFormatExt = (int) 2;

			[Register ("EN_FRAME_FORMAT_RESERVED")]
			public const int EnFrameFormatReserved = (int) 3;

			/// <summary>
			/// Only 0 and 3 are named for frame type, so any other value matches neither constant
			/// and must be handled by the reader.
			/// </summary>
			[Register ("EN_FRAME_TYPE_RESPONSE")]
			public const int EnFrameTypeResponse = (int) 0;

			[Register ("EN_FRAME_TYPE_REQUEST")]
			public const int EnFrameTypeRequest = (int) 3;

			/// <summary>
			/// The nine mode values are not consecutive: 195 and 199 lie between them with no name,
			/// so a plain range check from 192 to 202 would also accept those two.
			/// </summary>
			[Register ("EN_FRAME_MODE_LONG_REQ_LONG_RESP")]
			public const int EnFrameModeLongReqLongResp = (int) 192;

			[Register ("EN_FRAME_MODE_LONG_REQ_SHORT_RESP")]
			public const int EnFrameModeLongReqShortResp = (int) 193;

			[Register ("EN_FRAME_MODE_LONG_REQ_EXT_RESP")]
			public const int EnFrameModeLongReqExtResp = (int) 194;

			[Register ("EN_FRAME_MODE_SHORT_REQ_LONG_RESP")]
			public const int EnFrameModeShortReqLongResp = (int) 196;

			[Register ("EN_FRAME_MODE_SHORT_REQ_SHORT_RESP")]
			public const int EnFrameModeShortReqShortResp = (int) 197;

			[Register ("EN_FRAME_MODE_SHORT_REQ_EXT_RESP")]
			public const int EnFrameModeShortReqExtResp = (int) 198;

			[Register ("EN_FRAME_MODE_EXT_REQ_LONG_RESP")]
			public const int EnFrameModeExtReqLongResp = (int) 200;

			[Register ("EN_FRAME_MODE_EXT_REQ_SHORT_RESP")]
			public const int EnFrameModeExtReqShortResp = (int) 201;

			[Register ("EN_FRAME_MODE_EXT_REQ_EXT_RESP")]
			public const int EnFrameModeExtReqExtResp = (int) 202;

			[Register ("EN_TX_FIFO_OFFSET_REQ_MODE")]
			public const int EnTxFifoOffsetReqMode = (int) 0;

			[Register ("EN_TX_FIFO_OFFSET_REQ_CMD")]
			public const int EnTxFifoOffsetReqCmd = (int) 1;

			[Register ("EN_TX_FIFO_OFFSET_REQ_SIZE_LSB")]
			public const int EnTxFifoOffsetReqSizeLsb = (int) 2;

			[Register ("EN_TX_FIFO_OFFSET_REQ_SIZE_MSB")]
			public const int EnTxFifoOffsetReqSizeMsb = (int) 3;

			[Register ("EN_TX_FIFO_OFFSET_RESP_STATUS")]
			public const int EnTxFifoOffsetRespStatus = (int) 0;

			[Register ("EN_TX_FIFO_OFFSET_RESP_CMD_EXT")]
			public const int EnTxFifoOffsetRespCmdExt = (int) 1;

			/// <summary>
			/// SizeLong and CmdExt are both 1, and RespStatus shares 0 with ReqMode, so a switch
			/// over these offsets cannot list both names of a pair as case labels; C# rejects
			/// duplicate case values.
			/// </summary>
			[Register ("EN_TX_FIFO_OFFSET_RESP_SIZE_LONG")]
			public const int EnTxFifoOffsetRespSizeLong = (int) 1;

			[Register ("EN_TX_FIFO_OFFSET_RESP_SIZE_LSB_EXT")]
			public const int EnTxFifoOffsetRespSizeLsbExt = (int) 2;

			[Register ("EN_TX_FIFO_OFFSET_RESP_SIZE_MSB_EXT")]
			public const int EnTxFifoOffsetRespSizeMsbExt = (int) 3;

			/// <summary>
			/// SizeFloat and SizeUint32 are both 4, so a field read under either size advances a
			/// running offset by the same amount.
			/// </summary>
			[Register ("SIZE_FLOAT")]
			public const int SizeFloat = (int) 4;

			[Register ("SIZE_UINT16")]
			public const int SizeUint16 = (int) 2;

			[Register ("SIZE_UINT32")]
			public const int SizeUint32 = (int) 4;

			[Register ("SIZE_UINT8")]
			public const int SizeUint8 = (int) 1;

			/// <summary>
			/// Each event string equals its Java field name without the EVENT_ prefix, for example
			/// EVENT_RESEND holds "RESEND".
			/// </summary>
			[Register ("EVENT_INITIALIZE_MASTER")]
			public const string EventInitializeMaster = (string) "INITIALIZE_MASTER";

			[Register ("EVENT_INITIALIZE_SLAVE")]
			public const string EventInitializeSlave = (string) "INITIALIZE_SLAVE";

			[Register ("EVENT_RECEIVE_FINISH")]
			public const string EventReceiveFinish = (string) "RECEIVE_FINISH";

			[Register ("EVENT_RECEIVE_START")]
			public const string EventReceiveStart = (string) "RECEIVE_START";

			[Register ("EVENT_RESEND")]
			public const string EventResend = (string) "RESEND";

			[Register ("EVENT_RESET")]
			public const string EventReset = (string) "RESET";

			[Register ("EVENT_SEND_ERROR_FRAME")]
			public const string EventSendErrorFrame = (string) "SEND_ERROR_FRAME";

			[Register ("EVENT_SEND_FINISH")]
			public const string EventSendFinish = (string) "SEND_FINISH";

			[Register ("EVENT_SEND_START")]
			public const string EventSendStart = (string) "SEND_START";

			[Register ("EVENT_SET_TIMEOUT")]
			public const string EventSetTimeout = (string) "SET_TIMEOUT";

			[Register ("EVENT_SWITCH_TO_MASTER")]
			public const string EventSwitchToMaster = (string) "SWITCH_TO_MASTER";

			[Register ("EVENT_SWITCH_TO_SLAVE")]
			public const string EventSwitchToSlave = (string) "SWITCH_TO_SLAVE";

			/// <summary>
			/// State strings follow the same pattern with STATE_ removed; seven are listed, from
			/// NOT_INITIALIZED through the master and slave states.
			/// </summary>
			[Register ("STATE_MASTER_READY")]
			public const string StateMasterReady = (string) "MASTER_READY";

			[Register ("STATE_MASTER_RECEIVING")]
			public const string StateMasterReceiving = (string) "MASTER_RECEIVING";

			[Register ("STATE_MASTER_SENDING")]
			public const string StateMasterSending = (string) "MASTER_SENDING";

			[Register ("STATE_NOT_INITIALIZED")]
			public const string StateNotInitialized = (string) "NOT_INITIALIZED";

			[Register ("STATE_SLAVE_LISTENING")]
			public const string StateSlaveListening = (string) "SLAVE_LISTENING";

			[Register ("STATE_SLAVE_RECEIVING")]
			public const string StateSlaveReceiving = (string) "SLAVE_RECEIVING";

			[Register ("STATE_SLAVE_SENDING")]
			public const string StateSlaveSending = (string) "SLAVE_SENDING";
		}

		/// <summary>
		/// Raw JNI handle of the Java class, for code in this assembly that needs the class itself
		/// rather than an instance.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hidden from the debugger and editor; hands the shared member table to the base-class JNI
		/// helpers so they look up methods on this Java class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Tells the runtime which Java class is this wrapper's own, so it can tell a plain
		/// instance from one created for a C# subclass.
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
		/// One table shared by all instances: binds the Java class name to this C# type and caches
		/// method IDs for the "name.signature" strings below. When the object is exactly
		/// MtProtocolBLEImpl, InvokeVirtualVoidMethod calls through normal Java dispatch. For a C#
		/// subclass it calls this Java class's method non-virtually, so an override that calls base
		/// reaches the Java code instead of looping back into itself.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members =  new global::Android.Runtime.XAPeerMembers ("com/ixdalin/mtprotocol/glm100C/MtProtocolBLEImpl", typeof (MtProtocolBLEImpl));

		/// <summary>
		/// Used by the runtime to wrap a Java instance that already exists; transfer says whether
		/// this wrapper takes over the given reference.
		/// </summary>
		protected MtProtocolBLEImpl (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/class[@name='MtProtocolBLEImpl']/constructor[@name='MtProtocolBLEImpl']"
		[Register (".ctor", "()V", "")]
		public unsafe MtProtocolBLEImpl () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Handle is already set when Java created the object first and the runtime is now
			// building its C# peer, so the Java constructor must not run a second time.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// The Java object is created for GetType(), so a C# subclass gets its own Java
				// class rather than this one.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// TransferLocalRef lets the wrapper replace the local reference from creation with
				// a longer-lived one and release the local one. The handle is set before
				// FinishCreateInstance, so a Java constructor that calls back into overridden
				// methods finds this peer already bound.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for the Java-to-C# path; it stays null until the runtime first asks for
		/// the handler and is then reused by every later registration.
		/// </summary>
		static Delegate? cb_addObserver_Lcom_ixdalin_mtprotocol_MtProtocol_MTProtocolEventObserver_;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on AddObserver. The runtime calls it when registering
		/// native methods for a C# subclass, and because of the null check every call after the
		/// first returns the same delegate.
		/// </summary>
		static Delegate GetAddObserver_Lcom_ixdalin_mtprotocol_MtProtocol_MTProtocolEventObserver_Handler ()
		{
			if (cb_addObserver_Lcom_ixdalin_mtprotocol_MtProtocol_MTProtocolEventObserver_ == null)
				cb_addObserver_Lcom_ixdalin_mtprotocol_MtProtocol_MTProtocolEventObserver_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_AddObserver_Lcom_ixdalin_mtprotocol_MtProtocol_MTProtocolEventObserver_);
			return cb_addObserver_Lcom_ixdalin_mtprotocol_MtProtocol_MTProtocolEventObserver_;
		}

		/// <summary>
		/// Entry point Java calls when addObserver runs on an object whose class comes from a C#
		/// subclass. It looks up the C# peers of the receiver and the argument, then dispatches
		/// virtually so the override runs.
		/// </summary>
		static void n_AddObserver_Lcom_ixdalin_mtprotocol_MtProtocol_MTProtocolEventObserver_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.MtProtocolBLEImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// DoNotTransfer leaves the Java caller owning its references. The ! only silences
			// nullability warnings, so a null Java argument still arrives as null.
			var p0 = global::Java.Lang.Object.GetObject<IMtProtocolMTProtocolEventObserver> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.AddObserver (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Maps this method to Java addObserver with its JNI signature and names the handler getter
		/// above.
		/// </summary>
		[global::Android.Runtime.RegisterAttribute ("addObserver", "(Lcom/ixdalin/mtprotocol/MtProtocol$MTProtocolEventObserver;)V", "GetAddObserver_Lcom_ixdalin_mtprotocol_MtProtocol_MTProtocolEventObserver_Handler")]
		public virtual unsafe void AddObserver (IMtProtocolMTProtocolEventObserver p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null observer goes to Java as a null reference. A non-null one must derive
				// from Java.Lang.Object, because the cast throws InvalidCastException otherwise.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("addObserver.(Lcom/ixdalin/mtprotocol/MtProtocol$MTProtocolEventObserver;)V", this, __args);
			} finally {
				// Keeps p0 reachable until Java returns, so a finalizer cannot release its Java
				// reference while the call still uses the raw handle.
				global::System.GC.KeepAlive (p0);
			}
		}

		static Delegate? cb_destroy;
#pragma warning disable 0169
		static Delegate GetDestroyHandler ()
		{
			if (cb_destroy == null)
				cb_destroy = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Destroy);
			return cb_destroy;
		}

		/// <summary>
		/// There are no arguments to marshal, so this only resolves the peer and calls Destroy,
		/// reaching a C# override when there is one.
		/// </summary>
		static void n_Destroy (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.MtProtocolBLEImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Destroy ();
		}
#pragma warning restore 0169

		[global::Android.Runtime.RegisterAttribute ("destroy", "()V", "GetDestroyHandler")]
		public virtual unsafe void Destroy ()
		{
			// Passing null for the argument array matches the ()V signature, which takes no
			// arguments.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("destroy.()V", this, null);
		}

		static Delegate? cb_initialize_Lcom_ixdalin_mtprotocol_MtConnection_;
#pragma warning disable 0169
		static Delegate GetInitialize_Lcom_ixdalin_mtprotocol_MtConnection_Handler ()
		{
			if (cb_initialize_Lcom_ixdalin_mtprotocol_MtConnection_ == null)
				cb_initialize_Lcom_ixdalin_mtprotocol_MtConnection_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_Initialize_Lcom_ixdalin_mtprotocol_MtConnection_);
			return cb_initialize_Lcom_ixdalin_mtprotocol_MtConnection_;
		}

		static void n_Initialize_Lcom_ixdalin_mtprotocol_MtConnection_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.MtProtocolBLEImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The connection is resolved to a C# object that implements IMtConnection before
			// Initialize is dispatched.
			var p0 = global::Java.Lang.Object.GetObject<IMtConnection> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.Initialize (p0);
		}
#pragma warning restore 0169

		[global::Android.Runtime.RegisterAttribute ("initialize", "(Lcom/ixdalin/mtprotocol/MtConnection;)V", "GetInitialize_Lcom_ixdalin_mtprotocol_MtConnection_Handler")]
		public virtual unsafe void Initialize (IMtConnection p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Same null and cast rule as AddObserver: a connection that is not a
				// Java.Lang.Object makes the cast throw before Java is called.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("initialize.(Lcom/ixdalin/mtprotocol/MtConnection;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		static Delegate? cb_onBLECharacteristicChanged_arrayB;
#pragma warning disable 0169
		static Delegate GetOnBLECharacteristicChanged_arrayBHandler ()
		{
			if (cb_onBLECharacteristicChanged_arrayB == null)
				cb_onBLECharacteristicChanged_arrayB = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnBLECharacteristicChanged_arrayB);
			return cb_onBLECharacteristicChanged_arrayB;
		}

		/// <summary>
		/// Java byte[] callback. GetArray copies the Java array into a new C# array, and the
		/// override may change it. CopyArray then writes those bytes back, so if the override sets
		/// p0[0] = 5, the Java caller sees 5 in its own array afterwards.
		/// </summary>
		static void n_OnBLECharacteristicChanged_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.MtProtocolBLEImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = (byte[]?) global::Android.Runtime.JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.OnBLECharacteristicChanged (p0);
			// A null Java array arrives as null, and then there is nothing to copy back.
			if (p0 != null)
				global::Android.Runtime.JNIEnv.CopyArray (p0, native_p0);
		}
#pragma warning restore 0169

		[global::Android.Runtime.RegisterAttribute ("onBLECharacteristicChanged", "([B)V", "GetOnBLECharacteristicChanged_arrayBHandler")]
		public virtual unsafe void OnBLECharacteristicChanged (byte[]? p0)
		{
			// NewArray makes a Java copy of p0, so Java works on a copy and not on the C# array
			// itself.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onBLECharacteristicChanged.([B)V", this, __args);
			} finally {
				// The Java copy is written back into p0, so changes made on the Java side show up
				// in the caller's array, and then the local reference is freed. A null p0 skips
				// both steps.
				if (p0 != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_p0, p0);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				}
				global::System.GC.KeepAlive (p0);
			}
		}

		static Delegate? cb_onBLEWriteFinished_I;
#pragma warning disable 0169
		static Delegate GetOnBLEWriteFinished_IHandler ()
		{
			if (cb_onBLEWriteFinished_I == null)
				cb_onBLEWriteFinished_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_OnBLEWriteFinished_I);
			return cb_onBLEWriteFinished_I;
		}

		/// <summary>
		/// The int crosses JNI by value, so only the receiver needs a peer lookup.
		/// </summary>
		static void n_OnBLEWriteFinished_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.MtProtocolBLEImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnBLEWriteFinished (p0);
		}
#pragma warning restore 0169

		[global::Android.Runtime.RegisterAttribute ("onBLEWriteFinished", "(I)V", "GetOnBLEWriteFinished_IHandler")]
		public virtual unsafe void OnBLEWriteFinished (int p0)
		{
			// No object argument here, so there is no try/finally and nothing to keep alive.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("onBLEWriteFinished.(I)V", this, __args);
		}

		static Delegate? cb_onTimerTick;
#pragma warning disable 0169
		static Delegate GetOnTimerTickHandler ()
		{
			if (cb_onTimerTick == null)
				cb_onTimerTick = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnTimerTick);
			return cb_onTimerTick;
		}

		/// <summary>
		/// Runs a C# override when Java calls onTimerTick; like Destroy and Reset, this path
		/// carries no arguments.
		/// </summary>
		static void n_OnTimerTick (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.MtProtocolBLEImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnTimerTick ();
		}
#pragma warning restore 0169

		[global::Android.Runtime.RegisterAttribute ("onTimerTick", "()V", "GetOnTimerTickHandler")]
		public virtual unsafe void OnTimerTick ()
		{
			_members.InstanceMethods.InvokeVirtualVoidMethod ("onTimerTick.()V", this, null);
		}

		static Delegate? cb_removeObserver_Lcom_ixdalin_mtprotocol_MtProtocol_MTProtocolEventObserver_;
#pragma warning disable 0169
		static Delegate GetRemoveObserver_Lcom_ixdalin_mtprotocol_MtProtocol_MTProtocolEventObserver_Handler ()
		{
			if (cb_removeObserver_Lcom_ixdalin_mtprotocol_MtProtocol_MTProtocolEventObserver_ == null)
				cb_removeObserver_Lcom_ixdalin_mtprotocol_MtProtocol_MTProtocolEventObserver_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_RemoveObserver_Lcom_ixdalin_mtprotocol_MtProtocol_MTProtocolEventObserver_);
			return cb_removeObserver_Lcom_ixdalin_mtprotocol_MtProtocol_MTProtocolEventObserver_;
		}

		/// <summary>
		/// Mirrors the AddObserver entry point, with the same ownership rule and the same null
		/// pass-through.
		/// </summary>
		static void n_RemoveObserver_Lcom_ixdalin_mtprotocol_MtProtocol_MTProtocolEventObserver_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.MtProtocolBLEImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<IMtProtocolMTProtocolEventObserver> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.RemoveObserver (p0);
		}
#pragma warning restore 0169

		[global::Android.Runtime.RegisterAttribute ("removeObserver", "(Lcom/ixdalin/mtprotocol/MtProtocol$MTProtocolEventObserver;)V", "GetRemoveObserver_Lcom_ixdalin_mtprotocol_MtProtocol_MTProtocolEventObserver_Handler")]
		public virtual unsafe void RemoveObserver (IMtProtocolMTProtocolEventObserver p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Only the observer's handle is passed; matching it against earlier added
				// observers is left to the Java method.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("removeObserver.(Lcom/ixdalin/mtprotocol/MtProtocol$MTProtocolEventObserver;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		static Delegate? cb_reset;
#pragma warning disable 0169
		static Delegate GetResetHandler ()
		{
			if (cb_reset == null)
				cb_reset = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Reset);
			return cb_reset;
		}

		/// <summary>
		/// Reset and Destroy both take no arguments, and what each clears is decided by the Java
		/// method they invoke.
		/// </summary>
		static void n_Reset (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.MtProtocolBLEImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Reset ();
		}
#pragma warning restore 0169

		[global::Android.Runtime.RegisterAttribute ("reset", "()V", "GetResetHandler")]
		public virtual unsafe void Reset ()
		{
			_members.InstanceMethods.InvokeVirtualVoidMethod ("reset.()V", this, null);
		}

		static Delegate? cb_sendMessage_Lcom_ixdalin_mtprotocol_MtMessage_;
#pragma warning disable 0169
		static Delegate GetSendMessage_Lcom_ixdalin_mtprotocol_MtMessage_Handler ()
		{
			if (cb_sendMessage_Lcom_ixdalin_mtprotocol_MtMessage_ == null)
				cb_sendMessage_Lcom_ixdalin_mtprotocol_MtMessage_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SendMessage_Lcom_ixdalin_mtprotocol_MtMessage_);
			return cb_sendMessage_Lcom_ixdalin_mtprotocol_MtMessage_;
		}

		/// <summary>
		/// Java calls this when sendMessage reaches an object backed by a C# subclass; the message
		/// is wrapped as IMtMessage before dispatch.
		/// </summary>
		static void n_SendMessage_Lcom_ixdalin_mtprotocol_MtMessage_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.MtProtocolBLEImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<IMtMessage> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.SendMessage (p0);
		}
#pragma warning restore 0169

		[global::Android.Runtime.RegisterAttribute ("sendMessage", "(Lcom/ixdalin/mtprotocol/MtMessage;)V", "GetSendMessage_Lcom_ixdalin_mtprotocol_MtMessage_Handler")]
		public virtual unsafe void SendMessage (IMtMessage p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The message must derive from Java.Lang.Object for the handle cast to succeed,
				// and null is passed on as a null reference.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("sendMessage.(Lcom/ixdalin/mtprotocol/MtMessage;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		static Delegate? cb_setTimeout_I;
#pragma warning disable 0169
		static Delegate GetSetTimeout_IHandler ()
		{
			if (cb_setTimeout_I == null)
				cb_setTimeout_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetTimeout_I);
			return cb_setTimeout_I;
		}

		/// <summary>
		/// The timeout value is handed over unchanged. No range is checked on this side, so zero or
		/// a negative number reaches the override or Java as is.
		/// </summary>
		static void n_SetTimeout_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.MtProtocolBLEImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetTimeout (p0);
		}
#pragma warning restore 0169

		[global::Android.Runtime.RegisterAttribute ("setTimeout", "(I)V", "GetSetTimeout_IHandler")]
		public virtual unsafe void SetTimeout (int p0)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("setTimeout.(I)V", this, __args);
		}

	}
}
