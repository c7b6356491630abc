/*
 * Binds static init methods and two nested Java types so managed code can call them through JNI.
 * Each Init overload turns an optional directory (a Java File or a string) and an optional
 * listener into JNI arguments, then invokes the matching Java static init. CrashInfo wrappers
 * forward a getter and addExtraHead calls to their Java object. Listeners cross in both
 * directions. IOnCrashListenerInvoker lets managed code call onCrash on a Java-only listener, and
 * n_OnCrash routes Java's onCrash calls into a managed implementation. IOnCrashListenerImplementor
 * turns such a call into a .NET event carrying CrashEventArgs.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Pelvizo.Utilcode.Util
{
	[Register ("com/pelvizo/utilcode/util/CrashUtils", DoNotGenerateAcw=true)]
	public sealed class CrashUtils : global::Java.Lang.Object {

		/// <summary>
		/// Resolves the Java class from its JNI name once for this type. Every static call,
		/// class_ref and both threshold properties read from this shared instance.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/pelvizo/utilcode/util/CrashUtils", typeof (CrashUtils));
		/// <summary>
		/// Hides the base class_ref, so code that uses it gets the handle of this bound Java class
		/// rather than java.lang.Object's.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		/// <summary>
		/// Together with ThresholdType, tells the Java.Lang.Object base which Java class and
		/// managed type this binding corresponds to.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		protected override global::System.Type ThresholdType {
			get {
				return _members.ManagedPeerType;
			}
		}

		/// <summary>
		/// Used by the runtime to wrap an existing Java object, where transfer says whether this
		/// wrapper takes over the passed reference. Because it is internal, managed callers cannot
		/// create instances and can only use the static members.
		/// </summary>
		internal unsafe CrashUtils (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}


		[Register ("init", "()V", "")]
		public static unsafe void Init ()
		{
			// Passes a null argument pointer because this Java overload takes no parameters. The
			// method is found from the "name.signature" key.
			_members.StaticMethods.InvokeVoidMethod ("init.()V", null);
		}

		[Register ("init", "(Lcom/pelvizo/utilcode/util/CrashUtils$OnCrashListener;)V", "")]
		public static unsafe void Init (global::Com.Pelvizo.Utilcode.Util.CrashUtils.IOnCrashListener onCrashListener)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null listener reaches Java as a null reference. A non-null listener must
				// derive from Java.Lang.Object, or the cast throws InvalidCastException before any
				// Java call is made.
				__args [0] = new JniArgumentValue (onCrashListener == null ? IntPtr.Zero : ((global::Java.Lang.Object) onCrashListener).Handle);
				_members.StaticMethods.InvokeVoidMethod ("init.(Lcom/pelvizo/utilcode/util/CrashUtils$OnCrashListener;)V", __args);
			} finally {
				// Keeps the managed wrapper reachable until the Java call returns, so its
				// finalizer cannot release the Java reference that was handed over as a raw
				// handle.
				global::System.GC.KeepAlive (onCrashListener);
			}
		}

		[Register ("init", "(Ljava/io/File;)V", "")]
		public static unsafe void Init (global::Java.IO.File crashDir)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null directory is sent as a Java null, the same way a null listener is.
				__args [0] = new JniArgumentValue ((crashDir == null) ? IntPtr.Zero : ((global::Java.Lang.Object) crashDir).Handle);
				_members.StaticMethods.InvokeVoidMethod ("init.(Ljava/io/File;)V", __args);
			} finally {
				global::System.GC.KeepAlive (crashDir);
			}
		}

		[Register ("init", "(Ljava/io/File;Lcom/pelvizo/utilcode/util/CrashUtils$OnCrashListener;)V", "")]
		public static unsafe void Init (global::Java.IO.File crashDir, global::Com.Pelvizo.Utilcode.Util.CrashUtils.IOnCrashListener onCrashListener)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((crashDir == null) ? IntPtr.Zero : ((global::Java.Lang.Object) crashDir).Handle);
				__args [1] = new JniArgumentValue (onCrashListener == null ? IntPtr.Zero : ((global::Java.Lang.Object) onCrashListener).Handle);
				_members.StaticMethods.InvokeVoidMethod ("init.(Ljava/io/File;Lcom/pelvizo/utilcode/util/CrashUtils$OnCrashListener;)V", __args);
			} finally {
				// Both wrappers are kept alive because both of their raw handles were in use
				// during the call.
				global::System.GC.KeepAlive (crashDir);
				global::System.GC.KeepAlive (onCrashListener);
			}
		}

		[Register ("init", "(Ljava/lang/String;)V", "")]
		public static unsafe void Init (string crashDirPath)
		{
			// Copies the managed string into a new JNI local reference. That reference must be
			// freed explicitly, and the finally block does so even when the Java call throws.
			IntPtr native_crashDirPath = JNIEnv.NewString (crashDirPath);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_crashDirPath);
				_members.StaticMethods.InvokeVoidMethod ("init.(Ljava/lang/String;)V", __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_crashDirPath);
			}
		}

		[Register ("init", "(Ljava/lang/String;Lcom/pelvizo/utilcode/util/CrashUtils$OnCrashListener;)V", "")]
		public static unsafe void Init (string crashDirPath, global::Com.Pelvizo.Utilcode.Util.CrashUtils.IOnCrashListener onCrashListener)
		{
			IntPtr native_crashDirPath = JNIEnv.NewString (crashDirPath);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_crashDirPath);
				__args [1] = new JniArgumentValue (onCrashListener == null ? IntPtr.Zero : ((global::Java.Lang.Object) onCrashListener).Handle);
				_members.StaticMethods.InvokeVoidMethod ("init.(Ljava/lang/String;Lcom/pelvizo/utilcode/util/CrashUtils$OnCrashListener;)V", __args);
			} finally {
				// Only the string needs deleting here. The listener's handle belongs to its
				// wrapper, which is just kept alive.
				JNIEnv.DeleteLocalRef (native_crashDirPath);
				global::System.GC.KeepAlive (onCrashListener);
			}
		}

		/// <summary>
		/// Wrapper for the Java object passed to onCrash. It has only the internal wrapping
		/// constructor, so instances come from Java, for example through n_OnCrash below.
		/// </summary>
		[Register ("com/pelvizo/utilcode/util/CrashUtils$CrashInfo", DoNotGenerateAcw=true)]
		public sealed class CrashInfo : global::Java.Lang.Object {

			static readonly JniPeerMembers _members = new XAPeerMembers ("com/pelvizo/utilcode/util/CrashUtils$CrashInfo", typeof (global::Com.Pelvizo.Utilcode.Util.CrashUtils.CrashInfo));
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get {
					return _members;
				}
			}

			protected override IntPtr ThresholdClass {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			protected override global::System.Type ThresholdType {
				get {
					return _members.ManagedPeerType;
				}
			}

			internal unsafe CrashInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}


			public unsafe global::Java.Lang.Throwable Throwable {
				[Register ("getThrowable", "()Ljava/lang/Throwable;", "")]
				get {
					const string __id = "getThrowable.()Ljava/lang/Throwable;";
			
					// The nonvirtual call runs this exact Java class's getThrowable. The result
					// handle is a local reference.
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					// TransferLocalRef makes the returned wrapper own and release the local
					// reference. A Java null yields a null Throwable.
					return global::Java.Lang.Object.GetObject<global::Java.Lang.Throwable> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("addExtraHead", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
			public unsafe void AddExtraHead (string key, string value)
			{
				// Each string becomes its own local reference, and both are deleted in finally
				// whatever the Java call does.
				IntPtr native_key = JNIEnv.NewString (key);
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (native_key);
					__args [1] = new JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeNonvirtualVoidMethod ("addExtraHead.(Ljava/lang/String;Ljava/lang/String;)V", this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_key);
					JNIEnv.DeleteLocalRef (native_value);
				}
			}

			[Register ("addExtraHead", "(Ljava/util/Map;)V", "")]
			public unsafe void AddExtraHead (global::System.Collections.Generic.IDictionary<string, string> extraHead)
			{
				// Builds a Java Map from the dictionary and returns a local reference to it, which
				// is deleted after the call.
				IntPtr native_extraHead = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (extraHead);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_extraHead);
					_members.InstanceMethods.InvokeNonvirtualVoidMethod ("addExtraHead.(Ljava/util/Map;)V", this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_extraHead);
					// Keeps the managed dictionary reachable until the Java call has returned.
					global::System.GC.KeepAlive (extraHead);
				}
			}
		}

		/// <summary>
		/// Managed view of a Java object that implements OnCrashListener but has no managed peer.
		/// The Register attribute on IOnCrashListener names this type as the wrapper to use for
		/// such objects.
		/// </summary>
		[Register ("com/pelvizo/utilcode/util/CrashUtils$OnCrashListener", DoNotGenerateAcw=true)]
		internal class IOnCrashListenerInvoker : global::Java.Lang.Object, IOnCrashListener {

			/// <summary>
			/// Global reference to the wrapped object's runtime Java class. This instance owns it
			/// and Dispose releases it. It serves both for method lookup and as ThresholdClass.
			/// </summary>
			IntPtr class_ref;

			static IntPtr java_class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}


			static readonly JniPeerMembers _members = new XAPeerMembers ("com/pelvizo/utilcode/util/CrashUtils$OnCrashListener", typeof (IOnCrashListenerInvoker));
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get {
					return _members;
				}
			}

			protected override IntPtr ThresholdClass {
				get {
					return class_ref;
				}
			}

			protected override global::System.Type ThresholdType {
				get {
					return _members.ManagedPeerType;
				}
			}
			public static new global::Com.Pelvizo.Utilcode.Util.CrashUtils.IOnCrashListener GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.CrashUtils.IOnCrashListener>(handle, transfer);
			}

			static IntPtr Validate (IntPtr handle)
			{
				// Runs before the base constructor stores the handle, so a Java object that is not
				// an OnCrashListener is rejected with InvalidCastException rather than wrapped.
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.pelvizo.utilcode.util.CrashUtils.OnCrashListener"));
				return handle;
			}

			protected override void Dispose (bool disposing)
			{
				// Deletes the global class reference and zeroes the field, so a second Dispose
				// does not delete it again.
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			public IOnCrashListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// GetObjectClass returns a local reference that cannot be kept in a field. It is
				// promoted to a global reference, and the local one is deleted at once.
				IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			static Delegate cb_onCrash_Lcom_pelvizo_utilcode_util_CrashUtils_CrashInfo_;
#pragma warning disable 0169
			static Delegate GetOnCrash_Lcom_pelvizo_utilcode_util_CrashUtils_CrashInfo_Handler ()
			{
				// Creates the marshalling delegate on the first request and reuses it afterwards.
				// The Register attribute on IOnCrashListener.OnCrash names this method, which is
				// how Java's onCrash reaches n_OnCrash.
				if (cb_onCrash_Lcom_pelvizo_utilcode_util_CrashUtils_CrashInfo_ == null)
					cb_onCrash_Lcom_pelvizo_utilcode_util_CrashUtils_CrashInfo_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnCrash_Lcom_pelvizo_utilcode_util_CrashUtils_CrashInfo_);
				return cb_onCrash_Lcom_pelvizo_utilcode_util_CrashUtils_CrashInfo_;
			}

			/// <summary>
			/// Runs when Java calls onCrash on an object backed by managed code. It finds the
			/// managed listener for native__this, wraps the CrashInfo argument without taking
			/// ownership of Java's reference, and calls the managed OnCrash.
			/// </summary>
			static void n_OnCrash_Lcom_pelvizo_utilcode_util_CrashUtils_CrashInfo_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				// The null-forgiving operator assumes a managed peer exists for the calling Java
				// object.
				global::Com.Pelvizo.Utilcode.Util.CrashUtils.IOnCrashListener __this = global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.CrashUtils.IOnCrashListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// p0 stays null when Java passed a null CrashInfo.
				global::Com.Pelvizo.Utilcode.Util.CrashUtils.CrashInfo? p0 = global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.CrashUtils.CrashInfo> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.OnCrash (p0);
			}
#pragma warning restore 0169

			IntPtr id_onCrash_Lcom_pelvizo_utilcode_util_CrashUtils_CrashInfo_;
			public unsafe void OnCrash (global::Com.Pelvizo.Utilcode.Util.CrashUtils.CrashInfo p0)
			{
				// Looks up the method ID from the runtime class on the first call and caches it
				// for this instance.
				if (id_onCrash_Lcom_pelvizo_utilcode_util_CrashUtils_CrashInfo_ == IntPtr.Zero)
					id_onCrash_Lcom_pelvizo_utilcode_util_CrashUtils_CrashInfo_ = JNIEnv.GetMethodID (class_ref, "onCrash", "(Lcom/pelvizo/utilcode/util/CrashUtils$CrashInfo;)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// CallVoidMethod dispatches virtually, so the Java object's own onCrash
				// implementation runs.
				JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_onCrash_Lcom_pelvizo_utilcode_util_CrashUtils_CrashInfo_, __args);
			}

		}

		/// <summary>
		/// Carries the CrashInfo from one onCrash call to event subscribers. P0 is null when Java
		/// passed null.
		/// </summary>
		public class CrashEventArgs : global::System.EventArgs {
			public CrashEventArgs (global::Com.Pelvizo.Utilcode.Util.CrashUtils.CrashInfo p0)
			{
				this.p0 = p0;
			}
		
			global::Com.Pelvizo.Utilcode.Util.CrashUtils.CrashInfo p0;
			public global::Com.Pelvizo.Utilcode.Util.CrashUtils.CrashInfo P0 {
				get { return p0; }
			}
		}

		/// <summary>
		/// Java class backed by managed code. A Java onCrash call on it ends up raising the managed
		/// Handler.
		/// </summary>
		[Register ("mono/com/pelvizo/utilcode/util/CrashUtils_OnCrashListenerImplementor")]
		internal sealed class IOnCrashListenerImplementor : global::Java.Lang.Object, IOnCrashListener {
			object sender;

			/// <summary>
			/// StartCreateInstance allocates the Java object and returns a local reference that the
			/// base takes over. FinishCreateInstance then runs the ()V constructor on that handle,
			/// once the wrapper holds it.
			/// </summary>
			public IOnCrashListenerImplementor (object sender) : base (
				global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/pelvizo/utilcode/util/CrashUtils_OnCrashListenerImplementor", "()V"),
				JniHandleOwnership.TransferLocalRef)
			{
				global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
				this.sender = sender;
			}

			public void OnCrash (global::Com.Pelvizo.Utilcode.Util.CrashUtils.CrashInfo p0)
			{
				// Copies the delegate into a local first, so a handler removed between the null
				// check and the call cannot cause a NullReferenceException. With no handler, the
				// call does nothing.
				var __h = Handler;
				if (__h != null)
					__h (sender, new global::Com.Pelvizo.Utilcode.Util.CrashUtils.CrashEventArgs (p0));
			}

			public global::System.EventHandler<global::Com.Pelvizo.Utilcode.Util.CrashUtils.CrashEventArgs>? Handler;
			/// <summary>
			/// Returns true once no subscriber remains, for example after the last handler has been
			/// removed.
			/// </summary>
			internal static bool __IsEmpty (IOnCrashListenerImplementor value)
			{
				return value.Handler == null;
			}
		}

		/// <summary>
		/// Register maps the Java OnCrashListener interface to this one and names
		/// IOnCrashListenerInvoker as the wrapper for Java implementations.
		/// </summary>
		[Register ("com/pelvizo/utilcode/util/CrashUtils$OnCrashListener", "", "Com.Pelvizo.Utilcode.Util.CrashUtils/IOnCrashListenerInvoker")]
		public interface IOnCrashListener : IJavaObject, IJavaPeerable {
			[Register ("onCrash", "(Lcom/pelvizo/utilcode/util/CrashUtils$CrashInfo;)V", "GetOnCrash_Lcom_pelvizo_utilcode_util_CrashUtils_CrashInfo_Handler:Com.Pelvizo.Utilcode.Util.CrashUtils/IOnCrashListenerInvoker, AndroidUtilCodeLib")]
			void OnCrash (global::Com.Pelvizo.Utilcode.Util.CrashUtils.CrashInfo p0);
		}
	}
}
