/*
 * Gives C# code access to a Java class's static key-value operations by passing each call through
 * JNI to the Java static method with the same name and signature. Each wrapper turns its arguments
 * into JNI values: strings and byte arrays become new local references, Java-backed objects pass
 * their existing handle, and managed nulls become a zero handle. It then invokes the method
 * through the shared _members table and turns the result back into a managed object or primitive.
 * Local references a wrapper creates are released in finally blocks, and GC.KeepAlive keeps
 * managed peers reachable until the Java call returns. Overloads that take a CacheDoubleUtils pass
 * it as the last argument; the others leave the choice of instance to the Java method.
 */
using System;
using System.ComponentModel;
using Android.Runtime;
using Java.Interop;

namespace Com.Pelvizo.Utilcode.Util
{
	/// <summary>
	/// Links this managed type to the existing Java class of the same name. Because
	/// DoNotGenerateAcw is set, no Java-side wrapper class is produced for it, so every instance
	/// refers directly to that Java class.
	/// </summary>
	[global::Android.Runtime.Register ("com/pelvizo/utilcode/util/CacheDoubleStaticUtils", DoNotGenerateAcw=true)]
	public sealed class CacheDoubleStaticUtils : global::Java.Lang.Object {
		/// <summary>
		/// Raw JNI jclass handle, read on each access from the shared _members table. Callers do
		/// not own this handle and must not delete it, because the table keeps using the same class
		/// reference for every method lookup.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>Gets the members associated with this Android type.</summary>
		[global::System.Diagnostics.DebuggerBrowsable ( global::System.Diagnostics.DebuggerBrowsableState.Never ), EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Returns the same static _members instance that every static call below uses.
			// Instance-level and static lookups therefore share one cache of method IDs keyed by
			// "name.signature" strings.
			get { return _members; }
		}

		/// <summary>Gets the JNI <c>jclass</c> reference for the managed peer type.</summary>
		[global::System.Diagnostics.DebuggerBrowsable ( global::System.Diagnostics.DebuggerBrowsableState.Never ), EditorBrowsable (EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// The runtime compares against this class handle when deciding how far virtual
			// dispatch reaches. The type is sealed and wraps the Java class directly, so this is
			// the same handle class_ref returns.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>Gets the <see cref="global::System.Type" /> for <see cref="P:Com.Pelvizo.Utilcode.Util.CacheDoubleStaticUtils.ThresholdClass" />.</summary>
		[global::System.Diagnostics.DebuggerBrowsable ( global::System.Diagnostics.DebuggerBrowsableState.Never ), EditorBrowsable (EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			// Managed-side partner of ThresholdClass. Both are read from _members, so the JNI
			// class and the managed type they report always belong to the same registered pair.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists instead of creating one. The runtime passes the
		/// raw reference, and transfer says whether the new peer takes over that reference (and
		/// later deletes it) or leaves its owner unchanged.
		/// </summary>
		internal CacheDoubleStaticUtils (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/constructor[@name='CacheDoubleStaticUtils' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe CacheDoubleStaticUtils () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base call above passes a zero handle, so Handle is normally still zero here. It
			// is nonzero only if the peer was already bound to a Java instance by that point, and
			// creating a second Java object would then leave two objects for one peer, so the
			// constructor returns early.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// Allocates a Java object for the no-argument "()V" constructor. The class is sealed,
			// so GetType() is always CacheDoubleStaticUtils and the Java class registered for it
			// is the one allocated.
			global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
			// Binds the peer to the new Java reference before the constructor runs.
			// TransferLocalRef hands the local reference from the allocation step to the peer,
			// which manages it from then on, so this method must not delete it.
			SetHandle (__result.Handle, JniHandleOwnership.TransferLocalRef);
			// Runs the Java constructor on the object allocated above. It has to come after
			// SetHandle so that any call back into managed code during construction finds this
			// peer already linked to its Java object.
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='getCacheDiskCount' and count(parameter)=0]"
		public static unsafe int CacheDiskCount {
			// Calls the Java static getter with signature "()I" on every read, and nothing is
			// cached on the managed side. Two reads can therefore return different values if the
			// Java state changes between them.
			[global::Android.Runtime.Register ("getCacheDiskCount", "()I", "")]
			get {
				// The lookup key is the Java method name and the JNI signature joined by a dot. If
				// either part stops matching the Java class, the method lookup fails on the first
				// call, not when the type loads. A null argument array is passed because the
				// signature has no parameters.
				return _members.StaticMethods.InvokeInt32Method ("getCacheDiskCount.()I", null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='getCacheDiskSize' and count(parameter)=0]"
		public static unsafe long CacheDiskSize {
			// Follows the same pattern as the count getters, but the JNI return type is J, a
			// 64-bit Java long. That is why the property is long and InvokeInt64Method is used; an
			// Int32 invoker would not match the signature.
			[global::Android.Runtime.Register ("getCacheDiskSize", "()J", "")]
			get {
				return _members.StaticMethods.InvokeInt64Method ("getCacheDiskSize.()J", null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='getCacheMemoryCount' and count(parameter)=0]"
		public static unsafe int CacheMemoryCount {
			// Another no-argument "()I" getter. The disk and memory counts come from separate Java
			// methods, so reading both makes two independent calls and gives no single consistent
			// snapshot.
			[global::Android.Runtime.Register ("getCacheMemoryCount", "()I", "")]
			get {
				return _members.StaticMethods.InvokeInt32Method ("getCacheMemoryCount.()I", null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='clear' and count(parameter)=0]"
		[global::Android.Runtime.Register ("clear", "()V", "")]
		public static unsafe void Clear ()
		{
			// Overload without an instance argument: the argument pointer is null because "()V"
			// declares no parameters. Which instance's data is cleared is decided entirely by the
			// Java method.
			_members.StaticMethods.InvokeVoidMethod ("clear.()V", null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='clear' and count(parameter)=1 and parameter[1][@type='com.pelvizo.utilcode.util.CacheDoubleUtils']]"
		[global::Android.Runtime.Register ("clear", "(Lcom/pelvizo/utilcode/util/CacheDoubleUtils;)V", "")]
		public static unsafe void Clear (global::Com.Pelvizo.Utilcode.Util.CacheDoubleUtils? cacheDoubleUtils)
		{
			// The try block exists for its finally: GC.KeepAlive must run after the JNI call even
			// if the Java method throws. Otherwise the managed peer could be collected, and its
			// handle released, while Java is still using the raw handle copied into __args.
			try {
				// stackalloc puts the argument buffer on the stack, so no heap allocation is made
				// per call. Its length, here 1, must equal the number of parameters in the JNI
				// signature; a larger count in the signature would make the call read past the
				// buffer.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null managed argument becomes IntPtr.Zero, which Java receives as a null
				// reference. Otherwise the peer's own handle is passed, no new local reference is
				// created, and the finally has nothing to delete for this argument.
				__args [0] = new JniArgumentValue ((cacheDoubleUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDoubleUtils).Handle);
				_members.StaticMethods.InvokeVoidMethod ("clear.(Lcom/pelvizo/utilcode/util/CacheDoubleUtils;)V", __args);
			} finally {
				GC.KeepAlive (cacheDoubleUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='getBitmap' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getBitmap", "(Ljava/lang/String;)Landroid/graphics/Bitmap;", "")]
		public static unsafe global::Android.Graphics.Bitmap? GetBitmap (string? key)
		{
			// The key becomes a new Java string local reference. It is created before the try, so
			// the finally runs only once the reference exists, and the finally deletes it because
			// local references otherwise stay allocated and count against the JNI local reference
			// limit.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_key);
				// InvokeObjectMethod returns a local reference to the Java result. The signature
				// ends in Landroid/graphics/Bitmap;, so the object is a Bitmap or null.
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("getBitmap.(Ljava/lang/String;)Landroid/graphics/Bitmap;", __args);
				// GetObject takes over the local reference (TransferLocalRef) and returns the
				// managed Bitmap peer, reusing one already registered for that Java object. A zero
				// handle yields null, which is why the return type is nullable.
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='getBitmap' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.graphics.Bitmap']]"
		[global::Android.Runtime.Register ("getBitmap", "(Ljava/lang/String;Landroid/graphics/Bitmap;)Landroid/graphics/Bitmap;", "")]
		public static unsafe global::Android.Graphics.Bitmap? GetBitmap (string? key, global::Android.Graphics.Bitmap? defaultValue)
		{
			// Passes the caller's default Bitmap as the second JNI argument; when Java returns it
			// instead of a stored value is decided by the Java method. If Java returns that same
			// object, GetObject can hand back the very peer passed in rather than a new wrapper.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue ((defaultValue == null) ? IntPtr.Zero : ((global::Java.Lang.Object) defaultValue).Handle);
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("getBitmap.(Ljava/lang/String;Landroid/graphics/Bitmap;)Landroid/graphics/Bitmap;", __args);
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				// KeepAlive comes after the JNI call so defaultValue stays reachable for all of
				// it. Its handle belongs to the peer, so only native_key is deleted here.
				GC.KeepAlive (defaultValue);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='getBitmap' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.graphics.Bitmap'] and parameter[3][@type='com.pelvizo.utilcode.util.CacheDoubleUtils']]"
		[global::Android.Runtime.Register ("getBitmap", "(Ljava/lang/String;Landroid/graphics/Bitmap;Lcom/pelvizo/utilcode/util/CacheDoubleUtils;)Landroid/graphics/Bitmap;", "")]
		public static unsafe global::Android.Graphics.Bitmap? GetBitmap (string? key, global::Android.Graphics.Bitmap? defaultValue, global::Com.Pelvizo.Utilcode.Util.CacheDoubleUtils? cacheDoubleUtils)
		{
			// Full overload with key, default and an explicit CacheDoubleUtils. The slots are 0
			// key, 1 default, 2 instance, in the same order as the types in the signature string.
			// Each object argument maps null to a zero handle on its own, so either can be left
			// out independently.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue ((defaultValue == null) ? IntPtr.Zero : ((global::Java.Lang.Object) defaultValue).Handle);
				// Reads the instance's handle directly, with no extra local reference. The peer
				// must stay alive until the call ends, which the matching KeepAlive below ensures.
				__args [2] = new JniArgumentValue ((cacheDoubleUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDoubleUtils).Handle);
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("getBitmap.(Ljava/lang/String;Landroid/graphics/Bitmap;Lcom/pelvizo/utilcode/util/CacheDoubleUtils;)Landroid/graphics/Bitmap;", __args);
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (defaultValue);
				// Each peer gets its own KeepAlive, because either could otherwise become
				// unreachable as soon as its Handle had been copied into __args.
				GC.KeepAlive (cacheDoubleUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='getBitmap' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.pelvizo.utilcode.util.CacheDoubleUtils']]"
		[global::Android.Runtime.Register ("getBitmap", "(Ljava/lang/String;Lcom/pelvizo/utilcode/util/CacheDoubleUtils;)Landroid/graphics/Bitmap;", "")]
		public static unsafe global::Android.Graphics.Bitmap? GetBitmap (string? key, global::Com.Pelvizo.Utilcode.Util.CacheDoubleUtils? cacheDoubleUtils)
		{
			// Overload without a default: slot 1 holds the instance, not a Bitmap, so it resolves
			// to a different Java method from the (key, defaultValue) form. In C#, a literal null
			// as the second argument is ambiguous between these two overloads and needs a cast to
			// pick one.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue ((cacheDoubleUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDoubleUtils).Handle);
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("getBitmap.(Ljava/lang/String;Lcom/pelvizo/utilcode/util/CacheDoubleUtils;)Landroid/graphics/Bitmap;", __args);
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (cacheDoubleUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='getBytes' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getBytes", "(Ljava/lang/String;)[B", "")]
		public static unsafe byte[]? GetBytes (string? key)
		{
			// Byte-array read with only a key. Only the key needs converting before the call, so
			// the finally has just one reference to delete.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_key);
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("getBytes.(Ljava/lang/String;)[B", __args);
				// GetArray takes over the returned local reference and copies the Java byte[] into
				// a new managed array; for example, a 3-element Java array becomes a fresh
				// byte[3]. Later changes to either array do not affect the other, and the nullable
				// cast allows for a null Java result.
				return (byte[]?) global::Android.Runtime.JNIEnv.GetArray (__result.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='getBytes' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='byte[]']]"
		[global::Android.Runtime.Register ("getBytes", "(Ljava/lang/String;[B)[B", "")]
		public static unsafe byte[]? GetBytes (string? key, byte[]? defaultValue)
		{
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			// NewArray copies the managed default into a new Java byte[] local reference before
			// the call, because Java cannot read the managed array's memory directly.
			IntPtr native_defaultValue = global::Android.Runtime.JNIEnv.NewArray (defaultValue);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue (native_defaultValue);
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("getBytes.(Ljava/lang/String;[B)[B", __args);
				return (byte[]?) global::Android.Runtime.JNIEnv.GetArray (__result.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				// The copy-back and delete run only for a non-null default. CopyArray writes the
				// Java array's current contents back into defaultValue, so if the Java method
				// changed element 0 of a {1,2,3} default to 9, the caller's array ends as {9,2,3}.
				// The returned array is a separate managed copy either way.
				if (defaultValue != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_defaultValue, defaultValue);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_defaultValue);
				}
				GC.KeepAlive (defaultValue);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='getBytes' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='byte[]'] and parameter[3][@type='com.pelvizo.utilcode.util.CacheDoubleUtils']]"
		[global::Android.Runtime.Register ("getBytes", "(Ljava/lang/String;[BLcom/pelvizo/utilcode/util/CacheDoubleUtils;)[B", "")]
		public static unsafe byte[]? GetBytes (string? key, byte[]? defaultValue, global::Com.Pelvizo.Utilcode.Util.CacheDoubleUtils? cacheDoubleUtils)
		{
			// Combines a byte[] default, which is copied in and back, with an instance handle,
			// which is passed as is. Only the key and the array get native copies, so only they
			// are deleted in the finally.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			IntPtr native_defaultValue = global::Android.Runtime.JNIEnv.NewArray (defaultValue);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue (native_defaultValue);
				__args [2] = new JniArgumentValue ((cacheDoubleUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDoubleUtils).Handle);
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("getBytes.(Ljava/lang/String;[BLcom/pelvizo/utilcode/util/CacheDoubleUtils;)[B", __args);
				return (byte[]?) global::Android.Runtime.JNIEnv.GetArray (__result.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				if (defaultValue != null) {
					// The copy-back has to come before DeleteLocalRef: once the local reference is
					// deleted, the Java array's contents can no longer be read from here.
					global::Android.Runtime.JNIEnv.CopyArray (native_defaultValue, defaultValue);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_defaultValue);
				}
				GC.KeepAlive (defaultValue);
				GC.KeepAlive (cacheDoubleUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='getBytes' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.pelvizo.utilcode.util.CacheDoubleUtils']]"
		[global::Android.Runtime.Register ("getBytes", "(Ljava/lang/String;Lcom/pelvizo/utilcode/util/CacheDoubleUtils;)[B", "")]
		public static unsafe byte[]? GetBytes (string? key, global::Com.Pelvizo.Utilcode.Util.CacheDoubleUtils? cacheDoubleUtils)
		{
			// No default here, so no Java array is created before the call. A literal null second
			// argument is ambiguous between this overload and the byte[] one, as with the Bitmap
			// overloads.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue ((cacheDoubleUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDoubleUtils).Handle);
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("getBytes.(Ljava/lang/String;Lcom/pelvizo/utilcode/util/CacheDoubleUtils;)[B", __args);
				// Same conversion as the other byte readers: the Java array is copied into a new
				// managed byte[] and its local reference is released by GetArray.
				return (byte[]?) global::Android.Runtime.JNIEnv.GetArray (__result.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (cacheDoubleUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='getCacheDiskCount' and count(parameter)=1 and parameter[1][@type='com.pelvizo.utilcode.util.CacheDoubleUtils']]"
		[global::Android.Runtime.Register ("getCacheDiskCount", "(Lcom/pelvizo/utilcode/util/CacheDoubleUtils;)I", "")]
		public static unsafe int GetCacheDiskCount (global::Com.Pelvizo.Utilcode.Util.CacheDoubleUtils? cacheDoubleUtils)
		{
			// Method form of CacheDiskCount that names the instance to query. A null argument
			// reaches Java as null, and the wrapper does not route that case to the no-argument
			// property.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((cacheDoubleUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDoubleUtils).Handle);
				// The int comes back by value, so there is no result reference to release; the
				// finally only has to keep the instance alive.
				return _members.StaticMethods.InvokeInt32Method ("getCacheDiskCount.(Lcom/pelvizo/utilcode/util/CacheDoubleUtils;)I", __args);
			} finally {
				GC.KeepAlive (cacheDoubleUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='getCacheDiskSize' and count(parameter)=1 and parameter[1][@type='com.pelvizo.utilcode.util.CacheDoubleUtils']]"
		[global::Android.Runtime.Register ("getCacheDiskSize", "(Lcom/pelvizo/utilcode/util/CacheDoubleUtils;)J", "")]
		public static unsafe long GetCacheDiskSize (global::Com.Pelvizo.Utilcode.Util.CacheDoubleUtils? cacheDoubleUtils)
		{
			// 64-bit counterpart that takes an instance. It uses InvokeInt64Method to match the J
			// return type, so values above 2,147,483,647 arrive intact instead of being cut down
			// as an int would be.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((cacheDoubleUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDoubleUtils).Handle);
				return _members.StaticMethods.InvokeInt64Method ("getCacheDiskSize.(Lcom/pelvizo/utilcode/util/CacheDoubleUtils;)J", __args);
			} finally {
				GC.KeepAlive (cacheDoubleUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='getCacheMemoryCount' and count(parameter)=1 and parameter[1][@type='com.pelvizo.utilcode.util.CacheDoubleUtils']]"
		[global::Android.Runtime.Register ("getCacheMemoryCount", "(Lcom/pelvizo/utilcode/util/CacheDoubleUtils;)I", "")]
		public static unsafe int GetCacheMemoryCount (global::Com.Pelvizo.Utilcode.Util.CacheDoubleUtils? cacheDoubleUtils)
		{
			// Instance-taking form of CacheMemoryCount. Like the other counts, it is a single Java
			// call with no managed-side caching.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((cacheDoubleUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDoubleUtils).Handle);
				return _members.StaticMethods.InvokeInt32Method ("getCacheMemoryCount.(Lcom/pelvizo/utilcode/util/CacheDoubleUtils;)I", __args);
			} finally {
				GC.KeepAlive (cacheDoubleUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='getDrawable' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getDrawable", "(Ljava/lang/String;)Landroid/graphics/drawable/Drawable;", "")]
		public static unsafe global::Android.Graphics.Drawables.Drawable? GetDrawable (string? key)
		{
			// Drawable read with only a key. The declared Java return type is Drawable, so the
			// result is wrapped as a Drawable peer, and a zero handle from Java becomes null.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_key);
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("getDrawable.(Ljava/lang/String;)Landroid/graphics/drawable/Drawable;", __args);
				// Transfers the returned local reference to the wrapper, so this method releases
				// nothing for the result; only the key reference is deleted below.
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.Drawable> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='getDrawable' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.graphics.drawable.Drawable']]"
		[global::Android.Runtime.Register ("getDrawable", "(Ljava/lang/String;Landroid/graphics/drawable/Drawable;)Landroid/graphics/drawable/Drawable;", "")]
		public static unsafe global::Android.Graphics.Drawables.Drawable? GetDrawable (string? key, global::Android.Graphics.Drawables.Drawable? defaultValue)
		{
			// Forwards a default Drawable by its handle; no copy of the drawable is made on either
			// side of the call. A null default reaches Java as null.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue ((defaultValue == null) ? IntPtr.Zero : ((global::Java.Lang.Object) defaultValue).Handle);
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("getDrawable.(Ljava/lang/String;Landroid/graphics/drawable/Drawable;)Landroid/graphics/drawable/Drawable;", __args);
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.Drawable> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				// Keeps the default's peer reachable until the call has finished, since Java was
				// handed only its raw handle.
				GC.KeepAlive (defaultValue);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='getDrawable' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.graphics.drawable.Drawable'] and parameter[3][@type='com.pelvizo.utilcode.util.CacheDoubleUtils']]"
		[global::Android.Runtime.Register ("getDrawable", "(Ljava/lang/String;Landroid/graphics/drawable/Drawable;Lcom/pelvizo/utilcode/util/CacheDoubleUtils;)Landroid/graphics/drawable/Drawable;", "")]
		public static unsafe global::Android.Graphics.Drawables.Drawable? GetDrawable (string? key, global::Android.Graphics.Drawables.Drawable? defaultValue, global::Com.Pelvizo.Utilcode.Util.CacheDoubleUtils? cacheDoubleUtils)
		{
			// Three-argument Drawable read; the slots are key, default, instance. Neither object
			// argument creates a new local reference, so native_key is the only thing deleted.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue ((defaultValue == null) ? IntPtr.Zero : ((global::Java.Lang.Object) defaultValue).Handle);
				__args [2] = new JniArgumentValue ((cacheDoubleUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDoubleUtils).Handle);
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("getDrawable.(Ljava/lang/String;Landroid/graphics/drawable/Drawable;Lcom/pelvizo/utilcode/util/CacheDoubleUtils;)Landroid/graphics/drawable/Drawable;", __args);
				// If Java returns the default object unchanged, the existing managed peer can be
				// returned rather than a new wrapper, so identity comparisons with defaultValue
				// can succeed.
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.Drawable> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (defaultValue);
				GC.KeepAlive (cacheDoubleUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='getDrawable' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.pelvizo.utilcode.util.CacheDoubleUtils']]"
		[global::Android.Runtime.Register ("getDrawable", "(Ljava/lang/String;Lcom/pelvizo/utilcode/util/CacheDoubleUtils;)Landroid/graphics/drawable/Drawable;", "")]
		public static unsafe global::Android.Graphics.Drawables.Drawable? GetDrawable (string? key, global::Com.Pelvizo.Utilcode.Util.CacheDoubleUtils? cacheDoubleUtils)
		{
			// Drawable read with an instance and no default. A bare null second argument would
			// also match the (key, defaultValue) overload, so callers must cast it.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue ((cacheDoubleUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDoubleUtils).Handle);
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("getDrawable.(Ljava/lang/String;Lcom/pelvizo/utilcode/util/CacheDoubleUtils;)Landroid/graphics/drawable/Drawable;", __args);
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.Drawable> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (cacheDoubleUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='getJSONArray' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getJSONArray", "(Ljava/lang/String;)Lorg/json/JSONArray;", "")]
		public static unsafe global::Org.Json.JSONArray? GetJSONArray (string? key)
		{
			// JSONArray read with only a key. The result is a peer for the Java org.json object
			// itself, not a parsed .NET copy, so changes made through it act on the Java object.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_key);
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("getJSONArray.(Ljava/lang/String;)Lorg/json/JSONArray;", __args);
				// GetObject returns null for a zero handle; otherwise it returns a JSONArray
				// wrapper that owns the transferred reference.
				return global::Java.Lang.Object.GetObject<global::Org.Json.JSONArray> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='getJSONArray' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.pelvizo.utilcode.util.CacheDoubleUtils']]"
		[global::Android.Runtime.Register ("getJSONArray", "(Ljava/lang/String;Lcom/pelvizo/utilcode/util/CacheDoubleUtils;)Lorg/json/JSONArray;", "")]
		public static unsafe global::Org.Json.JSONArray? GetJSONArray (string? key, global::Com.Pelvizo.Utilcode.Util.CacheDoubleUtils? cacheDoubleUtils)
		{
			// Key-and-instance JSONArray read; only the key is converted to a new reference, and
			// the instance is passed by its handle.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue ((cacheDoubleUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDoubleUtils).Handle);
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("getJSONArray.(Ljava/lang/String;Lcom/pelvizo/utilcode/util/CacheDoubleUtils;)Lorg/json/JSONArray;", __args);
				return global::Java.Lang.Object.GetObject<global::Org.Json.JSONArray> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (cacheDoubleUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='getJSONArray' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.json.JSONArray']]"
		[global::Android.Runtime.Register ("getJSONArray", "(Ljava/lang/String;Lorg/json/JSONArray;)Lorg/json/JSONArray;", "")]
		public static unsafe global::Org.Json.JSONArray? GetJSONArray (string? key, global::Org.Json.JSONArray? defaultValue)
		{
			// Default-value JSONArray read. The default travels by handle, so whatever Java does
			// to it also affects the managed object the caller holds.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue ((defaultValue == null) ? IntPtr.Zero : ((global::Java.Lang.Object) defaultValue).Handle);
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("getJSONArray.(Ljava/lang/String;Lorg/json/JSONArray;)Lorg/json/JSONArray;", __args);
				return global::Java.Lang.Object.GetObject<global::Org.Json.JSONArray> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				// Holds the default's peer alive through the Java call, as with the other
				// handle-passed arguments.
				GC.KeepAlive (defaultValue);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='getJSONArray' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.json.JSONArray'] and parameter[3][@type='com.pelvizo.utilcode.util.CacheDoubleUtils']]"
		[global::Android.Runtime.Register ("getJSONArray", "(Ljava/lang/String;Lorg/json/JSONArray;Lcom/pelvizo/utilcode/util/CacheDoubleUtils;)Lorg/json/JSONArray;", "")]
		public static unsafe global::Org.Json.JSONArray? GetJSONArray (string? key, global::Org.Json.JSONArray? defaultValue, global::Com.Pelvizo.Utilcode.Util.CacheDoubleUtils? cacheDoubleUtils)
		{
			// Full JSONArray overload; its argument order matches the signature: key, default
			// array, then instance.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue ((defaultValue == null) ? IntPtr.Zero : ((global::Java.Lang.Object) defaultValue).Handle);
				__args [2] = new JniArgumentValue ((cacheDoubleUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDoubleUtils).Handle);
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("getJSONArray.(Ljava/lang/String;Lorg/json/JSONArray;Lcom/pelvizo/utilcode/util/CacheDoubleUtils;)Lorg/json/JSONArray;", __args);
				return global::Java.Lang.Object.GetObject<global::Org.Json.JSONArray> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (defaultValue);
				// Two KeepAlive calls, one per peer whose raw handle went into the argument
				// buffer.
				GC.KeepAlive (cacheDoubleUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='getJSONObject' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getJSONObject", "(Ljava/lang/String;)Lorg/json/JSONObject;", "")]
		public static unsafe global::Org.Json.JSONObject? GetJSONObject (string? key)
		{
			// JSONObject read with only a key. It follows the same conversion path as the
			// JSONArray reads, but the signature names org/json/JSONObject as the return type.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_key);
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("getJSONObject.(Ljava/lang/String;)Lorg/json/JSONObject;", __args);
				// Wraps the returned local reference as a JSONObject peer, or yields null when
				// Java returns null.
				return global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='getJSONObject' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.pelvizo.utilcode.util.CacheDoubleUtils']]"
		[global::Android.Runtime.Register ("getJSONObject", "(Ljava/lang/String;Lcom/pelvizo/utilcode/util/CacheDoubleUtils;)Lorg/json/JSONObject;", "")]
		public static unsafe global::Org.Json.JSONObject? GetJSONObject (string? key, global::Com.Pelvizo.Utilcode.Util.CacheDoubleUtils? cacheDoubleUtils)
		{
			// JSONObject read from an explicit instance. The instance's handle is passed as is and
			// released by nobody here.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue ((cacheDoubleUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDoubleUtils).Handle);
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("getJSONObject.(Ljava/lang/String;Lcom/pelvizo/utilcode/util/CacheDoubleUtils;)Lorg/json/JSONObject;", __args);
				return global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (cacheDoubleUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='getJSONObject' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.json.JSONObject']]"
		[global::Android.Runtime.Register ("getJSONObject", "(Ljava/lang/String;Lorg/json/JSONObject;)Lorg/json/JSONObject;", "")]
		public static unsafe global::Org.Json.JSONObject? GetJSONObject (string? key, global::Org.Json.JSONObject? defaultValue)
		{
			// JSONObject read with a default. The default goes by handle, so Java and the caller
			// share the same underlying object.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue ((defaultValue == null) ? IntPtr.Zero : ((global::Java.Lang.Object) defaultValue).Handle);
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("getJSONObject.(Ljava/lang/String;Lorg/json/JSONObject;)Lorg/json/JSONObject;", __args);
				return global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				// The default's peer must outlive the JNI call, hence the KeepAlive after it.
				GC.KeepAlive (defaultValue);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='getJSONObject' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.json.JSONObject'] and parameter[3][@type='com.pelvizo.utilcode.util.CacheDoubleUtils']]"
		[global::Android.Runtime.Register ("getJSONObject", "(Ljava/lang/String;Lorg/json/JSONObject;Lcom/pelvizo/utilcode/util/CacheDoubleUtils;)Lorg/json/JSONObject;", "")]
		public static unsafe global::Org.Json.JSONObject? GetJSONObject (string? key, global::Org.Json.JSONObject? defaultValue, global::Com.Pelvizo.Utilcode.Util.CacheDoubleUtils? cacheDoubleUtils)
		{
			// Four-slot pattern minus one: key, default, instance. Only native_key is a new
			// reference and needs deleting.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue ((defaultValue == null) ? IntPtr.Zero : ((global::Java.Lang.Object) defaultValue).Handle);
				__args [2] = new JniArgumentValue ((cacheDoubleUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDoubleUtils).Handle);
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("getJSONObject.(Ljava/lang/String;Lorg/json/JSONObject;Lcom/pelvizo/utilcode/util/CacheDoubleUtils;)Lorg/json/JSONObject;", __args);
				return global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (defaultValue);
				// Both peers passed by handle are guarded until the call returns.
				GC.KeepAlive (cacheDoubleUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='getParcelable' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.os.Parcelable.Creator&lt;T&gt;']]"
		[global::Android.Runtime.Register ("getParcelable", "(Ljava/lang/String;Landroid/os/Parcelable$Creator;)Ljava/lang/Object;", "")]
		[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
		public static unsafe global::Java.Lang.Object? GetParcelable (string? key, global::Android.OS.IParcelableCreator? creator)
		{
			// The Java method is generic in T (see JavaTypeParameters), but the signature is
			// erased to Object, so the wrapper returns a plain Java.Lang.Object. Callers convert
			// it to their parcelable type themselves, for example with JavaCast.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_key);
				// creator is an interface, and its handle is read through a cast to
				// Java.Lang.Object. An implementation that does not derive from Java.Lang.Object
				// makes this cast throw InvalidCastException before any JNI call is made.
				__args [1] = new JniArgumentValue ((creator == null) ? IntPtr.Zero : ((global::Java.Lang.Object) creator).Handle);
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("getParcelable.(Ljava/lang/String;Landroid/os/Parcelable$Creator;)Ljava/lang/Object;", __args);
				// The result is wrapped as a general Java.Lang.Object. A C# cast of this wrapper
				// to a specific binding type may fail even when the Java object is of that type,
				// which is why a JavaCast-style conversion is needed.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (creator);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='getParcelable' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.os.Parcelable.Creator&lt;T&gt;'] and parameter[3][@type='com.pelvizo.utilcode.util.CacheDoubleUtils']]"
		[global::Android.Runtime.Register ("getParcelable", "(Ljava/lang/String;Landroid/os/Parcelable$Creator;Lcom/pelvizo/utilcode/util/CacheDoubleUtils;)Ljava/lang/Object;", "")]
		[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
		public static unsafe global::Java.Lang.Object? GetParcelable (string? key, global::Android.OS.IParcelableCreator? creator, global::Com.Pelvizo.Utilcode.Util.CacheDoubleUtils? cacheDoubleUtils)
		{
			// Parcelable read through an explicit instance. The creator and the instance each map
			// null to a zero handle on their own.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue ((creator == null) ? IntPtr.Zero : ((global::Java.Lang.Object) creator).Handle);
				__args [2] = new JniArgumentValue ((cacheDoubleUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDoubleUtils).Handle);
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("getParcelable.(Ljava/lang/String;Landroid/os/Parcelable$Creator;Lcom/pelvizo/utilcode/util/CacheDoubleUtils;)Ljava/lang/Object;", __args);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (creator);
				// Both the creator and the instance peers are kept alive for the whole call.
				GC.KeepAlive (cacheDoubleUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='getParcelable' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.os.Parcelable.Creator&lt;T&gt;'] and parameter[3][@type='T']]"
		[global::Android.Runtime.Register ("getParcelable", "(Ljava/lang/String;Landroid/os/Parcelable$Creator;Ljava/lang/Object;)Ljava/lang/Object;", "")]
		[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
		public static unsafe global::Java.Lang.Object? GetParcelable (string? key, global::Android.OS.IParcelableCreator? creator, global::Java.Lang.Object? defaultValue)
		{
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			// This default is typed only as Java.Lang.Object. Rather than passing its Handle, the
			// wrapper takes a new local reference with ToLocalJniHandle, and the finally deletes
			// that extra reference.
			IntPtr native_defaultValue = global::Android.Runtime.JNIEnv.ToLocalJniHandle (defaultValue);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue ((creator == null) ? IntPtr.Zero : ((global::Java.Lang.Object) creator).Handle);
				__args [2] = new JniArgumentValue (native_defaultValue);
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("getParcelable.(Ljava/lang/String;Landroid/os/Parcelable$Creator;Ljava/lang/Object;)Ljava/lang/Object;", __args);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				// Releases only the local reference created for this call. The peer keeps its own
				// reference, and the KeepAlive below still covers it.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_defaultValue);
				GC.KeepAlive (creator);
				GC.KeepAlive (defaultValue);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='getParcelable' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.os.Parcelable.Creator&lt;T&gt;'] and parameter[3][@type='T'] and parameter[4][@type='com.pelvizo.utilcode.util.CacheDoubleUtils']]"
		[global::Android.Runtime.Register ("getParcelable", "(Ljava/lang/String;Landroid/os/Parcelable$Creator;Ljava/lang/Object;Lcom/pelvizo/utilcode/util/CacheDoubleUtils;)Ljava/lang/Object;", "")]
		[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
		public static unsafe global::Java.Lang.Object? GetParcelable (string? key, global::Android.OS.IParcelableCreator? creator, global::Java.Lang.Object? defaultValue, global::Com.Pelvizo.Utilcode.Util.CacheDoubleUtils? cacheDoubleUtils)
		{
			// Widest parcelable read, with slots 0 key, 1 creator, 2 default, 3 instance. Two new
			// local references are made (key and default), and both are deleted in the finally.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			IntPtr native_defaultValue = global::Android.Runtime.JNIEnv.ToLocalJniHandle (defaultValue);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue ((creator == null) ? IntPtr.Zero : ((global::Java.Lang.Object) creator).Handle);
				__args [2] = new JniArgumentValue (native_defaultValue);
				__args [3] = new JniArgumentValue ((cacheDoubleUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDoubleUtils).Handle);
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("getParcelable.(Ljava/lang/String;Landroid/os/Parcelable$Creator;Ljava/lang/Object;Lcom/pelvizo/utilcode/util/CacheDoubleUtils;)Ljava/lang/Object;", __args);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				// Deletes the extra default reference made before the call; the instance and
				// creator handles belong to their peers and are left alone.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_defaultValue);
				GC.KeepAlive (creator);
				GC.KeepAlive (defaultValue);
				GC.KeepAlive (cacheDoubleUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='getSerializable' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getSerializable", "(Ljava/lang/String;)Ljava/lang/Object;", "")]
		public static unsafe global::Java.Lang.Object? GetSerializable (string? key)
		{
			// Reads an object stored by key and returns it as a plain Java.Lang.Object, because
			// the signature's return type is java.lang.Object. Callers convert it to the concrete
			// type they expect.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_key);
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("getSerializable.(Ljava/lang/String;)Ljava/lang/Object;", __args);
				// A zero handle comes back as null; any other result becomes a wrapper that owns
				// the transferred reference.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='getSerializable' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.pelvizo.utilcode.util.CacheDoubleUtils']]"
		[global::Android.Runtime.Register ("getSerializable", "(Ljava/lang/String;Lcom/pelvizo/utilcode/util/CacheDoubleUtils;)Ljava/lang/Object;", "")]
		public static unsafe global::Java.Lang.Object? GetSerializable (string? key, global::Com.Pelvizo.Utilcode.Util.CacheDoubleUtils? cacheDoubleUtils)
		{
			// Serializable read from an explicit instance. Only the key needs a new local
			// reference.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue ((cacheDoubleUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDoubleUtils).Handle);
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("getSerializable.(Ljava/lang/String;Lcom/pelvizo/utilcode/util/CacheDoubleUtils;)Ljava/lang/Object;", __args);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (cacheDoubleUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='getSerializable' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Object']]"
		[global::Android.Runtime.Register ("getSerializable", "(Ljava/lang/String;Ljava/lang/Object;)Ljava/lang/Object;", "")]
		public static unsafe global::Java.Lang.Object? GetSerializable (string? key, global::Java.Lang.Object? defaultValue)
		{
			// Here the default is passed by its Handle, unlike the parcelable defaults, which get
			// a new local reference. So only native_key is deleted afterwards.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue ((defaultValue == null) ? IntPtr.Zero : ((global::Java.Lang.Object) defaultValue).Handle);
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("getSerializable.(Ljava/lang/String;Ljava/lang/Object;)Ljava/lang/Object;", __args);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				// The default's peer has to stay reachable while Java holds its raw handle.
				GC.KeepAlive (defaultValue);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='getSerializable' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Object'] and parameter[3][@type='com.pelvizo.utilcode.util.CacheDoubleUtils']]"
		[global::Android.Runtime.Register ("getSerializable", "(Ljava/lang/String;Ljava/lang/Object;Lcom/pelvizo/utilcode/util/CacheDoubleUtils;)Ljava/lang/Object;", "")]
		public static unsafe global::Java.Lang.Object? GetSerializable (string? key, global::Java.Lang.Object? defaultValue, global::Com.Pelvizo.Utilcode.Util.CacheDoubleUtils? cacheDoubleUtils)
		{
			// Three-argument serializable read: key, default object, instance, in signature order.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue ((defaultValue == null) ? IntPtr.Zero : ((global::Java.Lang.Object) defaultValue).Handle);
				__args [2] = new JniArgumentValue ((cacheDoubleUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDoubleUtils).Handle);
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("getSerializable.(Ljava/lang/String;Ljava/lang/Object;Lcom/pelvizo/utilcode/util/CacheDoubleUtils;)Ljava/lang/Object;", __args);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (defaultValue);
				// One KeepAlive per handle-passed argument, covering the whole JNI call even if it
				// throws.
				GC.KeepAlive (cacheDoubleUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='getString' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getString", "(Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string? GetString (string? key)
		{
			// String read with only a key. The result is an ordinary .NET string, so there is no
			// Java peer for callers to keep alive or dispose.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_key);
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("getString.(Ljava/lang/String;)Ljava/lang/String;", __args);
				// JNIEnv.GetString copies the returned java.lang.String into a managed string and
				// takes over the local reference; a null Java result becomes a null string.
				return global::Android.Runtime.JNIEnv.GetString (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='getString' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.pelvizo.utilcode.util.CacheDoubleUtils']]"
		[global::Android.Runtime.Register ("getString", "(Ljava/lang/String;Lcom/pelvizo/utilcode/util/CacheDoubleUtils;)Ljava/lang/String;", "")]
		public static unsafe string? GetString (string? key, global::Com.Pelvizo.Utilcode.Util.CacheDoubleUtils? cacheDoubleUtils)
		{
			// String read from an explicit instance. A literal null second argument is ambiguous
			// between this overload and GetString(key, defaultValue) and needs a cast.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue ((cacheDoubleUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDoubleUtils).Handle);
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("getString.(Ljava/lang/String;Lcom/pelvizo/utilcode/util/CacheDoubleUtils;)Ljava/lang/String;", __args);
				return global::Android.Runtime.JNIEnv.GetString (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (cacheDoubleUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='getString' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getString", "(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string? GetString (string? key, string? defaultValue)
		{
			// Both the key and the default are converted into new Java string local references.
			// The managed strings are not kept alive, because after conversion Java uses only its
			// own copies.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			IntPtr native_defaultValue = global::Android.Runtime.JNIEnv.NewString (defaultValue);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue (native_defaultValue);
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("getString.(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", __args);
				return global::Android.Runtime.JNIEnv.GetString (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				// Each of the two string references was created by this method, so both are
				// deleted here whether the call returned normally or threw.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_defaultValue);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='getString' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='com.pelvizo.utilcode.util.CacheDoubleUtils']]"
		[global::Android.Runtime.Register ("getString", "(Ljava/lang/String;Ljava/lang/String;Lcom/pelvizo/utilcode/util/CacheDoubleUtils;)Ljava/lang/String;", "")]
		public static unsafe string? GetString (string? key, string? defaultValue, global::Com.Pelvizo.Utilcode.Util.CacheDoubleUtils? cacheDoubleUtils)
		{
			// Full string read: key and default become new Java strings, and the instance is
			// passed by handle. Only the instance needs KeepAlive.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			IntPtr native_defaultValue = global::Android.Runtime.JNIEnv.NewString (defaultValue);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue (native_defaultValue);
				__args [2] = new JniArgumentValue ((cacheDoubleUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDoubleUtils).Handle);
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("getString.(Ljava/lang/String;Ljava/lang/String;Lcom/pelvizo/utilcode/util/CacheDoubleUtils;)Ljava/lang/String;", __args);
				return global::Android.Runtime.JNIEnv.GetString (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_defaultValue);
				// The instance is the only peer whose raw handle went to Java in this overload.
				GC.KeepAlive (cacheDoubleUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='put' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.graphics.Bitmap']]"
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;Landroid/graphics/Bitmap;)V", "")]
		public static unsafe void Put (string? key, global::Android.Graphics.Bitmap? value)
		{
			// Stores a Bitmap under a key by passing the bitmap's own handle. No pixel data is
			// copied on the managed side; any copying or encoding happens in Java.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				// InvokeVoidMethod returns nothing, so the only cleanup is the key reference and
				// keeping the bitmap's peer alive.
				_members.StaticMethods.InvokeVoidMethod ("put.(Ljava/lang/String;Landroid/graphics/Bitmap;)V", __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='put' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.graphics.Bitmap'] and parameter[3][@type='com.pelvizo.utilcode.util.CacheDoubleUtils']]"
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;Landroid/graphics/Bitmap;Lcom/pelvizo/utilcode/util/CacheDoubleUtils;)V", "")]
		public static unsafe void Put (string? key, global::Android.Graphics.Bitmap? value, global::Com.Pelvizo.Utilcode.Util.CacheDoubleUtils? cacheDoubleUtils)
		{
			// Bitmap store into an explicit instance. A null value or instance each reaches Java
			// as null, and what the Java method then does is decided there.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				__args [2] = new JniArgumentValue ((cacheDoubleUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDoubleUtils).Handle);
				_members.StaticMethods.InvokeVoidMethod ("put.(Ljava/lang/String;Landroid/graphics/Bitmap;Lcom/pelvizo/utilcode/util/CacheDoubleUtils;)V", __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (value);
				GC.KeepAlive (cacheDoubleUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='put' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.graphics.Bitmap'] and parameter[3][@type='int']]"
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;Landroid/graphics/Bitmap;I)V", "")]
		public static unsafe void Put (string? key, global::Android.Graphics.Bitmap? value, int saveTime)
		{
			// saveTime is passed as a raw JNI int with no range check here, so any value from
			// int.MinValue to int.MaxValue, including 0 and negatives, reaches Java unchanged. Its
			// meaning is defined by the Java method.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				// Primitive arguments go straight into the buffer by value, so they need no
				// reference cleanup or KeepAlive.
				__args [2] = new JniArgumentValue (saveTime);
				_members.StaticMethods.InvokeVoidMethod ("put.(Ljava/lang/String;Landroid/graphics/Bitmap;I)V", __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='put' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.graphics.Bitmap'] and parameter[3][@type='int'] and parameter[4][@type='com.pelvizo.utilcode.util.CacheDoubleUtils']]"
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;Landroid/graphics/Bitmap;ILcom/pelvizo/utilcode/util/CacheDoubleUtils;)V", "")]
		public static unsafe void Put (string? key, global::Android.Graphics.Bitmap? value, int saveTime, global::Com.Pelvizo.Utilcode.Util.CacheDoubleUtils? cacheDoubleUtils)
		{
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				__args [2] = new JniArgumentValue (saveTime);
				__args [3] = new JniArgumentValue ((cacheDoubleUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDoubleUtils).Handle);
				_members.StaticMethods.InvokeVoidMethod ("put.(Ljava/lang/String;Landroid/graphics/Bitmap;ILcom/pelvizo/utilcode/util/CacheDoubleUtils;)V", __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (value);
				GC.KeepAlive (cacheDoubleUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='put' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.graphics.drawable.Drawable']]"
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;Landroid/graphics/drawable/Drawable;)V", "")]
		public static unsafe void Put (string? key, global::Android.Graphics.Drawables.Drawable? value)
		{
			// Drawable store with only a key. Put(key, someDrawable) picks this overload; a bare
			// null value would match several Put overloads and does not compile without a cast.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.StaticMethods.InvokeVoidMethod ("put.(Ljava/lang/String;Landroid/graphics/drawable/Drawable;)V", __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='put' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.graphics.drawable.Drawable'] and parameter[3][@type='com.pelvizo.utilcode.util.CacheDoubleUtils']]"
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;Landroid/graphics/drawable/Drawable;Lcom/pelvizo/utilcode/util/CacheDoubleUtils;)V", "")]
		public static unsafe void Put (string? key, global::Android.Graphics.Drawables.Drawable? value, global::Com.Pelvizo.Utilcode.Util.CacheDoubleUtils? cacheDoubleUtils)
		{
			// Drawable store into an explicit instance; both peers are guarded by KeepAlive until
			// Java returns.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				__args [2] = new JniArgumentValue ((cacheDoubleUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDoubleUtils).Handle);
				_members.StaticMethods.InvokeVoidMethod ("put.(Ljava/lang/String;Landroid/graphics/drawable/Drawable;Lcom/pelvizo/utilcode/util/CacheDoubleUtils;)V", __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (value);
				GC.KeepAlive (cacheDoubleUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='put' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.graphics.drawable.Drawable'] and parameter[3][@type='int']]"
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;Landroid/graphics/drawable/Drawable;I)V", "")]
		public static unsafe void Put (string? key, global::Android.Graphics.Drawables.Drawable? value, int saveTime)
		{
			// Drawable store with a saveTime int. A call like Put(key, drawable, 5) binds here,
			// because the literal 5 is an int.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				__args [2] = new JniArgumentValue (saveTime);
				_members.StaticMethods.InvokeVoidMethod ("put.(Ljava/lang/String;Landroid/graphics/drawable/Drawable;I)V", __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='put' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.graphics.drawable.Drawable'] and parameter[3][@type='int'] and parameter[4][@type='com.pelvizo.utilcode.util.CacheDoubleUtils']]"
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;Landroid/graphics/drawable/Drawable;ILcom/pelvizo/utilcode/util/CacheDoubleUtils;)V", "")]
		public static unsafe void Put (string? key, global::Android.Graphics.Drawables.Drawable? value, int saveTime, global::Com.Pelvizo.Utilcode.Util.CacheDoubleUtils? cacheDoubleUtils)
		{
			// Four-argument Drawable store. The key is the only new reference; the two objects go
			// by handle, and saveTime goes by value.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				__args [2] = new JniArgumentValue (saveTime);
				__args [3] = new JniArgumentValue ((cacheDoubleUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDoubleUtils).Handle);
				_members.StaticMethods.InvokeVoidMethod ("put.(Ljava/lang/String;Landroid/graphics/drawable/Drawable;ILcom/pelvizo/utilcode/util/CacheDoubleUtils;)V", __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (value);
				GC.KeepAlive (cacheDoubleUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='put' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.os.Parcelable']]"
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;Landroid/os/Parcelable;)V", "")]
		public static unsafe void Put (string? key, global::Android.OS.IParcelable? value)
		{
			// Parcelable store. The value is read through a cast to Java.Lang.Object, so an
			// IParcelable implementation that is not Java-backed throws InvalidCastException here.
			// An object implementing both IParcelable and ISerializable makes Put(key, value)
			// ambiguous without a cast.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.StaticMethods.InvokeVoidMethod ("put.(Ljava/lang/String;Landroid/os/Parcelable;)V", __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='put' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.os.Parcelable'] and parameter[3][@type='com.pelvizo.utilcode.util.CacheDoubleUtils']]"
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;Landroid/os/Parcelable;Lcom/pelvizo/utilcode/util/CacheDoubleUtils;)V", "")]
		public static unsafe void Put (string? key, global::Android.OS.IParcelable? value, global::Com.Pelvizo.Utilcode.Util.CacheDoubleUtils? cacheDoubleUtils)
		{
			// Parcelable store into an explicit instance, with the same handle passing and
			// KeepAlive rules as the other object stores.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				__args [2] = new JniArgumentValue ((cacheDoubleUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDoubleUtils).Handle);
				_members.StaticMethods.InvokeVoidMethod ("put.(Ljava/lang/String;Landroid/os/Parcelable;Lcom/pelvizo/utilcode/util/CacheDoubleUtils;)V", __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (value);
				GC.KeepAlive (cacheDoubleUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='put' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.os.Parcelable'] and parameter[3][@type='int']]"
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;Landroid/os/Parcelable;I)V", "")]
		public static unsafe void Put (string? key, global::Android.OS.IParcelable? value, int saveTime)
		{
			// Parcelable store with a saveTime int passed through unchanged.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				__args [2] = new JniArgumentValue (saveTime);
				_members.StaticMethods.InvokeVoidMethod ("put.(Ljava/lang/String;Landroid/os/Parcelable;I)V", __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='put' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.os.Parcelable'] and parameter[3][@type='int'] and parameter[4][@type='com.pelvizo.utilcode.util.CacheDoubleUtils']]"
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;Landroid/os/Parcelable;ILcom/pelvizo/utilcode/util/CacheDoubleUtils;)V", "")]
		public static unsafe void Put (string? key, global::Android.OS.IParcelable? value, int saveTime, global::Com.Pelvizo.Utilcode.Util.CacheDoubleUtils? cacheDoubleUtils)
		{
			// Widest parcelable store, in signature order: key, parcelable, int, instance.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				__args [2] = new JniArgumentValue (saveTime);
				__args [3] = new JniArgumentValue ((cacheDoubleUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDoubleUtils).Handle);
				_members.StaticMethods.InvokeVoidMethod ("put.(Ljava/lang/String;Landroid/os/Parcelable;ILcom/pelvizo/utilcode/util/CacheDoubleUtils;)V", __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (value);
				GC.KeepAlive (cacheDoubleUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='put' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='byte[]']]"
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;[B)V", "")]
		public static unsafe void Put (string? key, byte[]? value)
		{
			// Byte-array store. The managed array is copied into a new Java byte[] before the
			// call, because Java cannot store or read the managed array's memory.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			IntPtr native_value = global::Android.Runtime.JNIEnv.NewArray (value);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue (native_value);
				_members.StaticMethods.InvokeVoidMethod ("put.(Ljava/lang/String;[B)V", __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				if (value != null) {
					// After the call, the Java array's contents are copied back into value. For
					// example, if Java zeroed element 1 of {7,8,9}, the caller's array becomes
					// {7,0,9}. Both the copy-back and the delete are skipped for a null value.
					global::Android.Runtime.JNIEnv.CopyArray (native_value, value);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
				GC.KeepAlive (value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='put' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='byte[]'] and parameter[3][@type='com.pelvizo.utilcode.util.CacheDoubleUtils']]"
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;[BLcom/pelvizo/utilcode/util/CacheDoubleUtils;)V", "")]
		public static unsafe void Put (string? key, byte[]? value, global::Com.Pelvizo.Utilcode.Util.CacheDoubleUtils? cacheDoubleUtils)
		{
			// Byte-array store into an explicit instance. The array is copied in and back, and the
			// instance goes by handle.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			IntPtr native_value = global::Android.Runtime.JNIEnv.NewArray (value);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue (native_value);
				__args [2] = new JniArgumentValue ((cacheDoubleUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDoubleUtils).Handle);
				_members.StaticMethods.InvokeVoidMethod ("put.(Ljava/lang/String;[BLcom/pelvizo/utilcode/util/CacheDoubleUtils;)V", __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				if (value != null) {
					// The copy-back must run before the local reference is deleted, or the Java
					// array's contents could no longer be read.
					global::Android.Runtime.JNIEnv.CopyArray (native_value, value);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
				GC.KeepAlive (value);
				GC.KeepAlive (cacheDoubleUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='put' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='byte[]'] and parameter[3][@type='int']]"
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;[BI)V", "")]
		public static unsafe void Put (string? key, byte[]? value, int saveTime)
		{
			// Byte-array store with saveTime. The int is copied by value, so only the key and the
			// array reference need cleanup.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			IntPtr native_value = global::Android.Runtime.JNIEnv.NewArray (value);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue (native_value);
				__args [2] = new JniArgumentValue (saveTime);
				_members.StaticMethods.InvokeVoidMethod ("put.(Ljava/lang/String;[BI)V", __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				if (value != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_value, value);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
				GC.KeepAlive (value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='put' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='byte[]'] and parameter[3][@type='int'] and parameter[4][@type='com.pelvizo.utilcode.util.CacheDoubleUtils']]"
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;[BILcom/pelvizo/utilcode/util/CacheDoubleUtils;)V", "")]
		public static unsafe void Put (string? key, byte[]? value, int saveTime, global::Com.Pelvizo.Utilcode.Util.CacheDoubleUtils? cacheDoubleUtils)
		{
			// Widest byte-array store: key, array copy, saveTime, instance. Java sees a copy of
			// the managed bytes taken just before the call.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			IntPtr native_value = global::Android.Runtime.JNIEnv.NewArray (value);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue (native_value);
				__args [2] = new JniArgumentValue (saveTime);
				__args [3] = new JniArgumentValue ((cacheDoubleUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDoubleUtils).Handle);
				_members.StaticMethods.InvokeVoidMethod ("put.(Ljava/lang/String;[BILcom/pelvizo/utilcode/util/CacheDoubleUtils;)V", __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				if (value != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_value, value);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
				GC.KeepAlive (value);
				GC.KeepAlive (cacheDoubleUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='put' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.io.Serializable']]"
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;Ljava/io/Serializable;)V", "")]
		public static unsafe void Put (string? key, global::Java.IO.ISerializable? value)
		{
			// Serializable store. As with IParcelable, a value that does not derive from
			// Java.Lang.Object fails at the cast before Java is reached, and a null value passes
			// as a zero handle.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.StaticMethods.InvokeVoidMethod ("put.(Ljava/lang/String;Ljava/io/Serializable;)V", __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='put' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.io.Serializable'] and parameter[3][@type='com.pelvizo.utilcode.util.CacheDoubleUtils']]"
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;Ljava/io/Serializable;Lcom/pelvizo/utilcode/util/CacheDoubleUtils;)V", "")]
		public static unsafe void Put (string? key, global::Java.IO.ISerializable? value, global::Com.Pelvizo.Utilcode.Util.CacheDoubleUtils? cacheDoubleUtils)
		{
			// Serializable store into an explicit instance; KeepAlive covers both peers until the
			// JNI call returns.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				__args [2] = new JniArgumentValue ((cacheDoubleUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDoubleUtils).Handle);
				_members.StaticMethods.InvokeVoidMethod ("put.(Ljava/lang/String;Ljava/io/Serializable;Lcom/pelvizo/utilcode/util/CacheDoubleUtils;)V", __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (value);
				GC.KeepAlive (cacheDoubleUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='put' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.io.Serializable'] and parameter[3][@type='int']]"
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;Ljava/io/Serializable;I)V", "")]
		public static unsafe void Put (string? key, global::Java.IO.ISerializable? value, int saveTime)
		{
			// Serializable store with saveTime forwarded as a plain int.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				__args [2] = new JniArgumentValue (saveTime);
				_members.StaticMethods.InvokeVoidMethod ("put.(Ljava/lang/String;Ljava/io/Serializable;I)V", __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='put' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.io.Serializable'] and parameter[3][@type='int'] and parameter[4][@type='com.pelvizo.utilcode.util.CacheDoubleUtils']]"
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;Ljava/io/Serializable;ILcom/pelvizo/utilcode/util/CacheDoubleUtils;)V", "")]
		public static unsafe void Put (string? key, global::Java.IO.ISerializable? value, int saveTime, global::Com.Pelvizo.Utilcode.Util.CacheDoubleUtils? cacheDoubleUtils)
		{
			// Widest serializable store, with arguments laid out exactly as the signature lists
			// them.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				__args [2] = new JniArgumentValue (saveTime);
				__args [3] = new JniArgumentValue ((cacheDoubleUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDoubleUtils).Handle);
				_members.StaticMethods.InvokeVoidMethod ("put.(Ljava/lang/String;Ljava/io/Serializable;ILcom/pelvizo/utilcode/util/CacheDoubleUtils;)V", __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (value);
				GC.KeepAlive (cacheDoubleUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='put' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		public static unsafe void Put (string? key, string? value)
		{
			// String store. Both the key and the value become new Java strings, so Java works on
			// copies and the managed strings need no KeepAlive.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue (native_value);
				_members.StaticMethods.InvokeVoidMethod ("put.(Ljava/lang/String;Ljava/lang/String;)V", __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				// Both string references were created here and are released together, even if the
				// Java call throws.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='put' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='com.pelvizo.utilcode.util.CacheDoubleUtils']]"
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;Ljava/lang/String;Lcom/pelvizo/utilcode/util/CacheDoubleUtils;)V", "")]
		public static unsafe void Put (string? key, string? value, global::Com.Pelvizo.Utilcode.Util.CacheDoubleUtils? cacheDoubleUtils)
		{
			// String store into an explicit instance. Two new string references are deleted, and
			// one peer is kept alive.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue (native_value);
				__args [2] = new JniArgumentValue ((cacheDoubleUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDoubleUtils).Handle);
				_members.StaticMethods.InvokeVoidMethod ("put.(Ljava/lang/String;Ljava/lang/String;Lcom/pelvizo/utilcode/util/CacheDoubleUtils;)V", __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				GC.KeepAlive (cacheDoubleUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='put' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='int']]"
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;Ljava/lang/String;I)V", "")]
		public static unsafe void Put (string? key, string? value, int saveTime)
		{
			// String store with saveTime. Put(key, "text", 10) resolves here because the value is
			// a string and the literal is an int.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue (native_value);
				__args [2] = new JniArgumentValue (saveTime);
				_members.StaticMethods.InvokeVoidMethod ("put.(Ljava/lang/String;Ljava/lang/String;I)V", __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='put' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='int'] and parameter[4][@type='com.pelvizo.utilcode.util.CacheDoubleUtils']]"
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;Ljava/lang/String;ILcom/pelvizo/utilcode/util/CacheDoubleUtils;)V", "")]
		public static unsafe void Put (string? key, string? value, int saveTime, global::Com.Pelvizo.Utilcode.Util.CacheDoubleUtils? cacheDoubleUtils)
		{
			// Widest string store: two new string references, one int, and one instance handle.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue (native_value);
				__args [2] = new JniArgumentValue (saveTime);
				__args [3] = new JniArgumentValue ((cacheDoubleUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDoubleUtils).Handle);
				_members.StaticMethods.InvokeVoidMethod ("put.(Ljava/lang/String;Ljava/lang/String;ILcom/pelvizo/utilcode/util/CacheDoubleUtils;)V", __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				GC.KeepAlive (cacheDoubleUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='put' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.json.JSONArray']]"
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;Lorg/json/JSONArray;)V", "")]
		public static unsafe void Put (string? key, global::Org.Json.JSONArray? value)
		{
			// JSONArray store. The array is passed by handle, so Java sees the same live org.json
			// object the caller holds, not a snapshot of it.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.StaticMethods.InvokeVoidMethod ("put.(Ljava/lang/String;Lorg/json/JSONArray;)V", __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='put' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.json.JSONArray'] and parameter[3][@type='com.pelvizo.utilcode.util.CacheDoubleUtils']]"
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;Lorg/json/JSONArray;Lcom/pelvizo/utilcode/util/CacheDoubleUtils;)V", "")]
		public static unsafe void Put (string? key, global::Org.Json.JSONArray? value, global::Com.Pelvizo.Utilcode.Util.CacheDoubleUtils? cacheDoubleUtils)
		{
			// JSONArray store into an explicit instance, following the same handle and KeepAlive
			// rules as the other object stores.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				__args [2] = new JniArgumentValue ((cacheDoubleUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDoubleUtils).Handle);
				_members.StaticMethods.InvokeVoidMethod ("put.(Ljava/lang/String;Lorg/json/JSONArray;Lcom/pelvizo/utilcode/util/CacheDoubleUtils;)V", __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (value);
				GC.KeepAlive (cacheDoubleUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='put' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.json.JSONArray'] and parameter[3][@type='int']]"
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;Lorg/json/JSONArray;I)V", "")]
		public static unsafe void Put (string? key, global::Org.Json.JSONArray? value, int saveTime)
		{
			// JSONArray store with saveTime passed unchanged as a JNI int.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				__args [2] = new JniArgumentValue (saveTime);
				_members.StaticMethods.InvokeVoidMethod ("put.(Ljava/lang/String;Lorg/json/JSONArray;I)V", __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='put' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.json.JSONArray'] and parameter[3][@type='int'] and parameter[4][@type='com.pelvizo.utilcode.util.CacheDoubleUtils']]"
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;Lorg/json/JSONArray;ILcom/pelvizo/utilcode/util/CacheDoubleUtils;)V", "")]
		public static unsafe void Put (string? key, global::Org.Json.JSONArray? value, int saveTime, global::Com.Pelvizo.Utilcode.Util.CacheDoubleUtils? cacheDoubleUtils)
		{
			// Widest JSONArray store: key, array handle, int, instance handle.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				__args [2] = new JniArgumentValue (saveTime);
				__args [3] = new JniArgumentValue ((cacheDoubleUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDoubleUtils).Handle);
				_members.StaticMethods.InvokeVoidMethod ("put.(Ljava/lang/String;Lorg/json/JSONArray;ILcom/pelvizo/utilcode/util/CacheDoubleUtils;)V", __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (value);
				GC.KeepAlive (cacheDoubleUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='put' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.json.JSONObject']]"
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;Lorg/json/JSONObject;)V", "")]
		public static unsafe void Put (string? key, global::Org.Json.JSONObject? value)
		{
			// JSONObject store. It passes the Java object by handle, with no serialization on the
			// managed side.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.StaticMethods.InvokeVoidMethod ("put.(Ljava/lang/String;Lorg/json/JSONObject;)V", __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='put' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.json.JSONObject'] and parameter[3][@type='com.pelvizo.utilcode.util.CacheDoubleUtils']]"
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;Lorg/json/JSONObject;Lcom/pelvizo/utilcode/util/CacheDoubleUtils;)V", "")]
		public static unsafe void Put (string? key, global::Org.Json.JSONObject? value, global::Com.Pelvizo.Utilcode.Util.CacheDoubleUtils? cacheDoubleUtils)
		{
			// JSONObject store into an explicit instance; both peers are guarded until the call
			// returns.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				__args [2] = new JniArgumentValue ((cacheDoubleUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDoubleUtils).Handle);
				_members.StaticMethods.InvokeVoidMethod ("put.(Ljava/lang/String;Lorg/json/JSONObject;Lcom/pelvizo/utilcode/util/CacheDoubleUtils;)V", __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (value);
				GC.KeepAlive (cacheDoubleUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='put' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.json.JSONObject'] and parameter[3][@type='int']]"
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;Lorg/json/JSONObject;I)V", "")]
		public static unsafe void Put (string? key, global::Org.Json.JSONObject? value, int saveTime)
		{
			// JSONObject store with saveTime. The value's handle and the int are passed as given.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				__args [2] = new JniArgumentValue (saveTime);
				_members.StaticMethods.InvokeVoidMethod ("put.(Ljava/lang/String;Lorg/json/JSONObject;I)V", __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='put' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.json.JSONObject'] and parameter[3][@type='int'] and parameter[4][@type='com.pelvizo.utilcode.util.CacheDoubleUtils']]"
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;Lorg/json/JSONObject;ILcom/pelvizo/utilcode/util/CacheDoubleUtils;)V", "")]
		public static unsafe void Put (string? key, global::Org.Json.JSONObject? value, int saveTime, global::Com.Pelvizo.Utilcode.Util.CacheDoubleUtils? cacheDoubleUtils)
		{
			// Widest JSONObject store, in the same four-slot order as the other typed stores.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				__args [2] = new JniArgumentValue (saveTime);
				__args [3] = new JniArgumentValue ((cacheDoubleUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDoubleUtils).Handle);
				_members.StaticMethods.InvokeVoidMethod ("put.(Ljava/lang/String;Lorg/json/JSONObject;ILcom/pelvizo/utilcode/util/CacheDoubleUtils;)V", __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (value);
				GC.KeepAlive (cacheDoubleUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='remove' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("remove", "(Ljava/lang/String;)V", "")]
		public static unsafe void Remove (string? key)
		{
			// Removes a key through the Java method with only a key. Whether a missing key is an
			// error is decided in Java; the wrapper only forwards the string.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_key);
				_members.StaticMethods.InvokeVoidMethod ("remove.(Ljava/lang/String;)V", __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='remove' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.pelvizo.utilcode.util.CacheDoubleUtils']]"
		[global::Android.Runtime.Register ("remove", "(Ljava/lang/String;Lcom/pelvizo/utilcode/util/CacheDoubleUtils;)V", "")]
		public static unsafe void Remove (string? key, global::Com.Pelvizo.Utilcode.Util.CacheDoubleUtils? cacheDoubleUtils)
		{
			// Removal from an explicit instance; a null instance reaches Java as null and is not
			// replaced on the managed side.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue ((cacheDoubleUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDoubleUtils).Handle);
				_members.StaticMethods.InvokeVoidMethod ("remove.(Ljava/lang/String;Lcom/pelvizo/utilcode/util/CacheDoubleUtils;)V", __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (cacheDoubleUtils);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDoubleStaticUtils']/method[@name='setDefaultCacheDoubleUtils' and count(parameter)=1 and parameter[1][@type='com.pelvizo.utilcode.util.CacheDoubleUtils']]"
		[global::Android.Runtime.Register ("setDefaultCacheDoubleUtils", "(Lcom/pelvizo/utilcode/util/CacheDoubleUtils;)V", "")]
		public static unsafe void SetDefaultCacheDoubleUtils (global::Com.Pelvizo.Utilcode.Util.CacheDoubleUtils? cacheDoubleUtils)
		{
			// Hands the instance to the Java static method. The wrapper stores nothing itself and
			// KeepAlive covers only this call, so whether the instance is used later depends on
			// the Java side keeping its own reference.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((cacheDoubleUtils == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cacheDoubleUtils).Handle);
				_members.StaticMethods.InvokeVoidMethod ("setDefaultCacheDoubleUtils.(Lcom/pelvizo/utilcode/util/CacheDoubleUtils;)V", __args);
			} finally {
				GC.KeepAlive (cacheDoubleUtils);
			}
		}

		/// <summary>
		/// Shared table binding the Java class name to this managed type. Every member above finds
		/// its Java method through it by the "name.signature" key, and method IDs are cached after
		/// first use. As a static readonly field it is set in the type initializer, before any
		/// static method here can run.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/pelvizo/utilcode/util/CacheDoubleStaticUtils", typeof (CacheDoubleStaticUtils));
	}
}
