/*
 * Exposes static Java phone helpers to C# through JNI. Each property or method passes a Java
 * method name and JNI signature to the shared _members table, hands over any arguments, and
 * converts the result back to a .NET value. String arguments become Java local references before
 * the call and are released in a finally block afterwards. String results are converted, and their
 * local reference is released, in a single GetString call. The only managed state is the _members
 * lookup table.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Com.Pelvizo.Utilcode.Util;

/// <summary>
/// Binds this type to the named Java class. DoNotGenerateAcw=true means no Android callable wrapper
/// is produced, so this type only wraps an existing Java class.
/// </summary>
[Register ("com/pelvizo/utilcode/util/PhoneUtils", DoNotGenerateAcw=true)]
public sealed class PhoneUtils : global::Java.Lang.Object
{
	/// <summary>
	/// Reads the JNI class handle from _members. It is safe to call before any other member,
	/// because static field initializers run before the first access to a static field.
	/// </summary>
	internal static IntPtr class_ref {
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	/// <summary>
	/// Tells the Java.Lang.Object base class which member table serves this type, so calls are
	/// looked up against this Java class.
	/// </summary>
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
	/// The only way to get a managed instance. The runtime uses it to wrap an existing Java
	/// reference, and transfer says whether the wrapper takes ownership of that reference.
	/// </summary>
	internal PhoneUtils (IntPtr javaReference, JniHandleOwnership transfer)
		: base (javaReference, transfer)
	{
	}

	/// <summary>
	/// A per-class lookup table keyed by the JNI class name. Every call in this class resolves its
	/// Java method through it.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/pelvizo/utilcode/util/PhoneUtils", typeof (PhoneUtils));

	public static unsafe string DeviceId {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='PhoneUtils']/method[@name='getDeviceId' and count(parameter)=0]"
		[Register ("getDeviceId", "()Ljava/lang/String;", "")]
		get {
			// The key is the Java method name, a dot, and the JNI signature.
			// "()Ljava/lang/String;" means no parameters and a java.lang.String result. A mismatch
			// with the Java declaration makes the lookup fail at call time.
			const string __id = "getDeviceId.()Ljava/lang/String;";

			// Returns a local JNI reference to the Java string, or a null reference when Java
			// returns null.
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			// TransferLocalRef lets GetString delete the local reference after converting it. The
			// trailing ! only silences the nullable warning, so a Java null still arrives here as
			// null.
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}

	public static unsafe string IMEI {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='PhoneUtils']/method[@name='getIMEI' and count(parameter)=0]"
		[Register ("getIMEI", "()Ljava/lang/String;", "")]
		get {
			// Follows the same path as DeviceId: only the Java method name differs, so the
			// conversion and reference rules are identical.
			const string __id = "getIMEI.()Ljava/lang/String;";

			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}

	public static unsafe string IMSI {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='PhoneUtils']/method[@name='getIMSI' and count(parameter)=0]"
		[Register ("getIMSI", "()Ljava/lang/String;", "")]
		get {
			// Same string-returning path as DeviceId and IMEI.
			const string __id = "getIMSI.()Ljava/lang/String;";

			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}

	public static unsafe bool IsPhone {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='PhoneUtils']/method[@name='isPhone' and count(parameter)=0]"
		[Register ("isPhone", "()Z", "")]
		get {
			// "()Z" is the JNI signature of a boolean result with no parameters.
			// InvokeBooleanMethod returns a plain bool, so no reference needs releasing.
			const string __id = "isPhone.()Z";

			var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, null);
			return __rm;
		}
	}

	public static unsafe bool IsSimCardReady {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='PhoneUtils']/method[@name='isSimCardReady' and count(parameter)=0]"
		[Register ("isSimCardReady", "()Z", "")]
		get {
			// Same boolean path as IsPhone.
			const string __id = "isSimCardReady.()Z";

			var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, null);
			return __rm;
		}
	}

	public static unsafe string MEID {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='PhoneUtils']/method[@name='getMEID' and count(parameter)=0]"
		[Register ("getMEID", "()Ljava/lang/String;", "")]
		get {
			// Same string path as DeviceId.
			const string __id = "getMEID.()Ljava/lang/String;";

			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}

	public static unsafe int PhoneType {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='PhoneUtils']/method[@name='getPhoneType' and count(parameter)=0]"
		[Register ("getPhoneType", "()I", "")]
		get {
			// "()I" is an int result. The number is passed through unchanged, and its meaning is
			// defined on the Java side.
			const string __id = "getPhoneType.()I";

			var __rm = _members.StaticMethods.InvokeInt32Method (__id, null);
			return __rm;
		}
	}

	public static unsafe string Serial {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='PhoneUtils']/method[@name='getSerial' and count(parameter)=0]"
		[Register ("getSerial", "()Ljava/lang/String;", "")]
		get {
			// Same string path as DeviceId.
			const string __id = "getSerial.()Ljava/lang/String;";

			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}

	public static unsafe string SimOperatorByMnc {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='PhoneUtils']/method[@name='getSimOperatorByMnc' and count(parameter)=0]"
		[Register ("getSimOperatorByMnc", "()Ljava/lang/String;", "")]
		get {
			// Same string path as DeviceId.
			const string __id = "getSimOperatorByMnc.()Ljava/lang/String;";

			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}

	public static unsafe string SimOperatorName {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='PhoneUtils']/method[@name='getSimOperatorName' and count(parameter)=0]"
		[Register ("getSimOperatorName", "()Ljava/lang/String;", "")]
		get {
			// Same string path as DeviceId.
			const string __id = "getSimOperatorName.()Ljava/lang/String;";

			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='PhoneUtils']/method[@name='call' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
	[Register ("call", "(Ljava/lang/String;)V", "")]
	public static unsafe void Call (string phoneNumber)
	{
		// "(Ljava/lang/String;)V" takes one String and returns nothing, so InvokeVoidMethod is
		// used below.
		const string __id = "call.(Ljava/lang/String;)V";
		// Creates a Java string as a local reference. The finally block frees it, because local
		// references otherwise stay alive until the native frame returns.
		IntPtr native_phoneNumber = JNIEnv.NewString (phoneNumber);
		try {
			// The argument array lives only on this stack frame. It has one slot per Java
			// parameter, in signature order.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_phoneNumber);
			_members.StaticMethods.InvokeVoidMethod (__id, __args);
		} finally {
			// Runs even if the Java call throws, so the string reference is never left behind.
			JNIEnv.DeleteLocalRef (native_phoneNumber);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='PhoneUtils']/method[@name='dial' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
	[Register ("dial", "(Ljava/lang/String;)V", "")]
	public static unsafe void Dial (string phoneNumber)
	{
		// Same shape as Call: one String parameter and no result.
		const string __id = "dial.(Ljava/lang/String;)V";
		IntPtr native_phoneNumber = JNIEnv.NewString (phoneNumber);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_phoneNumber);
			_members.StaticMethods.InvokeVoidMethod (__id, __args);
		} finally {
			// Frees the local string reference even if the call fails.
			JNIEnv.DeleteLocalRef (native_phoneNumber);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='PhoneUtils']/method[@name='getImeiOrMeid' and count(parameter)=1 and parameter[1][@type='boolean']]"
	[Register ("getImeiOrMeid", "(Z)Ljava/lang/String;", "")]
	public static unsafe string GetImeiOrMeid (bool isImei)
	{
		// "(Z)" is a single boolean parameter, and the result is a String.
		const string __id = "getImeiOrMeid.(Z)Ljava/lang/String;";
		JniArgumentValue* __args = stackalloc JniArgumentValue [1];
		// A bool is passed by value, so there is no Java reference to free, and no try/finally is
		// needed.
		__args [0] = new JniArgumentValue (isImei);
		var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
		// As with the properties, GetString frees the result reference, and a Java null comes back
		// as null.
		return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='PhoneUtils']/method[@name='sendSms' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
	[Register ("sendSms", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
	public static unsafe void SendSms (string phoneNumber, string content)
	{
		const string __id = "sendSms.(Ljava/lang/String;Ljava/lang/String;)V";
		// Both strings are converted before the try block. Arguments 0 and 1 must stay in the
		// signature's order: number, then content.
		IntPtr native_phoneNumber = JNIEnv.NewString (phoneNumber);
		IntPtr native_content = JNIEnv.NewString (content);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_phoneNumber);
			__args [1] = new JniArgumentValue (native_content);
			_members.StaticMethods.InvokeVoidMethod (__id, __args);
		} finally {
			JNIEnv.DeleteLocalRef (native_phoneNumber);
			// Releases the second string's local reference after the first, whichever way the call
			// ended.
			JNIEnv.DeleteLocalRef (native_content);
		}
	}
}
