/*
 * Bridges managed code to static array helpers on a Java class by passing each call through JNI.
 * Methods that take a typed array copy it into a new Java array held by a local reference. They
 * pack the arguments into a stack-allocated JniArgumentValue block in descriptor order and call
 * the Java method through _members.StaticMethods, keyed by its name plus descriptor. A finally
 * block then copies the Java array back into the managed one and deletes the local reference.
 * Results come back either as a primitive returned directly, or as a Java array reference that
 * GetArray turns into a managed array. IsEmpty and IsSameLength skip the array copy and pass
 * object handles as they are.
 */
using System;
using Java.Interop;

namespace Com.Pelvizo.Utilcode.Util;

public partial class ArrayUtils : global::Java.Lang.Object {
	/// <summary>
	/// Register binds IndexOf to the Java method indexOf with descriptor ([SS)I: a short array and
	/// a short in, an int out. The same name and descriptor, joined by a dot, form the key passed
	/// to InvokeInt32Method, so the attribute and the key must change together.
	/// </summary>
	[global::Android.Runtime.Register ("indexOf", "([SS)I", "")]
	public static unsafe int IndexOf (short[]? array, short valueToFind)
	{
	// Copies the managed elements into a new Java short[] reachable only through this local
	// reference. Anything the Java side writes into it reaches the managed array only when
	// CopyArray runs in finally.
	var native_array = global::Android.Runtime.JNIEnv.NewArray (array);
	try {
		// One slot per parameter in the descriptor, in the same order, because the Java side reads
		// the values by position. The buffer lives on this stack frame, so it is valid only during
		// this call.
		JniArgumentValue* __args = stackalloc JniArgumentValue [2];
		__args [0] = new JniArgumentValue (native_array);
		__args [1] = new JniArgumentValue (valueToFind);
		// The int the Java method returns is passed through unchanged; nothing here checks its
		// range.
		var __rm = _members.StaticMethods.InvokeInt32Method ("indexOf.([SS)I", __args);
		return __rm;
	} finally {
				// When array is null, nothing is copied back or deleted. CopyArray must come
				// before DeleteLocalRef, because the handle cannot be used once it is deleted.
				// Since this sits in finally, the copy-back and release also run when the Java
				// call throws.
				if (array is not null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_array, array);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_array);
		}
		// Keeps the managed array reachable until the call and the copy-back have both finished.
		GC.KeepAlive (array);
	}
	}

	[global::Android.Runtime.Register ("indexOf", "([SSI)I", "")]
	public static unsafe int IndexOf (short[]? array, short valueToFind, int startIndex)
	{
	var native_array = global::Android.Runtime.JNIEnv.NewArray (array);
	try {
		JniArgumentValue* __args = stackalloc JniArgumentValue [3];
		__args [0] = new JniArgumentValue (native_array);
		__args [1] = new JniArgumentValue (valueToFind);
		// startIndex goes to Java as it is; any clamping or range check is left to the Java
		// method.
		__args [2] = new JniArgumentValue (startIndex);
		var __rm = _members.StaticMethods.InvokeInt32Method ("indexOf.([SSI)I", __args);
		return __rm;
	} finally {
				if (array is not null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_array, array);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_array);
		}
		GC.KeepAlive (array);
	}
	}

	/// <summary>
	/// The descriptor takes java/lang/Object, so any Java object can be passed, not only arrays. No
	/// elements are copied; only the handle crosses.
	/// </summary>
	[global::Android.Runtime.Register ("isEmpty", "(Ljava/lang/Object;)Z", "")]
	public static unsafe bool IsEmpty (global::Java.Lang.Object? array)
	{
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null argument becomes IntPtr.Zero, which JNI receives as Java null. Otherwise the
			// wrapper's existing Handle is passed directly.
			__args [0] = new JniArgumentValue ((array == null) ? IntPtr.Zero : ((global::Java.Lang.Object) array).Handle);
			var __rm = _members.StaticMethods.InvokeBooleanMethod ("isEmpty.(Ljava/lang/Object;)Z", __args);
			return __rm;
		} finally {
			// Holds the wrapper until after the call, so it cannot be collected and release its
			// handle while Java still uses it.
			GC.KeepAlive (array);
		}
	}

	/// <summary>
	/// Both arguments cross as plain object handles, each null mapping to Java null. The boolean
	/// returned is whatever the Java method gives back.
	/// </summary>
	[global::Android.Runtime.Register ("isSameLength", "(Ljava/lang/Object;Ljava/lang/Object;)Z", "")]
	public static unsafe bool IsSameLength (global::Java.Lang.Object? array1, global::Java.Lang.Object? array2)
	{
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue ((array1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) array1).Handle);
			__args [1] = new JniArgumentValue ((array2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) array2).Handle);
			var __rm = _members.StaticMethods.InvokeBooleanMethod ("isSameLength.(Ljava/lang/Object;Ljava/lang/Object;)Z", __args);
			return __rm;
		} finally {
			GC.KeepAlive (array1);
			GC.KeepAlive (array2);
		}
	}

	/// <summary>
	/// Z is Java boolean, so bool[] becomes a Java boolean[]. This overload passes no start
	/// position.
	/// </summary>
	[global::Android.Runtime.Register ("lastIndexOf", "([ZZ)I", "")]
	public static unsafe int LastIndexOf (bool[]? array, bool valueToFind)
	{
	var native_array = global::Android.Runtime.JNIEnv.NewArray (array);
	try {
		JniArgumentValue* __args = stackalloc JniArgumentValue [2];
		__args [0] = new JniArgumentValue (native_array);
		__args [1] = new JniArgumentValue (valueToFind);
		var __rm = _members.StaticMethods.InvokeInt32Method ("lastIndexOf.([ZZ)I", __args);
		return __rm;
	} finally {
				if (array is not null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_array, array);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_array);
		}
		GC.KeepAlive (array);
	}
	}

	/// <summary>
	/// Adds an int startIndex after the value, matching ([ZZI)I.
	/// </summary>
	[global::Android.Runtime.Register ("lastIndexOf", "([ZZI)I", "")]
	public static unsafe int LastIndexOf (bool[]? array, bool valueToFind, int startIndex)
	{
	var native_array = global::Android.Runtime.JNIEnv.NewArray (array);
	try {
		JniArgumentValue* __args = stackalloc JniArgumentValue [3];
		__args [0] = new JniArgumentValue (native_array);
		__args [1] = new JniArgumentValue (valueToFind);
		__args [2] = new JniArgumentValue (startIndex);
		var __rm = _members.StaticMethods.InvokeInt32Method ("lastIndexOf.([ZZI)I", __args);
		return __rm;
	} finally {
				if (array is not null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_array, array);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_array);
		}
		GC.KeepAlive (array);
	}
	}

	/// <summary>
	/// Java bytes are signed, so the array is byte[] but the value to find is an sbyte; the bits
	/// cross unchanged. Example: managed byte 200 sits in the Java array as -56, so finding it
	/// needs valueToFind = unchecked((sbyte)200), which is -56.
	/// </summary>
	[global::Android.Runtime.Register ("lastIndexOf", "([BB)I", "")]
	public static unsafe int LastIndexOf (byte[]? array, sbyte valueToFind)
	{
	// byte[] elements are copied bit for bit into a Java byte[]; the copy-back in finally restores
	// the same unsigned values.
	var native_array = global::Android.Runtime.JNIEnv.NewArray (array);
	try {
		JniArgumentValue* __args = stackalloc JniArgumentValue [2];
		__args [0] = new JniArgumentValue (native_array);
		__args [1] = new JniArgumentValue (valueToFind);
		var __rm = _members.StaticMethods.InvokeInt32Method ("lastIndexOf.([BB)I", __args);
		return __rm;
	} finally {
				if (array is not null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_array, array);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_array);
		}
		GC.KeepAlive (array);
	}
	}

	/// <summary>
	/// Same signed-byte rule as above, with startIndex as a third int slot.
	/// </summary>
	[global::Android.Runtime.Register ("lastIndexOf", "([BBI)I", "")]
	public static unsafe int LastIndexOf (byte[]? array, sbyte valueToFind, int startIndex)
	{
	var native_array = global::Android.Runtime.JNIEnv.NewArray (array);
	try {
		JniArgumentValue* __args = stackalloc JniArgumentValue [3];
		__args [0] = new JniArgumentValue (native_array);
		__args [1] = new JniArgumentValue (valueToFind);
		__args [2] = new JniArgumentValue (startIndex);
		var __rm = _members.StaticMethods.InvokeInt32Method ("lastIndexOf.([BBI)I", __args);
		return __rm;
	} finally {
				if (array is not null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_array, array);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_array);
		}
		GC.KeepAlive (array);
	}
	}

	/// <summary>
	/// C# char and Java char are both 16-bit units, so both the elements and the value cross
	/// without conversion.
	/// </summary>
	[global::Android.Runtime.Register ("lastIndexOf", "([CC)I", "")]
	public static unsafe int LastIndexOf (char[]? array, char valueToFind)
	{
	var native_array = global::Android.Runtime.JNIEnv.NewArray (array);
	try {
		JniArgumentValue* __args = stackalloc JniArgumentValue [2];
		__args [0] = new JniArgumentValue (native_array);
		__args [1] = new JniArgumentValue (valueToFind);
		var __rm = _members.StaticMethods.InvokeInt32Method ("lastIndexOf.([CC)I", __args);
		return __rm;
	} finally {
				if (array is not null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_array, array);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_array);
		}
		GC.KeepAlive (array);
	}
	}

	[global::Android.Runtime.Register ("lastIndexOf", "([CCI)I", "")]
	public static unsafe int LastIndexOf (char[]? array, char valueToFind, int startIndex)
	{
	var native_array = global::Android.Runtime.JNIEnv.NewArray (array);
	try {
		JniArgumentValue* __args = stackalloc JniArgumentValue [3];
		__args [0] = new JniArgumentValue (native_array);
		__args [1] = new JniArgumentValue (valueToFind);
		__args [2] = new JniArgumentValue (startIndex);
		var __rm = _members.StaticMethods.InvokeInt32Method ("lastIndexOf.([CCI)I", __args);
		return __rm;
	} finally {
				if (array is not null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_array, array);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_array);
		}
		GC.KeepAlive (array);
	}
	}

	/// <summary>
	/// D is Java double. This overload sends only the array and the value.
	/// </summary>
	[global::Android.Runtime.Register ("lastIndexOf", "([DD)I", "")]
	public static unsafe int LastIndexOf (double[]? array, double valueToFind)
	{
	var native_array = global::Android.Runtime.JNIEnv.NewArray (array);
	try {
		JniArgumentValue* __args = stackalloc JniArgumentValue [2];
		__args [0] = new JniArgumentValue (native_array);
		__args [1] = new JniArgumentValue (valueToFind);
		var __rm = _members.StaticMethods.InvokeInt32Method ("lastIndexOf.([DD)I", __args);
		return __rm;
	} finally {
				if (array is not null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_array, array);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_array);
		}
		GC.KeepAlive (array);
	}
	}

	/// <summary>
	/// The third slot here is a double tolerance, descriptor ([DDD)I, while the next overload takes
	/// an int startIndex, ([DDI)I. C# picks between them by argument type. LastIndexOf(a, 1.0, 2)
	/// binds to the startIndex overload because int matches exactly, while LastIndexOf(a, 1.0, 2.0)
	/// binds here.
	/// </summary>
	[global::Android.Runtime.Register ("lastIndexOf", "([DDD)I", "")]
	public static unsafe int LastIndexOf (double[]? array, double valueToFind, double tolerance)
	{
	var native_array = global::Android.Runtime.JNIEnv.NewArray (array);
	try {
		JniArgumentValue* __args = stackalloc JniArgumentValue [3];
		__args [0] = new JniArgumentValue (native_array);
		__args [1] = new JniArgumentValue (valueToFind);
		__args [2] = new JniArgumentValue (tolerance);
		var __rm = _members.StaticMethods.InvokeInt32Method ("lastIndexOf.([DDD)I", __args);
		return __rm;
	} finally {
				if (array is not null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_array, array);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_array);
		}
		GC.KeepAlive (array);
	}
	}

	[global::Android.Runtime.Register ("lastIndexOf", "([DDI)I", "")]
	public static unsafe int LastIndexOf (double[]? array, double valueToFind, int startIndex)
	{
	var native_array = global::Android.Runtime.JNIEnv.NewArray (array);
	try {
		JniArgumentValue* __args = stackalloc JniArgumentValue [3];
		__args [0] = new JniArgumentValue (native_array);
		__args [1] = new JniArgumentValue (valueToFind);
		__args [2] = new JniArgumentValue (startIndex);
		var __rm = _members.StaticMethods.InvokeInt32Method ("lastIndexOf.([DDI)I", __args);
		return __rm;
	} finally {
				if (array is not null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_array, array);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_array);
		}
		GC.KeepAlive (array);
	}
	}

	[global::Android.Runtime.Register ("lastIndexOf", "([DDID)I", "")]
	public static unsafe int LastIndexOf (double[]? array, double valueToFind, int startIndex, double tolerance)
	{
	var native_array = global::Android.Runtime.JNIEnv.NewArray (array);
	try {
		JniArgumentValue* __args = stackalloc JniArgumentValue [4];
		__args [0] = new JniArgumentValue (native_array);
		__args [1] = new JniArgumentValue (valueToFind);
		__args [2] = new JniArgumentValue (startIndex);
		__args [3] = new JniArgumentValue (tolerance);
		var __rm = _members.StaticMethods.InvokeInt32Method ("lastIndexOf.([DDID)I", __args);
		return __rm;
	} finally {
				if (array is not null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_array, array);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_array);
		}
		GC.KeepAlive (array);
	}
	}

	/// <summary>
	/// F is Java float, so float[] and the float value cross without widening.
	/// </summary>
	[global::Android.Runtime.Register ("lastIndexOf", "([FF)I", "")]
	public static unsafe int LastIndexOf (float[]? array, float valueToFind)
	{
	var native_array = global::Android.Runtime.JNIEnv.NewArray (array);
	try {
		JniArgumentValue* __args = stackalloc JniArgumentValue [2];
		__args [0] = new JniArgumentValue (native_array);
		__args [1] = new JniArgumentValue (valueToFind);
		var __rm = _members.StaticMethods.InvokeInt32Method ("lastIndexOf.([FF)I", __args);
		return __rm;
	} finally {
				if (array is not null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_array, array);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_array);
		}
		GC.KeepAlive (array);
	}
	}

	/// <summary>
	/// Float overload with startIndex as the third, int slot.
	/// </summary>
	[global::Android.Runtime.Register ("lastIndexOf", "([FFI)I", "")]
	public static unsafe int LastIndexOf (float[]? array, float valueToFind, int startIndex)
	{
	var native_array = global::Android.Runtime.JNIEnv.NewArray (array);
	try {
		JniArgumentValue* __args = stackalloc JniArgumentValue [3];
		__args [0] = new JniArgumentValue (native_array);
		__args [1] = new JniArgumentValue (valueToFind);
		__args [2] = new JniArgumentValue (startIndex);
		var __rm = _members.StaticMethods.InvokeInt32Method ("lastIndexOf.([FFI)I", __args);
		return __rm;
	} finally {
				if (array is not null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_array, array);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_array);
		}
		GC.KeepAlive (array);
	}
	}

	[global::Android.Runtime.Register ("lastIndexOf", "([II)I", "")]
	public static unsafe int LastIndexOf (int[]? array, int valueToFind)
	{
	var native_array = global::Android.Runtime.JNIEnv.NewArray (array);
	try {
		JniArgumentValue* __args = stackalloc JniArgumentValue [2];
		__args [0] = new JniArgumentValue (native_array);
		__args [1] = new JniArgumentValue (valueToFind);
		var __rm = _members.StaticMethods.InvokeInt32Method ("lastIndexOf.([II)I", __args);
		return __rm;
	} finally {
				if (array is not null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_array, array);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_array);
		}
		GC.KeepAlive (array);
	}
	}

	/// <summary>
	/// Here the value and startIndex are both ints, so only their slot order tells them apart:
	/// value second, startIndex third.
	/// </summary>
	[global::Android.Runtime.Register ("lastIndexOf", "([III)I", "")]
	public static unsafe int LastIndexOf (int[]? array, int valueToFind, int startIndex)
	{
	var native_array = global::Android.Runtime.JNIEnv.NewArray (array);
	try {
		JniArgumentValue* __args = stackalloc JniArgumentValue [3];
		__args [0] = new JniArgumentValue (native_array);
		__args [1] = new JniArgumentValue (valueToFind);
		__args [2] = new JniArgumentValue (startIndex);
		var __rm = _members.StaticMethods.InvokeInt32Method ("lastIndexOf.([III)I", __args);
		return __rm;
	} finally {
				if (array is not null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_array, array);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_array);
		}
		GC.KeepAlive (array);
	}
	}

	/// <summary>
	/// Searches an array of Java objects. The elements are wrappers, and their Java references are
	/// what the Java method compares.
	/// </summary>
	[global::Android.Runtime.Register ("lastIndexOf", "([Ljava/lang/Object;Ljava/lang/Object;)I", "")]
	public static unsafe int LastIndexOf (global::Java.Lang.Object[]? array, global::Java.Lang.Object? objectToFind)
	{
	// The generic NewArray builds a Java Object[] holding references to the wrappers' Java
	// objects, not copies of those objects.
	var native_array = global::Android.Runtime.JNIEnv.NewArray<global::Java.Lang.Object> (array);
	try {
		JniArgumentValue* __args = stackalloc JniArgumentValue [2];
		__args [0] = new JniArgumentValue (native_array);
		// A null objectToFind is sent as Java null, so the search looks for a null element.
		__args [1] = new JniArgumentValue ((objectToFind == null) ? IntPtr.Zero : ((global::Java.Lang.Object) objectToFind).Handle);
		var __rm = _members.StaticMethods.InvokeInt32Method ("lastIndexOf.([Ljava/lang/Object;Ljava/lang/Object;)I", __args);
		return __rm;
	} finally {
				if (array is not null) {
					// The generic CopyArray writes the Java array's elements back into the managed
					// array as Java.Lang.Object wrappers.
					global::Android.Runtime.JNIEnv.CopyArray<global::Java.Lang.Object> (native_array, array);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_array);
		}
		GC.KeepAlive (array);
		// objectToFind is also kept alive, since only its handle was handed to Java.
		GC.KeepAlive (objectToFind);
	}
	}

	/// <summary>
	/// Object search with startIndex added as a third slot after the object reference.
	/// </summary>
	[global::Android.Runtime.Register ("lastIndexOf", "([Ljava/lang/Object;Ljava/lang/Object;I)I", "")]
	public static unsafe int LastIndexOf (global::Java.Lang.Object[]? array, global::Java.Lang.Object? objectToFind, int startIndex)
	{
	var native_array = global::Android.Runtime.JNIEnv.NewArray<global::Java.Lang.Object> (array);
	try {
		JniArgumentValue* __args = stackalloc JniArgumentValue [3];
		__args [0] = new JniArgumentValue (native_array);
		__args [1] = new JniArgumentValue ((objectToFind == null) ? IntPtr.Zero : ((global::Java.Lang.Object) objectToFind).Handle);
		__args [2] = new JniArgumentValue (startIndex);
		var __rm = _members.StaticMethods.InvokeInt32Method ("lastIndexOf.([Ljava/lang/Object;Ljava/lang/Object;I)I", __args);
		return __rm;
	} finally {
				if (array is not null) {
					global::Android.Runtime.JNIEnv.CopyArray<global::Java.Lang.Object> (native_array, array);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_array);
		}
		GC.KeepAlive (array);
		GC.KeepAlive (objectToFind);
	}
	}

	/// <summary>
	/// J is Java long, so the elements and the value are 64-bit on both sides.
	/// </summary>
	[global::Android.Runtime.Register ("lastIndexOf", "([JJ)I", "")]
	public static unsafe int LastIndexOf (long[]? array, long valueToFind)
	{
	var native_array = global::Android.Runtime.JNIEnv.NewArray (array);
	try {
		JniArgumentValue* __args = stackalloc JniArgumentValue [2];
		__args [0] = new JniArgumentValue (native_array);
		__args [1] = new JniArgumentValue (valueToFind);
		var __rm = _members.StaticMethods.InvokeInt32Method ("lastIndexOf.([JJ)I", __args);
		return __rm;
	} finally {
				if (array is not null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_array, array);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_array);
		}
		GC.KeepAlive (array);
	}
	}

	[global::Android.Runtime.Register ("lastIndexOf", "([JJI)I", "")]
	public static unsafe int LastIndexOf (long[]? array, long valueToFind, int startIndex)
	{
	var native_array = global::Android.Runtime.JNIEnv.NewArray (array);
	try {
		JniArgumentValue* __args = stackalloc JniArgumentValue [3];
		__args [0] = new JniArgumentValue (native_array);
		__args [1] = new JniArgumentValue (valueToFind);
		__args [2] = new JniArgumentValue (startIndex);
		var __rm = _members.StaticMethods.InvokeInt32Method ("lastIndexOf.([JJI)I", __args);
		return __rm;
	} finally {
				if (array is not null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_array, array);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_array);
		}
		GC.KeepAlive (array);
	}
	}

	/// <summary>
	/// Its descriptor matches IndexOf's short overload exactly, so only the method name in Register
	/// and in the call key separates the two.
	/// </summary>
	[global::Android.Runtime.Register ("lastIndexOf", "([SS)I", "")]
	public static unsafe int LastIndexOf (short[]? array, short valueToFind)
	{
	var native_array = global::Android.Runtime.JNIEnv.NewArray (array);
	try {
		JniArgumentValue* __args = stackalloc JniArgumentValue [2];
		__args [0] = new JniArgumentValue (native_array);
		__args [1] = new JniArgumentValue (valueToFind);
		var __rm = _members.StaticMethods.InvokeInt32Method ("lastIndexOf.([SS)I", __args);
		return __rm;
	} finally {
				if (array is not null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_array, array);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_array);
		}
		GC.KeepAlive (array);
	}
	}

	[global::Android.Runtime.Register ("lastIndexOf", "([SSI)I", "")]
	public static unsafe int LastIndexOf (short[]? array, short valueToFind, int startIndex)
	{
	var native_array = global::Android.Runtime.JNIEnv.NewArray (array);
	try {
		JniArgumentValue* __args = stackalloc JniArgumentValue [3];
		__args [0] = new JniArgumentValue (native_array);
		__args [1] = new JniArgumentValue (valueToFind);
		__args [2] = new JniArgumentValue (startIndex);
		var __rm = _members.StaticMethods.InvokeInt32Method ("lastIndexOf.([SSI)I", __args);
		return __rm;
	} finally {
				if (array is not null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_array, array);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_array);
		}
		GC.KeepAlive (array);
	}
	}

	/// <summary>
	/// The Java method declares a type parameter T, recorded by JavaTypeParameters. In the
	/// descriptor T appears as Object, which is why the managed side sees Java.Lang.Object.
	/// </summary>
	[global::Android.Runtime.Register ("newArray", "([Ljava/lang/Object;)[Ljava/lang/Object;", "")]
	[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
	public static unsafe global::Java.Lang.Object[]? NewArray (params global::Java.Lang.Object?[]? array)
	{
	// params lets callers list the elements: NewArray(a, b) first packs them into a two-element
	// managed array, which is then copied into a Java Object[].
	var native_array = global::Android.Runtime.JNIEnv.NewArray<global::Java.Lang.Object> (array);
	try {
		JniArgumentValue* __args = stackalloc JniArgumentValue [1];
		__args [0] = new JniArgumentValue (native_array);
		// InvokeObjectMethod yields a reference to the array the Java method returns, not a
		// managed array.
		var __rm = _members.StaticMethods.InvokeObjectMethod ("newArray.([Ljava/lang/Object;)[Ljava/lang/Object;", __args);
		// GetArray builds the managed result from the returned Java array. TransferLocalRef hands
		// the returned local reference over to it, so unlike native_array, no DeleteLocalRef for
		// __rm follows here.
		return (global::Java.Lang.Object?[]?) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef, typeof (global::Java.Lang.Object));
	} finally {
				if (array is not null) {
					global::Android.Runtime.JNIEnv.CopyArray<global::Java.Lang.Object> (native_array, array);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_array);
		}
		GC.KeepAlive (array);
	}
	}

	/// <summary>
	/// Example: NewBooleanArray(true, false) packs a bool[2], copies it into a Java boolean[], and
	/// returns the Java result converted back to bool[].
	/// </summary>
	[global::Android.Runtime.Register ("newBooleanArray", "([Z)[Z", "")]
	public static unsafe bool[]? NewBooleanArray (params bool[]? array)
	{
	var native_array = global::Android.Runtime.JNIEnv.NewArray (array);
	try {
		JniArgumentValue* __args = stackalloc JniArgumentValue [1];
		__args [0] = new JniArgumentValue (native_array);
		var __rm = _members.StaticMethods.InvokeObjectMethod ("newBooleanArray.([Z)[Z", __args);
		// typeof(bool) tells GetArray which element type to build; it must agree with the Z in the
		// descriptor's return type.
		return (bool[]?) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef, typeof (bool));
	} finally {
				if (array is not null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_array, array);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_array);
		}
		GC.KeepAlive (array);
	}
	}

	/// <summary>
	/// Bytes cross bit for bit both ways. Values above 127 are negative on the Java side but come
	/// back unchanged in the returned byte[].
	/// </summary>
	[global::Android.Runtime.Register ("newByteArray", "([B)[B", "")]
	public static unsafe byte[]? NewByteArray (params byte[]? array)
	{
	var native_array = global::Android.Runtime.JNIEnv.NewArray (array);
	try {
		JniArgumentValue* __args = stackalloc JniArgumentValue [1];
		__args [0] = new JniArgumentValue (native_array);
		var __rm = _members.StaticMethods.InvokeObjectMethod ("newByteArray.([B)[B", __args);
		// The element type passed to GetArray is byte, matching the [B return in ([B)[B.
		return (byte[]?) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef, typeof (byte));
	} finally {
				if (array is not null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_array, array);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_array);
		}
		GC.KeepAlive (array);
	}
	}

	/// <summary>
	/// Same pattern for char. The 16-bit units go across and come back as a new char[].
	/// </summary>
	[global::Android.Runtime.Register ("newCharArray", "([C)[C", "")]
	public static unsafe char[]? NewCharArray (params char[]? array)
	{
	var native_array = global::Android.Runtime.JNIEnv.NewArray (array);
	try {
		JniArgumentValue* __args = stackalloc JniArgumentValue [1];
		__args [0] = new JniArgumentValue (native_array);
		var __rm = _members.StaticMethods.InvokeObjectMethod ("newCharArray.([C)[C", __args);
		return (char[]?) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef, typeof (char));
	} finally {
				if (array is not null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_array, array);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_array);
		}
		GC.KeepAlive (array);
	}
	}

	/// <summary>
	/// Double version: elements go into a Java double[], and the result comes back through GetArray
	/// as double[].
	/// </summary>
	[global::Android.Runtime.Register ("newDoubleArray", "([D)[D", "")]
	public static unsafe double[]? NewDoubleArray (params double[]? array)
	{
	var native_array = global::Android.Runtime.JNIEnv.NewArray (array);
	try {
		JniArgumentValue* __args = stackalloc JniArgumentValue [1];
		__args [0] = new JniArgumentValue (native_array);
		var __rm = _members.StaticMethods.InvokeObjectMethod ("newDoubleArray.([D)[D", __args);
		return (double[]?) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef, typeof (double));
	} finally {
				if (array is not null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_array, array);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_array);
		}
		GC.KeepAlive (array);
	}
	}

	/// <summary>
	/// Float version of the same round trip; the float element type must match F in ([F)[F.
	/// </summary>
	[global::Android.Runtime.Register ("newFloatArray", "([F)[F", "")]
	public static unsafe float[]? NewFloatArray (params float[]? array)
	{
	var native_array = global::Android.Runtime.JNIEnv.NewArray (array);
	try {
		JniArgumentValue* __args = stackalloc JniArgumentValue [1];
		__args [0] = new JniArgumentValue (native_array);
		var __rm = _members.StaticMethods.InvokeObjectMethod ("newFloatArray.([F)[F", __args);
		return (float[]?) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef, typeof (float));
	} finally {
				if (array is not null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_array, array);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_array);
		}
		GC.KeepAlive (array);
	}
	}

	/// <summary>
	/// Int version. For example, NewIntArray(1, 2, 3) sends a Java int[] of length 3 and returns
	/// the Java result as int[].
	/// </summary>
	[global::Android.Runtime.Register ("newIntArray", "([I)[I", "")]
	public static unsafe int[]? NewIntArray (params int[]? array)
	{
	var native_array = global::Android.Runtime.JNIEnv.NewArray (array);
	try {
		JniArgumentValue* __args = stackalloc JniArgumentValue [1];
		__args [0] = new JniArgumentValue (native_array);
		var __rm = _members.StaticMethods.InvokeObjectMethod ("newIntArray.([I)[I", __args);
		return (int[]?) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef, typeof (int));
	} finally {
				if (array is not null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_array, array);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_array);
		}
		GC.KeepAlive (array);
	}
	}

	/// <summary>
	/// Long version. The 64-bit values cross unchanged in both directions.
	/// </summary>
	[global::Android.Runtime.Register ("newLongArray", "([J)[J", "")]
	public static unsafe long[]? NewLongArray (params long[]? array)
	{
	var native_array = global::Android.Runtime.JNIEnv.NewArray (array);
	try {
		JniArgumentValue* __args = stackalloc JniArgumentValue [1];
		__args [0] = new JniArgumentValue (native_array);
		var __rm = _members.StaticMethods.InvokeObjectMethod ("newLongArray.([J)[J", __args);
		return (long[]?) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef, typeof (long));
	} finally {
				if (array is not null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_array, array);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_array);
		}
		GC.KeepAlive (array);
	}
	}

	/// <summary>
	/// Short version. The return element type and the descriptor both use S.
	/// </summary>
	[global::Android.Runtime.Register ("newShortArray", "([S)[S", "")]
	public static unsafe short[]? NewShortArray (params short[]? array)
	{
	var native_array = global::Android.Runtime.JNIEnv.NewArray (array);
	try {
		JniArgumentValue* __args = stackalloc JniArgumentValue [1];
		__args [0] = new JniArgumentValue (native_array);
		var __rm = _members.StaticMethods.InvokeObjectMethod ("newShortArray.([S)[S", __args);
		return (short[]?) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef, typeof (short));
	} finally {
				if (array is not null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_array, array);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_array);
		}
		GC.KeepAlive (array);
	}
	}

	/// <summary>
	/// The index goes to Java as it is, with no range check here. The result comes from GetArray as
	/// its own array, while the argument array is still refreshed from the Java copy in finally.
	/// </summary>
	[global::Android.Runtime.Register ("remove", "([ZI)[Z", "")]
	public static unsafe bool[]? Remove (bool[]? array, int index)
	{
	var native_array = global::Android.Runtime.JNIEnv.NewArray (array);
	try {
		JniArgumentValue* __args = stackalloc JniArgumentValue [2];
		__args [0] = new JniArgumentValue (native_array);
		__args [1] = new JniArgumentValue (index);
		var __rm = _members.StaticMethods.InvokeObjectMethod ("remove.([ZI)[Z", __args);
		// Converts the returned Java boolean[] into the managed result. The local reference passes
		// to GetArray through TransferLocalRef.
		return (bool[]?) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef, typeof (bool));
	} finally {
				if (array is not null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_array, array);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_array);
		}
		GC.KeepAlive (array);
	}
	}

	/// <summary>
	/// Byte version: the index sits in the second slot as a Java int, matching ([BI)I.
	/// </summary>
	[global::Android.Runtime.Register ("remove", "([BI)[B", "")]
	public static unsafe byte[]? Remove (byte[]? array, int index)
	{
	var native_array = global::Android.Runtime.JNIEnv.NewArray (array);
	try {
		JniArgumentValue* __args = stackalloc JniArgumentValue [2];
		__args [0] = new JniArgumentValue (native_array);
		__args [1] = new JniArgumentValue (index);
		var __rm = _members.StaticMethods.InvokeObjectMethod ("remove.([BI)[B", __args);
		// Builds the byte[] result from the returned Java array; as elsewhere, the element type
		// must match the [B return.
		return (byte[]?) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef, typeof (byte));
	} finally {
				if (array is not null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_array, array);
					// Deleting native_array ends this call's use of the Java copy. The result was
					// already built from a separate reference.
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_array);
		}
		GC.KeepAlive (array);
	}
	}
}
