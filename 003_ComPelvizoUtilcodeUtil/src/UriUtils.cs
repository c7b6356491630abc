/*
 * Static converters between Java File objects, resource path strings, android.net.Uri and byte
 * arrays, each a thin bridge to a static Java method. Arguments are packed into a stack
 * JniArgumentValue array, the call goes through the static _members table keyed by
 * name-plus-signature strings, and the returned local reference is handed over to the managed
 * result. Null inputs reach Java as null, and a null Java result comes back as null, which the
 * nullable return types allow.
 */
#pragma warning disable 1591

using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Pelvizo.Utilcode.Util {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='UriUtils']"
	[global::Android.Runtime.Register ("com/pelvizo/utilcode/util/UriUtils", DoNotGenerateAcw=true)]
	public sealed class UriUtils : global::Java.Lang.Object {
		/// <summary>
		/// JNI handle of the UriUtils Java class, supplied by _members.
		/// </summary>
		internal new static nint class_ref {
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
		protected override nint ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Instances only wrap existing Java references; the public members are static and need no
		/// instance.
		/// </summary>
		internal UriUtils (nint javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='UriUtils']/method[@name='file2Uri' and count(parameter)=1 and parameter[1][@type='java.io.File']]"
		[global::Android.Runtime.Register ("file2Uri", "(Ljava/io/File;)Landroid/net/Uri;", "")]
		public static unsafe global::Android.Net.Uri? File2Uri (global::Java.IO.File? file)
		{
			const string __id = "file2Uri.(Ljava/io/File;)Landroid/net/Uri;";
			try {
				var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// A null file becomes Java null; the GC.KeepAlive in finally keeps file alive
				// until the static call returns.
				__args [0] = new global::Java.Interop.JniArgumentValue (((object) file) == null ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) file).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// TransferLocalRef gives the returned local reference to the Uri wrapper, and a
				// zero handle yields null.
				return global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (file);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='UriUtils']/method[@name='res2Uri' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("res2Uri", "(Ljava/lang/String;)Landroid/net/Uri;", "")]
		public static unsafe global::Android.Net.Uri? Res2Uri (string? resPath)
		{
			// The managed string becomes a new Java string local reference, which the finally
			// block deletes whether or not the Java call throws; no KeepAlive is needed because
			// native_resPath does not depend on the managed string.
			IntPtr native_resPath = global::Android.Runtime.JNIEnv.NewString (resPath);
			const string __id = "res2Uri.(Ljava/lang/String;)Landroid/net/Uri;";
			try {
				var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_resPath);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_resPath);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='UriUtils']/method[@name='uri2Bytes' and count(parameter)=1 and parameter[1][@type='android.net.Uri']]"
		[global::Android.Runtime.Register ("uri2Bytes", "(Landroid/net/Uri;)[B", "")]
		public static unsafe byte[]? Uri2Bytes (global::Android.Net.Uri? uri)
		{
			const string __id = "uri2Bytes.(Landroid/net/Uri;)[B";
			try {
				var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (((object) uri) == null ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) uri).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// JNIEnv.GetArray turns the returned Java byte[] into a managed byte[] and, under
				// TransferLocalRef, takes care of the local reference; a null Java result gives
				// null.
				return (byte[]?) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				global::System.GC.KeepAlive (uri);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='UriUtils']/method[@name='uri2File' and count(parameter)=1 and parameter[1][@type='android.net.Uri']]"
		[global::Android.Runtime.Register ("uri2File", "(Landroid/net/Uri;)Ljava/io/File;", "")]
		public static unsafe global::Java.IO.File? Uri2File (global::Android.Net.Uri? uri)
		{
			const string __id = "uri2File.(Landroid/net/Uri;)Ljava/io/File;";
			try {
				var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (((object) uri) == null ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) uri).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// Same ownership rule as File2Uri, in the other direction: the local reference
				// passes to the File wrapper.
				return global::Java.Lang.Object.GetObject<global::Java.IO.File> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (uri);
			}
		}

		/// <summary>
		/// Member table for the UriUtils class; its StaticMethods resolves each static call by the
		/// __id strings above.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/pelvizo/utilcode/util/UriUtils", typeof (UriUtils));
	}
}
#pragma warning restore 1591
