/*
 * Exposes a Java utility class and its nested app-info class to C# by sending every call across
 * JNI. Each static member of AppUtils builds an id string of the form name.signature and packs its
 * arguments into a JniArgumentValue buffer on the stack. It then invokes the Java static method
 * through the shared _members cache and turns the returned local reference into a managed string,
 * list, array or peer object. AppInfo works in both directions: its virtual properties call Java
 * getters and setters, and paired n_ callbacks let Java reach a managed subclass that overrides
 * them. Java strings made for arguments are deleted in finally blocks, and borrowed managed
 * wrappers are kept alive until each call returns.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Pelvizo.Utilcode.Util
{
    /// <summary>
    /// <para>Utils about app.</para>
    /// </summary>
    /// <docSince>1.0.0</docSince>
    [global::Android.Runtime.Register("com/pelvizo/utilcode/util/AppUtils", DoNotGenerateAcw = true)]
    public sealed class AppUtils : global::Java.Lang.Object
    {
        /// <summary>
        /// JNI class reference for the Java peer type, obtained through _members. The new modifier
        /// hides the member of the same name on Java.Lang.Object, so code asking this type for its
        /// class handle gets this class rather than the base class.
        /// </summary>
        internal static new nint class_ref {
            get {
                // JniPeerType is resolved from the JNI class name held by _members the first time
                // it is needed, and is then reused by every static member below.
                return _members.JniPeerType.PeerReference.Handle;
            }
        }
        /// <summary>
        /// Hands the runtime the same static _members cache that the static calls use, so lookups
        /// that start from an instance reach the same method id tables.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get {
                return _members;
            }
        }
        /// <summary>
        /// Java class handle that the runtime compares against when deciding whether a call on an
        /// instance can use ordinary virtual dispatch or must call this class's method
        /// non-virtually.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override nint ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// Managed type paired with ThresholdClass. A runtime type that differs from this one marks
        /// an instance as a managed subclass rather than a plain wrapper.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Single lookup cache for the class, keyed by the JNI class name and the managed type.
        /// Each member passes an id string to it: the first call with a given id resolves the Java
        /// method, and later calls reuse the cached entry. An id that does not match a real Java
        /// method therefore fails only when that member is first used, not when the class loads.
        /// </summary>
        static readonly global::Java.Interop.JniPeerMembers _members =  new global::Android.Runtime.XAPeerMembers ("com/pelvizo/utilcode/util/AppUtils", typeof (global::Com.Pelvizo.Utilcode.Util.AppUtils));
        /// <summary>
        /// Used by the runtime to wrap a Java reference that already exists. The transfer argument
        /// says whether the new wrapper takes ownership of that reference. No public constructor
        /// exists, and every other member of the class is static.
        /// </summary>
        internal AppUtils (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}
        /// <summary>
        /// Each read makes a fresh JNI call to the parameterless Java static getAppIcon. Nothing is
        /// cached on the managed side, so repeated reads cost one call each.
        /// </summary>
        public static unsafe global::Android.Graphics.Drawables.Drawable? AppIcon {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='AppUtils']/method[@name='getAppIcon' and count(parameter)=0]"
            [global::Android.Runtime.Register ("getAppIcon", "()Landroid/graphics/drawable/Drawable;", "")]
            get {
                // The id is the Java method name, a dot, then its JNI signature. () means no
                // parameters and Landroid/graphics/drawable/Drawable; is the return type, so any
                // change to the Java method's parameters or return type must be reflected in this
                // string.
                const string __id = "getAppIcon.()Landroid/graphics/drawable/Drawable;";
                // A null argument pointer is how a parameterless call is made. The result is a
                // local JNI reference that must be released, and the next line takes care of that.
                var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
                // TransferLocalRef hands the local reference to GetObject, which releases it after
                // finding or creating the managed Drawable. A Java null comes back as a C# null.
                return global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.Drawable> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Returns the Java int result unchanged. No reference is involved, so, unlike object
        /// results, there is nothing to release.
        /// </summary>
        public static unsafe int AppIconId {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='AppUtils']/method[@name='getAppIconId' and count(parameter)=0]"
            [global::Android.Runtime.Register ("getAppIconId", "()I", "")]
            get {
                const string __id = "getAppIconId.()I";
                // Any Java exception raised by the call surfaces here as a managed exception
                // instead of as a return value.
                var __rm = _members.StaticMethods.InvokeInt32Method (__id, null);
                return __rm;
            }
        }

        /// <summary>
        /// String getter over the parameterless getAppName; the Java string is read and its local
        /// reference freed in one step.
        /// </summary>
        public static unsafe string? AppName {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='AppUtils']/method[@name='getAppName' and count(parameter)=0]"
            [global::Android.Runtime.Register ("getAppName", "()Ljava/lang/String;", "")]
            get {
                const string __id = "getAppName.()Ljava/lang/String;";
                var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
                // GetString converts the java.lang.String into a .NET string and, with
                // TransferLocalRef, deletes the local reference. A Java null gives null. The
                // trailing ! only silences nullable warnings and has no effect at run time.
                return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
            }
        }

        /// <summary>
        /// Read exactly like AppName: one static call to getAppPackageName, then conversion of the
        /// returned string with the local reference released.
        /// </summary>
        public static unsafe string AppPackageName {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='AppUtils']/method[@name='getAppPackageName' and count(parameter)=0]"
            [global::Android.Runtime.Register ("getAppPackageName", "()Ljava/lang/String;", "")]
            get {
                const string __id = "getAppPackageName.()Ljava/lang/String;";
                var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
                return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
            }
        }

        /// <summary>
        /// Same pattern as AppName, calling getAppPath with no arguments.
        /// </summary>
        public static unsafe string? AppPath {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='AppUtils']/method[@name='getAppPath' and count(parameter)=0]"
            [global::Android.Runtime.Register ("getAppPath", "()Ljava/lang/String;", "")]
            get {
                const string __id = "getAppPath.()Ljava/lang/String;";
                var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
                return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
            }
        }

        /// <summary>
        /// Wraps the java.util.List returned by getAppSignaturesMD5. The ()Ljava/util/List;
        /// signature carries no element type, so the string element type is fixed here on the
        /// managed side.
        /// </summary>
        public static unsafe global::System.Collections.Generic.IList<string>? AppSignaturesMD5 {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='AppUtils']/method[@name='getAppSignaturesMD5' and count(parameter)=0]"
            [global::Android.Runtime.Register ("getAppSignaturesMD5", "()Ljava/util/List;", "")]
            get {
                const string __id = "getAppSignaturesMD5.()Ljava/util/List;";
                var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
                // FromJniHandle takes ownership of the local reference and gives an IList<string>
                // over the Java list; a null handle gives null.
                return global::Android.Runtime.JavaList<string>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
            }
        }

        /// <summary>
        /// Same list pattern as AppSignaturesMD5, calling getAppSignaturesSHA1; the string element
        /// type is again chosen on the managed side.
        /// </summary>
        public static unsafe global::System.Collections.Generic.IList<string>? AppSignaturesSHA1 {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='AppUtils']/method[@name='getAppSignaturesSHA1' and count(parameter)=0]"
            [global::Android.Runtime.Register ("getAppSignaturesSHA1", "()Ljava/util/List;", "")]
            get {
                const string __id = "getAppSignaturesSHA1.()Ljava/util/List;";
                var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
                return global::Android.Runtime.JavaList<string>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
            }
        }

        /// <summary>
        /// Same list pattern again, calling getAppSignaturesSHA256.
        /// </summary>
        public static unsafe global::System.Collections.Generic.IList<string>? AppSignaturesSHA256 {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='AppUtils']/method[@name='getAppSignaturesSHA256' and count(parameter)=0]"
            [global::Android.Runtime.Register ("getAppSignaturesSHA256", "()Ljava/util/List;", "")]
            get {
                const string __id = "getAppSignaturesSHA256.()Ljava/util/List;";
                var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
                return global::Android.Runtime.JavaList<string>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
            }
        }

        /// <summary>
        /// Int result from the parameterless getAppUid, returned without conversion.
        /// </summary>
        public static unsafe int AppUid {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='AppUtils']/method[@name='getAppUid' and count(parameter)=0]"
            [global::Android.Runtime.Register ("getAppUid", "()I", "")]
            get {
                const string __id = "getAppUid.()I";
                var __rm = _members.StaticMethods.InvokeInt32Method (__id, null);
                return __rm;
            }
        }

        /// <summary>
        /// Int result from getAppVersionCode. The Java int is 32-bit, so the value fits a C# int
        /// with no narrowing or widening.
        /// </summary>
        public static unsafe int AppVersionCode {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='AppUtils']/method[@name='getAppVersionCode' and count(parameter)=0]"
            [global::Android.Runtime.Register ("getAppVersionCode", "()I", "")]
            get {
                const string __id = "getAppVersionCode.()I";
                var __rm = _members.StaticMethods.InvokeInt32Method (__id, null);
                return __rm;
            }
        }

        /// <summary>
        /// Declared non-nullable but read through the same string conversion as AppName, calling
        /// getAppVersionName.
        /// </summary>
        public static unsafe string AppVersionName {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='AppUtils']/method[@name='getAppVersionName' and count(parameter)=0]"
            [global::Android.Runtime.Register ("getAppVersionName", "()Ljava/lang/String;", "")]
            get {
                const string __id = "getAppVersionName.()Ljava/lang/String;";
                var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
                return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
            }
        }

        /// <summary>
        /// As with the signature lists, the Java list type in ()Ljava/util/List; is erased.
        /// Elements are presented as AppInfo wrappers, so each item read from the list is expected
        /// to be an AppUtils$AppInfo instance on the Java side.
        /// </summary>
        public static unsafe global::System.Collections.Generic.IList<global::Com.Pelvizo.Utilcode.Util.AppUtils.AppInfo>? AppsInfo {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='AppUtils']/method[@name='getAppsInfo' and count(parameter)=0]"
            [global::Android.Runtime.Register ("getAppsInfo", "()Ljava/util/List;", "")]
            get {
                const string __id = "getAppsInfo.()Ljava/util/List;";
                var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
                // Taking ownership of the local reference here means callers never free it. Items
                // are exposed as the nested AppInfo peer class declared below.
                return global::Android.Runtime.JavaList<global::Com.Pelvizo.Utilcode.Util.AppUtils.AppInfo>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
            }
        }

        /// <summary>
        /// Boolean getter over isAppDebug; in the signature ()Z, Z marks a Java boolean result.
        /// </summary>
        public static unsafe bool IsAppDebug {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='AppUtils']/method[@name='isAppDebug' and count(parameter)=0]"
            [global::Android.Runtime.Register ("isAppDebug", "()Z", "")]
            get {
                const string __id = "isAppDebug.()Z";
                // InvokeBooleanMethod turns the JNI boolean into a C# bool. No reference comes
                // back, so there is no cleanup.
                var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, null);
                return __rm;
            }
        }

        /// <summary>
        /// Boolean getter over the parameterless isAppForeground; the form that takes a package
        /// name is InvokeIsAppForeground.
        /// </summary>
        public static unsafe bool IsAppForeground {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='AppUtils']/method[@name='isAppForeground' and count(parameter)=0]"
            [global::Android.Runtime.Register ("isAppForeground", "()Z", "")]
            get {
                const string __id = "isAppForeground.()Z";
                var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, null);
                return __rm;
            }
        }

        /// <summary>
        /// Boolean getter over isAppRoot, built like IsAppDebug.
        /// </summary>
        public static unsafe bool IsAppRoot {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='AppUtils']/method[@name='isAppRoot' and count(parameter)=0]"
            [global::Android.Runtime.Register ("isAppRoot", "()Z", "")]
            get {
                const string __id = "isAppRoot.()Z";
                var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, null);
                return __rm;
            }
        }

        /// <summary>
        /// Boolean getter over the parameterless isAppSystem; the form that takes a package name is
        /// InvokeIsAppSystem.
        /// </summary>
        public static unsafe bool IsAppSystem {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='AppUtils']/method[@name='isAppSystem' and count(parameter)=0]"
            [global::Android.Runtime.Register ("isAppSystem", "()Z", "")]
            get {
                const string __id = "isAppSystem.()Z";
                var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, null);
                return __rm;
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='AppUtils']/method[@name='exitApp' and count(parameter)=0]"
        [global::Android.Runtime.Register ("exitApp", "()V", "")]
        public static unsafe void ExitApp ()
        {
            // Signature ()V means no parameters and no result, so only the id is needed to make
            // the call.
            const string __id = "exitApp.()V";
            try {

                // Any Java exception thrown by exitApp propagates out of this call as a managed
                // exception.
                _members.StaticMethods.InvokeVoidMethod (__id, null);
            } finally {
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='AppUtils']/method[@name='getApkInfo' and count(parameter)=1 and parameter[1][@type='java.io.File']]"
        [global::Android.Runtime.Register ("getApkInfo", "(Ljava/io/File;)Lcom/pelvizo/utilcode/util/AppUtils$AppInfo;", "")]
        public static unsafe global::Com.Pelvizo.Utilcode.Util.AppUtils.AppInfo? GetApkInfo (global::Java.IO.File? apkFile)
        {
            // The full signature in the id picks the getApkInfo overload that takes a
            // java.io.File, even though another overload shares the Java name.
            const string __id = "getApkInfo.(Ljava/io/File;)Lcom/pelvizo/utilcode/util/AppUtils$AppInfo;";
            try {
                // One-slot argument buffer on the stack, which is why the method is unsafe. The
                // buffer lives only for the duration of this call.
                var __args = stackalloc JniArgumentValue [1];
                // A null file is passed as a Java null reference. Otherwise the wrapper's existing
                // handle is borrowed without creating a new reference, so this method neither owns
                // nor deletes it.
                __args [0] = new JniArgumentValue ((apkFile == null) ? IntPtr.Zero : ((global::Java.Lang.Object) apkFile).Handle);
                // Returns a local reference to the Java AppInfo result, or a null reference.
                var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
                // The result is wrapped as the nested AppInfo class. The runtime uses that class's
                // protected handle constructor to build the wrapper.
                return global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.AppUtils.AppInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                // Keeps the managed File wrapper reachable until the Java call has returned.
                // Without it, the collector could finalize the wrapper and release the handle
                // while the call is still using it.
                global::System.GC.KeepAlive (apkFile);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='AppUtils']/method[@name='getApkInfo' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [global::Android.Runtime.Register ("getApkInfo", "(Ljava/lang/String;)Lcom/pelvizo/utilcode/util/AppUtils$AppInfo;", "")]
        public static unsafe global::Com.Pelvizo.Utilcode.Util.AppUtils.AppInfo? GetApkInfo (string? apkFilePath)
        {
            // String overload of getApkInfo; the path must first be turned into a Java string.
            const string __id = "getApkInfo.(Ljava/lang/String;)Lcom/pelvizo/utilcode/util/AppUtils$AppInfo;";
            // NewString creates a local reference to a new java.lang.String, and a null path
            // yields a null reference that Java receives as null. It is created before the try, so
            // the finally only runs once there is something to delete.
            var native_apkFilePath = global::Android.Runtime.JNIEnv.NewString (apkFilePath);
            try {
                var __args = stackalloc JniArgumentValue [1];
                // The new string's handle fills the single argument slot, matching the
                // (Ljava/lang/String;) part of the signature.
                __args [0] = new JniArgumentValue (native_apkFilePath);
                var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
                return global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.AppUtils.AppInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                // Frees the local reference even if the call throws. Local references are limited
                // per JNI frame, so leaking one per call would add up when these methods run in a
                // loop on a long-lived thread.
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_apkFilePath);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='AppUtils']/method[@name='getAppIcon' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [global::Android.Runtime.Register ("getAppIcon", "(Ljava/lang/String;)Landroid/graphics/drawable/Drawable;", "")]
        public static unsafe global::Android.Graphics.Drawables.Drawable? GetAppIcon (string? packageName)
        {
            // The package name becomes a Java string, getAppIcon(String) is invoked, and the
            // Drawable result is wrapped. The parameterless form is the AppIcon property.
            const string __id = "getAppIcon.(Ljava/lang/String;)Landroid/graphics/drawable/Drawable;";
            var native_packageName = global::Android.Runtime.JNIEnv.NewString (packageName);
            try {
                var __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_packageName);
                var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
                // Ownership of the returned reference passes to GetObject; a Java null gives a
                // null Drawable.
                return global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.Drawable> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_packageName);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='AppUtils']/method[@name='getAppIconId' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [global::Android.Runtime.Register ("getAppIconId", "(Ljava/lang/String;)I", "")]
        public static unsafe int GetAppIconId (string? packageName)
        {
            // Int-returning counterpart of GetAppIcon. The temporary Java string is the only
            // reference to free, because the result is a primitive.
            const string __id = "getAppIconId.(Ljava/lang/String;)I";
            var native_packageName = global::Android.Runtime.JNIEnv.NewString (packageName);
            try {
                var __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_packageName);
                var __rm = _members.StaticMethods.InvokeInt32Method (__id, __args);
                return __rm;
            } finally {
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_packageName);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='AppUtils']/method[@name='getAppInfo' and count(parameter)=0]"
        [global::Android.Runtime.Register ("getAppInfo", "()Lcom/pelvizo/utilcode/util/AppUtils$AppInfo;", "")]
        public static unsafe global::Com.Pelvizo.Utilcode.Util.AppUtils.AppInfo? GetAppInfo ()
        {
            // Parameterless getAppInfo; returns the AppInfo wrapper, or null when Java returns
            // null. The try/finally holds no cleanup because no argument references are made.
            const string __id = "getAppInfo.()Lcom/pelvizo/utilcode/util/AppUtils$AppInfo;";
            try {
                var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
                return global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.AppUtils.AppInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='AppUtils']/method[@name='getAppInfo' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [global::Android.Runtime.Register ("getAppInfo", "(Ljava/lang/String;)Lcom/pelvizo/utilcode/util/AppUtils$AppInfo;", "")]
        public static unsafe global::Com.Pelvizo.Utilcode.Util.AppUtils.AppInfo? GetAppInfo (string? packageName)
        {
            // Package-name overload of getAppInfo; the result is wrapped as AppInfo in the same
            // way as in GetApkInfo.
            const string __id = "getAppInfo.(Ljava/lang/String;)Lcom/pelvizo/utilcode/util/AppUtils$AppInfo;";
            var native_packageName = global::Android.Runtime.JNIEnv.NewString (packageName);
            try {
                var __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_packageName);
                var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
                return global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.AppUtils.AppInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_packageName);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='AppUtils']/method[@name='getAppName' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [global::Android.Runtime.Register ("getAppName", "(Ljava/lang/String;)Ljava/lang/String;", "")]
        public static unsafe string? GetAppName (string? packageName)
        {
            // Package-name form of AppName. The result is declared nullable and returned without
            // the ! used by the property, which makes no difference at run time.
            const string __id = "getAppName.(Ljava/lang/String;)Ljava/lang/String;";
            var native_packageName = global::Android.Runtime.JNIEnv.NewString (packageName);
            try {
                var __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_packageName);
                var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
                return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_packageName);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='AppUtils']/method[@name='getAppPath' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [global::Android.Runtime.Register ("getAppPath", "(Ljava/lang/String;)Ljava/lang/String;", "")]
        public static unsafe string? GetAppPath (string? packageName)
        {
            // Package-name form of AppPath, built the same way as GetAppName.
            const string __id = "getAppPath.(Ljava/lang/String;)Ljava/lang/String;";
            var native_packageName = global::Android.Runtime.JNIEnv.NewString (packageName);
            try {
                var __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_packageName);
                var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
                return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_packageName);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='AppUtils']/method[@name='getAppSignatures' and count(parameter)=0]"
        [global::Android.Runtime.Register ("getAppSignatures", "()[Landroid/content/pm/Signature;", "")]
        public static unsafe global::Android.Content.PM.Signature[]? GetAppSignatures ()
        {
            // The signature ()[Landroid/content/pm/Signature; declares a Java array of Signature
            // objects as the result.
            const string __id = "getAppSignatures.()[Landroid/content/pm/Signature;";
            try {
                var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
                // GetArray builds a managed Signature[] from the Java array, using the element
                // type passed to it, and frees the local reference. The Array result is then cast,
                // and a Java null gives null.
                return (global::Android.Content.PM.Signature[]?) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Android.Content.PM.Signature));
            } finally {
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='AppUtils']/method[@name='getAppSignatures' and count(parameter)=1 and parameter[1][@type='java.io.File']]"
        [global::Android.Runtime.Register ("getAppSignatures", "(Ljava/io/File;)[Landroid/content/pm/Signature;", "")]
        public static unsafe global::Android.Content.PM.Signature[]? GetAppSignatures (global::Java.IO.File? file)
        {
            // File overload of getAppSignatures; the result is converted the same way as in the
            // parameterless overload.
            const string __id = "getAppSignatures.(Ljava/io/File;)[Landroid/content/pm/Signature;";
            try {
                var __args = stackalloc JniArgumentValue [1];
                // A null File becomes a Java null; otherwise the File wrapper's own handle is
                // borrowed.
                __args [0] = new JniArgumentValue ((file == null) ? IntPtr.Zero : ((global::Java.Lang.Object) file).Handle);
                var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
                return (global::Android.Content.PM.Signature[]?) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Android.Content.PM.Signature));
            } finally {
                // Keeps the File alive through the call, as in GetApkInfo(File).
                global::System.GC.KeepAlive (file);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='AppUtils']/method[@name='getAppSignatures' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [global::Android.Runtime.Register ("getAppSignatures", "(Ljava/lang/String;)[Landroid/content/pm/Signature;", "")]
        public static unsafe global::Android.Content.PM.Signature[]? GetAppSignatures (string? packageName)
        {
            // Package-name overload; the temporary Java string is freed after the array has been
            // converted.
            const string __id = "getAppSignatures.(Ljava/lang/String;)[Landroid/content/pm/Signature;";
            var native_packageName = global::Android.Runtime.JNIEnv.NewString (packageName);
            try {
                var __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_packageName);
                var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
                return (global::Android.Content.PM.Signature[]?) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Android.Content.PM.Signature));
            } finally {
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_packageName);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='AppUtils']/method[@name='getAppSignaturesMD5' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [global::Android.Runtime.Register ("getAppSignaturesMD5", "(Ljava/lang/String;)Ljava/util/List;", "")]
        public static unsafe global::System.Collections.Generic.IList<string>? GetAppSignaturesMD5 (string? packageName)
        {
            // Package-name form of AppSignaturesMD5: one string goes in, and a java.util.List
            // comes out, presented as IList<string>.
            const string __id = "getAppSignaturesMD5.(Ljava/lang/String;)Ljava/util/List;";
            var native_packageName = global::Android.Runtime.JNIEnv.NewString (packageName);
            try {
                var __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_packageName);
                var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
                return global::Android.Runtime.JavaList<string>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_packageName);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='AppUtils']/method[@name='getAppSignaturesSHA1' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [global::Android.Runtime.Register ("getAppSignaturesSHA1", "(Ljava/lang/String;)Ljava/util/List;", "")]
        public static unsafe global::System.Collections.Generic.IList<string>? GetAppSignaturesSHA1 (string? packageName)
        {
            // Package-name form of AppSignaturesSHA1, marshalled the same way.
            const string __id = "getAppSignaturesSHA1.(Ljava/lang/String;)Ljava/util/List;";
            var native_packageName = global::Android.Runtime.JNIEnv.NewString (packageName);
            try {
                var __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_packageName);
                var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
                return global::Android.Runtime.JavaList<string>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_packageName);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='AppUtils']/method[@name='getAppSignaturesSHA256' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [global::Android.Runtime.Register ("getAppSignaturesSHA256", "(Ljava/lang/String;)Ljava/util/List;", "")]
        public static unsafe global::System.Collections.Generic.IList<string>? GetAppSignaturesSHA256 (string? packageName)
        {
            // Package-name form of AppSignaturesSHA256, marshalled the same way.
            const string __id = "getAppSignaturesSHA256.(Ljava/lang/String;)Ljava/util/List;";
            var native_packageName = global::Android.Runtime.JNIEnv.NewString (packageName);
            try {
                var __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_packageName);
                var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
                return global::Android.Runtime.JavaList<string>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_packageName);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='AppUtils']/method[@name='getAppUid' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [global::Android.Runtime.Register ("getAppUid", "(Ljava/lang/String;)I", "")]
        public static unsafe int GetAppUid (string? pkgName)
        {
            // Takes the package name as pkgName and has the same string-in, int-out shape as
            // GetAppIconId.
            const string __id = "getAppUid.(Ljava/lang/String;)I";
            var native_pkgName = global::Android.Runtime.JNIEnv.NewString (pkgName);
            try {
                var __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_pkgName);
                var __rm = _members.StaticMethods.InvokeInt32Method (__id, __args);
                return __rm;
            } finally {
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_pkgName);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='AppUtils']/method[@name='getAppVersionCode' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [global::Android.Runtime.Register ("getAppVersionCode", "(Ljava/lang/String;)I", "")]
        public static unsafe int GetAppVersionCode (string? packageName)
        {
            // Int result for a given package, paired with the parameterless AppVersionCode
            // property.
            const string __id = "getAppVersionCode.(Ljava/lang/String;)I";
            var native_packageName = global::Android.Runtime.JNIEnv.NewString (packageName);
            try {
                var __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_packageName);
                var __rm = _members.StaticMethods.InvokeInt32Method (__id, __args);
                return __rm;
            } finally {
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_packageName);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='AppUtils']/method[@name='getAppVersionName' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [global::Android.Runtime.Register ("getAppVersionName", "(Ljava/lang/String;)Ljava/lang/String;", "")]
        public static unsafe string? GetAppVersionName (string? packageName)
        {
            // String result for a given package, paired with AppVersionName; the returned
            // reference is freed during conversion and the argument string in the finally.
            const string __id = "getAppVersionName.(Ljava/lang/String;)Ljava/lang/String;";
            var native_packageName = global::Android.Runtime.JNIEnv.NewString (packageName);
            try {
                var __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_packageName);
                var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
                return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_packageName);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='AppUtils']/method[@name='installApp' and count(parameter)=1 and parameter[1][@type='android.net.Uri']]"
        [global::Android.Runtime.Register ("installApp", "(Landroid/net/Uri;)V", "")]
        public static unsafe void InstallApp (global::Android.Net.Uri? uri)
        {
            // Uri overload of installApp. Android.Net.Uri is itself a Java peer, so its handle is
            // passed directly with no conversion.
            const string __id = "installApp.(Landroid/net/Uri;)V";
            try {
                var __args = stackalloc JniArgumentValue [1];
                // A null Uri is sent as a Java null reference.
                __args [0] = new JniArgumentValue ((uri == null) ? IntPtr.Zero : ((global::Java.Lang.Object) uri).Handle);
                _members.StaticMethods.InvokeVoidMethod (__id, __args);
            } finally {
                // Keeps the Uri wrapper alive until installApp returns.
                global::System.GC.KeepAlive (uri);
            }

        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='AppUtils']/method[@name='installApp' and count(parameter)=1 and parameter[1][@type='java.io.File']]"
        [global::Android.Runtime.Register ("installApp", "(Ljava/io/File;)V", "")]
        public static unsafe void InstallApp (global::Java.IO.File? file)
        {
            // File overload, chosen by the (Ljava/io/File;)V signature in the id.
            const string __id = "installApp.(Ljava/io/File;)V";
            try {
                var __args = stackalloc JniArgumentValue [1];
                // The File's borrowed handle, or a Java null, is the only argument.
                __args [0] = new JniArgumentValue ((file == null) ? IntPtr.Zero : ((global::Java.Lang.Object) file).Handle);
                _members.StaticMethods.InvokeVoidMethod (__id, __args);
            } finally {
                global::System.GC.KeepAlive (file);
            }

        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='AppUtils']/method[@name='installApp' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [global::Android.Runtime.Register ("installApp", "(Ljava/lang/String;)V", "")]
        public static unsafe void InstallApp (string? filePath)
        {
            // Path overload; the path is converted into a temporary Java string, which is deleted
            // after the call.
            const string __id = "installApp.(Ljava/lang/String;)V";
            var native_filePath = global::Android.Runtime.JNIEnv.NewString (filePath);
            try {
                var __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_filePath);
                _members.StaticMethods.InvokeVoidMethod (__id, __args);
            } finally {
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_filePath);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='AppUtils']/method[@name='isAppDebug' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [global::Android.Runtime.Register ("isAppDebug", "(Ljava/lang/String;)Z", "")]
        public static unsafe bool InvokeIsAppDebug (string? packageName)
        {
            // Package-name form of the IsAppDebug property; returns the Java boolean as bool.
            const string __id = "isAppDebug.(Ljava/lang/String;)Z";
            var native_packageName = global::Android.Runtime.JNIEnv.NewString (packageName);
            try {
                var __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_packageName);
                var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, __args);
                return __rm;
            } finally {
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_packageName);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='AppUtils']/method[@name='isAppForeground' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [global::Android.Runtime.Register ("isAppForeground", "(Ljava/lang/String;)Z", "")]
        public static unsafe bool InvokeIsAppForeground (string? pkgName)
        {
            // Package-name form of IsAppForeground, taking the name as pkgName.
            const string __id = "isAppForeground.(Ljava/lang/String;)Z";
            var native_pkgName = global::Android.Runtime.JNIEnv.NewString (pkgName);
            try {
                var __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_pkgName);
                var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, __args);
                return __rm;
            } finally {
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_pkgName);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='AppUtils']/method[@name='isAppInstalled' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [global::Android.Runtime.Register ("isAppInstalled", "(Ljava/lang/String;)Z", "")]
        public static unsafe bool IsAppInstalled (string? pkgName)
        {
            // Only a package-name form of isAppInstalled exists here; the Java boolean result is
            // returned as is.
            const string __id = "isAppInstalled.(Ljava/lang/String;)Z";
            var native_pkgName = global::Android.Runtime.JNIEnv.NewString (pkgName);
            try {
                var __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_pkgName);
                var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, __args);
                return __rm;
            } finally {
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_pkgName);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='AppUtils']/method[@name='isAppRunning' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [global::Android.Runtime.Register ("isAppRunning", "(Ljava/lang/String;)Z", "")]
        public static unsafe bool IsAppRunning (string? pkgName)
        {
            // Package-name form of isAppRunning, built like IsAppInstalled.
            const string __id = "isAppRunning.(Ljava/lang/String;)Z";
            var native_pkgName = global::Android.Runtime.JNIEnv.NewString (pkgName);
            try {
                var __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_pkgName);
                var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, __args);
                return __rm;
            } finally {
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_pkgName);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='AppUtils']/method[@name='isAppSystem' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [global::Android.Runtime.Register ("isAppSystem", "(Ljava/lang/String;)Z", "")]
        public static unsafe bool InvokeIsAppSystem (string? packageName)
        {
            // Package-name form of the IsAppSystem property.
            const string __id = "isAppSystem.(Ljava/lang/String;)Z";
            var native_packageName = global::Android.Runtime.JNIEnv.NewString (packageName);
            try {
                var __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_packageName);
                var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, __args);
                return __rm;
            } finally {
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_packageName);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='AppUtils']/method[@name='launchApp' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [global::Android.Runtime.Register ("launchApp", "(Ljava/lang/String;)V", "")]
        public static unsafe void LaunchApp (string? packageName)
        {
            // Void call whose only argument is the package name as a Java string.
            const string __id = "launchApp.(Ljava/lang/String;)V";
            var native_packageName = global::Android.Runtime.JNIEnv.NewString (packageName);
            try {
                var __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_packageName);
                _members.StaticMethods.InvokeVoidMethod (__id, __args);
            } finally {
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_packageName);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='AppUtils']/method[@name='launchAppDetailsSettings' and count(parameter)=0]"
        [global::Android.Runtime.Register ("launchAppDetailsSettings", "()V", "")]
        public static unsafe void LaunchAppDetailsSettings ()
        {
            // No-argument form of launchAppDetailsSettings. The four overloads here differ only in
            // which of activity, request code and package name they pass.
            const string __id = "launchAppDetailsSettings.()V";
            try {

                _members.StaticMethods.InvokeVoidMethod (__id, null);
            } finally {
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='AppUtils']/method[@name='launchAppDetailsSettings' and count(parameter)=2 and parameter[1][@type='android.app.Activity'] and parameter[2][@type='int']]"
        [global::Android.Runtime.Register ("launchAppDetailsSettings", "(Landroid/app/Activity;I)V", "")]
        public static unsafe void LaunchAppDetailsSettings (global::Android.App.Activity? activity, int requestCode)
        {
            const string __id = "launchAppDetailsSettings.(Landroid/app/Activity;I)V";
            try {
                // Two slots: the activity handle first, then requestCode, in the order of the
                // (Landroid/app/Activity;I)V signature. Swapping them would hand values to the
                // wrong Java parameters.
                var __args = stackalloc JniArgumentValue [2];
                __args [0] = new JniArgumentValue ((activity == null) ? IntPtr.Zero : ((global::Java.Lang.Object) activity).Handle);
                // requestCode is passed as a plain JNI int with no conversion or range check, so
                // any int value reaches Java unchanged.
                __args [1] = new JniArgumentValue (requestCode);
                _members.StaticMethods.InvokeVoidMethod (__id, __args);
            } finally {
                // Keeps the Activity wrapper reachable until the call has returned.
                global::System.GC.KeepAlive (activity);
            }

        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='AppUtils']/method[@name='launchAppDetailsSettings' and count(parameter)=3 and parameter[1][@type='android.app.Activity'] and parameter[2][@type='int'] and parameter[3][@type='java.lang.String']]"
        [global::Android.Runtime.Register ("launchAppDetailsSettings", "(Landroid/app/Activity;ILjava/lang/String;)V", "")]
        public static unsafe void LaunchAppDetailsSettings (global::Android.App.Activity? activity, int requestCode, string? pkgName)
        {
            // Three-argument form. Only pkgName needs a temporary Java string; the Activity is
            // passed by its existing handle.
            const string __id = "launchAppDetailsSettings.(Landroid/app/Activity;ILjava/lang/String;)V";
            // Created before the try, so the finally always has a valid value to delete, even a
            // null reference when pkgName is null.
            var native_pkgName = global::Android.Runtime.JNIEnv.NewString (pkgName);
            try {
                // Slots follow the signature (Landroid/app/Activity;ILjava/lang/String;)V: object,
                // int, then string.
                var __args = stackalloc JniArgumentValue [3];
                __args [0] = new JniArgumentValue ((activity == null) ? IntPtr.Zero : ((global::Java.Lang.Object) activity).Handle);
                __args [1] = new JniArgumentValue (requestCode);
                __args [2] = new JniArgumentValue (native_pkgName);
                _members.StaticMethods.InvokeVoidMethod (__id, __args);
            } finally {
                // Two kinds of cleanup run here. The string created above is deleted, while the
                // borrowed Activity handle is only kept alive, not deleted, because this method
                // does not own it.
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_pkgName);
                global::System.GC.KeepAlive (activity);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='AppUtils']/method[@name='launchAppDetailsSettings' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [global::Android.Runtime.Register ("launchAppDetailsSettings", "(Ljava/lang/String;)V", "")]
        public static unsafe void LaunchAppDetailsSettings (string? pkgName)
        {
            // Form that takes only a package name; the string is freed after the call.
            const string __id = "launchAppDetailsSettings.(Ljava/lang/String;)V";
            var native_pkgName = global::Android.Runtime.JNIEnv.NewString (pkgName);
            try {
                var __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_pkgName);
                _members.StaticMethods.InvokeVoidMethod (__id, __args);
            } finally {
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_pkgName);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='AppUtils']/method[@name='registerAppStatusChangedListener' and count(parameter)=1 and parameter[1][@type='com.pelvizo.utilcode.util.Utils.OnAppStatusChangedListener']]"
        [global::Android.Runtime.Register ("registerAppStatusChangedListener", "(Lcom/pelvizo/utilcode/util/Utils$OnAppStatusChangedListener;)V", "")]
        public static unsafe void RegisterAppStatusChangedListener (global::Com.Pelvizo.Utilcode.Util.Utils.IOnAppStatusChangedListener? listener)
        {
            // Passes a listener object to the Java side with registerAppStatusChangedListener.
            const string __id = "registerAppStatusChangedListener.(Lcom/pelvizo/utilcode/util/Utils$OnAppStatusChangedListener;)V";
            try {
                var __args = stackalloc JniArgumentValue [1];
                // The cast to Java.Lang.Object means the listener must be a class deriving from
                // Java.Lang.Object. Any other implementation throws InvalidCastException here,
                // before Java is called. A null listener is passed as a Java null.
                __args [0] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
                _members.StaticMethods.InvokeVoidMethod (__id, __args);
            } finally {
                // Keeps the listener wrapper alive during the call.
                global::System.GC.KeepAlive (listener);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='AppUtils']/method[@name='relaunchApp' and count(parameter)=0]"
        [global::Android.Runtime.Register ("relaunchApp", "()V", "")]
        public static unsafe void RelaunchApp ()
        {
            // No-argument relaunchApp, a void static call with nothing to marshal.
            const string __id = "relaunchApp.()V";
            try {

                _members.StaticMethods.InvokeVoidMethod (__id, null);
            } finally {
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='AppUtils']/method[@name='relaunchApp' and count(parameter)=1 and parameter[1][@type='boolean']]"
        [global::Android.Runtime.Register ("relaunchApp", "(Z)V", "")]
        public static unsafe void RelaunchApp (bool isKillProcess)
        {
            // Overload with a single boolean. No references are created, so it has no try/finally.
            const string __id = "relaunchApp.(Z)V";
            var __args = stackalloc JniArgumentValue [1];
            // JniArgumentValue(bool) stores the value as a JNI boolean, matching the Z in the
            // signature.
            __args [0] = new JniArgumentValue (isKillProcess);
            _members.StaticMethods.InvokeVoidMethod (__id, __args);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='AppUtils']/method[@name='uninstallApp' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [global::Android.Runtime.Register ("uninstallApp", "(Ljava/lang/String;)V", "")]
        public static unsafe void UninstallApp (string? packageName)
        {
            // Package-name form of uninstallApp; the temporary Java string is deleted after the
            // call.
            const string __id = "uninstallApp.(Ljava/lang/String;)V";
            var native_packageName = global::Android.Runtime.JNIEnv.NewString (packageName);
            try {
                var __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_packageName);
                _members.StaticMethods.InvokeVoidMethod (__id, __args);
            } finally {
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_packageName);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='AppUtils']/method[@name='unregisterAppStatusChangedListener' and count(parameter)=1 and parameter[1][@type='com.pelvizo.utilcode.util.Utils.OnAppStatusChangedListener']]"
        [global::Android.Runtime.Register ("unregisterAppStatusChangedListener", "(Lcom/pelvizo/utilcode/util/Utils$OnAppStatusChangedListener;)V", "")]
        public static unsafe void UnregisterAppStatusChangedListener (global::Com.Pelvizo.Utilcode.Util.Utils.IOnAppStatusChangedListener? listener)
        {
            // Counterpart of RegisterAppStatusChangedListener, with the same marshalling and the
            // same requirement that the listener derive from Java.Lang.Object.
            const string __id = "unregisterAppStatusChangedListener.(Lcom/pelvizo/utilcode/util/Utils$OnAppStatusChangedListener;)V";
            try {
                var __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
                _members.StaticMethods.InvokeVoidMethod (__id, __args);
            } finally {
                // Keeps the listener wrapper alive until unregisterAppStatusChangedListener
                // returns.
                global::System.GC.KeepAlive (listener);
            }
        }

        /// <summary>
        ///     <para>The bean of app info.</para>
        /// </summary>
        // Metadata.xml XPath class reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='AppUtils.AppInfo']"
        [global::Android.Runtime.Register ("com/pelvizo/utilcode/util/AppUtils$AppInfo", DoNotGenerateAcw=true)]
        public class AppInfo : global::Java.Lang.Object {
            /// <summary>
            /// Class handle for AppUtils$AppInfo. It is separate from the outer class_ref because
            /// each type has its own _members cache.
            /// </summary>
            internal new static nint class_ref {
                get {
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }
            /// <summary>
            /// Exposes the AppInfo cache, through which the runtime reaches instance method ids,
            /// including for managed subclasses.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
            public override global::Java.Interop.JniPeerMembers JniPeerMembers {
                get {
                    return _members;
                }
            }
            /// <summary>
            /// Java class handle for AppInfo, used with ThresholdType to decide how calls on an
            /// instance are dispatched.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
            protected override nint ThresholdClass {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            /// <summary>
            /// A managed subclass has a runtime type different from this one, which is how the
            /// runtime tells such instances apart when dispatching.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
            protected override global::System.Type ThresholdType {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Member cache for the nested Java class, whose JNI name uses $ between the outer and
            /// inner class. The instance getters, the setters and the constructor all look up their
            /// ids here.
            /// </summary>
            static readonly global::Java.Interop.JniPeerMembers _members =  new global::Android.Runtime.XAPeerMembers ("com/pelvizo/utilcode/util/AppUtils$AppInfo", typeof (global::Com.Pelvizo.Utilcode.Util.AppUtils.AppInfo));
            /// <summary>
            /// Used by the runtime to wrap a Java AppInfo that already exists, such as one returned
            /// by GetAppInfo. It is protected so subclasses can chain to it.
            /// </summary>
            protected AppInfo (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

            /// <summary>
            /// Delegate for the native getIcon callback, created on first request and then reused.
            /// Because it is static, one delegate serves all instances.
            /// </summary>
            static global::System.Delegate? cb_getIcon;
#pragma warning disable 0169
            /// <summary>
            /// Named in the Register attribute on the Icon getter. When a managed subclass
            /// overrides Icon, the runtime calls this method to get the delegate it binds to the
            /// native getIcon of that subclass's Java class.
            /// </summary>
            static global::System.Delegate GetGetIconHandler ()
            {
                // JNINativeWrapper.CreateDelegate wraps n_GetIcon so that a managed exception
                // thrown in the callback goes to the runtime's handler instead of unwinding
                // through native frames.
                if (cb_getIcon == null)
                    cb_getIcon = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetIcon);
                return cb_getIcon;
            }

            /// <summary>
            /// Entry point Java calls for getIcon on an overriding subclass. It finds the managed
            /// object for native__this and reads its Icon property, so the override runs.
            /// </summary>
            static IntPtr n_GetIcon (IntPtr jnienv, IntPtr native__this)
            {
                // DoNotTransfer, because the this reference belongs to the calling Java frame and
                // the wrapper must not delete it.
                global::Com.Pelvizo.Utilcode.Util.AppUtils.AppInfo __this = global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.AppUtils.AppInfo> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
                // Turns the returned Drawable into a new local reference for Java to own; a null
                // Icon becomes a Java null.
                return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.Icon);
            }
#pragma warning restore 0169

            /// <summary>
            /// Cached delegate for the setIcon callback, built the same way as cb_getIcon.
            /// </summary>
            static Delegate? cb_setIcon_Landroid_graphics_drawable_Drawable_;
#pragma warning disable 0169
            /// <summary>
            /// Handler named by the Register attribute on the Icon setter; it returns the same
            /// delegate on every call after the first.
            /// </summary>
            static Delegate GetSetIcon_Landroid_graphics_drawable_Drawable_Handler ()
            {
                if (cb_setIcon_Landroid_graphics_drawable_Drawable_ == null)
                    cb_setIcon_Landroid_graphics_drawable_Drawable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetIcon_Landroid_graphics_drawable_Drawable_);
                return cb_setIcon_Landroid_graphics_drawable_Drawable_;
            }

            /// <summary>
            /// Java-to-managed setIcon. It resolves both the instance and the incoming Drawable
            /// without taking ownership of either reference, then assigns through the virtual Icon
            /// setter.
            /// </summary>
            static void n_SetIcon_Landroid_graphics_drawable_Drawable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_icon)
            {
                global::Com.Pelvizo.Utilcode.Util.AppUtils.AppInfo __this = global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.AppUtils.AppInfo> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
                // A null native_icon gives a null Drawable, which is assigned as is.
                global::Android.Graphics.Drawables.Drawable? value = global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.Drawable> (native_icon, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
                __this.Icon = value;
            }
#pragma warning restore 0169

            /// <summary>
            /// Virtual so a subclass can override it. The getter and the setter each carry a
            /// Register attribute that pairs the Java method with its callback handler.
            /// </summary>
            public virtual unsafe global::Android.Graphics.Drawables.Drawable? Icon {
                // Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='AppUtils.AppInfo']/method[@name='getIcon' and count(parameter)=0]"
                [global::Android.Runtime.Register ("getIcon", "()Landroid/graphics/drawable/Drawable;", "GetGetIconHandler")]
                get {
                    const string __id = "getIcon.()Landroid/graphics/drawable/Drawable;";
                    // InvokeVirtualObjectMethod uses normal virtual dispatch for a plain AppInfo.
                    // For a managed subclass it calls the AppInfo method non-virtually, so an
                    // override that calls base.Icon reaches Java rather than looping back into
                    // itself.
                    var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                    // Takes ownership of the local reference; a Java null maps to a C# null.
                    return global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.Drawable> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
                [global::Android.Runtime.Register ("setIcon", "(Landroid/graphics/drawable/Drawable;)V", "GetSetIcon_Landroid_graphics_drawable_Drawable_Handler")]
                set {
                    const string __id = "setIcon.(Landroid/graphics/drawable/Drawable;)V";
                    try {
                        var __args = stackalloc JniArgumentValue [1];
                        // The Drawable's borrowed handle, or a null reference when value is null.
                        __args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
                        // Void instance call; the same choice between virtual and non-virtual
                        // dispatch as in the getter applies.
                        _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
                    } finally {
                        // Keeps the Drawable alive until setIcon has returned.
                        global::System.GC.KeepAlive (value);
                    }
                }
            }

            /// <summary>
            /// Delegate cache for the getName callback, used only when a subclass overrides Name.
            /// </summary>
            static Delegate? cb_getName;
#pragma warning disable 0169
            /// <summary>
            /// Returns the delegate bound to n_GetName, creating it on the first request.
            /// </summary>
            static Delegate GetGetNameHandler ()
            {
                if (cb_getName == null)
                    cb_getName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetName);
                return cb_getName;
            }

            /// <summary>
            /// Callback that returns the overriding Name to Java.
            /// </summary>
            static IntPtr n_GetName (IntPtr jnienv, IntPtr native__this)
            {
                global::Com.Pelvizo.Utilcode.Util.AppUtils.AppInfo __this = global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.AppUtils.AppInfo> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
                // NewString makes a fresh local reference for Java to own; a null Name becomes a
                // Java null.
                return JNIEnv.NewString (__this.Name);
            }
#pragma warning restore 0169

            /// <summary>
            /// Delegate cache for the setName callback.
            /// </summary>
            static Delegate? cb_setName_Ljava_lang_String_;
#pragma warning disable 0169
            static Delegate GetSetName_Ljava_lang_String_Handler ()
            {
                if (cb_setName_Ljava_lang_String_ == null)
                    cb_setName_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetName_Ljava_lang_String_);
                return cb_setName_Ljava_lang_String_;
            }

            /// <summary>
            /// Java-to-managed setName: the string is read and stored through the virtual Name
            /// setter.
            /// </summary>
            static void n_SetName_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_name)
            {
                global::Com.Pelvizo.Utilcode.Util.AppUtils.AppInfo __this = global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.AppUtils.AppInfo> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
                // The incoming string reference stays owned by Java, so it is only read, never
                // deleted.
                string? value = JNIEnv.GetString (native_name, JniHandleOwnership.DoNotTransfer)!;
                __this.Name = value;
            }
#pragma warning restore 0169

            /// <summary>
            /// Reads and writes the Java name through getName and setName; nothing is stored on the
            /// managed side.
            /// </summary>
            public virtual unsafe string? Name {
                // Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='AppUtils.AppInfo']/method[@name='getName' and count(parameter)=0]"
                [global::Android.Runtime.Register ("getName", "()Ljava/lang/String;", "GetGetNameHandler")]
                get {
                    const string __id = "getName.()Ljava/lang/String;";
                    var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                    // Converts the result and releases its local reference in one step; a Java
                    // null gives null.
                    return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
                [global::Android.Runtime.Register ("setName", "(Ljava/lang/String;)V", "GetSetName_Ljava_lang_String_Handler")]
                set {
                    const string __id = "setName.(Ljava/lang/String;)V";
                    // Temporary Java string for the new value; a null value passes as a Java null.
                    var native_value = JNIEnv.NewString (value);
                    try {
                        var __args = stackalloc JniArgumentValue [1];
                        __args [0] = new JniArgumentValue (native_value);
                        _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
                    } finally {
                        // Freed after the call whether or not setName throws.
                        global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
                    }
                }
            }

            /// <summary>
            /// Delegate cache for the getPackageName callback, following the same lazy pattern as
            /// cb_getName.
            /// </summary>
            static Delegate? cb_getPackageName;
#pragma warning disable 0169
            static Delegate GetGetPackageNameHandler ()
            {
                if (cb_getPackageName == null)
                    cb_getPackageName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetPackageName);
                return cb_getPackageName;
            }

            /// <summary>
            /// Returns the managed PackageName to Java as a new local string reference.
            /// </summary>
            static IntPtr n_GetPackageName (IntPtr jnienv, IntPtr native__this)
            {
                global::Com.Pelvizo.Utilcode.Util.AppUtils.AppInfo __this = global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.AppUtils.AppInfo> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
                return JNIEnv.NewString (__this.PackageName);
            }
#pragma warning restore 0169

            /// <summary>
            /// Delegate cache for the setPackageName callback.
            /// </summary>
            static Delegate? cb_setPackageName_Ljava_lang_String_;
#pragma warning disable 0169
            static Delegate GetSetPackageName_Ljava_lang_String_Handler ()
            {
                if (cb_setPackageName_Ljava_lang_String_ == null)
                    cb_setPackageName_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetPackageName_Ljava_lang_String_);
                return cb_setPackageName_Ljava_lang_String_;
            }

            /// <summary>
            /// Reads the Java string without owning it and stores it through the virtual
            /// PackageName setter.
            /// </summary>
            static void n_SetPackageName_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_packageName)
            {
                global::Com.Pelvizo.Utilcode.Util.AppUtils.AppInfo __this = global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.AppUtils.AppInfo> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
                string? value = JNIEnv.GetString (native_packageName, JniHandleOwnership.DoNotTransfer)!;
                __this.PackageName = value;
            }
#pragma warning restore 0169

            /// <summary>
            /// Same get and set marshalling as Name, against getPackageName and setPackageName.
            /// </summary>
            public virtual unsafe string? PackageName {
                // Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='AppUtils.AppInfo']/method[@name='getPackageName' and count(parameter)=0]"
                [global::Android.Runtime.Register ("getPackageName", "()Ljava/lang/String;", "GetGetPackageNameHandler")]
                get {
                    const string __id = "getPackageName.()Ljava/lang/String;";
                    var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                    return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
                [global::Android.Runtime.Register ("setPackageName", "(Ljava/lang/String;)V", "GetSetPackageName_Ljava_lang_String_Handler")]
                set {
                    const string __id = "setPackageName.(Ljava/lang/String;)V";
                    // Temporary Java string for the new package name, deleted in the finally
                    // below.
                    var native_value = JNIEnv.NewString (value);
                    try {
                        var __args = stackalloc JniArgumentValue [1];
                        __args [0] = new JniArgumentValue (native_value);
                        _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
                    } finally {
                        global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
                    }
                }
            }

            /// <summary>
            /// Delegate cache for the getPackagePath callback.
            /// </summary>
            static Delegate? cb_getPackagePath;
#pragma warning disable 0169
            static Delegate GetGetPackagePathHandler ()
            {
                if (cb_getPackagePath == null)
                    cb_getPackagePath = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetPackagePath);
                return cb_getPackagePath;
            }

            /// <summary>
            /// Returns the managed PackagePath to Java as a new local string reference.
            /// </summary>
            static IntPtr n_GetPackagePath (IntPtr jnienv, IntPtr native__this)
            {
                global::Com.Pelvizo.Utilcode.Util.AppUtils.AppInfo __this = global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.AppUtils.AppInfo> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
                return JNIEnv.NewString (__this.PackagePath);
            }
#pragma warning restore 0169

            /// <summary>
            /// Delegate cache for the setPackagePath callback.
            /// </summary>
            static Delegate? cb_setPackagePath_Ljava_lang_String_;
#pragma warning disable 0169
            static Delegate GetSetPackagePath_Ljava_lang_String_Handler ()
            {
                if (cb_setPackagePath_Ljava_lang_String_ == null)
                    cb_setPackagePath_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetPackagePath_Ljava_lang_String_);
                return cb_setPackagePath_Ljava_lang_String_;
            }

            /// <summary>
            /// Reads the incoming path without owning it and assigns it through the virtual setter.
            /// </summary>
            static void n_SetPackagePath_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_packagePath)
            {
                global::Com.Pelvizo.Utilcode.Util.AppUtils.AppInfo __this = global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.AppUtils.AppInfo> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
                string? value = JNIEnv.GetString (native_packagePath, JniHandleOwnership.DoNotTransfer)!;
                __this.PackagePath = value;
            }
#pragma warning restore 0169

            /// <summary>
            /// PackagePath follows the Name pattern, with getPackagePath and setPackagePath.
            /// </summary>
            public virtual unsafe string? PackagePath {
                // Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='AppUtils.AppInfo']/method[@name='getPackagePath' and count(parameter)=0]"
                [global::Android.Runtime.Register ("getPackagePath", "()Ljava/lang/String;", "GetGetPackagePathHandler")]
                get {
                    const string __id = "getPackagePath.()Ljava/lang/String;";
                    var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                    return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
                [global::Android.Runtime.Register ("setPackagePath", "(Ljava/lang/String;)V", "GetSetPackagePath_Ljava_lang_String_Handler")]
                set {
                    const string __id = "setPackagePath.(Ljava/lang/String;)V";
                    // Temporary Java string for the new path; a null value becomes a Java null.
                    var native_value = JNIEnv.NewString (value);
                    try {
                        var __args = stackalloc JniArgumentValue [1];
                        __args [0] = new JniArgumentValue (native_value);
                        _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
                    } finally {
                        global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
                    }
                }
            }

            /// <summary>
            /// The boolean callbacks use bool directly in their delegate types, so no handle
            /// conversion is needed in either direction.
            /// </summary>
            static Delegate? cb_isSystem;
#pragma warning disable 0169
            static Delegate GetIsSystemHandler ()
            {
                if (cb_isSystem == null)
                    cb_isSystem = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsSystem);
                return cb_isSystem;
            }

            /// <summary>
            /// Returns the managed System value to Java as a JNI boolean.
            /// </summary>
            static bool n_IsSystem (IntPtr jnienv, IntPtr native__this)
            {
                global::Com.Pelvizo.Utilcode.Util.AppUtils.AppInfo __this = global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.AppUtils.AppInfo> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
                return __this.System;
            }
#pragma warning restore 0169

            /// <summary>
            /// Delegate cache for the setSystem callback; the _Z suffix matches the boolean
            /// parameter in the signature.
            /// </summary>
            static Delegate? cb_setSystem_Z;
#pragma warning disable 0169
            static Delegate GetSetSystem_ZHandler ()
            {
                if (cb_setSystem_Z == null)
                    cb_setSystem_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetSystem_Z);
                return cb_setSystem_Z;
            }

            /// <summary>
            /// isSystem arrives as a plain bool and is stored through the virtual System setter.
            /// </summary>
            static void n_SetSystem_Z (IntPtr jnienv, IntPtr native__this, bool isSystem)
            {
                global::Com.Pelvizo.Utilcode.Util.AppUtils.AppInfo __this = global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.AppUtils.AppInfo> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
                __this.System = isSystem;
            }
#pragma warning restore 0169

            /// <summary>
            /// Inside AppInfo the name System resolves to this property before the System
            /// namespace, which is why the code in this class writes global::System for framework
            /// types.
            /// </summary>
            public virtual unsafe bool System {
                // Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='AppUtils.AppInfo']/method[@name='isSystem' and count(parameter)=0]"
                [global::Android.Runtime.Register ("isSystem", "()Z", "GetIsSystemHandler")]
                get {
                    const string __id = "isSystem.()Z";
                    // Calls isSystem on the Java object; the result is a primitive, so nothing is
                    // released.
                    var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
                    return __rm;
                }
                [global::Android.Runtime.Register ("setSystem", "(Z)V", "GetSetSystem_ZHandler")]
                set {
                    const string __id = "setSystem.(Z)V";
                    // A bool argument creates no reference, so this setter needs no try/finally.
                    var __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue (value);
                    _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
                }
            }

            /// <summary>
            /// Delegate cache for the getVersionCode callback.
            /// </summary>
            static Delegate? cb_getVersionCode;
#pragma warning disable 0169
            static Delegate GetGetVersionCodeHandler ()
            {
                if (cb_getVersionCode == null)
                    cb_getVersionCode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetVersionCode);
                return cb_getVersionCode;
            }

            /// <summary>
            /// Returns the managed VersionCode to Java as a JNI int.
            /// </summary>
            static int n_GetVersionCode (IntPtr jnienv, IntPtr native__this)
            {
                global::Com.Pelvizo.Utilcode.Util.AppUtils.AppInfo __this = global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.AppUtils.AppInfo> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
                return __this.VersionCode;
            }
#pragma warning restore 0169

            /// <summary>
            /// Delegate cache for the setVersionCode callback; _I matches the int parameter.
            /// </summary>
            static Delegate? cb_setVersionCode_I;
#pragma warning disable 0169
            static Delegate GetSetVersionCode_IHandler ()
            {
                if (cb_setVersionCode_I == null)
                    cb_setVersionCode_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetVersionCode_I);
                return cb_setVersionCode_I;
            }

            /// <summary>
            /// The int arrives by value and is stored through the virtual VersionCode setter.
            /// </summary>
            static void n_SetVersionCode_I (IntPtr jnienv, IntPtr native__this, int versionCode)
            {
                global::Com.Pelvizo.Utilcode.Util.AppUtils.AppInfo __this = global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.AppUtils.AppInfo> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
                __this.VersionCode = versionCode;
            }
#pragma warning restore 0169

            /// <summary>
            /// Maps to a 32-bit Java int, so values pass unchanged both ways.
            /// </summary>
            public virtual unsafe int VersionCode {
                // Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='AppUtils.AppInfo']/method[@name='getVersionCode' and count(parameter)=0]"
                [global::Android.Runtime.Register ("getVersionCode", "()I", "GetGetVersionCodeHandler")]
                get {
                    const string __id = "getVersionCode.()I";
                    // Primitive result, returned directly with no reference to free.
                    var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
                    return __rm;
                }
                [global::Android.Runtime.Register ("setVersionCode", "(I)V", "GetSetVersionCode_IHandler")]
                set {
                    const string __id = "setVersionCode.(I)V";
                    var __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue (value);
                    _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
                }
            }

            /// <summary>
            /// Delegate cache for the getVersionName callback.
            /// </summary>
            static Delegate? cb_getVersionName;
#pragma warning disable 0169
            static Delegate GetGetVersionNameHandler ()
            {
                if (cb_getVersionName == null)
                    cb_getVersionName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetVersionName);
                return cb_getVersionName;
            }

            /// <summary>
            /// Returns the managed VersionName to Java as a new local string reference.
            /// </summary>
            static IntPtr n_GetVersionName (IntPtr jnienv, IntPtr native__this)
            {
                global::Com.Pelvizo.Utilcode.Util.AppUtils.AppInfo __this = global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.AppUtils.AppInfo> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
                return JNIEnv.NewString (__this.VersionName);
            }
#pragma warning restore 0169

            /// <summary>
            /// Delegate cache for the setVersionName callback.
            /// </summary>
            static Delegate? cb_setVersionName_Ljava_lang_String_;
#pragma warning disable 0169
            static Delegate GetSetVersionName_Ljava_lang_String_Handler ()
            {
                if (cb_setVersionName_Ljava_lang_String_ == null)
                    cb_setVersionName_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetVersionName_Ljava_lang_String_);
                return cb_setVersionName_Ljava_lang_String_;
            }

            /// <summary>
            /// Reads the incoming string without owning it and stores it through the virtual
            /// setter.
            /// </summary>
            static void n_SetVersionName_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_versionName)
            {
                global::Com.Pelvizo.Utilcode.Util.AppUtils.AppInfo __this = global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.AppUtils.AppInfo> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
                string? value = JNIEnv.GetString (native_versionName, JniHandleOwnership.DoNotTransfer)!;
                __this.VersionName = value;
            }
#pragma warning restore 0169

            /// <summary>
            /// VersionName follows the Name pattern, with getVersionName and setVersionName.
            /// </summary>
            public virtual unsafe string? VersionName {
                // Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='AppUtils.AppInfo']/method[@name='getVersionName' and count(parameter)=0]"
                [global::Android.Runtime.Register ("getVersionName", "()Ljava/lang/String;", "GetGetVersionNameHandler")]
                get {
                    const string __id = "getVersionName.()Ljava/lang/String;";
                    var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                    return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
                [global::Android.Runtime.Register ("setVersionName", "(Ljava/lang/String;)V", "GetSetVersionName_Ljava_lang_String_Handler")]
                set {
                    const string __id = "setVersionName.(Ljava/lang/String;)V";
                    // Temporary Java string for the new version name, deleted after the call.
                    var native_value = JNIEnv.NewString (value);
                    try {
                        var __args = stackalloc JniArgumentValue [1];
                        __args [0] = new JniArgumentValue (native_value);
                        _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
                    } finally {
                        global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
                    }
                }
            }

            // Metadata.xml XPath constructor reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='AppUtils.AppInfo']/constructor[@name='AppUtils.AppInfo' and count(parameter)=7 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='android.graphics.drawable.Drawable'] and parameter[4][@type='java.lang.String'] and parameter[5][@type='java.lang.String'] and parameter[6][@type='int'] and parameter[7][@type='boolean']]"
            [global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;Landroid/graphics/drawable/Drawable;Ljava/lang/String;Ljava/lang/String;IZ)V", "")]
            public unsafe AppInfo (string? packageName, string? name, global::Android.Graphics.Drawables.Drawable? icon, string? packagePath, string? versionName, int versionCode, bool isSystem) : base (
                    global::System.IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                // The id is the constructor signature alone, with no method name before it. For
                // example, Ljava/lang/String; appears four times and IZ closes the list as int
                // then boolean, which gives seven parameters.
                const string __id = "(Ljava/lang/String;Ljava/lang/String;Landroid/graphics/drawable/Drawable;Ljava/lang/String;Ljava/lang/String;IZ)V";

                // A non-zero Handle means the Java object already exists and this managed peer is
                // being attached to it from the Java side. Creating another Java instance here
                // would leave two objects, so construction stops.
                if (Handle != global::System.IntPtr.Zero)
                    return;

                // Four temporary Java strings, one per string parameter; each null becomes a Java
                // null.
                var native_packageName = global::Android.Runtime.JNIEnv.NewString (packageName);
                var native_name = global::Android.Runtime.JNIEnv.NewString (name);
                var native_packagePath = global::Android.Runtime.JNIEnv.NewString (packagePath);
                var native_versionName = global::Android.Runtime.JNIEnv.NewString (versionName);
                try {
                    // Seven slots in the order of the Java constructor: packageName, name, icon,
                    // packagePath, versionName, versionCode, isSystem. Four of them are strings,
                    // so a misordering here would swap fields with no type error.
                    var __args = stackalloc JniArgumentValue [7];
                    __args [0] = new JniArgumentValue (native_packageName);
                    __args [1] = new JniArgumentValue (native_name);
                    // The icon is borrowed by its handle, not converted, and is kept alive in the
                    // finally.
                    __args [2] = new JniArgumentValue ((icon == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) icon).Handle);
                    __args [3] = new JniArgumentValue (native_packagePath);
                    __args [4] = new JniArgumentValue (native_versionName);
                    __args [5] = new JniArgumentValue (versionCode);
                    __args [6] = new JniArgumentValue (isSystem);
                    // Passing the runtime type lets the cache decide what to do. For a plain
                    // AppInfo it creates and constructs the Java object at once. For a managed
                    // subclass it creates an instance of that subclass's Java class and leaves the
                    // constructor to run in FinishCreateInstance.
                    var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
                    // Binds the new Java object to this wrapper and takes ownership of the local
                    // reference. This happens before the constructor call below, so any callback
                    // into an overriding member during construction finds this peer.
                    SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                    // Runs the Java constructor in the subclass case; for a plain AppInfo nothing
                    // is left to do.
                    _members.InstanceMethods.FinishCreateInstance (__id, this, __args);
                } finally {
                    // The temporary strings are deleted on success and failure alike. Deleting a
                    // local reference does not destroy a Java object that is still referenced
                    // elsewhere.
                    global::Android.Runtime.JNIEnv.DeleteLocalRef (native_packageName);
                    global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
                    global::Android.Runtime.JNIEnv.DeleteLocalRef (native_packagePath);
                    global::Android.Runtime.JNIEnv.DeleteLocalRef (native_versionName);
                    // Keeps the icon wrapper alive until the Java constructor has returned.
                    global::System.GC.KeepAlive (icon);
                }
            }

        }
    }
}
