/*
 * Wraps a Java timer so .NET code can create it with one or two int arguments, attach a tick
 * listener, and start or stop it; each call is forwarded over JNI to the Java method of the same
 * name. The listener is a single-method interface, IMtTimerListener. A Java listener that reaches
 * .NET is wrapped by IMtTimerListenerInvoker, which calls onTimerTick back through JNI.
 * IMtTimerListenerImplementor is a Java-visible object whose tick raises a .NET EventHandler with
 * the sender it was given. The listener is stored on the Java object, and the Listener getter asks
 * Java for it on every read instead of keeping a copy.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Glm100C {
	/// <java-name>
	/// com/ixdalin/mtprotocol/glm100C/MtTimer
	/// </java-name>
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/glm100C/MtTimer", DoNotGenerateAcw=true)]
	public partial class MtTimer : global::Java.Lang.Object {
		/// <summary>
		/// Returns the JNI class handle from _members, and hides the base member so that lookups
		/// use the timer's Java class.
		/// </summary>
		internal static new nint class_ref {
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
		protected override nint ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Used from generated code")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java timer, and the transfer value decides who owns the incoming
		/// reference.
		/// </summary>
		protected MtTimer (global::System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Static lookup table for the timer's Java constructors and methods, shared by all
		/// instances.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/glm100C/MtTimer", typeof (MtTimer));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/class[@name='MtTimer']/constructor[@name='MtTimer' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.RegisterAttribute (".ctor", "(I)V", "")]
		public unsafe MtTimer (int p0)
			: base (global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when Java already constructed this object and attached a handle.
			if (((global::Java.Lang.Object) this).Handle != global::System.IntPtr.Zero)
				return;

			// A single JNI argument slot on the stack holds the int. The signature "(I)V" then
			// selects the one-int Java constructor.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			var __r = _members.InstanceMethods.StartCreateInstance ("(I)V", ((object) this).GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("(I)V", this, __args);
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/class[@name='MtTimer']/constructor[@name='MtTimer' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
		[global::Android.Runtime.RegisterAttribute (".ctor", "(II)V", "")]
		public unsafe MtTimer (int p0, int p1)
			: base (global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			if (((global::Java.Lang.Object) this).Handle != global::System.IntPtr.Zero)
				return;

			// Arguments go in declaration order: p0 becomes the first int of the (II)V constructor
			// and p1 the second.
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (p1);
			var __r = _members.InstanceMethods.StartCreateInstance ("(II)V", ((object) this).GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("(II)V", this, __args);
		}

		/// <summary>
		/// Created once on first use and cached, so every later getListener call from Java reuses
		/// the same delegate.
		/// </summary>
		static global::System.Delegate? cb_getListener;
#pragma warning disable 0169
		static global::System.Delegate GetGetListenerHandler ()
		{
			if (cb_getListener is null)
				cb_getListener = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetListener);
			return cb_getListener;
		}

		/// <summary>
		/// Entry point for Java calls to getListener. It reads the virtual Listener property, so a
		/// managed override supplies the value, and returns it as a new local reference.
		/// </summary>
		static global::System.IntPtr n_GetListener (nint jnienv, nint native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.MtTimer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.Listener);
		}
#pragma warning restore 0169

		static global::System.Delegate? cb_setListener_Lcom_ixdalin_mtprotocol_glm100C_MtTimer_MtTimerListener_;
#pragma warning disable 0169
		static global::System.Delegate GetSetListener_Lcom_ixdalin_mtprotocol_glm100C_MtTimer_MtTimerListener_Handler ()
		{
			if (cb_setListener_Lcom_ixdalin_mtprotocol_glm100C_MtTimer_MtTimerListener_ is null)
				cb_setListener_Lcom_ixdalin_mtprotocol_glm100C_MtTimer_MtTimerListener_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetListener_Lcom_ixdalin_mtprotocol_glm100C_MtTimer_MtTimerListener_);
			return cb_setListener_Lcom_ixdalin_mtprotocol_glm100C_MtTimer_MtTimerListener_;
		}

		/// <summary>
		/// Entry point for Java calls to setListener. The incoming references stay owned by JNI,
		/// and the value is assigned through the virtual property so that a managed override
		/// receives it.
		/// </summary>
		static void n_SetListener_Lcom_ixdalin_mtprotocol_glm100C_MtTimer_MtTimerListener_ (nint jnienv, nint native__this, nint native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.MtTimer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.MtTimer.IMtTimerListener> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.Listener = p0;
		}
#pragma warning restore 0169

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/class[@name='MtTimer']/attribute"
		public virtual unsafe global::Com.Ixdalin.Mtprotocol.Glm100C.MtTimer.IMtTimerListener? Listener {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/class[@name='MtTimer']/method[@name='getListener' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getListener", "()Lcom/ixdalin/mtprotocol/glm100C/MtTimer$MtTimerListener;", "GetGetListenerHandler")]
			get {
				// Asks Java for the current listener on each read. A Java object with no managed
				// wrapper yet is wrapped with the invoker named on IMtTimerListener's Register
				// attribute.
				return global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.MtTimer.IMtTimerListener> (_members.InstanceMethods.InvokeVirtualObjectMethod ("getListener.()Lcom/ixdalin/mtprotocol/glm100C/MtTimer$MtTimerListener;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/class[@name='MtTimer']/method[@name='setListener' and count(parameter)=1 and parameter[1][@type='com.ixdalin.mtprotocol.glm100C.MtTimer.MtTimerListener']]"
			[global::Android.Runtime.Register ("setListener", "(Lcom/ixdalin/mtprotocol/glm100C/MtTimer$MtTimerListener;)V", "GetSetListener_Lcom_ixdalin_mtprotocol_glm100C_MtTimer_MtTimerListener_Handler")]
			set {
				const string __id = "setListener.(Lcom/ixdalin/mtprotocol/glm100C/MtTimer$MtTimerListener;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null listener is passed to Java as a null reference.
					__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					// Keeps the listener reachable until setListener has returned, so its handle
					// stays valid during the call.
					global::System.GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// Delegate for Java calls to start, created lazily on the first request and then reused.
		/// </summary>
		static global::System.Delegate? cb_start;
#pragma warning disable 0169
		static global::System.Delegate GetStartHandler ()
		{
			if (cb_start is null)
				cb_start = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Start);
			return cb_start;
		}

		/// <summary>
		/// Resolves the managed peer from the Java reference and calls the virtual Start, so that
		/// an override runs.
		/// </summary>
		static void n_Start (nint jnienv, nint native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.MtTimer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Start ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/class[@name='MtTimer']/method[@name='start' and count(parameter)=0]"
		[global::Android.Runtime.Register ("start", "()V", "GetStartHandler")]
		public virtual unsafe void Start ()
		{
			// Passes no arguments and calls the Java start method on this object.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("start.()V", this, null);
		}

		static global::System.Delegate? cb_stop;
#pragma warning disable 0169
		static global::System.Delegate GetStopHandler ()
		{
			if (cb_stop is null)
				cb_stop = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Stop);
			return cb_stop;
		}

		/// <summary>
		/// Resolves the managed peer from the Java reference and calls the virtual Stop, so that an
		/// override runs.
		/// </summary>
		static void n_Stop (nint jnienv, nint native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.MtTimer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Stop ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/class[@name='MtTimer']/method[@name='stop' and count(parameter)=0]"
		[global::Android.Runtime.Register ("stop", "()V", "GetStopHandler")]
		public virtual unsafe void Stop ()
		{
			// Passes no arguments and calls the Java stop method on this object.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("stop.()V", this, null);
		}

		/// <summary>
		/// Builds an implementor with this timer as its sender, so handlers attached to it receive
		/// the timer as their sender argument.
		/// </summary>
		global::Com.Ixdalin.Mtprotocol.Glm100C.MtTimer.IMtTimerListenerImplementor __CreateIMtTimerListenerImplementor ()
		{
			return new global::Com.Ixdalin.Mtprotocol.Glm100C.MtTimer.IMtTimerListenerImplementor (this);
		}

		/// <java-name>
		/// com/ixdalin/mtprotocol/glm100C/MtTimer$MtTimerListener
		/// </java-name>
		[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/glm100C/MtTimer$MtTimerListener", DoNotGenerateAcw=true)]
		internal partial class IMtTimerListenerInvoker : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.Glm100C.MtTimer.IMtTimerListener {

			/// <summary>
			/// Keyed by the listener interface's Java name. Validate uses it to check that a
			/// wrapped object implements that interface.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/glm100C/MtTimer$MtTimerListener", typeof (IMtTimerListenerInvoker));

			/// <summary>
			/// Global reference to the wrapped object's own runtime class. It is used for method
			/// lookups and as ThresholdClass, and it is released in Dispose.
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
				get { return class_ref; }
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Used from generated code")]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>Constructs an instance of IMtTimerListenerInvoker for the specified handle and transfer value.</summary>
			/// <param name="handle">Handle to use when constructing the instance.</param>
			/// <param name="transfer">How to transfer the instance, see <see cref="global::Android.Runtime.JniHandleOwnership" />.</param>
			public static global::Com.Ixdalin.Mtprotocol.Glm100C.MtTimer.IMtTimerListener? GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				// Returns the existing managed wrapper for the handle, or a new one, typed as the
				// listener interface.
				return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.MtTimer.IMtTimerListener> (handle, transfer);
			}

			/// <summary>
			/// Runs before the base constructor stores the handle. An object that does not
			/// implement the listener interface throws InvalidCastException, with both class names
			/// in the message.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.ixdalin.mtprotocol.glm100C.MtTimer.MtTimerListener"));
				return handle;
			}

			/// <summary>
			/// Frees the class reference at most once. Zeroing it means a second Dispose does not
			/// delete it again.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			public IMtTimerListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// The class reference returned here is local and would be invalid after the
				// current JNI call. It is promoted to a global reference, and the local one is
				// freed straight away.
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			static Delegate? cb_onTimerTick;
#pragma warning disable 0169
			static Delegate GetOnTimerTickHandler ()
			{
				if (cb_onTimerTick is null)
					cb_onTimerTick = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnTimerTick);
				return cb_onTimerTick;
			}

			/// <summary>
			/// Called from Java on a managed implementation: it resolves the managed object and
			/// raises its tick.
			/// </summary>
			static void n_OnTimerTick (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Ixdalin.Mtprotocol.Glm100C.MtTimer.IMtTimerListener __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.MtTimer.IMtTimerListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				__this.OnTimerTick ();
			}
#pragma warning restore 0169

			/// <summary>
			/// Method ID cached per instance after the first tick, so later ticks skip the lookup.
			/// </summary>
			IntPtr id_onTimerTick;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/class[@name='MtTimer']/interface[@name='MtTimer.MtTimerListener']/method[@name='onTimerTick' and count(parameter)=0]"
			[global::Android.Runtime.Register ("onTimerTick", "()V", "GetOnTimerTickHandler:Com.Ixdalin.Mtprotocol.Glm100C.MtTimer/IMtTimerListenerInvoker, MtProtocolLib")]
			public unsafe void OnTimerTick ()
			{
				// The ID is looked up against the object's own class, so the lookup works for any
				// class that implements the interface.
				if (id_onTimerTick == IntPtr.Zero)
					id_onTimerTick = JNIEnv.GetMethodID (class_ref, "onTimerTick", "()V");
				JNIEnv.CallVoidMethod  (Handle, id_onTimerTick);
			}
		}

		[global::Android.Runtime.RegisterAttribute ("mono/com/ixdalin/mtprotocol/glm100C/MtTimer_MtTimerListenerImplementor")]
		internal sealed partial class IMtTimerListenerImplementor : global::Java.Lang.Object, IMtTimerListener {
			/// <summary>
			/// Whatever object was given at construction is passed as the sender on every tick.
			/// </summary>
			object sender;

			/// <summary>
			/// Creates the Java peer class with its no-argument constructor. The base constructor
			/// takes ownership of the local reference returned.
			/// </summary>
			public IMtTimerListenerImplementor (object sender) :
				base (
					global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/ixdalin/mtprotocol/glm100C/MtTimer_MtTimerListenerImplementor", "()V"),
					JniHandleOwnership.TransferLocalRef)
			{
				// Runs the Java constructor only after the handle is attached, then records the
				// sender.
				global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
				this.sender = sender;
			}

			/// <summary>
			/// Public multicast field, so several handlers can be combined. When it is null, a tick
			/// does nothing.
			/// </summary>
			public EventHandler? Handler;

			public void OnTimerTick ()
			{
				// Reading the field into a local first means that a handler removed between the
				// check and the call cannot cause a null call.
				var __h = Handler;
				if (__h != null)
					__h (sender, new global::System.EventArgs ());
			}

			/// <summary>
			/// True once no handler is attached, for example after all of them have been removed.
			/// </summary>
			internal static bool __IsEmpty (IMtTimerListenerImplementor value)
			{
				return value.Handler == null;
			}
		}

		/// <java-name>
		/// com/ixdalin/mtprotocol/glm100C/MtTimer$MtTimerListener
		/// </java-name>
		[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/glm100C/MtTimer$MtTimerListener", "", "Com.Ixdalin.Mtprotocol.Glm100C.MtTimer/IMtTimerListenerInvoker")]
		public partial interface IMtTimerListener : IJavaObject, IDisposable, IJavaPeerable {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/class[@name='MtTimer']/interface[@name='MtTimer.MtTimerListener']/method[@name='onTimerTick' and count(parameter)=0]"
			[global::Android.Runtime.Register ("onTimerTick", "()V", "GetOnTimerTickHandler:Com.Ixdalin.Mtprotocol.Glm100C.MtTimer/IMtTimerListenerInvoker, MtProtocolLib")]
			void OnTimerTick ();
		}
	}
}
