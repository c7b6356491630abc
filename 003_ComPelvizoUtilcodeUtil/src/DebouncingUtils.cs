/*
 * Exposes three overloads of a static Java boolean check, isValid. Each is keyed either by an
 * Android View or by a string key, and two of them also take a long duration sent as a Java long.
 * Each overload marshals its arguments, invokes the static method through the class's shared JNI
 * member table and returns Java's result unchanged.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Pelvizo.Utilcode.Util {
	[Register ("com/pelvizo/utilcode/util/DebouncingUtils", DoNotGenerateAcw=true)]
	public class DebouncingUtils : global::Java.Lang.Object {

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/pelvizo/utilcode/util/DebouncingUtils", typeof (DebouncingUtils));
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

		/// <summary>
		/// Protected, unlike the other wrapper constructors here, so this class can be subclassed.
		/// The runtime uses it to wrap existing Java instances.
		/// </summary>
		protected DebouncingUtils (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[Register ("isValid", "(Landroid/view/View;)Z", "")]
		public static unsafe bool IsValid (global::Android.Views.View view)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null view reaches Java as a null reference. The KeepAlive in finally stops the
				// view's wrapper from being collected during the call.
				__args [0] = new JniArgumentValue ((view == null) ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
				return _members.StaticMethods.InvokeBooleanMethod ("isValid.(Landroid/view/View;)Z", __args);
			} finally {
			GC.KeepAlive (view);
			}
		}

		[Register ("isValid", "(Landroid/view/View;J)Z", "")]
		public static unsafe bool IsValid (global::Android.Views.View view, long duration)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((view == null) ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
				__args [1] = new JniArgumentValue (duration);
				return _members.StaticMethods.InvokeBooleanMethod ("isValid.(Landroid/view/View;J)Z", __args);
			} finally {
			GC.KeepAlive (view);
			}
		}

		[Register ("isValid", "(Ljava/lang/String;J)Z", "")]
		public static unsafe bool IsValid (string key, long duration)
		{
			// The key becomes a JNI local string that finally deletes, even if isValid throws.
			IntPtr native_key = JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue (duration);
				return _members.StaticMethods.InvokeBooleanMethod ("isValid.(Ljava/lang/String;J)Z", __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
			}
		}

	}
}
