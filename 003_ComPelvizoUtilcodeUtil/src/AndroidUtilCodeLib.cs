/*
 * Exposes two Java utility classes, ResourceUtils and RomUtils, to C# through JNI bindings. Each
 * static wrapper converts C# string arguments into JNI local string references, packs them with
 * any int arguments into a stack-allocated argument array, and invokes a static Java method
 * through the class's shared peer-members table, looked up by a name-plus-signature key. The
 * returned handle is turned back into a bool, int, string, IList<string>, Drawable or RomInfo.
 * Every local string reference a wrapper creates is deleted in a finally block, and returned
 * object handles are handed to a conversion helper with TransferLocalRef so that helper owns them.
 * RomInfo can also be subclassed in C#: Java calls to getName and getVersion reach the managed
 * overrides through lazily created, statically cached delegates.
 */
using System;

namespace Com.Pelvizo.Utilcode.Util {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ResourceUtils']"
	[global::Android.Runtime.Register ("com/pelvizo/utilcode/util/ResourceUtils", DoNotGenerateAcw=true)]
	public sealed class ResourceUtils : global::Java.Lang.Object {
		/// <summary>
		/// Peer-members table for ResourceUtils, built from the JNI class name. Every static call
		/// below resolves its Java method through this object from an "name.signature" key, so the
		/// class name string must match the Java class exactly, or no method can be resolved.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/pelvizo/utilcode/util/ResourceUtils", typeof (ResourceUtils));

		/// <summary>
		/// Raw JNI class handle taken from the peer type held in _members. It is the same handle
		/// that ThresholdClass returns, exposed internally for code that needs the jclass directly.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returns this class's own binding table, so the Java.Lang.Object base class resolves
		/// members against ResourceUtils rather than against a base type.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType both come from _members. They tell the base class which
		/// Java class and managed type this binding stands for, and the runtime uses them to decide
		/// how calls are dispatched for subclasses.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference, and the transfer argument says whether this wrapper
		/// takes ownership of it. The constructor is internal and the class is sealed, so C# code
		/// cannot create instances; only the runtime can wrap references that come from Java.
		/// </summary>
		internal ResourceUtils (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ResourceUtils']/method[@name='copyFileFromAssets' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("copyFileFromAssets", "(Ljava/lang/String;Ljava/lang/String;)Z", "")]
		public static unsafe bool CopyFileFromAssets (string? assetsFilePath, string? destFilePath)
		{
			// Each string argument becomes a new JNI local reference before the call. Nullable
			// arguments are converted without any checks, so null handling is left to NewString
			// and to the Java method.
			IntPtr native_assetsFilePath = global::Android.Runtime.JNIEnv.NewString (assetsFilePath);
			IntPtr native_destFilePath = global::Android.Runtime.JNIEnv.NewString (destFilePath);
			// The try block makes sure the local references made above are deleted even when the
			// Java call throws.
			try {
				// The key joins the Java method name with its JNI signature: two java.lang.String
				// parameters and a boolean (Z) result. It must match the Java declaration
				// character for character.
				const string __id = "copyFileFromAssets.(Ljava/lang/String;Ljava/lang/String;)Z";
				// The argument array lives on the stack only for this call. Its length and slot
				// order must match the signature's parameter list, so slot 0 is the assets path
				// and slot 1 is the destination path.
				var __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_assetsFilePath);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_destFilePath);
				// Calls the static Java method and returns its boolean unchanged. If Java leaves
				// an exception pending, it surfaces as a managed exception, and the finally block
				// still runs.
				return _members.StaticMethods.InvokeBooleanMethod (__id, __args);
			} finally {
				// JNI gives each native frame a limited table of local references. Deleting them
				// here stops repeated calls from a long managed loop from filling that table.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_assetsFilePath);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_destFilePath);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ResourceUtils']/method[@name='copyFileFromRaw' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("copyFileFromRaw", "(ILjava/lang/String;)Z", "")]
		public static unsafe bool CopyFileFromRaw (int resId, string? destFilePath)
		{
			// Only the destination path needs marshaling. The resource id is a primitive int and
			// goes straight into an argument slot.
			IntPtr native_destFilePath = global::Android.Runtime.JNIEnv.NewString (destFilePath);
			try {
				// The signature is int then String, returning boolean (Z), so slot 0 must hold
				// resId and slot 1 the path string.
				const string __id = "copyFileFromRaw.(ILjava/lang/String;)Z";
				var __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (resId);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_destFilePath);
				return _members.StaticMethods.InvokeBooleanMethod (__id, __args);
			} finally {
				// Only one local reference was created in this method, so there is only one to
				// delete.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_destFilePath);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ResourceUtils']/method[@name='getAnimIdByName' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getAnimIdByName", "(Ljava/lang/String;)I", "")]
		public static unsafe int GetAnimIdByName (string? name)
		{
			// The name lookup wrappers from here on all share one shape: they take one string,
			// call a static method with signature "(Ljava/lang/String;)I", and return a Java int.
			IntPtr native_name = global::Android.Runtime.JNIEnv.NewString (name);
			try {
				const string __id = "getAnimIdByName.(Ljava/lang/String;)I";
				var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_name);
				// InvokeInt32Method returns the Java int as it is. Whatever id Java produces,
				// including any value it uses for an unknown name, reaches the caller unchanged.
				return _members.StaticMethods.InvokeInt32Method (__id, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ResourceUtils']/method[@name='getColorIdByName' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getColorIdByName", "(Ljava/lang/String;)I", "")]
		public static unsafe int GetColorIdByName (string? name)
		{
			// Same marshaling as GetAnimIdByName. Only the method key differs, and it selects
			// getColorIdByName on the Java side.
			IntPtr native_name = global::Android.Runtime.JNIEnv.NewString (name);
			try {
				const string __id = "getColorIdByName.(Ljava/lang/String;)I";
				var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_name);
				// Returns the raw id from Java without any validation on the managed side.
				return _members.StaticMethods.InvokeInt32Method (__id, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ResourceUtils']/method[@name='getDimenIdByName' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getDimenIdByName", "(Ljava/lang/String;)I", "")]
		public static unsafe int GetDimenIdByName (string? name)
		{
			// The dimension id lookup uses the same one-string, int-result pattern. The local
			// reference is released in the finally block below.
			IntPtr native_name = global::Android.Runtime.JNIEnv.NewString (name);
			try {
				const string __id = "getDimenIdByName.(Ljava/lang/String;)I";
				var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_name);
				// Any exception raised by the Java lookup propagates after the finally block
				// deletes native_name.
				return _members.StaticMethods.InvokeInt32Method (__id, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ResourceUtils']/method[@name='getDrawable' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("getDrawable", "(I)Landroid/graphics/drawable/Drawable;", "")]
		public static unsafe global::Android.Graphics.Drawables.Drawable? GetDrawable (int id)
		{
			// Takes only an int, so no local references are created and no try/finally is needed.
			const string __id = "getDrawable.(I)Landroid/graphics/drawable/Drawable;";
			var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			__args [0] = new global::Java.Interop.JniArgumentValue (id);
			// The returned local reference is wrapped by GetObject with TransferLocalRef, so the
			// wrapper takes ownership and releases the local reference. The nullable return type
			// allows for a null Java result.
			return global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.Drawable> (_members.StaticMethods.InvokeObjectMethod (__id, __args).Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ResourceUtils']/method[@name='getDrawableIdByName' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getDrawableIdByName", "(Ljava/lang/String;)I", "")]
		public static unsafe int GetDrawableIdByName (string? name)
		{
			// Converts the drawable name in the same way as the other lookups. Pair this with
			// GetDrawable when you need the object rather than the id.
			IntPtr native_name = global::Android.Runtime.JNIEnv.NewString (name);
			try {
				const string __id = "getDrawableIdByName.(Ljava/lang/String;)I";
				var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_name);
				// The int result passes straight back to the caller.
				return _members.StaticMethods.InvokeInt32Method (__id, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ResourceUtils']/method[@name='getIdByName' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getIdByName", "(Ljava/lang/String;)I", "")]
		public static unsafe int GetIdByName (string? name)
		{
			// A plain id lookup by name, with the same marshaling and cleanup as the other ByName
			// wrappers.
			IntPtr native_name = global::Android.Runtime.JNIEnv.NewString (name);
			try {
				const string __id = "getIdByName.(Ljava/lang/String;)I";
				var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_name);
				// The key "getIdByName.(Ljava/lang/String;)I" has to match the Java method, or the
				// call cannot be resolved.
				return _members.StaticMethods.InvokeInt32Method (__id, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ResourceUtils']/method[@name='getLayoutIdByName' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getLayoutIdByName", "(Ljava/lang/String;)I", "")]
		public static unsafe int GetLayoutIdByName (string? name)
		{
			// The layout id lookup creates one local string reference and deletes it in the
			// finally block.
			IntPtr native_name = global::Android.Runtime.JNIEnv.NewString (name);
			try {
				const string __id = "getLayoutIdByName.(Ljava/lang/String;)I";
				var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_name);
				// Returns the int from Java unchanged.
				return _members.StaticMethods.InvokeInt32Method (__id, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ResourceUtils']/method[@name='getMenuIdByName' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getMenuIdByName", "(Ljava/lang/String;)I", "")]
		public static unsafe int GetMenuIdByName (string? name)
		{
			// The menu id lookup follows the same single-argument pattern.
			IntPtr native_name = global::Android.Runtime.JNIEnv.NewString (name);
			try {
				const string __id = "getMenuIdByName.(Ljava/lang/String;)I";
				var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_name);
				// The result is the Java int with no conversion step.
				return _members.StaticMethods.InvokeInt32Method (__id, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ResourceUtils']/method[@name='getMipmapIdByName' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getMipmapIdByName", "(Ljava/lang/String;)I", "")]
		public static unsafe int GetMipmapIdByName (string? name)
		{
			// The mipmap id lookup marshals its one string exactly as the other ByName methods do.
			IntPtr native_name = global::Android.Runtime.JNIEnv.NewString (name);
			try {
				const string __id = "getMipmapIdByName.(Ljava/lang/String;)I";
				var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_name);
				// Whatever the Java method returns for this name passes through unchanged.
				return _members.StaticMethods.InvokeInt32Method (__id, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ResourceUtils']/method[@name='getStringIdByName' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getStringIdByName", "(Ljava/lang/String;)I", "")]
		public static unsafe int GetStringIdByName (string? name)
		{
			// The string id lookup creates a local reference for the name before entering the try
			// block.
			IntPtr native_name = global::Android.Runtime.JNIEnv.NewString (name);
			try {
				const string __id = "getStringIdByName.(Ljava/lang/String;)I";
				var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_name);
				// No conversion is needed, because the JNI int maps directly to a C# int.
				return _members.StaticMethods.InvokeInt32Method (__id, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ResourceUtils']/method[@name='getStyleIdByName' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getStyleIdByName", "(Ljava/lang/String;)I", "")]
		public static unsafe int GetStyleIdByName (string? name)
		{
			// The style id lookup is the last of the ByName wrappers and has the same structure.
			IntPtr native_name = global::Android.Runtime.JNIEnv.NewString (name);
			try {
				const string __id = "getStyleIdByName.(Ljava/lang/String;)I";
				var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_name);
				// Returns the Java int, and the finally block then releases native_name.
				return _members.StaticMethods.InvokeInt32Method (__id, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ResourceUtils']/method[@name='readAssets2List' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("readAssets2List", "(Ljava/lang/String;)Ljava/util/List;", "")]
		public static unsafe global::System.Collections.Generic.IList<string>? ReadAssets2List (string? assetsPath)
		{
			// One-argument overload. The Java side is called with only the assets path and no
			// charset.
			IntPtr native_assetsPath = global::Android.Runtime.JNIEnv.NewString (assetsPath);
			try {
				const string __id = "readAssets2List.(Ljava/lang/String;)Ljava/util/List;";
				var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_assetsPath);
				// __rm holds a local reference to the returned java.util.List, and that reference
				// is handed off on the next line.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// JavaList<string>.FromJniHandle takes ownership through TransferLocalRef and
				// exposes the Java list as IList<string>. The result wraps the Java list rather
				// than copying it into a managed array.
				return global::Android.Runtime.JavaList<string>.FromJniHandle (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_assetsPath);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ResourceUtils']/method[@name='readAssets2List' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("readAssets2List", "(Ljava/lang/String;Ljava/lang/String;)Ljava/util/List;", "")]
		public static unsafe global::System.Collections.Generic.IList<string>? ReadAssets2List (string? assetsPath, string? charsetName)
		{
			// The two-string overload marshals the path first and the charset name second. This
			// order matches slots 0 and 1 below.
			IntPtr native_assetsPath = global::Android.Runtime.JNIEnv.NewString (assetsPath);
			IntPtr native_charsetName = global::Android.Runtime.JNIEnv.NewString (charsetName);
			try {
				// The signature takes two Strings and returns java.util.List. It has the same name
				// as the one-argument overload, and the signature is what tells the two apart.
				const string __id = "readAssets2List.(Ljava/lang/String;Ljava/lang/String;)Ljava/util/List;";
				var __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_assetsPath);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_charsetName);
				// The result handle is kept in __rm until it is wrapped, so its ownership passes
				// in exactly one place.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Android.Runtime.JavaList<string>.FromJniHandle (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				// Both local references are deleted whether the call succeeds or throws.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_assetsPath);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_charsetName);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ResourceUtils']/method[@name='readAssets2String' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("readAssets2String", "(Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string? ReadAssets2String (string? assetsFilePath)
		{
			// Reads an asset file as a single string. Only the path is marshaled, so the Java
			// method's default charset handling applies.
			IntPtr native_assetsFilePath = global::Android.Runtime.JNIEnv.NewString (assetsFilePath);
			try {
				const string __id = "readAssets2String.(Ljava/lang/String;)Ljava/lang/String;";
				var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_assetsFilePath);
				// The returned java.lang.String arrives as a local reference.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// GetString copies the Java string into a C# string. With TransferLocalRef it also
				// releases the returned local reference.
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_assetsFilePath);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ResourceUtils']/method[@name='readAssets2String' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("readAssets2String", "(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string? ReadAssets2String (string? assetsFilePath, string? charsetName)
		{
			// Overload with an explicit charset name. The name is passed to Java as a string, and
			// how it is interpreted is up to the Java method.
			IntPtr native_assetsFilePath = global::Android.Runtime.JNIEnv.NewString (assetsFilePath);
			IntPtr native_charsetName = global::Android.Runtime.JNIEnv.NewString (charsetName);
			try {
				const string __id = "readAssets2String.(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;";
				var __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_assetsFilePath);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_charsetName);
				// The object result is converted on the next line, inside the try block, so the
				// argument references are still deleted if conversion throws.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_assetsFilePath);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_charsetName);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ResourceUtils']/method[@name='readRaw2List' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("readRaw2List", "(I)Ljava/util/List;", "")]
		public static unsafe global::System.Collections.Generic.IList<string>? ReadRaw2List (int resId)
		{
			// Only a primitive resource id is passed, so there is no string to free and no
			// try/finally.
			const string __id = "readRaw2List.(I)Ljava/util/List;";
			var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			__args [0] = new global::Java.Interop.JniArgumentValue (resId);
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			// The Java list is wrapped with TransferLocalRef, which makes the returned
			// IList<string> the owner of the local reference.
			return global::Android.Runtime.JavaList<string>.FromJniHandle (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ResourceUtils']/method[@name='readRaw2List' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("readRaw2List", "(ILjava/lang/String;)Ljava/util/List;", "")]
		public static unsafe global::System.Collections.Generic.IList<string>? ReadRaw2List (int resId, string? charsetName)
		{
			// Only charsetName needs a local reference. resId goes into slot 0 as a plain int.
			IntPtr native_charsetName = global::Android.Runtime.JNIEnv.NewString (charsetName);
			try {
				const string __id = "readRaw2List.(ILjava/lang/String;)Ljava/util/List;";
				var __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (resId);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_charsetName);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// As in the other list readers, ownership of the returned reference passes to the
				// JavaList wrapper.
				return global::Android.Runtime.JavaList<string>.FromJniHandle (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_charsetName);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ResourceUtils']/method[@name='readRaw2String' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("readRaw2String", "(I)Ljava/lang/String;", "")]
		public static unsafe string? ReadRaw2String (int resId)
		{
			// The raw-resource string reader takes only an int, so the body is a single call and a
			// conversion.
			const string __id = "readRaw2String.(I)Ljava/lang/String;";
			var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			__args [0] = new global::Java.Interop.JniArgumentValue (resId);
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			// Converts the Java string to a C# string and releases the returned local reference.
			return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ResourceUtils']/method[@name='readRaw2String' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("readRaw2String", "(ILjava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string? ReadRaw2String (int resId, string? charsetName)
		{
			// Overload that adds a charset. The string is marshaled before the try block and freed
			// in the finally block.
			IntPtr native_charsetName = global::Android.Runtime.JNIEnv.NewString (charsetName);
			try {
				const string __id = "readRaw2String.(ILjava/lang/String;)Ljava/lang/String;";
				var __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (resId);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_charsetName);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// The method key selects the "(ILjava/lang/String;)" overload, and the argument
				// slots follow that order.
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_charsetName);
			}
		}
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='RomUtils']"
	[global::Android.Runtime.Register ("com/pelvizo/utilcode/util/RomUtils", DoNotGenerateAcw=true)]
	public sealed class RomUtils : global::Java.Lang.Object {

		// Metadata.xml XPath class reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='RomUtils']/class[@name='RomInfo']"
		[global::Android.Runtime.Register ("com/pelvizo/utilcode/util/RomUtils$RomInfo", DoNotGenerateAcw=true)]
		public class RomInfo : global::Java.Lang.Object {
			/// <summary>
			/// RomInfo has its own peer table, keyed by the nested Java class name with "$" as the
			/// separator. Instance calls on RomInfo resolve through this table, not the outer
			/// class's.
			/// </summary>
			static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/pelvizo/utilcode/util/RomUtils$RomInfo", typeof (RomInfo));
			/// <summary>
			/// Delegate for Java's getName callback. It is created on first use by
			/// GetGetNameHandler and held in a static field, which keeps it alive while Java may
			/// still call through it.
			/// </summary>
			static global::System.Delegate? cb_getName;
			/// <summary>
			/// The matching cached delegate for getVersion, filled by GetGetVersionHandler.
			/// </summary>
			static global::System.Delegate? cb_getVersion;

			/// <summary>
			/// Internal access to the JNI class handle of the nested RomInfo class.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Returns RomInfo's own table, so base-class lookups use the nested class binding.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Threshold class handle for RomInfo. Because this class is not sealed, these
			/// threshold values matter for how calls are dispatched in managed subclasses.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// The managed type the binding corresponds to. A subclass instance's GetType() differs
			/// from this value.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Protected wrapping constructor. Because RomInfo is not sealed, subclasses can also
			/// wrap existing Java references through it.
			/// </summary>
			protected RomInfo (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='RomUtils']/class[@name='RomInfo']/constructor[@name='RomUtils.RomInfo' and count(parameter)=0]"
			[global::Android.Runtime.Register (".ctor", "()V", "")]
			public unsafe RomInfo () : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
			{
				// If a handle is already set, this instance is being bound to an existing Java
				// object, and creating a second Java object would be wrong, so the constructor
				// returns early.
				if (Handle != IntPtr.Zero)
					return;

				// "()V" is the JNI signature of the no-argument Java constructor.
				const string __id = "()V";
				// Passing GetType() rather than typeof(RomInfo) lets the runtime choose the right
				// Java class when a managed subclass is being constructed.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
				// Binds the new local reference to this managed object and takes ownership of it.
				// This has to happen between the start and finish calls.
				SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				// Completes construction after the handle is bound, so the three steps must stay
				// in this order.
				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			}

			/// <summary>
			/// Named in the Register attribute on the Name getter. The runtime calls it when
			/// registering native methods for a managed subclass, and it builds the delegate at
			/// most once.
			/// </summary>
			static System.Delegate GetGetNameHandler ()
			{
				if (cb_getName is null)
					cb_getName = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetName);
				return cb_getName;
			}

			/// <summary>
			/// Entry point when Java calls getName on an object with a managed peer. DoNotTransfer
			/// is used because Java still owns native__this.
			/// </summary>
			static IntPtr n_GetName (IntPtr jnienv, IntPtr native__this)
			{
				var __this = global::Java.Lang.Object.GetObject<RomUtils.RomInfo> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
				// Reads Name virtually, so a C# override supplies the value. The result goes back
				// to Java as a new local string reference.
				return global::Android.Runtime.JNIEnv.NewString (__this.Name);
			}

			public virtual unsafe string? Name {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='RomUtils']/class[@name='RomInfo']/method[@name='getName' and count(parameter)=0]"
				[global::Android.Runtime.Register ("getName", "()Ljava/lang/String;", "GetGetNameHandler")]
				get {
					const string __id = "getName.()Ljava/lang/String;";
					// InvokeVirtualObjectMethod compares this object's type with ThresholdType.
					// For a subclass it calls the Java method non-virtually, so base.Name inside
					// an override reaches Java instead of looping back through n_GetName.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// Converts the Java string and releases the returned local reference. A null
					// Java result gives null.
					return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Builds and caches the delegate for getVersion lazily, following the same pattern as
			/// GetGetNameHandler.
			/// </summary>
			static System.Delegate GetGetVersionHandler ()
			{
				if (cb_getVersion is null)
					cb_getVersion = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetVersion);
				return cb_getVersion;
			}

			/// <summary>
			/// Java-to-managed entry point for getVersion. It finds the existing managed peer
			/// without taking ownership of the Java reference.
			/// </summary>
			static IntPtr n_GetVersion (IntPtr jnienv, IntPtr native__this)
			{
				var __this = global::Java.Lang.Object.GetObject<RomUtils.RomInfo> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
				// Returns the managed Version value, possibly from an override, as a new Java
				// string.
				return global::Android.Runtime.JNIEnv.NewString (__this.Version);
			}

			public virtual unsafe string? Version {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='RomUtils']/class[@name='RomInfo']/method[@name='getVersion' and count(parameter)=0]"
				[global::Android.Runtime.Register ("getVersion", "()Ljava/lang/String;", "GetGetVersionHandler")]
				get {
					const string __id = "getVersion.()Ljava/lang/String;";
					// Instance call on this object through the RomInfo table. Subclass dispatch
					// works as described for Name.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// Copies the version string into managed memory and frees the local reference.
					return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}
		}
		/// <summary>
		/// Peer table for the outer RomUtils class. All of the static device-check properties below
		/// resolve through it.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/pelvizo/utilcode/util/RomUtils", typeof (RomUtils));

		/// <summary>
		/// JNI class handle of RomUtils itself, distinct from RomInfo's class_ref.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Gives base-class lookups the RomUtils binding table.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Threshold class handle for RomUtils. The class is sealed, so no managed subclass can
		/// change dispatch.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The managed type for RomUtils, taken from the same peer table.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Internal wrapping constructor only. C# code uses the static members and never creates
		/// RomUtils instances.
		/// </summary>
		internal RomUtils (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Each boolean check from here on is a static property with no arguments. It passes null
		/// as the argument pointer because the signature is "()Z".
		/// </summary>
		public static unsafe bool IsCoolpad {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='RomUtils']/method[@name='isCoolpad' and count(parameter)=0]"
			[global::Android.Runtime.Register ("isCoolpad", "()Z", "")]
			get {
				const string __id = "isCoolpad.()Z";
				// Every read calls Java again, and nothing is cached on the managed side.
				return _members.StaticMethods.InvokeBooleanMethod (__id, null);
			}
		}

		public static unsafe bool IsGionee {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='RomUtils']/method[@name='isGionee' and count(parameter)=0]"
			[global::Android.Runtime.Register ("isGionee", "()Z", "")]
			get {
				// Same zero-argument boolean call. Only the method key changes.
				const string __id = "isGionee.()Z";
				return _members.StaticMethods.InvokeBooleanMethod (__id, null);
			}
		}

		public static unsafe bool IsGoogle {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='RomUtils']/method[@name='isGoogle' and count(parameter)=0]"
			[global::Android.Runtime.Register ("isGoogle", "()Z", "")]
			get {
				// Returns Java's boolean directly. There are no local references to clean up.
				const string __id = "isGoogle.()Z";
				return _members.StaticMethods.InvokeBooleanMethod (__id, null);
			}
		}

		public static unsafe bool IsHtc {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='RomUtils']/method[@name='isHtc' and count(parameter)=0]"
			[global::Android.Runtime.Register ("isHtc", "()Z", "")]
			get {
				// Reading this property triggers a JNI static call each time.
				const string __id = "isHtc.()Z";
				return _members.StaticMethods.InvokeBooleanMethod (__id, null);
			}
		}

		public static unsafe bool IsHuawei {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='RomUtils']/method[@name='isHuawei' and count(parameter)=0]"
			[global::Android.Runtime.Register ("isHuawei", "()Z", "")]
			get {
				// Follows the same pattern as the other Is properties. If several checks need one
				// consistent answer, keep the result in a local variable.
				const string __id = "isHuawei.()Z";
				return _members.StaticMethods.InvokeBooleanMethod (__id, null);
			}
		}

		public static unsafe bool IsLeeco {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='RomUtils']/method[@name='isLeeco' and count(parameter)=0]"
			[global::Android.Runtime.Register ("isLeeco", "()Z", "")]
			get {
				// No marshaling is needed, because the call has no parameters and returns a
				// primitive.
				const string __id = "isLeeco.()Z";
				return _members.StaticMethods.InvokeBooleanMethod (__id, null);
			}
		}

		public static unsafe bool IsLenovo {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='RomUtils']/method[@name='isLenovo' and count(parameter)=0]"
			[global::Android.Runtime.Register ("isLenovo", "()Z", "")]
			get {
				// The key is the name plus "()Z", and it is resolved through the RomUtils peer
				// table.
				const string __id = "isLenovo.()Z";
				return _members.StaticMethods.InvokeBooleanMethod (__id, null);
			}
		}

		public static unsafe bool IsLg {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='RomUtils']/method[@name='isLg' and count(parameter)=0]"
			[global::Android.Runtime.Register ("isLg", "()Z", "")]
			get {
				// Boolean from Java, returned unchanged.
				const string __id = "isLg.()Z";
				return _members.StaticMethods.InvokeBooleanMethod (__id, null);
			}
		}

		public static unsafe bool IsMeizu {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='RomUtils']/method[@name='isMeizu' and count(parameter)=0]"
			[global::Android.Runtime.Register ("isMeizu", "()Z", "")]
			get {
				// Any exception raised by the Java method surfaces as a managed exception at the
				// point of the property read.
				const string __id = "isMeizu.()Z";
				return _members.StaticMethods.InvokeBooleanMethod (__id, null);
			}
		}

		public static unsafe bool IsMotorola {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='RomUtils']/method[@name='isMotorola' and count(parameter)=0]"
			[global::Android.Runtime.Register ("isMotorola", "()Z", "")]
			get {
				// Zero-argument static boolean call through _members.
				const string __id = "isMotorola.()Z";
				return _members.StaticMethods.InvokeBooleanMethod (__id, null);
			}
		}

		public static unsafe bool IsNubia {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='RomUtils']/method[@name='isNubia' and count(parameter)=0]"
			[global::Android.Runtime.Register ("isNubia", "()Z", "")]
			get {
				// This property performs a JNI call on every access.
				const string __id = "isNubia.()Z";
				return _members.StaticMethods.InvokeBooleanMethod (__id, null);
			}
		}

		public static unsafe bool IsOneplus {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='RomUtils']/method[@name='isOneplus' and count(parameter)=0]"
			[global::Android.Runtime.Register ("isOneplus", "()Z", "")]
			get {
				// Same shape as the checks above, so no extra handling is needed.
				const string __id = "isOneplus.()Z";
				return _members.StaticMethods.InvokeBooleanMethod (__id, null);
			}
		}

		public static unsafe bool IsOppo {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='RomUtils']/method[@name='isOppo' and count(parameter)=0]"
			[global::Android.Runtime.Register ("isOppo", "()Z", "")]
			get {
				// Returns Java's answer with no managed-side logic.
				const string __id = "isOppo.()Z";
				return _members.StaticMethods.InvokeBooleanMethod (__id, null);
			}
		}

		public static unsafe bool IsSamsung {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='RomUtils']/method[@name='isSamsung' and count(parameter)=0]"
			[global::Android.Runtime.Register ("isSamsung", "()Z", "")]
			get {
				// Each access makes a fresh static boolean invocation.
				const string __id = "isSamsung.()Z";
				return _members.StaticMethods.InvokeBooleanMethod (__id, null);
			}
		}

		public static unsafe bool IsSmartisan {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='RomUtils']/method[@name='isSmartisan' and count(parameter)=0]"
			[global::Android.Runtime.Register ("isSmartisan", "()Z", "")]
			get {
				// The null argument pointer matches the empty parameter list in "()Z".
				const string __id = "isSmartisan.()Z";
				return _members.StaticMethods.InvokeBooleanMethod (__id, null);
			}
		}

		public static unsafe bool IsSony {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='RomUtils']/method[@name='isSony' and count(parameter)=0]"
			[global::Android.Runtime.Register ("isSony", "()Z", "")]
			get {
				// No local references are created, so this getter has no finally block.
				const string __id = "isSony.()Z";
				return _members.StaticMethods.InvokeBooleanMethod (__id, null);
			}
		}

		public static unsafe bool IsVivo {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='RomUtils']/method[@name='isVivo' and count(parameter)=0]"
			[global::Android.Runtime.Register ("isVivo", "()Z", "")]
			get {
				// Another direct boolean pass-through.
				const string __id = "isVivo.()Z";
				return _members.StaticMethods.InvokeBooleanMethod (__id, null);
			}
		}

		public static unsafe bool IsXiaomi {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='RomUtils']/method[@name='isXiaomi' and count(parameter)=0]"
			[global::Android.Runtime.Register ("isXiaomi", "()Z", "")]
			get {
				// Resolved and invoked through the same peer table as the other checks.
				const string __id = "isXiaomi.()Z";
				return _members.StaticMethods.InvokeBooleanMethod (__id, null);
			}
		}

		public static unsafe bool IsZte {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='RomUtils']/method[@name='isZte' and count(parameter)=0]"
			[global::Android.Runtime.Register ("isZte", "()Z", "")]
			get {
				// The last of the property checks, with the same structure as the rest.
				const string __id = "isZte.()Z";
				return _members.StaticMethods.InvokeBooleanMethod (__id, null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='RomUtils']/method[@name='getRomInfo' and count(parameter)=0]"
		[global::Android.Runtime.Register ("getRomInfo", "()Lcom/pelvizo/utilcode/util/RomUtils$RomInfo;", "")]
		public static unsafe RomUtils.RomInfo? GetRomInfo ()
		{
			// No arguments are passed. The Java method returns an object of the nested RomInfo
			// class.
			const string __id = "getRomInfo.()Lcom/pelvizo/utilcode/util/RomUtils$RomInfo;";
			// GetObject wraps the returned local reference as a RomInfo and takes ownership
			// through TransferLocalRef. A null Java result gives null.
			return global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.RomUtils.RomInfo> (_members.StaticMethods.InvokeObjectMethod (__id, null).Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='RomUtils']/method[@name='is360' and count(parameter)=0]"
		[global::Android.Runtime.Register ("is360", "()Z", "")]
		public static unsafe bool Is360 ()
		{
			// Declared as a method rather than a property, but the call is the same zero-argument
			// "()Z" invocation as the Is properties.
			const string __id = "is360.()Z";
			return _members.StaticMethods.InvokeBooleanMethod (__id, null);
		}

	}
}
