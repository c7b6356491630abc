/*
 * Binds a Java calibration message that holds four integers: DevCal as a property, and x, y and z
 * values as separate get and set methods. Each is a thin JNI call to the matching Java accessor.
 * No values are stored on the managed side, so a read returns whatever the Java object holds at
 * that moment. Every accessor also has a cached delegate and an n_ entry point, so that when a
 * managed subclass overrides it, calls from Java reach the override.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Rotation.Message.Calibration {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.calibration']/class[@name='SyncCalibrationOutputMessage']"
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/rotation/message/calibration/SyncCalibrationOutputMessage", DoNotGenerateAcw=true)]
	public partial class SyncCalibrationOutputMessage : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtMessage {
		/// <summary>
		/// Named states 0, 1 and 2 for no change, start and complete. As consts they are copied
		/// into callers at build time, so a change to the Java values needs a rebuild against this
		/// binding.
		/// </summary>
		[Register ("CALIBRATION_COMPLETE")]
		public const int CalibrationComplete = (int) 2;

		[Register ("CALIBRATION_NO_CHANGE")]
		public const int CalibrationNoChange = (int) 0;

		[Register ("CALIBRATION_START")]
		public const int CalibrationStart = (int) 1;
		/// <summary>
		/// Caches the Java class and every accessor's method ID; all eight JNI calls below resolve
		/// through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/rotation/message/calibration/SyncCalibrationOutputMessage", typeof (SyncCalibrationOutputMessage));

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap an existing Java message object.
		/// </summary>
		protected SyncCalibrationOutputMessage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// DevCal handlers follow the same lazy pattern as the other accessors: the delegate is
		/// built once and then reused.
		/// </summary>
		static Delegate cb_getDevCal;
#pragma warning disable 0169
		static Delegate GetGetDevCalHandler ()
		{
			if (cb_getDevCal == null)
				cb_getDevCal = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetDevCal);
			return cb_getDevCal;
		}

		/// <summary>
		/// Java entry for an overridden getDevCal; it finds the peer without owning the incoming
		/// reference and reads the virtual property.
		/// </summary>
		static int n_GetDevCal (IntPtr jnienv, IntPtr native__this)
		{
			return Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Rotation.Message.Calibration.SyncCalibrationOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).DevCal;
		}
#pragma warning restore 0169

		static Delegate cb_setDevCal_I;
#pragma warning disable 0169
		static Delegate GetSetDevCal_IHandler ()
		{
			if (cb_setDevCal_I == null)
				cb_setDevCal_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetDevCal_I);
			return cb_setDevCal_I;
		}

		/// <summary>
		/// Java entry for an overridden setDevCal; p0 goes through the virtual property so that the
		/// override sees it.
		/// </summary>
		static void n_SetDevCal_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Rotation.Message.Calibration.SyncCalibrationOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).DevCal = p0;
		}
#pragma warning restore 0169

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.calibration']/class[@name='SyncCalibrationOutputMessage']/field[@name='CALIBRATION_COMPLETE']"
		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.calibration']/class[@name='SyncCalibrationOutputMessage']/field[@name='CALIBRATION_NO_CHANGE']"
		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.calibration']/class[@name='SyncCalibrationOutputMessage']/field[@name='CALIBRATION_START']"
		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.calibration']/class[@name='SyncCalibrationOutputMessage']/method[@name='getDevCal' and count(parameter)=0]"
		public virtual unsafe int DevCal {
			[Register ("getDevCal", "()I", "GetGetDevCalHandler")]
			get {
				const string __id = "getDevCal.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			[Register ("setDevCal", "(I)V", "GetSetDevCal_IHandler")]
			set {
				const string __id = "setDevCal.(I)V";
				// One-slot argument buffer on the stack holding the new value as a JNI int;
				// nothing checks its range here.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// x, y and z each follow the same pattern: a lazily built delegate, an n_ entry for Java,
		/// and a public method that forwards to the Java method of the same name.
		/// </summary>
		static Delegate cb_getxCal;
#pragma warning disable 0169
		static Delegate GetGetxCalHandler ()
		{
			if (cb_getxCal == null)
				cb_getxCal = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetxCal);
			return cb_getxCal;
		}

		static int n_GetxCal (IntPtr jnienv, IntPtr native__this)
		{
			// Calls the virtual GetxCal so that a subclass override, not the Java getter, supplies
			// the value.
			return Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Rotation.Message.Calibration.SyncCalibrationOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).GetxCal ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.calibration']/class[@name='SyncCalibrationOutputMessage']/method[@name='getxCal' and count(parameter)=0]"
		[Register ("getxCal", "()I", "GetGetxCalHandler")]
		public virtual unsafe int GetxCal ()
		{
			const string __id = "getxCal.()I";
			// No arguments, so null is passed; the int result comes straight from the Java getter.
			return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
		}

		static Delegate cb_getyCal;
#pragma warning disable 0169
		static Delegate GetGetyCalHandler ()
		{
			if (cb_getyCal == null)
				cb_getyCal = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetyCal);
			return cb_getyCal;
		}

		static int n_GetyCal (IntPtr jnienv, IntPtr native__this)
		{
			// Same routing as x: the peer's virtual GetyCal answers the Java call.
			return Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Rotation.Message.Calibration.SyncCalibrationOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).GetyCal ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.calibration']/class[@name='SyncCalibrationOutputMessage']/method[@name='getyCal' and count(parameter)=0]"
		[Register ("getyCal", "()I", "GetGetyCalHandler")]
		public virtual unsafe int GetyCal ()
		{
			const string __id = "getyCal.()I";
			// Reads y from the Java object on every call; nothing is cached.
			return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
		}

		static Delegate cb_getzCal;
#pragma warning disable 0169
		static Delegate GetGetzCalHandler ()
		{
			if (cb_getzCal == null)
				cb_getzCal = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetzCal);
			return cb_getzCal;
		}

		static int n_GetzCal (IntPtr jnienv, IntPtr native__this)
		{
			// Same routing for z through the peer's virtual GetzCal.
			return Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Rotation.Message.Calibration.SyncCalibrationOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).GetzCal ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.calibration']/class[@name='SyncCalibrationOutputMessage']/method[@name='getzCal' and count(parameter)=0]"
		[Register ("getzCal", "()I", "GetGetzCalHandler")]
		public virtual unsafe int GetzCal ()
		{
			const string __id = "getzCal.()I";
			// Reads z from the Java object on every call.
			return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
		}

		/// <summary>
		/// Setter handlers for x, y and z, reached only when a managed subclass overrides the
		/// matching setter.
		/// </summary>
		static Delegate cb_setxCal_I;
#pragma warning disable 0169
		static Delegate GetSetxCal_IHandler ()
		{
			if (cb_setxCal_I == null)
				cb_setxCal_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetxCal_I);
			return cb_setxCal_I;
		}

		static void n_SetxCal_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			// Passes Java's int on to the virtual SetxCal so that an override receives it.
			Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Rotation.Message.Calibration.SyncCalibrationOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).SetxCal (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.calibration']/class[@name='SyncCalibrationOutputMessage']/method[@name='setxCal' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setxCal", "(I)V", "GetSetxCal_IHandler")]
		public virtual unsafe void SetxCal (int p0)
		{
			const string __id = "setxCal.(I)V";
			// Single stack slot holding p0 as a JNI int for the (I)V signature.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		static Delegate cb_setyCal_I;
#pragma warning disable 0169
		static Delegate GetSetyCal_IHandler ()
		{
			if (cb_setyCal_I == null)
				cb_setyCal_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetyCal_I);
			return cb_setyCal_I;
		}

		static void n_SetyCal_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			// Passes Java's int on to the virtual SetyCal.
			Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Rotation.Message.Calibration.SyncCalibrationOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).SetyCal (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.calibration']/class[@name='SyncCalibrationOutputMessage']/method[@name='setyCal' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setyCal", "(I)V", "GetSetyCal_IHandler")]
		public virtual unsafe void SetyCal (int p0)
		{
			const string __id = "setyCal.(I)V";
			// Single stack slot for p0; any int value is forwarded without checks.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		static Delegate cb_setzCal_I;
#pragma warning disable 0169
		static Delegate GetSetzCal_IHandler ()
		{
			if (cb_setzCal_I == null)
				cb_setzCal_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetzCal_I);
			return cb_setzCal_I;
		}

		static void n_SetzCal_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			// Passes Java's int on to the virtual SetzCal.
			Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Rotation.Message.Calibration.SyncCalibrationOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).SetzCal (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.calibration']/class[@name='SyncCalibrationOutputMessage']/method[@name='setzCal' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setzCal", "(I)V", "GetSetzCal_IHandler")]
		public virtual unsafe void SetzCal (int p0)
		{
			const string __id = "setzCal.(I)V";
			// Single stack slot for p0, matching the (I)V signature.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.calibration']/class[@name='SyncCalibrationOutputMessage']/constructor[@name='SyncCalibrationOutputMessage' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe SyncCalibrationOutputMessage () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means Java created this object first, so construction stops here.
			if (Handle != IntPtr.Zero)
				return;

			// GetType() lets a subclass map to its own Java class, and SetHandle comes before
			// FinishCreateInstance so that callbacks made during the Java constructor find this
			// peer.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

	}
}
