/*
 * Bridges screen and orientation queries and actions on a Java class to C#. Each member packs its
 * arguments into a stack-allocated JniArgumentValue array, calls the Java method named by a
 * name-plus-signature string through the shared _members cache, and converts the primitive or
 * Bitmap result. Object arguments pass through HandleOf, which turns null into a null Java
 * reference, and each call keeps its argument alive with GC.KeepAlive until the call returns. Most
 * members are static, but the distance and view position methods are instance calls on the Java
 * object this wrapper holds. SleepDuration is the only property with a setter.
 */
using System;
using Android.App;
using Android.Content.Res;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Java.Interop;

namespace Com.Pelvizo.Utilcode.Util {

	/// <summary>
	/// DoNotGenerateAcw means no Java wrapper class is generated, so this binding attaches to the
	/// Java class named here.
	/// </summary>
	[Register ("com/pelvizo/utilcode/util/ScreenUtils", DoNotGenerateAcw = true)]
	public sealed class ScreenUtils : Java.Lang.Object {

		/// <summary>
		/// Caches the Java class and the method IDs, keyed by "name.signature" strings. A wrong
		/// string surfaces only when that member is first called.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/pelvizo/utilcode/util/ScreenUtils", typeof (ScreenUtils));

		/// <summary>
		/// This is the raw JNI class handle owned by _members, so callers must not delete it.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType report this binding's Java class and managed type to
		/// the Java.Lang.Object base.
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
		/// Because the constructor is internal, instances come only from the runtime or this
		/// assembly, and each one wraps an existing Java reference under the given ownership.
		/// </summary>
		internal ScreenUtils (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// The static int getters pass no arguments and return the Java value as it is. Nothing is
		/// cached, so each read is a new JNI call.
		/// </summary>
		public static unsafe int AppScreenHeight {
			[Register ("getAppScreenHeight", "()I", "")]
			get {
				return _members.StaticMethods.InvokeInt32Method ("getAppScreenHeight.()I", null);
			}
		}

		public static unsafe int AppScreenWidth {
			[Register ("getAppScreenWidth", "()I", "")]
			get {
				return _members.StaticMethods.InvokeInt32Method ("getAppScreenWidth.()I", null);
			}
		}

		public static unsafe bool IsLandscape {
			[Register ("isLandscape", "()Z", "")]
			get {
				return _members.StaticMethods.InvokeBooleanMethod ("isLandscape.()Z", null);
			}
		}

		public static unsafe bool IsPortrait {
			[Register ("isPortrait", "()Z", "")]
			get {
				return _members.StaticMethods.InvokeBooleanMethod ("isPortrait.()Z", null);
			}
		}

		public static unsafe bool IsScreenLock {
			[Register ("isScreenLock", "()Z", "")]
			get {
				return _members.StaticMethods.InvokeBooleanMethod ("isScreenLock.()Z", null);
			}
		}

		/// <summary>
		/// Float results come back through InvokeSingleMethod, matching the F return type in the
		/// signature.
		/// </summary>
		public static unsafe float ScreenDensity {
			[Register ("getScreenDensity", "()F", "")]
			get {
				return _members.StaticMethods.InvokeSingleMethod ("getScreenDensity.()F", null);
			}
		}

		public static unsafe int ScreenDensityDpi {
			[Register ("getScreenDensityDpi", "()I", "")]
			get {
				return _members.StaticMethods.InvokeInt32Method ("getScreenDensityDpi.()I", null);
			}
		}

		public static unsafe int ScreenHeight {
			[Register ("getScreenHeight", "()I", "")]
			get {
				return _members.StaticMethods.InvokeInt32Method ("getScreenHeight.()I", null);
			}
		}

		public static unsafe int ScreenWidth {
			[Register ("getScreenWidth", "()I", "")]
			get {
				return _members.StaticMethods.InvokeInt32Method ("getScreenWidth.()I", null);
			}
		}

		public static unsafe float ScreenXDpi {
			[Register ("getScreenXDpi", "()F", "")]
			get {
				return _members.StaticMethods.InvokeSingleMethod ("getScreenXDpi.()F", null);
			}
		}

		public static unsafe float ScreenYDpi {
			[Register ("getScreenYDpi", "()F", "")]
			get {
				return _members.StaticMethods.InvokeSingleMethod ("getScreenYDpi.()F", null);
			}
		}

		/// <summary>
		/// The getter and setter map to two separate Java methods, getSleepDuration and
		/// setSleepDuration.
		/// </summary>
		public static unsafe int SleepDuration {
			[Register ("getSleepDuration", "()I", "")]
			get {
				return _members.StaticMethods.InvokeInt32Method ("getSleepDuration.()I", null);
			}
			[Register ("setSleepDuration", "(I)V", "")]
			set {
				// A one-slot argument buffer is allocated on the stack. It lives only for this
				// call, and it carries value as the single int that the (I)V signature expects.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.StaticMethods.InvokeVoidMethod ("setSleepDuration.(I)V", __args);
			}
		}

		/// <summary>
		/// A null wrapper is sent as IntPtr.Zero, which JNI treats as a null reference. No managed
		/// null check is made, so what happens with null depends on the Java method.
		/// </summary>
		static IntPtr HandleOf (Java.Lang.Object? obj)
		{
			return obj == null ? IntPtr.Zero : obj.Handle;
		}

		/// <summary>
		/// This is called as an instance method on this wrapper's Java object through
		/// InvokeAbstractInt32Method, with the view handle as the only argument.
		/// </summary>
		[Register ("calculateDistanceByX", "(Landroid/view/View;)I", "")]
		public unsafe int CalculateDistanceByX (View view)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (HandleOf (view));
				return _members.InstanceMethods.InvokeAbstractInt32Method ("calculateDistanceByX.(Landroid/view/View;)I", this, __args);
			} finally {
				// Keeps view reachable until the JNI call finishes, so its Java reference cannot
				// be released by finalization while Java is still using the handle.
				GC.KeepAlive (view);
			}
		}

		[Register ("calculateDistanceByY", "(Landroid/view/View;)I", "")]
		public unsafe int CalculateDistanceByY (View view)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (HandleOf (view));
				return _members.InstanceMethods.InvokeAbstractInt32Method ("calculateDistanceByY.(Landroid/view/View;)I", this, __args);
			} finally {
				GC.KeepAlive (view);
			}
		}

		/// <summary>
		/// This static call takes an Activity handle and returns the Java int. A null activity is
		/// passed to Java as a null reference.
		/// </summary>
		[Register ("getScreenRotation", "(Landroid/app/Activity;)I", "")]
		public static unsafe int GetScreenRotation (Activity activity)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (HandleOf (activity));
				return _members.StaticMethods.InvokeInt32Method ("getScreenRotation.(Landroid/app/Activity;)I", __args);
			} finally {
				GC.KeepAlive (activity);
			}
		}

		[Register ("getViewX", "(Landroid/view/View;)I", "")]
		public unsafe int GetViewX (View view)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (HandleOf (view));
				return _members.InstanceMethods.InvokeAbstractInt32Method ("getViewX.(Landroid/view/View;)I", this, __args);
			} finally {
				GC.KeepAlive (view);
			}
		}

		[Register ("getViewY", "(Landroid/view/View;)I", "")]
		public unsafe int GetViewY (View view)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (HandleOf (view));
				return _members.InstanceMethods.InvokeAbstractInt32Method ("getViewY.(Landroid/view/View;)I", this, __args);
			} finally {
				GC.KeepAlive (view);
			}
		}

		[Register ("isFullScreen", "(Landroid/app/Activity;)Z", "")]
		public static unsafe bool IsFullScreen (Activity activity)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (HandleOf (activity));
				return _members.StaticMethods.InvokeBooleanMethod ("isFullScreen.(Landroid/app/Activity;)Z", __args);
			} finally {
				GC.KeepAlive (activity);
			}
		}

		/// <summary>
		/// The returned local reference is taken over by the Bitmap wrapper through
		/// TransferLocalRef. A null Java result gives null despite the non-nullable return type.
		/// </summary>
		[Register ("screenShot", "(Landroid/app/Activity;)Landroid/graphics/Bitmap;", "")]
		public static unsafe Bitmap ScreenShot (Activity activity)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (HandleOf (activity));
				var __rm = _members.StaticMethods.InvokeObjectMethod ("screenShot.(Landroid/app/Activity;)Landroid/graphics/Bitmap;", __args);
				return Java.Lang.Object.GetObject<Bitmap> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				GC.KeepAlive (activity);
			}
		}

		/// <summary>
		/// This overload fills two slots in signature order, the Activity handle first and then the
		/// JNI boolean, before selecting the (Landroid/app/Activity;Z) variant.
		/// </summary>
		[Register ("screenShot", "(Landroid/app/Activity;Z)Landroid/graphics/Bitmap;", "")]
		public static unsafe Bitmap ScreenShot (Activity activity, bool isDeleteStatusBar)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (HandleOf (activity));
				__args [1] = new JniArgumentValue (isDeleteStatusBar);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("screenShot.(Landroid/app/Activity;Z)Landroid/graphics/Bitmap;", __args);
				return Java.Lang.Object.GetObject<Bitmap> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				GC.KeepAlive (activity);
			}
		}

		/// <summary>
		/// These void actions on an Activity have their whole effect on the Java side and return
		/// nothing. KeepAlive still guards the handle for the length of the call.
		/// </summary>
		[Register ("setFullScreen", "(Landroid/app/Activity;)V", "")]
		public static unsafe void SetFullScreen (Activity activity)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (HandleOf (activity));
				_members.StaticMethods.InvokeVoidMethod ("setFullScreen.(Landroid/app/Activity;)V", __args);
			} finally {
				GC.KeepAlive (activity);
			}
		}

		[Register ("setLandscape", "(Landroid/app/Activity;)V", "")]
		public static unsafe void SetLandscape (Activity activity)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (HandleOf (activity));
				_members.StaticMethods.InvokeVoidMethod ("setLandscape.(Landroid/app/Activity;)V", __args);
			} finally {
				GC.KeepAlive (activity);
			}
		}

		[Register ("setNonFullScreen", "(Landroid/app/Activity;)V", "")]
		public static unsafe void SetNonFullScreen (Activity activity)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (HandleOf (activity));
				_members.StaticMethods.InvokeVoidMethod ("setNonFullScreen.(Landroid/app/Activity;)V", __args);
			} finally {
				GC.KeepAlive (activity);
			}
		}

		[Register ("setPortrait", "(Landroid/app/Activity;)V", "")]
		public static unsafe void SetPortrait (Activity activity)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (HandleOf (activity));
				_members.StaticMethods.InvokeVoidMethod ("setPortrait.(Landroid/app/Activity;)V", __args);
			} finally {
				GC.KeepAlive (activity);
			}
		}

		/// <summary>
		/// Has the same shape as SetFullScreen, calling toggleFullScreen with the one Activity
		/// handle.
		/// </summary>
		[Register ("toggleFullScreen", "(Landroid/app/Activity;)V", "")]
		public static unsafe void ToggleFullScreen (Activity activity)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (HandleOf (activity));
				_members.StaticMethods.InvokeVoidMethod ("toggleFullScreen.(Landroid/app/Activity;)V", __args);
			} finally {
				GC.KeepAlive (activity);
			}
		}
	}
}
