/*
 * Wraps a Java message class that carries a single int, ClearEvents, and implements IMtMessage.
 * Reading or writing ClearEvents calls the Java getter or setter. n_GetClearEvents and
 * n_SetClearEvents_I carry calls from Java back to the managed property, so managed subclasses can
 * override it. The two CLEAR_CALIBRATION_EVENTS values are Java static fields, read and written on
 * each access rather than fixed at compile time.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Linelaser.Message.ClearCalibrationEvents {
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/linelaser/message/ClearCalibrationEvents/ClearCalibrationEventsMessage", DoNotGenerateAcw=true)]
	public class ClearCalibrationEventsMessage : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtMessage {
		/// <summary>
		/// Cached delegates for the Java-to-managed callbacks, built on first request by the
		/// handler methods named in the Register attributes below.
		/// </summary>
		static Delegate cb_getClearEvents;
		static Delegate cb_setClearEvents_I;
		[global::Android.Runtime.Register ("CLEAR_CALIBRATION_EVENTS_DISABLED")]
		public static int ClearCalibrationEventsDisabled {
			get {
				// Read from the Java static int field on every access, so a change made from Java
				// or through the setter is seen by the next read.
				return _members.StaticFields.GetInt32Value ("CLEAR_CALIBRATION_EVENTS_DISABLED.I");
			}
			set {
				// Writes the Java static field itself, so Java code that reads the field sees the
				// new value too, not only this wrapper.
				_members.StaticFields.SetValue ("CLEAR_CALIBRATION_EVENTS_DISABLED.I", value);
			}
		}
		[global::Android.Runtime.Register ("CLEAR_CALIBRATION_EVENTS_ENABLED")]
		public static int ClearCalibrationEventsEnabled {
			get {
				return _members.StaticFields.GetInt32Value ("CLEAR_CALIBRATION_EVENTS_ENABLED.I");
			}
			set {
				_members.StaticFields.SetValue ("CLEAR_CALIBRATION_EVENTS_ENABLED.I", value);
			}
		}
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object when a Java reference is turned into a managed peer.
		/// </summary>
		protected ClearCalibrationEventsMessage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.ClearCalibrationEvents']/class[@name='ClearCalibrationEventsMessage']/constructor[@name='ClearCalibrationEventsMessage' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe ClearCalibrationEventsMessage () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle here means the managed object is being built for a Java object that
			// already exists, so a second Java instance must not be created.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			const string __id = "()V";
			// Passing the runtime type instead of this class lets a managed subclass be created
			// through its own Java type.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
			// The wrapper takes ownership of the new local reference.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			// Completes the creation of the Java object that StartCreateInstance began.
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}
		
		static Delegate GetGetClearEventsHandler ()
		{
			// The delegate is created on first request and reused afterwards.
			if (cb_getClearEvents == null)
				cb_getClearEvents = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetClearEvents);
			return cb_getClearEvents;
		}

		static int n_GetClearEvents (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer is used because the native this reference belongs to the Java caller's
			// frame and must not be freed by the wrapper.
			global::Com.Ixdalin.Mtprotocol.Linelaser.Message.ClearCalibrationEvents.ClearCalibrationEventsMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.ClearCalibrationEvents.ClearCalibrationEventsMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Reads through the managed property, so an override in a managed subclass supplies
			// the value Java sees.
			return __this.ClearEvents;
		}

		static Delegate GetSetClearEvents_IHandler ()
		{
			if (cb_setClearEvents_I == null)
				cb_setClearEvents_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetClearEvents_I);
			return cb_setClearEvents_I;
		}

		static void n_SetClearEvents_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Ixdalin.Mtprotocol.Linelaser.Message.ClearCalibrationEvents.ClearCalibrationEventsMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.ClearCalibrationEvents.ClearCalibrationEventsMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Assigns through the managed property, so a subclass override of the setter receives
			// the value sent from Java.
			__this.ClearEvents = p0;
		}
		
		public virtual unsafe int ClearEvents {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.ClearCalibrationEvents']/class[@name='ClearCalibrationEventsMessage']/method[@name='getClearEvents' and count(parameter)=0]"
			[Register ("getClearEvents", "()I", "GetGetClearEventsHandler")]
			get {
				const string __id = "getClearEvents.()I";
				// The getter takes no arguments, so no argument array is passed.
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.ClearCalibrationEvents']/class[@name='ClearCalibrationEventsMessage']/method[@name='setClearEvents' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setClearEvents", "(I)V", "GetSetClearEvents_IHandler")]
			set {
				const string __id = "setClearEvents.(I)V";
				// The single int argument is packed into a one-slot stack array that lives only
				// for this call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}
		
		/// <summary>
		/// Shared by both static fields, the property and the constructor for all of their JNI
		/// lookups.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("com/ixdalin/mtprotocol/linelaser/message/ClearCalibrationEvents/ClearCalibrationEventsMessage", typeof (ClearCalibrationEventsMessage));
	}
}
