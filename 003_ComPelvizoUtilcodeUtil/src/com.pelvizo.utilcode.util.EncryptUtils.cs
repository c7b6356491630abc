/*
 * Gives managed code the static methods of one Java class. Each public method turns its managed
 * arguments into JNI values. It calls the Java static method through the shared _members table,
 * using a key built from the method name and its JNI descriptor. It converts the returned Java
 * array or string into a managed one, and releases its local references in a finally block. Byte
 * arrays reach Java as new Java arrays, and their contents are copied back after the call. No
 * state is shared apart from _members, which holds the class and method lookups, so the methods
 * can be called in any order.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;


namespace Com.Pelvizo.Utilcode.Util {
	/// <summary>
	/// Binds the Java class com/pelvizo/utilcode/util/EncryptUtils. DoNotGenerateAcw=true means no
	/// Android callable wrapper is generated, because managed code only calls into an existing Java
	/// class and Java never calls back into this type. Every public member is a static pass-through
	/// to the Java static method with the same name and signature.
	/// </summary>
	[global::Android.Runtime.Register ("com/pelvizo/utilcode/util/EncryptUtils", DoNotGenerateAcw=true)]
	public sealed class EncryptUtils : global::Java.Lang.Object {
		/// <summary>
		/// JNI handle of the bound Java class, read from the same _members instance that
		/// ThresholdClass uses below, so the two properties always hand out the same class handle.
		/// It is internal, so only code in this assembly can reach it.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Single lookup table for this type, shared by every method in the class. It pairs the
		/// Java class name with the managed type. Its StaticMethods member resolves each
		/// "name.descriptor" key used below to a Java static method and reuses that result on later
		/// calls. If the class name in this string stops matching the Java class, calls through it
		/// fail at run time because the class cannot be found.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/pelvizo/utilcode/util/EncryptUtils", typeof (EncryptUtils));

		/// <summary>
		/// Gives the Java.Lang.Object base class the same _members table, so member lookups done by
		/// the base class resolve against this Java class. The two attributes only hide the
		/// property from debugger variable views and from editor completion; they do not change
		/// behaviour.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Java class handle that the base class treats as this binding's threshold. It comes from
		/// _members, so it names the same class as class_ref.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed type paired with ThresholdClass. _members was built with typeof (EncryptUtils),
		/// so this returns that type.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference instead of creating a Java object. The transfer
		/// argument tells the base class whether it takes ownership of that reference and must
		/// release it later. Every public member below is static, so callers never need an instance
		/// to use them.
		/// </summary>
		internal EncryptUtils (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='decrypt3DES' and count(parameter)=4 and parameter[1][@type='byte[]'] and parameter[2][@type='byte[]'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='byte[]']]"
		[Register ("decrypt3DES", "([B[BLjava/lang/String;[B)[B", "")]
		public static unsafe byte[] Decrypt3DES (byte[] data, byte[] key, string? transformation, byte[]? iv)
		{
			// Each managed array is duplicated into a fresh Java byte[], and a local reference to
			// that Java array comes back as an IntPtr. The Java method works on these copies, not
			// on the caller's memory. All four conversions happen before the try, so the finally
			// block below can see every handle.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewArray (data);
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewArray (key);
			// transformation is a managed string, so it becomes a Java String local reference
			// rather than an array. Unlike the arrays, it gets no copy-back afterwards, because a
			// Java String cannot be changed by the method it is passed to.
			IntPtr native_transformation = global::Android.Runtime.JNIEnv.NewString (transformation);
			IntPtr native_iv = global::Android.Runtime.JNIEnv.NewArray (iv);
			try {
				// Four argument slots, one per parameter in the descriptor, placed on the stack so
				// nothing is heap-allocated and the buffer is gone when the method returns. Slot
				// order must follow the descriptor. ([B[BLjava/lang/String;[B)[B reads as byte[],
				// byte[], String, byte[] in, byte[] out, which is data, key, transformation, iv
				// here. Swapping data and key in slots 0 and 1 would still compile, but Java would
				// receive the arrays the wrong way round.
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_data);
				__args [1] = new JniArgumentValue (native_key);
				__args [2] = new JniArgumentValue (native_transformation);
				__args [3] = new JniArgumentValue (native_iv);
				// The key joins the Java method name and its JNI descriptor with a dot. _members
				// resolves it to a static method ID on first use and reuses that ID afterwards.
				// Java overloads that share a name differ only in the descriptor part, so this
				// string must match the Java signature character for character, or the lookup
				// fails when the method is first called.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("decrypt3DES.([B[BLjava/lang/String;[B)[B", __args);
				// The descriptor ends in [B, so the Java method returns a byte[]. GetArray builds
				// a new managed byte[] from it, and the cast turns the untyped array into byte[].
				// TransferLocalRef hands GetArray the local reference returned by the call, and
				// GetArray releases it, so that handle must not be deleted again here.
				return (byte[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				// The finally block runs whether the Java call returns normally or throws, so
				// local references are released on both paths. Each array handle is read by
				// CopyArray before DeleteLocalRef, because a handle is no longer valid once
				// deleted. The null test on the managed array decides whether copy-back and
				// release run at all.
				if (data != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_data, data);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				}
				if (key != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_key, key);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				}
				// Local references stay alive until released, and the JNI local reference table
				// has a fixed capacity. Releasing the string here, and the arrays above, keeps a
				// long loop of calls into this class from filling that table.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_transformation);
				if (iv != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_iv, iv);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_iv);
				}

				// GC.KeepAlive keeps each managed array reachable up to this point, so the
				// collector cannot reclaim it while the Java call and the copy-back are still
				// running. transformation has no matching call, because nothing after NewString
				// depends on the managed string.
				global::System.GC.KeepAlive (data);
				global::System.GC.KeepAlive (key);
				global::System.GC.KeepAlive (iv);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='decryptAES' and count(parameter)=4 and parameter[1][@type='byte[]'] and parameter[2][@type='byte[]'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='byte[]']]"
		[Register ("decryptAES", "([B[BLjava/lang/String;[B)[B", "")]
		public static unsafe byte[] DecryptAES (byte[] data, byte[] key, string? transformation, byte[]? iv)
		{
			// Same marshalling as Decrypt3DES, but aimed at the Java method decryptAES with the
			// identical descriptor ([B[BLjava/lang/String;[B)[B. data, key and iv go across as new
			// Java arrays, and transformation goes as a Java String. Only the name in the lookup
			// key differs, so a change to argument handling in one of these methods usually
			// belongs in the other as well.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewArray (data);
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewArray (key);
			IntPtr native_transformation = global::Android.Runtime.JNIEnv.NewString (transformation);
			IntPtr native_iv = global::Android.Runtime.JNIEnv.NewArray (iv);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_data);
				__args [1] = new JniArgumentValue (native_key);
				__args [2] = new JniArgumentValue (native_transformation);
				__args [3] = new JniArgumentValue (native_iv);
				// Resolves decryptAES with the four-argument descriptor. If the Java method
				// throws, control leaves through the finally block below, which still copies the
				// arrays back and frees every handle before the exception reaches the caller.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("decryptAES.([B[BLjava/lang/String;[B)[B", __args);
				return (byte[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				// If Java wrote into any of its array arguments, CopyArray carries that change
				// back into data, key or iv. A caller that reuses these arrays after the call
				// therefore sees whatever the Java method left in them.
				if (data != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_data, data);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				}
				if (key != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_key, key);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				}
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_transformation);
				if (iv != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_iv, iv);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_iv);
				}

				global::System.GC.KeepAlive (data);
				global::System.GC.KeepAlive (key);
				global::System.GC.KeepAlive (iv);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='decryptBase64AES' and count(parameter)=4 and parameter[1][@type='byte[]'] and parameter[2][@type='byte[]'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='byte[]']]"
		[Register ("decryptBase64AES", "([B[BLjava/lang/String;[B)[B", "")]
		public static unsafe byte[] DecryptBase64AES (byte[] data, byte[] key, string? transformation, byte[]? iv)
		{
			// data arrives as raw bytes, not as a string, and the result also comes back as bytes
			// because the descriptor ends in [B. Any Base64 handling happens inside the Java
			// method decryptBase64AES; the managed side only moves arrays across.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewArray (data);
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewArray (key);
			IntPtr native_transformation = global::Android.Runtime.JNIEnv.NewString (transformation);
			IntPtr native_iv = global::Android.Runtime.JNIEnv.NewArray (iv);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_data);
				__args [1] = new JniArgumentValue (native_key);
				__args [2] = new JniArgumentValue (native_transformation);
				__args [3] = new JniArgumentValue (native_iv);
				// The key string must name decryptBase64AES exactly. The managed method name is
				// not used in the lookup, so renaming the C# method does not affect which Java
				// method runs.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("decryptBase64AES.([B[BLjava/lang/String;[B)[B", __args);
				return (byte[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				// Cleanup mirrors the four conversions at the top. Three arrays are copied back
				// and released when non-null, and the transformation string is released after
				// them.
				if (data != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_data, data);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				}
				if (key != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_key, key);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				}
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_transformation);
				if (iv != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_iv, iv);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_iv);
				}

				global::System.GC.KeepAlive (data);
				global::System.GC.KeepAlive (key);
				global::System.GC.KeepAlive (iv);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='decryptBase64DES' and count(parameter)=4 and parameter[1][@type='byte[]'] and parameter[2][@type='byte[]'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='byte[]']]"
		[Register ("decryptBase64DES", "([B[BLjava/lang/String;[B)[B", "")]
		public static unsafe byte[] DecryptBase64DES (byte[] data, byte[] key, string? transformation, byte[]? iv)
		{
			// Fourth method in the same four-argument family: byte[] data, byte[] key, String
			// transformation and byte[] iv, with a byte[] result. It calls the Java method
			// decryptBase64DES, and the managed side does no Base64 work itself.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewArray (data);
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewArray (key);
			IntPtr native_transformation = global::Android.Runtime.JNIEnv.NewString (transformation);
			IntPtr native_iv = global::Android.Runtime.JNIEnv.NewArray (iv);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_data);
				__args [1] = new JniArgumentValue (native_key);
				__args [2] = new JniArgumentValue (native_transformation);
				__args [3] = new JniArgumentValue (native_iv);
				// Same descriptor as the other array-in, array-out cipher calls,
				// ([B[BLjava/lang/String;[B)[B. Only the method name before the dot selects
				// decryptBase64DES.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("decryptBase64DES.([B[BLjava/lang/String;[B)[B", __args);
				return (byte[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				if (data != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_data, data);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				}
				if (key != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_key, key);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				}
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_transformation);
				if (iv != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_iv, iv);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_iv);
				}

				global::System.GC.KeepAlive (data);
				global::System.GC.KeepAlive (key);
				global::System.GC.KeepAlive (iv);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='decryptBase64RSA' and count(parameter)=4 and parameter[1][@type='byte[]'] and parameter[2][@type='byte[]'] and parameter[3][@type='int'] and parameter[4][@type='java.lang.String']]"
		[Register ("decryptBase64RSA", "([B[BILjava/lang/String;)[B", "")]
		public static unsafe byte[] DecryptBase64RSA (byte[] data, byte[] privateKey, int keySize, string? transformation)
		{
			// Only three JNI references are made here: data and privateKey as arrays and
			// transformation as a string. keySize is a plain int, which goes into its argument
			// slot by value and needs neither conversion nor cleanup.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewArray (data);
			IntPtr native_privateKey = global::Android.Runtime.JNIEnv.NewArray (privateKey);
			IntPtr native_transformation = global::Android.Runtime.JNIEnv.NewString (transformation);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_data);
				__args [1] = new JniArgumentValue (native_privateKey);
				__args [2] = new JniArgumentValue (keySize);
				__args [3] = new JniArgumentValue (native_transformation);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("decryptBase64RSA.([B[BILjava/lang/String;)[B", __args);
				return (byte[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				// Cleanup covers two arrays and one string, since this descriptor has no iv.
				// privateKey is copied back and released on the same terms as data.
				if (data != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_data, data);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				}
				if (privateKey != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_privateKey, privateKey);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_privateKey);
				}
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_transformation);

				global::System.GC.KeepAlive (data);
				global::System.GC.KeepAlive (privateKey);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='decryptBase64_3DES' and count(parameter)=4 and parameter[1][@type='byte[]'] and parameter[2][@type='byte[]'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='byte[]']]"
		[Register ("decryptBase64_3DES", "([B[BLjava/lang/String;[B)[B", "")]
		public static unsafe byte[] DecryptBase64_3DES (byte[] data, byte[] key, string? transformation, byte[]? iv)
		{
			// The managed name keeps the underscore of the Java method decryptBase64_3DES. The
			// lookup key below must keep that spelling too, because it is matched against the Java
			// name, not the C# one.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewArray (data);
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewArray (key);
			IntPtr native_transformation = global::Android.Runtime.JNIEnv.NewString (transformation);
			IntPtr native_iv = global::Android.Runtime.JNIEnv.NewArray (iv);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_data);
				__args [1] = new JniArgumentValue (native_key);
				__args [2] = new JniArgumentValue (native_transformation);
				__args [3] = new JniArgumentValue (native_iv);
				// Resolves decryptBase64_3DES with the usual cipher descriptor. The returned Java
				// byte[] is turned into a managed array by GetArray on the next line.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("decryptBase64_3DES.([B[BLjava/lang/String;[B)[B", __args);
				return (byte[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				if (data != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_data, data);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				}
				if (key != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_key, key);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				}
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_transformation);
				if (iv != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_iv, iv);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_iv);
				}

				global::System.GC.KeepAlive (data);
				global::System.GC.KeepAlive (key);
				global::System.GC.KeepAlive (iv);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='decryptDES' and count(parameter)=4 and parameter[1][@type='byte[]'] and parameter[2][@type='byte[]'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='byte[]']]"
		[Register ("decryptDES", "([B[BLjava/lang/String;[B)[B", "")]
		public static unsafe byte[] DecryptDES (byte[] data, byte[] key, string? transformation, byte[]? iv)
		{
			// Array-in, array-out call to the Java method decryptDES. data, key and iv each become
			// a separate Java array, and transformation becomes a Java String, before the try
			// block starts.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewArray (data);
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewArray (key);
			IntPtr native_transformation = global::Android.Runtime.JNIEnv.NewString (transformation);
			IntPtr native_iv = global::Android.Runtime.JNIEnv.NewArray (iv);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_data);
				__args [1] = new JniArgumentValue (native_key);
				__args [2] = new JniArgumentValue (native_transformation);
				__args [3] = new JniArgumentValue (native_iv);
				// The descriptor string matches Decrypt3DES and DecryptAES exactly; the three
				// lookups differ only by the method name in front of the dot.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("decryptDES.([B[BLjava/lang/String;[B)[B", __args);
				return (byte[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				if (data != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_data, data);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				}
				if (key != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_key, key);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				}
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_transformation);
				if (iv != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_iv, iv);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_iv);
				}

				global::System.GC.KeepAlive (data);
				global::System.GC.KeepAlive (key);
				global::System.GC.KeepAlive (iv);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='decryptHexString3DES' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='byte[]'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='byte[]']]"
		[Register ("decryptHexString3DES", "(Ljava/lang/String;[BLjava/lang/String;[B)[B", "")]
		public static unsafe byte[] DecryptHexString3DES (string? data, byte[] key, string? transformation, byte[]? iv)
		{
			// Here data is a managed string, so it becomes a Java String through NewString rather
			// than an array. For that reason the descriptor
			// (Ljava/lang/String;[BLjava/lang/String;[B)[B begins with a String where the byte[]
			// variants begin with [B.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewString (data);
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewArray (key);
			IntPtr native_transformation = global::Android.Runtime.JNIEnv.NewString (transformation);
			IntPtr native_iv = global::Android.Runtime.JNIEnv.NewArray (iv);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_data);
				__args [1] = new JniArgumentValue (native_key);
				__args [2] = new JniArgumentValue (native_transformation);
				__args [3] = new JniArgumentValue (native_iv);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("decryptHexString3DES.(Ljava/lang/String;[BLjava/lang/String;[B)[B", __args);
				return (byte[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				// data is released without a null test and never copied back, since a Java String
				// cannot be modified and there is nothing to return to the caller. Only key and iv
				// take the array path with copy-back.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				if (key != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_key, key);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				}
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_transformation);
				if (iv != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_iv, iv);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_iv);
				}

				// Only key and iv are kept alive. The managed data string is not used again after
				// NewString, so it needs no KeepAlive.
				global::System.GC.KeepAlive (key);
				global::System.GC.KeepAlive (iv);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='decryptHexStringAES' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='byte[]'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='byte[]']]"
		[Register ("decryptHexStringAES", "(Ljava/lang/String;[BLjava/lang/String;[B)[B", "")]
		public static unsafe byte[] DecryptHexStringAES (string? data, byte[] key, string? transformation, byte[]? iv)
		{
			// String-input form for decryptHexStringAES. data goes across as a Java String, key
			// and iv as new Java arrays, transformation as another String, and the result returns
			// as a byte[] because the descriptor ends in [B.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewString (data);
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewArray (key);
			IntPtr native_transformation = global::Android.Runtime.JNIEnv.NewString (transformation);
			IntPtr native_iv = global::Android.Runtime.JNIEnv.NewArray (iv);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_data);
				__args [1] = new JniArgumentValue (native_key);
				__args [2] = new JniArgumentValue (native_transformation);
				__args [3] = new JniArgumentValue (native_iv);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("decryptHexStringAES.(Ljava/lang/String;[BLjava/lang/String;[B)[B", __args);
				return (byte[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				// Two string references, data and transformation, are released outright. The two
				// arrays are copied back first and then released.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				if (key != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_key, key);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				}
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_transformation);
				if (iv != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_iv, iv);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_iv);
				}

				global::System.GC.KeepAlive (key);
				global::System.GC.KeepAlive (iv);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='decryptHexStringDES' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='byte[]'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='byte[]']]"
		[Register ("decryptHexStringDES", "(Ljava/lang/String;[BLjava/lang/String;[B)[B", "")]
		public static unsafe byte[] DecryptHexStringDES (string? data, byte[] key, string? transformation, byte[]? iv)
		{
			// Same shape as DecryptHexString3DES and DecryptHexStringAES: string data, array key,
			// string transformation, array iv. Only the Java method name decryptHexStringDES in
			// the lookup key differs.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewString (data);
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewArray (key);
			IntPtr native_transformation = global::Android.Runtime.JNIEnv.NewString (transformation);
			IntPtr native_iv = global::Android.Runtime.JNIEnv.NewArray (iv);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_data);
				__args [1] = new JniArgumentValue (native_key);
				__args [2] = new JniArgumentValue (native_transformation);
				__args [3] = new JniArgumentValue (native_iv);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("decryptHexStringDES.(Ljava/lang/String;[BLjava/lang/String;[B)[B", __args);
				return (byte[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				// data is released first with no copy-back. The array arguments follow with
				// CopyArray before their handles are deleted.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				if (key != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_key, key);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				}
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_transformation);
				if (iv != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_iv, iv);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_iv);
				}

				global::System.GC.KeepAlive (key);
				global::System.GC.KeepAlive (iv);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='decryptHexStringRSA' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='byte[]'] and parameter[3][@type='int'] and parameter[4][@type='java.lang.String']]"
		[Register ("decryptHexStringRSA", "(Ljava/lang/String;[BILjava/lang/String;)[B", "")]
		public static unsafe byte[] DecryptHexStringRSA (string? data, byte[] privateKey, int keySize, string? transformation)
		{
			// Mixes both argument patterns: data as a Java String, privateKey as a Java array,
			// keySize by value and transformation as a string. The descriptor
			// (Ljava/lang/String;[BILjava/lang/String;)[B lists them in that order.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewString (data);
			IntPtr native_privateKey = global::Android.Runtime.JNIEnv.NewArray (privateKey);
			IntPtr native_transformation = global::Android.Runtime.JNIEnv.NewString (transformation);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_data);
				__args [1] = new JniArgumentValue (native_privateKey);
				__args [2] = new JniArgumentValue (keySize);
				__args [3] = new JniArgumentValue (native_transformation);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("decryptHexStringRSA.(Ljava/lang/String;[BILjava/lang/String;)[B", __args);
				return (byte[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				// Only privateKey gets copy-back. The two string references are simply released,
				// and privateKey is the only argument kept alive below.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				if (privateKey != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_privateKey, privateKey);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_privateKey);
				}
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_transformation);

				global::System.GC.KeepAlive (privateKey);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='decryptRSA' and count(parameter)=4 and parameter[1][@type='byte[]'] and parameter[2][@type='byte[]'] and parameter[3][@type='int'] and parameter[4][@type='java.lang.String']]"
		[Register ("decryptRSA", "([B[BILjava/lang/String;)[B", "")]
		public static unsafe byte[] DecryptRSA (byte[] data, byte[] privateKey, int keySize, string? transformation)
		{
			// Array-in form of the RSA decrypt call. data and privateKey become Java arrays,
			// keySize travels by value and transformation becomes a Java String.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewArray (data);
			IntPtr native_privateKey = global::Android.Runtime.JNIEnv.NewArray (privateKey);
			IntPtr native_transformation = global::Android.Runtime.JNIEnv.NewString (transformation);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_data);
				__args [1] = new JniArgumentValue (native_privateKey);
				__args [2] = new JniArgumentValue (keySize);
				__args [3] = new JniArgumentValue (native_transformation);
				// ([B[BILjava/lang/String;)[B: byte[], byte[], int and String in, byte[] out. The
				// slot order above follows it exactly.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("decryptRSA.([B[BILjava/lang/String;)[B", __args);
				return (byte[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				// Both arrays are copied back and released when non-null. The transformation
				// string is released after them, and keySize needs nothing.
				if (data != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_data, data);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				}
				if (privateKey != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_privateKey, privateKey);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_privateKey);
				}
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_transformation);

				global::System.GC.KeepAlive (data);
				global::System.GC.KeepAlive (privateKey);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='encrypt3DES' and count(parameter)=4 and parameter[1][@type='byte[]'] and parameter[2][@type='byte[]'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='byte[]']]"
		[Register ("encrypt3DES", "([B[BLjava/lang/String;[B)[B", "")]
		public static unsafe byte[] Encrypt3DES (byte[] data, byte[] key, string? transformation, byte[]? iv)
		{
			// Encrypt-side counterpart with the same four arguments and descriptor as Decrypt3DES.
			// Every array goes to Java as a copy, so the Java method cannot reach the caller's
			// arrays except through the copy-back in the finally block.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewArray (data);
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewArray (key);
			IntPtr native_transformation = global::Android.Runtime.JNIEnv.NewString (transformation);
			IntPtr native_iv = global::Android.Runtime.JNIEnv.NewArray (iv);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_data);
				__args [1] = new JniArgumentValue (native_key);
				__args [2] = new JniArgumentValue (native_transformation);
				__args [3] = new JniArgumentValue (native_iv);
				// Resolves encrypt3DES. A descriptor mismatch here is not caught when this code is
				// compiled; it only shows up when the method is first called.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("encrypt3DES.([B[BLjava/lang/String;[B)[B", __args);
				// The result is a fresh managed byte[], separate from data, key and iv, so later
				// changes to it do not touch the arguments.
				return (byte[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				if (data != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_data, data);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				}
				if (key != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_key, key);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				}
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_transformation);
				if (iv != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_iv, iv);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_iv);
				}

				global::System.GC.KeepAlive (data);
				global::System.GC.KeepAlive (key);
				global::System.GC.KeepAlive (iv);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='encrypt3DES2Base64' and count(parameter)=4 and parameter[1][@type='byte[]'] and parameter[2][@type='byte[]'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='byte[]']]"
		[Register ("encrypt3DES2Base64", "([B[BLjava/lang/String;[B)[B", "")]
		public static unsafe byte[] Encrypt3DES2Base64 (byte[]? data, byte[] key, string? transformation, byte[]? iv)
		{
			// data is declared byte[]? here, while Encrypt3DES declares byte[]. The annotation
			// only changes compiler warnings. At run time both methods behave the same, and the
			// null test in finally decides whether copy-back runs.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewArray (data);
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewArray (key);
			IntPtr native_transformation = global::Android.Runtime.JNIEnv.NewString (transformation);
			IntPtr native_iv = global::Android.Runtime.JNIEnv.NewArray (iv);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_data);
				__args [1] = new JniArgumentValue (native_key);
				__args [2] = new JniArgumentValue (native_transformation);
				__args [3] = new JniArgumentValue (native_iv);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("encrypt3DES2Base64.([B[BLjava/lang/String;[B)[B", __args);
				// Although the Java name ends in Base64, the descriptor's return part is [B. The
				// result is therefore converted with GetArray into a byte[], not with GetString
				// into a string.
				return (byte[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				if (data != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_data, data);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				}
				if (key != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_key, key);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				}
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_transformation);
				if (iv != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_iv, iv);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_iv);
				}

				global::System.GC.KeepAlive (data);
				global::System.GC.KeepAlive (key);
				global::System.GC.KeepAlive (iv);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='encrypt3DES2HexString' and count(parameter)=4 and parameter[1][@type='byte[]'] and parameter[2][@type='byte[]'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='byte[]']]"
		[Register ("encrypt3DES2HexString", "([B[BLjava/lang/String;[B)Ljava/lang/String;", "")]
		public static unsafe string Encrypt3DES2HexString (byte[]? data, byte[] key, string? transformation, byte[]? iv)
		{
			// Same inputs as Encrypt3DES2Base64, but the Java method encrypt3DES2HexString returns
			// a String. That changes only the return conversion; argument handling and cleanup
			// stay identical.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewArray (data);
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewArray (key);
			IntPtr native_transformation = global::Android.Runtime.JNIEnv.NewString (transformation);
			IntPtr native_iv = global::Android.Runtime.JNIEnv.NewArray (iv);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_data);
				__args [1] = new JniArgumentValue (native_key);
				__args [2] = new JniArgumentValue (native_transformation);
				__args [3] = new JniArgumentValue (native_iv);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("encrypt3DES2HexString.([B[BLjava/lang/String;[B)Ljava/lang/String;", __args);
				// The descriptor's return part is Ljava/lang/String;, so GetString builds a
				// managed string from the returned Java String. TransferLocalRef lets GetString
				// release the returned reference itself.
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				if (data != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_data, data);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				}
				if (key != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_key, key);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				}
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_transformation);
				if (iv != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_iv, iv);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_iv);
				}

				global::System.GC.KeepAlive (data);
				global::System.GC.KeepAlive (key);
				global::System.GC.KeepAlive (iv);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='encryptAES' and count(parameter)=4 and parameter[1][@type='byte[]'] and parameter[2][@type='byte[]'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='byte[]']]"
		[Register ("encryptAES", "([B[BLjava/lang/String;[B)[B", "")]
		public static unsafe byte[] EncryptAES (byte[] data, byte[] key, string? transformation, byte[]? iv)
		{
			// Cipher call to the Java method encryptAES, with data, key and iv as new Java arrays
			// and transformation as a Java String. The ordering and cleanup match the other
			// four-argument methods.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewArray (data);
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewArray (key);
			IntPtr native_transformation = global::Android.Runtime.JNIEnv.NewString (transformation);
			IntPtr native_iv = global::Android.Runtime.JNIEnv.NewArray (iv);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_data);
				__args [1] = new JniArgumentValue (native_key);
				__args [2] = new JniArgumentValue (native_transformation);
				__args [3] = new JniArgumentValue (native_iv);
				// Key for encryptAES with descriptor ([B[BLjava/lang/String;[B)[B, the same
				// descriptor as decryptAES. The direction of the operation is carried by the
				// method name alone.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("encryptAES.([B[BLjava/lang/String;[B)[B", __args);
				return (byte[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				if (data != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_data, data);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				}
				if (key != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_key, key);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				}
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_transformation);
				if (iv != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_iv, iv);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_iv);
				}

				global::System.GC.KeepAlive (data);
				global::System.GC.KeepAlive (key);
				global::System.GC.KeepAlive (iv);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='encryptAES2Base64' and count(parameter)=4 and parameter[1][@type='byte[]'] and parameter[2][@type='byte[]'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='byte[]']]"
		[Register ("encryptAES2Base64", "([B[BLjava/lang/String;[B)[B", "")]
		public static unsafe byte[] EncryptAES2Base64 (byte[]? data, byte[] key, string? transformation, byte[]? iv)
		{
			// Like Encrypt3DES2Base64, data is annotated as nullable, and the finally block's null
			// test covers that case for copy-back and release.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewArray (data);
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewArray (key);
			IntPtr native_transformation = global::Android.Runtime.JNIEnv.NewString (transformation);
			IntPtr native_iv = global::Android.Runtime.JNIEnv.NewArray (iv);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_data);
				__args [1] = new JniArgumentValue (native_key);
				__args [2] = new JniArgumentValue (native_transformation);
				__args [3] = new JniArgumentValue (native_iv);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("encryptAES2Base64.([B[BLjava/lang/String;[B)[B", __args);
				// Returns bytes, not text: the [B at the end of the descriptor means GetArray,
				// even though the Java name mentions Base64.
				return (byte[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				if (data != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_data, data);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				}
				if (key != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_key, key);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				}
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_transformation);
				if (iv != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_iv, iv);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_iv);
				}

				global::System.GC.KeepAlive (data);
				global::System.GC.KeepAlive (key);
				global::System.GC.KeepAlive (iv);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='encryptAES2HexString' and count(parameter)=4 and parameter[1][@type='byte[]'] and parameter[2][@type='byte[]'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='byte[]']]"
		[Register ("encryptAES2HexString", "([B[BLjava/lang/String;[B)Ljava/lang/String;", "")]
		public static unsafe string EncryptAES2HexString (byte[]? data, byte[] key, string? transformation, byte[]? iv)
		{
			// Hex-string result variant of encryptAES. The four arguments are marshalled exactly
			// as in EncryptAES, and only the return conversion differs.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewArray (data);
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewArray (key);
			IntPtr native_transformation = global::Android.Runtime.JNIEnv.NewString (transformation);
			IntPtr native_iv = global::Android.Runtime.JNIEnv.NewArray (iv);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_data);
				__args [1] = new JniArgumentValue (native_key);
				__args [2] = new JniArgumentValue (native_transformation);
				__args [3] = new JniArgumentValue (native_iv);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("encryptAES2HexString.([B[BLjava/lang/String;[B)Ljava/lang/String;", __args);
				// GetString turns the returned Java String into a managed string and takes over
				// its local reference through TransferLocalRef.
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				if (data != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_data, data);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				}
				if (key != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_key, key);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				}
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_transformation);
				if (iv != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_iv, iv);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_iv);
				}

				global::System.GC.KeepAlive (data);
				global::System.GC.KeepAlive (key);
				global::System.GC.KeepAlive (iv);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='encryptDES' and count(parameter)=4 and parameter[1][@type='byte[]'] and parameter[2][@type='byte[]'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='byte[]']]"
		[Register ("encryptDES", "([B[BLjava/lang/String;[B)[B", "")]
		public static unsafe byte[] EncryptDES (byte[] data, byte[] key, string? transformation, byte[]? iv)
		{
			// Cipher call to encryptDES with the four-argument array and string pattern, and a
			// byte[] result.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewArray (data);
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewArray (key);
			IntPtr native_transformation = global::Android.Runtime.JNIEnv.NewString (transformation);
			IntPtr native_iv = global::Android.Runtime.JNIEnv.NewArray (iv);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_data);
				__args [1] = new JniArgumentValue (native_key);
				__args [2] = new JniArgumentValue (native_transformation);
				__args [3] = new JniArgumentValue (native_iv);
				// The lookup key differs from decryptDES only by the method name; the descriptor
				// is the same.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("encryptDES.([B[BLjava/lang/String;[B)[B", __args);
				return (byte[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				if (data != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_data, data);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				}
				if (key != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_key, key);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				}
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_transformation);
				if (iv != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_iv, iv);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_iv);
				}

				global::System.GC.KeepAlive (data);
				global::System.GC.KeepAlive (key);
				global::System.GC.KeepAlive (iv);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='encryptDES2Base64' and count(parameter)=4 and parameter[1][@type='byte[]'] and parameter[2][@type='byte[]'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='byte[]']]"
		[Register ("encryptDES2Base64", "([B[BLjava/lang/String;[B)[B", "")]
		public static unsafe byte[] EncryptDES2Base64 (byte[]? data, byte[] key, string? transformation, byte[]? iv)
		{
			// Nullable data annotation as in the other ...2Base64 methods. The conversion path is
			// still NewArray, and the result comes back as byte[].
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewArray (data);
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewArray (key);
			IntPtr native_transformation = global::Android.Runtime.JNIEnv.NewString (transformation);
			IntPtr native_iv = global::Android.Runtime.JNIEnv.NewArray (iv);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_data);
				__args [1] = new JniArgumentValue (native_key);
				__args [2] = new JniArgumentValue (native_transformation);
				__args [3] = new JniArgumentValue (native_iv);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("encryptDES2Base64.([B[BLjava/lang/String;[B)[B", __args);
				// Return part [B, so GetArray again, producing a managed byte[].
				return (byte[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				if (data != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_data, data);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				}
				if (key != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_key, key);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				}
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_transformation);
				if (iv != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_iv, iv);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_iv);
				}

				global::System.GC.KeepAlive (data);
				global::System.GC.KeepAlive (key);
				global::System.GC.KeepAlive (iv);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='encryptDES2HexString' and count(parameter)=4 and parameter[1][@type='byte[]'] and parameter[2][@type='byte[]'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='byte[]']]"
		[Register ("encryptDES2HexString", "([B[BLjava/lang/String;[B)Ljava/lang/String;", "")]
		public static unsafe string EncryptDES2HexString (byte[]? data, byte[] key, string? transformation, byte[]? iv)
		{
			// Hex-string form for encryptDES2HexString. The argument handling is identical to
			// EncryptDES2Base64, and the return type switches to string.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewArray (data);
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewArray (key);
			IntPtr native_transformation = global::Android.Runtime.JNIEnv.NewString (transformation);
			IntPtr native_iv = global::Android.Runtime.JNIEnv.NewArray (iv);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_data);
				__args [1] = new JniArgumentValue (native_key);
				__args [2] = new JniArgumentValue (native_transformation);
				__args [3] = new JniArgumentValue (native_iv);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("encryptDES2HexString.([B[BLjava/lang/String;[B)Ljava/lang/String;", __args);
				// Ljava/lang/String; at the end of the descriptor selects GetString for the
				// result.
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				if (data != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_data, data);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				}
				if (key != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_key, key);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				}
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_transformation);
				if (iv != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_iv, iv);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_iv);
				}

				global::System.GC.KeepAlive (data);
				global::System.GC.KeepAlive (key);
				global::System.GC.KeepAlive (iv);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='encryptHmacMD5' and count(parameter)=2 and parameter[1][@type='byte[]'] and parameter[2][@type='byte[]']]"
		[Register ("encryptHmacMD5", "([B[B)[B", "")]
		public static unsafe byte[] EncryptHmacMD5 (byte[] data, byte[] key)
		{
			// Two-argument form: descriptor ([B[B)[B takes data and key as byte[] and returns
			// byte[]. The argument buffer therefore has two slots, and there is no transformation
			// string to release.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewArray (data);
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewArray (key);
			try {
				// Two stack slots, matching the two parameters; data must stay in slot 0 and key
				// in slot 1 to follow the descriptor order.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_data);
				__args [1] = new JniArgumentValue (native_key);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("encryptHmacMD5.([B[B)[B", __args);
				return (byte[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				// Both arrays go through copy-back and release. With no string argument, this
				// block has only array branches.
				if (data != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_data, data);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				}
				if (key != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_key, key);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				}

				global::System.GC.KeepAlive (data);
				global::System.GC.KeepAlive (key);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='encryptHmacMD5ToString' and count(parameter)=2 and parameter[1][@type='byte[]'] and parameter[2][@type='byte[]']]"
		[Register ("encryptHmacMD5ToString", "([B[B)Ljava/lang/String;", "")]
		public static unsafe string EncryptHmacMD5ToString (byte[] data, byte[] key)
		{
			// Same two arrays as EncryptHmacMD5, but the descriptor ([B[B)Ljava/lang/String;
			// returns a String, so the result goes through GetString instead of GetArray.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewArray (data);
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewArray (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_data);
				__args [1] = new JniArgumentValue (native_key);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("encryptHmacMD5ToString.([B[B)Ljava/lang/String;", __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				if (data != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_data, data);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				}
				if (key != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_key, key);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				}

				global::System.GC.KeepAlive (data);
				global::System.GC.KeepAlive (key);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='encryptHmacMD5ToString' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("encryptHmacMD5ToString", "(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string EncryptHmacMD5ToString (string? data, string? key)
		{
			// String overload of encryptHmacMD5ToString. Both arguments become Java Strings, and
			// the descriptor (Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String; tells it
			// apart from the byte[] overload above, which shares the same Java name.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewString (data);
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_data);
				__args [1] = new JniArgumentValue (native_key);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("encryptHmacMD5ToString.(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Both string references are released here. No managed array was passed, so there
				// is no copy-back and no KeepAlive.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='encryptHmacSHA1' and count(parameter)=2 and parameter[1][@type='byte[]'] and parameter[2][@type='byte[]']]"
		[Register ("encryptHmacSHA1", "([B[B)[B", "")]
		public static unsafe byte[] EncryptHmacSHA1 (byte[] data, byte[] key)
		{
			// Two byte[] arguments and a byte[] result, descriptor ([B[B)[B, calling
			// encryptHmacSHA1.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewArray (data);
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewArray (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_data);
				__args [1] = new JniArgumentValue (native_key);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("encryptHmacSHA1.([B[B)[B", __args);
				return (byte[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				if (data != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_data, data);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				}
				if (key != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_key, key);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				}

				global::System.GC.KeepAlive (data);
				global::System.GC.KeepAlive (key);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='encryptHmacSHA1ToString' and count(parameter)=2 and parameter[1][@type='byte[]'] and parameter[2][@type='byte[]']]"
		[Register ("encryptHmacSHA1ToString", "([B[B)Ljava/lang/String;", "")]
		public static unsafe string EncryptHmacSHA1ToString (byte[] data, byte[] key)
		{
			// Byte-array overload of encryptHmacSHA1ToString, with descriptor
			// ([B[B)Ljava/lang/String;. It pairs with the string overload that follows.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewArray (data);
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewArray (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_data);
				__args [1] = new JniArgumentValue (native_key);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("encryptHmacSHA1ToString.([B[B)Ljava/lang/String;", __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				if (data != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_data, data);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				}
				if (key != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_key, key);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				}

				global::System.GC.KeepAlive (data);
				global::System.GC.KeepAlive (key);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='encryptHmacSHA1ToString' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("encryptHmacSHA1ToString", "(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string EncryptHmacSHA1ToString (string? data, string? key)
		{
			// String overload with the same Java name as the method above. Only the descriptor's
			// parameter part, (Ljava/lang/String;Ljava/lang/String;), picks this overload at
			// lookup time.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewString (data);
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_data);
				__args [1] = new JniArgumentValue (native_key);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("encryptHmacSHA1ToString.(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='encryptHmacSHA224' and count(parameter)=2 and parameter[1][@type='byte[]'] and parameter[2][@type='byte[]']]"
		[Register ("encryptHmacSHA224", "([B[B)[B", "")]
		public static unsafe byte[] EncryptHmacSHA224 (byte[] data, byte[] key)
		{
			// Two-array call to encryptHmacSHA224 with descriptor ([B[B)[B. data and key are
			// copied into Java arrays and copied back after the call.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewArray (data);
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewArray (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_data);
				__args [1] = new JniArgumentValue (native_key);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("encryptHmacSHA224.([B[B)[B", __args);
				return (byte[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				if (data != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_data, data);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				}
				if (key != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_key, key);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				}

				global::System.GC.KeepAlive (data);
				global::System.GC.KeepAlive (key);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='encryptHmacSHA224ToString' and count(parameter)=2 and parameter[1][@type='byte[]'] and parameter[2][@type='byte[]']]"
		[Register ("encryptHmacSHA224ToString", "([B[B)Ljava/lang/String;", "")]
		public static unsafe string EncryptHmacSHA224ToString (byte[] data, byte[] key)
		{
			// Array overload returning String: ([B[B)Ljava/lang/String;.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewArray (data);
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewArray (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_data);
				__args [1] = new JniArgumentValue (native_key);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("encryptHmacSHA224ToString.([B[B)Ljava/lang/String;", __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				if (data != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_data, data);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				}
				if (key != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_key, key);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				}

				global::System.GC.KeepAlive (data);
				global::System.GC.KeepAlive (key);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='encryptHmacSHA224ToString' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("encryptHmacSHA224ToString", "(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string EncryptHmacSHA224ToString (string? data, string? key)
		{
			// String overload: both inputs become Java Strings and are released in finally, with
			// no copy-back.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewString (data);
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_data);
				__args [1] = new JniArgumentValue (native_key);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("encryptHmacSHA224ToString.(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='encryptHmacSHA256' and count(parameter)=2 and parameter[1][@type='byte[]'] and parameter[2][@type='byte[]']]"
		[Register ("encryptHmacSHA256", "([B[B)[B", "")]
		public static unsafe byte[] EncryptHmacSHA256 (byte[] data, byte[] key)
		{
			// Two-array call to encryptHmacSHA256, returning byte[]. The structure matches the
			// other Hmac byte[] methods.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewArray (data);
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewArray (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_data);
				__args [1] = new JniArgumentValue (native_key);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("encryptHmacSHA256.([B[B)[B", __args);
				return (byte[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				if (data != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_data, data);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				}
				if (key != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_key, key);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				}

				global::System.GC.KeepAlive (data);
				global::System.GC.KeepAlive (key);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='encryptHmacSHA256ToString' and count(parameter)=2 and parameter[1][@type='byte[]'] and parameter[2][@type='byte[]']]"
		[Register ("encryptHmacSHA256ToString", "([B[B)Ljava/lang/String;", "")]
		public static unsafe string EncryptHmacSHA256ToString (byte[] data, byte[] key)
		{
			// Array overload of encryptHmacSHA256ToString; the result string is built by
			// GetString.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewArray (data);
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewArray (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_data);
				__args [1] = new JniArgumentValue (native_key);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("encryptHmacSHA256ToString.([B[B)Ljava/lang/String;", __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				if (data != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_data, data);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				}
				if (key != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_key, key);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				}

				global::System.GC.KeepAlive (data);
				global::System.GC.KeepAlive (key);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='encryptHmacSHA256ToString' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("encryptHmacSHA256ToString", "(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string EncryptHmacSHA256ToString (string? data, string? key)
		{
			// String-argument overload for the same Java name. Each Java String is released after
			// the call, whether the call returns or throws.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewString (data);
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_data);
				__args [1] = new JniArgumentValue (native_key);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("encryptHmacSHA256ToString.(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='encryptHmacSHA384' and count(parameter)=2 and parameter[1][@type='byte[]'] and parameter[2][@type='byte[]']]"
		[Register ("encryptHmacSHA384", "([B[B)[B", "")]
		public static unsafe byte[] EncryptHmacSHA384 (byte[] data, byte[] key)
		{
			// Two-array call to encryptHmacSHA384 with descriptor ([B[B)[B.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewArray (data);
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewArray (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_data);
				__args [1] = new JniArgumentValue (native_key);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("encryptHmacSHA384.([B[B)[B", __args);
				return (byte[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				if (data != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_data, data);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				}
				if (key != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_key, key);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				}

				global::System.GC.KeepAlive (data);
				global::System.GC.KeepAlive (key);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='encryptHmacSHA384ToString' and count(parameter)=2 and parameter[1][@type='byte[]'] and parameter[2][@type='byte[]']]"
		[Register ("encryptHmacSHA384ToString", "([B[B)Ljava/lang/String;", "")]
		public static unsafe string EncryptHmacSHA384ToString (byte[] data, byte[] key)
		{
			// Array overload returning a String, which is converted with GetString.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewArray (data);
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewArray (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_data);
				__args [1] = new JniArgumentValue (native_key);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("encryptHmacSHA384ToString.([B[B)Ljava/lang/String;", __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				if (data != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_data, data);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				}
				if (key != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_key, key);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				}

				global::System.GC.KeepAlive (data);
				global::System.GC.KeepAlive (key);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='encryptHmacSHA384ToString' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("encryptHmacSHA384ToString", "(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string EncryptHmacSHA384ToString (string? data, string? key)
		{
			// String overload for encryptHmacSHA384ToString, selected by its String, String
			// descriptor.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewString (data);
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_data);
				__args [1] = new JniArgumentValue (native_key);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("encryptHmacSHA384ToString.(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='encryptHmacSHA512' and count(parameter)=2 and parameter[1][@type='byte[]'] and parameter[2][@type='byte[]']]"
		[Register ("encryptHmacSHA512", "([B[B)[B", "")]
		public static unsafe byte[] EncryptHmacSHA512 (byte[] data, byte[] key)
		{
			// Two-array call to encryptHmacSHA512; the byte[] result comes back through GetArray.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewArray (data);
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewArray (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_data);
				__args [1] = new JniArgumentValue (native_key);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("encryptHmacSHA512.([B[B)[B", __args);
				return (byte[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				if (data != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_data, data);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				}
				if (key != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_key, key);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				}

				global::System.GC.KeepAlive (data);
				global::System.GC.KeepAlive (key);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='encryptHmacSHA512ToString' and count(parameter)=2 and parameter[1][@type='byte[]'] and parameter[2][@type='byte[]']]"
		[Register ("encryptHmacSHA512ToString", "([B[B)Ljava/lang/String;", "")]
		public static unsafe string EncryptHmacSHA512ToString (byte[] data, byte[] key)
		{
			// Array overload of encryptHmacSHA512ToString, with descriptor
			// ([B[B)Ljava/lang/String;.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewArray (data);
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewArray (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_data);
				__args [1] = new JniArgumentValue (native_key);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("encryptHmacSHA512ToString.([B[B)Ljava/lang/String;", __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				if (data != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_data, data);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				}
				if (key != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_key, key);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				}

				global::System.GC.KeepAlive (data);
				global::System.GC.KeepAlive (key);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='encryptHmacSHA512ToString' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("encryptHmacSHA512ToString", "(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string EncryptHmacSHA512ToString (string? data, string? key)
		{
			// String overload of encryptHmacSHA512ToString. Both Java Strings are freed in
			// finally.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewString (data);
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_data);
				__args [1] = new JniArgumentValue (native_key);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("encryptHmacSHA512ToString.(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='encryptMD2' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("encryptMD2", "([B)[B", "")]
		public static unsafe byte[] EncryptMD2 (byte[] data)
		{
			// Single-argument form: one array, one stack slot, descriptor ([B)[B. data is the only
			// reference to create, copy back and release.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewArray (data);
			try {
				// One slot only, because the descriptor lists a single parameter; a buffer of a
				// different size would not match the Java signature.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_data);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("encryptMD2.([B)[B", __args);
				return (byte[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				if (data != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_data, data);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				}

				global::System.GC.KeepAlive (data);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='encryptMD2ToString' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("encryptMD2ToString", "([B)Ljava/lang/String;", "")]
		public static unsafe string EncryptMD2ToString (byte[] data)
		{
			// One array in, String out, ([B)Ljava/lang/String;; the result goes through GetString.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewArray (data);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_data);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("encryptMD2ToString.([B)Ljava/lang/String;", __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				if (data != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_data, data);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				}

				global::System.GC.KeepAlive (data);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='encryptMD2ToString' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("encryptMD2ToString", "(Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string EncryptMD2ToString (string? data)
		{
			// String overload of encryptMD2ToString. data becomes a Java String, and the finally
			// block only deletes that reference.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewString (data);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_data);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("encryptMD2ToString.(Ljava/lang/String;)Ljava/lang/String;", __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='encryptMD5' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("encryptMD5", "([B)[B", "")]
		public static unsafe byte[] EncryptMD5 (byte[] data)
		{
			// One-array call to encryptMD5 with a byte[] result.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewArray (data);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_data);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("encryptMD5.([B)[B", __args);
				return (byte[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				if (data != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_data, data);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				}

				global::System.GC.KeepAlive (data);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='encryptMD5File' and count(parameter)=1 and parameter[1][@type='java.io.File']]"
		[Register ("encryptMD5File", "(Ljava/io/File;)[B", "")]
		public static unsafe byte[] EncryptMD5File (global::Java.IO.File? file)
		{
			// No JNI reference is created here. A Java.IO.File is already a Java peer, so its
			// existing Handle is passed as is, and a null file becomes IntPtr.Zero, which Java
			// receives as null. The method does not own that handle, so the finally block deletes
			// nothing.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (file == null ? IntPtr.Zero : ((global::Java.Lang.Object) file).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("encryptMD5File.(Ljava/io/File;)[B", __args);
				return (byte[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				// KeepAlive keeps the File wrapper reachable until the call has finished. If it
				// were collected earlier, its handle could be released while Java is still using
				// it.
				global::System.GC.KeepAlive (file);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='encryptMD5File' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("encryptMD5File", "(Ljava/lang/String;)[B", "")]
		public static unsafe byte[] EncryptMD5File (string? filePath)
		{
			// String overload with the same Java name, encryptMD5File. The path becomes a Java
			// String, and the descriptor (Ljava/lang/String;)[B selects the matching Java
			// overload.
			IntPtr native_filePath = global::Android.Runtime.JNIEnv.NewString (filePath);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_filePath);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("encryptMD5File.(Ljava/lang/String;)[B", __args);
				return (byte[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_filePath);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='encryptMD5File2String' and count(parameter)=1 and parameter[1][@type='java.io.File']]"
		[Register ("encryptMD5File2String", "(Ljava/io/File;)Ljava/lang/String;", "")]
		public static unsafe string EncryptMD5File2String (global::Java.IO.File? file)
		{
			// Same handle passing as the File overload of EncryptMD5File, but the descriptor
			// (Ljava/io/File;)Ljava/lang/String; returns a String, so GetString converts the
			// result.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (file == null ? IntPtr.Zero : ((global::Java.Lang.Object) file).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("encryptMD5File2String.(Ljava/io/File;)Ljava/lang/String;", __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the File wrapper reachable until the Java call has returned, so its handle
				// stays valid while it is being used.
				global::System.GC.KeepAlive (file);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='encryptMD5File2String' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("encryptMD5File2String", "(Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string EncryptMD5File2String (string? filePath)
		{
			// Path-string overload of encryptMD5File2String; the Java String made from filePath is
			// released in finally.
			IntPtr native_filePath = global::Android.Runtime.JNIEnv.NewString (filePath);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_filePath);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("encryptMD5File2String.(Ljava/lang/String;)Ljava/lang/String;", __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_filePath);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='encryptMD5ToString' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("encryptMD5ToString", "([B)Ljava/lang/String;", "")]
		public static unsafe string EncryptMD5ToString (byte[] data)
		{
			// One of four Java overloads named encryptMD5ToString. They differ by descriptor:
			// ([B), ([B[B), (Ljava/lang/String;) and (Ljava/lang/String;Ljava/lang/String;), each
			// returning String. This one takes a single byte[].
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewArray (data);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_data);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("encryptMD5ToString.([B)Ljava/lang/String;", __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				if (data != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_data, data);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				}

				global::System.GC.KeepAlive (data);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='encryptMD5ToString' and count(parameter)=2 and parameter[1][@type='byte[]'] and parameter[2][@type='byte[]']]"
		[Register ("encryptMD5ToString", "([B[B)Ljava/lang/String;", "")]
		public static unsafe string EncryptMD5ToString (byte[] data, byte[] salt)
		{
			// salt follows the same path as data: it becomes a new Java array before the call and
			// is copied back and released afterwards.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewArray (data);
			IntPtr native_salt = global::Android.Runtime.JNIEnv.NewArray (salt);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_data);
				__args [1] = new JniArgumentValue (native_salt);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("encryptMD5ToString.([B[B)Ljava/lang/String;", __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				if (data != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_data, data);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				}
				// salt gets its own null test, so a null salt skips copy-back and release
				// independently of data.
				if (salt != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_salt, salt);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_salt);
				}

				global::System.GC.KeepAlive (data);
				global::System.GC.KeepAlive (salt);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='encryptMD5ToString' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("encryptMD5ToString", "(Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string EncryptMD5ToString (string? data)
		{
			// Single-string overload of encryptMD5ToString; the one Java String reference is
			// released in finally.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewString (data);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_data);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("encryptMD5ToString.(Ljava/lang/String;)Ljava/lang/String;", __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='encryptMD5ToString' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("encryptMD5ToString", "(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string EncryptMD5ToString (string? data, string? salt)
		{
			// Two-string overload. data and salt both become Java Strings, and both are released
			// after the call without any copy-back.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewString (data);
			IntPtr native_salt = global::Android.Runtime.JNIEnv.NewString (salt);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_data);
				__args [1] = new JniArgumentValue (native_salt);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("encryptMD5ToString.(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_salt);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='encryptRSA' and count(parameter)=4 and parameter[1][@type='byte[]'] and parameter[2][@type='byte[]'] and parameter[3][@type='int'] and parameter[4][@type='java.lang.String']]"
		[Register ("encryptRSA", "([B[BILjava/lang/String;)[B", "")]
		public static unsafe byte[] EncryptRSA (byte[] data, byte[] publicKey, int keySize, string? transformation)
		{
			// publicKey takes the array path and keySize goes into slot 2 by value, matching
			// ([B[BILjava/lang/String;)[B. This is the same layout as DecryptRSA, with a public
			// key in place of the private one.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewArray (data);
			IntPtr native_publicKey = global::Android.Runtime.JNIEnv.NewArray (publicKey);
			IntPtr native_transformation = global::Android.Runtime.JNIEnv.NewString (transformation);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_data);
				__args [1] = new JniArgumentValue (native_publicKey);
				// The int slot sits between the key array and the transformation string; moving
				// keySize to another slot would break the match with the descriptor.
				__args [2] = new JniArgumentValue (keySize);
				__args [3] = new JniArgumentValue (native_transformation);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("encryptRSA.([B[BILjava/lang/String;)[B", __args);
				return (byte[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				if (data != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_data, data);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				}
				if (publicKey != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_publicKey, publicKey);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_publicKey);
				}
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_transformation);

				global::System.GC.KeepAlive (data);
				global::System.GC.KeepAlive (publicKey);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='encryptRSA2Base64' and count(parameter)=4 and parameter[1][@type='byte[]'] and parameter[2][@type='byte[]'] and parameter[3][@type='int'] and parameter[4][@type='java.lang.String']]"
		[Register ("encryptRSA2Base64", "([B[BILjava/lang/String;)[B", "")]
		public static unsafe byte[] EncryptRSA2Base64 (byte[] data, byte[] publicKey, int keySize, string? transformation)
		{
			// Same inputs as EncryptRSA. The descriptor again ends in [B, so the result is a
			// byte[] despite the Base64 in the Java name.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewArray (data);
			IntPtr native_publicKey = global::Android.Runtime.JNIEnv.NewArray (publicKey);
			IntPtr native_transformation = global::Android.Runtime.JNIEnv.NewString (transformation);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_data);
				__args [1] = new JniArgumentValue (native_publicKey);
				__args [2] = new JniArgumentValue (keySize);
				__args [3] = new JniArgumentValue (native_transformation);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("encryptRSA2Base64.([B[BILjava/lang/String;)[B", __args);
				// GetArray with TransferLocalRef both converts the returned Java array and
				// releases its local reference.
				return (byte[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				if (data != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_data, data);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				}
				if (publicKey != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_publicKey, publicKey);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_publicKey);
				}
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_transformation);

				global::System.GC.KeepAlive (data);
				global::System.GC.KeepAlive (publicKey);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='encryptRSA2HexString' and count(parameter)=4 and parameter[1][@type='byte[]'] and parameter[2][@type='byte[]'] and parameter[3][@type='int'] and parameter[4][@type='java.lang.String']]"
		[Register ("encryptRSA2HexString", "([B[BILjava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string EncryptRSA2HexString (byte[] data, byte[] publicKey, int keySize, string? transformation)
		{
			// Same inputs as EncryptRSA, but the descriptor ends in Ljava/lang/String;, so the
			// result is a managed string.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewArray (data);
			IntPtr native_publicKey = global::Android.Runtime.JNIEnv.NewArray (publicKey);
			IntPtr native_transformation = global::Android.Runtime.JNIEnv.NewString (transformation);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_data);
				__args [1] = new JniArgumentValue (native_publicKey);
				__args [2] = new JniArgumentValue (keySize);
				__args [3] = new JniArgumentValue (native_transformation);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("encryptRSA2HexString.([B[BILjava/lang/String;)Ljava/lang/String;", __args);
				// GetString takes over the returned reference through TransferLocalRef and
				// produces the managed string.
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				if (data != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_data, data);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				}
				if (publicKey != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_publicKey, publicKey);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_publicKey);
				}
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_transformation);

				global::System.GC.KeepAlive (data);
				global::System.GC.KeepAlive (publicKey);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='encryptSHA1' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("encryptSHA1", "([B)[B", "")]
		public static unsafe byte[] EncryptSHA1 (byte[] data)
		{
			// One-array call to encryptSHA1, descriptor ([B)[B.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewArray (data);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_data);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("encryptSHA1.([B)[B", __args);
				return (byte[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				if (data != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_data, data);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				}

				global::System.GC.KeepAlive (data);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='encryptSHA1ToString' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("encryptSHA1ToString", "([B)Ljava/lang/String;", "")]
		public static unsafe string EncryptSHA1ToString (byte[] data)
		{
			// Array overload of encryptSHA1ToString, with descriptor ([B)Ljava/lang/String;.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewArray (data);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_data);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("encryptSHA1ToString.([B)Ljava/lang/String;", __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				if (data != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_data, data);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				}

				global::System.GC.KeepAlive (data);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='encryptSHA1ToString' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("encryptSHA1ToString", "(Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string EncryptSHA1ToString (string? data)
		{
			// String overload of encryptSHA1ToString; only the Java String reference needs
			// releasing.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewString (data);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_data);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("encryptSHA1ToString.(Ljava/lang/String;)Ljava/lang/String;", __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='encryptSHA224' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("encryptSHA224", "([B)[B", "")]
		public static unsafe byte[] EncryptSHA224 (byte[] data)
		{
			// One-array call to encryptSHA224 returning byte[].
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewArray (data);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_data);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("encryptSHA224.([B)[B", __args);
				return (byte[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				if (data != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_data, data);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				}

				global::System.GC.KeepAlive (data);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='encryptSHA224ToString' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("encryptSHA224ToString", "([B)Ljava/lang/String;", "")]
		public static unsafe string EncryptSHA224ToString (byte[] data)
		{
			// Array overload of encryptSHA224ToString; GetString builds the result.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewArray (data);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_data);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("encryptSHA224ToString.([B)Ljava/lang/String;", __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				if (data != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_data, data);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				}

				global::System.GC.KeepAlive (data);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='encryptSHA224ToString' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("encryptSHA224ToString", "(Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string EncryptSHA224ToString (string? data)
		{
			// String overload of encryptSHA224ToString, selected by the (Ljava/lang/String;)
			// parameter part of its descriptor.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewString (data);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_data);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("encryptSHA224ToString.(Ljava/lang/String;)Ljava/lang/String;", __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='encryptSHA256' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("encryptSHA256", "([B)[B", "")]
		public static unsafe byte[] EncryptSHA256 (byte[] data)
		{
			// One-array call to encryptSHA256 returning byte[].
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewArray (data);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_data);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("encryptSHA256.([B)[B", __args);
				return (byte[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				if (data != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_data, data);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				}

				global::System.GC.KeepAlive (data);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='encryptSHA256ToString' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("encryptSHA256ToString", "([B)Ljava/lang/String;", "")]
		public static unsafe string EncryptSHA256ToString (byte[] data)
		{
			// Array overload of encryptSHA256ToString returning a managed string.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewArray (data);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_data);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("encryptSHA256ToString.([B)Ljava/lang/String;", __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				if (data != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_data, data);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				}

				global::System.GC.KeepAlive (data);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='encryptSHA256ToString' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("encryptSHA256ToString", "(Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string EncryptSHA256ToString (string? data)
		{
			// String overload of encryptSHA256ToString; the Java String is freed in finally.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewString (data);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_data);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("encryptSHA256ToString.(Ljava/lang/String;)Ljava/lang/String;", __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='encryptSHA384' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("encryptSHA384", "([B)[B", "")]
		public static unsafe byte[] EncryptSHA384 (byte[] data)
		{
			// One-array call to encryptSHA384 returning byte[].
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewArray (data);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_data);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("encryptSHA384.([B)[B", __args);
				return (byte[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				if (data != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_data, data);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				}

				global::System.GC.KeepAlive (data);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='encryptSHA384ToString' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("encryptSHA384ToString", "([B)Ljava/lang/String;", "")]
		public static unsafe string EncryptSHA384ToString (byte[] data)
		{
			// Array overload of encryptSHA384ToString.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewArray (data);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_data);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("encryptSHA384ToString.([B)Ljava/lang/String;", __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				if (data != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_data, data);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				}

				global::System.GC.KeepAlive (data);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='encryptSHA384ToString' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("encryptSHA384ToString", "(Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string EncryptSHA384ToString (string? data)
		{
			// String overload of encryptSHA384ToString.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewString (data);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_data);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("encryptSHA384ToString.(Ljava/lang/String;)Ljava/lang/String;", __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='encryptSHA512' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("encryptSHA512", "([B)[B", "")]
		public static unsafe byte[] EncryptSHA512 (byte[] data)
		{
			// One-array call to encryptSHA512 returning byte[].
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewArray (data);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_data);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("encryptSHA512.([B)[B", __args);
				return (byte[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				if (data != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_data, data);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				}

				global::System.GC.KeepAlive (data);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='encryptSHA512ToString' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("encryptSHA512ToString", "([B)Ljava/lang/String;", "")]
		public static unsafe string EncryptSHA512ToString (byte[] data)
		{
			// Array overload of encryptSHA512ToString.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewArray (data);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_data);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("encryptSHA512ToString.([B)Ljava/lang/String;", __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				if (data != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_data, data);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				}

				global::System.GC.KeepAlive (data);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='encryptSHA512ToString' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("encryptSHA512ToString", "(Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string EncryptSHA512ToString (string? data)
		{
			// String overload of encryptSHA512ToString; the single Java String is released after
			// the call.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewString (data);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_data);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("encryptSHA512ToString.(Ljava/lang/String;)Ljava/lang/String;", __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='EncryptUtils']/method[@name='rc4' and count(parameter)=2 and parameter[1][@type='byte[]'] and parameter[2][@type='byte[]']]"
		[Register ("rc4", "([B[B)[B", "")]
		public static unsafe byte[] Rc4 (byte[] data, byte[] key)
		{
			// Two arrays in and a byte[] out, with descriptor ([B[B)[B. The Java name is lowercase
			// rc4, and the lookup key keeps that spelling while the managed method is named Rc4.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewArray (data);
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewArray (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_data);
				__args [1] = new JniArgumentValue (native_key);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("rc4.([B[B)[B", __args);
				return (byte[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				// data and key are copied back and released separately, each guarded by its own
				// null test, before both managed arrays are kept alive to the end of the method.
				if (data != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_data, data);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				}
				if (key != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_key, key);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				}

				global::System.GC.KeepAlive (data);
				global::System.GC.KeepAlive (key);
			}
		}
	}
}
