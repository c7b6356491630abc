/*
 * Exposes to .NET a Java message object that carries a DevCal value and three integers reached
 * through GetxCal/SetxCal, GetyCal/SetyCal and GetzCal/SetzCal. It also names four int codes, 0 to
 * 3, each bound by Register to the Java static field of the same name. Each .NET accessor forwards
 * to its Java getter or setter through the shared _members table, so the wrapper itself holds none
 * of these values. Each Java method also has a cached delegate and an n_ handler, which Java uses
 * to reach a managed subclass's override. The parameterless constructor must create the Java
 * object before any accessor can run, because every call is made on that handle.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Rotation.Message.Calibration {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.calibration']/class[@name='SyncCalibrationInputMessage']"
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/rotation/message/calibration/SyncCalibrationInputMessage", DoNotGenerateAcw=true)]
	public class SyncCalibrationInputMessage : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtMessage {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.calibration']/class[@name='SyncCalibrationInputMessage']/field[@name='CALIBRATION_COMPLETED']"
		[Register ("CALIBRATION_COMPLETED")]
		public const int CalibrationCompleted = (int) 2;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.calibration']/class[@name='SyncCalibrationInputMessage']/field[@name='CALIBRATION_ERROR']"
		[Register ("CALIBRATION_ERROR")]
		public const int CalibrationError = (int) 3;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.calibration']/class[@name='SyncCalibrationInputMessage']/field[@name='CALIBRATION_IN_PROGRESS']"
		[Register ("CALIBRATION_IN_PROGRESS")]
		public const int CalibrationInProgress = (int) 1;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.calibration']/class[@name='SyncCalibrationInputMessage']/field[@name='CALIBRATION_NOT_INITIALIZED']"
		[Register ("CALIBRATION_NOT_INITIALIZED")]
		public const int CalibrationNotInitialized = (int) 0;

		/// <summary>
		/// Binds this wrapper to its Java class by JNI name. The getters, setters and constructor
		/// all look up their Java method IDs here.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/rotation/message/calibration/SyncCalibrationInputMessage", typeof (SyncCalibrationInputMessage));

		/// <summary>
		/// Returns the JNI class reference cached by _members, hiding the base member of the same
		/// name.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// JniPeerMembers, ThresholdClass and ThresholdType hand the base Java.Lang.Object this
		/// class's member table, Java class and managed type.
		/// </summary>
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
		/// Wraps an existing Java object when a reference to one crosses into .NET without a
		/// managed peer; transfer decides whether the wrapper takes over that reference.
		/// </summary>
		protected SyncCalibrationInputMessage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.calibration']/class[@name='SyncCalibrationInputMessage']/constructor[@name='SyncCalibrationInputMessage' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe SyncCalibrationInputMessage () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "()V";

			// Skips creation when the Java side already built this object and its handle is set.
			if (Handle != IntPtr.Zero)
				return;

			// Order matters here. The Java object is allocated for GetType, so subclasses get
			// their own Java class. The local reference is then handed to this wrapper, and only
			// then does the Java constructor run.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		/// <summary>
		/// Handler delegate for Java calls to getDevCal, built on the first request and reused
		/// after that. The Register attribute on the DevCal getter names GetGetDevCalHandler, and
		/// warning 0169 is silenced because these members are reached only by that name.
		/// </summary>
		static Delegate cb_getDevCal;
#pragma warning disable 0169
		static Delegate GetGetDevCalHandler ()
		{
			if (cb_getDevCal == null)
				cb_getDevCal = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetDevCal);
			return cb_getDevCal;
		}

		/// <summary>
		/// Called from Java. It finds the managed peer without taking the reference and reads the
		/// virtual DevCal, so a managed override supplies the answer.
		/// </summary>
		static int n_GetDevCal (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<SyncCalibrationInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DevCal;
		}
#pragma warning restore 0169

		static Delegate cb_setDevCal_I;
#pragma warning disable 0169
		static Delegate GetSetDevCal_IHandler ()
		{
			if (cb_setDevCal_I == null)
				cb_setDevCal_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetDevCal_I);
			return cb_setDevCal_I;
		}

		/// <summary>
		/// Java-to-managed path for setDevCal; the int is passed unchanged to the DevCal setter.
		/// </summary>
		static void n_SetDevCal_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<SyncCalibrationInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.DevCal = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Wraps the Java getDevCal/setDevCal pair as one property. The value is held by the Java
		/// object, so each read or write is a JNI call.
		/// </summary>
		public virtual unsafe int DevCal {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.calibration']/class[@name='SyncCalibrationInputMessage']/method[@name='getDevCal' and count(parameter)=0]"
			[Register ("getDevCal", "()I", "GetGetDevCalHandler")]
			get {
				const string __id = "getDevCal.()I";
			
				try {
					// The method takes no arguments, so null is passed as the argument array.
					return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.calibration']/class[@name='SyncCalibrationInputMessage']/method[@name='setDevCal' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setDevCal", "(I)V", "GetSetDevCal_IHandler")]
			set {
				const string __id = "setDevCal.(I)V";
			
				try {
					// One stack slot carries the int. stackalloc memory lasts only for this call,
					// which is as long as the JNI call needs it.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// The delegates and handlers for getxCal, getyCal and getzCal follow the same pattern.
		/// Each is made once and then reused, and each handler calls the virtual managed getter on
		/// the peer.
		/// </summary>
		static Delegate cb_getxCal;
#pragma warning disable 0169
		static Delegate GetGetxCalHandler ()
		{
			if (cb_getxCal == null)
				cb_getxCal = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetxCal);
			return cb_getxCal;
		}

		static int n_GetxCal (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<SyncCalibrationInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.GetxCal ();
		}
#pragma warning restore 0169

		static Delegate cb_getyCal;
#pragma warning disable 0169
		static Delegate GetGetyCalHandler ()
		{
			if (cb_getyCal == null)
				cb_getyCal = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetyCal);
			return cb_getyCal;
		}

		static int n_GetyCal (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<SyncCalibrationInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.GetyCal ();
		}
#pragma warning restore 0169

		static Delegate cb_getzCal;
#pragma warning disable 0169
		static Delegate GetGetzCalHandler ()
		{
			if (cb_getzCal == null)
				cb_getzCal = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetzCal);
			return cb_getzCal;
		}

		static int n_GetzCal (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<SyncCalibrationInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.GetzCal ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.calibration']/class[@name='SyncCalibrationInputMessage']/method[@name='getxCal' and count(parameter)=0]"
		[Register ("getxCal", "()I", "GetGetxCalHandler")]
		public virtual unsafe int GetxCal ()
		{
			// GetxCal, GetyCal and GetzCal are plain methods rather than a property. Each calls
			// its Java getter with no arguments and returns the int as Java gives it.
			const string __id = "getxCal.()I";
			
			try {
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.calibration']/class[@name='SyncCalibrationInputMessage']/method[@name='getyCal' and count(parameter)=0]"
		[Register ("getyCal", "()I", "GetGetyCalHandler")]
		public virtual unsafe int GetyCal ()
		{
			const string __id = "getyCal.()I";
			
			try {
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.calibration']/class[@name='SyncCalibrationInputMessage']/method[@name='getzCal' and count(parameter)=0]"
		[Register ("getzCal", "()I", "GetGetzCalHandler")]
		public virtual unsafe int GetzCal ()
		{
			const string __id = "getzCal.()I";
			
			try {
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// The setxCal, setyCal and setzCal handlers pass Java's int straight to the managed
		/// virtual setter, so an override in a subclass receives the call.
		/// </summary>
		static Delegate cb_setxCal_I;
#pragma warning disable 0169
		static Delegate GetSetxCal_IHandler ()
		{
			if (cb_setxCal_I == null)
				cb_setxCal_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetxCal_I);
			return cb_setxCal_I;
		}

		static void n_SetxCal_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<SyncCalibrationInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetxCal (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.calibration']/class[@name='SyncCalibrationInputMessage']/method[@name='setxCal' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setxCal", "(I)V", "GetSetxCal_IHandler")]
		public virtual unsafe void SetxCal (int p0)
		{
			// SetxCal, SetyCal and SetzCal each send one int to their Java setter. No range is
			// checked here, so any int reaches Java.
			const string __id = "setxCal.(I)V";
			
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		static Delegate cb_setyCal_I;
#pragma warning disable 0169
		static Delegate GetSetyCal_IHandler ()
		{
			if (cb_setyCal_I == null)
				cb_setyCal_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetyCal_I);
			return cb_setyCal_I;
		}

		static void n_SetyCal_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<SyncCalibrationInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetyCal (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.calibration']/class[@name='SyncCalibrationInputMessage']/method[@name='setyCal' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setyCal", "(I)V", "GetSetyCal_IHandler")]
		public virtual unsafe void SetyCal (int p0)
		{
			// Same one-argument call as SetxCal, aimed at setyCal with signature (I)V.
			const string __id = "setyCal.(I)V";
			
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		static Delegate cb_setzCal_I;
#pragma warning disable 0169
		static Delegate GetSetzCal_IHandler ()
		{
			if (cb_setzCal_I == null)
				cb_setzCal_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetzCal_I);
			return cb_setzCal_I;
		}

		static void n_SetzCal_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<SyncCalibrationInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetzCal (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.calibration']/class[@name='SyncCalibrationInputMessage']/method[@name='setzCal' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setzCal", "(I)V", "GetSetzCal_IHandler")]
		public virtual unsafe void SetzCal (int p0)
		{
			// Same as SetxCal, aimed at setzCal. The method ID is found by this exact name and
			// signature string, so both must match the Java method.
			const string __id = "setzCal.(I)V";
			
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

	}
}
