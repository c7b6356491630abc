/*
 * Wraps a Java message class that carries five int settings, Buzzer, Laser1, Laser2, Laser3 and
 * TmtOff, and keeps them only on the Java object. Each C# property forwards its get and set
 * straight to the matching Java getter and setter, so managed code holds no copy and sees whatever
 * Java stores. For each property, a cached delegate and a pair of n_ callbacks let Java reach a
 * managed subclass that overrides it, by mapping the JNI pointer back to the wrapper and calling
 * the virtual member. The constructor must create and bind the Java object before any property is
 * used.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Linelaser.Message.SetLasers
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.SetLasers']/class[@name='SetLasersOutputMessage']"
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/linelaser/message/SetLasers/SetLasersOutputMessage", DoNotGenerateAcw=true)]
	public partial class SetLasersOutputMessage : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtMessage {
		internal static IntPtr class_ref {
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

		/// <summary>
		/// Lets the runtime wrap a Java object that already exists instead of creating a new one;
		/// transfer says whether the wrapper takes over the reference.
		/// </summary>
		protected SetLasersOutputMessage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.SetLasers']/class[@name='SetLasersOutputMessage']/constructor[@name='SetLasersOutputMessage' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe SetLasersOutputMessage () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "()V";

			// A handle that is already set means the Java side is bound, so the constructor
			// returns rather than making a second Java object.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// Uses GetType() rather than this class, so a managed subclass is created as its own
			// Java type. SetHandle binds the local reference before FinishCreateInstance runs the
			// ()V constructor, and the properties only work once that handle is set.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		/// <summary>
		/// Null until GetGetBuzzerHandler is first called; later calls reuse the stored delegate.
		/// </summary>
		static Delegate cb_getBuzzer;
#pragma warning disable 0169
		static Delegate GetGetBuzzerHandler ()
		{
			if (cb_getBuzzer == null)
				cb_getBuzzer = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetBuzzer);
			return cb_getBuzzer;
		}

		/// <summary>
		/// Reaches Java only through the delegate built in GetGetBuzzerHandler. native__this is
		/// looked up without taking ownership, and the ! only silences the nullable warning.
		/// </summary>
		static int n_GetBuzzer (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SetLasers.SetLasersOutputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SetLasers.SetLasersOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Buzzer;
		}
#pragma warning restore 0169

		static Delegate cb_setBuzzer_I;
#pragma warning disable 0169
		static Delegate GetSetBuzzer_IHandler ()
		{
			if (cb_setBuzzer_I == null)
				cb_setBuzzer_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetBuzzer_I);
			return cb_setBuzzer_I;
		}

		/// <summary>
		/// The int from Java goes to the virtual Buzzer setter as it is, so a managed override sees
		/// p0 before any Java call is made.
		/// </summary>
		static void n_SetBuzzer_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SetLasers.SetLasersOutputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SetLasers.SetLasersOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Buzzer = p0;
		}
#pragma warning restore 0169

		public virtual unsafe int Buzzer {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.SetLasers']/class[@name='SetLasersOutputMessage']/method[@name='getBuzzer' and count(parameter)=0]"
			[Register ("getBuzzer", "()I", "GetGetBuzzerHandler")]
			get {
				// Every read is a Java call; getBuzzer is found through the method ID cached under
				// this __id.
				const string __id = "getBuzzer.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.SetLasers']/class[@name='SetLasersOutputMessage']/method[@name='setBuzzer' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setBuzzer", "(I)V", "GetSetBuzzer_IHandler")]
			set {
				const string __id = "setBuzzer.(I)V";
				// For Buzzer = 1, the single stack slot holds 1 and setBuzzer(I)V receives exactly
				// that value. No managed check limits the range, so any int reaches Java.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Follows the same lazy pattern as the Buzzer delegate and is tied to getLaser1 by the
		/// Register attribute on the Laser1 getter.
		/// </summary>
		static Delegate cb_getLaser1;
#pragma warning disable 0169
		static Delegate GetGetLaser1Handler ()
		{
			if (cb_getLaser1 == null)
				cb_getLaser1 = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetLaser1);
			return cb_getLaser1;
		}

		/// <summary>
		/// Returns the managed Laser1 value to Java as a plain int; an override's result goes back
		/// unchanged.
		/// </summary>
		static int n_GetLaser1 (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SetLasers.SetLasersOutputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SetLasers.SetLasersOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Laser1;
		}
#pragma warning restore 0169

		static Delegate cb_setLaser1_I;
#pragma warning disable 0169
		static Delegate GetSetLaser1_IHandler ()
		{
			if (cb_setLaser1_I == null)
				cb_setLaser1_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetLaser1_I);
			return cb_setLaser1_I;
		}

		/// <summary>
		/// Stores Java's argument through the virtual setter, so an override of Laser1 decides
		/// whether the base setter, and with it Java's setLaser1, is ever called.
		/// </summary>
		static void n_SetLaser1_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SetLasers.SetLasersOutputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SetLasers.SetLasersOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Laser1 = p0;
		}
#pragma warning restore 0169

		public virtual unsafe int Laser1 {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.SetLasers']/class[@name='SetLasersOutputMessage']/method[@name='getLaser1' and count(parameter)=0]"
			[Register ("getLaser1", "()I", "GetGetLaser1Handler")]
			get {
				const string __id = "getLaser1.()I";
				// Setting Laser1 and then reading it makes two Java calls. With no managed copy,
				// the read returns what Java's getLaser1 gives, not necessarily the value written.
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.SetLasers']/class[@name='SetLasersOutputMessage']/method[@name='setLaser1' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setLaser1", "(I)V", "GetSetLaser1_IHandler")]
			set {
				const string __id = "setLaser1.(I)V";
				// The stack buffer only has to last for this call, because the value is passed by
				// copy as a JNI int.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Created once on demand for getLaser2 and reused for every later registration request.
		/// </summary>
		static Delegate cb_getLaser2;
#pragma warning disable 0169
		static Delegate GetGetLaser2Handler ()
		{
			if (cb_getLaser2 == null)
				cb_getLaser2 = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetLaser2);
			return cb_getLaser2;
		}

		/// <summary>
		/// The DoNotTransfer lookup leaves the reference owned by the Java caller; this callback
		/// never releases it.
		/// </summary>
		static int n_GetLaser2 (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SetLasers.SetLasersOutputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SetLasers.SetLasersOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Laser2;
		}
#pragma warning restore 0169

		static Delegate cb_setLaser2_I;
#pragma warning disable 0169
		static Delegate GetSetLaser2_IHandler ()
		{
			if (cb_setLaser2_I == null)
				cb_setLaser2_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetLaser2_I);
			return cb_setLaser2_I;
		}

		/// <summary>
		/// As with Laser1, the value from Java flows through the virtual Laser2 setter.
		/// </summary>
		static void n_SetLaser2_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SetLasers.SetLasersOutputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SetLasers.SetLasersOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Laser2 = p0;
		}
#pragma warning restore 0169

		public virtual unsafe int Laser2 {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.SetLasers']/class[@name='SetLasersOutputMessage']/method[@name='getLaser2' and count(parameter)=0]"
			[Register ("getLaser2", "()I", "GetGetLaser2Handler")]
			get {
				const string __id = "getLaser2.()I";
				// The getter is virtual in both C# and Java, so a managed subclass that overrides
				// Laser2 is called from either side.
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.SetLasers']/class[@name='SetLasersOutputMessage']/method[@name='setLaser2' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setLaser2", "(I)V", "GetSetLaser2_IHandler")]
			set {
				// __id joins the Java name and the (I)V signature, so the lookup fails if the Java
				// method stops taking exactly one int.
				const string __id = "setLaser2.(I)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Lazy handler for getLaser3, handed out by GetGetLaser3Handler.
		/// </summary>
		static Delegate cb_getLaser3;
#pragma warning disable 0169
		static Delegate GetGetLaser3Handler ()
		{
			if (cb_getLaser3 == null)
				cb_getLaser3 = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetLaser3);
			return cb_getLaser3;
		}

		/// <summary>
		/// Reads through the managed Laser3 property; if an override calls base, that call goes on
		/// to Java's getLaser3.
		/// </summary>
		static int n_GetLaser3 (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SetLasers.SetLasersOutputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SetLasers.SetLasersOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Laser3;
		}
#pragma warning restore 0169

		static Delegate cb_setLaser3_I;
#pragma warning disable 0169
		static Delegate GetSetLaser3_IHandler ()
		{
			if (cb_setLaser3_I == null)
				cb_setLaser3_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetLaser3_I);
			return cb_setLaser3_I;
		}

		/// <summary>
		/// p0 keeps its full int range; nothing here narrows it.
		/// </summary>
		static void n_SetLaser3_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SetLasers.SetLasersOutputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SetLasers.SetLasersOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Laser3 = p0;
		}
#pragma warning restore 0169

		public virtual unsafe int Laser3 {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.SetLasers']/class[@name='SetLasersOutputMessage']/method[@name='getLaser3' and count(parameter)=0]"
			[Register ("getLaser3", "()I", "GetGetLaser3Handler")]
			get {
				const string __id = "getLaser3.()I";
				// Returns the int that Java gives back directly, with no conversion.
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.SetLasers']/class[@name='SetLasersOutputMessage']/method[@name='setLaser3' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setLaser3", "(I)V", "GetSetLaser3_IHandler")]
			set {
				const string __id = "setLaser3.(I)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// For example, Laser3 = -1 puts -1 in the slot and Java receives -1, because
				// JniArgumentValue carries the int unchanged.
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Lazily built delegate for getTmtOff; setTmtOff has its own delegate in cb_setTmtOff_I.
		/// </summary>
		static Delegate cb_getTmtOff;
#pragma warning disable 0169
		static Delegate GetGetTmtOffHandler ()
		{
			if (cb_getTmtOff == null)
				cb_getTmtOff = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetTmtOff);
			return cb_getTmtOff;
		}

		/// <summary>
		/// Maps the managed TmtOff value back to Java as an int, in the same way as the other
		/// getters.
		/// </summary>
		static int n_GetTmtOff (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SetLasers.SetLasersOutputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SetLasers.SetLasersOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.TmtOff;
		}
#pragma warning restore 0169

		static Delegate cb_setTmtOff_I;
#pragma warning disable 0169
		static Delegate GetSetTmtOff_IHandler ()
		{
			if (cb_setTmtOff_I == null)
				cb_setTmtOff_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetTmtOff_I);
			return cb_setTmtOff_I;
		}

		/// <summary>
		/// The TmtOff setter is virtual, so an override runs before the Java setTmtOff call, or in
		/// place of it.
		/// </summary>
		static void n_SetTmtOff_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SetLasers.SetLasersOutputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Linelaser.Message.SetLasers.SetLasersOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.TmtOff = p0;
		}
#pragma warning restore 0169

		public virtual unsafe int TmtOff {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.SetLasers']/class[@name='SetLasersOutputMessage']/method[@name='getTmtOff' and count(parameter)=0]"
			[Register ("getTmtOff", "()I", "GetGetTmtOffHandler")]
			get {
				const string __id = "getTmtOff.()I";
				// No value is cached; each read of TmtOff asks Java.
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.SetLasers']/class[@name='SetLasersOutputMessage']/method[@name='setTmtOff' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setTmtOff", "(I)V", "GetSetTmtOff_IHandler")]
			set {
				const string __id = "setTmtOff.(I)V";
				// One stack slot carries the single int argument for setTmtOff.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Binds SetLasersOutputMessage to its Java class; handle lookups, method-ID caching and
		/// the construction path above all go through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/linelaser/message/SetLasers/SetLasersOutputMessage", typeof (SetLasersOutputMessage));
	}
}
