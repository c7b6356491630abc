/*
 * Exposes a set of static string checks and transforms to .NET by forwarding every call through
 * JNI to same-named static methods on the registered Java class, so any matching logic runs on the
 * Java side. The methods that reach Java turn each managed argument into a JNI local reference and
 * pack those references into a stack-allocated argument array in the Java parameter order. They
 * then invoke the method through the shared _members table using a "name.(descriptor)return" key,
 * convert the result back, and delete their local references in a finally block. Overloads taking
 * string wrap the text in a Java.Lang.String and delegate to the ICharSequence overload. The only
 * shared state is the static readonly _members, built once and used by every call.
 */
using System;
using Java.Interop;

namespace Com.Pelvizo.Utilcode.Util {
	[global::Android.Runtime.Register ("com/pelvizo/utilcode/util/RegexUtils", DoNotGenerateAcw=true)]
	public sealed class RegexUtils : global::Java.Lang.Object {
		/// <summary>
		/// Raw JNI handle of the Java class that _members resolved; it is read from the same peer
		/// type as ThresholdClass, so both always report the same class.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the Java.Lang.Object base the member table, which is how base-class plumbing finds
		/// this class's Java type and method IDs instead of the base type's.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		/// <summary>
		/// Reports the Java class handle the base class uses as its dispatch threshold; it must
		/// match the class in _members, or base-class lookups would resolve against the wrong Java
		/// type.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed counterpart of ThresholdClass: the managed peer type _members was built with,
		/// typeof(RegexUtils), so base-class logic can tell this exact type from subclasses.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Single lookup table for the Java class and its static method IDs, keyed by the JNI class
		/// name and tied to this managed type; the descriptor strings passed to StaticMethods below
		/// are resolved against it, so a typo there fails only at call time.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members =  new global::Android.Runtime.XAPeerMembers ("com/pelvizo/utilcode/util/RegexUtils", typeof (RegexUtils));

		/// <summary>
		/// Only used to wrap an existing Java object handle; transfer says whether the new wrapper
		/// takes over that reference or copies it. With no public constructor, managed code never
		/// creates instances itself, and every operation is static.
		/// </summary>
		internal RegexUtils (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='RegexUtils']/method[@name='getMatches' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.CharSequence']]"
		[global::Android.Runtime.Register ("getMatches", "(Ljava/lang/String;Ljava/lang/CharSequence;)Ljava/util/List;", "")]
		public static unsafe global::System.Collections.Generic.IList<string>? GetMatches (string? regex, global::Java.Lang.ICharSequence? input)
		{
			// Regex goes over as a new Java string local reference; input goes through
			// CharSequence.ToLocalJniHandle because it is an interface that may be any Java char
			// sequence, not just a string.
			IntPtr native_regex = global::Android.Runtime.JNIEnv.NewString (regex);
			IntPtr native_input = global::Android.Runtime.CharSequence.ToLocalJniHandle (input);
			// Both handles are created before the try, so the finally below can delete them
			// whether the Java call returns or throws.
			try {
				// Slot order must follow the descriptor: slot 0 is the String (regex) and slot 1
				// the CharSequence (input). Swapping them would send the pattern as the text.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_regex);
				__args [1] = new JniArgumentValue (native_input);
				// The key splits into method name and JNI descriptor:
				// (Ljava/lang/String;Ljava/lang/CharSequence;) are the two parameter types and
				// Ljava/util/List; the return type; it must match the Java method exactly or the
				// lookup fails.
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("getMatches.(Ljava/lang/String;Ljava/lang/CharSequence;)Ljava/util/List;", __args);
				// TransferLocalRef hands the returned local reference to the list wrapper, which
				// takes over releasing it, so the result handle is not deleted in the finally
				// block.
				return global::Android.Runtime.JavaList<string>.FromJniHandle (__result.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				// Local references are limited per JNI frame, so each handle made above is
				// released here instead of waiting for the native frame to end.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_regex);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_input);
				// Keeps the managed input wrapper reachable until the Java call has finished, so
				// collection cannot release its Java object while the handle made from it is still
				// in use.
				global::System.GC.KeepAlive (input);
			}
		}

		/// <summary>
		/// Convenience overload: a null input stays null rather than becoming an empty Java string,
		/// so the Java method sees exactly what the caller passed.
		/// </summary>
		public static global::System.Collections.Generic.IList<string>? GetMatches (string? regex, string? input)
		{
			global::Java.Lang.String? jls_input = input == null ? null : new global::Java.Lang.String (input);
			var __ret = GetMatches (regex, (global::Java.Lang.ICharSequence?) jls_input);
			// Disposing releases the temporary Java string's reference right after the call
			// instead of leaving it to the collector; the returned list does not depend on this
			// wrapper.
			jls_input?.Dispose ();
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='RegexUtils']/method[@name='getReplaceAll' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getReplaceAll", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string? GetReplaceAll (string? input, string? regex, string? replacement)
		{
			// Note the argument order differs from GetMatches: here input comes first and regex
			// second, matching this method's Java descriptor rather than GetMatches's.
			IntPtr native_input = global::Android.Runtime.JNIEnv.NewString (input);
			IntPtr native_regex = global::Android.Runtime.JNIEnv.NewString (regex);
			IntPtr native_replacement = global::Android.Runtime.JNIEnv.NewString (replacement);
			try {
				// Three slots for input, regex and replacement; for example GetReplaceAll("a-b",
				// "-", "+") puts "a-b" in slot 0, "-" in slot 1 and "+" in slot 2.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_input);
				__args [1] = new JniArgumentValue (native_regex);
				__args [2] = new JniArgumentValue (native_replacement);
				// Descriptor (String, String, String) returning Ljava/lang/String;, so
				// InvokeObjectMethod is used and yields an object reference, not a primitive.
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("getReplaceAll.(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", __args);
				// GetString copies the Java string into a managed string and, with
				// TransferLocalRef, takes over the returned reference, leaving only the three
				// argument handles for the finally block.
				return global::Android.Runtime.JNIEnv.GetString (__result.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				// All three argument references are released in the same order they were created;
				// none of them is needed once the call has returned.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_input);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_regex);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_replacement);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='RegexUtils']/method[@name='getReplaceFirst' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getReplaceFirst", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string? GetReplaceFirst (string? input, string? regex, string? replacement)
		{
			// Same marshaling as GetReplaceAll with the same three-string parameter order; only
			// the Java method name in the lookup key differs.
			IntPtr native_input = global::Android.Runtime.JNIEnv.NewString (input);
			IntPtr native_regex = global::Android.Runtime.JNIEnv.NewString (regex);
			IntPtr native_replacement = global::Android.Runtime.JNIEnv.NewString (replacement);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_input);
				__args [1] = new JniArgumentValue (native_regex);
				__args [2] = new JniArgumentValue (native_replacement);
				// The key names getReplaceFirst, so which replacement the result reflects is
				// decided by that Java method, not by anything on this side.
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("getReplaceFirst.(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", __args);
				return global::Android.Runtime.JNIEnv.GetString (__result.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_input);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_regex);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_replacement);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='RegexUtils']/method[@name='getSplits' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getSplits", "(Ljava/lang/String;Ljava/lang/String;)[Ljava/lang/String;", "")]
		public static unsafe string[]? GetSplits (string? input, string? regex)
		{
			// Input first, regex second, as in the replacement methods and unlike GetMatches and
			// IsMatch, which take regex first.
			IntPtr native_input = global::Android.Runtime.JNIEnv.NewString (input);
			IntPtr native_regex = global::Android.Runtime.JNIEnv.NewString (regex);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_input);
				__args [1] = new JniArgumentValue (native_regex);
				// The descriptor's return type [Ljava/lang/String; is a Java String array, which
				// is why the result is read with GetArray instead of GetString.
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("getSplits.(Ljava/lang/String;Ljava/lang/String;)[Ljava/lang/String;", __args);
				// GetArray converts the Java array using typeof(string) as the element type and
				// takes over the returned reference; the cast gives the caller a typed string
				// array.
				return (string[]?) global::Android.Runtime.JNIEnv.GetArray (__result.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef, typeof (string));
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_input);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_regex);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='RegexUtils']/method[@name='isDate' and count(parameter)=1 and parameter[1][@type='java.lang.CharSequence']]"
		[global::Android.Runtime.Register ("isDate", "(Ljava/lang/CharSequence;)Z", "")]
		public static unsafe bool IsDate (global::Java.Lang.ICharSequence? input)
		{
			// A single CharSequence argument; as in every method here, the handle is made before
			// the try so the finally can always free it.
			IntPtr native_input = global::Android.Runtime.CharSequence.ToLocalJniHandle (input);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_input);
				// Boolean methods return a primitive through InvokeBooleanMethod, so there is no
				// result reference to take over or delete, only the argument handle.
				return _members.StaticMethods.InvokeBooleanMethod ("isDate.(Ljava/lang/CharSequence;)Z", __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_input);
				// Keeps input alive until the native call completes; without it the wrapper could
				// be collected while Java still reads the object behind native_input.
				global::System.GC.KeepAlive (input);
			}
		}

		/// <summary>
		/// String overload: builds a temporary Java string, calls the ICharSequence version, then
		/// disposes the temporary; null passes through as null.
		/// </summary>
		public static bool IsDate (string? input)
		{
			global::Java.Lang.String? jls_input = input == null ? null : new global::Java.Lang.String (input);
			var __ret = IsDate ((global::Java.Lang.ICharSequence?) jls_input);
			jls_input?.Dispose ();
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='RegexUtils']/method[@name='isEmail' and count(parameter)=1 and parameter[1][@type='java.lang.CharSequence']]"
		[global::Android.Runtime.Register ("isEmail", "(Ljava/lang/CharSequence;)Z", "")]
		public static unsafe bool IsEmail (global::Java.Lang.ICharSequence? input)
		{
			// Same one-argument pattern as IsDate; the only change is the method name in the
			// lookup key below.
			IntPtr native_input = global::Android.Runtime.CharSequence.ToLocalJniHandle (input);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_input);
				// The result is whatever the Java isEmail method returns for this char sequence;
				// nothing on the managed side inspects the text.
				return _members.StaticMethods.InvokeBooleanMethod ("isEmail.(Ljava/lang/CharSequence;)Z", __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_input);
				global::System.GC.KeepAlive (input);
			}
		}

		/// <summary>
		/// Wraps a non-null string in a temporary Java string and disposes it once the boolean has
		/// been obtained.
		/// </summary>
		public static bool IsEmail (string? input)
		{
			global::Java.Lang.String? jls_input = input == null ? null : new global::Java.Lang.String (input);
			var __ret = IsEmail ((global::Java.Lang.ICharSequence?) jls_input);
			jls_input?.Dispose ();
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='RegexUtils']/method[@name='isIDCard15' and count(parameter)=1 and parameter[1][@type='java.lang.CharSequence']]"
		[global::Android.Runtime.Register ("isIDCard15", "(Ljava/lang/CharSequence;)Z", "")]
		public static unsafe bool IsIDCard15 (global::Java.Lang.ICharSequence? input)
		{
			// Converts input to a local JNI handle, which the finally deletes after the Java call
			// returns or throws.
			IntPtr native_input = global::Android.Runtime.CharSequence.ToLocalJniHandle (input);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_input);
				// Lookup key names isIDCard15 with a single CharSequence parameter returning Z,
				// the JNI code for boolean.
				return _members.StaticMethods.InvokeBooleanMethod ("isIDCard15.(Ljava/lang/CharSequence;)Z", __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_input);
				global::System.GC.KeepAlive (input);
			}
		}

		/// <summary>
		/// Temporary Java string wrapper, released right after the delegated call has returned its
		/// boolean.
		/// </summary>
		public static bool IsIDCard15 (string? input)
		{
			global::Java.Lang.String? jls_input = input == null ? null : new global::Java.Lang.String (input);
			var __ret = IsIDCard15 ((global::Java.Lang.ICharSequence?) jls_input);
			jls_input?.Dispose ();
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='RegexUtils']/method[@name='isIDCard18' and count(parameter)=1 and parameter[1][@type='java.lang.CharSequence']]"
		[global::Android.Runtime.Register ("isIDCard18", "(Ljava/lang/CharSequence;)Z", "")]
		public static unsafe bool IsIDCard18 (global::Java.Lang.ICharSequence? input)
		{
			// One local reference for the input, owned by this method and freed in the finally
			// below.
			IntPtr native_input = global::Android.Runtime.CharSequence.ToLocalJniHandle (input);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_input);
				// Key for isIDCard18; it shares the one-argument descriptor with IsIDCard15, so
				// only the method name distinguishes the two lookups.
				return _members.StaticMethods.InvokeBooleanMethod ("isIDCard18.(Ljava/lang/CharSequence;)Z", __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_input);
				global::System.GC.KeepAlive (input);
			}
		}

		/// <summary>
		/// Null stays null; a non-null string is wrapped, passed on, and its Java reference
		/// released straight after.
		/// </summary>
		public static bool IsIDCard18 (string? input)
		{
			global::Java.Lang.String? jls_input = input == null ? null : new global::Java.Lang.String (input);
			var __ret = IsIDCard18 ((global::Java.Lang.ICharSequence?) jls_input);
			jls_input?.Dispose ();
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='RegexUtils']/method[@name='isIDCard18Exact' and count(parameter)=1 and parameter[1][@type='java.lang.CharSequence']]"
		[global::Android.Runtime.Register ("isIDCard18Exact", "(Ljava/lang/CharSequence;)Z", "")]
		public static unsafe bool IsIDCard18Exact (global::Java.Lang.ICharSequence? input)
		{
			// Same single-argument marshaling as the other checks; the handle must be created
			// before the try so cleanup can reach it.
			IntPtr native_input = global::Android.Runtime.CharSequence.ToLocalJniHandle (input);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_input);
				// Key for isIDCard18Exact, a separate Java method from isIDCard18 with an
				// identical descriptor; mixing up the names would call the other method without
				// any error.
				return _members.StaticMethods.InvokeBooleanMethod ("isIDCard18Exact.(Ljava/lang/CharSequence;)Z", __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_input);
				global::System.GC.KeepAlive (input);
			}
		}

		/// <summary>
		/// Wraps the string, delegates to the ICharSequence overload, then disposes the temporary
		/// Java string.
		/// </summary>
		public static bool IsIDCard18Exact (string? input)
		{
			global::Java.Lang.String? jls_input = input == null ? null : new global::Java.Lang.String (input);
			var __ret = IsIDCard18Exact ((global::Java.Lang.ICharSequence?) jls_input);
			jls_input?.Dispose ();
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='RegexUtils']/method[@name='isIP' and count(parameter)=1 and parameter[1][@type='java.lang.CharSequence']]"
		[global::Android.Runtime.Register ("isIP", "(Ljava/lang/CharSequence;)Z", "")]
		public static unsafe bool IsIP (global::Java.Lang.ICharSequence? input)
		{
			// Input becomes a JNI local reference that lives only for this call.
			IntPtr native_input = global::Android.Runtime.CharSequence.ToLocalJniHandle (input);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_input);
				// Calls the Java isIP method; the boolean comes back as a primitive, so no result
				// handle needs releasing.
				return _members.StaticMethods.InvokeBooleanMethod ("isIP.(Ljava/lang/CharSequence;)Z", __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_input);
				global::System.GC.KeepAlive (input);
			}
		}

		/// <summary>
		/// String convenience overload; the temporary wrapper is disposed once the result has been
		/// read.
		/// </summary>
		public static bool IsIP (string? input)
		{
			global::Java.Lang.String? jls_input = input == null ? null : new global::Java.Lang.String (input);
			var __ret = IsIP ((global::Java.Lang.ICharSequence?) jls_input);
			jls_input?.Dispose ();
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='RegexUtils']/method[@name='isMatch' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.CharSequence']]"
		[global::Android.Runtime.Register ("isMatch", "(Ljava/lang/String;Ljava/lang/CharSequence;)Z", "")]
		public static unsafe bool IsMatch (string? regex, global::Java.Lang.ICharSequence? input)
		{
			// Regex first, then input, mirroring GetMatches; the two handles come from different
			// converters because regex is a plain string and input a CharSequence.
			IntPtr native_regex = global::Android.Runtime.JNIEnv.NewString (regex);
			IntPtr native_input = global::Android.Runtime.CharSequence.ToLocalJniHandle (input);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_regex);
				__args [1] = new JniArgumentValue (native_input);
				// Descriptor (String, CharSequence) returning Z; slot order above must stay regex
				// then input to match it.
				return _members.StaticMethods.InvokeBooleanMethod ("isMatch.(Ljava/lang/String;Ljava/lang/CharSequence;)Z", __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_regex);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_input);
				// Only input needs KeepAlive: regex is a managed string whose Java copy is owned
				// entirely by native_regex.
				global::System.GC.KeepAlive (input);
			}
		}

		/// <summary>
		/// Wraps only input; regex is already a string, and the Java string built from it is made
		/// and freed inside the other overload.
		/// </summary>
		public static bool IsMatch (string? regex, string? input)
		{
			global::Java.Lang.String? jls_input = input == null ? null : new global::Java.Lang.String (input);
			var __ret = IsMatch (regex, (global::Java.Lang.ICharSequence?) jls_input);
			jls_input?.Dispose ();
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='RegexUtils']/method[@name='isMobileExact' and count(parameter)=1 and parameter[1][@type='java.lang.CharSequence']]"
		[global::Android.Runtime.Register ("isMobileExact", "(Ljava/lang/CharSequence;)Z", "")]
		public static unsafe bool IsMobileExact (global::Java.Lang.ICharSequence? input)
		{
			// Single-argument overload; the two-argument IsMobileExact below is a separate Java
			// method with its own descriptor.
			IntPtr native_input = global::Android.Runtime.CharSequence.ToLocalJniHandle (input);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_input);
				// The key includes the descriptor, which is what lets the runtime tell this
				// overload apart from the List-taking isMobileExact of the same name.
				return _members.StaticMethods.InvokeBooleanMethod ("isMobileExact.(Ljava/lang/CharSequence;)Z", __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_input);
				global::System.GC.KeepAlive (input);
			}
		}

		/// <summary>
		/// Wraps a non-null string and delegates to the one-argument ICharSequence overload.
		/// </summary>
		public static bool IsMobileExact (string? input)
		{
			global::Java.Lang.String? jls_input = input == null ? null : new global::Java.Lang.String (input);
			var __ret = IsMobileExact ((global::Java.Lang.ICharSequence?) jls_input);
			jls_input?.Dispose ();
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='RegexUtils']/method[@name='isMobileExact' and count(parameter)=2 and parameter[1][@type='java.lang.CharSequence'] and parameter[2][@type='java.util.List']]"
		[global::Android.Runtime.Register ("isMobileExact", "(Ljava/lang/CharSequence;Ljava/util/List;)Z", "")]
		public static unsafe bool IsMobileExact (global::Java.Lang.ICharSequence? input, global::System.Collections.Generic.IList<string>? newSegments)
		{
			// Besides the input, the managed list is turned into a Java List local reference so
			// the Java method receives a java.util.List as its descriptor requires.
			IntPtr native_input = global::Android.Runtime.CharSequence.ToLocalJniHandle (input);
			IntPtr native_newSegments = global::Android.Runtime.JavaList<string>.ToLocalJniHandle (newSegments);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_input);
				__args [1] = new JniArgumentValue (native_newSegments);
				// Descriptor (CharSequence, List) returning Z; slot 0 is input and slot 1 the
				// list, matching the parameter order.
				return _members.StaticMethods.InvokeBooleanMethod ("isMobileExact.(Ljava/lang/CharSequence;Ljava/util/List;)Z", __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_input);
				// Both argument references are deleted here, including the one for the Java List
				// built from newSegments.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_newSegments);
				global::System.GC.KeepAlive (input);
				// Both managed arguments are kept alive through the call, since each backs a
				// handle that Java may still be reading.
				global::System.GC.KeepAlive (newSegments);
			}
		}

		/// <summary>
		/// Wraps only input; newSegments passes through unchanged and is converted inside the
		/// overload above.
		/// </summary>
		public static bool IsMobileExact (string? input, global::System.Collections.Generic.IList<string>? newSegments)
		{
			global::Java.Lang.String? jls_input = input == null ? null : new global::Java.Lang.String (input);
			var __ret = IsMobileExact ((global::Java.Lang.ICharSequence?) jls_input, newSegments);
			jls_input?.Dispose ();
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='RegexUtils']/method[@name='isMobileSimple' and count(parameter)=1 and parameter[1][@type='java.lang.CharSequence']]"
		[global::Android.Runtime.Register ("isMobileSimple", "(Ljava/lang/CharSequence;)Z", "")]
		public static unsafe bool IsMobileSimple (global::Java.Lang.ICharSequence? input)
		{
			// Input handle for the simple mobile check; freed in the finally whether or not the
			// call throws.
			IntPtr native_input = global::Android.Runtime.CharSequence.ToLocalJniHandle (input);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_input);
				// Key for isMobileSimple, a different Java method from isMobileExact despite
				// sharing the single-CharSequence descriptor.
				return _members.StaticMethods.InvokeBooleanMethod ("isMobileSimple.(Ljava/lang/CharSequence;)Z", __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_input);
				global::System.GC.KeepAlive (input);
			}
		}

		/// <summary>
		/// Temporary Java string for the input, disposed after the delegated call returns.
		/// </summary>
		public static bool IsMobileSimple (string? input)
		{
			global::Java.Lang.String? jls_input = input == null ? null : new global::Java.Lang.String (input);
			var __ret = IsMobileSimple ((global::Java.Lang.ICharSequence?) jls_input);
			jls_input?.Dispose ();
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='RegexUtils']/method[@name='isTel' and count(parameter)=1 and parameter[1][@type='java.lang.CharSequence']]"
		[global::Android.Runtime.Register ("isTel", "(Ljava/lang/CharSequence;)Z", "")]
		public static unsafe bool IsTel (global::Java.Lang.ICharSequence? input)
		{
			// One local reference, created before the try so the finally can delete it.
			IntPtr native_input = global::Android.Runtime.CharSequence.ToLocalJniHandle (input);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_input);
				// Returns the primitive boolean from Java isTel; no result reference is involved.
				return _members.StaticMethods.InvokeBooleanMethod ("isTel.(Ljava/lang/CharSequence;)Z", __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_input);
				global::System.GC.KeepAlive (input);
			}
		}

		/// <summary>
		/// String overload following the same wrap, delegate and dispose sequence as the other
		/// checks.
		/// </summary>
		public static bool IsTel (string? input)
		{
			global::Java.Lang.String? jls_input = input == null ? null : new global::Java.Lang.String (input);
			var __ret = IsTel ((global::Java.Lang.ICharSequence?) jls_input);
			jls_input?.Dispose ();
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='RegexUtils']/method[@name='isURL' and count(parameter)=1 and parameter[1][@type='java.lang.CharSequence']]"
		[global::Android.Runtime.Register ("isURL", "(Ljava/lang/CharSequence;)Z", "")]
		public static unsafe bool IsURL (global::Java.Lang.ICharSequence? input)
		{
			// Converts the input for the Java isURL call; the reference is freed after the call.
			IntPtr native_input = global::Android.Runtime.CharSequence.ToLocalJniHandle (input);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_input);
				// Descriptor (CharSequence) returning Z; the managed side adds no checks of its
				// own before or after the call.
				return _members.StaticMethods.InvokeBooleanMethod ("isURL.(Ljava/lang/CharSequence;)Z", __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_input);
				global::System.GC.KeepAlive (input);
			}
		}

		/// <summary>
		/// Null input is passed on as null; otherwise a temporary Java string is used and disposed.
		/// </summary>
		public static bool IsURL (string? input)
		{
			global::Java.Lang.String? jls_input = input == null ? null : new global::Java.Lang.String (input);
			var __ret = IsURL ((global::Java.Lang.ICharSequence?) jls_input);
			jls_input?.Dispose ();
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='RegexUtils']/method[@name='isUsername' and count(parameter)=1 and parameter[1][@type='java.lang.CharSequence']]"
		[global::Android.Runtime.Register ("isUsername", "(Ljava/lang/CharSequence;)Z", "")]
		public static unsafe bool IsUsername (global::Java.Lang.ICharSequence? input)
		{
			// Single input handle, owned by this method and deleted in the finally.
			IntPtr native_input = global::Android.Runtime.CharSequence.ToLocalJniHandle (input);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_input);
				// Calls Java isUsername and returns its boolean result as is.
				return _members.StaticMethods.InvokeBooleanMethod ("isUsername.(Ljava/lang/CharSequence;)Z", __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_input);
				global::System.GC.KeepAlive (input);
			}
		}

		/// <summary>
		/// Wraps the string, delegates, then releases the temporary Java string.
		/// </summary>
		public static bool IsUsername (string? input)
		{
			global::Java.Lang.String? jls_input = input == null ? null : new global::Java.Lang.String (input);
			var __ret = IsUsername ((global::Java.Lang.ICharSequence?) jls_input);
			jls_input?.Dispose ();
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='RegexUtils']/method[@name='isZh' and count(parameter)=1 and parameter[1][@type='java.lang.CharSequence']]"
		[global::Android.Runtime.Register ("isZh", "(Ljava/lang/CharSequence;)Z", "")]
		public static unsafe bool IsZh (global::Java.Lang.ICharSequence? input)
		{
			// Input converted to a local JNI reference for the last of the single-argument checks.
			IntPtr native_input = global::Android.Runtime.CharSequence.ToLocalJniHandle (input);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_input);
				// Key for isZh with the shared one-CharSequence boolean descriptor; only the name
				// separates it from the other checks.
				return _members.StaticMethods.InvokeBooleanMethod ("isZh.(Ljava/lang/CharSequence;)Z", __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_input);
				global::System.GC.KeepAlive (input);
			}
		}

		/// <summary>
		/// Same string overload pattern as the rest: wrap, call the ICharSequence version, dispose,
		/// return.
		/// </summary>
		public static bool IsZh (string? input)
		{
			global::Java.Lang.String? jls_input = input == null ? null : new global::Java.Lang.String (input);
			var __ret = IsZh ((global::Java.Lang.ICharSequence?) jls_input);
			jls_input?.Dispose ();
			return __ret;
		}

	}
}
