/*
 * Exposes a Java class to C# as SPUtils and forwards each property and method across JNI to the
 * Java method with the same name and signature. A shared static _members table resolves every call
 * by a "name.(signature)" key. The static accessors (Instance, GetInstance) return a wrapped Java
 * object, and the instance methods then dispatch on that object's Java reference. Each call turns
 * managed arguments into JNI values, passes them in a stack-allocated array in signature order,
 * and converts the result back to a managed value. Java local references made for string and set
 * arguments are released in finally blocks whether the call returns or throws.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Pelvizo.Utilcode.Util
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='SPUtils']"
	[global::Android.Runtime.Register("com/pelvizo/utilcode/util/SPUtils", DoNotGenerateAcw=true)]
	public sealed class SPUtils : global::Java.Lang.Object {
		/// <summary>
		/// Returns the raw JNI handle of the Java class that _members was built for; reading it
		/// touches _members, so that static field is initialized before the handle is read.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the base Java.Lang.Object the same shared _members table, so base-class lookups
		/// use the same JNI class name as the calls in this class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Same handle as class_ref, given to the base Java.Lang.Object, which pairs it with
		/// ThresholdType; the attributes hide it from the debugger and from editor completion.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The managed type registered with _members, SPUtils itself, paired with ThresholdClass by
		/// the base object.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference instead of creating a Java object; transfer tells the
		/// base how to treat the handle. It is the only constructor and it is internal, so code
		/// outside this assembly gets instances from Instance or GetInstance.
		/// </summary>
		internal SPUtils (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Static table for the Java class "com/pelvizo/utilcode/util/SPUtils"; every
		/// InstanceMethods and StaticMethods call here looks up its target by the __id key. The
		/// class path and each key must match the Java side exactly, or the lookup fails when the
		/// call is made.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/pelvizo/utilcode/util/SPUtils", typeof (SPUtils));
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='SPUtils']/method[@name='getAll' and count(parameter)=0]"
		public unsafe global::System.Collections.Generic.IDictionary<
#nullable enable
			string?,
#nullable restore
			object?>? All {
			// Calls the Java no-argument getAll, passing null because there are no arguments, and
			// wraps the returned map handle as an IDictionary; TransferLocalRef hands the local
			// reference to the wrapper, so no DeleteLocalRef follows.
			[global::Android.Runtime.Register ("getAll", "()Ljava/util/Map;", "")] get {
				// The signature declares only a raw java.util.Map, so values come back typed as
				// object and a caller has to cast each one to the type stored under its key.
				return global::Android.Runtime.JavaDictionary<
#nullable enable
				string?,
#nullable restore
				object?>.FromJniHandle (_members.InstanceMethods.InvokeAbstractObjectMethod ("getAll.()Ljava/util/Map;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='SPUtils']/method[@name='getInstance' and count(parameter)=0]"
		public static unsafe global::Com.Pelvizo.Utilcode.Util.SPUtils? Instance {
			// A static call takes no this; the key
			// "getInstance.()Lcom/pelvizo/utilcode/util/SPUtils;" selects the overload with no
			// parameters among the four getInstance variants in this class.
			[global::Android.Runtime.Register ("getInstance", "()Lcom/pelvizo/utilcode/util/SPUtils;", "")] get {
				// GetObject turns the returned local reference into a managed SPUtils and takes
				// ownership through TransferLocalRef; the return is declared nullable, so callers
				// should check it.
				return global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.SPUtils> (_members.StaticMethods.InvokeObjectMethod ("getInstance.()Lcom/pelvizo/utilcode/util/SPUtils;", null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='SPUtils']/method[@name='clear' and count(parameter)=0]"
		[global::Android.Runtime.Register ("clear", "()V", "")]
		public unsafe void Clear ()
		{
			// Keys are the Java name, a dot, then the JNI signature: "()V" means no parameters and
			// a void return, which is why the call goes through InvokeAbstractVoidMethod with null
			// arguments.
			const string __id = "clear.()V";

			try {
				// The Abstract form calls the method virtually on this object's Java reference, so
				// the Java object's own implementation of clear is the one that runs.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='SPUtils']/method[@name='clear' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[global::Android.Runtime.Register ("clear", "(Z)V", "")]
		public unsafe void Clear (bool isCommit)
		{
			// "(Z)V" means one Java boolean in and nothing out; isCommit is passed through
			// unchanged as that boolean.
			const string __id = "clear.(Z)V";

			// One slot, matching the single parameter in the signature; stackalloc keeps the
			// argument block on the stack for the length of this call, so there is nothing to free
			// afterwards.
			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (isCommit);
			try {
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='SPUtils']/method[@name='contains' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("contains", "(Ljava/lang/String;)Z", "")]
		public unsafe bool Contains (string? key)
		{
			// NewString creates a Java string and a JNI local reference to it; that reference must
			// stay valid until the Java call returns, which is why it is deleted in finally and
			// not earlier.
			var native_key = global::Android.Runtime.JNIEnv.NewString (key);
			const string __id = "contains.(Ljava/lang/String;)Z";

			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_key);
			try {
				// The Java boolean result is returned directly, and the finally still runs
				// afterwards, so the reference is freed on a normal return and on an exception
				// raised from the Java call.
				return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='SPUtils']/method[@name='getBoolean' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getBoolean", "(Ljava/lang/String;)Z", "")]
		public unsafe bool GetBoolean (string? key)
		{
			// Converts the key the same way as Contains; this overload sends only the key, while
			// the next one also sends defaultValue.
			var native_key = global::Android.Runtime.JNIEnv.NewString (key);
			const string __id = "getBoolean.(Ljava/lang/String;)Z";

			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_key);
			try {
				return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='SPUtils']/method[@name='getBoolean' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='boolean']]"
		[global::Android.Runtime.Register ("getBoolean", "(Ljava/lang/String;Z)Z", "")]
		public unsafe bool GetBoolean (string? key, bool defaultValue)
		{
			var native_key = global::Android.Runtime.JNIEnv.NewString (key);
			const string __id = "getBoolean.(Ljava/lang/String;Z)Z";

			// The order in __args must follow "(Ljava/lang/String;Z)": slot 0 holds the key handle
			// and slot 1 the boolean. Swapping them would hand Java a boolean where it expects an
			// object reference.
			var __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_key);
			__args [1] = new JniArgumentValue (defaultValue);
			try {
				return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='SPUtils']/method[@name='getFloat' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getFloat", "(Ljava/lang/String;)F", "")]
		public unsafe float GetFloat (string? key)
		{
			// The suffix F in the signature is a Java float, so the result comes back through
			// InvokeAbstractSingleMethod as a C# float (System.Single).
			var native_key = global::Android.Runtime.JNIEnv.NewString (key);
			const string __id = "getFloat.(Ljava/lang/String;)F";

			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_key);
			try {
				return _members.InstanceMethods.InvokeAbstractSingleMethod (__id, this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='SPUtils']/method[@name='getFloat' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='float']]"
		[global::Android.Runtime.Register ("getFloat", "(Ljava/lang/String;F)F", "")]
		public unsafe float GetFloat (string? key, float defaultValue)
		{
			var native_key = global::Android.Runtime.JNIEnv.NewString (key);
			const string __id = "getFloat.(Ljava/lang/String;F)F";

			var __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_key);
			// JniArgumentValue has one constructor per primitive type, so the C# type of
			// defaultValue picks the JNI type, and that type has to agree with the F in the key.
			__args [1] = new JniArgumentValue (defaultValue);
			try {
				return _members.InstanceMethods.InvokeAbstractSingleMethod (__id, this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='SPUtils']/method[@name='getInstance' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("getInstance", "(I)Lcom/pelvizo/utilcode/util/SPUtils;", "")]
		public static unsafe global::Com.Pelvizo.Utilcode.Util.SPUtils? GetInstance (int mode)
		{
			// The static "(I)" overload sends mode as a 32-bit Java int with no check or mapping
			// here; what each value means is decided by the Java method.
			const string __id = "getInstance.(I)Lcom/pelvizo/utilcode/util/SPUtils;";

			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (mode);
			try {
				// No local reference is created for the int argument, so only the returned
				// reference needs handling, and GetObject takes that over.
				return global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.SPUtils> (_members.StaticMethods.InvokeObjectMethod (__id, __args).Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='SPUtils']/method[@name='getInstance' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getInstance", "(Ljava/lang/String;)Lcom/pelvizo/utilcode/util/SPUtils;", "")]
		public static unsafe global::Com.Pelvizo.Utilcode.Util.SPUtils? GetInstance (string? spName)
		{
			// spName is converted to a Java string before the call, and its local reference is
			// deleted in finally after GetObject has already wrapped the result.
			var native_spName = global::Android.Runtime.JNIEnv.NewString (spName);
			const string __id = "getInstance.(Ljava/lang/String;)Lcom/pelvizo/utilcode/util/SPUtils;";

			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_spName);
			try {
				// The returned reference is kept apart from the argument reference: finally
				// deletes only native_spName, while GetObject owns the result through
				// TransferLocalRef.
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.SPUtils> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_spName);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='SPUtils']/method[@name='getInstance' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int']]"
		[global::Android.Runtime.Register ("getInstance", "(Ljava/lang/String;I)Lcom/pelvizo/utilcode/util/SPUtils;", "")]
		public static unsafe global::Com.Pelvizo.Utilcode.Util.SPUtils? GetInstance (string? spName, int mode)
		{
			var native_spName = global::Android.Runtime.JNIEnv.NewString (spName);
			const string __id = "getInstance.(Ljava/lang/String;I)Lcom/pelvizo/utilcode/util/SPUtils;";

			// Two slots for "(Ljava/lang/String;I)": the name handle first, then mode, combining
			// the inputs of the two previous overloads.
			var __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_spName);
			__args [1] = new JniArgumentValue (mode);
			try {
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.SPUtils> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_spName);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='SPUtils']/method[@name='getInt' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getInt", "(Ljava/lang/String;)I", "")]
		public unsafe int GetInt (string? key)
		{
			var native_key = global::Android.Runtime.JNIEnv.NewString (key);
			const string __id = "getInt.(Ljava/lang/String;)I";

			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_key);
			try {
				return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='SPUtils']/method[@name='getInt' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int']]"
		[global::Android.Runtime.Register ("getInt", "(Ljava/lang/String;I)I", "")]
		public unsafe int GetInt (string? key, int defaultValue)
		{
			var native_key = global::Android.Runtime.JNIEnv.NewString (key);
			const string __id = "getInt.(Ljava/lang/String;I)I";

			var __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_key);
			// For example, GetInt("count", 5) sends the key handle in slot 0 and 5 in slot 1, and
			// whatever int the Java method returns is passed straight back.
			__args [1] = new JniArgumentValue (defaultValue);
			try {
				return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='SPUtils']/method[@name='getLong' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getLong", "(Ljava/lang/String;)J", "")]
		public unsafe long GetLong (string? key)
		{
			// J is the JNI letter for a 64-bit long, so the key uses getLong.(Ljava/lang/String;)J
			// and the result comes from InvokeAbstractInt64Method.
			var native_key = global::Android.Runtime.JNIEnv.NewString (key);
			const string __id = "getLong.(Ljava/lang/String;)J";

			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_key);
			try {
				return _members.InstanceMethods.InvokeAbstractInt64Method (__id, this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='SPUtils']/method[@name='getLong' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='long']]"
		[global::Android.Runtime.Register ("getLong", "(Ljava/lang/String;J)J", "")]
		public unsafe long GetLong (string? key, long defaultValue)
		{
			var native_key = global::Android.Runtime.JNIEnv.NewString (key);
			const string __id = "getLong.(Ljava/lang/String;J)J";

			var __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_key);
			// The argument is built from a long, so defaultValue keeps all 64 bits; a value such
			// as 5000000000, beyond the int range, reaches Java intact.
			__args [1] = new JniArgumentValue (defaultValue);
			try {
				return _members.InstanceMethods.InvokeAbstractInt64Method (__id, this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='SPUtils']/method[@name='getString' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getString", "(Ljava/lang/String;)Ljava/lang/String;", "")]
		public unsafe string? GetString (string? key)
		{
			// Unlike the primitive getters, this result is an object reference, so it comes back
			// as a JniObjectReference and has to be converted to a managed string.
			var native_key = global::Android.Runtime.JNIEnv.NewString (key);
			const string __id = "getString.(Ljava/lang/String;)Ljava/lang/String;";

			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_key);
			try {
				global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				// GetString copies the Java string into a C# string and, with TransferLocalRef,
				// releases the returned local reference, so only native_key is left for the
				// finally block.
				return global::Android.Runtime.JNIEnv.GetString (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='SPUtils']/method[@name='getString' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getString", "(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", "")]
		public unsafe string? GetString (string? key, string? defaultValue)
		{
			// Two local references are made here, one for the key and one for defaultValue, and
			// finally deletes both; any further string argument would need its own DeleteLocalRef
			// there in the same way.
			var native_key = global::Android.Runtime.JNIEnv.NewString (key);
			IntPtr native_defaultValue = global::Android.Runtime.JNIEnv.NewString (defaultValue);
			const string __id = "getString.(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;";

			var __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_key);
			__args [1] = new JniArgumentValue (native_defaultValue);
			try {
				global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Android.Runtime.JNIEnv.GetString (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_defaultValue);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='SPUtils']/method[@name='getStringSet' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getStringSet", "(Ljava/lang/String;)Ljava/util/Set;", "")]
		public unsafe global::System.Collections.Generic.ICollection<
#nullable enable
			string?>? GetStringSet (string? key)
#nullable restore
		{
			// The returned java.util.Set handle is turned into an ICollection of strings by
			// JavaSet.FromJniHandle, which also takes over its local reference.
			var native_key = global::Android.Runtime.JNIEnv.NewString (key);
			const string __id = "getStringSet.(Ljava/lang/String;)Ljava/util/Set;";

			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_key);
			try {
				global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Android.Runtime.JavaSet<
#nullable enable
				string?>.FromJniHandle (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='SPUtils']/method[@name='getStringSet' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.util.Set&lt;java.lang.String&gt;']]"
		[global::Android.Runtime.Register ("getStringSet", "(Ljava/lang/String;Ljava/util/Set;)Ljava/util/Set;", "")]
		public unsafe global::System.Collections.Generic.ICollection<
#nullable enable
			string?>? GetStringSet (string? key, global::System.Collections.Generic.ICollection<
#nullable restore
			string?>? defaultValue)
		{
			var native_key = global::Android.Runtime.JNIEnv.NewString (key);
			// The Java signature takes a java.util.Set, so the managed collection is first turned
			// into a Java set through ToLocalJniHandle; that is a local reference, and finally
			// deletes it.
			IntPtr native_defaultValue = global::Android.Runtime.JavaSet<string?>.ToLocalJniHandle (defaultValue);
			const string __id = "getStringSet.(Ljava/lang/String;Ljava/util/Set;)Ljava/util/Set;";

			var __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_key);
			__args [1] = new JniArgumentValue (native_defaultValue);
			try {
				global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Android.Runtime.JavaSet<
#nullable enable
				string?>.FromJniHandle (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_defaultValue);
				// KeepAlive keeps the managed defaultValue reachable until the Java call and the
				// reference cleanup have finished, so the garbage collector cannot reclaim it
				// while its Java counterpart is in use.
				global::System.GC.KeepAlive (defaultValue);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='SPUtils']/method[@name='put' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='boolean']]"
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;Z)V", "")]
		public unsafe void Put (string? key, bool value)
		{
			// The Put overloads map to Java put methods whose signatures differ by value type: Z
			// here, then F, I, String, Set and J below. The C# overload the compiler picks
			// therefore fixes which Java method runs.
			var native_key = global::Android.Runtime.JNIEnv.NewString (key);
			const string __id = "put.(Ljava/lang/String;Z)V";

			var __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_key);
			__args [1] = new JniArgumentValue (value);
			try {
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='SPUtils']/method[@name='put' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='boolean'] and parameter[3][@type='boolean']]"
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;ZZ)V", "")]
		public unsafe void Put (string? key, bool value, bool isCommit)
		{
			// The three-argument form adds isCommit as a trailing Java boolean, giving
			// "(Ljava/lang/String;ZZ)V"; the first Z is value and the second is isCommit, so their
			// slots must not be swapped.
			var native_key = global::Android.Runtime.JNIEnv.NewString (key);
			const string __id = "put.(Ljava/lang/String;ZZ)V";

			var __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue (native_key);
			__args [1] = new JniArgumentValue (value);
			__args [2] = new JniArgumentValue (isCommit);
			try {
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='SPUtils']/method[@name='put' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='float']]"
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;F)V", "")]
		public unsafe void Put (string? key, float value)
		{
			// A float value selects the F signature; the key is converted and released as in the
			// other overloads.
			var native_key = global::Android.Runtime.JNIEnv.NewString (key);
			const string __id = "put.(Ljava/lang/String;F)V";

			var __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_key);
			__args [1] = new JniArgumentValue (value);
			try {
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='SPUtils']/method[@name='put' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='float'] and parameter[3][@type='boolean']]"
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;FZ)V", "")]
		public unsafe void Put (string? key, float value, bool isCommit)
		{
			var native_key = global::Android.Runtime.JNIEnv.NewString (key);
			const string __id = "put.(Ljava/lang/String;FZ)V";

			var __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue (native_key);
			__args [1] = new JniArgumentValue (value);
			__args [2] = new JniArgumentValue (isCommit);
			try {
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='SPUtils']/method[@name='put' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int']]"
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;I)V", "")]
		public unsafe void Put (string? key, int value)
		{
			// Put(key, 3) picks this int overload and sends I, while Put(key, 3L) picks the long
			// overload below and sends J, so the C# type of the literal decides which Java method
			// is called.
			var native_key = global::Android.Runtime.JNIEnv.NewString (key);
			const string __id = "put.(Ljava/lang/String;I)V";

			var __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_key);
			__args [1] = new JniArgumentValue (value);
			try {
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='SPUtils']/method[@name='put' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int'] and parameter[3][@type='boolean']]"
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;IZ)V", "")]
		public unsafe void Put (string? key, int value, bool isCommit)
		{
			var native_key = global::Android.Runtime.JNIEnv.NewString (key);
			const string __id = "put.(Ljava/lang/String;IZ)V";

			var __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue (native_key);
			__args [1] = new JniArgumentValue (value);
			__args [2] = new JniArgumentValue (isCommit);
			try {
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='SPUtils']/method[@name='put' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		public unsafe void Put (string? key, string? value)
		{
			// Both key and value become Java strings, and finally releases both local references
			// after the call.
			var native_key = global::Android.Runtime.JNIEnv.NewString (key);
			IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
			const string __id = "put.(Ljava/lang/String;Ljava/lang/String;)V";

			var __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_key);
			__args [1] = new JniArgumentValue (native_value);
			try {
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='SPUtils']/method[@name='put' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='boolean']]"
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;Ljava/lang/String;Z)V", "")]
		public unsafe void Put (string? key, string? value, bool isCommit)
		{
			var native_key = global::Android.Runtime.JNIEnv.NewString (key);
			IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
			const string __id = "put.(Ljava/lang/String;Ljava/lang/String;Z)V";

			var __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue (native_key);
			__args [1] = new JniArgumentValue (native_value);
			__args [2] = new JniArgumentValue (isCommit);
			try {
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='SPUtils']/method[@name='put' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.util.Set&lt;java.lang.String&gt;']]"
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;Ljava/util/Set;)V", "")]
		public unsafe void Put (string? key, global::System.Collections.Generic.ICollection<
#nullable enable
			string?>? value)
#nullable restore
		{
			// The managed collection is converted to a Java set before the call; the signature
			// names only java.util.Set, and nothing here checks the elements beyond the
			// ICollection<string?> type.
			var native_key = global::Android.Runtime.JNIEnv.NewString (key);
			IntPtr native_value = global::Android.Runtime.JavaSet<string?>.ToLocalJniHandle (value);
			const string __id = "put.(Ljava/lang/String;Ljava/util/Set;)V";

			var __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_key);
			__args [1] = new JniArgumentValue (native_value);
			try {
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				// As in GetStringSet, value is kept alive until the call and the deletion of its
				// Java reference are complete.
				global::System.GC.KeepAlive (value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='SPUtils']/method[@name='put' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.util.Set&lt;java.lang.String&gt;'] and parameter[3][@type='boolean']]"
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;Ljava/util/Set;Z)V", "")]
		public unsafe void Put (string? key, global::System.Collections.Generic.ICollection<
#nullable enable
			string?>? value, bool isCommit)
#nullable restore
		{
			// Same as the previous overload, plus isCommit as a Java boolean in slot 2.
			var native_key = global::Android.Runtime.JNIEnv.NewString (key);
			IntPtr native_value = global::Android.Runtime.JavaSet<string?>.ToLocalJniHandle (value);
			const string __id = "put.(Ljava/lang/String;Ljava/util/Set;Z)V";

			var __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue (native_key);
			__args [1] = new JniArgumentValue (native_value);
			__args [2] = new JniArgumentValue (isCommit);
			try {
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				global::System.GC.KeepAlive (value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='SPUtils']/method[@name='put' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='long']]"
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;J)V", "")]
		public unsafe void Put (string? key, long value)
		{
			// J marks a 64-bit Java long; this overload and the next one pair with GetLong above.
			var native_key = global::Android.Runtime.JNIEnv.NewString (key);
			const string __id = "put.(Ljava/lang/String;J)V";

			var __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_key);
			__args [1] = new JniArgumentValue (value);
			try {
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='SPUtils']/method[@name='put' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='long'] and parameter[3][@type='boolean']]"
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;JZ)V", "")]
		public unsafe void Put (string? key, long value, bool isCommit)
		{
			var native_key = global::Android.Runtime.JNIEnv.NewString (key);
			const string __id = "put.(Ljava/lang/String;JZ)V";

			var __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue (native_key);
			__args [1] = new JniArgumentValue (value);
			__args [2] = new JniArgumentValue (isCommit);
			try {
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='SPUtils']/method[@name='remove' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("remove", "(Ljava/lang/String;)V", "")]
		public unsafe void Remove (string? key)
		{
			// Sends only the key; the removal, and what happens when the key is absent, is handled
			// by the Java method.
			var native_key = global::Android.Runtime.JNIEnv.NewString (key);
			const string __id = "remove.(Ljava/lang/String;)V";

			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_key);
			try {
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='SPUtils']/method[@name='remove' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='boolean']]"
		[global::Android.Runtime.Register ("remove", "(Ljava/lang/String;Z)V", "")]
		public unsafe void Remove (string? key, bool isCommit)
		{
			// Same as Remove(key), with isCommit added as a Java boolean in slot 1 under the key
			// "remove.(Ljava/lang/String;Z)V".
			var native_key = global::Android.Runtime.JNIEnv.NewString (key);
			const string __id = "remove.(Ljava/lang/String;Z)V";

			var __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_key);
			__args [1] = new JniArgumentValue (isCommit);
			try {
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
			}
		}
	}
}
