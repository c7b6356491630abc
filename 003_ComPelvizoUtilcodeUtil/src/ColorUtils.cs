/*
 * Exposes the static methods of the Java class com/pelvizo/utilcode/util/ColorUtils to C#. Every
 * wrapper follows the same path: it packs its arguments into a stack-allocated JniArgumentValue
 * array, names the Java method by "name.signature", and calls it through the shared _members
 * table. It then returns the int or bool result directly, or turns a returned Java string into a
 * .NET string. No instance state is involved, and no call order is required beyond the static
 * _members field being initialised, which happens before any member runs.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Pelvizo.Utilcode.Util {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ColorUtils']"
	[global::Android.Runtime.Register ("com/pelvizo/utilcode/util/ColorUtils", DoNotGenerateAcw=true)]
	public sealed class ColorUtils : global::Java.Lang.Object {
		/// <summary>
		/// Single lookup table for this class, shared by every wrapper below; it resolves and
		/// caches the Java class and method IDs from the "name.signature" strings each wrapper
		/// passes.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/pelvizo/utilcode/util/ColorUtils", typeof (ColorUtils));

		internal static new IntPtr class_ref {
			// Raw JNI handle of the Java class, read from the same peer type that ThresholdClass
			// returns.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Hands the base Java.Lang.Object the same member table the static wrappers use, so
			// instance-level JNI lookups also target ColorUtils.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// Together with ThresholdType, tells the base class which Java class and managed type
			// this peer corresponds to.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The only declared constructor, and it is internal, so callers never instantiate the
		/// class; it only wraps an existing Java reference, with transfer deciding who owns that
		/// handle.
		/// </summary>
		internal ColorUtils (IntPtr javaReference, JniHandleOwnership transfer)
 : base (javaReference, transfer)
		{
		}

		public static unsafe int RandomColor {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ColorUtils']/method[@name='getRandomColor' and count(parameter)=0]"
			[Register ("getRandomColor", "()I", "")]
			get {
				// Calls the zero-argument Java overload "()I"; the null argument array is passed
				// because there are no parameters. The overload with a boolean is GetRandomColor
				// below.
				return _members.StaticMethods.InvokeInt32Method ("getRandomColor.()I", null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ColorUtils']/method[@name='getColor' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("getColor", "(I)I", "")]
		public static unsafe int GetColor (int id)
		{
			const string __id = "getColor.(I)I";
			// stackalloc keeps the argument buffer off the managed heap; it is freed when the
			// method returns, which is safe because the Java call completes before then.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (id);
			// The Java int comes back as a C# int unchanged, so no conversion or handle cleanup is
			// needed.
			var __rm = _members.StaticMethods.InvokeInt32Method (__id, __args);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ColorUtils']/method[@name='getRandomColor' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("getRandomColor", "(Z)I", "")]
		public static unsafe int GetRandomColor (bool supportAlpha)
		{
			const string __id = "getRandomColor.(Z)I";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// The C# bool is sent as a JNI boolean, matching the Z in the descriptor.
			__args [0] = new JniArgumentValue (supportAlpha);
			var __rm = _members.StaticMethods.InvokeInt32Method (__id, __args);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ColorUtils']/method[@name='int2ArgbString' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("int2ArgbString", "(I)Ljava/lang/String;", "")]
		public static unsafe string Int2ArgbString (int colorInt)
		{
			const string __id = "int2ArgbString.(I)Ljava/lang/String;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (colorInt);
			// An object-returning call yields a local JNI reference to a java.lang.String, not a
			// managed string.
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			// TransferLocalRef makes GetString release the local reference after copying the text,
			// so no separate DeleteLocalRef is needed here, unlike in String2Int.
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ColorUtils']/method[@name='int2RgbString' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("int2RgbString", "(I)Ljava/lang/String;", "")]
		public static unsafe string Int2RgbString (int colorInt)
		{
			const string __id = "int2RgbString.(I)Ljava/lang/String;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (colorInt);
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			// Same conversion as Int2ArgbString: the string's characters are copied and its local
			// reference is released.
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ColorUtils']/method[@name='isLightColor' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("isLightColor", "(I)Z", "")]
		public static unsafe bool IsLightColor (int color)
		{
			const string __id = "isLightColor.(I)Z";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (color);
			// The JNI boolean result is returned as a C# bool.
			var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, __args);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ColorUtils']/method[@name='setAlphaComponent' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='float']]"
		[Register ("setAlphaComponent", "(IF)I", "")]
		public static unsafe int SetAlphaComponent (int color, float alpha)
		{
			const string __id = "setAlphaComponent.(IF)I";
			// Two slots, in the order of the descriptor (IF): color first, then alpha.
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (color);
			__args [1] = new JniArgumentValue (alpha);
			var __rm = _members.StaticMethods.InvokeInt32Method (__id, __args);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ColorUtils']/method[@name='setAlphaComponent' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
		[Register ("setAlphaComponent", "(II)I", "")]
		public static unsafe int SetAlphaComponent (int color, int alpha)
		{
			const string __id = "setAlphaComponent.(II)I";
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (color);
			// Same layout as the float version, but alpha is a JNI int. A literal such as 1
			// selects this overload and 1f selects the other one, so the two calls reach different
			// Java methods.
			__args [1] = new JniArgumentValue (alpha);
			var __rm = _members.StaticMethods.InvokeInt32Method (__id, __args);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ColorUtils']/method[@name='setBlueComponent' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='float']]"
		[Register ("setBlueComponent", "(IF)I", "")]
		public static unsafe int SetBlueComponent (int color, float blue)
		{
			const string __id = "setBlueComponent.(IF)I";
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (color);
			// The blue value goes as a float, matching the F in (IF)I; the int overload below
			// differs only in this slot's type.
			__args [1] = new JniArgumentValue (blue);
			var __rm = _members.StaticMethods.InvokeInt32Method (__id, __args);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ColorUtils']/method[@name='setBlueComponent' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
		[Register ("setBlueComponent", "(II)I", "")]
		public static unsafe int SetBlueComponent (int color, int blue)
		{
			const string __id = "setBlueComponent.(II)I";
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (color);
			// Int blue value, matching (II)I. The choice between the two SetBlueComponent
			// overloads is made by the C# argument type.
			__args [1] = new JniArgumentValue (blue);
			var __rm = _members.StaticMethods.InvokeInt32Method (__id, __args);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ColorUtils']/method[@name='setGreenComponent' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='float']]"
		[Register ("setGreenComponent", "(IF)I", "")]
		public static unsafe int SetGreenComponent (int color, float green)
		{
			const string __id = "setGreenComponent.(IF)I";
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (color);
			// The float green value fills the second slot for (IF)I.
			__args [1] = new JniArgumentValue (green);
			var __rm = _members.StaticMethods.InvokeInt32Method (__id, __args);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ColorUtils']/method[@name='setGreenComponent' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
		[Register ("setGreenComponent", "(II)I", "")]
		public static unsafe int SetGreenComponent (int color, int green)
		{
			const string __id = "setGreenComponent.(II)I";
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (color);
			// The int green value fills the second slot for (II)I.
			__args [1] = new JniArgumentValue (green);
			var __rm = _members.StaticMethods.InvokeInt32Method (__id, __args);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ColorUtils']/method[@name='setRedComponent' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='float']]"
		[Register ("setRedComponent", "(IF)I", "")]
		public static unsafe int SetRedComponent (int color, float red)
		{
			const string __id = "setRedComponent.(IF)I";
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (color);
			// The float red value fills the second slot for (IF)I.
			__args [1] = new JniArgumentValue (red);
			var __rm = _members.StaticMethods.InvokeInt32Method (__id, __args);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ColorUtils']/method[@name='setRedComponent' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
		[Register ("setRedComponent", "(II)I", "")]
		public static unsafe int SetRedComponent (int color, int red)
		{
			const string __id = "setRedComponent.(II)I";
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (color);
			// The int red value fills the second slot for (II)I.
			__args [1] = new JniArgumentValue (red);
			var __rm = _members.StaticMethods.InvokeInt32Method (__id, __args);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ColorUtils']/method[@name='string2Int' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("string2Int", "(Ljava/lang/String;)I", "")]
		public static unsafe int String2Int (string colorString)
		{
			const string __id = "string2Int.(Ljava/lang/String;)I";
			// Copies the .NET string into a new Java string and gets a local reference that this
			// method owns and must delete.
			IntPtr native_colorString = JNIEnv.NewString (colorString);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Passes the Java string's handle, not the .NET string, since the descriptor
				// expects Ljava/lang/String;.
				__args [0] = new JniArgumentValue (native_colorString);
				// If the Java method throws, the finally block still runs before the exception
				// propagates.
				var __rm = _members.StaticMethods.InvokeInt32Method (__id, __args);
				return __rm;
			} finally {
				// Releases the local reference from NewString on both normal return and exception;
				// without it, repeated calls in one native frame would accumulate local
				// references.
				JNIEnv.DeleteLocalRef (native_colorString);
			}
		}
	}
}
