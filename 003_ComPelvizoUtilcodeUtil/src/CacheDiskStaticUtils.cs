/*
 * Exposes a Java class's static caching methods to C# through the Java Native Interface. Each
 * static member turns its arguments into JNI values, calls one Java static method picked by a
 * "name.signature" key, and turns the Java result back into a managed value. All members share the
 * one _members table, which holds the Java class reference and resolves method IDs from those
 * keys, so each key must name a method that exists on the Java class. Strings, byte arrays and
 * some object arguments become JNI local references that are deleted in a finally block, while
 * wrappers passed only as raw handles are held alive with GC.KeepAlive until the call ends. Most
 * operations come as overloads that add a CacheDiskUtils instance, a default value or an int
 * saveTime, and each overload maps to its own Java overload.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Pelvizo.Utilcode.Util
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']"
    [global::Android.Runtime.Register("com/pelvizo/utilcode/util/CacheDiskStaticUtils", DoNotGenerateAcw=true)]
    public sealed class CacheDiskStaticUtils : global::Java.Lang.Object
    {
        /// <summary>
        /// One peer-member table shared by every member of the class. It binds the Java class by
        /// its JNI name and resolves static and instance method IDs from the "name.signature"
        /// strings used below. All calls go through it, so this class name must match the Java
        /// class exactly. If it does not, no method on this type can be reached.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/pelvizo/utilcode/util/CacheDiskStaticUtils", typeof (CacheDiskStaticUtils));

		/// <summary>
		/// Raw JNI handle of the Java class object held by _members, for internal code in this
		/// assembly that needs the class reference itself. The new modifier hides the base member
		/// of the same name, so code typed as this class sees this value.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands base-class code the shared table, so members inherited from Java.Lang.Object work
		/// through this Java class and not through java.lang.Object. The two attributes only hide
		/// the property from the debugger and editor completion and do not change behaviour.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Returns the same class handle as class_ref. The base runtime compares it against the
		/// object's real Java class when it chooses how to dispatch, so it must come from _members
		/// and stay in step with the handle used for method lookups.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed counterpart of ThresholdClass: the managed type registered with _members, read
		/// by the base runtime together with the Java class handle.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists. transfer tells the base constructor whether
		/// this wrapper takes over the given JNI reference or makes its own. The runtime uses this
		/// form when a Java instance of this class reaches managed code without a wrapper.
		/// </summary>
		internal CacheDiskStaticUtils (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/constructor[@name='CacheDiskStaticUtils' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe CacheDiskStaticUtils () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle means the base constructor or the runtime has already bound a Java
			// object to this wrapper. The method returns early so that no second Java object is
			// created for the same wrapper.
			if (Handle != IntPtr.Zero)
				return;

			// Creation runs in three ordered steps. StartCreateInstance allocates the Java object
			// for the no-argument "()V" constructor. SetHandle binds it to this wrapper and takes
			// over the local reference. FinishCreateInstance then runs the Java constructor. The
			// binding comes before the constructor runs, so that the object can already be mapped
			// back to this wrapper.
			var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='getCacheCount' and count(parameter)=0]"
		public static unsafe int CacheCount {
			[Register ("getCacheCount", "()I", "")]
			get {
				return _members.StaticMethods.InvokeInt32Method ("getCacheCount.()I", null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='getCacheSize' and count(parameter)=0]"
		public static unsafe long CacheSize {
			[Register ("getCacheSize", "()J", "")]
			get {
				// J in "()J" is a 64-bit Java long. A size such as 3,000,000,000 therefore comes
				// back intact as a C# long, where an int would overflow past 2,147,483,647.
				return _members.StaticMethods.InvokeInt64Method ("getCacheSize.()J", null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='clear' and count(parameter)=0]"
		[Register ("clear", "()Z", "")]
		public static unsafe bool Clear ()
		{
			// Z marks a Java boolean result, returned as bool. The Java method alone decides what
			// true or false means. The call has no arguments, so it passes null instead of an
			// argument array.
			return _members.StaticMethods.InvokeBooleanMethod ("clear.()Z", null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='clear' and count(parameter)=1 and parameter[1][@type='com.pelvizo.utilcode.util.CacheDiskUtils']]"
		[Register ("clear", "(Lcom/pelvizo/utilcode/util/CacheDiskUtils;)Z", "")]
		public static unsafe bool Clear (global::Com.Pelvizo.Utilcode.Util.CacheDiskUtils? cacheDiskUtils)
		{
			// The key joins the Java method name and its JNI signature with a dot. Both clear
			// overloads share the name "clear" and differ only in this signature, so the text
			// after the dot must match the Java parameter list character for character.
			const string __id = "clear.(Lcom/pelvizo/utilcode/util/CacheDiskUtils;)Z";

			try {
				var __a = stackalloc JniArgumentValue [1];
				// Only the raw handle goes into the slot. A null instance becomes IntPtr.Zero and
				// reaches Java as null. The cast to Java.Lang.Object is what gives access to the
				// Handle property.
				__a [0] = new JniArgumentValue ((cacheDiskUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDiskUtils).Handle);
				return _members.StaticMethods.InvokeBooleanMethod (__id, __a);
			} finally {
				// The argument slot holds a bare IntPtr, which does not keep the managed wrapper
				// reachable. KeepAlive extends the wrapper's lifetime to this point, so the Java
				// reference behind the handle stays valid for the whole call even if a collection
				// runs meanwhile.
				GC.KeepAlive (cacheDiskUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='getBitmap' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("getBitmap", "(Ljava/lang/String;)Landroid/graphics/Bitmap;", "")]
		public static unsafe global::Android.Graphics.Bitmap? GetBitmap (string? key)
		{
			// The managed key is copied into a new Java string held as a JNI local reference. The
			// finally block deletes it whether the call returns or throws, so repeated calls do
			// not fill the thread's local reference table.
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "getBitmap.(Ljava/lang/String;)Landroid/graphics/Bitmap;";
			try {
				// stackalloc puts the one-slot argument array on the stack. It is freed when the
				// method returns and needs no cleanup. The slot count must equal the number of
				// parameters in the signature string.
				var __a = stackalloc JniArgumentValue [1];
				__a [0] = new JniArgumentValue (native_key);
				// The Java method hands back either a local reference to a Bitmap or a null
				// reference, wrapped in a JniObjectReference.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __a);
				// GetObject with TransferLocalRef takes ownership of the returned local reference
				// and yields a managed Bitmap wrapper, or null when Java returned null. Because
				// ownership moves here, the reference must not be deleted anywhere else.
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='getBitmap' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.graphics.Bitmap']]"
		[Register ("getBitmap", "(Ljava/lang/String;Landroid/graphics/Bitmap;)Landroid/graphics/Bitmap;", "")]
		public static unsafe global::Android.Graphics.Bitmap? GetBitmap (string? key, global::Android.Graphics.Bitmap? defaultValue)
		{
			// Same flow as the one-argument form, with a second slot for the default bitmap. The
			// bitmap already has a Java peer, so it goes in by handle and no new local reference
			// is made for it. Only native_key needs deleting afterwards.
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "getBitmap.(Ljava/lang/String;Landroid/graphics/Bitmap;)Landroid/graphics/Bitmap;";

			try {
				var __a = stackalloc JniArgumentValue [2];
				__a [0] = new JniArgumentValue (native_key);
				// Example: with defaultValue null, __a[1] is IntPtr.Zero and Java receives null as
				// the default. With a real bitmap, Java receives the very object the caller holds,
				// not a copy.
				__a [1] = new JniArgumentValue ((defaultValue == null) ? IntPtr.Zero : ((global::Java.Lang.Object) defaultValue).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __a);
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				// The default bitmap was passed only as a handle, so it is kept alive rather than
				// deleted. Its reference belongs to its wrapper, not to this method.
				GC.KeepAlive (defaultValue);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='getBitmap' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.graphics.Bitmap'] and parameter[3][@type='com.pelvizo.utilcode.util.CacheDiskUtils']]"
		[Register ("getBitmap", "(Ljava/lang/String;Landroid/graphics/Bitmap;Lcom/pelvizo/utilcode/util/CacheDiskUtils;)Landroid/graphics/Bitmap;", "")]
		public static unsafe global::Android.Graphics.Bitmap? GetBitmap (string? key, global::Android.Graphics.Bitmap? defaultValue, global::Com.Pelvizo.Utilcode.Util.CacheDiskUtils? cacheDiskUtils)
		{
			// Three slots in Java parameter order: key, defaultValue, cacheDiskUtils. JNI reads
			// arguments by position with no type check at this level, so the order of __a must
			// follow the signature string exactly.
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "getBitmap.(Ljava/lang/String;Landroid/graphics/Bitmap;Lcom/pelvizo/utilcode/util/CacheDiskUtils;)Landroid/graphics/Bitmap;";

			try {
				var __a = stackalloc JniArgumentValue [3];
				__a [0] = new JniArgumentValue (native_key);
				__a [1] = new JniArgumentValue ((defaultValue == null) ? IntPtr.Zero : ((global::Java.Lang.Object) defaultValue).Handle);
				__a [2] = new JniArgumentValue ((cacheDiskUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDiskUtils).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __a);
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Cleanup matches ownership. The key's local reference was created here and is
				// deleted. The bitmap and the CacheDiskUtils instance are only kept alive, because
				// their references belong to their wrappers.
				JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (defaultValue);
				GC.KeepAlive (cacheDiskUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='getBitmap' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.pelvizo.utilcode.util.CacheDiskUtils']]"
		[Register ("getBitmap", "(Ljava/lang/String;Lcom/pelvizo/utilcode/util/CacheDiskUtils;)Landroid/graphics/Bitmap;", "")]
		public static unsafe global::Android.Graphics.Bitmap? GetBitmap (string? key, global::Com.Pelvizo.Utilcode.Util.CacheDiskUtils? cacheDiskUtils)
		{
			// This overload differs from the (key, defaultValue) one only in the Java type of its
			// second parameter. C# picks between them by the argument's static type, and a bare
			// null literal as second argument would not compile because the choice is ambiguous.
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "getBitmap.(Ljava/lang/String;Lcom/pelvizo/utilcode/util/CacheDiskUtils;)Landroid/graphics/Bitmap;";

			try {
				var __a = stackalloc JniArgumentValue [2];
				__a [0] = new JniArgumentValue (native_key);
				// A null instance becomes IntPtr.Zero here. Whatever the Java side does with a
				// null CacheDiskUtils is decided in Java.
				__a [1] = new JniArgumentValue ((cacheDiskUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDiskUtils).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __a);
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (cacheDiskUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='getBytes' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("getBytes", "(Ljava/lang/String;)[B", "")]
		public static unsafe byte[] GetBytes (string key)
		{
			// "[B" is a Java byte array. The result comes back as a Java array, not a managed one,
			// and is converted below.
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "getBytes.(Ljava/lang/String;)[B";
			try {
				var __a = stackalloc JniArgumentValue [1];
				__a [0] = new JniArgumentValue (native_key);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __a);
				// GetArray copies the Java array's contents into a new managed byte[]. Under
				// TransferLocalRef it also releases the Java array's local reference, so the
				// returned array is independent of Java memory.
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='getBytes' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='byte[]']]"
		[Register ("getBytes", "(Ljava/lang/String;[B)[B", "")]
		public static unsafe byte[]? GetBytes (string? key, byte[]? defaultValue)
		{
			// A byte[] default has no Java peer, unlike the object defaults elsewhere. NewArray
			// therefore builds a new Java byte array from its contents, held as a local reference
			// that this method must release.
			IntPtr native_key = JNIEnv.NewString (key);
			IntPtr native_defaultValue = JNIEnv.NewArray (defaultValue);
			const string __id = "getBytes.(Ljava/lang/String;[B)[B";

			try {
				var __a = stackalloc JniArgumentValue [2];
				__a [0] = new JniArgumentValue (native_key);
				__a [1] = new JniArgumentValue (native_defaultValue);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __a);
				// The result array is copied into managed memory as in the one-argument form. It
				// is a distinct array even when Java returned the default it was given.
				return (byte[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				// When a default was supplied, its Java copy is written back into the caller's
				// array before the reference is deleted. Example: for a default of {1, 2, 3}, if
				// Java set element 0 to 9, defaultValue reads {9, 2, 3} afterwards. When
				// defaultValue is null, this branch is skipped.
				if (defaultValue != null) {
					JNIEnv.CopyArray (native_defaultValue, defaultValue);
					JNIEnv.DeleteLocalRef (native_defaultValue);
				}
				GC.KeepAlive (defaultValue);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='getBytes' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='byte[]'] and parameter[3][@type='com.pelvizo.utilcode.util.CacheDiskUtils']]"
		[Register ("getBytes", "(Ljava/lang/String;[BLcom/pelvizo/utilcode/util/CacheDiskUtils;)[B", "")]
		public static unsafe byte[]? GetBytes (string? key, byte[]? defaultValue, global::Com.Pelvizo.Utilcode.Util.CacheDiskUtils? cacheDiskUtils)
		{
			// Combines the copied-array default with a CacheDiskUtils passed by handle. The array
			// needs copy-back and deletion, while the instance needs only KeepAlive.
			IntPtr native_key = JNIEnv.NewString (key);
			IntPtr native_defaultValue = JNIEnv.NewArray (defaultValue);
			const string __id = "getBytes.(Ljava/lang/String;[BLcom/pelvizo/utilcode/util/CacheDiskUtils;)[B";

			try {
				var __a = stackalloc JniArgumentValue [3];
				__a [0] = new JniArgumentValue (native_key);
				__a [1] = new JniArgumentValue (native_defaultValue);
				// The instance goes last, after the byte array, matching the order "String, [B,
				// CacheDiskUtils" in the signature.
				__a [2] = new JniArgumentValue ((cacheDiskUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDiskUtils).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __a);
				return (byte[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				// The copy-back sits in finally, so it also runs when the Java call throws, and
				// the local array reference is released on both paths.
				if (defaultValue != null) {
					JNIEnv.CopyArray (native_defaultValue, defaultValue);
					JNIEnv.DeleteLocalRef (native_defaultValue);
				}
				GC.KeepAlive (defaultValue);
				GC.KeepAlive (cacheDiskUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='getBytes' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.pelvizo.utilcode.util.CacheDiskUtils']]"
		[Register ("getBytes", "(Ljava/lang/String;Lcom/pelvizo/utilcode/util/CacheDiskUtils;)[B", "")]
		public static unsafe byte[] GetBytes (string? key, global::Com.Pelvizo.Utilcode.Util.CacheDiskUtils? cacheDiskUtils)
		{
			// Only the key string and the instance handle go in, so no array conversion happens on
			// input. As with GetString, a bare null second argument is ambiguous between this
			// overload and the byte[] default one.
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "getBytes.(Ljava/lang/String;Lcom/pelvizo/utilcode/util/CacheDiskUtils;)[B";

			try {
				var __a = stackalloc JniArgumentValue [2];
				__a [0] = new JniArgumentValue (native_key);
				__a [1] = new JniArgumentValue ((cacheDiskUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDiskUtils).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __a);
				// The returned Java array is copied into a new managed byte[], and its local
				// reference is released as part of that copy.
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (cacheDiskUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='getCacheCount' and count(parameter)=1 and parameter[1][@type='com.pelvizo.utilcode.util.CacheDiskUtils']]"
		[Register ("getCacheCount", "(Lcom/pelvizo/utilcode/util/CacheDiskUtils;)I", "")]
		public static unsafe int GetCacheCount (global::Com.Pelvizo.Utilcode.Util.CacheDiskUtils? cacheDiskUtils)
		{
			// Method form of the CacheCount property with an explicit instance. It uses the same
			// Java name, getCacheCount, and the one-parameter signature selects the overload that
			// takes a CacheDiskUtils.
			const string __id = "getCacheCount.(Lcom/pelvizo/utilcode/util/CacheDiskUtils;)I";

			try {
				var __a = stackalloc JniArgumentValue [1];
				__a [0] = new JniArgumentValue ((cacheDiskUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDiskUtils).Handle);
				// The int result is returned directly, and cleanup in finally still runs after it
				// is computed.
				return _members.StaticMethods.InvokeInt32Method (__id, __a);
			} finally {
				GC.KeepAlive (cacheDiskUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='getCacheSize' and count(parameter)=1 and parameter[1][@type='com.pelvizo.utilcode.util.CacheDiskUtils']]"
		[Register ("getCacheSize", "(Lcom/pelvizo/utilcode/util/CacheDiskUtils;)J", "")]
		public static unsafe long GetCacheSize (global::Com.Pelvizo.Utilcode.Util.CacheDiskUtils? cacheDiskUtils)
		{
			// Instance-taking counterpart of CacheSize. The J return type again gives a 64-bit
			// long, so large byte totals are not truncated.
			const string __id = "getCacheSize.(Lcom/pelvizo/utilcode/util/CacheDiskUtils;)J";

			try {
				var __a = stackalloc JniArgumentValue [1];
				__a [0] = new JniArgumentValue ((cacheDiskUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDiskUtils).Handle);
				// InvokeInt64Method reads the Java long straight into a C# long with no narrowing.
				return _members.StaticMethods.InvokeInt64Method (__id, __a);
			} finally {
				GC.KeepAlive (cacheDiskUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='getDrawable' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("getDrawable", "(Ljava/lang/String;)Landroid/graphics/drawable/Drawable;", "")]
		public static unsafe global::Android.Graphics.Drawables.Drawable? GetDrawable (string? key)
		{
			// Mirrors the one-argument GetBitmap, but the signature asks for an
			// android.graphics.drawable.Drawable. The declared managed return type is the Drawable
			// base class.
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "getDrawable.(Ljava/lang/String;)Landroid/graphics/drawable/Drawable;";
			try {
				var __a = stackalloc JniArgumentValue [1];
				__a [0] = new JniArgumentValue (native_key);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __a);
				// TransferLocalRef gives the returned reference to the new wrapper. A null Java
				// result comes back as null.
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.Drawable> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='getDrawable' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.graphics.drawable.Drawable']]"
		[Register ("getDrawable", "(Ljava/lang/String;Landroid/graphics/drawable/Drawable;)Landroid/graphics/drawable/Drawable;", "")]
		public static unsafe global::Android.Graphics.Drawables.Drawable? GetDrawable (string? key, global::Android.Graphics.Drawables.Drawable? defaultValue)
		{
			// The default Drawable goes in by handle, like the default Bitmap, so only the key
			// string needs a local reference created and deleted here.
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "getDrawable.(Ljava/lang/String;Landroid/graphics/drawable/Drawable;)Landroid/graphics/drawable/Drawable;";

			try {
				var __a = stackalloc JniArgumentValue [2];
				__a [0] = new JniArgumentValue (native_key);
				// A null default becomes IntPtr.Zero. A non-null one is the caller's own Java
				// object, not a copy.
				__a [1] = new JniArgumentValue ((defaultValue == null) ? IntPtr.Zero : ((global::Java.Lang.Object) defaultValue).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __a);
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.Drawable> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (defaultValue);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='getDrawable' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.graphics.drawable.Drawable'] and parameter[3][@type='com.pelvizo.utilcode.util.CacheDiskUtils']]"
		[Register ("getDrawable", "(Ljava/lang/String;Landroid/graphics/drawable/Drawable;Lcom/pelvizo/utilcode/util/CacheDiskUtils;)Landroid/graphics/drawable/Drawable;", "")]
		public static unsafe global::Android.Graphics.Drawables.Drawable? GetDrawable (string? key, global::Android.Graphics.Drawables.Drawable? defaultValue, global::Com.Pelvizo.Utilcode.Util.CacheDiskUtils? cacheDiskUtils)
		{
			// Slot order key, defaultValue, cacheDiskUtils follows the signature's "String;
			// Drawable; CacheDiskUtils;" sequence.
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "getDrawable.(Ljava/lang/String;Landroid/graphics/drawable/Drawable;Lcom/pelvizo/utilcode/util/CacheDiskUtils;)Landroid/graphics/drawable/Drawable;";

			try {
				var __a = stackalloc JniArgumentValue [3];
				__a [0] = new JniArgumentValue (native_key);
				__a [1] = new JniArgumentValue ((defaultValue == null) ? IntPtr.Zero : ((global::Java.Lang.Object) defaultValue).Handle);
				__a [2] = new JniArgumentValue ((cacheDiskUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDiskUtils).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __a);
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.Drawable> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// The key is deleted because this method created it. The two object arguments stay
				// alive to the end of the call and are not deleted.
				JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (defaultValue);
				GC.KeepAlive (cacheDiskUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='getDrawable' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.pelvizo.utilcode.util.CacheDiskUtils']]"
		[Register ("getDrawable", "(Ljava/lang/String;Lcom/pelvizo/utilcode/util/CacheDiskUtils;)Landroid/graphics/drawable/Drawable;", "")]
		public static unsafe global::Android.Graphics.Drawables.Drawable? GetDrawable (string? key, global::Com.Pelvizo.Utilcode.Util.CacheDiskUtils? cacheDiskUtils)
		{
			// Chosen over the (key, Drawable) overload by the second argument's static type. A
			// literal null there does not compile without a cast.
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "getDrawable.(Ljava/lang/String;Lcom/pelvizo/utilcode/util/CacheDiskUtils;)Landroid/graphics/drawable/Drawable;";

			try {
				var __a = stackalloc JniArgumentValue [2];
				__a [0] = new JniArgumentValue (native_key);
				__a [1] = new JniArgumentValue ((cacheDiskUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDiskUtils).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __a);
				// The result is wrapped from its local reference as in the other GetDrawable
				// overloads.
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.Drawable> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (cacheDiskUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='getJSONArray' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("getJSONArray", "(Ljava/lang/String;)Lorg/json/JSONArray;", "")]
		public static unsafe global::Org.Json.JSONArray? GetJSONArray (string? key)
		{
			// Reads a JSON array entry. The result type is Android's built-in org.json JSONArray,
			// reached through its managed wrapper.
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "getJSONArray.(Ljava/lang/String;)Lorg/json/JSONArray;";
			try {
				var __a = stackalloc JniArgumentValue [1];
				__a [0] = new JniArgumentValue (native_key);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __a);
				// The wrapper refers to the Java JSONArray itself, not a parsed copy, so changes
				// made through it act on the object Java returned.
				return global::Java.Lang.Object.GetObject<global::Org.Json.JSONArray> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='getJSONArray' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.pelvizo.utilcode.util.CacheDiskUtils']]"
		[Register ("getJSONArray", "(Ljava/lang/String;Lcom/pelvizo/utilcode/util/CacheDiskUtils;)Lorg/json/JSONArray;", "")]
		public static unsafe global::Org.Json.JSONArray? GetJSONArray (string? key, global::Com.Pelvizo.Utilcode.Util.CacheDiskUtils? cacheDiskUtils)
		{
			// Adds an explicit CacheDiskUtils instance, passed by handle and kept alive until the
			// call returns.
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "getJSONArray.(Ljava/lang/String;Lcom/pelvizo/utilcode/util/CacheDiskUtils;)Lorg/json/JSONArray;";

			try {
				var __a = stackalloc JniArgumentValue [2];
				__a [0] = new JniArgumentValue (native_key);
				__a [1] = new JniArgumentValue ((cacheDiskUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDiskUtils).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __a);
				// A null Java result becomes null here, and a non-null one a new or existing
				// wrapper taking over the local reference.
				return global::Java.Lang.Object.GetObject<global::Org.Json.JSONArray> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (cacheDiskUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='getJSONArray' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.json.JSONArray']]"
		[Register ("getJSONArray", "(Ljava/lang/String;Lorg/json/JSONArray;)Lorg/json/JSONArray;", "")]
		public static unsafe global::Org.Json.JSONArray? GetJSONArray (string? key, global::Org.Json.JSONArray? defaultValue)
		{
			// The default JSONArray is passed by handle. When the Java side returns it, the caller
			// gets the same Java object back rather than a duplicate.
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "getJSONArray.(Ljava/lang/String;Lorg/json/JSONArray;)Lorg/json/JSONArray;";

			try {
				var __a = stackalloc JniArgumentValue [2];
				__a [0] = new JniArgumentValue (native_key);
				__a [1] = new JniArgumentValue ((defaultValue == null) ? IntPtr.Zero : ((global::Java.Lang.Object) defaultValue).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __a);
				// The returned local reference is handed to GetObject, which releases it once
				// wrapped.
				return global::Java.Lang.Object.GetObject<global::Org.Json.JSONArray> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (defaultValue);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='getJSONArray' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.json.JSONArray'] and parameter[3][@type='com.pelvizo.utilcode.util.CacheDiskUtils']]"
		[Register ("getJSONArray", "(Ljava/lang/String;Lorg/json/JSONArray;Lcom/pelvizo/utilcode/util/CacheDiskUtils;)Lorg/json/JSONArray;", "")]
		public static unsafe global::Org.Json.JSONArray? GetJSONArray (string? key, global::Org.Json.JSONArray? defaultValue, global::Com.Pelvizo.Utilcode.Util.CacheDiskUtils? cacheDiskUtils)
		{
			// All four JSONArray lookups share the key-first layout. This one fills three slots:
			// key, default array, instance.
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "getJSONArray.(Ljava/lang/String;Lorg/json/JSONArray;Lcom/pelvizo/utilcode/util/CacheDiskUtils;)Lorg/json/JSONArray;";

			try {
				var __a = stackalloc JniArgumentValue [3];
				__a [0] = new JniArgumentValue (native_key);
				__a [1] = new JniArgumentValue ((defaultValue == null) ? IntPtr.Zero : ((global::Java.Lang.Object) defaultValue).Handle);
				__a [2] = new JniArgumentValue ((cacheDiskUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDiskUtils).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __a);
				return global::Java.Lang.Object.GetObject<global::Org.Json.JSONArray> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Only native_key is deleted. The default array and the instance are object
				// arguments whose references their wrappers own.
				JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (defaultValue);
				GC.KeepAlive (cacheDiskUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='getJSONObject' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("getJSONObject", "(Ljava/lang/String;)Lorg/json/JSONObject;", "")]
		public static unsafe global::Org.Json.JSONObject? GetJSONObject (string? key)
		{
			// Same pattern as GetJSONArray with org.json JSONObject as the result type.
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "getJSONObject.(Ljava/lang/String;)Lorg/json/JSONObject;";
			try {
				var __a = stackalloc JniArgumentValue [1];
				__a [0] = new JniArgumentValue (native_key);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __a);
				// TransferLocalRef moves ownership of the returned reference into the JSONObject
				// wrapper.
				return global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='getJSONObject' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.pelvizo.utilcode.util.CacheDiskUtils']]"
		[Register ("getJSONObject", "(Ljava/lang/String;Lcom/pelvizo/utilcode/util/CacheDiskUtils;)Lorg/json/JSONObject;", "")]
		public static unsafe global::Org.Json.JSONObject? GetJSONObject (string? key, global::Com.Pelvizo.Utilcode.Util.CacheDiskUtils? cacheDiskUtils)
		{
			// The instance handle fills the second slot, and a null instance becomes IntPtr.Zero.
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "getJSONObject.(Ljava/lang/String;Lcom/pelvizo/utilcode/util/CacheDiskUtils;)Lorg/json/JSONObject;";

			try {
				var __a = stackalloc JniArgumentValue [2];
				__a [0] = new JniArgumentValue (native_key);
				__a [1] = new JniArgumentValue ((cacheDiskUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDiskUtils).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __a);
				// Wraps the result exactly as the one-argument overload does.
				return global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (cacheDiskUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='getJSONObject' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.json.JSONObject']]"
		[Register ("getJSONObject", "(Ljava/lang/String;Lorg/json/JSONObject;)Lorg/json/JSONObject;", "")]
		public static unsafe global::Org.Json.JSONObject? GetJSONObject (string? key, global::Org.Json.JSONObject? defaultValue)
		{
			// The default JSONObject is sent by handle, so no conversion or extra local reference
			// is made for it.
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "getJSONObject.(Ljava/lang/String;Lorg/json/JSONObject;)Lorg/json/JSONObject;";

			try {
				var __a = stackalloc JniArgumentValue [2];
				__a [0] = new JniArgumentValue (native_key);
				__a [1] = new JniArgumentValue ((defaultValue == null) ? IntPtr.Zero : ((global::Java.Lang.Object) defaultValue).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __a);
				// When nothing is found, whatever Java returns, possibly the default itself, is
				// wrapped the same way.
				return global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (defaultValue);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='getJSONObject' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.json.JSONObject'] and parameter[3][@type='com.pelvizo.utilcode.util.CacheDiskUtils']]"
		[Register ("getJSONObject", "(Ljava/lang/String;Lorg/json/JSONObject;Lcom/pelvizo/utilcode/util/CacheDiskUtils;)Lorg/json/JSONObject;", "")]
		public static unsafe global::Org.Json.JSONObject? GetJSONObject (string? key, global::Org.Json.JSONObject? defaultValue, global::Com.Pelvizo.Utilcode.Util.CacheDiskUtils? cacheDiskUtils)
		{
			// Three slots in the order of "String; JSONObject; CacheDiskUtils;". Swapping any two
			// would pass arguments of the wrong type to Java.
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "getJSONObject.(Ljava/lang/String;Lorg/json/JSONObject;Lcom/pelvizo/utilcode/util/CacheDiskUtils;)Lorg/json/JSONObject;";

			try {
				var __a = stackalloc JniArgumentValue [3];
				__a [0] = new JniArgumentValue (native_key);
				__a [1] = new JniArgumentValue ((defaultValue == null) ? IntPtr.Zero : ((global::Java.Lang.Object) defaultValue).Handle);
				__a [2] = new JniArgumentValue ((cacheDiskUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDiskUtils).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __a);
				return global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Cleanup deletes only what this method created and keeps the other two wrappers
				// alive to this point.
				JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (defaultValue);
				GC.KeepAlive (cacheDiskUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='getParcelable' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.os.Parcelable.Creator']]"
		[Register ("getParcelable", "(Ljava/lang/String;Landroid/os/Parcelable$Creator;)Ljava/lang/Object;", "")]
		[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
		public static unsafe global::Java.Lang.Object? GetParcelable (string? key, global::Android.OS.IParcelableCreator? creator)
		{
			// The Java method is generic in T, which JavaTypeParameters records. After erasure its
			// signature returns java.lang.Object, so the result is typed Java.Lang.Object and
			// callers convert it to the concrete Parcelable type.
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "getParcelable.(Ljava/lang/String;Landroid/os/Parcelable$Creator;)Ljava/lang/Object;";

			try {
				var __a = stackalloc JniArgumentValue [2];
				__a [0] = new JniArgumentValue (native_key);
				// The IParcelableCreator is cast to Java.Lang.Object to read its handle, and null
				// becomes IntPtr.Zero.
				__a [1] = new JniArgumentValue ((creator == null) ? IntPtr.Zero : ((global::Java.Lang.Object) creator).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __a);
				// The result is wrapped as a plain Java.Lang.Object, so no type check against the
				// creator's type happens on this side.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (creator);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='getParcelable' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.os.Parcelable.Creator'] and parameter[3][@type='com.pelvizo.utilcode.util.CacheDiskUtils']]"
		[Register ("getParcelable", "(Ljava/lang/String;Landroid/os/Parcelable$Creator;Lcom/pelvizo/utilcode/util/CacheDiskUtils;)Ljava/lang/Object;", "")]
		[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
		public static unsafe global::Java.Lang.Object? GetParcelable (string? key, global::Android.OS.IParcelableCreator? creator, global::Com.Pelvizo.Utilcode.Util.CacheDiskUtils? cacheDiskUtils)
		{
			// Adds a CacheDiskUtils instance after the creator. Slot order must stay key, creator,
			// instance.
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "getParcelable.(Ljava/lang/String;Landroid/os/Parcelable$Creator;Lcom/pelvizo/utilcode/util/CacheDiskUtils;)Ljava/lang/Object;";

			try {
				var __a = stackalloc JniArgumentValue [3];
				__a [0] = new JniArgumentValue (native_key);
				__a [1] = new JniArgumentValue ((creator == null) ? IntPtr.Zero : ((global::Java.Lang.Object) creator).Handle);
				__a [2] = new JniArgumentValue ((cacheDiskUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDiskUtils).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __a);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				// The creator and the instance are kept alive to the end. Neither is deleted,
				// since this method made no reference for them.
				GC.KeepAlive (creator);
				GC.KeepAlive (cacheDiskUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='getParcelable' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.os.Parcelable.Creator'] and parameter[3][@type='T']]"
		[Register ("getParcelable", "(Ljava/lang/String;Landroid/os/Parcelable$Creator;Ljava/lang/Object;)Ljava/lang/Object;", "")]
		[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
		public static unsafe global::Java.Lang.Object? GetParcelable (string? key, global::Android.OS.IParcelableCreator? creator, global::Java.Lang.Object? defaultValue)
		{
			// defaultValue stands for the erased T. Unlike the other object arguments, it is
			// converted with ToLocalJniHandle, which makes a new local reference that this method
			// owns.
			IntPtr native_key = JNIEnv.NewString (key);
			IntPtr native_defaultValue = JNIEnv.ToLocalJniHandle (defaultValue);
			const string __id = "getParcelable.(Ljava/lang/String;Landroid/os/Parcelable$Creator;Ljava/lang/Object;)Ljava/lang/Object;";

			try {
				var __a = stackalloc JniArgumentValue [3];
				__a [0] = new JniArgumentValue (native_key);
				__a [1] = new JniArgumentValue ((creator == null) ? IntPtr.Zero : ((global::Java.Lang.Object) creator).Handle);
				// The slot receives that new local reference, not the wrapper's own Handle.
				__a [2] = new JniArgumentValue (native_defaultValue);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __a);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				// Because ToLocalJniHandle created a fresh reference, it is deleted here along
				// with the key. The wrapper itself is still kept alive below.
				JNIEnv.DeleteLocalRef (native_defaultValue);
				GC.KeepAlive (creator);
				GC.KeepAlive (defaultValue);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='getParcelable' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.os.Parcelable.Creator'] and parameter[3][@type='T'] and parameter[4][@type='com.pelvizo.utilcode.util.CacheDiskUtils']]"
		[Register ("getParcelable", "(Ljava/lang/String;Landroid/os/Parcelable$Creator;Ljava/lang/Object;Lcom/pelvizo/utilcode/util/CacheDiskUtils;)Ljava/lang/Object;", "")]
		[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
		public static unsafe global::Java.Lang.Object? GetParcelable (string? key, global::Android.OS.IParcelableCreator? creator, global::Java.Lang.Object? defaultValue, global::Com.Pelvizo.Utilcode.Util.CacheDiskUtils? cacheDiskUtils)
		{
			// The widest GetParcelable overload: key, creator, erased default and instance fill
			// four slots in signature order.
			IntPtr native_key = JNIEnv.NewString (key);
			IntPtr native_defaultValue = JNIEnv.ToLocalJniHandle (defaultValue);
			const string __id = "getParcelable.(Ljava/lang/String;Landroid/os/Parcelable$Creator;Ljava/lang/Object;Lcom/pelvizo/utilcode/util/CacheDiskUtils;)Ljava/lang/Object;";

			try {
				var __a = stackalloc JniArgumentValue [4];
				__a [0] = new JniArgumentValue (native_key);
				__a [1] = new JniArgumentValue ((creator == null) ? IntPtr.Zero : ((global::Java.Lang.Object) creator).Handle);
				__a [2] = new JniArgumentValue (native_defaultValue);
				__a [3] = new JniArgumentValue ((cacheDiskUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDiskUtils).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __a);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				// Two local references were made here, for the key and the default. Both are
				// deleted, and the three wrappers are kept alive to this point.
				JNIEnv.DeleteLocalRef (native_defaultValue);
				GC.KeepAlive (creator);
				GC.KeepAlive (defaultValue);
				GC.KeepAlive (cacheDiskUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='getSerializable' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("getSerializable", "(Ljava/lang/String;)Ljava/lang/Object;", "")]
		public static unsafe global::Java.Lang.Object? GetSerializable (string? key)
		{
			// Reads a stored serializable object. The Java signature returns java.lang.Object, so
			// the result is an untyped Java.Lang.Object for the caller to convert.
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "getSerializable.(Ljava/lang/String;)Ljava/lang/Object;";
			try {
				var __a = stackalloc JniArgumentValue [1];
				__a [0] = new JniArgumentValue (native_key);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __a);
				// A null Java result becomes null, and otherwise the local reference passes to a
				// new or existing wrapper.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='getSerializable' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.pelvizo.utilcode.util.CacheDiskUtils']]"
		[Register ("getSerializable", "(Ljava/lang/String;Lcom/pelvizo/utilcode/util/CacheDiskUtils;)Ljava/lang/Object;", "")]
		public static unsafe global::Java.Lang.Object? GetSerializable (string? key, global::Com.Pelvizo.Utilcode.Util.CacheDiskUtils? cacheDiskUtils)
		{
			// Selects the instance-taking overload by signature. The instance is passed by handle
			// and kept alive.
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "getSerializable.(Ljava/lang/String;Lcom/pelvizo/utilcode/util/CacheDiskUtils;)Ljava/lang/Object;";

			try {
				var __a = stackalloc JniArgumentValue [2];
				__a [0] = new JniArgumentValue (native_key);
				__a [1] = new JniArgumentValue ((cacheDiskUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDiskUtils).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __a);
				// Wrapped exactly as in the one-argument form.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (cacheDiskUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='getSerializable' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Object']]"
		[Register ("getSerializable", "(Ljava/lang/String;Ljava/lang/Object;)Ljava/lang/Object;", "")]
		public static unsafe global::Java.Lang.Object? GetSerializable (string? key, global::Java.Lang.Object? defaultValue)
		{
			// The default is already declared as Java.Lang.Object, so its Handle is read directly
			// with no cast.
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "getSerializable.(Ljava/lang/String;Ljava/lang/Object;)Ljava/lang/Object;";

			try {
				var __a = stackalloc JniArgumentValue [2];
				__a [0] = new JniArgumentValue (native_key);
				// A null default reaches Java as IntPtr.Zero.
				__a [1] = new JniArgumentValue ((defaultValue == null) ? IntPtr.Zero : defaultValue.Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __a);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (defaultValue);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='getSerializable' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Object'] and parameter[3][@type='com.pelvizo.utilcode.util.CacheDiskUtils']]"
		[Register ("getSerializable", "(Ljava/lang/String;Ljava/lang/Object;Lcom/pelvizo/utilcode/util/CacheDiskUtils;)Ljava/lang/Object;", "")]
		public static unsafe global::Java.Lang.Object? GetSerializable (string? key, global::Java.Lang.Object? defaultValue, global::Com.Pelvizo.Utilcode.Util.CacheDiskUtils? cacheDiskUtils)
		{
			// Three slots: key, default object, instance. Both object arguments go in by handle.
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "getSerializable.(Ljava/lang/String;Ljava/lang/Object;Lcom/pelvizo/utilcode/util/CacheDiskUtils;)Ljava/lang/Object;";

			try {
				var __a = stackalloc JniArgumentValue [3];
				__a [0] = new JniArgumentValue (native_key);
				__a [1] = new JniArgumentValue ((defaultValue == null) ? IntPtr.Zero : defaultValue.Handle);
				__a [2] = new JniArgumentValue ((cacheDiskUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDiskUtils).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __a);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Only the key's reference is released here, and the two object arguments are kept
				// alive.
				JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (defaultValue);
				GC.KeepAlive (cacheDiskUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='getString' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("getString", "(Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string GetString (string? key)
		{
			// Reads a stored string. The key goes over as a new Java string, and the Java string
			// result is converted back below.
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "getString.(Ljava/lang/String;)Ljava/lang/String;";
			try {
				var __a = stackalloc JniArgumentValue [1];
				__a [0] = new JniArgumentValue (native_key);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __a);
				// JNIEnv.GetString copies the Java string into a managed string and releases the
				// returned local reference, as TransferLocalRef requests.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='getString' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.pelvizo.utilcode.util.CacheDiskUtils']]"
		[Register ("getString", "(Ljava/lang/String;Lcom/pelvizo/utilcode/util/CacheDiskUtils;)Ljava/lang/String;", "")]
		public static unsafe string GetString (string? key, global::Com.Pelvizo.Utilcode.Util.CacheDiskUtils? cacheDiskUtils)
		{
			// The instance-taking string overload. A bare null second argument is ambiguous with
			// the (key, string default) overload and needs a cast to compile.
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "getString.(Ljava/lang/String;Lcom/pelvizo/utilcode/util/CacheDiskUtils;)Ljava/lang/String;";

			try {
				var __a = stackalloc JniArgumentValue [2];
				__a [0] = new JniArgumentValue (native_key);
				__a [1] = new JniArgumentValue ((cacheDiskUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDiskUtils).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __a);
				// Converts and releases the returned Java string as in the one-argument form.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (cacheDiskUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='getString' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("getString", "(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string GetString (string? key, string? defaultValue)
		{
			// Both the key and the default are converted into new Java strings. Each is a local
			// reference created here, so both are deleted in finally.
			IntPtr native_key = JNIEnv.NewString (key);
			IntPtr native_defaultValue = JNIEnv.NewString (defaultValue);
			const string __id = "getString.(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;";

			try {
				var __a = stackalloc JniArgumentValue [2];
				__a [0] = new JniArgumentValue (native_key);
				// Example: GetString("name", "none") passes two Java strings, and Java decides
				// whether to return the stored value or "none".
				__a [1] = new JniArgumentValue (native_defaultValue);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __a);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				// Strings are copied into Java, so unlike byte arrays there is nothing to copy
				// back. Deleting the reference is all that is needed.
				JNIEnv.DeleteLocalRef (native_defaultValue);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='getString' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='com.pelvizo.utilcode.util.CacheDiskUtils']]"
		[Register ("getString", "(Ljava/lang/String;Ljava/lang/String;Lcom/pelvizo/utilcode/util/CacheDiskUtils;)Ljava/lang/String;", "")]
		public static unsafe string GetString (string? key, string? defaultValue, global::Com.Pelvizo.Utilcode.Util.CacheDiskUtils? cacheDiskUtils)
		{
			// Combines the string default, converted and deleted, with the instance, passed by
			// handle and kept alive.
			IntPtr native_key = JNIEnv.NewString (key);
			IntPtr native_defaultValue = JNIEnv.NewString (defaultValue);
			const string __id = "getString.(Ljava/lang/String;Ljava/lang/String;Lcom/pelvizo/utilcode/util/CacheDiskUtils;)Ljava/lang/String;";

			try {
				var __a = stackalloc JniArgumentValue [3];
				__a [0] = new JniArgumentValue (native_key);
				__a [1] = new JniArgumentValue (native_defaultValue);
				__a [2] = new JniArgumentValue ((cacheDiskUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDiskUtils).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __a);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				// Two local references are deleted and one wrapper is kept alive, each according
				// to how it was passed.
				JNIEnv.DeleteLocalRef (native_defaultValue);
				GC.KeepAlive (cacheDiskUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='put' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.graphics.Bitmap']]"
		[Register ("put", "(Ljava/lang/String;Landroid/graphics/Bitmap;)V", "")]
		public static unsafe void Put (string? key, global::Android.Graphics.Bitmap? value)
		{
			// V in the signature means the Java method returns nothing. Any failure reaches the
			// caller only as an exception from the call.
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "put.(Ljava/lang/String;Landroid/graphics/Bitmap;)V";
			try {
				var __a = stackalloc JniArgumentValue [2];
				__a [0] = new JniArgumentValue (native_key);
				// The bitmap goes in by handle, so Java receives the caller's object rather than a
				// copy.
				__a [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __a);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				// KeepAlive keeps the bitmap wrapper reachable until Java has finished with the
				// handle for this call.
				GC.KeepAlive (value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='put' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.graphics.Bitmap'] and parameter[3][@type='com.pelvizo.utilcode.util.CacheDiskUtils']]"
		[Register ("put", "(Ljava/lang/String;Landroid/graphics/Bitmap;Lcom/pelvizo/utilcode/util/CacheDiskUtils;)V", "")]
		public static unsafe void Put (string? key, global::Android.Graphics.Bitmap? value, global::Com.Pelvizo.Utilcode.Util.CacheDiskUtils? cacheDiskUtils)
		{
			// Same store operation with an explicit CacheDiskUtils instance as the third slot.
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "put.(Ljava/lang/String;Landroid/graphics/Bitmap;Lcom/pelvizo/utilcode/util/CacheDiskUtils;)V";

			try {
				var __a = stackalloc JniArgumentValue [3];
				__a [0] = new JniArgumentValue (native_key);
				__a [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				__a [2] = new JniArgumentValue ((cacheDiskUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDiskUtils).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __a);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				// Both object arguments were passed as handles and are only kept alive. Neither
				// reference is deleted.
				GC.KeepAlive (value);
				GC.KeepAlive (cacheDiskUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='put' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.graphics.Bitmap'] and parameter[3][@type='int']]"
		[Register ("put", "(Ljava/lang/String;Landroid/graphics/Bitmap;I)V", "")]
		public static unsafe void Put (string? key, global::Android.Graphics.Bitmap? value, int saveTime)
		{
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "put.(Ljava/lang/String;Landroid/graphics/Bitmap;I)V";
			try {
				var __a = stackalloc JniArgumentValue [3];
				__a [0] = new JniArgumentValue (native_key);
				__a [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				// The value is passed through unchanged. Any meaning or range for saveTime is
				// enforced, if at all, on the Java side.
				__a [2] = new JniArgumentValue (saveTime);
				_members.StaticMethods.InvokeVoidMethod (__id, __a);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='put' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.graphics.Bitmap'] and parameter[3][@type='int'] and parameter[4][@type='com.pelvizo.utilcode.util.CacheDiskUtils']]"
		[Register ("put", "(Ljava/lang/String;Landroid/graphics/Bitmap;ILcom/pelvizo/utilcode/util/CacheDiskUtils;)V", "")]
		public static unsafe void Put (string? key, global::Android.Graphics.Bitmap? value, int saveTime, global::Com.Pelvizo.Utilcode.Util.CacheDiskUtils? cacheDiskUtils)
		{
			// The four slots follow "String; Bitmap; I; CacheDiskUtils;". The int sits between the
			// two object handles.
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "put.(Ljava/lang/String;Landroid/graphics/Bitmap;ILcom/pelvizo/utilcode/util/CacheDiskUtils;)V";

			try {
				var __a = stackalloc JniArgumentValue [4];
				__a [0] = new JniArgumentValue (native_key);
				__a [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				__a [2] = new JniArgumentValue (saveTime);
				__a [3] = new JniArgumentValue ((cacheDiskUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDiskUtils).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __a);
			} finally {
				// The key is deleted, and the bitmap and instance are kept alive. saveTime needs
				// nothing.
				JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (value);
				GC.KeepAlive (cacheDiskUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='put' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.graphics.drawable.Drawable']]"
		[Register ("put", "(Ljava/lang/String;Landroid/graphics/drawable/Drawable;)V", "")]
		public static unsafe void Put (string? key, global::Android.Graphics.Drawables.Drawable? value)
		{
			// Drawable form of Put. It follows the Bitmap form except for the Java type in the
			// signature.
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "put.(Ljava/lang/String;Landroid/graphics/drawable/Drawable;)V";
			try {
				var __a = stackalloc JniArgumentValue [2];
				__a [0] = new JniArgumentValue (native_key);
				__a [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __a);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				// Keeps the Drawable wrapper alive for the length of the call.
				GC.KeepAlive (value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='put' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.graphics.drawable.Drawable'] and parameter[3][@type='com.pelvizo.utilcode.util.CacheDiskUtils']]"
		[Register ("put", "(Ljava/lang/String;Landroid/graphics/drawable/Drawable;Lcom/pelvizo/utilcode/util/CacheDiskUtils;)V", "")]
		public static unsafe void Put (string? key, global::Android.Graphics.Drawables.Drawable? value, global::Com.Pelvizo.Utilcode.Util.CacheDiskUtils? cacheDiskUtils)
		{
			// Adds the instance argument. A null instance is sent as IntPtr.Zero.
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "put.(Ljava/lang/String;Landroid/graphics/drawable/Drawable;Lcom/pelvizo/utilcode/util/CacheDiskUtils;)V";

			try {
				var __a = stackalloc JniArgumentValue [3];
				__a [0] = new JniArgumentValue (native_key);
				__a [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				__a [2] = new JniArgumentValue ((cacheDiskUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDiskUtils).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __a);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				// Cleanup mirrors the Bitmap overload with an instance.
				GC.KeepAlive (value);
				GC.KeepAlive (cacheDiskUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='put' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.graphics.drawable.Drawable'] and parameter[3][@type='int']]"
		[Register ("put", "(Ljava/lang/String;Landroid/graphics/drawable/Drawable;I)V", "")]
		public static unsafe void Put (string? key, global::Android.Graphics.Drawables.Drawable? value, int saveTime)
		{
			// Drawable plus saveTime. The int needs no marshalling beyond the slot itself.
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "put.(Ljava/lang/String;Landroid/graphics/drawable/Drawable;I)V";
			try {
				var __a = stackalloc JniArgumentValue [3];
				__a [0] = new JniArgumentValue (native_key);
				__a [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				__a [2] = new JniArgumentValue (saveTime);
				_members.StaticMethods.InvokeVoidMethod (__id, __a);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='put' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.graphics.drawable.Drawable'] and parameter[3][@type='int'] and parameter[4][@type='com.pelvizo.utilcode.util.CacheDiskUtils']]"
		[Register ("put", "(Ljava/lang/String;Landroid/graphics/drawable/Drawable;ILcom/pelvizo/utilcode/util/CacheDiskUtils;)V", "")]
		public static unsafe void Put (string? key, global::Android.Graphics.Drawables.Drawable? value, int saveTime, global::Com.Pelvizo.Utilcode.Util.CacheDiskUtils? cacheDiskUtils)
		{
			// Four-slot Drawable overload in signature order: key, value, saveTime, instance.
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "put.(Ljava/lang/String;Landroid/graphics/drawable/Drawable;ILcom/pelvizo/utilcode/util/CacheDiskUtils;)V";

			try {
				var __a = stackalloc JniArgumentValue [4];
				__a [0] = new JniArgumentValue (native_key);
				__a [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				__a [2] = new JniArgumentValue (saveTime);
				__a [3] = new JniArgumentValue ((cacheDiskUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDiskUtils).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __a);
			} finally {
				// Only native_key was created by this method, so only it is deleted.
				JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (value);
				GC.KeepAlive (cacheDiskUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='put' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.os.Parcelable']]"
		[Register ("put", "(Ljava/lang/String;Landroid/os/Parcelable;)V", "")]
		public static unsafe void Put (string? key, global::Android.OS.IParcelable? value)
		{
			// Parcelable form of Put. The IParcelable is cast to Java.Lang.Object to reach its
			// handle.
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "put.(Ljava/lang/String;Landroid/os/Parcelable;)V";
			try {
				var __a = stackalloc JniArgumentValue [2];
				__a [0] = new JniArgumentValue (native_key);
				__a [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __a);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				// The Parcelable wrapper is kept alive, and nothing is deleted for it.
				GC.KeepAlive (value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='put' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.os.Parcelable'] and parameter[3][@type='com.pelvizo.utilcode.util.CacheDiskUtils']]"
		[Register ("put", "(Ljava/lang/String;Landroid/os/Parcelable;Lcom/pelvizo/utilcode/util/CacheDiskUtils;)V", "")]
		public static unsafe void Put (string? key, global::Android.OS.IParcelable? value, global::Com.Pelvizo.Utilcode.Util.CacheDiskUtils? cacheDiskUtils)
		{
			// Adds an explicit instance after the Parcelable value.
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "put.(Ljava/lang/String;Landroid/os/Parcelable;Lcom/pelvizo/utilcode/util/CacheDiskUtils;)V";

			try {
				var __a = stackalloc JniArgumentValue [3];
				__a [0] = new JniArgumentValue (native_key);
				__a [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				__a [2] = new JniArgumentValue ((cacheDiskUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDiskUtils).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __a);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				// Both object wrappers are kept alive to the end of the call.
				GC.KeepAlive (value);
				GC.KeepAlive (cacheDiskUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='put' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.os.Parcelable'] and parameter[3][@type='int']]"
		[Register ("put", "(Ljava/lang/String;Landroid/os/Parcelable;I)V", "")]
		public static unsafe void Put (string? key, global::Android.OS.IParcelable? value, int saveTime)
		{
			// Parcelable plus saveTime, passed as a plain int slot.
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "put.(Ljava/lang/String;Landroid/os/Parcelable;I)V";
			try {
				var __a = stackalloc JniArgumentValue [3];
				__a [0] = new JniArgumentValue (native_key);
				__a [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				__a [2] = new JniArgumentValue (saveTime);
				_members.StaticMethods.InvokeVoidMethod (__id, __a);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='put' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.os.Parcelable'] and parameter[3][@type='int'] and parameter[4][@type='com.pelvizo.utilcode.util.CacheDiskUtils']]"
		[Register ("put", "(Ljava/lang/String;Landroid/os/Parcelable;ILcom/pelvizo/utilcode/util/CacheDiskUtils;)V", "")]
		public static unsafe void Put (string? key, global::Android.OS.IParcelable? value, int saveTime, global::Com.Pelvizo.Utilcode.Util.CacheDiskUtils? cacheDiskUtils)
		{
			// Full Parcelable overload: key, value, saveTime and instance in that order.
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "put.(Ljava/lang/String;Landroid/os/Parcelable;ILcom/pelvizo/utilcode/util/CacheDiskUtils;)V";

			try {
				var __a = stackalloc JniArgumentValue [4];
				__a [0] = new JniArgumentValue (native_key);
				__a [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				__a [2] = new JniArgumentValue (saveTime);
				__a [3] = new JniArgumentValue ((cacheDiskUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDiskUtils).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __a);
			} finally {
				// The key reference is deleted, and the two wrappers are held until here.
				JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (value);
				GC.KeepAlive (cacheDiskUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='put' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='byte[]']]"
		[Register ("put", "(Ljava/lang/String;[B)V", "")]
		public static unsafe void Put (string? key, byte[]? value)
		{
			// The byte array is copied into a new Java array before the call, because a managed
			// byte[] has no Java peer.
			IntPtr native_key = JNIEnv.NewString (key);
			IntPtr native_value = JNIEnv.NewArray (value);
			const string __id = "put.(Ljava/lang/String;[B)V";
			try {
				var __a = stackalloc JniArgumentValue [2];
				__a [0] = new JniArgumentValue (native_key);
				// The slot holds the Java copy, not the managed array, so Java works on the copy
				// during the call.
				__a [1] = new JniArgumentValue (native_value);
				_members.StaticMethods.InvokeVoidMethod (__id, __a);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				// After the call, CopyArray writes the Java copy back into value, so the caller's
				// array shows any change Java made. Example: for {5, 6}, if Java leaves the bytes
				// alone, value is still {5, 6}. A null value skips this branch.
				if (value != null) {
					JNIEnv.CopyArray (native_value, value);
					JNIEnv.DeleteLocalRef (native_value);
				}
				GC.KeepAlive (value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='put' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='byte[]'] and parameter[3][@type='com.pelvizo.utilcode.util.CacheDiskUtils']]"
		[Register ("put", "(Ljava/lang/String;[BLcom/pelvizo/utilcode/util/CacheDiskUtils;)V", "")]
		public static unsafe void Put (string? key, byte[]? value, global::Com.Pelvizo.Utilcode.Util.CacheDiskUtils? cacheDiskUtils)
		{
			// Byte-array store with an instance. The array needs copy-back and deletion, while the
			// instance needs only KeepAlive.
			IntPtr native_key = JNIEnv.NewString (key);
			IntPtr native_value = JNIEnv.NewArray (value);
			const string __id = "put.(Ljava/lang/String;[BLcom/pelvizo/utilcode/util/CacheDiskUtils;)V";

			try {
				var __a = stackalloc JniArgumentValue [3];
				__a [0] = new JniArgumentValue (native_key);
				__a [1] = new JniArgumentValue (native_value);
				__a [2] = new JniArgumentValue ((cacheDiskUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDiskUtils).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __a);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				// Copy-back and deletion happen only when an array was supplied, and in finally,
				// so they run on both the normal and the exception path.
				if (value != null) {
					JNIEnv.CopyArray (native_value, value);
					JNIEnv.DeleteLocalRef (native_value);
				}
				GC.KeepAlive (value);
				GC.KeepAlive (cacheDiskUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='put' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='byte[]'] and parameter[3][@type='int']]"
		[Register ("put", "(Ljava/lang/String;[BI)V", "")]
		public static unsafe void Put (string? key, byte[]? value, int saveTime)
		{
			// Byte-array store with saveTime. The int slot needs no cleanup, unlike the array.
			IntPtr native_key = JNIEnv.NewString (key);
			IntPtr native_value = JNIEnv.NewArray (value);
			const string __id = "put.(Ljava/lang/String;[BI)V";
			try {
				var __a = stackalloc JniArgumentValue [3];
				__a [0] = new JniArgumentValue (native_key);
				__a [1] = new JniArgumentValue (native_value);
				__a [2] = new JniArgumentValue (saveTime);
				_members.StaticMethods.InvokeVoidMethod (__id, __a);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				// The same copy-back rule as the two-argument overload applies here.
				if (value != null) {
					JNIEnv.CopyArray (native_value, value);
					JNIEnv.DeleteLocalRef (native_value);
				}
				GC.KeepAlive (value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='put' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='byte[]'] and parameter[3][@type='int'] and parameter[4][@type='com.pelvizo.utilcode.util.CacheDiskUtils']]"
		[Register ("put", "(Ljava/lang/String;[BILcom/pelvizo/utilcode/util/CacheDiskUtils;)V", "")]
		public static unsafe void Put (string? key, byte[]? value, int saveTime, global::Com.Pelvizo.Utilcode.Util.CacheDiskUtils? cacheDiskUtils)
		{
			// Widest byte-array store: key, Java array copy, saveTime and instance fill four
			// slots.
			IntPtr native_key = JNIEnv.NewString (key);
			IntPtr native_value = JNIEnv.NewArray (value);
			const string __id = "put.(Ljava/lang/String;[BILcom/pelvizo/utilcode/util/CacheDiskUtils;)V";

			try {
				var __a = stackalloc JniArgumentValue [4];
				__a [0] = new JniArgumentValue (native_key);
				__a [1] = new JniArgumentValue (native_value);
				__a [2] = new JniArgumentValue (saveTime);
				__a [3] = new JniArgumentValue ((cacheDiskUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDiskUtils).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __a);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				// Three kinds of cleanup in one block: the key is deleted, the array is copied
				// back and deleted, and the wrappers are kept alive.
				if (value != null) {
					JNIEnv.CopyArray (native_value, value);
					JNIEnv.DeleteLocalRef (native_value);
				}
				GC.KeepAlive (value);
				GC.KeepAlive (cacheDiskUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='put' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.io.Serializable']]"
		[Register ("put", "(Ljava/lang/String;Ljava/io/Serializable;)V", "")]
		public static unsafe void Put (string? key, global::Java.IO.ISerializable? value)
		{
			// Serializable form of Put. ISerializable is cast to Java.Lang.Object to read its
			// handle, and null becomes IntPtr.Zero.
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "put.(Ljava/lang/String;Ljava/io/Serializable;)V";
			try {
				var __a = stackalloc JniArgumentValue [2];
				__a [0] = new JniArgumentValue (native_key);
				__a [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __a);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				// Keeps the serializable wrapper reachable until Java has used the handle.
				GC.KeepAlive (value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='put' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.io.Serializable'] and parameter[3][@type='com.pelvizo.utilcode.util.CacheDiskUtils']]"
		[Register ("put", "(Ljava/lang/String;Ljava/io/Serializable;Lcom/pelvizo/utilcode/util/CacheDiskUtils;)V", "")]
		public static unsafe void Put (string? key, global::Java.IO.ISerializable? value, global::Com.Pelvizo.Utilcode.Util.CacheDiskUtils? cacheDiskUtils)
		{
			// Adds an explicit instance after the serializable value.
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "put.(Ljava/lang/String;Ljava/io/Serializable;Lcom/pelvizo/utilcode/util/CacheDiskUtils;)V";

			try {
				var __a = stackalloc JniArgumentValue [3];
				__a [0] = new JniArgumentValue (native_key);
				__a [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				__a [2] = new JniArgumentValue ((cacheDiskUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDiskUtils).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __a);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				// Neither object argument is deleted, since both references belong to their
				// wrappers.
				GC.KeepAlive (value);
				GC.KeepAlive (cacheDiskUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='put' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.io.Serializable'] and parameter[3][@type='int']]"
		[Register ("put", "(Ljava/lang/String;Ljava/io/Serializable;I)V", "")]
		public static unsafe void Put (string? key, global::Java.IO.ISerializable? value, int saveTime)
		{
			// Serializable plus saveTime. The int is carried directly.
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "put.(Ljava/lang/String;Ljava/io/Serializable;I)V";
			try {
				var __a = stackalloc JniArgumentValue [3];
				__a [0] = new JniArgumentValue (native_key);
				__a [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				__a [2] = new JniArgumentValue (saveTime);
				_members.StaticMethods.InvokeVoidMethod (__id, __a);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='put' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.io.Serializable'] and parameter[3][@type='int'] and parameter[4][@type='com.pelvizo.utilcode.util.CacheDiskUtils']]"
		[Register ("put", "(Ljava/lang/String;Ljava/io/Serializable;ILcom/pelvizo/utilcode/util/CacheDiskUtils;)V", "")]
		public static unsafe void Put (string? key, global::Java.IO.ISerializable? value, int saveTime, global::Com.Pelvizo.Utilcode.Util.CacheDiskUtils? cacheDiskUtils)
		{
			// Four slots ordered as "String; Serializable; I; CacheDiskUtils;".
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "put.(Ljava/lang/String;Ljava/io/Serializable;ILcom/pelvizo/utilcode/util/CacheDiskUtils;)V";

			try {
				var __a = stackalloc JniArgumentValue [4];
				__a [0] = new JniArgumentValue (native_key);
				__a [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				__a [2] = new JniArgumentValue (saveTime);
				__a [3] = new JniArgumentValue ((cacheDiskUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDiskUtils).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __a);
			} finally {
				// Only the key's local reference is released, and the two wrappers are kept alive.
				JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (value);
				GC.KeepAlive (cacheDiskUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='put' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("put", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		public static unsafe void Put (string? key, string? value)
		{
			// Both key and value are turned into new Java strings, so this overload creates two
			// local references and takes no wrapper arguments.
			IntPtr native_key = JNIEnv.NewString (key);
			IntPtr native_value = JNIEnv.NewString (value);
			const string __id = "put.(Ljava/lang/String;Ljava/lang/String;)V";
			try {
				var __a = stackalloc JniArgumentValue [2];
				__a [0] = new JniArgumentValue (native_key);
				__a [1] = new JniArgumentValue (native_value);
				// The call returns nothing, and Java copies of both strings exist only for its
				// duration.
				_members.StaticMethods.InvokeVoidMethod (__id, __a);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				// Both string references are deleted. With no wrappers passed, no KeepAlive is
				// needed.
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='put' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='com.pelvizo.utilcode.util.CacheDiskUtils']]"
		[Register ("put", "(Ljava/lang/String;Ljava/lang/String;Lcom/pelvizo/utilcode/util/CacheDiskUtils;)V", "")]
		public static unsafe void Put (string? key, string? value, global::Com.Pelvizo.Utilcode.Util.CacheDiskUtils? cacheDiskUtils)
		{
			// String store with an instance. Two created strings are deleted and one wrapper is
			// kept alive.
			IntPtr native_key = JNIEnv.NewString (key);
			IntPtr native_value = JNIEnv.NewString (value);
			const string __id = "put.(Ljava/lang/String;Ljava/lang/String;Lcom/pelvizo/utilcode/util/CacheDiskUtils;)V";

			try {
				var __a = stackalloc JniArgumentValue [3];
				__a [0] = new JniArgumentValue (native_key);
				__a [1] = new JniArgumentValue (native_value);
				__a [2] = new JniArgumentValue ((cacheDiskUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDiskUtils).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __a);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				// The order of deletion is not significant, but both must run to avoid leaking
				// local references.
				JNIEnv.DeleteLocalRef (native_value);
				GC.KeepAlive (cacheDiskUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='put' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='int']]"
		[Register ("put", "(Ljava/lang/String;Ljava/lang/String;I)V", "")]
		public static unsafe void Put (string? key, string? value, int saveTime)
		{
			// String store with saveTime. Only the two strings need cleanup.
			IntPtr native_key = JNIEnv.NewString (key);
			IntPtr native_value = JNIEnv.NewString (value);
			const string __id = "put.(Ljava/lang/String;Ljava/lang/String;I)V";
			try {
				var __a = stackalloc JniArgumentValue [3];
				__a [0] = new JniArgumentValue (native_key);
				__a [1] = new JniArgumentValue (native_value);
				__a [2] = new JniArgumentValue (saveTime);
				_members.StaticMethods.InvokeVoidMethod (__id, __a);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='put' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='int'] and parameter[4][@type='com.pelvizo.utilcode.util.CacheDiskUtils']]"
		[Register ("put", "(Ljava/lang/String;Ljava/lang/String;ILcom/pelvizo/utilcode/util/CacheDiskUtils;)V", "")]
		public static unsafe void Put (string? key, string? value, int saveTime, global::Com.Pelvizo.Utilcode.Util.CacheDiskUtils? cacheDiskUtils)
		{
			// Widest string store: two Java strings, the int and the instance handle.
			IntPtr native_key = JNIEnv.NewString (key);
			IntPtr native_value = JNIEnv.NewString (value);
			const string __id = "put.(Ljava/lang/String;Ljava/lang/String;ILcom/pelvizo/utilcode/util/CacheDiskUtils;)V";

			try {
				var __a = stackalloc JniArgumentValue [4];
				__a [0] = new JniArgumentValue (native_key);
				__a [1] = new JniArgumentValue (native_value);
				__a [2] = new JniArgumentValue (saveTime);
				__a [3] = new JniArgumentValue ((cacheDiskUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDiskUtils).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __a);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				// Deletes the value string and keeps the instance alive for the whole call.
				JNIEnv.DeleteLocalRef (native_value);
				GC.KeepAlive (cacheDiskUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='put' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.json.JSONArray']]"
		[Register ("put", "(Ljava/lang/String;Lorg/json/JSONArray;)V", "")]
		public static unsafe void Put (string? key, global::Org.Json.JSONArray? value)
		{
			// JSONArray form of Put. The array is passed by handle, so Java receives the caller's
			// own JSONArray object.
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "put.(Ljava/lang/String;Lorg/json/JSONArray;)V";
			try {
				var __a = stackalloc JniArgumentValue [2];
				__a [0] = new JniArgumentValue (native_key);
				__a [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __a);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				// Keeps the JSONArray wrapper alive for the duration of the call.
				GC.KeepAlive (value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='put' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.json.JSONArray'] and parameter[3][@type='com.pelvizo.utilcode.util.CacheDiskUtils']]"
		[Register ("put", "(Ljava/lang/String;Lorg/json/JSONArray;Lcom/pelvizo/utilcode/util/CacheDiskUtils;)V", "")]
		public static unsafe void Put (string? key, global::Org.Json.JSONArray? value, global::Com.Pelvizo.Utilcode.Util.CacheDiskUtils? cacheDiskUtils)
		{
			// Adds the instance argument as the third slot.
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "put.(Ljava/lang/String;Lorg/json/JSONArray;Lcom/pelvizo/utilcode/util/CacheDiskUtils;)V";

			try {
				var __a = stackalloc JniArgumentValue [3];
				__a [0] = new JniArgumentValue (native_key);
				__a [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				__a [2] = new JniArgumentValue ((cacheDiskUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDiskUtils).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __a);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				// Both object wrappers are held to this point, and only the key is deleted.
				GC.KeepAlive (value);
				GC.KeepAlive (cacheDiskUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='put' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.json.JSONArray'] and parameter[3][@type='int']]"
		[Register ("put", "(Ljava/lang/String;Lorg/json/JSONArray;I)V", "")]
		public static unsafe void Put (string? key, global::Org.Json.JSONArray? value, int saveTime)
		{
			// JSONArray plus saveTime. The int goes straight into its slot.
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "put.(Ljava/lang/String;Lorg/json/JSONArray;I)V";
			try {
				var __a = stackalloc JniArgumentValue [3];
				__a [0] = new JniArgumentValue (native_key);
				__a [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				__a [2] = new JniArgumentValue (saveTime);
				_members.StaticMethods.InvokeVoidMethod (__id, __a);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='put' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.json.JSONArray'] and parameter[3][@type='int'] and parameter[4][@type='com.pelvizo.utilcode.util.CacheDiskUtils']]"
		[Register ("put", "(Ljava/lang/String;Lorg/json/JSONArray;ILcom/pelvizo/utilcode/util/CacheDiskUtils;)V", "")]
		public static unsafe void Put (string? key, global::Org.Json.JSONArray? value, int saveTime, global::Com.Pelvizo.Utilcode.Util.CacheDiskUtils? cacheDiskUtils)
		{
			// Four-slot JSONArray store in signature order.
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "put.(Ljava/lang/String;Lorg/json/JSONArray;ILcom/pelvizo/utilcode/util/CacheDiskUtils;)V";

			try {
				var __a = stackalloc JniArgumentValue [4];
				__a [0] = new JniArgumentValue (native_key);
				__a [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				__a [2] = new JniArgumentValue (saveTime);
				__a [3] = new JniArgumentValue ((cacheDiskUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDiskUtils).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __a);
			} finally {
				// The key reference is released, and the value and instance wrappers are kept
				// alive.
				JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (value);
				GC.KeepAlive (cacheDiskUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='put' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.json.JSONObject']]"
		[Register ("put", "(Ljava/lang/String;Lorg/json/JSONObject;)V", "")]
		public static unsafe void Put (string? key, global::Org.Json.JSONObject? value)
		{
			// JSONObject form of Put, passed by handle like the JSONArray form.
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "put.(Ljava/lang/String;Lorg/json/JSONObject;)V";
			try {
				var __a = stackalloc JniArgumentValue [2];
				__a [0] = new JniArgumentValue (native_key);
				__a [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __a);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				// The JSONObject wrapper is kept alive, and no reference is deleted for it.
				GC.KeepAlive (value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='put' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.json.JSONObject'] and parameter[3][@type='com.pelvizo.utilcode.util.CacheDiskUtils']]"
		[Register ("put", "(Ljava/lang/String;Lorg/json/JSONObject;Lcom/pelvizo/utilcode/util/CacheDiskUtils;)V", "")]
		public static unsafe void Put (string? key, global::Org.Json.JSONObject? value, global::Com.Pelvizo.Utilcode.Util.CacheDiskUtils? cacheDiskUtils)
		{
			// Adds an explicit instance after the JSONObject.
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "put.(Ljava/lang/String;Lorg/json/JSONObject;Lcom/pelvizo/utilcode/util/CacheDiskUtils;)V";

			try {
				var __a = stackalloc JniArgumentValue [3];
				__a [0] = new JniArgumentValue (native_key);
				__a [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				__a [2] = new JniArgumentValue ((cacheDiskUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDiskUtils).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __a);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				// Keeps both wrappers reachable until the Java call has returned.
				GC.KeepAlive (value);
				GC.KeepAlive (cacheDiskUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='put' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.json.JSONObject'] and parameter[3][@type='int']]"
		[Register ("put", "(Ljava/lang/String;Lorg/json/JSONObject;I)V", "")]
		public static unsafe void Put (string? key, global::Org.Json.JSONObject? value, int saveTime)
		{
			// JSONObject plus saveTime as a plain int slot.
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "put.(Ljava/lang/String;Lorg/json/JSONObject;I)V";
			try {
				var __a = stackalloc JniArgumentValue [3];
				__a [0] = new JniArgumentValue (native_key);
				__a [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				__a [2] = new JniArgumentValue (saveTime);
				_members.StaticMethods.InvokeVoidMethod (__id, __a);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='put' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.json.JSONObject'] and parameter[3][@type='int'] and parameter[4][@type='com.pelvizo.utilcode.util.CacheDiskUtils']]"
		[Register ("put", "(Ljava/lang/String;Lorg/json/JSONObject;ILcom/pelvizo/utilcode/util/CacheDiskUtils;)V", "")]
		public static unsafe void Put (string? key, global::Org.Json.JSONObject? value, int saveTime, global::Com.Pelvizo.Utilcode.Util.CacheDiskUtils? cacheDiskUtils)
		{
			// Widest JSONObject store: key, value, saveTime and instance.
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "put.(Ljava/lang/String;Lorg/json/JSONObject;ILcom/pelvizo/utilcode/util/CacheDiskUtils;)V";

			try {
				var __a = stackalloc JniArgumentValue [4];
				__a [0] = new JniArgumentValue (native_key);
				__a [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				__a [2] = new JniArgumentValue (saveTime);
				__a [3] = new JniArgumentValue ((cacheDiskUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDiskUtils).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __a);
			} finally {
				// Only native_key was created here and is deleted. The rest are kept alive.
				JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (value);
				GC.KeepAlive (cacheDiskUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='remove' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("remove", "(Ljava/lang/String;)Z", "")]
		public static unsafe bool Remove (string? key)
		{
			// Removes by key. Z returns a Java boolean whose meaning, such as whether an entry
			// existed, is set by the Java method.
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "remove.(Ljava/lang/String;)Z";
			try {
				var __a = stackalloc JniArgumentValue [1];
				__a [0] = new JniArgumentValue (native_key);
				// The bool is returned from inside try, and the finally block still deletes the
				// key reference afterwards.
				return _members.StaticMethods.InvokeBooleanMethod (__id, __a);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='remove' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.pelvizo.utilcode.util.CacheDiskUtils']]"
		[Register ("remove", "(Ljava/lang/String;Lcom/pelvizo/utilcode/util/CacheDiskUtils;)Z", "")]
		public static unsafe bool Remove (string? key, global::Com.Pelvizo.Utilcode.Util.CacheDiskUtils? cacheDiskUtils)
		{
			// Instance-taking form of Remove. The signature picks the two-parameter Java overload.
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "remove.(Ljava/lang/String;Lcom/pelvizo/utilcode/util/CacheDiskUtils;)Z";

			try {
				var __a = stackalloc JniArgumentValue [2];
				__a [0] = new JniArgumentValue (native_key);
				__a [1] = new JniArgumentValue ((cacheDiskUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDiskUtils).Handle);
				// The boolean result passes through unchanged.
				return _members.StaticMethods.InvokeBooleanMethod (__id, __a);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (cacheDiskUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskStaticUtils']/method[@name='setDefaultCacheDiskUtils' and count(parameter)=1 and parameter[1][@type='com.pelvizo.utilcode.util.CacheDiskUtils']]"
		[Register ("setDefaultCacheDiskUtils", "(Lcom/pelvizo/utilcode/util/CacheDiskUtils;)V", "")]
		public static unsafe void SetDefaultCacheDiskUtils (global::Com.Pelvizo.Utilcode.Util.CacheDiskUtils? cacheDiskUtils)
		{
			// Passes the instance, or null as IntPtr.Zero, to a Java static setter that returns
			// nothing.
			const string __id = "setDefaultCacheDiskUtils.(Lcom/pelvizo/utilcode/util/CacheDiskUtils;)V";

			try {
				var __a = stackalloc JniArgumentValue [1];
				// The cast reads the wrapper's own handle, and no new reference is created.
				__a [0] = new JniArgumentValue ((cacheDiskUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDiskUtils).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __a);
			} finally {
				// KeepAlive covers only this call. Whether Java keeps a reference of its own
				// afterwards is decided in Java.
				GC.KeepAlive (cacheDiskUtils);
			}
		}

	}
}
