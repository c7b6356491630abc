using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Pelvizo.Utilcode.Util
{
	/// <summary>
	/// <para>Cache utils.</para>
	/// </summary>
	/// <remarks><para>Cache utils.</para></remarks>
	[global::Android.Runtime.Register ("com/pelvizo/utilcode/util/CacheDoubleUtils", DoNotGenerateAcw=true)]
	public sealed class CacheDoubleUtils : global::Java.Lang.Object {

		internal static new IntPtr class_ref {
			get {
				// This returns the same Java class handle that ThresholdClass and JniPeerMembers
				// use.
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
			// ThresholdClass and ThresholdType name this binding's own Java class and managed
			// type. The base class compares a peer against them when choosing how to dispatch
			// calls.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The runtime uses this to wrap an existing Java object. transfer says whether this peer
		/// takes over javaReference or only borrows it.
		/// </summary>
		internal CacheDoubleUtils (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// These are durations in seconds for the saveTime arguments. Min is 60, Hour is 60 × 60 =
		/// 3600, and Day is 24 × 3600 = 86400. For example, 2 * Hour passes 7200.
		/// </summary>
		public static class InterfaceConsts {
			[global::Android.Runtime.Register ("DAY")]
			public const int Day = 86400;

			[global::Android.Runtime.Register ("HOUR")]
			public const int Hour = 3600;

			[global::Android.Runtime.Register ("MIN")]
			public const int Min = 60;

			[global::Android.Runtime.Register ("SEC")]
			public const int Sec = 1;
		}

		/// <summary>
		/// The JNI class name here must match the Register attribute on the class. Every __id
		/// lookup in this type resolves against this class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/pelvizo/utilcode/util/CacheDoubleUtils", typeof (CacheDoubleUtils));

		/// <summary>
		/// <para>Returns the count for saved disk files</para>
		/// </summary>
		/// <returns>the count for saved disk files</returns>
		/// <remarks><para>Returns the count for saved disk files</para></remarks>
		public unsafe int CacheDiskCount {
			// Metadata.xml XPath method reference: path="/class[@name='CacheDoubleUtils']/method[@name='getCacheDiskCount' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getCacheDiskCount", "()I", "")]
			get {
				// "()I" means no arguments and a Java int result, so the count fits in an int.
				const string __id = "getCacheDiskCount.()I";
			
				// The null argument list matches the empty parameter list in the signature.
				var __rm = _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
				return __rm;
			}
		}

		/// <summary>
		/// <para>Returns the bytes for saved disk files</para>
		/// </summary>
		/// <returns>the bytes for saved disk files</returns>
		/// <remarks><para>Returns the bytes for saved disk files</para></remarks>
		public unsafe long CacheDiskSize {
			// Metadata.xml XPath method reference: path="/class[@name='CacheDoubleUtils']/method[@name='getCacheDiskSize' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getCacheDiskSize", "()J", "")]
			get {
				// "J" is a Java long. A disk total above 2,147,483,647 bytes still fits in the
				// returned value.
				const string __id = "getCacheDiskSize.()J";
			
				var __rm = _members.InstanceMethods.InvokeAbstractInt64Method (__id, this, null);
				return __rm;
			}
		}

		/// <summary>
		/// <para>Returns the count for saved memory objects</para>
		/// </summary>
		/// <returns>the count for saved memory objects</returns>
		/// <remarks><para>Returns the count for saved memory objects</para></remarks>
		public unsafe int CacheMemoryCount {
			// Metadata.xml XPath method reference: path="/class[@name='CacheDoubleUtils']/method[@name='getCacheMemoryCount' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getCacheMemoryCount", "()I", "")]
			get {
				// The memory count uses the same no-argument int call as the disk count.
				const string __id = "getCacheMemoryCount.()I";
			
				var __rm = _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
				return __rm;
			}
		}

		/// <summary>
		/// <para>Returns the unique Cache object in the cacheDir directory, singleton mode</para>
		/// </summary>
		/// <returns>the unique Cache object</returns>
		/// <remarks><para>Returns the unique Cache object in the cacheDir directory, singleton mode</para></remarks>
		public static unsafe global::Com.Pelvizo.Utilcode.Util.CacheDoubleUtils? Instance {
			// Metadata.xml XPath method reference: path="/class[@name='CacheDoubleUtils']/method[@name='getInstance' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getInstance", "()Lcom/pelvizo/utilcode/util/CacheDoubleUtils;", "")]
			get {
				const string __id = "getInstance.()Lcom/pelvizo/utilcode/util/CacheDoubleUtils;";
				// This is a static call, so there is no instance, and the empty signature needs no
				// arguments.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// The returned local reference is taken over by the wrapper. A zero handle yields
				// null, which is why Instance is nullable.
				return global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.CacheDoubleUtils> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// <para>Clears the cache.</para>
		/// </summary>
		/// <remarks><para>Clears the cache.</para></remarks>
		// Metadata.xml XPath method reference: path="/class[@name='CacheDoubleUtils']/method[@name='clear' and count(parameter)=0]"
		[global::Android.Runtime.Register ("clear", "()V", "")]
		public unsafe void Clear ()
		{
			const string __id = "clear.()V";
			try {
				// Clear takes no arguments, so null is passed and the call has nothing to release
				// afterwards.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// <para>Returns the bitmap.</para>
		/// </summary>
		/// <returns>the bitmap if cache exists or null otherwise</returns>
		/// <remarks><para>Returns the bitmap.</para></remarks>
		// Metadata.xml XPath method reference: path="/class[@name='CacheDoubleUtils']/method[@name='getBitmap' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getBitmap", "(Ljava/lang/String;)Landroid/graphics/Bitmap;", "")]
		public unsafe global::Android.Graphics.Bitmap? GetBitmap (string? key)
		{
			// The key becomes a new Java string owned by this method. It is created before the
			// try, so the finally only runs once it exists.
			IntPtr native_key = JNIEnv.NewString (key);
			// The id must match the Java method name and JNI signature exactly. This one takes a
			// single String and returns a Bitmap, and a mismatch fails the method lookup at call
			// time.
			const string __id = "getBitmap.(Ljava/lang/String;)Landroid/graphics/Bitmap;";
			try {
				// The argument buffer lives on the stack. Its length must equal the number of
				// parameters in the JNI signature.
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_key);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				// TransferLocalRef hands the returned local reference to the wrapper, so it is not
				// deleted here. A zero handle comes back as null, which is the case the docs
				// describe as a missing cache entry.
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// This runs even when the Java call throws, so the key's local reference is always
				// released. Local references are a limited per-thread resource, and leaking one
				// per lookup would exhaust them in a loop.
				JNIEnv.DeleteLocalRef (native_key);
			}
		}

		/// <summary>
		/// <para>Returns the bitmap.</para>
		/// </summary>
		/// <returns>the bitmap if cache exists or defaultValue otherwise</returns>
		/// <remarks><para>Returns the bitmap.</para></remarks>
		// Metadata.xml XPath method reference: path="/class[@name='CacheDoubleUtils']/method[@name='getBitmap' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.graphics.Bitmap']]"
		[global::Android.Runtime.Register ("getBitmap", "(Ljava/lang/String;Landroid/graphics/Bitmap;)Landroid/graphics/Bitmap;", "")]
		public unsafe global::Android.Graphics.Bitmap? GetBitmap (string? key, global::Android.Graphics.Bitmap? defaultValue)
		{
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "getBitmap.(Ljava/lang/String;Landroid/graphics/Bitmap;)Landroid/graphics/Bitmap;";
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_key);
				// The default bitmap is passed by its existing peer handle. No new reference is
				// made, so none is deleted.
				__args [1] = new JniArgumentValue (defaultValue);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				// This keeps the default bitmap's peer reachable until the call returns, so its
				// handle stays valid while Java reads it.
				GC.KeepAlive (defaultValue);
			}
		}

		/// <summary>
		/// <para>Returns the byte array.</para>
		/// </summary>
		/// <returns>the byte array and return null otherwise</returns>
		/// <remarks><para>Returns the byte array.</para></remarks>
		// Metadata.xml XPath method reference: path="/class[@name='CacheDoubleUtils']/method[@name='getBytes' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getBytes", "(Ljava/lang/String;)[B", "")]
		public unsafe byte[]? GetBytes (string? key)
		{
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "getBytes.(Ljava/lang/String;)[B";
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_key);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				// GetArray returns a plain Array, and the cast narrows it to byte[]. It stays
				// nullable for the no-entry case.
				return (byte[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
			}
		}

		/// <summary>
		/// <para>Returns the byte array.</para>
		/// </summary>
		/// <returns>the byte array if cache exists or defaultValue otherwise</returns>
		/// <remarks><para>Returns the byte array.</para></remarks>
		// Metadata.xml XPath method reference: path="/class[@name='CacheDoubleUtils']/method[@name='getBytes' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='byte[]']]"
		[global::Android.Runtime.Register ("getBytes", "(Ljava/lang/String;[B)[B", "")]
		public unsafe byte[]? GetBytes (string? key, byte[]? defaultValue)
		{
			IntPtr native_key = JNIEnv.NewString (key);
			// The default array is converted to a Java array before the call, because Java cannot
			// read the managed array directly.
			IntPtr native_defaultValue = JNIEnv.NewArray (defaultValue);
			const string __id = "getBytes.(Ljava/lang/String;[B)[B";
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue (native_defaultValue);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				// The returned array may be the default's Java copy or the cached bytes. Either
				// way it comes back as a managed byte[].
				return (byte[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				// Only a non-null default produced a Java array to copy from and to release.
				if (defaultValue != null) {
					// The default array is copied back from its Java counterpart before that
					// counterpart is released. Once DeleteLocalRef runs, the reference can no
					// longer be read.
					JNIEnv.CopyArray (native_defaultValue, defaultValue);
					JNIEnv.DeleteLocalRef (native_defaultValue);
				}
				// This holds the caller's default array until the copy-back above has finished.
				GC.KeepAlive (defaultValue);
			}
		}

		/// <summary>
		/// <para>Returns the drawable.</para>
		/// </summary>
		/// <returns>the drawble if cache exists or null otherwise</returns>
		/// <remarks><para>Returns the drawable.</para></remarks>
		// Metadata.xml XPath method reference: path="/class[@name='CacheDoubleUtils']/method[@name='getDrawable' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getDrawable", "(Ljava/lang/String;)Landroid/graphics/drawable/Drawable;", "")]
		public unsafe global::Android.Graphics.Drawables.Drawable? GetDrawable (string? key)
		{
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "getDrawable.(Ljava/lang/String;)Landroid/graphics/drawable/Drawable;";
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_key);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				// The returned drawable's local reference passes to the wrapper, so a missing
				// entry yields null.
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.Drawable> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
			}
		}

		/// <summary>
		/// <para>Returns the drawable.</para>
		/// </summary>
		/// <returns>the drawble if cache exists or defaultValue otherwise</returns>
		/// <remarks><para>Returns the drawable.</para></remarks>
		// Metadata.xml XPath method reference: path="/class[@name='CacheDoubleUtils']/method[@name='getDrawable' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.graphics.drawable.Drawable']]"
		[global::Android.Runtime.Register ("getDrawable", "(Ljava/lang/String;Landroid/graphics/drawable/Drawable;)Landroid/graphics/drawable/Drawable;", "")]
		public unsafe global::Android.Graphics.Drawables.Drawable? GetDrawable (string? key, global::Android.Graphics.Drawables.Drawable? defaultValue)
		{
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "getDrawable.(Ljava/lang/String;Landroid/graphics/drawable/Drawable;)Landroid/graphics/drawable/Drawable;";
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_key);
				// The default drawable is passed by its peer handle and kept alive in the finally
				// until Java returns.
				__args [1] = new JniArgumentValue (defaultValue);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.Drawable> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				// This keeps the default drawable's peer valid for the whole call.
				GC.KeepAlive (defaultValue);
			}
		}

		/// <summary>
		/// <para>Returns the unique Cache object in the cacheDir directory, singleton mode</para>
		/// </summary>
		/// <param name="cacheMemoryUtils">The specified cache strategy.</param>
		/// <param name="cacheDiskUtils">The specified cache strategy.</param>
		/// <returns>the unique Cache object</returns>
		/// <remarks><para>Returns the unique Cache object in the cacheDir directory, singleton mode</para></remarks>
		// Metadata.xml XPath method reference: path="/class[@name='CacheDoubleUtils']/method[@name='getInstance' and count(parameter)=2 and parameter[1][@type='com.pelvizo.utilcode.util.CacheMemoryUtils'] and parameter[2][@type='com.pelvizo.utilcode.util.CacheDiskUtils']]"
		[global::Android.Runtime.Register ("getInstance", "(Lcom/pelvizo/utilcode/util/CacheMemoryUtils;Lcom/pelvizo/utilcode/util/CacheDiskUtils;)Lcom/pelvizo/utilcode/util/CacheDoubleUtils;", "")]
		public static unsafe global::Com.Pelvizo.Utilcode.Util.CacheDoubleUtils? GetInstance (global::Com.Pelvizo.Utilcode.Util.CacheMemoryUtils? cacheMemoryUtils, global::Com.Pelvizo.Utilcode.Util.CacheDiskUtils? cacheDiskUtils)
		{
			const string __id = "getInstance.(Lcom/pelvizo/utilcode/util/CacheMemoryUtils;Lcom/pelvizo/utilcode/util/CacheDiskUtils;)Lcom/pelvizo/utilcode/util/CacheDoubleUtils;";
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (cacheMemoryUtils);
				__args [1] = new JniArgumentValue (cacheDiskUtils);
				// This is a static call, so no instance is passed. The two strategies go to Java
				// by their peers' handles.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.CacheDoubleUtils> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// This keeps both strategy peers alive until Java has returned the instance built
				// from them.
				GC.KeepAlive (cacheMemoryUtils);
				GC.KeepAlive (cacheDiskUtils);
			}
		}

		/// <summary>
		/// <para>Returns the JSONArray.</para>
		/// </summary>
		/// <param name="key">The key of cache.</param>
		/// <returns>the JSONArray if cache exists or null otherwise</returns>
		/// <remarks><para>Returns the JSONArray.</para></remarks>
		// Metadata.xml XPath method reference: path="/class[@name='CacheDoubleUtils']/method[@name='getJSONArray' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getJSONArray", "(Ljava/lang/String;)Lorg/json/JSONArray;", "")]
		public unsafe global::Org.Json.JSONArray? GetJSONArray (string? key)
		{
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "getJSONArray.(Ljava/lang/String;)Lorg/json/JSONArray;";
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_key);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				// The JSONArray wrapper takes over the returned reference, so only the key needs
				// releasing.
				return global::Java.Lang.Object.GetObject<global::Org.Json.JSONArray> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
			}
		}

		/// <summary>
		/// <para>Returns the JSONArray.</para>
		/// </summary>
		/// <param name="key">The key of cache.</param>
		/// <param name="defaultValue">The default value if the cache doesn't exist.</param>
		/// <returns>the JSONArray if cache exists or defaultValue otherwise</returns>
		/// <remarks><para>Returns the JSONArray.</para></remarks>
		// Metadata.xml XPath method reference: path="/class[@name='CacheDoubleUtils']/method[@name='getJSONArray' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.json.JSONArray']]"
		[global::Android.Runtime.Register ("getJSONArray", "(Ljava/lang/String;Lorg/json/JSONArray;)Lorg/json/JSONArray;", "")]
		public unsafe global::Org.Json.JSONArray? GetJSONArray (string? key, global::Org.Json.JSONArray? defaultValue)
		{
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "getJSONArray.(Ljava/lang/String;Lorg/json/JSONArray;)Lorg/json/JSONArray;";
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_key);
				// The default JSONArray is passed by its existing handle. It is kept alive below,
				// not deleted.
				__args [1] = new JniArgumentValue (defaultValue);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Org.Json.JSONArray> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (defaultValue);
			}
		}

		/// <summary>
		/// <para>Returns the JSONObject.</para>
		/// </summary>
		/// <param name="key">The key of cache.</param>
		/// <returns>the JSONObject if cache exists or null otherwise</returns>
		/// <remarks><para>Returns the JSONObject.</para></remarks>
		// Metadata.xml XPath method reference: path="/class[@name='CacheDoubleUtils']/method[@name='getJSONObject' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getJSONObject", "(Ljava/lang/String;)Lorg/json/JSONObject;", "")]
		public unsafe global::Org.Json.JSONObject? GetJSONObject (string? key)
		{
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "getJSONObject.(Ljava/lang/String;)Lorg/json/JSONObject;";
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_key);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				// The JSONObject wrapper takes over the returned reference, so only the key needs
				// releasing.
				return global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
			}
		}

		/// <summary>
		/// <para>Returns the JSONObject.</para>
		/// </summary>
		/// <param name="key">The key of cache.</param>
		/// <param name="defaultValue">The default value if the cache doesn't exist.</param>
		/// <returns>the JSONObject if cache exists or defaultValue otherwise</returns>
		/// <remarks><para>Returns the JSONObject.</para></remarks>
		// Metadata.xml XPath method reference: path="/class[@name='CacheDoubleUtils']/method[@name='getJSONObject' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.json.JSONObject']]"
		[global::Android.Runtime.Register ("getJSONObject", "(Ljava/lang/String;Lorg/json/JSONObject;)Lorg/json/JSONObject;", "")]
		public unsafe global::Org.Json.JSONObject? GetJSONObject (string? key, global::Org.Json.JSONObject? defaultValue)
		{
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "getJSONObject.(Ljava/lang/String;Lorg/json/JSONObject;)Lorg/json/JSONObject;";
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_key);
				// The default JSONObject travels by its existing handle and is kept alive, not
				// deleted, in the finally.
				__args [1] = new JniArgumentValue (defaultValue);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (defaultValue);
			}
		}

		// Metadata.xml XPath method reference: path="/class[@name='CacheDoubleUtils']/method[@name='getParcelable' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.os.Parcelable.Creator']]"
		[global::Android.Runtime.Register ("getParcelable", "(Ljava/lang/String;Landroid/os/Parcelable$Creator;)Ljava/lang/Object;", "")]
		[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
		public unsafe global::Java.Lang.Object? GetParcelable (string? key, global::Android.OS.IParcelableCreator? creator)
		{
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "getParcelable.(Ljava/lang/String;Landroid/os/Parcelable$Creator;)Ljava/lang/Object;";
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_key);
				// The interface has no Handle of its own, so the creator is cast to
				// Java.Lang.Object. An implementation not derived from it throws
				// InvalidCastException. A null creator is sent as a zero handle, which Java sees
				// as null.
				__args [1] = new JniArgumentValue ((creator == null) ? IntPtr.Zero : ((global::Java.Lang.Object) creator).Handle);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				// Java erases T, so the result arrives as Java.Lang.Object. Callers convert it to
				// their parcelable type themselves, for example with JavaCast.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (creator);
			}
		}

		// Metadata.xml XPath method reference: path="/class[@name='CacheDoubleUtils']/method[@name='getParcelable' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.os.Parcelable.Creator'] and parameter[3][@type='T']]"
		[global::Android.Runtime.Register ("getParcelable", "(Ljava/lang/String;Landroid/os/Parcelable$Creator;Ljava/lang/Object;)Ljava/lang/Object;", "")]
		[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
		public unsafe global::Java.Lang.Object? GetParcelable (string? key, global::Android.OS.IParcelableCreator? creator, global::Java.Lang.Object? defaultValue)
		{
			IntPtr native_key = JNIEnv.NewString (key);
			// ToLocalJniHandle makes a new local reference of its own. The peers passed straight
			// to JniArgumentValue elsewhere do not, so this one needs the matching DeleteLocalRef
			// below.
			IntPtr native_defaultValue = JNIEnv.ToLocalJniHandle (defaultValue);
			const string __id = "getParcelable.(Ljava/lang/String;Landroid/os/Parcelable$Creator;Ljava/lang/Object;)Ljava/lang/Object;";
			try {
				var __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_key);
				// This is the same rule as the two-argument overload. The creator must derive from
				// Java.Lang.Object, and null goes to Java as a zero handle.
				__args [1] = new JniArgumentValue ((creator == null) ? IntPtr.Zero : ((global::Java.Lang.Object) creator).Handle);
				__args [2] = new JniArgumentValue (native_defaultValue);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				// The result is typed as Java.Lang.Object whether it came from the cache or from
				// defaultValue.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				// This releases the reference made by ToLocalJniHandle. The creator's handle
				// belongs to its own peer and is not released here.
				JNIEnv.DeleteLocalRef (native_defaultValue);
				GC.KeepAlive (creator);
				GC.KeepAlive (defaultValue);
			}
		}

		/// <summary>
		/// <para>Returns the object.</para>
		/// </summary>
		/// <param name="key">The key of cache.</param>
		/// <returns>the object if cache exists or null otherwise</returns>
		/// <remarks><para>Returns the object.</para></remarks>
		// Metadata.xml XPath method reference: path="/class[@name='CacheDoubleUtils']/method[@name='getSerializable' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getSerializable", "(Ljava/lang/String;)Ljava/lang/Object;", "")]
		public unsafe global::Java.Lang.Object? GetSerializable (string? key)
		{
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "getSerializable.(Ljava/lang/String;)Ljava/lang/Object;";
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_key);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				// The result is a plain Java.Lang.Object. Callers cast or convert it to the
				// serializable type they stored.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
			}
		}

		/// <summary>
		/// <para>Returns the object.</para>
		/// </summary>
		/// <param name="key">The key of cache.</param>
		/// <param name="defaultValue">The default value if the cache doesn't exist.</param>
		/// <returns>the object if cache exists or defaultValue otherwise</returns>
		/// <remarks><para>Returns the object.</para></remarks>
		// Metadata.xml XPath method reference: path="/class[@name='CacheDoubleUtils']/method[@name='getSerializable' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Object']]"
		[global::Android.Runtime.Register ("getSerializable", "(Ljava/lang/String;Ljava/lang/Object;)Ljava/lang/Object;", "")]
		public unsafe global::Java.Lang.Object? GetSerializable (string? key, global::Java.Lang.Object? defaultValue)
		{
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "getSerializable.(Ljava/lang/String;Ljava/lang/Object;)Ljava/lang/Object;";
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_key);
				// The default object is passed by its peer handle and kept alive until Java
				// returns.
				__args [1] = new JniArgumentValue (defaultValue);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (defaultValue);
			}
		}

		/// <summary>
		/// <para>Returns the string value.</para>
		/// </summary>
		/// <returns>the string value if cache exists or null otherwise</returns>
		/// <remarks><para>Returns the string value.</para></remarks>
		// Metadata.xml XPath method reference: path="/class[@name='CacheDoubleUtils']/method[@name='getString' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getString", "(Ljava/lang/String;)Ljava/lang/String;", "")]
		public unsafe string? GetString (string? key)
		{
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "getString.(Ljava/lang/String;)Ljava/lang/String;";
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_key);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				// GetString builds a managed string and takes over the returned local reference.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
			}
		}

		/// <summary>
		/// <para>Returns the string value.</para>
		/// </summary>
		/// <param name="key">The key of cache.</param>
		/// <param name="defaultValue">The default value if the cache doesn't exist.</param>
		/// <returns>the string value if cache exists or defaultValue otherwise</returns>
		/// <remarks><para>Returns the string value.</para></remarks>
		// Metadata.xml XPath method reference: path="/class[@name='CacheDoubleUtils']/method[@name='getString' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getString", "(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", "")]
		public unsafe string? GetString (string? key, string? defaultValue)
		{
			IntPtr native_key = JNIEnv.NewString (key);
			// The default becomes a second Java string owned by this method. It is released in the
			// finally along with the key.
			IntPtr native_defaultValue = JNIEnv.NewString (defaultValue);
			const string __id = "getString.(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;";
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue (native_defaultValue);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				// The result is either the cached text or the Java copy of defaultValue, converted
				// back to a managed string.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				JNIEnv.DeleteLocalRef (native_defaultValue);
			}
		}

		/// <summary>
		/// <para>Put bitmap in cache.</para>
		/// </summary>
		/// <param name="key">The key of cache.</param>
		/// <param name="value">The value of cache.</param>
		/// <remarks><para>Put bitmap in cache.</para></remarks>
		// Metadata.xml XPath method reference: path="/class[@name='CacheDoubleUtils']/method[@name='put' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.graphics.Bitmap']]"
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;Landroid/graphics/Bitmap;)V", "")]
		public unsafe void Put (string? key, global::Android.Graphics.Bitmap? value)
		{
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "put.(Ljava/lang/String;Landroid/graphics/Bitmap;)V";
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_key);
				// The bitmap is passed by its peer handle. KeepAlive in the finally holds the peer
				// until Java returns.
				__args [1] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (value);
			}
		}

		/// <summary>
		/// <para>Put bitmap in cache.</para>
		/// </summary>
		/// <param name="key">The key of cache.</param>
		/// <param name="value">The value of cache.</param>
		/// <param name="saveTime">The save time of cache, in seconds.</param>
		/// <remarks><para>Put bitmap in cache.</para></remarks>
		// Metadata.xml XPath method reference: path="/class[@name='CacheDoubleUtils']/method[@name='put' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.graphics.Bitmap'] and parameter[3][@type='int']]"
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;Landroid/graphics/Bitmap;I)V", "")]
		public unsafe void Put (string? key, global::Android.Graphics.Bitmap? value, int saveTime)
		{
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "put.(Ljava/lang/String;Landroid/graphics/Bitmap;I)V";
			try {
				var __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue (value);
				__args [2] = new JniArgumentValue (saveTime);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (value);
			}
		}

		/// <summary>
		/// <para>Put drawable in cache.</para>
		/// </summary>
		/// <param name="key">The key of cache.</param>
		/// <param name="value">The value of cache.</param>
		/// <remarks><para>Put drawable in cache.</para></remarks>
		// Metadata.xml XPath method reference: path="/class[@name='CacheDoubleUtils']/method[@name='put' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.graphics.drawable.Drawable']]"
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;Landroid/graphics/drawable/Drawable;)V", "")]
		public unsafe void Put (string? key, global::Android.Graphics.Drawables.Drawable? value)
		{
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "put.(Ljava/lang/String;Landroid/graphics/drawable/Drawable;)V";
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_key);
				// The drawable is passed by its peer handle, and the peer is kept alive until the
				// put completes.
				__args [1] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (value);
			}
		}

		/// <summary>
		/// <para>Put drawable in cache.</para>
		/// </summary>
		/// <param name="key">The key of cache.</param>
		/// <param name="value">The value of cache.</param>
		/// <param name="saveTime">The save time of cache, in seconds.</param>
		/// <remarks><para>Put drawable in cache.</para></remarks>
		// Metadata.xml XPath method reference: path="/class[@name='CacheDoubleUtils']/method[@name='put' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.graphics.drawable.Drawable'] and parameter[3][@type='int']]"
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;Landroid/graphics/drawable/Drawable;I)V", "")]
		public unsafe void Put (string? key, global::Android.Graphics.Drawables.Drawable? value, int saveTime)
		{
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "put.(Ljava/lang/String;Landroid/graphics/drawable/Drawable;I)V";
			try {
				var __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue (value);
				__args [2] = new JniArgumentValue (saveTime);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (value);
			}
		}

		// Metadata.xml XPath method reference: path="/class[@name='CacheDoubleUtils']/method[@name='put' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.os.Parcelable']]"
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;Landroid/os/Parcelable;)V", "")]
		public unsafe void Put (string? key, global::Android.OS.IParcelable? value)
		{
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "put.(Ljava/lang/String;Landroid/os/Parcelable;)V";
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_key);
				// The parcelable is cast to Java.Lang.Object to reach its handle, so
				// implementations must derive from it. A null value is sent as a zero handle.
				__args [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (value);
			}
		}

		// Metadata.xml XPath method reference: path="/class[@name='CacheDoubleUtils']/method[@name='put' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.os.Parcelable'] and parameter[3][@type='int']]"
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;Landroid/os/Parcelable;I)V", "")]
		public unsafe void Put (string? key, global::Android.OS.IParcelable? value, int saveTime)
		{
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "put.(Ljava/lang/String;Landroid/os/Parcelable;I)V";
			try {
				var __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_key);
				// This cast works as in the two-argument put. Only the trailing int for saveTime
				// differs.
				__args [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				__args [2] = new JniArgumentValue (saveTime);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (value);
			}
		}

		/// <summary>
		/// <para>Put bytes in cache.</para>
		/// </summary>
		/// <param name="key">The key of cache.</param>
		/// <param name="value">The value of cache.</param>
		/// <remarks><para>Put bytes in cache.</para></remarks>
		// Metadata.xml XPath method reference: path="/class[@name='CacheDoubleUtils']/method[@name='put' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='byte[]']]"
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;[B)V", "")]
		public unsafe void Put (string? key, byte[]? value)
		{
			IntPtr native_key = JNIEnv.NewString (key);
			// The bytes are converted into a new Java array before the call, so Java receives its
			// own array rather than the managed one.
			IntPtr native_value = JNIEnv.NewArray (value);
			const string __id = "put.(Ljava/lang/String;[B)V";
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue (native_value);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				// A null value leaves nothing to copy back or release. That is why the copy and
				// the DeleteLocalRef both sit inside this check.
				if (value != null) {
					// This copies the Java array's contents back into the caller's array after the
					// call. Whatever the Java side left in it ends up in the managed array the
					// caller passed in.
					JNIEnv.CopyArray (native_value, value);
					JNIEnv.DeleteLocalRef (native_value);
				}
				GC.KeepAlive (value);
			}
		}

		/// <summary>
		/// <para>Put bytes in cache.</para>
		/// </summary>
		/// <param name="key">The key of cache.</param>
		/// <param name="value">The value of cache.</param>
		/// <param name="saveTime">The save time of cache, in seconds.</param>
		/// <remarks><para>Put bytes in cache.</para></remarks>
		// Metadata.xml XPath method reference: path="/class[@name='CacheDoubleUtils']/method[@name='put' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='byte[]'] and parameter[3][@type='int']]"
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;[BI)V", "")]
		public unsafe void Put (string? key, byte[]? value, int saveTime)
		{
			IntPtr native_key = JNIEnv.NewString (key);
			// This converts the bytes as in the two-argument put, before the try, so the finally
			// only handles an array that exists.
			IntPtr native_value = JNIEnv.NewArray (value);
			const string __id = "put.(Ljava/lang/String;[BI)V";
			try {
				var __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue (native_value);
				__args [2] = new JniArgumentValue (saveTime);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				if (value != null) {
					// This copies the Java array's contents back into the caller's array after the
					// put. A null value skips the copy and the release, so both run only for a
					// real array.
					JNIEnv.CopyArray (native_value, value);
					JNIEnv.DeleteLocalRef (native_value);
				}
				GC.KeepAlive (value);
			}
		}

		/// <summary>
		/// <para>Put serializable in cache.</para>
		/// </summary>
		/// <param name="key">The key of cache.</param>
		/// <param name="value">The value of cache.</param>
		/// <remarks><para>Put serializable in cache.</para></remarks>
		// Metadata.xml XPath method reference: path="/class[@name='CacheDoubleUtils']/method[@name='put' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.io.Serializable']]"
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;Ljava/io/Serializable;)V", "")]
		public unsafe void Put (string? key, global::Java.IO.ISerializable? value)
		{
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "put.(Ljava/lang/String;Ljava/io/Serializable;)V";
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_key);
				// The serializable is cast to Java.Lang.Object to reach its handle; the cast
				// throws InvalidCastException for any other implementation. A null value is sent
				// as a zero handle.
				__args [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (value);
			}
		}

		/// <summary>
		/// <para>Put serializable in cache.</para>
		/// </summary>
		/// <param name="key">The key of cache.</param>
		/// <param name="value">The value of cache.</param>
		/// <param name="saveTime">The save time of cache, in seconds.</param>
		/// <remarks><para>Put serializable in cache.</para></remarks>
		// Metadata.xml XPath method reference: path="/class[@name='CacheDoubleUtils']/method[@name='put' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.io.Serializable'] and parameter[3][@type='int']]"
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;Ljava/io/Serializable;I)V", "")]
		public unsafe void Put (string? key, global::Java.IO.ISerializable? value, int saveTime)
		{
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "put.(Ljava/lang/String;Ljava/io/Serializable;I)V";
			try {
				var __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_key);
				// The cast and the null handling match the two-argument serializable put.
				__args [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				__args [2] = new JniArgumentValue (saveTime);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (value);
			}
		}

		/// <summary>
		/// <para>Put string value in cache.</para>
		/// </summary>
		/// <param name="key">The key of cache.</param>
		/// <param name="value">The value of cache.</param>
		/// <remarks><para>Put string value in cache.</para></remarks>
		// Metadata.xml XPath method reference: path="/class[@name='CacheDoubleUtils']/method[@name='put' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		public unsafe void Put (string? key, string? value)
		{
			IntPtr native_key = JNIEnv.NewString (key);
			// Key and value are both new Java strings, so both local references are deleted in the
			// finally.
			IntPtr native_value = JNIEnv.NewString (value);
			const string __id = "put.(Ljava/lang/String;Ljava/lang/String;)V";
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue (native_value);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// <para>Put string value in cache.</para>
		/// </summary>
		/// <param name="key">The key of cache.</param>
		/// <param name="value">The value of cache.</param>
		/// <param name="saveTime">The save time of cache, in seconds.</param>
		/// <remarks><para>Put string value in cache.</para></remarks>
		// Metadata.xml XPath method reference: path="/class[@name='CacheDoubleUtils']/method[@name='put' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='int']]"
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;Ljava/lang/String;I)V", "")]
		public unsafe void Put (string? key, string? value, int saveTime)
		{
			IntPtr native_key = JNIEnv.NewString (key);
			// Both strings are created before the try. The finally releases both, whether or not
			// Java throws.
			IntPtr native_value = JNIEnv.NewString (value);
			const string __id = "put.(Ljava/lang/String;Ljava/lang/String;I)V";
			try {
				var __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue (native_value);
				__args [2] = new JniArgumentValue (saveTime);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// <para>Put JSONArray in cache.</para>
		/// </summary>
		/// <param name="key">The key of cache.</param>
		/// <param name="value">The value of cache.</param>
		/// <remarks><para>Put JSONArray in cache.</para></remarks>
		// Metadata.xml XPath method reference: path="/class[@name='CacheDoubleUtils']/method[@name='put' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.json.JSONArray']]"
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;Lorg/json/JSONArray;)V", "")]
		public unsafe void Put (string? key, global::Org.Json.JSONArray? value)
		{
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "put.(Ljava/lang/String;Lorg/json/JSONArray;)V";
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_key);
				// The JSONArray is passed by its existing peer handle. Only the key is a new
				// reference to delete.
				__args [1] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (value);
			}
		}

		/// <summary>
		/// <para>Put JSONArray in cache.</para>
		/// </summary>
		/// <param name="key">The key of cache.</param>
		/// <param name="value">The value of cache.</param>
		/// <param name="saveTime">The save time of cache, in seconds.</param>
		/// <remarks><para>Put JSONArray in cache.</para></remarks>
		// Metadata.xml XPath method reference: path="/class[@name='CacheDoubleUtils']/method[@name='put' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.json.JSONArray'] and parameter[3][@type='int']]"
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;Lorg/json/JSONArray;I)V", "")]
		public unsafe void Put (string? key, global::Org.Json.JSONArray? value, int saveTime)
		{
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "put.(Ljava/lang/String;Lorg/json/JSONArray;I)V";
			try {
				var __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue (value);
				__args [2] = new JniArgumentValue (saveTime);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (value);
			}
		}

		/// <summary>
		/// <para>Put JSONObject in cache.</para>
		/// </summary>
		/// <param name="key">The key of cache.</param>
		/// <param name="value">The value of cache.</param>
		/// <remarks><para>Put JSONObject in cache.</para></remarks>
		// Metadata.xml XPath method reference: path="/class[@name='CacheDoubleUtils']/method[@name='put' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.json.JSONObject']]"
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;Lorg/json/JSONObject;)V", "")]
		public unsafe void Put (string? key, global::Org.Json.JSONObject? value)
		{
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "put.(Ljava/lang/String;Lorg/json/JSONObject;)V";
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_key);
				// The JSONObject is passed by its peer handle, and KeepAlive holds it through the
				// call.
				__args [1] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (value);
			}
		}

		/// <summary>
		/// <para>Put JSONObject in cache.</para>
		/// </summary>
		/// <param name="key">The key of cache.</param>
		/// <param name="value">The value of cache.</param>
		/// <param name="saveTime">The save time of cache, in seconds.</param>
		/// <remarks><para>Put JSONObject in cache.</para></remarks>
		// Metadata.xml XPath method reference: path="/class[@name='CacheDoubleUtils']/method[@name='put' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.json.JSONObject'] and parameter[3][@type='int']]"
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;Lorg/json/JSONObject;I)V", "")]
		public unsafe void Put (string? key, global::Org.Json.JSONObject? value, int saveTime)
		{
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "put.(Ljava/lang/String;Lorg/json/JSONObject;I)V";
			try {
				var __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_key);
				// saveTime is seconds as an int, matching the signature's trailing I.
				__args [1] = new JniArgumentValue (value);
				__args [2] = new JniArgumentValue (saveTime);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (value);
			}
		}

		/// <summary>
		/// <para>Remove the cache by key.</para>
		/// </summary>
		/// <param name="key">The key of cache.</param>
		/// <remarks><para>Remove the cache by key.</para></remarks>
		// Metadata.xml XPath method reference: path="/class[@name='CacheDoubleUtils']/method[@name='remove' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("remove", "(Ljava/lang/String;)V", "")]
		public unsafe void Remove (string? key)
		{
			// Only the key crosses to Java. Its local reference is released in the finally even if
			// the removal throws.
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "remove.(Ljava/lang/String;)V";
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_key);
				// Remove has no result, so the void invoke is used. Any Java exception propagates
				// to the caller after the finally runs.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
			}
		}

	}
}
