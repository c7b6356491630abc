/*
 * Exposes a Java protocol object to C# and lets C# subclasses override its behaviour. Calls from
 * C# go through the public virtual methods, which look up the Java method by name and signature in
 * the shared static _members table and invoke it over JNI. Calls from Java into a C# subclass take
 * the reverse path: the runtime asks a Get...Handler method for a cached delegate, and its n_
 * method wraps the raw JNI handles as managed objects and calls the same virtual method. The
 * constants block copies fields of the Java interfaces the class implements, so C# code can use
 * them without a Java call.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Glm100C {

	/// <summary>
	/// <para>Main part of MTProtocol library which implements functions for sending and receiving messages.
	/// </para>
	/// </summary>
	/// <java-name>
	/// com/ixdalin/mtprotocol/glm100C/MtProtocolImpl
	/// </java-name>
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/glm100C/MtProtocolImpl", DoNotGenerateAcw=true)]
	public class MtProtocolImpl : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtProtocol, global::Com.Ixdalin.Mtprotocol.Glm100C.IMtFrameConstants, global::Com.Ixdalin.Mtprotocol.Glm100C.MtTimer.IMtTimerListener, global::Com.Ixdalin.Mtprotocol.Glm100C.State.IMtProtocolStates {

		/// <summary>
		/// These are C# const values, so they are copied into calling code at build time; each must
		/// stay equal to its Java field or the two sides will disagree on codes.
		/// </summary>
		public static class InterfaceConsts {
			/// <summary>
			/// Status codes run from 0 to 6, and 0 is success, so any nonzero status is one of the
			/// failure kinds listed here.
			/// </summary>
			[Register ("EN_COMM_STATUS_ACCESS_DENIED")]
			public const int EnCommStatusAccessDenied = (int) 5;
			[Register ("EN_COMM_STATUS_CHECKSUM_ERROR")]
			public const int EnCommStatusChecksumError = (int) 3;
			[Register ("EN_COMM_STATUS_CMD_UNKONWN")]
			public const int EnCommStatusCmdUnkonwn = (int) 4;
			[Register ("EN_COMM_STATUS_MODE_NOT_SUPPORTED_OR_INVALID")]
			public const int EnCommStatusModeNotSupportedOrInvalid = (int) 2;
			[Register ("EN_COMM_STATUS_PARAM_OR_DATA_ERROR")]
			public const int EnCommStatusParamOrDataError = (int) 6;
			[Register ("EN_COMM_STATUS_SUCCESS")]
			public const int EnCommStatusSuccess = (int) 0;
			[Register ("EN_COMM_STATUS_TIMEOUT")]
			public const int EnCommStatusTimeout = (int) 1;
			/// <summary>
			/// Frame formats take the values 0 to 3; the frame modes below pair a request format
			/// with a response format.
			/// </summary>
			[Register ("EN_FRAME_FORMAT_EXT")]
			public const int EnFrameFormatExt = (int) 2;
			[Register ("EN_FRAME_FORMAT_LONG")]
			public const int EnFrameFormatLong = (int) 0;
			[Register ("EN_FRAME_FORMAT_RESERVED")]
			public const int EnFrameFormatReserved = (int) 3;
			[Register ("EN_FRAME_FORMAT_SHORT")]
			public const int EnFrameFormatShort = (int) 1;
			/// <summary>
			/// Frame modes form three blocks of three: long requests use 192 to 194, short requests
			/// 196 to 198 and extended requests 200 to 202. Within each block the response is long,
			/// short, then extended, and 195 and 199 name no mode here.
			/// </summary>
			[Register ("EN_FRAME_MODE_EXT_REQ_EXT_RESP")]
			public const int EnFrameModeExtReqExtResp = (int) 202;
			[Register ("EN_FRAME_MODE_EXT_REQ_LONG_RESP")]
			public const int EnFrameModeExtReqLongResp = (int) 200;
			[Register ("EN_FRAME_MODE_EXT_REQ_SHORT_RESP")]
			public const int EnFrameModeExtReqShortResp = (int) 201;
			[Register ("EN_FRAME_MODE_LONG_REQ_EXT_RESP")]
			public const int EnFrameModeLongReqExtResp = (int) 194;
			[Register ("EN_FRAME_MODE_LONG_REQ_LONG_RESP")]
			public const int EnFrameModeLongReqLongResp = (int) 192;
			[Register ("EN_FRAME_MODE_LONG_REQ_SHORT_RESP")]
			public const int EnFrameModeLongReqShortResp = (int) 193;
			[Register ("EN_FRAME_MODE_SHORT_REQ_EXT_RESP")]
			public const int EnFrameModeShortReqExtResp = (int) 198;
			[Register ("EN_FRAME_MODE_SHORT_REQ_LONG_RESP")]
			public const int EnFrameModeShortReqLongResp = (int) 196;
			[Register ("EN_FRAME_MODE_SHORT_REQ_SHORT_RESP")]
			public const int EnFrameModeShortReqShortResp = (int) 197;
			[Register ("EN_FRAME_TYPE_REQUEST")]
			public const int EnFrameTypeRequest = (int) 3;
			[Register ("EN_FRAME_TYPE_RESPONSE")]
			public const int EnFrameTypeResponse = (int) 0;
			/// <summary>
			/// Request and response offsets overlap in value (REQ_CMD, RESP_CMD_EXT and
			/// RESP_SIZE_LONG are all 1), so an offset only has meaning for the frame layout it
			/// belongs to.
			/// </summary>
			[Register ("EN_TX_FIFO_OFFSET_REQ_CMD")]
			public const int EnTxFifoOffsetReqCmd = (int) 1;
			[Register ("EN_TX_FIFO_OFFSET_REQ_MODE")]
			public const int EnTxFifoOffsetReqMode = (int) 0;
			/// <summary>
			/// A request size is split over two bytes, LSB at offset 2 and MSB at offset 3, so a
			/// size of 300 would be written as 44 at offset 2 and 1 at offset 3.
			/// </summary>
			[Register ("EN_TX_FIFO_OFFSET_REQ_SIZE_LSB")]
			public const int EnTxFifoOffsetReqSizeLsb = (int) 2;
			[Register ("EN_TX_FIFO_OFFSET_REQ_SIZE_MSB")]
			public const int EnTxFifoOffsetReqSizeMsb = (int) 3;
			[Register ("EN_TX_FIFO_OFFSET_RESP_CMD_EXT")]
			public const int EnTxFifoOffsetRespCmdExt = (int) 1;
			[Register ("EN_TX_FIFO_OFFSET_RESP_SIZE_LONG")]
			public const int EnTxFifoOffsetRespSizeLong = (int) 1;
			[Register ("EN_TX_FIFO_OFFSET_RESP_SIZE_LSB_EXT")]
			public const int EnTxFifoOffsetRespSizeLsbExt = (int) 2;
			[Register ("EN_TX_FIFO_OFFSET_RESP_SIZE_MSB_EXT")]
			public const int EnTxFifoOffsetRespSizeMsbExt = (int) 3;
			[Register ("EN_TX_FIFO_OFFSET_RESP_STATUS")]
			public const int EnTxFifoOffsetRespStatus = (int) 0;
			/// <summary>
			/// Field widths in bytes; FLOAT and UINT32 both take 4.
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
			/// Events and states are strings, not numbers, and each value is its name without the
			/// EVENT_ or STATE_ prefix; master and slave each have their own ready or listening,
			/// receiving and sending states.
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
		/// Delegates for the Java-to-C# callbacks. Each is created on first use and held in a
		/// static field, so the native function pointer given to Java stays valid for the life of
		/// the process and is not collected.
		/// </summary>
		static Delegate cb_addObserver_Lcom_ixdalin_mtprotocol_MtProtocol_MTProtocolEventObserver_;
		static Delegate cb_destroy;
		static Delegate cb_initialize_Lcom_ixdalin_mtprotocol_MtConnection_;
		static Delegate cb_onTimerTick;
		static Delegate cb_removeObserver_Lcom_ixdalin_mtprotocol_MtProtocol_MTProtocolEventObserver_;
		static Delegate cb_reset;
		static Delegate cb_sendMessage_Lcom_ixdalin_mtprotocol_MtMessage_;
		static Delegate cb_setMaster;
		static Delegate cb_setSlave;
		static Delegate cb_setTimeout_I;

		/// <summary>
		/// JNI handle of the Java class, taken from _members instead of being looked up again.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Gives the Java.Lang.Object base this class's method table, so its own JNI calls on
			// this instance resolve against MtProtocolImpl.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// ThresholdClass and ThresholdType name the Java class and C# type this wrapper stands
			// for. When the runtime type is a C# subclass, calls are made non-virtually on this
			// Java class, so an override that calls base reaches the Java code instead of
			// recursing into itself.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// There is one shared descriptor for the Java class. It ties the Java class name to this
		/// C# type and caches the class reference and the method IDs found by the
		/// name-and-signature strings below.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/glm100C/MtProtocolImpl", typeof (MtProtocolImpl));

		/// <summary>
		/// Wraps a Java object that already exists; transfer says whether this wrapper takes over
		/// the JNI reference or leaves it with the caller.
		/// </summary>
		protected MtProtocolImpl (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe MtProtocolImpl ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// When Java created the object first, for example a C# subclass constructed from Java
			// code, the handle is already attached and a second Java instance must not be made.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// GetType() is passed so that a C# subclass gets an instance of its own Java
				// wrapper class instead of plain MtProtocolImpl; the result is a local reference.
				JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// TransferLocalRef hands the local reference to this wrapper, which keeps its own
				// reference and drops the local one, so the handle outlives the current JNI frame.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Completes the construction begun by StartCreateInstance; both calls use the same
				// "()V" signature, so they resolve the same Java constructor.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		static Delegate GetAddObserver_Lcom_ixdalin_mtprotocol_MtProtocol_MTProtocolEventObserver_Handler ()
		{
			// CreateDelegate wraps the n_ method so that a C# exception is passed back to Java
			// instead of unwinding through native frames.
			if (cb_addObserver_Lcom_ixdalin_mtprotocol_MtProtocol_MTProtocolEventObserver_ == null)
				cb_addObserver_Lcom_ixdalin_mtprotocol_MtProtocol_MTProtocolEventObserver_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_AddObserver_Lcom_ixdalin_mtprotocol_MtProtocol_MTProtocolEventObserver_);
			return cb_addObserver_Lcom_ixdalin_mtprotocol_MtProtocol_MTProtocolEventObserver_;
		}

		/// <summary>
		/// Reached when Java calls addObserver on an instance whose C# subclass overrides
		/// AddObserver; the virtual call below then runs that override.
		/// </summary>
		static void n_AddObserver_Lcom_ixdalin_mtprotocol_MtProtocol_MTProtocolEventObserver_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// DoNotTransfer because the this and argument references belong to the calling Java
			// frame, and the wrapper must not release them.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.MtProtocolImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// A null Java argument gives a null wrapper; the ! only silences the nullability
			// warning, and AddObserver accepts null.
			var p0 = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtProtocolMTProtocolEventObserver> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.AddObserver (p0);
		}

		/// <summary>
		/// Uses the same lazy caching as the observer handler; destroy takes no arguments and
		/// returns nothing, hence PP_V.
		/// </summary>
		static Delegate GetDestroyHandler ()
		{
			if (cb_destroy == null)
				cb_destroy = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Destroy);
			return cb_destroy;
		}

		static void n_Destroy (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.MtProtocolImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Destroy ();
		}

		static Delegate GetInitialize_Lcom_ixdalin_mtprotocol_MtConnection_Handler ()
		{
			if (cb_initialize_Lcom_ixdalin_mtprotocol_MtConnection_ == null)
				cb_initialize_Lcom_ixdalin_mtprotocol_MtConnection_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_Initialize_Lcom_ixdalin_mtprotocol_MtConnection_);
			return cb_initialize_Lcom_ixdalin_mtprotocol_MtConnection_;
		}

		/// <summary>
		/// Java's initialize call arrives here; the connection handle is wrapped without taking
		/// ownership before being passed to Initialize.
		/// </summary>
		static void n_Initialize_Lcom_ixdalin_mtprotocol_MtConnection_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.MtProtocolImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtConnection> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.Initialize (p0);
		}

		static Delegate GetOnTimerTickHandler ()
		{
			if (cb_onTimerTick == null)
				cb_onTimerTick = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnTimerTick);
			return cb_onTimerTick;
		}

		/// <summary>
		/// Reached when Java calls onTimerTick, the IMtTimerListener callback, on an instance whose
		/// C# subclass overrides OnTimerTick.
		/// </summary>
		static void n_OnTimerTick (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.MtProtocolImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnTimerTick ();
		}

		static Delegate GetRemoveObserver_Lcom_ixdalin_mtprotocol_MtProtocol_MTProtocolEventObserver_Handler ()
		{
			if (cb_removeObserver_Lcom_ixdalin_mtprotocol_MtProtocol_MTProtocolEventObserver_ == null)
				cb_removeObserver_Lcom_ixdalin_mtprotocol_MtProtocol_MTProtocolEventObserver_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_RemoveObserver_Lcom_ixdalin_mtprotocol_MtProtocol_MTProtocolEventObserver_);
			return cb_removeObserver_Lcom_ixdalin_mtprotocol_MtProtocol_MTProtocolEventObserver_;
		}

		static void n_RemoveObserver_Lcom_ixdalin_mtprotocol_MtProtocol_MTProtocolEventObserver_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.MtProtocolImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtProtocolMTProtocolEventObserver> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.RemoveObserver (p0);
		}

		static Delegate GetResetHandler ()
		{
			if (cb_reset == null)
				cb_reset = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Reset);
			return cb_reset;
		}

		static void n_Reset (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.MtProtocolImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Reset ();
		}

		static Delegate GetSendMessage_Lcom_ixdalin_mtprotocol_MtMessage_Handler ()
		{
			if (cb_sendMessage_Lcom_ixdalin_mtprotocol_MtMessage_ == null)
				cb_sendMessage_Lcom_ixdalin_mtprotocol_MtMessage_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SendMessage_Lcom_ixdalin_mtprotocol_MtMessage_);
			return cb_sendMessage_Lcom_ixdalin_mtprotocol_MtMessage_;
		}

		static void n_SendMessage_Lcom_ixdalin_mtprotocol_MtMessage_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.MtProtocolImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtMessage> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.SendMessage (p0);
		}

		static Delegate GetSetMasterHandler ()
		{
			if (cb_setMaster == null)
				cb_setMaster = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_SetMaster);
			return cb_setMaster;
		}

		/// <summary>
		/// Returns the override's boolean to Java unchanged; Z in the delegate type marks the
		/// boolean return.
		/// </summary>
		static bool n_SetMaster (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.MtProtocolImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.SetMaster ();
		}

		static Delegate GetSetSlaveHandler ()
		{
			if (cb_setSlave == null)
				cb_setSlave = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_SetSlave);
			return cb_setSlave;
		}

		static bool n_SetSlave (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.MtProtocolImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.SetSlave ();
		}

		static Delegate GetSetTimeout_IHandler ()
		{
			if (cb_setTimeout_I == null)
				cb_setTimeout_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetTimeout_I);
			return cb_setTimeout_I;
		}

		/// <summary>
		/// The int arrives by value, so unlike the object callbacks there is no handle to wrap.
		/// </summary>
		static void n_SetTimeout_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.MtProtocolImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetTimeout (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/class[@name='MtProtocolImpl']/method[@name='addObserver' and count(parameter)=1 and parameter[1][@type='com.ixdalin.mtprotocol.MtProtocol.MTProtocolEventObserver']]"
		[Register ("addObserver", "(Lcom/ixdalin/mtprotocol/MtProtocol$MTProtocolEventObserver;)V", "GetAddObserver_Lcom_ixdalin_mtprotocol_MtProtocol_MTProtocolEventObserver_Handler")]
		public virtual unsafe void AddObserver (global::Com.Ixdalin.Mtprotocol.IMtProtocolMTProtocolEventObserver? p0)
		{
			// The id joins the Java method name with its JNI signature; _members uses it to find
			// the method ID once and cache it.
			const string __id = "addObserver.(Lcom/ixdalin/mtprotocol/MtProtocol$MTProtocolEventObserver;)V";
			try {
				// Space for one JNI argument on the stack, released when the method returns.
				var __args = stackalloc JniArgumentValue[1];
				// A null observer becomes a JNI null. A non-null one must derive from
				// Java.Lang.Object, or the cast throws InvalidCastException before Java is
				// reached.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// For a plain MtProtocolImpl, Java dispatch picks the most derived Java method;
				// for a C# subclass, the call goes non-virtually to this Java class, as set by
				// ThresholdType.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps p0's wrapper alive until Java returns, so a collection cannot release the
				// handle while the call is still using it.
				GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/class[@name='MtProtocolImpl']/method[@name='destroy' and count(parameter)=0]"
		[Register ("destroy", "()V", "GetDestroyHandler")]
		public virtual unsafe void Destroy ()
		{
			const string __id = "destroy.()V";
			try {
				// Passing null for the arguments is valid only because destroy takes none.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/class[@name='MtProtocolImpl']/method[@name='initialize' and count(parameter)=1 and parameter[1][@type='com.ixdalin.mtprotocol.MtConnection']]"
		[Register ("initialize", "(Lcom/ixdalin/mtprotocol/MtConnection;)V", "GetInitialize_Lcom_ixdalin_mtprotocol_MtConnection_Handler")]
		public virtual unsafe void Initialize (global::Com.Ixdalin.Mtprotocol.IMtConnection? p0)
		{
			const string __id = "initialize.(Lcom/ixdalin/mtprotocol/MtConnection;)V";
			try {
				var __args = stackalloc JniArgumentValue[1];
				// Null handling and the cast rule match AddObserver: a connection that is not a
				// Java.Lang.Object throws before Java is called.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// The connection wrapper stays reachable until initialize has returned.
				GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/class[@name='MtProtocolImpl']/method[@name='onTimerTick' and count(parameter)=0]"
		[Register ("onTimerTick", "()V", "GetOnTimerTickHandler")]
		public virtual unsafe void OnTimerTick ()
		{
			const string __id = "onTimerTick.()V";
			try {
				// Calling this from C# runs the Java tick handler once, directly, outside any
				// timer.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/class[@name='MtProtocolImpl']/method[@name='removeObserver' and count(parameter)=1 and parameter[1][@type='com.ixdalin.mtprotocol.MtProtocol.MTProtocolEventObserver']]"
		[Register ("removeObserver", "(Lcom/ixdalin/mtprotocol/MtProtocol$MTProtocolEventObserver;)V", "GetRemoveObserver_Lcom_ixdalin_mtprotocol_MtProtocol_MTProtocolEventObserver_Handler")]
		public virtual unsafe void RemoveObserver (global::Com.Ixdalin.Mtprotocol.IMtProtocolMTProtocolEventObserver? p0)
		{
			const string __id = "removeObserver.(Lcom/ixdalin/mtprotocol/MtProtocol$MTProtocolEventObserver;)V";
			try {
				var __args = stackalloc JniArgumentValue[1];
				// Observers are handed over as Java handles exactly as in AddObserver, so the same
				// C# wrapper produces the same handle for both calls.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the observer's wrapper alive for the whole Java call, as in AddObserver.
				GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/class[@name='MtProtocolImpl']/method[@name='reset' and count(parameter)=0]"
		[Register ("reset", "()V", "GetResetHandler")]
		public virtual unsafe void Reset ()
		{
			const string __id = "reset.()V";
			try {
				// reset takes no arguments and returns nothing; any state it changes lives on the
				// Java side.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/class[@name='MtProtocolImpl']/method[@name='sendMessage' and count(parameter)=1 and parameter[1][@type='com.ixdalin.mtprotocol.MtMessage']]"
		[Register ("sendMessage", "(Lcom/ixdalin/mtprotocol/MtMessage;)V", "GetSendMessage_Lcom_ixdalin_mtprotocol_MtMessage_Handler")]
		public virtual unsafe void SendMessage (global::Com.Ixdalin.Mtprotocol.IMtMessage? p0)
		{
			const string __id = "sendMessage.(Lcom/ixdalin/mtprotocol/MtMessage;)V";
			try {
				var __args = stackalloc JniArgumentValue[1];
				// A null message is sent to Java as a JNI null; a non-null message must derive
				// from Java.Lang.Object or the cast throws first.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the message wrapper alive until sendMessage has returned to C#.
				GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/class[@name='MtProtocolImpl']/method[@name='setMaster' and count(parameter)=0]"
		[Register ("setMaster", "()Z", "GetSetMasterHandler")]
		public virtual unsafe bool SetMaster ()
		{
			const string __id = "setMaster.()Z";
			try {
				// The boolean comes straight from Java, and the Java method alone decides when it
				// is false.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/class[@name='MtProtocolImpl']/method[@name='setSlave' and count(parameter)=0]"
		[Register ("setSlave", "()Z", "GetSetSlaveHandler")]
		public virtual unsafe bool SetSlave ()
		{
			const string __id = "setSlave.()Z";
			try {
				// Built like SetMaster; only the method id differs.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/class[@name='MtProtocolImpl']/method[@name='setTimeout' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setTimeout", "(I)V", "GetSetTimeout_IHandler")]
		public virtual unsafe void SetTimeout (int p0)
		{
			const string __id = "setTimeout.(I)V";
			try {
				var __args = stackalloc JniArgumentValue[1];
				// A primitive int carries no object handle, so there is nothing to keep alive,
				// unlike the object-taking methods.
				__args [0] = new JniArgumentValue (p0);
				// The value reaches Java as a 32-bit int, unchanged, because the C# and Java int
				// types have the same range.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}
	}
}
