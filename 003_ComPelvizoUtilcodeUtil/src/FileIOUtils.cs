/*
 * Exposes the static file read and write methods of a Java utility class to C#. Each wrapper
 * marshals its arguments into JNI values, calls the Java static method through the shared _members
 * table, and converts the result back. Every wrapper follows the same order: it creates any Java
 * strings, arrays or stream adapters, fills a stackalloc argument buffer in descriptor order, and
 * makes the call. In finally it then deletes those local references and keeps the managed peers
 * alive until the call has returned. Progress callbacks cross in both directions through the
 * nested listener interface, an invoker for Java-side objects, and an implementor that raises a
 * .NET event.
 */
using Android.Runtime;
using Java.Interop;
using System;
using System.Collections;
using System.Collections.Generic;


namespace Com.Pelvizo.Utilcode.Util {
	/// <summary>
	/// Binds this type to the Java class by its JNI name. DoNotGenerateAcw stops the build from
	/// emitting a Java wrapper class for it, so the Java class must already exist in the bound
	/// library.
	/// </summary>
	[global::Android.Runtime.Register ("com/pelvizo/utilcode/util/FileIOUtils", DoNotGenerateAcw=true)]
	public sealed class FileIOUtils : global::Java.Lang.Object {

		/// <summary>
		/// Raw JNI handle of the Java class. It is read through _members on every access rather
		/// than stored in a field.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Ties the JNI class name to this managed type. Every static wrapper below finds its Java
		/// method through this one static table, using the key in its __id constant, so all calls
		/// share it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/pelvizo/utilcode/util/FileIOUtils", typeof (FileIOUtils));

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Returning the shared static table lets the runtime resolve members of any peer of
			// this class against the same Java class.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// ThresholdClass and ThresholdType tell the runtime which Java class and which managed
			// type mark the edge of this binding. For this class both are the class itself.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The runtime uses this constructor to wrap an existing Java instance, and transfer says
		/// whether the wrapper takes over the incoming reference. It is internal and there is no
		/// public constructor, so callers reach the class only through its static methods.
		/// </summary>
		internal FileIOUtils (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// The Register attribute pairs this method with the Java name and JNI descriptor.
		/// (Ljava/io/File;)[B means one java.io.File argument and a byte array result, and __id
		/// must carry the same text or the method lookup fails.
		/// </summary>
		[Register ("readFile2BytesByChannel", "(Ljava/io/File;)[B", "")]
		public static unsafe byte[] ReadFile2BytesByChannel (global::Java.IO.File file)
		{
			// The key has the form name.descriptor, and _members looks up the static Java method
			// by it.
			const string __id = "readFile2BytesByChannel.(Ljava/io/File;)[B";
			try {
				// The argument buffer holds one slot per Java parameter, one slot here. It lives
				// on this stack frame and needs no freeing.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null file is sent as IntPtr.Zero, which Java receives as null. What happens
				// then is decided by the Java method.
				__args [0] = new JniArgumentValue (file == null ? IntPtr.Zero : ((global::Java.Lang.Object) file).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// TransferLocalRef hands the returned local reference to GetArray, which converts
				// the Java byte array to a managed byte[] and takes care of releasing the
				// reference.
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				// KeepAlive holds the managed File peer until after the call, so garbage
				// collection cannot release its Java handle while Java is still using it.
				GC.KeepAlive (file);
			}
		}

		/// <summary>
		/// This overload makes the same call as the File overload, but the path crosses as a
		/// java.lang.String. The wrapper therefore owns a local reference that it must delete.
		/// </summary>
		[Register ("readFile2BytesByChannel", "(Ljava/lang/String;)[B", "")]
		public static unsafe byte[] ReadFile2BytesByChannel (string filePath)
		{
			const string __id = "readFile2BytesByChannel.(Ljava/lang/String;)[B";
			// The Java string is created before the try, so the finally block releases it whether
			// the call returns or throws.
			IntPtr native_filePath = JNIEnv.NewString (filePath);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_filePath);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				// Deleting the local reference keeps repeated calls from filling the JNI local
				// reference table. No KeepAlive is needed because no managed peer was passed.
				JNIEnv.DeleteLocalRef (native_filePath);
			}
		}

		/// <summary>
		/// Marshalling is the same as in ReadFile2BytesByChannel(File). Only the Java method name
		/// in the descriptor and in __id differs, so any difference in behaviour comes from the
		/// Java side.
		/// </summary>
		[Register ("readFile2BytesByMap", "(Ljava/io/File;)[B", "")]
		public static unsafe byte[] ReadFile2BytesByMap (global::Java.IO.File file)
		{
			const string __id = "readFile2BytesByMap.(Ljava/io/File;)[B";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (file == null ? IntPtr.Zero : ((global::Java.Lang.Object) file).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				GC.KeepAlive (file);
			}
		}

		/// <summary>
		/// String-path version of ReadFile2BytesByMap. It follows the same create, call, delete
		/// order as the other single-string overloads.
		/// </summary>
		[Register ("readFile2BytesByMap", "(Ljava/lang/String;)[B", "")]
		public static unsafe byte[] ReadFile2BytesByMap (string filePath)
		{
			const string __id = "readFile2BytesByMap.(Ljava/lang/String;)[B";
			IntPtr native_filePath = JNIEnv.NewString (filePath);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_filePath);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				JNIEnv.DeleteLocalRef (native_filePath);
			}
		}

		/// <summary>
		/// Read by a Java method with a different name. Its marshalling is the same as the other
		/// one-argument File readers.
		/// </summary>
		[Register ("readFile2BytesByStream", "(Ljava/io/File;)[B", "")]
		public static unsafe byte[] ReadFile2BytesByStream (global::Java.IO.File file)
		{
			const string __id = "readFile2BytesByStream.(Ljava/io/File;)[B";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (file == null ? IntPtr.Zero : ((global::Java.Lang.Object) file).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				GC.KeepAlive (file);
			}
		}

		/// <summary>
		/// Two-slot version: slot 0 carries the file and slot 1 the listener, in the order the
		/// descriptor lists them. Reordering the slots would pass the wrong objects to Java.
		/// </summary>
		[Register ("readFile2BytesByStream", "(Ljava/io/File;Lcom/pelvizo/utilcode/util/FileIOUtils$OnProgressUpdateListener;)[B", "")]
		public static unsafe byte[] ReadFile2BytesByStream (global::Java.IO.File file, global::Com.Pelvizo.Utilcode.Util.FileIOUtils.IOnProgressUpdateListener listener)
		{
			const string __id = "readFile2BytesByStream.(Ljava/io/File;Lcom/pelvizo/utilcode/util/FileIOUtils$OnProgressUpdateListener;)[B";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (file == null ? IntPtr.Zero : ((global::Java.Lang.Object) file).Handle);
				// The explicit cast reads the listener's JNI handle. It throws
				// InvalidCastException if the listener implements the interface without deriving
				// from Java.Lang.Object. A null listener is sent as Java null.
				__args [1] = new JniArgumentValue (listener == null ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				// Both managed peers, file and listener, stay reachable until the Java call has
				// returned.
				GC.KeepAlive (file);
				GC.KeepAlive (listener);
			}
		}

		/// <summary>
		/// String-path version with one argument. The path string is the only reference the wrapper
		/// creates, and it is deleted afterwards.
		/// </summary>
		[Register ("readFile2BytesByStream", "(Ljava/lang/String;)[B", "")]
		public static unsafe byte[] ReadFile2BytesByStream (string filePath)
		{
			const string __id = "readFile2BytesByStream.(Ljava/lang/String;)[B";
			IntPtr native_filePath = JNIEnv.NewString (filePath);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_filePath);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				JNIEnv.DeleteLocalRef (native_filePath);
			}
		}

		/// <summary>
		/// Two cleanup styles meet here. The path string belongs to the wrapper and is deleted,
		/// while the listener belongs to the caller and is only kept alive.
		/// </summary>
		[Register ("readFile2BytesByStream", "(Ljava/lang/String;Lcom/pelvizo/utilcode/util/FileIOUtils$OnProgressUpdateListener;)[B", "")]
		public static unsafe byte[] ReadFile2BytesByStream (string filePath, global::Com.Pelvizo.Utilcode.Util.FileIOUtils.IOnProgressUpdateListener listener)
		{
			const string __id = "readFile2BytesByStream.(Ljava/lang/String;Lcom/pelvizo/utilcode/util/FileIOUtils$OnProgressUpdateListener;)[B";
			IntPtr native_filePath = JNIEnv.NewString (filePath);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_filePath);
				__args [1] = new JniArgumentValue (listener == null ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				JNIEnv.DeleteLocalRef (native_filePath);
				GC.KeepAlive (listener);
			}
		}

		/// <summary>
		/// Wraps the java.util.List result as IList&lt;string&gt; through
		/// JavaList&lt;string&gt;.FromJniHandle. With TransferLocalRef, that call takes ownership
		/// of the returned local reference.
		/// </summary>
		[Register ("readFile2List", "(Ljava/io/File;)Ljava/util/List;", "")]
		public static unsafe IList<string> ReadFile2List (global::Java.IO.File file)
		{
			const string __id = "readFile2List.(Ljava/io/File;)Ljava/util/List;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (file == null ? IntPtr.Zero : ((global::Java.Lang.Object) file).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return Android.Runtime.JavaList<string>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (file);
			}
		}

		/// <summary>
		/// st and end are passed unchanged as Java ints, so for example 1 and 10 arrive in Java as
		/// exactly 1 and 10. Their meaning and any range checks belong to the Java method.
		/// </summary>
		[Register ("readFile2List", "(Ljava/io/File;II)Ljava/util/List;", "")]
		public static unsafe IList<string> ReadFile2List (global::Java.IO.File file, int st, int end)
		{
			const string __id = "readFile2List.(Ljava/io/File;II)Ljava/util/List;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (file == null ? IntPtr.Zero : ((global::Java.Lang.Object) file).Handle);
				__args [1] = new JniArgumentValue (st);
				__args [2] = new JniArgumentValue (end);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return Android.Runtime.JavaList<string>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (file);
			}
		}

		/// <summary>
		/// Four slots in descriptor order: file, st, end, charsetName. The charset name is
		/// marshalled like a path string and deleted afterwards, while the file peer is only kept
		/// alive.
		/// </summary>
		[Register ("readFile2List", "(Ljava/io/File;IILjava/lang/String;)Ljava/util/List;", "")]
		public static unsafe IList<string> ReadFile2List (global::Java.IO.File file, int st, int end, string charsetName)
		{
			const string __id = "readFile2List.(Ljava/io/File;IILjava/lang/String;)Ljava/util/List;";
			// The charset name becomes a Java string here, before the try that releases it.
			IntPtr native_charsetName = JNIEnv.NewString (charsetName);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (file == null ? IntPtr.Zero : ((global::Java.Lang.Object) file).Handle);
				__args [1] = new JniArgumentValue (st);
				__args [2] = new JniArgumentValue (end);
				__args [3] = new JniArgumentValue (native_charsetName);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return Android.Runtime.JavaList<string>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_charsetName);
				GC.KeepAlive (file);
			}
		}

		/// <summary>
		/// Charset version without a line range. It uses two slots, file then charsetName.
		/// </summary>
		[Register ("readFile2List", "(Ljava/io/File;Ljava/lang/String;)Ljava/util/List;", "")]
		public static unsafe IList<string> ReadFile2List (global::Java.IO.File file, string charsetName)
		{
			const string __id = "readFile2List.(Ljava/io/File;Ljava/lang/String;)Ljava/util/List;";
			IntPtr native_charsetName = JNIEnv.NewString (charsetName);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (file == null ? IntPtr.Zero : ((global::Java.Lang.Object) file).Handle);
				__args [1] = new JniArgumentValue (native_charsetName);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return Android.Runtime.JavaList<string>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_charsetName);
				GC.KeepAlive (file);
			}
		}

		/// <summary>
		/// String-path version of the single-argument list read.
		/// </summary>
		[Register ("readFile2List", "(Ljava/lang/String;)Ljava/util/List;", "")]
		public static unsafe IList<string> ReadFile2List (string filePath)
		{
			const string __id = "readFile2List.(Ljava/lang/String;)Ljava/util/List;";
			IntPtr native_filePath = JNIEnv.NewString (filePath);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_filePath);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return Android.Runtime.JavaList<string>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_filePath);
			}
		}

		/// <summary>
		/// String-path version with st and end, which are passed through as plain ints in slots 1
		/// and 2.
		/// </summary>
		[Register ("readFile2List", "(Ljava/lang/String;II)Ljava/util/List;", "")]
		public static unsafe IList<string> ReadFile2List (string filePath, int st, int end)
		{
			const string __id = "readFile2List.(Ljava/lang/String;II)Ljava/util/List;";
			IntPtr native_filePath = JNIEnv.NewString (filePath);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_filePath);
				__args [1] = new JniArgumentValue (st);
				__args [2] = new JniArgumentValue (end);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return Android.Runtime.JavaList<string>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_filePath);
			}
		}

		/// <summary>
		/// Both strings, path and charset, are Java local references owned by this wrapper. Both
		/// are deleted in finally, in the order they were created.
		/// </summary>
		[Register ("readFile2List", "(Ljava/lang/String;IILjava/lang/String;)Ljava/util/List;", "")]
		public static unsafe IList<string> ReadFile2List (string filePath, int st, int end, string charsetName)
		{
			const string __id = "readFile2List.(Ljava/lang/String;IILjava/lang/String;)Ljava/util/List;";
			IntPtr native_filePath = JNIEnv.NewString (filePath);
			IntPtr native_charsetName = JNIEnv.NewString (charsetName);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_filePath);
				__args [1] = new JniArgumentValue (st);
				__args [2] = new JniArgumentValue (end);
				__args [3] = new JniArgumentValue (native_charsetName);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return Android.Runtime.JavaList<string>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_filePath);
				JNIEnv.DeleteLocalRef (native_charsetName);
			}
		}

		/// <summary>
		/// Two-string version: path in slot 0 and charset in slot 1. Both are deleted once the call
		/// returns.
		/// </summary>
		[Register ("readFile2List", "(Ljava/lang/String;Ljava/lang/String;)Ljava/util/List;", "")]
		public static unsafe IList<string> ReadFile2List (string filePath, string charsetName)
		{
			const string __id = "readFile2List.(Ljava/lang/String;Ljava/lang/String;)Ljava/util/List;";
			IntPtr native_filePath = JNIEnv.NewString (filePath);
			IntPtr native_charsetName = JNIEnv.NewString (charsetName);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_filePath);
				__args [1] = new JniArgumentValue (native_charsetName);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return Android.Runtime.JavaList<string>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_filePath);
				JNIEnv.DeleteLocalRef (native_charsetName);
			}
		}

		/// <summary>
		/// JNIEnv.GetString converts the returned java.lang.String to a .NET string and, under
		/// TransferLocalRef, releases the Java reference.
		/// </summary>
		[Register ("readFile2String", "(Ljava/io/File;)Ljava/lang/String;", "")]
		public static unsafe string ReadFile2String (global::Java.IO.File file)
		{
			const string __id = "readFile2String.(Ljava/io/File;)Ljava/lang/String;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (file == null ? IntPtr.Zero : ((global::Java.Lang.Object) file).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (file);
			}
		}

		/// <summary>
		/// Adds a charset name, which is marshalled as a Java string and deleted after the call.
		/// </summary>
		[Register ("readFile2String", "(Ljava/io/File;Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string ReadFile2String (global::Java.IO.File file, string charsetName)
		{
			const string __id = "readFile2String.(Ljava/io/File;Ljava/lang/String;)Ljava/lang/String;";
			IntPtr native_charsetName = JNIEnv.NewString (charsetName);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (file == null ? IntPtr.Zero : ((global::Java.Lang.Object) file).Handle);
				__args [1] = new JniArgumentValue (native_charsetName);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_charsetName);
				GC.KeepAlive (file);
			}
		}

		/// <summary>
		/// String-path version. The only wrapper-owned reference is the path string.
		/// </summary>
		[Register ("readFile2String", "(Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string ReadFile2String (string filePath)
		{
			const string __id = "readFile2String.(Ljava/lang/String;)Ljava/lang/String;";
			IntPtr native_filePath = JNIEnv.NewString (filePath);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_filePath);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_filePath);
			}
		}

		/// <summary>
		/// Path and charset are both Java strings created before the try and deleted in finally.
		/// </summary>
		[Register ("readFile2String", "(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string ReadFile2String (string filePath, string charsetName)
		{
			const string __id = "readFile2String.(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;";
			IntPtr native_filePath = JNIEnv.NewString (filePath);
			IntPtr native_charsetName = JNIEnv.NewString (charsetName);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_filePath);
				__args [1] = new JniArgumentValue (native_charsetName);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_filePath);
				JNIEnv.DeleteLocalRef (native_charsetName);
			}
		}

		/// <summary>
		/// This is the only wrapper with no try/finally. An int needs no JNI reference, so there is
		/// nothing to release. The value goes straight to the Java static method, which returns
		/// nothing.
		/// </summary>
		[Register ("setBufferSize", "(I)V", "")]
		public static unsafe void SetBufferSize (int bufferSize)
		{
			const string __id = "setBufferSize.(I)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (bufferSize);
			_members.StaticMethods.InvokeVoidMethod (__id, __args);
		}

		/// <summary>
		/// The write wrappers return the Java method's boolean result directly from
		/// InvokeBooleanMethod.
		/// </summary>
		[Register ("writeFileFromBytesByChannel", "(Ljava/io/File;[BZ)Z", "")]
		public static unsafe bool WriteFileFromBytesByChannel (global::Java.IO.File file, byte[] bytes, bool isForce)
		{
			const string __id = "writeFileFromBytesByChannel.(Ljava/io/File;[BZ)Z";
			// NewArray copies the managed bytes into a new Java byte array before the call.
			IntPtr native_bytes = JNIEnv.NewArray (bytes);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (file == null ? IntPtr.Zero : ((global::Java.Lang.Object) file).Handle);
				__args [1] = new JniArgumentValue (native_bytes);
				__args [2] = new JniArgumentValue (isForce);
				return _members.StaticMethods.InvokeBooleanMethod (__id, __args);
			} finally {
				// After the call the Java array is copied back into the caller's array, so any
				// change Java made to its contents shows up in bytes. For example, if Java
				// overwrote element 0, bytes[0] holds the new value on return. When bytes is null
				// there is nothing to copy back or delete.
				if (bytes != null) {
					JNIEnv.CopyArray (native_bytes, bytes);
					JNIEnv.DeleteLocalRef (native_bytes);
				}
				GC.KeepAlive (file);
				GC.KeepAlive (bytes);
			}
		}

		/// <summary>
		/// Adds an append flag before isForce. The two bools must stay in descriptor order, Z then
		/// Z. Swapping them would still compile and call the same method, but with the flags
		/// reversed.
		/// </summary>
		[Register ("writeFileFromBytesByChannel", "(Ljava/io/File;[BZZ)Z", "")]
		public static unsafe bool WriteFileFromBytesByChannel (global::Java.IO.File file, byte[] bytes, bool append, bool isForce)
		{
			const string __id = "writeFileFromBytesByChannel.(Ljava/io/File;[BZZ)Z";
			IntPtr native_bytes = JNIEnv.NewArray (bytes);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (file == null ? IntPtr.Zero : ((global::Java.Lang.Object) file).Handle);
				__args [1] = new JniArgumentValue (native_bytes);
				__args [2] = new JniArgumentValue (append);
				__args [3] = new JniArgumentValue (isForce);
				return _members.StaticMethods.InvokeBooleanMethod (__id, __args);
			} finally {
				if (bytes != null) {
					JNIEnv.CopyArray (native_bytes, bytes);
					JNIEnv.DeleteLocalRef (native_bytes);
				}
				GC.KeepAlive (file);
				GC.KeepAlive (bytes);
			}
		}

		/// <summary>
		/// String-path version. It creates a Java string for the path as well as the Java byte
		/// array.
		/// </summary>
		[Register ("writeFileFromBytesByChannel", "(Ljava/lang/String;[BZ)Z", "")]
		public static unsafe bool WriteFileFromBytesByChannel (string filePath, byte[] bytes, bool isForce)
		{
			const string __id = "writeFileFromBytesByChannel.(Ljava/lang/String;[BZ)Z";
			IntPtr native_filePath = JNIEnv.NewString (filePath);
			IntPtr native_bytes = JNIEnv.NewArray (bytes);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_filePath);
				__args [1] = new JniArgumentValue (native_bytes);
				__args [2] = new JniArgumentValue (isForce);
				return _members.StaticMethods.InvokeBooleanMethod (__id, __args);
			} finally {
				// The path string is released first, then the byte array is copied back and
				// released. The two steps do not depend on each other.
				JNIEnv.DeleteLocalRef (native_filePath);
				if (bytes != null) {
					JNIEnv.CopyArray (native_bytes, bytes);
					JNIEnv.DeleteLocalRef (native_bytes);
				}
				GC.KeepAlive (bytes);
			}
		}

		/// <summary>
		/// String path with append and isForce. It uses four slots in the order path, bytes,
		/// append, isForce.
		/// </summary>
		[Register ("writeFileFromBytesByChannel", "(Ljava/lang/String;[BZZ)Z", "")]
		public static unsafe bool WriteFileFromBytesByChannel (string filePath, byte[] bytes, bool append, bool isForce)
		{
			const string __id = "writeFileFromBytesByChannel.(Ljava/lang/String;[BZZ)Z";
			IntPtr native_filePath = JNIEnv.NewString (filePath);
			IntPtr native_bytes = JNIEnv.NewArray (bytes);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_filePath);
				__args [1] = new JniArgumentValue (native_bytes);
				__args [2] = new JniArgumentValue (append);
				__args [3] = new JniArgumentValue (isForce);
				return _members.StaticMethods.InvokeBooleanMethod (__id, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_filePath);
				if (bytes != null) {
					JNIEnv.CopyArray (native_bytes, bytes);
					JNIEnv.DeleteLocalRef (native_bytes);
				}
				GC.KeepAlive (bytes);
			}
		}

		/// <summary>
		/// Same marshalling as WriteFileFromBytesByChannel(File, byte[], bool); only the Java
		/// method named in __id differs.
		/// </summary>
		[Register ("writeFileFromBytesByMap", "(Ljava/io/File;[BZ)Z", "")]
		public static unsafe bool WriteFileFromBytesByMap (global::Java.IO.File file, byte[] bytes, bool isForce)
		{
			const string __id = "writeFileFromBytesByMap.(Ljava/io/File;[BZ)Z";
			IntPtr native_bytes = JNIEnv.NewArray (bytes);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (file == null ? IntPtr.Zero : ((global::Java.Lang.Object) file).Handle);
				__args [1] = new JniArgumentValue (native_bytes);
				__args [2] = new JniArgumentValue (isForce);
				return _members.StaticMethods.InvokeBooleanMethod (__id, __args);
			} finally {
				if (bytes != null) {
					JNIEnv.CopyArray (native_bytes, bytes);
					JNIEnv.DeleteLocalRef (native_bytes);
				}
				GC.KeepAlive (file);
				GC.KeepAlive (bytes);
			}
		}

		/// <summary>
		/// Four-slot File version with append before isForce, as in the matching Channel overload.
		/// </summary>
		[Register ("writeFileFromBytesByMap", "(Ljava/io/File;[BZZ)Z", "")]
		public static unsafe bool WriteFileFromBytesByMap (global::Java.IO.File file, byte[] bytes, bool append, bool isForce)
		{
			const string __id = "writeFileFromBytesByMap.(Ljava/io/File;[BZZ)Z";
			IntPtr native_bytes = JNIEnv.NewArray (bytes);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (file == null ? IntPtr.Zero : ((global::Java.Lang.Object) file).Handle);
				__args [1] = new JniArgumentValue (native_bytes);
				__args [2] = new JniArgumentValue (append);
				__args [3] = new JniArgumentValue (isForce);
				return _members.StaticMethods.InvokeBooleanMethod (__id, __args);
			} finally {
				if (bytes != null) {
					JNIEnv.CopyArray (native_bytes, bytes);
					JNIEnv.DeleteLocalRef (native_bytes);
				}
				GC.KeepAlive (file);
				GC.KeepAlive (bytes);
			}
		}

		/// <summary>
		/// String-path Map version. It deletes the path string, copies the array back and deletes
		/// it, then keeps bytes alive.
		/// </summary>
		[Register ("writeFileFromBytesByMap", "(Ljava/lang/String;[BZ)Z", "")]
		public static unsafe bool WriteFileFromBytesByMap (string filePath, byte[] bytes, bool isForce)
		{
			const string __id = "writeFileFromBytesByMap.(Ljava/lang/String;[BZ)Z";
			IntPtr native_filePath = JNIEnv.NewString (filePath);
			IntPtr native_bytes = JNIEnv.NewArray (bytes);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_filePath);
				__args [1] = new JniArgumentValue (native_bytes);
				__args [2] = new JniArgumentValue (isForce);
				return _members.StaticMethods.InvokeBooleanMethod (__id, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_filePath);
				if (bytes != null) {
					JNIEnv.CopyArray (native_bytes, bytes);
					JNIEnv.DeleteLocalRef (native_bytes);
				}
				GC.KeepAlive (bytes);
			}
		}

		/// <summary>
		/// String path with both flags. The cleanup order matches the other string-path writers.
		/// </summary>
		[Register ("writeFileFromBytesByMap", "(Ljava/lang/String;[BZZ)Z", "")]
		public static unsafe bool WriteFileFromBytesByMap (string filePath, byte[] bytes, bool append, bool isForce)
		{
			const string __id = "writeFileFromBytesByMap.(Ljava/lang/String;[BZZ)Z";
			IntPtr native_filePath = JNIEnv.NewString (filePath);
			IntPtr native_bytes = JNIEnv.NewArray (bytes);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_filePath);
				__args [1] = new JniArgumentValue (native_bytes);
				__args [2] = new JniArgumentValue (append);
				__args [3] = new JniArgumentValue (isForce);
				return _members.StaticMethods.InvokeBooleanMethod (__id, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_filePath);
				if (bytes != null) {
					JNIEnv.CopyArray (native_bytes, bytes);
					JNIEnv.DeleteLocalRef (native_bytes);
				}
				GC.KeepAlive (bytes);
			}
		}

		/// <summary>
		/// Two-slot stream writer with no flags; the Java method decides any default for appending.
		/// </summary>
		[Register ("writeFileFromBytesByStream", "(Ljava/io/File;[B)Z", "")]
		public static unsafe bool WriteFileFromBytesByStream (global::Java.IO.File file, byte[] bytes)
		{
			const string __id = "writeFileFromBytesByStream.(Ljava/io/File;[B)Z";
			IntPtr native_bytes = JNIEnv.NewArray (bytes);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (file == null ? IntPtr.Zero : ((global::Java.Lang.Object) file).Handle);
				__args [1] = new JniArgumentValue (native_bytes);
				return _members.StaticMethods.InvokeBooleanMethod (__id, __args);
			} finally {
				if (bytes != null) {
					JNIEnv.CopyArray (native_bytes, bytes);
					JNIEnv.DeleteLocalRef (native_bytes);
				}
				GC.KeepAlive (file);
				GC.KeepAlive (bytes);
			}
		}

		/// <summary>
		/// Adds append as a third slot after the bytes.
		/// </summary>
		[Register ("writeFileFromBytesByStream", "(Ljava/io/File;[BZ)Z", "")]
		public static unsafe bool WriteFileFromBytesByStream (global::Java.IO.File file, byte[] bytes, bool append)
		{
			const string __id = "writeFileFromBytesByStream.(Ljava/io/File;[BZ)Z";
			IntPtr native_bytes = JNIEnv.NewArray (bytes);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (file == null ? IntPtr.Zero : ((global::Java.Lang.Object) file).Handle);
				__args [1] = new JniArgumentValue (native_bytes);
				__args [2] = new JniArgumentValue (append);
				return _members.StaticMethods.InvokeBooleanMethod (__id, __args);
			} finally {
				if (bytes != null) {
					JNIEnv.CopyArray (native_bytes, bytes);
					JNIEnv.DeleteLocalRef (native_bytes);
				}
				GC.KeepAlive (file);
				GC.KeepAlive (bytes);
			}
		}

		/// <summary>
		/// Four slots: file, bytes, append, listener. The listener comes last, as in the
		/// descriptor.
		/// </summary>
		[Register ("writeFileFromBytesByStream", "(Ljava/io/File;[BZLcom/pelvizo/utilcode/util/FileIOUtils$OnProgressUpdateListener;)Z", "")]
		public static unsafe bool WriteFileFromBytesByStream (global::Java.IO.File file, byte[] bytes, bool append, global::Com.Pelvizo.Utilcode.Util.FileIOUtils.IOnProgressUpdateListener listener)
		{
			const string __id = "writeFileFromBytesByStream.(Ljava/io/File;[BZLcom/pelvizo/utilcode/util/FileIOUtils$OnProgressUpdateListener;)Z";
			IntPtr native_bytes = JNIEnv.NewArray (bytes);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (file == null ? IntPtr.Zero : ((global::Java.Lang.Object) file).Handle);
				__args [1] = new JniArgumentValue (native_bytes);
				__args [2] = new JniArgumentValue (append);
				__args [3] = new JniArgumentValue (listener == null ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				return _members.StaticMethods.InvokeBooleanMethod (__id, __args);
			} finally {
				if (bytes != null) {
					JNIEnv.CopyArray (native_bytes, bytes);
					JNIEnv.DeleteLocalRef (native_bytes);
				}
				// File, bytes and listener are each kept alive until the Java call has returned.
				GC.KeepAlive (file);
				GC.KeepAlive (bytes);
				GC.KeepAlive (listener);
			}
		}

		/// <summary>
		/// Version without append, so the listener moves to slot 2.
		/// </summary>
		[Register ("writeFileFromBytesByStream", "(Ljava/io/File;[BLcom/pelvizo/utilcode/util/FileIOUtils$OnProgressUpdateListener;)Z", "")]
		public static unsafe bool WriteFileFromBytesByStream (global::Java.IO.File file, byte[] bytes, global::Com.Pelvizo.Utilcode.Util.FileIOUtils.IOnProgressUpdateListener listener)
		{
			const string __id = "writeFileFromBytesByStream.(Ljava/io/File;[BLcom/pelvizo/utilcode/util/FileIOUtils$OnProgressUpdateListener;)Z";
			IntPtr native_bytes = JNIEnv.NewArray (bytes);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (file == null ? IntPtr.Zero : ((global::Java.Lang.Object) file).Handle);
				__args [1] = new JniArgumentValue (native_bytes);
				__args [2] = new JniArgumentValue (listener == null ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				return _members.StaticMethods.InvokeBooleanMethod (__id, __args);
			} finally {
				if (bytes != null) {
					JNIEnv.CopyArray (native_bytes, bytes);
					JNIEnv.DeleteLocalRef (native_bytes);
				}
				GC.KeepAlive (file);
				GC.KeepAlive (bytes);
				GC.KeepAlive (listener);
			}
		}

		/// <summary>
		/// String-path version with no flags. It creates two Java references: the path string and
		/// the byte array.
		/// </summary>
		[Register ("writeFileFromBytesByStream", "(Ljava/lang/String;[B)Z", "")]
		public static unsafe bool WriteFileFromBytesByStream (string filePath, byte[] bytes)
		{
			const string __id = "writeFileFromBytesByStream.(Ljava/lang/String;[B)Z";
			IntPtr native_filePath = JNIEnv.NewString (filePath);
			IntPtr native_bytes = JNIEnv.NewArray (bytes);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_filePath);
				__args [1] = new JniArgumentValue (native_bytes);
				return _members.StaticMethods.InvokeBooleanMethod (__id, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_filePath);
				if (bytes != null) {
					JNIEnv.CopyArray (native_bytes, bytes);
					JNIEnv.DeleteLocalRef (native_bytes);
				}
				GC.KeepAlive (bytes);
			}
		}

		/// <summary>
		/// String path plus append flag.
		/// </summary>
		[Register ("writeFileFromBytesByStream", "(Ljava/lang/String;[BZ)Z", "")]
		public static unsafe bool WriteFileFromBytesByStream (string filePath, byte[] bytes, bool append)
		{
			const string __id = "writeFileFromBytesByStream.(Ljava/lang/String;[BZ)Z";
			IntPtr native_filePath = JNIEnv.NewString (filePath);
			IntPtr native_bytes = JNIEnv.NewArray (bytes);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_filePath);
				__args [1] = new JniArgumentValue (native_bytes);
				__args [2] = new JniArgumentValue (append);
				return _members.StaticMethods.InvokeBooleanMethod (__id, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_filePath);
				if (bytes != null) {
					JNIEnv.CopyArray (native_bytes, bytes);
					JNIEnv.DeleteLocalRef (native_bytes);
				}
				GC.KeepAlive (bytes);
			}
		}

		/// <summary>
		/// String path, append and listener. The listener is kept alive but not deleted, because
		/// this wrapper did not create its reference.
		/// </summary>
		[Register ("writeFileFromBytesByStream", "(Ljava/lang/String;[BZLcom/pelvizo/utilcode/util/FileIOUtils$OnProgressUpdateListener;)Z", "")]
		public static unsafe bool WriteFileFromBytesByStream (string filePath, byte[] bytes, bool append, global::Com.Pelvizo.Utilcode.Util.FileIOUtils.IOnProgressUpdateListener listener)
		{
			const string __id = "writeFileFromBytesByStream.(Ljava/lang/String;[BZLcom/pelvizo/utilcode/util/FileIOUtils$OnProgressUpdateListener;)Z";
			IntPtr native_filePath = JNIEnv.NewString (filePath);
			IntPtr native_bytes = JNIEnv.NewArray (bytes);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_filePath);
				__args [1] = new JniArgumentValue (native_bytes);
				__args [2] = new JniArgumentValue (append);
				__args [3] = new JniArgumentValue (listener == null ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				return _members.StaticMethods.InvokeBooleanMethod (__id, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_filePath);
				if (bytes != null) {
					JNIEnv.CopyArray (native_bytes, bytes);
					JNIEnv.DeleteLocalRef (native_bytes);
				}
				GC.KeepAlive (bytes);
				GC.KeepAlive (listener);
			}
		}

		/// <summary>
		/// String path with a listener and no append flag, giving three slots.
		/// </summary>
		[Register ("writeFileFromBytesByStream", "(Ljava/lang/String;[BLcom/pelvizo/utilcode/util/FileIOUtils$OnProgressUpdateListener;)Z", "")]
		public static unsafe bool WriteFileFromBytesByStream (string filePath, byte[] bytes, global::Com.Pelvizo.Utilcode.Util.FileIOUtils.IOnProgressUpdateListener listener)
		{
			const string __id = "writeFileFromBytesByStream.(Ljava/lang/String;[BLcom/pelvizo/utilcode/util/FileIOUtils$OnProgressUpdateListener;)Z";
			IntPtr native_filePath = JNIEnv.NewString (filePath);
			IntPtr native_bytes = JNIEnv.NewArray (bytes);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_filePath);
				__args [1] = new JniArgumentValue (native_bytes);
				__args [2] = new JniArgumentValue (listener == null ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				return _members.StaticMethods.InvokeBooleanMethod (__id, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_filePath);
				if (bytes != null) {
					JNIEnv.CopyArray (native_bytes, bytes);
					JNIEnv.DeleteLocalRef (native_bytes);
				}
				GC.KeepAlive (bytes);
				GC.KeepAlive (listener);
			}
		}

		/// <summary>
		/// Passes a .NET Stream to Java, where it is received as a java.io.InputStream.
		/// </summary>
		[Register ("writeFileFromIS", "(Ljava/io/File;Ljava/io/InputStream;)Z", "")]
		public static unsafe bool WriteFileFromIS (global::Java.IO.File file, global::System.IO.Stream @is)
		{
			const string __id = "writeFileFromIS.(Ljava/io/File;Ljava/io/InputStream;)Z";
			// InputStreamAdapter.ToLocalJniHandle wraps the managed Stream in a Java InputStream
			// object and returns a local reference to it. Java reads through that object pull
			// their data from the .NET stream.
			IntPtr native_is = global::Android.Runtime.InputStreamAdapter.ToLocalJniHandle (@is);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (file == null ? IntPtr.Zero : ((global::Java.Lang.Object) file).Handle);
				__args [1] = new JniArgumentValue (native_is);
				return _members.StaticMethods.InvokeBooleanMethod (__id, __args);
			} finally {
				// Only the adapter's local reference is deleted. This wrapper does not dispose the
				// Stream; it just keeps it alive until the call returns.
				JNIEnv.DeleteLocalRef (native_is);
				GC.KeepAlive (file);
				GC.KeepAlive (@is);
			}
		}

		/// <summary>
		/// Adds append as slot 2 after the adapted stream.
		/// </summary>
		[Register ("writeFileFromIS", "(Ljava/io/File;Ljava/io/InputStream;Z)Z", "")]
		public static unsafe bool WriteFileFromIS (global::Java.IO.File file, global::System.IO.Stream @is, bool append)
		{
			const string __id = "writeFileFromIS.(Ljava/io/File;Ljava/io/InputStream;Z)Z";
			IntPtr native_is = global::Android.Runtime.InputStreamAdapter.ToLocalJniHandle (@is);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (file == null ? IntPtr.Zero : ((global::Java.Lang.Object) file).Handle);
				__args [1] = new JniArgumentValue (native_is);
				__args [2] = new JniArgumentValue (append);
				return _members.StaticMethods.InvokeBooleanMethod (__id, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_is);
				GC.KeepAlive (file);
				GC.KeepAlive (@is);
			}
		}

		/// <summary>
		/// Four slots: file, stream adapter, append, listener.
		/// </summary>
		[Register ("writeFileFromIS", "(Ljava/io/File;Ljava/io/InputStream;ZLcom/pelvizo/utilcode/util/FileIOUtils$OnProgressUpdateListener;)Z", "")]
		public static unsafe bool WriteFileFromIS (global::Java.IO.File file, global::System.IO.Stream @is, bool append, global::Com.Pelvizo.Utilcode.Util.FileIOUtils.IOnProgressUpdateListener listener)
		{
			const string __id = "writeFileFromIS.(Ljava/io/File;Ljava/io/InputStream;ZLcom/pelvizo/utilcode/util/FileIOUtils$OnProgressUpdateListener;)Z";
			IntPtr native_is = global::Android.Runtime.InputStreamAdapter.ToLocalJniHandle (@is);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (file == null ? IntPtr.Zero : ((global::Java.Lang.Object) file).Handle);
				__args [1] = new JniArgumentValue (native_is);
				__args [2] = new JniArgumentValue (append);
				__args [3] = new JniArgumentValue (listener == null ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				return _members.StaticMethods.InvokeBooleanMethod (__id, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_is);
				GC.KeepAlive (file);
				GC.KeepAlive (@is);
				GC.KeepAlive (listener);
			}
		}

		/// <summary>
		/// Three slots: file, stream adapter, listener.
		/// </summary>
		[Register ("writeFileFromIS", "(Ljava/io/File;Ljava/io/InputStream;Lcom/pelvizo/utilcode/util/FileIOUtils$OnProgressUpdateListener;)Z", "")]
		public static unsafe bool WriteFileFromIS (global::Java.IO.File file, global::System.IO.Stream @is, global::Com.Pelvizo.Utilcode.Util.FileIOUtils.IOnProgressUpdateListener listener)
		{
			const string __id = "writeFileFromIS.(Ljava/io/File;Ljava/io/InputStream;Lcom/pelvizo/utilcode/util/FileIOUtils$OnProgressUpdateListener;)Z";
			IntPtr native_is = global::Android.Runtime.InputStreamAdapter.ToLocalJniHandle (@is);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (file == null ? IntPtr.Zero : ((global::Java.Lang.Object) file).Handle);
				__args [1] = new JniArgumentValue (native_is);
				__args [2] = new JniArgumentValue (listener == null ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				return _members.StaticMethods.InvokeBooleanMethod (__id, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_is);
				GC.KeepAlive (file);
				GC.KeepAlive (@is);
				GC.KeepAlive (listener);
			}
		}

		/// <summary>
		/// String-path version. Two wrapper-owned references, the path string and the adapter, are
		/// both deleted in finally.
		/// </summary>
		[Register ("writeFileFromIS", "(Ljava/lang/String;Ljava/io/InputStream;)Z", "")]
		public static unsafe bool WriteFileFromIS (string filePath, global::System.IO.Stream @is)
		{
			const string __id = "writeFileFromIS.(Ljava/lang/String;Ljava/io/InputStream;)Z";
			IntPtr native_filePath = JNIEnv.NewString (filePath);
			IntPtr native_is = global::Android.Runtime.InputStreamAdapter.ToLocalJniHandle (@is);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_filePath);
				__args [1] = new JniArgumentValue (native_is);
				return _members.StaticMethods.InvokeBooleanMethod (__id, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_filePath);
				JNIEnv.DeleteLocalRef (native_is);
				GC.KeepAlive (@is);
			}
		}

		/// <summary>
		/// String path, stream adapter and append flag.
		/// </summary>
		[Register ("writeFileFromIS", "(Ljava/lang/String;Ljava/io/InputStream;Z)Z", "")]
		public static unsafe bool WriteFileFromIS (string filePath, global::System.IO.Stream @is, bool append)
		{
			const string __id = "writeFileFromIS.(Ljava/lang/String;Ljava/io/InputStream;Z)Z";
			IntPtr native_filePath = JNIEnv.NewString (filePath);
			IntPtr native_is = global::Android.Runtime.InputStreamAdapter.ToLocalJniHandle (@is);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_filePath);
				__args [1] = new JniArgumentValue (native_is);
				__args [2] = new JniArgumentValue (append);
				return _members.StaticMethods.InvokeBooleanMethod (__id, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_filePath);
				JNIEnv.DeleteLocalRef (native_is);
				GC.KeepAlive (@is);
			}
		}

		/// <summary>
		/// String path, stream, append and listener. Only the stream and the listener are kept
		/// alive, as the path has no managed peer.
		/// </summary>
		[Register ("writeFileFromIS", "(Ljava/lang/String;Ljava/io/InputStream;ZLcom/pelvizo/utilcode/util/FileIOUtils$OnProgressUpdateListener;)Z", "")]
		public static unsafe bool WriteFileFromIS (string filePath, global::System.IO.Stream @is, bool append, global::Com.Pelvizo.Utilcode.Util.FileIOUtils.IOnProgressUpdateListener listener)
		{
			const string __id = "writeFileFromIS.(Ljava/lang/String;Ljava/io/InputStream;ZLcom/pelvizo/utilcode/util/FileIOUtils$OnProgressUpdateListener;)Z";
			IntPtr native_filePath = JNIEnv.NewString (filePath);
			IntPtr native_is = global::Android.Runtime.InputStreamAdapter.ToLocalJniHandle (@is);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_filePath);
				__args [1] = new JniArgumentValue (native_is);
				__args [2] = new JniArgumentValue (append);
				__args [3] = new JniArgumentValue (listener == null ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				return _members.StaticMethods.InvokeBooleanMethod (__id, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_filePath);
				JNIEnv.DeleteLocalRef (native_is);
				GC.KeepAlive (@is);
				GC.KeepAlive (listener);
			}
		}

		/// <summary>
		/// String path, stream adapter and listener, giving three slots.
		/// </summary>
		[Register ("writeFileFromIS", "(Ljava/lang/String;Ljava/io/InputStream;Lcom/pelvizo/utilcode/util/FileIOUtils$OnProgressUpdateListener;)Z", "")]
		public static unsafe bool WriteFileFromIS (string filePath, global::System.IO.Stream @is, global::Com.Pelvizo.Utilcode.Util.FileIOUtils.IOnProgressUpdateListener listener)
		{
			const string __id = "writeFileFromIS.(Ljava/lang/String;Ljava/io/InputStream;Lcom/pelvizo/utilcode/util/FileIOUtils$OnProgressUpdateListener;)Z";
			IntPtr native_filePath = JNIEnv.NewString (filePath);
			IntPtr native_is = global::Android.Runtime.InputStreamAdapter.ToLocalJniHandle (@is);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_filePath);
				__args [1] = new JniArgumentValue (native_is);
				__args [2] = new JniArgumentValue (listener == null ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				return _members.StaticMethods.InvokeBooleanMethod (__id, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_filePath);
				JNIEnv.DeleteLocalRef (native_is);
				GC.KeepAlive (@is);
				GC.KeepAlive (listener);
			}
		}

		/// <summary>
		/// The text content crosses as a Java string, created before the call and deleted after it,
		/// just like a path.
		/// </summary>
		[Register ("writeFileFromString", "(Ljava/io/File;Ljava/lang/String;)Z", "")]
		public static unsafe bool WriteFileFromString (global::Java.IO.File file, string content)
		{
			const string __id = "writeFileFromString.(Ljava/io/File;Ljava/lang/String;)Z";
			IntPtr native_content = JNIEnv.NewString (content);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (file == null ? IntPtr.Zero : ((global::Java.Lang.Object) file).Handle);
				__args [1] = new JniArgumentValue (native_content);
				return _members.StaticMethods.InvokeBooleanMethod (__id, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_content);
				GC.KeepAlive (file);
			}
		}

		/// <summary>
		/// Adds append as slot 2. The File peer is kept alive, and the content string is deleted.
		/// </summary>
		[Register ("writeFileFromString", "(Ljava/io/File;Ljava/lang/String;Z)Z", "")]
		public static unsafe bool WriteFileFromString (global::Java.IO.File file, string content, bool append)
		{
			const string __id = "writeFileFromString.(Ljava/io/File;Ljava/lang/String;Z)Z";
			IntPtr native_content = JNIEnv.NewString (content);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (file == null ? IntPtr.Zero : ((global::Java.Lang.Object) file).Handle);
				__args [1] = new JniArgumentValue (native_content);
				__args [2] = new JniArgumentValue (append);
				return _members.StaticMethods.InvokeBooleanMethod (__id, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_content);
				GC.KeepAlive (file);
			}
		}

		/// <summary>
		/// Both path and content are Java strings owned by this wrapper.
		/// </summary>
		[Register ("writeFileFromString", "(Ljava/lang/String;Ljava/lang/String;)Z", "")]
		public static unsafe bool WriteFileFromString (string filePath, string content)
		{
			const string __id = "writeFileFromString.(Ljava/lang/String;Ljava/lang/String;)Z";
			IntPtr native_filePath = JNIEnv.NewString (filePath);
			IntPtr native_content = JNIEnv.NewString (content);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_filePath);
				__args [1] = new JniArgumentValue (native_content);
				return _members.StaticMethods.InvokeBooleanMethod (__id, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_filePath);
				JNIEnv.DeleteLocalRef (native_content);
			}
		}

		/// <summary>
		/// Two strings plus the append flag. Both strings are deleted in finally.
		/// </summary>
		[Register ("writeFileFromString", "(Ljava/lang/String;Ljava/lang/String;Z)Z", "")]
		public static unsafe bool WriteFileFromString (string filePath, string content, bool append)
		{
			const string __id = "writeFileFromString.(Ljava/lang/String;Ljava/lang/String;Z)Z";
			IntPtr native_filePath = JNIEnv.NewString (filePath);
			IntPtr native_content = JNIEnv.NewString (content);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_filePath);
				__args [1] = new JniArgumentValue (native_content);
				__args [2] = new JniArgumentValue (append);
				return _members.StaticMethods.InvokeBooleanMethod (__id, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_filePath);
				JNIEnv.DeleteLocalRef (native_content);
			}
		}

		/// <summary>
		/// Managed proxy for a Java object that implements the Java listener interface, used when
		/// such an object reaches .NET without a managed peer. Calls on it go through JNI to the
		/// wrapped Java instance.
		/// </summary>
		[global::Android.Runtime.Register ("com/pelvizo/utilcode/util/FileIOUtils$OnProgressUpdateListener", DoNotGenerateAcw=true)]
		internal class IOnProgressUpdateListenerInvoker : global::Java.Lang.Object, IOnProgressUpdateListener {

			/// <summary>
			/// This type has its own member table, keyed to the interface's JNI name rather than to
			/// the outer class.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/pelvizo/utilcode/util/FileIOUtils$OnProgressUpdateListener", typeof (IOnProgressUpdateListenerInvoker));

			/// <summary>
			/// Handle of the interface type. Validate uses it for the instance check.
			/// </summary>
			static IntPtr java_class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				// Returns the instance field class_ref, which holds the wrapped object's concrete
				// class rather than the interface. Inside this type that field hides the outer
				// class's static class_ref property.
				get { return class_ref; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Global reference to the wrapped object's concrete class. It is made in the
			/// constructor, deleted in Dispose, and used by OnProgressUpdate to look up its method
			/// ID.
			/// </summary>
			IntPtr class_ref;

			/// <summary>
			/// Returns the managed peer for a handle, typed as the interface. transfer decides
			/// whether the incoming reference is taken over.
			/// </summary>
			public static new IOnProgressUpdateListener GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<IOnProgressUpdateListener> (handle, transfer);
			}

			/// <summary>
			/// Runs inside the base-constructor argument, so a handle whose object does not
			/// implement the interface is rejected before any wrapper state exists. The
			/// InvalidCastException names the object's actual Java class.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.pelvizo.utilcode.util.FileIOUtils.OnProgressUpdateListener"));
				return handle;
			}

			/// <summary>
			/// Deletes the global class reference only if it is set, then zeroes it, so a second
			/// Dispose does not delete it again. The base then releases the object handle.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			public IOnProgressUpdateListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// GetObjectClass returns a local reference. It is promoted to a global one so it
				// outlives the current JNI frame, and the local one is deleted straight away.
				IntPtr local_ref = JNIEnv.GetObjectClass (this.Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// Delegate for the Java-to-.NET callback. It is created on first request and reused
			/// for every later registration.
			/// </summary>
			static Delegate cb_onProgressUpdate_D;
#pragma warning disable 0169
			/// <summary>
			/// Named in the interface method's Register attribute, so the runtime finds this method
			/// by that string when it registers the native callback.
			/// </summary>
			static Delegate GetOnProgressUpdate_DHandler ()
			{
				// Created once. JNINativeWrapper.CreateDelegate wraps n_OnProgressUpdate_D in the
				// runtime's native-callback wrapper.
				if (cb_onProgressUpdate_D == null)
					cb_onProgressUpdate_D = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPD_V) n_OnProgressUpdate_D);
				return cb_onProgressUpdate_D;
			}

			/// <summary>
			/// Entry point when Java calls onProgressUpdate on a managed implementation. It finds
			/// the managed object for native__this with DoNotTransfer, since that reference belongs
			/// to the calling Java frame, and forwards the double unchanged.
			/// </summary>
			static void n_OnProgressUpdate_D (IntPtr jnienv, IntPtr native__this, double p0)
			{
				global::Com.Pelvizo.Utilcode.Util.FileIOUtils.IOnProgressUpdateListener __this = global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.FileIOUtils.IOnProgressUpdateListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.OnProgressUpdate (p0);
			}
#pragma warning restore 0169

			/// <summary>
			/// Method ID cached per instance. Zero means it has not been looked up yet, so the
			/// lookup happens on the first call only.
			/// </summary>
			IntPtr id_onProgressUpdate_D;
			public unsafe void OnProgressUpdate (double p0)
			{
				// Looked up against the concrete class_ref with descriptor (D)V, meaning one
				// double and no result.
				if (id_onProgressUpdate_D == IntPtr.Zero)
					id_onProgressUpdate_D = JNIEnv.GetMethodID (class_ref, "onProgressUpdate", "(D)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// Invokes the Java method on the wrapped instance, passing the double through a
				// single JValue slot.
				JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_onProgressUpdate_D, __args);
			}

		}

		/// <summary>
		/// Carries the one double from a progress callback to .NET event handlers. P0 is read-only
		/// and set once in the constructor.
		/// </summary>
		public class ProgressUpdateEventArgs : global::System.EventArgs {

			double p0;
			public ProgressUpdateEventArgs (double p0)
			{
				this.p0 = p0;
			}
			public double P0 {
				get { return p0; }
			}
		}

		/// <summary>
		/// Java-backed object whose Java class is registered under the mono/ name. When Java calls
		/// onProgressUpdate on it, the call reaches OnProgressUpdate below and is raised as a .NET
		/// event.
		/// </summary>
		[global::Android.Runtime.Register ("mono/com/pelvizo/utilcode/util/FileIOUtils_OnProgressUpdateListenerImplementor")]
		internal sealed class IOnProgressUpdateListenerImplementor : global::Java.Lang.Object, IOnProgressUpdateListener {

			/// <summary>
			/// Object reported as the event sender on every callback.
			/// </summary>
			object sender;

			/// <summary>
			/// StartCreateInstance allocates the Java object, and the base takes that local
			/// reference with TransferLocalRef. FinishCreateInstance then runs the Java ()V
			/// constructor on the bound handle.
			/// </summary>
			public IOnProgressUpdateListenerImplementor (object sender) : base (
				global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/pelvizo/utilcode/util/FileIOUtils_OnProgressUpdateListenerImplementor", "()V"),
				JniHandleOwnership.TransferLocalRef)
			{
				global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
				// sender is stored only after the Java object is fully built.
				this.sender = sender;
			}

			/// <summary>
			/// Public field holding the subscribed handlers. Null means nobody is listening.
			/// </summary>
			public global::System.EventHandler<ProgressUpdateEventArgs> Handler;
			public void OnProgressUpdate (double p0)
			{
				// Copying Handler into a local first means that a change to the field between the
				// null check and the call cannot lead to calling null.
				var __h = Handler;
				// With no handler the callback is dropped. Otherwise each call gets fresh event
				// args, so a progress of 0.5 arrives as P0 == 0.5.
				if (__h != null)
					__h (sender, new ProgressUpdateEventArgs (p0));
			}

			/// <summary>
			/// Returns true when no handler is attached. value must not be null, because its
			/// Handler field is read directly.
			/// </summary>
			internal static bool __IsEmpty (IOnProgressUpdateListenerImplementor value)
			{
				return value.Handler == null;
			}
		}

		/// <summary>
		/// The Register attribute ties the Java interface name to IOnProgressUpdateListenerInvoker,
		/// which the runtime uses to wrap Java objects of this interface.
		/// </summary>
		[global::Android.Runtime.Register ("com/pelvizo/utilcode/util/FileIOUtils$OnProgressUpdateListener", "", "Com.Pelvizo.Utilcode.Util.FileIOUtils/IOnProgressUpdateListenerInvoker")]
		public interface IOnProgressUpdateListener : IJavaObject {

			/// <summary>
			/// Its Register attribute names GetOnProgressUpdate_DHandler on the invoker type, which
			/// is how a Java call reaches a managed implementation. The descriptor (D)V fixes one
			/// double argument and no result.
			/// </summary>
			[global::Android.Runtime.Register ("onProgressUpdate", "(D)V", "GetOnProgressUpdate_DHandler:Com.Pelvizo.Utilcode.Util.FileIOUtils/IOnProgressUpdateListenerInvoker, AndroidUtilCodeLib")]
			void OnProgressUpdate (double p0);

		}
	}
}
