/*
 * Binds static Java process helpers through JNI. Each member resolves a Java static method by name
 * and JNI signature through the shared _members table, then converts the reply. java.util.Set
 * results are wrapped as ICollection<string>, strings are converted with GetString, and booleans
 * are returned directly. The single String argument is turned into a Java local reference and
 * freed in a finally block.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Com.Pelvizo.Utilcode.Util;

/// <summary>
/// DoNotGenerateAcw=true makes this a wrapper over an existing Java class, with no callable wrapper
/// of its own.
/// </summary>
[Register ("com/pelvizo/utilcode/util/ProcessUtils", DoNotGenerateAcw=true)]
public sealed class ProcessUtils : global::Java.Lang.Object
{
	/// <summary>
	/// Returns the JNI class handle held by _members.
	/// </summary>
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
	/// Used by the runtime to wrap an existing Java reference. There is no public constructor.
	/// </summary>
	internal ProcessUtils (IntPtr javaReference, JniHandleOwnership transfer)
		: base (javaReference, transfer)
	{
	}

	/// <summary>
	/// A lookup table keyed by the JNI class name, shared by every member below.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/pelvizo/utilcode/util/ProcessUtils", typeof (ProcessUtils));

	public static unsafe global::System.Collections.Generic.ICollection<string> AllBackgroundProcesses {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ProcessUtils']/method[@name='getAllBackgroundProcesses' and count(parameter)=0]"
		[Register ("getAllBackgroundProcesses", "()Ljava/util/Set;", "")]
		get {
			// "()Ljava/util/Set;" is a method with no parameters that returns a java.util.Set.
			const string __id = "getAllBackgroundProcesses.()Ljava/util/Set;";

			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			// FromJniHandle takes over the local reference, because of TransferLocalRef, and wraps
			// the Java set as an ICollection<string> over that Java object.
			return JavaSet<string>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	public static unsafe string CurrentProcessName {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ProcessUtils']/method[@name='getCurrentProcessName' and count(parameter)=0]"
		[Register ("getCurrentProcessName", "()Ljava/lang/String;", "")]
		get {
			const string __id = "getCurrentProcessName.()Ljava/lang/String;";

			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			// GetString converts the Java string and frees its local reference. A Java null
			// arrives as null despite the !.
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}

	public static unsafe string ForegroundProcessName {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ProcessUtils']/method[@name='getForegroundProcessName' and count(parameter)=0]"
		[Register ("getForegroundProcessName", "()Ljava/lang/String;", "")]
		get {
			const string __id = "getForegroundProcessName.()Ljava/lang/String;";

			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}

	public static unsafe bool IsMainProcess {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ProcessUtils']/method[@name='isMainProcess' and count(parameter)=0]"
		[Register ("isMainProcess", "()Z", "")]
		get {
			const string __id = "isMainProcess.()Z";

			// A boolean result needs no reference handling.
			var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, null);
			return __rm;
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ProcessUtils']/method[@name='killAllBackgroundProcesses' and count(parameter)=0]"
	[Register ("killAllBackgroundProcesses", "()Ljava/util/Set;", "")]
	public static unsafe global::System.Collections.Generic.ICollection<string> KillAllBackgroundProcesses ()
	{
		// Has the same signature shape as AllBackgroundProcesses, so its Set result is wrapped the
		// same way.
		const string __id = "killAllBackgroundProcesses.()Ljava/util/Set;";
		var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
		return JavaSet<string>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ProcessUtils']/method[@name='killBackgroundProcesses' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
	[Register ("killBackgroundProcesses", "(Ljava/lang/String;)Z", "")]
	public static unsafe bool KillBackgroundProcesses (string packageName)
	{
		// "(Ljava/lang/String;)Z" takes one String and returns a boolean.
		const string __id = "killBackgroundProcesses.(Ljava/lang/String;)Z";
		// This local reference is freed in the finally block, even when the Java call throws.
		IntPtr native_packageName = JNIEnv.NewString (packageName);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_packageName);
			var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, __args);
			// The finally block still runs after this value is computed, so the reference is freed
			// before the caller sees the result.
			return __rm;
		} finally {
			JNIEnv.DeleteLocalRef (native_packageName);
		}
	}
}
