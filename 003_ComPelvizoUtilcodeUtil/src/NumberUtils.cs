/*
 * Exposes the static Java methods of com/pelvizo/utilcode/util/NumberUtils to managed code through
 * JNI: a DecimalFormat getter, a float-to-double conversion and a family of format overloads that
 * return strings. Each wrapper packs its arguments into a stack array in the order its JNI
 * signature lists them, invokes the static Java method through the shared _members table by its
 * name-plus-signature id, and converts the returned value into a managed object or string. No
 * results are kept between calls, so members can be called in any order. All formatting happens on
 * the Java side.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;
using Java.Lang;
using Java.Text;

namespace Com.Pelvizo.Utilcode.Util {

	/// <summary>
	/// DoNotGenerateAcw=true tells the Android build not to emit a Java callable wrapper, because
	/// this type binds an existing Java class instead of defining a new one.
	/// </summary>
	[global::Android.Runtime.Register ("com/pelvizo/utilcode/util/NumberUtils", DoNotGenerateAcw=true)]
	public sealed class NumberUtils : global::Java.Lang.Object {

		/// <summary>
		/// Holds the Java class name and the managed type, and is the single entry point for every
		/// static call below; each call looks up its Java method through this object by its id
		/// string.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/pelvizo/utilcode/util/NumberUtils", typeof (NumberUtils));

		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used only by the runtime to wrap an existing Java instance. With no public constructor
		/// and a sealed class, managed code cannot create instances and reaches everything through
		/// the static members.
		/// </summary>
		internal NumberUtils (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Each read calls the Java getter again, so store the result in a local when it is used
		/// repeatedly rather than reading the property in a loop.
		/// </summary>
		public static unsafe global::Java.Text.DecimalFormat SafeDecimalFormat {
			[Register ("getSafeDecimalFormat", "()Ljava/text/DecimalFormat;", "")]
			get {
				const string __id = "getSafeDecimalFormat.()Ljava/text/DecimalFormat;";
				try {
					JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					// GetObject wraps the returned reference as a DecimalFormat peer and, with
					// TransferLocalRef, takes ownership of the local reference so it is released
					// and not leaked into the JNI local table.
					return global::Java.Lang.Object.GetObject<global::Java.Text.DecimalFormat> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Signature (F)D takes a jfloat and returns a jdouble; both are primitives, so no
		/// references are created and nothing needs releasing afterwards.
		/// </summary>
		[Register ("float2Double", "(F)D", "")]
		public static unsafe double Float2Double (float value)
		{
			const string __id = "float2Double.(F)D";
			// The argument array lives on the stack only for this call; its length and slot order
			// must match the parameters in the signature string or the Java method receives wrong
			// values.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (value);
			var __rm = _members.StaticMethods.InvokeDoubleMethod (__id, __args);
			return __rm;
		}

		[Register ("format", "(DZI)Ljava/lang/String;", "")]
		public static unsafe string? Format (double value, bool isGrouping, int fractionDigits)
		{
			const string __id = "format.(DZI)Ljava/lang/String;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue (value);
			__args [1] = new JniArgumentValue (isGrouping);
			__args [2] = new JniArgumentValue (fractionDigits);
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		[Register ("format", "(DZIZ)Ljava/lang/String;", "")]
		public static unsafe string? Format (double value, bool isGrouping, int fractionDigits, bool isHalfUp)
		{
			const string __id = "format.(DZIZ)Ljava/lang/String;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [4];
			__args [0] = new JniArgumentValue (value);
			__args [1] = new JniArgumentValue (isGrouping);
			__args [2] = new JniArgumentValue (fractionDigits);
			__args [3] = new JniArgumentValue (isHalfUp);
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// The only double overload taking both grouping and a minimum integer digit count; the two
		/// int parameters are adjacent, so swapping minIntegerDigits and fractionDigits compiles
		/// but sends the values to the wrong Java parameters.
		/// </summary>
		[Register ("format", "(DZIIZ)Ljava/lang/String;", "")]
		public static unsafe string? Format (double value, bool isGrouping, int minIntegerDigits, int fractionDigits, bool isHalfUp)
		{
			const string __id = "format.(DZIIZ)Ljava/lang/String;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [5];
			__args [0] = new JniArgumentValue (value);
			__args [1] = new JniArgumentValue (isGrouping);
			__args [2] = new JniArgumentValue (minIntegerDigits);
			__args [3] = new JniArgumentValue (fractionDigits);
			__args [4] = new JniArgumentValue (isHalfUp);
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		[Register ("format", "(DI)Ljava/lang/String;", "")]
		public static unsafe string? Format (double value, int fractionDigits)
		{
			const string __id = "format.(DI)Ljava/lang/String;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (value);
			__args [1] = new JniArgumentValue (fractionDigits);
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		[Register ("format", "(DIZ)Ljava/lang/String;", "")]
		public static unsafe string? Format (double value, int fractionDigits, bool isHalfUp)
		{
			const string __id = "format.(DIZ)Ljava/lang/String;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue (value);
			__args [1] = new JniArgumentValue (fractionDigits);
			__args [2] = new JniArgumentValue (isHalfUp);
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		[Register ("format", "(DIIZ)Ljava/lang/String;", "")]
		public static unsafe string? Format (double value, int minIntegerDigits, int fractionDigits, bool isHalfUp)
		{
			const string __id = "format.(DIIZ)Ljava/lang/String;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [4];
			__args [0] = new JniArgumentValue (value);
			__args [1] = new JniArgumentValue (minIntegerDigits);
			__args [2] = new JniArgumentValue (fractionDigits);
			__args [3] = new JniArgumentValue (isHalfUp);
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Float overloads mirror the double ones with F in place of D. C# prefers these for
		/// integer arguments: Format(5, 2) converts 5 to float, since float converts implicitly to
		/// double but not back, so it calls "(FI)" and not "(DI)". Pass 5.0 or a double variable to
		/// reach the double overloads.
		/// </summary>
		[Register ("format", "(FZI)Ljava/lang/String;", "")]
		public static unsafe string? Format (float value, bool isGrouping, int fractionDigits)
		{
			const string __id = "format.(FZI)Ljava/lang/String;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue (value);
			__args [1] = new JniArgumentValue (isGrouping);
			__args [2] = new JniArgumentValue (fractionDigits);
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		[Register ("format", "(FZIZ)Ljava/lang/String;", "")]
		public static unsafe string? Format (float value, bool isGrouping, int fractionDigits, bool isHalfUp)
		{
			const string __id = "format.(FZIZ)Ljava/lang/String;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [4];
			__args [0] = new JniArgumentValue (value);
			__args [1] = new JniArgumentValue (isGrouping);
			__args [2] = new JniArgumentValue (fractionDigits);
			__args [3] = new JniArgumentValue (isHalfUp);
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		[Register ("format", "(FZIIZ)Ljava/lang/String;", "")]
		public static unsafe string? Format (float value, bool isGrouping, int minIntegerDigits, int fractionDigits, bool isHalfUp)
		{
			const string __id = "format.(FZIIZ)Ljava/lang/String;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [5];
			__args [0] = new JniArgumentValue (value);
			__args [1] = new JniArgumentValue (isGrouping);
			__args [2] = new JniArgumentValue (minIntegerDigits);
			__args [3] = new JniArgumentValue (fractionDigits);
			__args [4] = new JniArgumentValue (isHalfUp);
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		[Register ("format", "(FI)Ljava/lang/String;", "")]
		public static unsafe string? Format (float value, int fractionDigits)
		{
			const string __id = "format.(FI)Ljava/lang/String;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (value);
			__args [1] = new JniArgumentValue (fractionDigits);
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		[Register ("format", "(FIZ)Ljava/lang/String;", "")]
		public static unsafe string? Format (float value, int fractionDigits, bool isHalfUp)
		{
			const string __id = "format.(FIZ)Ljava/lang/String;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue (value);
			__args [1] = new JniArgumentValue (fractionDigits);
			__args [2] = new JniArgumentValue (isHalfUp);
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		[Register ("format", "(FIIZ)Ljava/lang/String;", "")]
		public static unsafe string? Format (float value, int minIntegerDigits, int fractionDigits, bool isHalfUp)
		{
			const string __id = "format.(FIIZ)Ljava/lang/String;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [4];
			__args [0] = new JniArgumentValue (value);
			__args [1] = new JniArgumentValue (minIntegerDigits);
			__args [2] = new JniArgumentValue (fractionDigits);
			__args [3] = new JniArgumentValue (isHalfUp);
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}
}
