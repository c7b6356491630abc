/*
 * Makes the static path getters of the Java class com/pelvizo/utilcode/util/PathUtils callable
 * from managed code, plus two methods that take string arguments. Each parameterless property
 * calls one Java getter with no arguments and turns the returned java.lang.String reference into a
 * managed string, which may be null. The two methods first convert their managed string arguments
 * into Java local references, pass them in signature order, and delete those references in a
 * finally block whether the call returns or throws. No result is cached on the managed side, so
 * every property read crosses JNI again.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;
using Java.Lang;
using String = Java.Lang.String;

namespace Com.Pelvizo.Utilcode.Util {
	/// <summary>
	/// Binds the existing Java class by its slash-separated name. DoNotGenerateAcw=true stops the
	/// build from producing a Java callable wrapper for it.
	/// </summary>
	[global::Android.Runtime.Register ("com/pelvizo/utilcode/util/PathUtils", DoNotGenerateAcw=true)]
	public sealed class PathUtils : global::Java.Lang.Object {

		/// <summary>
		/// Shared by every getter and method in this class; the Java method behind each member is
		/// found through it by the id string built from the method name and JNI signature.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/pelvizo/utilcode/util/PathUtils", typeof (PathUtils));

		/// <summary>
		/// Exposes the Java class handle for other code in the same assembly; it reads the same
		/// peer reference as ThresholdClass.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Lets the Java.Lang.Object base reach this class's member table; hidden from the debugger
		/// and editor because callers never need it.
		/// </summary>
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Returns this class's own Java handle, so the base class treats PathUtils as the
		/// threshold for method dispatch.
		/// </summary>
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed counterpart of ThresholdClass, naming the managed type paired with the Java
		/// class.
		/// </summary>
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Only the runtime calls this, to wrap a Java reference it already holds; transfer states
		/// who owns that reference. There is no public constructor, so the class is used purely
		/// through its statics.
		/// </summary>
		internal PathUtils (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Template for all parameterless getters that follow: the signature ()Ljava/lang/String;
		/// means no arguments and a java.lang.String result, which becomes a managed string or null
		/// when Java returns null.
		/// </summary>
		public static unsafe string? AppDataPathExternalFirst {
			[global::Android.Runtime.Register ("getAppDataPathExternalFirst", "()Ljava/lang/String;", "")]
			get {
				// The id joins the Java method name and its signature with a dot; a mismatch with
				// the Java class makes the lookup fail at run time rather than at build time.
				const string __id = "getAppDataPathExternalFirst.()Ljava/lang/String;";
				try {
					// Null is passed as the argument pointer because the Java method takes no
					// parameters.
					JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					// GetString copies the Java string into a managed string and, with
					// TransferLocalRef, frees the local reference. Without that, repeated reads
					// could fill the JNI local reference table.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// A second, separate Java call; reading this property many times in a loop repeats the JNI
		/// round trip each time, so keep the value in a local when it is reused.
		/// </summary>
		public static unsafe string? CachePathExternalFirst {
			[global::Android.Runtime.Register ("getCachePathExternalFirst", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getCachePathExternalFirst.()Ljava/lang/String;";
				try {
					JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Returns null when the Java getter returns null, so check the result before building
		/// further paths from it.
		/// </summary>
		public static unsafe string? DataPath {
			[global::Android.Runtime.Register ("getDataPath", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getDataPath.()Ljava/lang/String;";
				try {
					JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		public static unsafe string? DownloadCachePath {
			[global::Android.Runtime.Register ("getDownloadCachePath", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getDownloadCachePath.()Ljava/lang/String;";
				try {
					JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// ExternalAlarmsPath and ExternalAppAlarmsPath call two different Java getters with
		/// distinct ids; one cannot stand in for the other.
		/// </summary>
		public static unsafe string? ExternalAlarmsPath {
			[global::Android.Runtime.Register ("getExternalAlarmsPath", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getExternalAlarmsPath.()Ljava/lang/String;";
				try {
					JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		public static unsafe string? ExternalAppAlarmsPath {
			[global::Android.Runtime.Register ("getExternalAppAlarmsPath", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getExternalAppAlarmsPath.()Ljava/lang/String;";
				try {
					JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		public static unsafe string? ExternalAppCachePath {
			[global::Android.Runtime.Register ("getExternalAppCachePath", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getExternalAppCachePath.()Ljava/lang/String;";
				try {
					JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Like every getter here, this may yield null; guard before passing it to Join, since Join
		/// forwards a null parent to Java as a null reference.
		/// </summary>
		public static unsafe string? ExternalAppDataPath {
			[global::Android.Runtime.Register ("getExternalAppDataPath", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getExternalAppDataPath.()Ljava/lang/String;";
				try {
					JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		public static unsafe string? ExternalAppDcimPath {
			[global::Android.Runtime.Register ("getExternalAppDcimPath", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getExternalAppDcimPath.()Ljava/lang/String;";
				try {
					JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		public static unsafe string? ExternalAppDocumentsPath {
			[global::Android.Runtime.Register ("getExternalAppDocumentsPath", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getExternalAppDocumentsPath.()Ljava/lang/String;";
				try {
					JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		public static unsafe string? ExternalAppDownloadPath {
			[global::Android.Runtime.Register ("getExternalAppDownloadPath", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getExternalAppDownloadPath.()Ljava/lang/String;";
				try {
					JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		public static unsafe string? ExternalAppFilesPath {
			[global::Android.Runtime.Register ("getExternalAppFilesPath", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getExternalAppFilesPath.()Ljava/lang/String;";
				try {
					JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		public static unsafe string? ExternalAppMoviesPath {
			[global::Android.Runtime.Register ("getExternalAppMoviesPath", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getExternalAppMoviesPath.()Ljava/lang/String;";
				try {
					JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		public static unsafe string? ExternalAppMusicPath {
			[global::Android.Runtime.Register ("getExternalAppMusicPath", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getExternalAppMusicPath.()Ljava/lang/String;";
				try {
					JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		public static unsafe string? ExternalAppNotificationsPath {
			[global::Android.Runtime.Register ("getExternalAppNotificationsPath", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getExternalAppNotificationsPath.()Ljava/lang/String;";
				try {
					JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		public static unsafe string? ExternalAppObbPath {
			[global::Android.Runtime.Register ("getExternalAppObbPath", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getExternalAppObbPath.()Ljava/lang/String;";
				try {
					JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		public static unsafe string? ExternalAppPicturesPath {
			[global::Android.Runtime.Register ("getExternalAppPicturesPath", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getExternalAppPicturesPath.()Ljava/lang/String;";
				try {
					JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		public static unsafe string? ExternalAppPodcastsPath {
			[global::Android.Runtime.Register ("getExternalAppPodcastsPath", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getExternalAppPodcastsPath.()Ljava/lang/String;";
				try {
					JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		public static unsafe string? ExternalAppRingtonesPath {
			[global::Android.Runtime.Register ("getExternalAppRingtonesPath", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getExternalAppRingtonesPath.()Ljava/lang/String;";
				try {
					JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		public static unsafe string? ExternalDcimPath {
			[global::Android.Runtime.Register ("getExternalDcimPath", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getExternalDcimPath.()Ljava/lang/String;";
				try {
					JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		public static unsafe string? ExternalDocumentsPath {
			[global::Android.Runtime.Register ("getExternalDocumentsPath", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getExternalDocumentsPath.()Ljava/lang/String;";
				try {
					JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		public static unsafe string? ExternalDownloadsPath {
			[global::Android.Runtime.Register ("getExternalDownloadsPath", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getExternalDownloadsPath.()Ljava/lang/String;";
				try {
					JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		public static unsafe string? ExternalMoviesPath {
			[global::Android.Runtime.Register ("getExternalMoviesPath", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getExternalMoviesPath.()Ljava/lang/String;";
				try {
					JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		public static unsafe string? ExternalMusicPath {
			[global::Android.Runtime.Register ("getExternalMusicPath", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getExternalMusicPath.()Ljava/lang/String;";
				try {
					JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		public static unsafe string? ExternalNotificationsPath {
			[global::Android.Runtime.Register ("getExternalNotificationsPath", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getExternalNotificationsPath.()Ljava/lang/String;";
				try {
					JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		public static unsafe string? ExternalPicturesPath {
			[global::Android.Runtime.Register ("getExternalPicturesPath", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getExternalPicturesPath.()Ljava/lang/String;";
				try {
					JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		public static unsafe string? ExternalPodcastsPath {
			[global::Android.Runtime.Register ("getExternalPodcastsPath", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getExternalPodcastsPath.()Ljava/lang/String;";
				try {
					JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		public static unsafe string? ExternalRingtonesPath {
			[global::Android.Runtime.Register ("getExternalRingtonesPath", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getExternalRingtonesPath.()Ljava/lang/String;";
				try {
					JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Same no-argument pattern; the path text is produced entirely by the Java method.
		/// </summary>
		public static unsafe string? ExternalStoragePath {
			[global::Android.Runtime.Register ("getExternalStoragePath", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getExternalStoragePath.()Ljava/lang/String;";
				try {
					JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// One of the ExternalFirst getters, each bound to its own Java method; the managed side
		/// adds no fallback logic of its own.
		/// </summary>
		public static unsafe string? FilesPathExternalFirst {
			[global::Android.Runtime.Register ("getFilesPathExternalFirst", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getFilesPathExternalFirst.()Ljava/lang/String;";
				try {
					JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		public static unsafe string? InternalAppCachePath {
			[global::Android.Runtime.Register ("getInternalAppCachePath", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getInternalAppCachePath.()Ljava/lang/String;";
				try {
					JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Ends in Dir rather than Path but follows the same contract: a java.lang.String converted
		/// to a nullable managed string.
		/// </summary>
		public static unsafe string? InternalAppCodeCacheDir {
			[global::Android.Runtime.Register ("getInternalAppCodeCacheDir", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getInternalAppCodeCacheDir.()Ljava/lang/String;";
				try {
					JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		public static unsafe string? InternalAppDataPath {
			[global::Android.Runtime.Register ("getInternalAppDataPath", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getInternalAppDataPath.()Ljava/lang/String;";
				try {
					JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		public static unsafe string? InternalAppDbsPath {
			[global::Android.Runtime.Register ("getInternalAppDbsPath", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getInternalAppDbsPath.()Ljava/lang/String;";
				try {
					JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		public static unsafe string? InternalAppFilesPath {
			[global::Android.Runtime.Register ("getInternalAppFilesPath", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getInternalAppFilesPath.()Ljava/lang/String;";
				try {
					JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		public static unsafe string? InternalAppNoBackupFilesPath {
			[global::Android.Runtime.Register ("getInternalAppNoBackupFilesPath", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getInternalAppNoBackupFilesPath.()Ljava/lang/String;";
				try {
					JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		public static unsafe string? InternalAppSpPath {
			[global::Android.Runtime.Register ("getInternalAppSpPath", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getInternalAppSpPath.()Ljava/lang/String;";
				try {
					JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// RootPath and RootPathExternalFirst are independent Java calls; reading one does not
		/// affect what the other returns.
		/// </summary>
		public static unsafe string? RootPath {
			[global::Android.Runtime.Register ("getRootPath", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getRootPath.()Ljava/lang/String;";
				try {
					JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		public static unsafe string? RootPathExternalFirst {
			[global::Android.Runtime.Register ("getRootPathExternalFirst", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getRootPathExternalFirst.()Ljava/lang/String;";
				try {
					JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Signature (Ljava/lang/String;)Ljava/lang/String; takes one Java string and returns one.
		/// For GetInternalAppDbPath("x") the text "x" is copied into a Java string, passed as the
		/// only argument, and the result converted back to managed.
		/// </summary>
		[Register ("getInternalAppDbPath", "(Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string? GetInternalAppDbPath (string? name)
		{
			const string __id = "getInternalAppDbPath.(Ljava/lang/String;)Ljava/lang/String;";
			// Creates a JNI local reference holding a copy of name; a null name becomes a null
			// reference, so the Java method receives null.
			var native_name = JNIEnv.NewString (name);
			// The try starts after the reference exists so the finally below always releases it,
			// even if the Java call throws.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				// The only argument slot holds the Java copy of name, not the managed string
				// itself.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Releases the argument reference; local references are not freed automatically
				// until control returns to Java, so skipping this leaks one table entry per call.
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		/// <summary>
		/// Passes parent then child to the Java method and returns its result. For Join("a", "b")
		/// two Java strings are created, sent in that order, the returned string is converted to
		/// managed, and both argument references are deleted.
		/// </summary>
		[Register ("join", "(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string? Join (string? parent, string? child)
		{
			const string __id = "join.(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;";
			// Both arguments become Java local references before the try block; a null parent or
			// child is sent to Java as a null reference.
			var native_parent = JNIEnv.NewString (parent);
			var native_child = JNIEnv.NewString (child);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// Slot order must match the signature: the first Ljava/lang/String; is parent, the
				// second child.
				__args [0] = new JniArgumentValue (native_parent);
				__args [1] = new JniArgumentValue (native_child);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Both argument references are deleted here whether the Java call succeeded or
				// threw, keeping the local reference table from growing across calls.
				JNIEnv.DeleteLocalRef (native_parent);
				JNIEnv.DeleteLocalRef (native_child);
			}
		}
	}
}
