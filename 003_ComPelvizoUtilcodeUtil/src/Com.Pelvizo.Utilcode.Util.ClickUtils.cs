/*
 * Exposes the Java ClickUtils helper class and its nested listener types to C# through JNI. Each
 * static method packs its arguments into a stack-allocated JniArgumentValue block. Managed peers
 * become their JNI handles or null, and managed arrays become temporary Java arrays. The method
 * then invokes the Java static method named by a "name.signature" id through the shared _members
 * lookup, and its finally block copies Java arrays back, deletes temporary local references and
 * keeps arguments reachable until the call returns. The nested types also carry calls the other
 * way: the abstract listener classes and the interface register connector methods so Java can call
 * managed overrides through the n_ callbacks, the Invoker classes wrap Java-only instances, and
 * the Implementor routes interface callbacks to C# event handlers.
 */
using System;
using Android.Runtime;
using Java.Interop;

#pragma warning disable 1591

namespace Com.Pelvizo.Utilcode.Util {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ClickUtils']"
	[global::Android.Runtime.Register ("com/pelvizo/utilcode/util/ClickUtils", DoNotGenerateAcw=true)]
	public class ClickUtils : global::Java.Lang.Object {
		/// <summary>
		/// ClickUtils exposes the Java class com/pelvizo/utilcode/util/ClickUtils to C#. It has
		/// only static members, so this class reference from _members is what every call here
		/// resolves against. `new` hides the base class_ref so lookups use this class and not
		/// java.lang.Object.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				// Resolves the Java class through _members, so every static call in this class
				// shares the class handle held by that one table.
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hidden from the debugger and from ordinary editor completion lists, because
		/// JniPeerMembers is plumbing for JNI calls and not API for callers.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Returning the static _members makes every call made through this type resolve
			// methods against the same lookup table for the Java ClickUtils class.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get {
				// Reports the same Java class handle that class_ref returns, so the
				// Java.Lang.Object base sees this binding's Java class.
				return _members.JniPeerType.PeerReference.Handle;
			}
		}
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			// The managed type registered with _members, ClickUtils itself, which pairs with
			// ThresholdClass.
			get { return _members.ManagedPeerType; }
		}


		/// <summary>
		/// Lets the runtime wrap an existing Java reference in a managed peer, with transfer saying
		/// whether the peer takes over the given reference. No public constructor is declared, so
		/// C# code uses ClickUtils only through its static members.
		/// </summary>
		protected ClickUtils (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ClickUtils']/method[@name='applyGlobalDebouncing' and count(parameter)=2 and parameter[1][@type='android.view.View'] and parameter[2][@type='android.view.View.OnClickListener']]"
		[global::Android.Runtime.Register ("applyGlobalDebouncing", "(Landroid/view/View;Landroid/view/View$OnClickListener;)V", "")]
		public static unsafe void ApplyGlobalDebouncing (global::Android.Views.View? view, global::Android.Views.View.IOnClickListener? listener)
		{
			// The id joins the Java method name and its JNI signature with a dot, and
			// _members.StaticMethods resolves and caches the method by this string. The signature
			// must match the Java declaration exactly or the lookup fails at runtime. Here it
			// reads as a View and a View.OnClickListener in, void out.
			const string __id = "applyGlobalDebouncing.(Landroid/view/View;Landroid/view/View$OnClickListener;)V";
			try {
				// stackalloc puts the argument block in the current stack frame, so no heap
				// allocation happens per call and the block disappears when the method returns.
				// Its length of 2 must equal the parameter count in the signature.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				// A null view is sent as IntPtr.Zero, which Java receives as null; otherwise the
				// peer's existing JNI handle is sent without making a new reference.
				__args [0] = new global::Java.Interop.JniArgumentValue ((view == null) ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
				__args [1] = new global::Java.Interop.JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				// Invokes the Java static method with the packed block. The method is void, so
				// nothing is read back, and a Java exception thrown there comes out here as a
				// managed exception before the finally runs.
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				// Once their handles are copied into the block, nothing else in the method touches
				// view or listener. GC.KeepAlive keeps them reachable until after the call, so the
				// collector cannot finalize a peer while Java is still using its handle.
				global::System.GC.KeepAlive (view);
				global::System.GC.KeepAlive (listener);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ClickUtils']/method[@name='applyGlobalDebouncing' and count(parameter)=3 and parameter[1][@type='android.view.View'] and parameter[2][@type='long'] and parameter[3][@type='android.view.View.OnClickListener']]"
		[global::Android.Runtime.Register ("applyGlobalDebouncing", "(Landroid/view/View;JLandroid/view/View$OnClickListener;)V", "")]
		public static unsafe void ApplyGlobalDebouncing (global::Android.Views.View? view, long duration, global::Android.Views.View.IOnClickListener? listener)
		{
			// Same as the two-argument overload with duration added as a J (64-bit long) between
			// the view and the listener. The slot order below must follow this signature.
			const string __id = "applyGlobalDebouncing.(Landroid/view/View;JLandroid/view/View$OnClickListener;)V";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [3];
				__args [0] = new global::Java.Interop.JniArgumentValue ((view == null) ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
				// duration goes into slot 1 as a Java long with no range check here; a value such
				// as 500 reaches Java unchanged as 500L.
				__args [1] = new global::Java.Interop.JniArgumentValue (duration);
				__args [2] = new global::Java.Interop.JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				// Both reference arguments stay reachable through the call, while duration is a
				// value type and needs no such guard.
				global::System.GC.KeepAlive (view);
				global::System.GC.KeepAlive (listener);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ClickUtils']/method[@name='applyGlobalDebouncing' and count(parameter)=2 and parameter[1][@type='android.view.View[]'] and parameter[2][@type='android.view.View.OnClickListener']]"
		[global::Android.Runtime.Register ("applyGlobalDebouncing", "([Landroid/view/View;Landroid/view/View$OnClickListener;)V", "")]
		public static unsafe void ApplyGlobalDebouncing (global::Android.Views.View?[]? views, global::Android.Views.View.IOnClickListener? listener)
		{
			// The leading [ in the signature marks a View array, so this overload sends one Java
			// array instead of a single view.
			const string __id = "applyGlobalDebouncing.([Landroid/view/View;Landroid/view/View$OnClickListener;)V";
			// NewArray builds a Java View[] from the managed elements and returns a local
			// reference to it, or IntPtr.Zero when views is null. It is created before the try so
			// the finally can release it even if the Java call throws.
			IntPtr native_views = global::Android.Runtime.JNIEnv.NewArray (views);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				// The array handle goes in as is, so a null views reaches Java as null.
				__args [0] = new global::Java.Interop.JniArgumentValue (native_views);
				__args [1] = new global::Java.Interop.JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				// Copy-back and release run only for a non-null array, because a null views
				// produced no Java array to copy from or delete.
				if (views != null) {
					// CopyArray writes the Java array's elements back into the caller's views, so
					// an element that Java replaced shows up in the managed array after the call.
					global::Android.Runtime.JNIEnv.CopyArray (native_views, views);
					// Deleting the local reference straight away keeps it from piling up in the
					// JNI local reference table, which is otherwise freed only when control goes
					// back to Java.
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_views);
				}
				// Keeps views, and with it the peers whose handles were placed in the Java array,
				// reachable until the copy-back has finished.
				global::System.GC.KeepAlive (views);
				global::System.GC.KeepAlive (listener);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ClickUtils']/method[@name='applyGlobalDebouncing' and count(parameter)=3 and parameter[1][@type='android.view.View[]'] and parameter[2][@type='long'] and parameter[3][@type='android.view.View.OnClickListener']]"
		[global::Android.Runtime.Register ("applyGlobalDebouncing", "([Landroid/view/View;JLandroid/view/View$OnClickListener;)V", "")]
		public static unsafe void ApplyGlobalDebouncing (global::Android.Views.View?[]? views, long duration, global::Android.Views.View.IOnClickListener? listener)
		{
			// The array form of the duration overload: a View[], a long, then the listener, in the
			// order of this signature.
			const string __id = "applyGlobalDebouncing.([Landroid/view/View;JLandroid/view/View$OnClickListener;)V";
			// Made before the try so that the finally always has the handle to release.
			IntPtr native_views = global::Android.Runtime.JNIEnv.NewArray (views);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [3];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_views);
				// duration sits in the middle slot, between the array and the listener, as the J
				// in the signature requires.
				__args [1] = new global::Java.Interop.JniArgumentValue (duration);
				__args [2] = new global::Java.Interop.JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				// As in the other array overloads, the copy-back and delete are skipped when views
				// is null.
				if (views != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_views, views);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_views);
				}
				global::System.GC.KeepAlive (views);
				global::System.GC.KeepAlive (listener);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ClickUtils']/method[@name='applyPressedBgAlpha' and count(parameter)=1 and parameter[1][@type='android.view.View']]"
		[global::Android.Runtime.Register ("applyPressedBgAlpha", "(Landroid/view/View;)V", "")]
		public static unsafe void ApplyPressedBgAlpha (global::Android.Views.View? view)
		{
			// Passes only the view; any alpha used when none is given is chosen inside the Java
			// method, not here.
			const string __id = "applyPressedBgAlpha.(Landroid/view/View;)V";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// A null view is sent as null, and what Java then does with it is up to the Java
				// method.
				__args [0] = new global::Java.Interop.JniArgumentValue ((view == null) ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::System.GC.KeepAlive (view);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ClickUtils']/method[@name='applyPressedBgAlpha' and count(parameter)=2 and parameter[1][@type='android.view.View'] and parameter[2][@type='float']]"
		[global::Android.Runtime.Register ("applyPressedBgAlpha", "(Landroid/view/View;F)V", "")]
		public static unsafe void ApplyPressedBgAlpha (global::Android.Views.View? view, float alpha)
		{
			// Overload that adds a Java float (F) after the view.
			const string __id = "applyPressedBgAlpha.(Landroid/view/View;F)V";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue ((view == null) ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
				// alpha is sent unchanged as a Java float; this wrapper neither clamps nor checks
				// it, so the Java method gets exactly what the caller passed.
				__args [1] = new global::Java.Interop.JniArgumentValue (alpha);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::System.GC.KeepAlive (view);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ClickUtils']/method[@name='applyPressedBgDark' and count(parameter)=1 and parameter[1][@type='android.view.View']]"
		[global::Android.Runtime.Register ("applyPressedBgDark", "(Landroid/view/View;)V", "")]
		public static unsafe void ApplyPressedBgDark (global::Android.Views.View? view)
		{
			// Single-view form of applyPressedBgDark; it differs from the alpha variant only in
			// which Java method the id names.
			const string __id = "applyPressedBgDark.(Landroid/view/View;)V";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((view == null) ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::System.GC.KeepAlive (view);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ClickUtils']/method[@name='applyPressedBgDark' and count(parameter)=2 and parameter[1][@type='android.view.View'] and parameter[2][@type='float']]"
		[global::Android.Runtime.Register ("applyPressedBgDark", "(Landroid/view/View;F)V", "")]
		public static unsafe void ApplyPressedBgDark (global::Android.Views.View? view, float darkAlpha)
		{
			// Adds a float after the view, as the F in the signature shows.
			const string __id = "applyPressedBgDark.(Landroid/view/View;F)V";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue ((view == null) ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
				// darkAlpha passes straight through as a Java float with no conversion beyond the
				// JNI value type.
				__args [1] = new global::Java.Interop.JniArgumentValue (darkAlpha);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::System.GC.KeepAlive (view);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ClickUtils']/method[@name='applyPressedViewAlpha' and count(parameter)=2 and parameter[1][@type='android.view.View'] and parameter[2][@type='float']]"
		[global::Android.Runtime.Register ("applyPressedViewAlpha", "(Landroid/view/View;F)V", "")]
		public static unsafe void ApplyPressedViewAlpha (global::Android.Views.View? view, float alpha)
		{
			// A single view with one float alpha, in the order the signature requires.
			const string __id = "applyPressedViewAlpha.(Landroid/view/View;F)V";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue ((view == null) ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
				// alpha is sent as given, with no clamping on the managed side.
				__args [1] = new global::Java.Interop.JniArgumentValue (alpha);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::System.GC.KeepAlive (view);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ClickUtils']/method[@name='applyPressedViewAlpha' and count(parameter)=1 and parameter[1][@type='android.view.View[]']]"
		[global::Android.Runtime.Register ("applyPressedViewAlpha", "([Landroid/view/View;)V", "")]
		public static unsafe void ApplyPressedViewAlpha (params global::Android.Views.View?[]? views)
		{
			// With params, callers may write ApplyPressedViewAlpha(a, b) and C# builds the array.
			// A call with no arguments passes an empty, non-null array, which becomes a
			// zero-length Java array. An explicit ApplyPressedViewAlpha(null) binds null to views
			// itself, so Java receives null.
			const string __id = "applyPressedViewAlpha.([Landroid/view/View;)V";
			// The only reference argument is the array, so it is the only JNI object this method
			// creates and must release.
			IntPtr native_views = global::Android.Runtime.JNIEnv.NewArray (views);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_views);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				// Copies back and deletes only when a Java array was actually made.
				if (views != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_views, views);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_views);
				}
				// Keeps the views array, and the peers it holds, alive until the finally is done
				// with it.
				global::System.GC.KeepAlive (views);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ClickUtils']/method[@name='applyPressedViewAlpha' and count(parameter)=2 and parameter[1][@type='android.view.View[]'] and parameter[2][@type='float[]']]"
		[global::Android.Runtime.Register ("applyPressedViewAlpha", "([Landroid/view/View;[F)V", "")]
		public static unsafe void ApplyPressedViewAlpha (global::Android.Views.View?[]? views, float[]? alphas)
		{
			// Two parallel arrays are sent, a View[] and a float[]. Nothing in this wrapper
			// compares their lengths, so how elements pair up is left to the Java method.
			const string __id = "applyPressedViewAlpha.([Landroid/view/View;[F)V";
			IntPtr native_views = global::Android.Runtime.JNIEnv.NewArray (views);
			// NewArray on a float[] makes a Java float[] holding a copy of the values, or
			// IntPtr.Zero for null.
			IntPtr native_alphas = global::Android.Runtime.JNIEnv.NewArray (alphas);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_views);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_alphas);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				// Each array is released on its own, so a null views with a non-null alphas still
				// frees the float array.
				if (views != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_views, views);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_views);
				}
				if (alphas != null) {
					// Copies the Java float array back over alphas, so any value Java changed is
					// visible to the caller afterwards.
					global::Android.Runtime.JNIEnv.CopyArray (native_alphas, alphas);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_alphas);
				}
				// Both managed arrays stay reachable until their Java copies have been copied back
				// and deleted.
				global::System.GC.KeepAlive (views);
				global::System.GC.KeepAlive (alphas);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ClickUtils']/method[@name='applyPressedViewScale' and count(parameter)=2 and parameter[1][@type='android.view.View'] and parameter[2][@type='float']]"
		[global::Android.Runtime.Register ("applyPressedViewScale", "(Landroid/view/View;F)V", "")]
		public static unsafe void ApplyPressedViewScale (global::Android.Views.View? view, float scaleFactor)
		{
			// A single view with a single float scale factor.
			const string __id = "applyPressedViewScale.(Landroid/view/View;F)V";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue ((view == null) ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
				// scaleFactor is passed as a Java float exactly as given.
				__args [1] = new global::Java.Interop.JniArgumentValue (scaleFactor);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::System.GC.KeepAlive (view);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ClickUtils']/method[@name='applyPressedViewScale' and count(parameter)=1 and parameter[1][@type='android.view.View[]']]"
		[global::Android.Runtime.Register ("applyPressedViewScale", "([Landroid/view/View;)V", "")]
		public static unsafe void ApplyPressedViewScale (params global::Android.Views.View?[]? views)
		{
			// params form for views that each get whatever scale the Java method applies without
			// an explicit factor. Calling it with no arguments sends an empty Java array, not
			// null.
			const string __id = "applyPressedViewScale.([Landroid/view/View;)V";
			IntPtr native_views = global::Android.Runtime.JNIEnv.NewArray (views);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_views);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				if (views != null) {
					// Keeps the caller's array in step with the Java copy before the local
					// reference goes away.
					global::Android.Runtime.JNIEnv.CopyArray (native_views, views);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_views);
				}
				global::System.GC.KeepAlive (views);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ClickUtils']/method[@name='applyPressedViewScale' and count(parameter)=2 and parameter[1][@type='android.view.View[]'] and parameter[2][@type='float[]']]"
		[global::Android.Runtime.Register ("applyPressedViewScale", "([Landroid/view/View;[F)V", "")]
		public static unsafe void ApplyPressedViewScale (global::Android.Views.View?[]? views, float[]? scaleFactors)
		{
			// Parallel View[] and float[] arrays; matching their lengths is left to the caller and
			// the Java method.
			const string __id = "applyPressedViewScale.([Landroid/view/View;[F)V";
			IntPtr native_views = global::Android.Runtime.JNIEnv.NewArray (views);
			// A separate Java float array with its own local reference, which is released
			// independently in the finally.
			IntPtr native_scaleFactors = global::Android.Runtime.JNIEnv.NewArray (scaleFactors);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_views);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_scaleFactors);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				if (views != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_views, views);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_views);
				}
				if (scaleFactors != null) {
					// Copies any changed factors back into the caller's scaleFactors, then frees
					// the Java array.
					global::Android.Runtime.JNIEnv.CopyArray (native_scaleFactors, scaleFactors);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_scaleFactors);
				}
				global::System.GC.KeepAlive (views);
				global::System.GC.KeepAlive (scaleFactors);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ClickUtils']/method[@name='applySingleDebouncing' and count(parameter)=2 and parameter[1][@type='android.view.View'] and parameter[2][@type='android.view.View.OnClickListener']]"
		[global::Android.Runtime.Register ("applySingleDebouncing", "(Landroid/view/View;Landroid/view/View$OnClickListener;)V", "")]
		public static unsafe void ApplySingleDebouncing (global::Android.Views.View? view, global::Android.Views.View.IOnClickListener? listener)
		{
			// Same packing as ApplyGlobalDebouncing; the two differ only in the Java method the id
			// names, applySingleDebouncing.
			const string __id = "applySingleDebouncing.(Landroid/view/View;Landroid/view/View$OnClickListener;)V";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue ((view == null) ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
				// A null listener is sent as a Java null, like a null view.
				__args [1] = new global::Java.Interop.JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::System.GC.KeepAlive (view);
				global::System.GC.KeepAlive (listener);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ClickUtils']/method[@name='applySingleDebouncing' and count(parameter)=3 and parameter[1][@type='android.view.View'] and parameter[2][@type='long'] and parameter[3][@type='android.view.View.OnClickListener']]"
		[global::Android.Runtime.Register ("applySingleDebouncing", "(Landroid/view/View;JLandroid/view/View$OnClickListener;)V", "")]
		public static unsafe void ApplySingleDebouncing (global::Android.Views.View? view, long duration, global::Android.Views.View.IOnClickListener? listener)
		{
			// Duration form: view, long, listener, in that slot order.
			const string __id = "applySingleDebouncing.(Landroid/view/View;JLandroid/view/View$OnClickListener;)V";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [3];
				__args [0] = new global::Java.Interop.JniArgumentValue ((view == null) ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
				// duration travels as a 64-bit Java long with no conversion or check.
				__args [1] = new global::Java.Interop.JniArgumentValue (duration);
				__args [2] = new global::Java.Interop.JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::System.GC.KeepAlive (view);
				global::System.GC.KeepAlive (listener);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ClickUtils']/method[@name='applySingleDebouncing' and count(parameter)=2 and parameter[1][@type='android.view.View[]'] and parameter[2][@type='android.view.View.OnClickListener']]"
		[global::Android.Runtime.Register ("applySingleDebouncing", "([Landroid/view/View;Landroid/view/View$OnClickListener;)V", "")]
		public static unsafe void ApplySingleDebouncing (global::Android.Views.View?[]? views, global::Android.Views.View.IOnClickListener? listener)
		{
			// Array form without duration; views becomes a temporary Java array and listener a
			// handle.
			const string __id = "applySingleDebouncing.([Landroid/view/View;Landroid/view/View$OnClickListener;)V";
			IntPtr native_views = global::Android.Runtime.JNIEnv.NewArray (views);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_views);
				__args [1] = new global::Java.Interop.JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				// Skipped for a null views, which created no Java array.
				if (views != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_views, views);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_views);
				}
				global::System.GC.KeepAlive (views);
				global::System.GC.KeepAlive (listener);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ClickUtils']/method[@name='applySingleDebouncing' and count(parameter)=3 and parameter[1][@type='android.view.View[]'] and parameter[2][@type='long'] and parameter[3][@type='android.view.View.OnClickListener']]"
		[global::Android.Runtime.Register ("applySingleDebouncing", "([Landroid/view/View;JLandroid/view/View$OnClickListener;)V", "")]
		public static unsafe void ApplySingleDebouncing (global::Android.Views.View?[]? views, long duration, global::Android.Views.View.IOnClickListener? listener)
		{
			// Array form with duration, matching
			// ([Landroid/view/View;JLandroid/view/View$OnClickListener;)V slot by slot.
			const string __id = "applySingleDebouncing.([Landroid/view/View;JLandroid/view/View$OnClickListener;)V";
			IntPtr native_views = global::Android.Runtime.JNIEnv.NewArray (views);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [3];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_views);
				__args [1] = new global::Java.Interop.JniArgumentValue (duration);
				__args [2] = new global::Java.Interop.JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				// The copy-back runs even if the call threw, because it sits in the finally.
				if (views != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_views, views);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_views);
				}
				global::System.GC.KeepAlive (views);
				global::System.GC.KeepAlive (listener);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ClickUtils']/method[@name='back2HomeFriendly' and count(parameter)=1 and parameter[1][@type='java.lang.CharSequence']]"
		[global::Android.Runtime.Register ("back2HomeFriendly", "(Ljava/lang/CharSequence;)V", "")]
		public static unsafe void Back2HomeFriendly (global::Java.Lang.ICharSequence? tip)
		{
			// Takes a Java CharSequence, so any ICharSequence peer can be passed; the string
			// overloads below route through this one or its three-argument form.
			const string __id = "back2HomeFriendly.(Ljava/lang/CharSequence;)V";
			// ToLocalJniHandle makes a new local reference for tip, or IntPtr.Zero for null.
			// Unlike the view handles elsewhere, this method owns that reference, which is why the
			// finally deletes it.
			var native_tip = global::Android.Runtime.CharSequence.ToLocalJniHandle (tip);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_tip);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				// Runs whether or not the call throws, so the local reference made for tip never
				// outlives this method.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_tip);
				global::System.GC.KeepAlive (tip);
			}
		}

		/// <summary>
		/// Convenience overload for C# strings: wraps tip in a Java.Lang.String so it can go
		/// through the ICharSequence overload. It then disposes the wrapper to release its Java
		/// reference without waiting for the collector. A null tip stays null and reaches Java as
		/// null.
		/// </summary>
		public static void Back2HomeFriendly (string? tip)
		{
			var jls_tip = tip == null ? null : new Java.Lang.String (tip);
			Back2HomeFriendly (jls_tip);
			// Nothing was allocated for a null tip, so there is nothing to dispose.
			if (jls_tip == null) return;
			jls_tip.Dispose ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ClickUtils']/method[@name='back2HomeFriendly' and count(parameter)=3 and parameter[1][@type='java.lang.CharSequence'] and parameter[2][@type='long'] and parameter[3][@type='com.pelvizo.utilcode.util.ClickUtils.Back2HomeFriendlyListener']]"
		[global::Android.Runtime.Register ("back2HomeFriendly", "(Ljava/lang/CharSequence;JLcom/pelvizo/utilcode/util/ClickUtils$Back2HomeFriendlyListener;)V", "")]
		public static unsafe void Back2HomeFriendly (global::Java.Lang.ICharSequence? tip, long duration, global::Com.Pelvizo.Utilcode.Util.ClickUtils.IBack2HomeFriendlyListener? listener)
		{
			// Adds a long duration and a listener typed as the nested IBack2HomeFriendlyListener
			// interface, in that order after the tip.
			const string __id = "back2HomeFriendly.(Ljava/lang/CharSequence;JLcom/pelvizo/utilcode/util/ClickUtils$Back2HomeFriendlyListener;)V";
			// The tip's local reference is made before the try so the finally can always delete
			// it.
			var native_tip = global::Android.Runtime.CharSequence.ToLocalJniHandle (tip);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [3];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_tip);
				__args [1] = new global::Java.Interop.JniArgumentValue (duration);
				// The listener goes in as its existing handle, or null, and unlike the tip gets no
				// new reference.
				__args [2] = new global::Java.Interop.JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				// Only the tip's local reference is deleted; the listener's handle belongs to its
				// peer and is not released here.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_tip);
				global::System.GC.KeepAlive (tip);
				global::System.GC.KeepAlive (listener);
			}
		}

		/// <summary>
		/// String form of the three-argument overload. A non-null tip is wrapped for the call and
		/// disposed afterwards, while duration and listener pass straight through.
		/// </summary>
		public static void Back2HomeFriendly (string? tip, long duration, global::Com.Pelvizo.Utilcode.Util.ClickUtils.IBack2HomeFriendlyListener? listener)
		{
			var jls_tip = tip == null ? null : new Java.Lang.String (tip);
			Back2HomeFriendly (jls_tip, duration, listener);
			if (jls_tip == null) return;
			jls_tip.Dispose ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ClickUtils']/method[@name='expandClickArea' and count(parameter)=2 and parameter[1][@type='android.view.View'] and parameter[2][@type='int']]"
		[global::Android.Runtime.Register ("expandClickArea", "(Landroid/view/View;I)V", "")]
		public static unsafe void ExpandClickArea (global::Android.Views.View? view, int expandSize)
		{
			// expandSize is one int sent as I; how it is spread over the view's sides is decided
			// by the Java method.
			const string __id = "expandClickArea.(Landroid/view/View;I)V";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue ((view == null) ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
				// Sent as a 32-bit Java int exactly as given, with no check for negative values.
				__args [1] = new global::Java.Interop.JniArgumentValue (expandSize);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::System.GC.KeepAlive (view);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ClickUtils']/method[@name='expandClickArea' and count(parameter)=5 and parameter[1][@type='android.view.View'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='int'] and parameter[5][@type='int']]"
		[global::Android.Runtime.Register ("expandClickArea", "(Landroid/view/View;IIII)V", "")]
		public static unsafe void ExpandClickArea (global::Android.Views.View? view, int expandSizeTop, int expandSizeLeft, int expandSizeRight, int expandSizeBottom)
		{
			// Arguments follow the Java signature order top, left, right, bottom. That is not the
			// left, top, right, bottom order of Android's Rect or View.setPadding, so swapping
			// values at a call site silently changes which side grows.
			const string __id = "expandClickArea.(Landroid/view/View;IIII)V";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [5];
				// Slot 0 is the view and slots 1 to 4 are the four sizes, in the same order as the
				// parameters.
				__args [0] = new global::Java.Interop.JniArgumentValue ((view == null) ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
				__args [1] = new global::Java.Interop.JniArgumentValue (expandSizeTop);
				__args [2] = new global::Java.Interop.JniArgumentValue (expandSizeLeft);
				__args [3] = new global::Java.Interop.JniArgumentValue (expandSizeRight);
				__args [4] = new global::Java.Interop.JniArgumentValue (expandSizeBottom);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::System.GC.KeepAlive (view);
			}
		}

		/// <summary>
		/// _members is the one lookup table for the Java ClickUtils class: class_ref,
		/// JniPeerMembers, ThresholdClass and every static method go through it. Being static
		/// readonly, it is built once on first use of the class, from the slash-form JNI class name
		/// and typeof(ClickUtils).
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/pelvizo/utilcode/util/ClickUtils", typeof (ClickUtils));

		// Metadata.xml XPath interface reference: path="/api/package[@name='com.pelvizo.utilcode.util']/interface[@name='ClickUtils.Back2HomeFriendlyListener']"
		[global::Android.Runtime.Register ("com/pelvizo/utilcode/util/ClickUtils$Back2HomeFriendlyListener", DoNotGenerateAcw=true)]
		[global::System.Obsolete ("Use the 'Back2HomeFriendlyListener' type. This type will be removed in a future release.", true)]
		public abstract class Back2HomeFriendlyListenerConsts : global::Com.Pelvizo.Utilcode.Util.ClickUtils.Back2HomeFriendlyListener {
			/// <summary>
			/// Obsolete with error set to true makes any use a compile error. The private
			/// constructor stops other code from creating or deriving from it, so the type only
			/// carries the Register mapping.
			/// </summary>
			private Back2HomeFriendlyListenerConsts ()
			{}
		}

		// Metadata.xml XPath interface reference: path="/api/package[@name='com.pelvizo.utilcode.util']/interface[@name='ClickUtils.Back2HomeFriendlyListener']"
		[global::Android.Runtime.Register ("com/pelvizo/utilcode/util/ClickUtils$Back2HomeFriendlyListener", DoNotGenerateAcw=true)]
		public abstract class Back2HomeFriendlyListener : global::Java.Lang.Object {
			/// <summary>
			/// The internal constructor stops code outside this assembly from deriving from the
			/// class, so it serves as a holder for the interface's static DEFAULT field and not as
			/// an implementation.
			/// </summary>
			internal Back2HomeFriendlyListener ()
			{
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/interface[@name='ClickUtils.Back2HomeFriendlyListener']/field[@name='DEFAULT']"
			[global::Android.Runtime.Register ("DEFAULT")]
			public static global::Com.Pelvizo.Utilcode.Util.ClickUtils.IBack2HomeFriendlyListener Default {
				get {
					// The id is the Java field name, a dot, and the field's type signature, here
					// the nested listener interface.
					const string __id = "DEFAULT.Lcom/pelvizo/utilcode/util/ClickUtils$Back2HomeFriendlyListener;";
					// Each read of Default fetches the Java static field again; the value is not
					// cached on the managed side.
					var __v = _members.StaticFields.GetObjectValue (__id);
					// TransferLocalRef hands the fetched local reference to GetObject, which
					// reuses an existing managed peer or wraps the object and takes charge of the
					// reference. The ! only silences the compiler, so a null Java field would
					// still come back as null.
					return global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.ClickUtils.IBack2HomeFriendlyListener> (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
				}
			}

			/// <summary>
			/// This nested class keeps its own _members, keyed to the listener interface's Java
			/// name and separate from the outer ClickUtils table.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/pelvizo/utilcode/util/ClickUtils$Back2HomeFriendlyListener", typeof (Back2HomeFriendlyListener));
		}

		// Metadata.xml XPath interface reference: path="/api/package[@name='com.pelvizo.utilcode.util']/interface[@name='ClickUtils.Back2HomeFriendlyListener']"
		[global::Android.Runtime.Register ("com/pelvizo/utilcode/util/ClickUtils$Back2HomeFriendlyListener", DoNotGenerateAcw=true)]
		internal class IBack2HomeFriendlyListenerInvoker : global::Java.Lang.Object, IBack2HomeFriendlyListener {
			/// <summary>
			/// Holds a global reference to the wrapped object's actual Java class, not the
			/// interface, so method ids looked up through it come from the concrete class. It is
			/// set in the constructor and released in Dispose.
			/// </summary>
			IntPtr class_ref;

			/// <summary>
			/// new hides Java.Lang.Object.GetObject with a version typed to the listener interface,
			/// passing handle and transfer straight to the generic lookup.
			/// </summary>
			public static new IBack2HomeFriendlyListener? GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<IBack2HomeFriendlyListener> (handle, transfer);
			}

			/// <summary>
			/// Runs before the base constructor, which is why it is static and called inside the
			/// base(...) argument. A handle whose object does not implement the Java listener
			/// interface is rejected with an InvalidCastException that names its actual class,
			/// before any peer exists for it.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!global::Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new global::System.InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							global::Android.Runtime.JNIEnv.GetClassNameFromInstance (handle), "com.pelvizo.utilcode.util.ClickUtils.Back2HomeFriendlyListener"));
				return handle;
			}

			/// <summary>
			/// Frees the global class reference and zeroes the field so a second Dispose cannot
			/// delete it twice, then lets the base release the object handle.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					global::Android.Runtime.JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			/// <summary>
			/// Validate checks the handle first, then the base takes the reference according to
			/// transfer, and only then is the class reference captured from Handle.
			/// </summary>
			public IBack2HomeFriendlyListenerInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// GetObjectClass returns a local reference that lives only in the current JNI
				// frame. Promoting it to a global reference and deleting the local one keeps the
				// class usable for the whole life of the invoker.
				IntPtr local_ref = global::Android.Runtime.JNIEnv.GetObjectClass (Handle);
				class_ref = global::Android.Runtime.JNIEnv.NewGlobalRef (local_ref);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// The interface's class handle from _members, used only by Validate; class_ref, by
			/// contrast, is the instance's own class.
			/// </summary>
			static IntPtr java_class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}


			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override IntPtr ThresholdClass {
				// Unlike the outer classes, ThresholdClass here returns the runtime class captured
				// in the constructor, not the interface's class.
				get { return class_ref; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}


#pragma warning disable 0169

			/// <summary>
			/// Caches the delegate that Java's dismiss callback is bound to; it is built on first
			/// request and reused afterwards.
			/// </summary>
			static Delegate? cb_dismiss;
#pragma warning restore 0169

			/// <summary>
			/// IBack2HomeFriendlyListener.Dismiss names this method in its Register attribute as
			/// its connector. The runtime calls it when binding native methods for a Java class
			/// whose dismiss is implemented in managed code.
			/// </summary>
			static Delegate GetDismissHandler ()
			{
				// JNINativeWrapper.CreateDelegate wraps n_Dismiss so that managed exceptions
				// thrown during the callback are handled at the JNI boundary. Building it lazily
				// means that cost is paid only when dismiss is actually bound.
				if (cb_dismiss == null)
					cb_dismiss = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Dismiss);
				return cb_dismiss;
			}

			/// <summary>
			/// Entry point Java calls for dismiss. It finds the managed object behind native__this
			/// with DoNotTransfer, since the references passed to a native call belong to JNI, and
			/// forwards to that object's Dismiss.
			/// </summary>
			static void n_Dismiss (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Pelvizo.Utilcode.Util.ClickUtils.IBack2HomeFriendlyListener __this = global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.ClickUtils.IBack2HomeFriendlyListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				__this.Dismiss ();
			}

			/// <summary>
			/// Per-instance cache of the dismiss method id, looked up against class_ref on the
			/// first call and reused after that.
			/// </summary>
			IntPtr id_dismiss;

			/// <summary>
			/// Calls dismiss on the wrapped Java object; this is the path taken when C# code calls
			/// Dismiss on a listener that exists only in Java.
			/// </summary>
			public void Dismiss ()
			{
				if (id_dismiss == IntPtr.Zero)
					id_dismiss = JNIEnv.GetMethodID (class_ref, "dismiss", "()V");
				// No argument block is needed because the signature ()V takes nothing.
				JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_dismiss);
			}

#pragma warning disable 0169

			/// <summary>
			/// Delegate cache for the show callback, filled on first use like cb_dismiss.
			/// </summary>
			static Delegate? cb_show_Ljava_lang_CharSequence_J;
#pragma warning restore 0169

			/// <summary>
			/// Connector named by the Register attribute on IBack2HomeFriendlyListener.Show; it
			/// builds the wrapped delegate once and returns the same one afterwards.
			/// </summary>
			static Delegate GetShow_Ljava_lang_CharSequence_JHandler ()
			{
				if (cb_show_Ljava_lang_CharSequence_J == null)
					cb_show_Ljava_lang_CharSequence_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLJ_V) n_Show_Ljava_lang_CharSequence_J);
				return cb_show_Ljava_lang_CharSequence_J;
			}

			/// <summary>
			/// p1 arrives as a plain long. The CharSequence handle is wrapped with DoNotTransfer
			/// because the reference belongs to the caller's JNI frame, and a zero handle gives a
			/// null p0.
			/// </summary>
			static void n_Show_Ljava_lang_CharSequence_J (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, long p1)
			{
				global::Com.Pelvizo.Utilcode.Util.ClickUtils.IBack2HomeFriendlyListener __this = global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.ClickUtils.IBack2HomeFriendlyListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::Java.Lang.ICharSequence? p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.ICharSequence> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.Show (p0, p1);
			}

			/// <summary>
			/// Per-instance cache for the show method id, resolved on the object's own class.
			/// </summary>
			IntPtr id_show_Ljava_lang_CharSequence_J;

			/// <summary>
			/// Managed-to-Java direction of show, used when C# calls Show on an object wrapped by
			/// this invoker.
			/// </summary>
			public unsafe void Show (global::Java.Lang.ICharSequence? p0, long p1)
			{
				if (id_show_Ljava_lang_CharSequence_J == IntPtr.Zero)
					id_show_Ljava_lang_CharSequence_J = JNIEnv.GetMethodID (class_ref, "show", "(Ljava/lang/CharSequence;J)V");
				// Creates a local reference for p0, or IntPtr.Zero when it is null, that this
				// method has to release after the call.
				var native_p0 = global::Android.Runtime.CharSequence.ToLocalJniHandle (p0);
				// This path uses JValue with JNIEnv.CallVoidMethod instead of the JniArgumentValue
				// blocks of the outer class; both are stack blocks sized to the signature's two
				// parameters.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (p1);
				JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_show_Ljava_lang_CharSequence_J, __args);
				// Releases the CharSequence local reference once Java has returned.
				JNIEnv.DeleteLocalRef (native_p0);
			}

			/// <summary>
			/// Registered with the invoker as managed peer type, so JniPeerMembers and
			/// ThresholdType report the invoker and not the interface.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/pelvizo/utilcode/util/ClickUtils$Back2HomeFriendlyListener", typeof (IBack2HomeFriendlyListenerInvoker));
		}

		/// <summary>
		/// Carries the two arguments of a show callback to a C# EventHandler: P0 is the character
		/// sequence as Java sent it, possibly null, and P1 is the long.
		/// </summary>
		public class ShowEventArgs : global::System.EventArgs
		{
			public ShowEventArgs (global::Java.Lang.ICharSequence? p0, long p1)
			{
				// Both values are stored as received and exposed read-only, so handlers see
				// exactly what Java passed.
				this.p0 = p0;
				this.p1 = p1;
			}
			global::Java.Lang.ICharSequence? p0;
			public global::Java.Lang.ICharSequence? P0 {
				get { return p0; }
			}

			long p1;
			public long P1 {
				get { return p1; }
			}
		}

		// Metadata.xml XPath interface reference: path="/api/package[@name='com.pelvizo.utilcode.util']/interface[@name='ClickUtils.Back2HomeFriendlyListener']"
		[global::Android.Runtime.Register ("com/pelvizo/utilcode/util/ClickUtils$Back2HomeFriendlyListener", "", "Com.Pelvizo.Utilcode.Util.ClickUtils/IBack2HomeFriendlyListenerInvoker")]
		public interface IBack2HomeFriendlyListener : IJavaObject, IJavaPeerable {

			// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/interface[@name='ClickUtils.Back2HomeFriendlyListener']/method[@name='dismiss' and count(parameter)=0]"
			[global::Android.Runtime.Register ("dismiss", "()V", "GetDismissHandler:Com.Pelvizo.Utilcode.Util.ClickUtils/IBack2HomeFriendlyListenerInvoker, AndroidUtilCodeLib")]
			void Dismiss ();

			// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/interface[@name='ClickUtils.Back2HomeFriendlyListener']/method[@name='show' and count(parameter)=2 and parameter[1][@type='java.lang.CharSequence'] and parameter[2][@type='long']]"
			[global::Android.Runtime.Register ("show", "(Ljava/lang/CharSequence;J)V", "GetShow_Ljava_lang_CharSequence_JHandler:Com.Pelvizo.Utilcode.Util.ClickUtils/IBack2HomeFriendlyListenerInvoker, AndroidUtilCodeLib")]
			void Show (global::Java.Lang.ICharSequence? p0, long p1);

		}

		/// <summary>
		/// Turns the listener interface into C# events. A Java object of the registered class is
		/// created for each implementor, and its dismiss and show calls come back to Dismiss and
		/// Show here, which raise DismissHandler and ShowHandler with the stored sender.
		/// </summary>
		[global::Android.Runtime.Register ("mono/com/pelvizo/utilcode/util/ClickUtils_Back2HomeFriendlyListenerImplementor")]
		internal sealed class IBack2HomeFriendlyListenerImplementor : global::Java.Lang.Object, IBack2HomeFriendlyListener {
			/// <summary>
			/// The object passed as sender to every handler; it is set once in the constructor.
			/// </summary>
			object sender;

			/// <summary>
			/// StartCreateInstance allocates the Java object and returns a local reference that the
			/// base takes over through TransferLocalRef. FinishCreateInstance then runs the Java
			/// constructor after the managed peer exists, so a callback during construction can
			/// already find it.
			/// </summary>
			public IBack2HomeFriendlyListenerImplementor (object sender) : base (
					global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/pelvizo/utilcode/util/ClickUtils_Back2HomeFriendlyListenerImplementor", "()V"),
					JniHandleOwnership.TransferLocalRef)
			{
				global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
				// sender is assigned only after the Java constructor has run, so a callback fired
				// from inside that constructor would still see it as null.
				this.sender = sender;
			}

#pragma warning disable 0649
			/// <summary>
			/// A public field rather than an event, so handlers can be combined or cleared on it
			/// directly; null means nobody is listening.
			/// </summary>
			public EventHandler? DismissHandler;
#pragma warning restore 0649

			public void Dismiss ()
			{
				// Reads the field into a local before testing it, so a handler removed on another
				// thread between the test and the call cannot lead to a call on null.
				var __h = DismissHandler;
				if (__h != null)
					__h (sender, new global::System.EventArgs ());
			}

#pragma warning disable 0649
			/// <summary>
			/// Same pattern as DismissHandler, typed to ShowEventArgs so handlers receive the
			/// CharSequence and the long.
			/// </summary>
			public EventHandler<ShowEventArgs>? ShowHandler;
#pragma warning restore 0649

			public void Show (global::Java.Lang.ICharSequence? p0, long p1)
			{
				// The same local-copy guard as in Dismiss; a new ShowEventArgs is built for each
				// call, and only when a handler is set.
				var __h = ShowHandler;
				if (__h != null)
					__h (sender, new global::Com.Pelvizo.Utilcode.Util.ClickUtils.ShowEventArgs (p0, p1));
			}

			/// <summary>
			/// True only when neither DismissHandler nor ShowHandler is set, for example after both
			/// have been removed; one remaining handler makes it false.
			/// </summary>
			internal static bool __IsEmpty (IBack2HomeFriendlyListenerImplementor value)
			{
				return value.DismissHandler == null && value.ShowHandler == null;
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ClickUtils.OnDebouncingClickListener']"
		[global::Android.Runtime.Register ("com/pelvizo/utilcode/util/ClickUtils$OnDebouncingClickListener", DoNotGenerateAcw=true)]
		public abstract class OnDebouncingClickListener : global::Java.Lang.Object, global::Android.Views.View.IOnClickListener {
			/// <summary>
			/// Resolves through this class's own _members, the table for the Java
			/// OnDebouncingClickListener class.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				// Gives the base the lookup table for the Java OnDebouncingClickListener class,
				// which both OnClick and the constructors use.
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override IntPtr ThresholdClass {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}


			/// <summary>
			/// Used when the runtime wraps an existing Java object, for example when building an
			/// invoker; it creates no new Java object.
			/// </summary>
			protected OnDebouncingClickListener (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ClickUtils.OnDebouncingClickListener']/constructor[@name='ClickUtils.OnDebouncingClickListener' and count(parameter)=0]"
			[global::Android.Runtime.Register (".ctor", "()V", "")]
			public unsafe OnDebouncingClickListener () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// When Java created the object first and the runtime is now building its managed
				// peer, Handle is already set and the Java constructor must not run a second time,
				// so the constructor stops here.
				if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
					return;

				// The class is abstract, so GetType() is always a C# subclass. StartCreateInstance
				// therefore creates the Java class registered for that subclass, and Java calls to
				// onDebouncingClick reach its override.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
				// SetHandle must come before FinishCreateInstance so the managed peer is already
				// registered when the Java constructor runs.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java no-argument constructor on the object just allocated; this is the
				// step that actually initializes the Java side.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ClickUtils.OnDebouncingClickListener']/constructor[@name='ClickUtils.OnDebouncingClickListener' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[global::Android.Runtime.Register (".ctor", "(Z)V", "")]
			public unsafe OnDebouncingClickListener (bool isGlobal) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
					return;

				// (Z)V takes one Java boolean, and isGlobal fills slot 0 as a JNI jboolean.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (isGlobal);
				// The signature string picks which Java constructor runs, so it must agree with
				// the argument block built above.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Z)V", ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Z)V", this, __args);
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ClickUtils.OnDebouncingClickListener']/constructor[@name='ClickUtils.OnDebouncingClickListener' and count(parameter)=2 and parameter[1][@type='boolean'] and parameter[2][@type='long']]"
			[global::Android.Runtime.Register (".ctor", "(ZJ)V", "")]
			public unsafe OnDebouncingClickListener (bool isGlobal, long duration) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
					return;

				// (ZJ)V takes a boolean and then a long, so slot 0 is isGlobal and slot 1 is
				// duration.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (isGlobal);
				__args [1] = new global::Java.Interop.JniArgumentValue (duration);
				var __r = _members.InstanceMethods.StartCreateInstance ("(ZJ)V", ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(ZJ)V", this, __args);
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ClickUtils.OnDebouncingClickListener']/constructor[@name='ClickUtils.OnDebouncingClickListener' and count(parameter)=1 and parameter[1][@type='long']]"
			[global::Android.Runtime.Register (".ctor", "(J)V", "")]
			public unsafe OnDebouncingClickListener (long duration) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
					return;

				// (J)V takes only the long; a boolean-only call goes through the (Z)V constructor
				// instead.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (duration);
				var __r = _members.InstanceMethods.StartCreateInstance ("(J)V", ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(J)V", this, __args);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ClickUtils.OnDebouncingClickListener']/method[@name='onClick' and count(parameter)=1 and parameter[1][@type='android.view.View']]"
			[global::Android.Runtime.Register ("onClick", "(Landroid/view/View;)V", "")]
			public unsafe void OnClick (global::Android.Views.View? v)
			{
				// Named by name and signature like the static ids, but resolved through
				// InstanceMethods against this object.
				const string __id = "onClick.(Landroid/view/View;)V";
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					__args [0] = new global::Java.Interop.JniArgumentValue ((v == null) ? IntPtr.Zero : ((global::Java.Lang.Object) v).Handle);
					// InvokeNonvirtualVoidMethod runs the onClick defined on the Java
					// OnDebouncingClickListener class itself, skipping any override. OnClick is
					// not virtual in C# and has no connector, so C# subclasses cannot replace it
					// and supply OnDebouncingClick instead.
					_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
				} finally {
					global::System.GC.KeepAlive (v);
				}
			}

			/// <summary>
			/// Delegate cache for the onDebouncingClick callback, built on first request.
			/// </summary>
			static Delegate? cb_onDebouncingClick_Landroid_view_View_;
#pragma warning disable 0169
			/// <summary>
			/// Named as the connector in OnDebouncingClick's Register attribute, so the runtime
			/// calls it when binding a Java class created for a C# subclass.
			/// </summary>
			static Delegate GetOnDebouncingClick_Landroid_view_View_Handler ()
			{
				if (cb_onDebouncingClick_Landroid_view_View_ == null)
					cb_onDebouncingClick_Landroid_view_View_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnDebouncingClick_Landroid_view_View_);
				return cb_onDebouncingClick_Landroid_view_View_;
			}

			/// <summary>
			/// Java calls this when onDebouncingClick runs on an object created for a C# subclass.
			/// It looks up the managed peers of native__this and the view without taking over
			/// either reference, then calls the abstract method, which reaches the subclass
			/// override.
			/// </summary>
			static void n_OnDebouncingClick_Landroid_view_View_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Com.Pelvizo.Utilcode.Util.ClickUtils.OnDebouncingClickListener __this = global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.ClickUtils.OnDebouncingClickListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// A zero native_p0 gives a null p0, which is passed on unchanged.
				global::Android.Views.View? p0 = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.OnDebouncingClick (p0);
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ClickUtils.OnDebouncingClickListener']/method[@name='onDebouncingClick' and count(parameter)=1 and parameter[1][@type='android.view.View']]"
			[global::Android.Runtime.Register ("onDebouncingClick", "(Landroid/view/View;)V", "GetOnDebouncingClick_Landroid_view_View_Handler")]
			public abstract void OnDebouncingClick (global::Android.Views.View? p0);

			/// <summary>
			/// Registered with this abstract class as managed peer type; the invoker below keeps a
			/// separate table of its own.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/pelvizo/utilcode/util/ClickUtils$OnDebouncingClickListener", typeof (OnDebouncingClickListener));
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ClickUtils.OnDebouncingClickListener']"
		[global::Android.Runtime.Register ("com/pelvizo/utilcode/util/ClickUtils$OnDebouncingClickListener", DoNotGenerateAcw=true)]
		internal class OnDebouncingClickListenerInvoker : OnDebouncingClickListener {

			/// <summary>
			/// Used when Java hands over an OnDebouncingClickListener that has no C# subclass
			/// behind it; the runtime wraps it here so the abstract member has a body that calls
			/// back into Java.
			/// </summary>
			public OnDebouncingClickListenerInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (handle, transfer) {}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				// Returns the invoker's own table, so ThresholdType and calls report the invoker
				// as the managed type.
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ClickUtils.OnDebouncingClickListener']/method[@name='onDebouncingClick' and count(parameter)=1 and parameter[1][@type='android.view.View']]"
			[global::Android.Runtime.Register ("onDebouncingClick", "(Landroid/view/View;)V", "GetOnDebouncingClick_Landroid_view_View_Handler")]
			public unsafe override void OnDebouncingClick (global::Android.Views.View? p0)
			{
				// The same id string the abstract class registers, so it resolves to the same Java
				// method.
				const string __id = "onDebouncingClick.(Landroid/view/View;)V";
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
					// InvokeAbstractVoidMethod makes a virtual call on the Java object, so
					// whichever Java subclass implemented onDebouncingClick is the one that runs.
					_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
				} finally {
					global::System.GC.KeepAlive (p0);
				}
			}

			static readonly JniPeerMembers _members = new XAPeerMembers ("com/pelvizo/utilcode/util/ClickUtils$OnDebouncingClickListener", typeof (OnDebouncingClickListenerInvoker));
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ClickUtils.OnMultiClickListener']"
		[global::Android.Runtime.Register ("com/pelvizo/utilcode/util/ClickUtils$OnMultiClickListener", DoNotGenerateAcw=true)]
		public abstract class OnMultiClickListener : global::Java.Lang.Object, global::Android.Views.View.IOnClickListener {
			/// <summary>
			/// Class handle for the Java OnMultiClickListener class, taken from this type's own
			/// _members.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				// Gives the base the lookup table for OnMultiClickListener, used by OnClick and
				// both constructors.
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override IntPtr ThresholdClass {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}


			/// <summary>
			/// Wraps an existing Java reference without calling a Java constructor; the invoker
			/// below relies on it.
			/// </summary>
			protected OnMultiClickListener (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			/// <summary>
			/// Delegate cache for onBeforeTriggerClick, filled on first request.
			/// </summary>
			static Delegate? cb_onBeforeTriggerClick_Landroid_view_View_I;
#pragma warning disable 0169
			/// <summary>
			/// Connector named in OnBeforeTriggerClick's Register attribute; the delegate type
			/// matches a view handle plus a Java int.
			/// </summary>
			static Delegate GetOnBeforeTriggerClick_Landroid_view_View_IHandler ()
			{
				if (cb_onBeforeTriggerClick_Landroid_view_View_I == null)
					cb_onBeforeTriggerClick_Landroid_view_View_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_V) n_OnBeforeTriggerClick_Landroid_view_View_I);
				return cb_onBeforeTriggerClick_Landroid_view_View_I;
			}

			/// <summary>
			/// p1 is the Java int passed with the view and goes through unchanged; only the view
			/// handle needs a peer lookup.
			/// </summary>
			static void n_OnBeforeTriggerClick_Landroid_view_View_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
			{
				global::Com.Pelvizo.Utilcode.Util.ClickUtils.OnMultiClickListener __this = global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.ClickUtils.OnMultiClickListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::Android.Views.View? p0 = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.OnBeforeTriggerClick (p0, p1);
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ClickUtils.OnMultiClickListener']/method[@name='onBeforeTriggerClick' and count(parameter)=2 and parameter[1][@type='android.view.View'] and parameter[2][@type='int']]"
			[global::Android.Runtime.Register ("onBeforeTriggerClick", "(Landroid/view/View;I)V", "GetOnBeforeTriggerClick_Landroid_view_View_IHandler")]
			public abstract void OnBeforeTriggerClick (global::Android.Views.View? p0, int p1);

			/// <summary>
			/// Delegate cache for onClick; unlike OnDebouncingClickListener, this class registers a
			/// connector for onClick.
			/// </summary>
			static Delegate? cb_onClick_Landroid_view_View_;
#pragma warning disable 0169
			static Delegate GetOnClick_Landroid_view_View_Handler ()
			{
				if (cb_onClick_Landroid_view_View_ == null)
					cb_onClick_Landroid_view_View_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnClick_Landroid_view_View_);
				return cb_onClick_Landroid_view_View_;
			}

			/// <summary>
			/// Because onClick has a connector here, Java's onClick on an object created for a C#
			/// subclass lands in the managed OnClick, which that subclass may override.
			/// </summary>
			static void n_OnClick_Landroid_view_View_ (IntPtr jnienv, IntPtr native__this, IntPtr native_v)
			{
				global::Com.Pelvizo.Utilcode.Util.ClickUtils.OnMultiClickListener __this = global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.ClickUtils.OnMultiClickListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::Android.Views.View? v = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_v, JniHandleOwnership.DoNotTransfer);
				__this.OnClick (v);
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ClickUtils.OnMultiClickListener']/method[@name='onClick' and count(parameter)=1 and parameter[1][@type='android.view.View']]"
			[global::Android.Runtime.Register ("onClick", "(Landroid/view/View;)V", "GetOnClick_Landroid_view_View_Handler")]
			public virtual unsafe void OnClick (global::Android.Views.View? v)
			{
				// Resolved through InstanceMethods for this class's Java type.
				const string __id = "onClick.(Landroid/view/View;)V";
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					__args [0] = new global::Java.Interop.JniArgumentValue ((v == null) ? IntPtr.Zero : ((global::Java.Lang.Object) v).Handle);
					// InvokeVirtualVoidMethod calls Java virtually when this object's type is the
					// declaring type, and non-virtually against this Java class otherwise. A C#
					// override that calls base.OnClick therefore reaches the Java implementation
					// instead of looping back into itself through the connector.
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					global::System.GC.KeepAlive (v);
				}
			}

			static Delegate? cb_onTriggerClick_Landroid_view_View_;
#pragma warning disable 0169
			static Delegate GetOnTriggerClick_Landroid_view_View_Handler ()
			{
				if (cb_onTriggerClick_Landroid_view_View_ == null)
					cb_onTriggerClick_Landroid_view_View_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnTriggerClick_Landroid_view_View_);
				return cb_onTriggerClick_Landroid_view_View_;
			}

			static void n_OnTriggerClick_Landroid_view_View_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Com.Pelvizo.Utilcode.Util.ClickUtils.OnMultiClickListener __this = global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.ClickUtils.OnMultiClickListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::Android.Views.View? p0 = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_p0, JniHandleOwnership.DoNotTransfer);
				// Forwards to the abstract OnTriggerClick, so a C# subclass's override receives
				// the view, or null for a zero handle.
				__this.OnTriggerClick (p0);
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ClickUtils.OnMultiClickListener']/method[@name='onTriggerClick' and count(parameter)=1 and parameter[1][@type='android.view.View']]"
			[global::Android.Runtime.Register ("onTriggerClick", "(Landroid/view/View;)V", "GetOnTriggerClick_Landroid_view_View_Handler")]
			public abstract void OnTriggerClick (global::Android.Views.View? p0);

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ClickUtils.OnMultiClickListener']/constructor[@name='ClickUtils.OnMultiClickListener' and count(parameter)=1 and parameter[1][@type='int']]"
			[global::Android.Runtime.Register (".ctor", "(I)V", "")]
			public unsafe OnMultiClickListener (int triggerClickCount) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Same early return as the other constructors: a peer being built for an existing
				// Java object must not run the Java constructor again.
				if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
					return;

				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// (I)V: triggerClickCount is sent as a Java int with no range check in this
				// wrapper.
				__args [0] = new global::Java.Interop.JniArgumentValue (triggerClickCount);
				var __r = _members.InstanceMethods.StartCreateInstance ("(I)V", ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(I)V", this, __args);
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ClickUtils.OnMultiClickListener']/constructor[@name='ClickUtils.OnMultiClickListener' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='long']]"
			[global::Android.Runtime.Register (".ctor", "(IJ)V", "")]
			public unsafe OnMultiClickListener (int triggerClickCount, long clickInterval) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
					return;

				// (IJ)V takes an int and a long, so slot 0 is triggerClickCount and slot 1 is
				// clickInterval.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (triggerClickCount);
				__args [1] = new global::Java.Interop.JniArgumentValue (clickInterval);
				var __r = _members.InstanceMethods.StartCreateInstance ("(IJ)V", ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(IJ)V", this, __args);
			}

			/// <summary>
			/// The lookup table that class_ref, ThresholdClass, OnClick and both constructors read
			/// for the Java OnMultiClickListener class.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/pelvizo/utilcode/util/ClickUtils$OnMultiClickListener", typeof (OnMultiClickListener));
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ClickUtils.OnMultiClickListener']"
		[global::Android.Runtime.Register ("com/pelvizo/utilcode/util/ClickUtils$OnMultiClickListener", DoNotGenerateAcw=true)]
		internal class OnMultiClickListenerInvoker : OnMultiClickListener {

			/// <summary>
			/// Wraps a Java OnMultiClickListener that has no C# subclass, giving the two abstract
			/// members bodies that call into Java.
			/// </summary>
			public OnMultiClickListenerInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (handle, transfer) {}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ClickUtils.OnMultiClickListener']/method[@name='onBeforeTriggerClick' and count(parameter)=2 and parameter[1][@type='android.view.View'] and parameter[2][@type='int']]"
			[global::Android.Runtime.Register ("onBeforeTriggerClick", "(Landroid/view/View;I)V", "GetOnBeforeTriggerClick_Landroid_view_View_IHandler")]
			public unsafe override void OnBeforeTriggerClick (global::Android.Views.View? p0, int p1)
			{
				// Id of the Java abstract method, matching the signature in the Register attribute
				// above.
				const string __id = "onBeforeTriggerClick.(Landroid/view/View;I)V";
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
					__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
					__args [1] = new global::Java.Interop.JniArgumentValue (p1);
					// InvokeAbstractVoidMethod dispatches virtually on the Java object, so the
					// Java subclass's onBeforeTriggerClick runs with the view and the int.
					_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
				} finally {
					global::System.GC.KeepAlive (p0);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ClickUtils.OnMultiClickListener']/method[@name='onTriggerClick' and count(parameter)=1 and parameter[1][@type='android.view.View']]"
			[global::Android.Runtime.Register ("onTriggerClick", "(Landroid/view/View;)V", "GetOnTriggerClick_Landroid_view_View_Handler")]
			public unsafe override void OnTriggerClick (global::Android.Views.View? p0)
			{
				const string __id = "onTriggerClick.(Landroid/view/View;)V";
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
					// Virtual call on the Java object, reaching whichever Java class implemented
					// onTriggerClick.
					_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
				} finally {
					global::System.GC.KeepAlive (p0);
				}
			}

			/// <summary>
			/// The invoker's own table, registered with OnMultiClickListenerInvoker as managed peer
			/// type.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/pelvizo/utilcode/util/ClickUtils$OnMultiClickListener", typeof (OnMultiClickListenerInvoker));
		}
	}
}
#pragma warning restore 1591
