/*
 * Exposes a Java shell-command helper class to C# by forwarding each static call across JNI and
 * wrapping what comes back. Every ExecCmd overload turns its managed arguments into temporary Java
 * references, calls the matching static Java execCmd by its exact JNI signature, and wraps the
 * returned Java object as a CommandResult. Every ExecCmdAsync overload does the same and also
 * passes a consumer callback, returning a Utils.Task wrapper instead. CommandResult reads and
 * writes the Java object's result, successMsg and errorMsg fields on each property access. All
 * overloads release their temporary references in a finally block and keep managed arguments alive
 * until the call returns.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Android.Runtime;
using Java.Interop;


namespace Com.Pelvizo.Utilcode.Util
{

	/// <summary>
	/// Binds this sealed C# type to an existing Java class by its JNI name, and DoNotGenerateAcw
	/// tells the build not to produce a Java wrapper class for it, so the Java class must already
	/// be present at run time.
	/// </summary>
	[Register ("com/pelvizo/utilcode/util/ShellUtils", DoNotGenerateAcw=true)]
	public sealed class ShellUtils : global::Java.Lang.Object {

		/// <summary>
		/// Lookup table for this Java class's methods and fields, keyed by the JNI name plus
		/// signature strings used below; every static call in this class goes through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/pelvizo/utilcode/util/ShellUtils", typeof (ShellUtils));
		/// <summary>
		/// Raw JNI handle of the Java class, taken from the peer-member table rather than looked up
		/// again on each use.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the base Java.Lang.Object this class's own member table, so inherited Java calls
		/// resolve against this Java class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdType, tells the base Object which Java class and managed type
		/// this binding stands for, which it uses to tell this exact type apart from a managed
		/// subclass.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference; transfer says whether this wrapper takes ownership of
		/// that reference. There is no public constructor, so from C# the class is used only
		/// through its static members.
		/// </summary>
		internal ShellUtils (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ShellUtils']/method[@name='execCmd' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='boolean']]"
		[Register ("execCmd", "(Ljava/lang/String;Z)Lcom/pelvizo/utilcode/util/ShellUtils$CommandResult;", "")]
		public static unsafe global::Com.Pelvizo.Utilcode.Util.ShellUtils.CommandResult ExecCmd (string command, bool isRooted)
		{
			// Creates a local Java string reference for the command; a null command becomes a zero
			// handle, which reaches Java as null.
			IntPtr native_command = global::Android.Runtime.JNIEnv.NewString (command);
			try {
				// Arguments sit on the stack in the order of the JNI signature: index 0 is the
				// String and index 1 the boolean, matching "(Ljava/lang/String;Z)".
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_command);
				__args [1] = new JniArgumentValue (isRooted);
				// The key is the Java method name, a dot, then its JNI signature; the signature
				// alone picks this overload among the Java execCmd methods, so it has to match the
				// parameter types exactly.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("execCmd.(Ljava/lang/String;Z)Lcom/pelvizo/utilcode/util/ShellUtils$CommandResult;", __args);
				// TransferLocalRef hands the returned local reference to the wrapper, which then
				// owns and frees it; if Java returns null, the handle is zero and the result is
				// null.
				return global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.ShellUtils.CommandResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Runs whether or not the Java call throws, so the local reference to the command
				// string never piles up in the JNI local-reference table.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_command);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ShellUtils']/method[@name='execCmd' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='boolean'] and parameter[3][@type='boolean']]"
		[Register ("execCmd", "(Ljava/lang/String;ZZ)Lcom/pelvizo/utilcode/util/ShellUtils$CommandResult;", "")]
		public static unsafe global::Com.Pelvizo.Utilcode.Util.ShellUtils.CommandResult ExecCmd (string command, bool isRooted, bool isNeedResultMsg)
		{
			// Same steps as the two-argument overload, with isNeedResultMsg added as a third
			// boolean, so the signature ends in "ZZ".
			IntPtr native_command = global::Android.Runtime.JNIEnv.NewString (command);
			try {
				// Three slots: String, boolean, boolean, matching "(Ljava/lang/String;ZZ)".
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_command);
				__args [1] = new JniArgumentValue (isRooted);
				__args [2] = new JniArgumentValue (isNeedResultMsg);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("execCmd.(Ljava/lang/String;ZZ)Lcom/pelvizo/utilcode/util/ShellUtils$CommandResult;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.ShellUtils.CommandResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_command);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ShellUtils']/method[@name='execCmd' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String[]'] and parameter[3][@type='boolean'] and parameter[4][@type='boolean']]"
		[Register ("execCmd", "(Ljava/lang/String;[Ljava/lang/String;ZZ)Lcom/pelvizo/utilcode/util/ShellUtils$CommandResult;", "")]
		public static unsafe global::Com.Pelvizo.Utilcode.Util.ShellUtils.CommandResult ExecCmd (string command, string[] envp, bool isRooted, bool isNeedResultMsg)
		{
			// Both the command string and the envp array become local Java references before the
			// call; a null envp gives a zero handle, so Java receives null.
			IntPtr native_command = global::Android.Runtime.JNIEnv.NewString (command);
			// NewArray builds a Java String[] from the managed array, element by element.
			IntPtr native_envp = global::Android.Runtime.JNIEnv.NewArray (envp);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_command);
				// The environment array goes second, so __args follows the signature
				// "(Ljava/lang/String;[Ljava/lang/String;ZZ)" in order.
				__args [1] = new JniArgumentValue (native_envp);
				__args [2] = new JniArgumentValue (isRooted);
				__args [3] = new JniArgumentValue (isNeedResultMsg);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("execCmd.(Ljava/lang/String;[Ljava/lang/String;ZZ)Lcom/pelvizo/utilcode/util/ShellUtils$CommandResult;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.ShellUtils.CommandResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_command);
				// The null check skips both the copy and the delete when no Java array was created
				// for a null envp.
				if (envp != null) {
					// Copies the Java array's elements back into the caller's envp, so any element
					// Java replaced during the call shows up in the managed array afterwards.
					global::Android.Runtime.JNIEnv.CopyArray (native_envp, envp);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_envp);
				}
				// Keeps envp reachable until after the native call and the copy-back, so the
				// collector cannot reclaim it while Java still uses the copy made from it.
				GC.KeepAlive (envp);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ShellUtils']/method[@name='execCmd' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.util.List&lt;java.lang.String&gt;'] and parameter[3][@type='boolean']]"
		[Register ("execCmd", "(Ljava/lang/String;Ljava/util/List;Z)Lcom/pelvizo/utilcode/util/ShellUtils$CommandResult;", "")]
		public static unsafe global::Com.Pelvizo.Utilcode.Util.ShellUtils.CommandResult ExecCmd (string command, global::System.Collections.Generic.IList<string> envp, bool isRooted)
		{
			IntPtr native_command = global::Android.Runtime.JNIEnv.NewString (command);
			// Converts the managed list into a local Java List reference for the call; unlike the
			// array overloads, nothing is copied back into envp afterwards.
			IntPtr native_envp = global::Android.Runtime.JavaList<string>.ToLocalJniHandle (envp);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_command);
				// The List handle takes the second slot, matching
				// "(Ljava/lang/String;Ljava/util/List;Z)".
				__args [1] = new JniArgumentValue (native_envp);
				__args [2] = new JniArgumentValue (isRooted);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("execCmd.(Ljava/lang/String;Ljava/util/List;Z)Lcom/pelvizo/utilcode/util/ShellUtils$CommandResult;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.ShellUtils.CommandResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_command);
				// The list reference is deleted with no null check, unlike the array overloads,
				// which guard the delete.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_envp);
				GC.KeepAlive (envp);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ShellUtils']/method[@name='execCmd' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.util.List&lt;java.lang.String&gt;'] and parameter[3][@type='boolean'] and parameter[4][@type='boolean']]"
		[Register ("execCmd", "(Ljava/lang/String;Ljava/util/List;ZZ)Lcom/pelvizo/utilcode/util/ShellUtils$CommandResult;", "")]
		public static unsafe global::Com.Pelvizo.Utilcode.Util.ShellUtils.CommandResult ExecCmd (string command, global::System.Collections.Generic.IList<string> envp, bool isRooted, bool isNeedResultMsg)
		{
			IntPtr native_command = global::Android.Runtime.JNIEnv.NewString (command);
			// Same as the three-argument list overload, with isNeedResultMsg appended as the
			// fourth argument and a signature ending in "ZZ".
			IntPtr native_envp = global::Android.Runtime.JavaList<string>.ToLocalJniHandle (envp);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_command);
				__args [1] = new JniArgumentValue (native_envp);
				__args [2] = new JniArgumentValue (isRooted);
				__args [3] = new JniArgumentValue (isNeedResultMsg);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("execCmd.(Ljava/lang/String;Ljava/util/List;ZZ)Lcom/pelvizo/utilcode/util/ShellUtils$CommandResult;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.ShellUtils.CommandResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_command);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_envp);
				GC.KeepAlive (envp);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ShellUtils']/method[@name='execCmd' and count(parameter)=2 and parameter[1][@type='java.lang.String[]'] and parameter[2][@type='boolean']]"
		[Register ("execCmd", "([Ljava/lang/String;Z)Lcom/pelvizo/utilcode/util/ShellUtils$CommandResult;", "")]
		public static unsafe global::Com.Pelvizo.Utilcode.Util.ShellUtils.CommandResult ExecCmd (string[] commands, bool isRooted)
		{
			// Turns the command array into a Java String[]; this overload passes several commands
			// at once instead of one command string.
			IntPtr native_commands = global::Android.Runtime.JNIEnv.NewArray (commands);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_commands);
				__args [1] = new JniArgumentValue (isRooted);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("execCmd.([Ljava/lang/String;Z)Lcom/pelvizo/utilcode/util/ShellUtils$CommandResult;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.ShellUtils.CommandResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// A null commands array produced no Java array, so there is nothing to copy back
				// or delete.
				if (commands != null) {
					// Any element Java changed in the array is written back into the caller's
					// commands before the local reference is freed.
					global::Android.Runtime.JNIEnv.CopyArray (native_commands, commands);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_commands);
				}
				GC.KeepAlive (commands);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ShellUtils']/method[@name='execCmd' and count(parameter)=3 and parameter[1][@type='java.lang.String[]'] and parameter[2][@type='boolean'] and parameter[3][@type='boolean']]"
		[Register ("execCmd", "([Ljava/lang/String;ZZ)Lcom/pelvizo/utilcode/util/ShellUtils$CommandResult;", "")]
		public static unsafe global::Com.Pelvizo.Utilcode.Util.ShellUtils.CommandResult ExecCmd (string[] commands, bool isRooted, bool isNeedResultMsg)
		{
			// Array-of-commands form with the extra isNeedResultMsg flag, giving four JNI
			// signature parts: "([Ljava/lang/String;ZZ)".
			IntPtr native_commands = global::Android.Runtime.JNIEnv.NewArray (commands);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_commands);
				__args [1] = new JniArgumentValue (isRooted);
				__args [2] = new JniArgumentValue (isNeedResultMsg);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("execCmd.([Ljava/lang/String;ZZ)Lcom/pelvizo/utilcode/util/ShellUtils$CommandResult;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.ShellUtils.CommandResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				if (commands != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_commands, commands);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_commands);
				}
				GC.KeepAlive (commands);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ShellUtils']/method[@name='execCmd' and count(parameter)=4 and parameter[1][@type='java.lang.String[]'] and parameter[2][@type='java.lang.String[]'] and parameter[3][@type='boolean'] and parameter[4][@type='boolean']]"
		[Register ("execCmd", "([Ljava/lang/String;[Ljava/lang/String;ZZ)Lcom/pelvizo/utilcode/util/ShellUtils$CommandResult;", "")]
		public static unsafe global::Com.Pelvizo.Utilcode.Util.ShellUtils.CommandResult ExecCmd (string[] commands, string[] envp, bool isRooted, bool isNeedResultMsg)
		{
			// Two Java arrays are built here, commands first and envp second, and each is released
			// separately in finally.
			IntPtr native_commands = global::Android.Runtime.JNIEnv.NewArray (commands);
			IntPtr native_envp = global::Android.Runtime.JNIEnv.NewArray (envp);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_commands);
				__args [1] = new JniArgumentValue (native_envp);
				__args [2] = new JniArgumentValue (isRooted);
				__args [3] = new JniArgumentValue (isNeedResultMsg);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("execCmd.([Ljava/lang/String;[Ljava/lang/String;ZZ)Lcom/pelvizo/utilcode/util/ShellUtils$CommandResult;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.ShellUtils.CommandResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Each array is copied back and freed on its own, so a null envp does not stop the
				// commands array from being copied back and released.
				if (commands != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_commands, commands);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_commands);
				}
				if (envp != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_envp, envp);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_envp);
				}
				// Both managed arrays stay reachable until this point, after the native call and
				// both copy-backs have finished.
				GC.KeepAlive (commands);
				GC.KeepAlive (envp);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ShellUtils']/method[@name='execCmd' and count(parameter)=2 and parameter[1][@type='java.util.List&lt;java.lang.String&gt;'] and parameter[2][@type='boolean']]"
		[Register ("execCmd", "(Ljava/util/List;Z)Lcom/pelvizo/utilcode/util/ShellUtils$CommandResult;", "")]
		public static unsafe global::Com.Pelvizo.Utilcode.Util.ShellUtils.CommandResult ExecCmd (global::System.Collections.Generic.IList<string> commands, bool isRooted)
		{
			// Java List form of the command overloads; the list handle is the only reference to
			// release afterwards.
			IntPtr native_commands = global::Android.Runtime.JavaList<string>.ToLocalJniHandle (commands);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_commands);
				__args [1] = new JniArgumentValue (isRooted);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("execCmd.(Ljava/util/List;Z)Lcom/pelvizo/utilcode/util/ShellUtils$CommandResult;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.ShellUtils.CommandResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_commands);
				GC.KeepAlive (commands);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ShellUtils']/method[@name='execCmd' and count(parameter)=3 and parameter[1][@type='java.util.List&lt;java.lang.String&gt;'] and parameter[2][@type='boolean'] and parameter[3][@type='boolean']]"
		[Register ("execCmd", "(Ljava/util/List;ZZ)Lcom/pelvizo/utilcode/util/ShellUtils$CommandResult;", "")]
		public static unsafe global::Com.Pelvizo.Utilcode.Util.ShellUtils.CommandResult ExecCmd (global::System.Collections.Generic.IList<string> commands, bool isRooted, bool isNeedResultMsg)
		{
			// Same as the list overload above with isNeedResultMsg added; the Java method is
			// chosen by "(Ljava/util/List;ZZ)".
			IntPtr native_commands = global::Android.Runtime.JavaList<string>.ToLocalJniHandle (commands);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_commands);
				__args [1] = new JniArgumentValue (isRooted);
				__args [2] = new JniArgumentValue (isNeedResultMsg);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("execCmd.(Ljava/util/List;ZZ)Lcom/pelvizo/utilcode/util/ShellUtils$CommandResult;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.ShellUtils.CommandResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_commands);
				GC.KeepAlive (commands);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ShellUtils']/method[@name='execCmd' and count(parameter)=3 and parameter[1][@type='java.util.List&lt;java.lang.String&gt;'] and parameter[2][@type='java.util.List&lt;java.lang.String&gt;'] and parameter[3][@type='boolean']]"
		[Register ("execCmd", "(Ljava/util/List;Ljava/util/List;Z)Lcom/pelvizo/utilcode/util/ShellUtils$CommandResult;", "")]
		public static unsafe global::Com.Pelvizo.Utilcode.Util.ShellUtils.CommandResult ExecCmd (global::System.Collections.Generic.IList<string> commands, global::System.Collections.Generic.IList<string> envp, bool isRooted)
		{
			// Both commands and envp become Java List references; this is the one list overload
			// that takes an environment and has no isNeedResultMsg flag.
			IntPtr native_commands = global::Android.Runtime.JavaList<string>.ToLocalJniHandle (commands);
			IntPtr native_envp = global::Android.Runtime.JavaList<string>.ToLocalJniHandle (envp);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_commands);
				__args [1] = new JniArgumentValue (native_envp);
				__args [2] = new JniArgumentValue (isRooted);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("execCmd.(Ljava/util/List;Ljava/util/List;Z)Lcom/pelvizo/utilcode/util/ShellUtils$CommandResult;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.ShellUtils.CommandResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Both list references are deleted before the keep-alive calls, so the managed
				// lists stay reachable until the references built from them are gone.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_commands);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_envp);
				GC.KeepAlive (commands);
				GC.KeepAlive (envp);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ShellUtils']/method[@name='execCmdAsync' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='boolean'] and parameter[3][@type='boolean'] and parameter[4][@type='com.pelvizo.utilcode.util.Utils.Consumer&lt;com.pelvizo.utilcode.util.ShellUtils.CommandResult&gt;']]"
		[Register ("execCmdAsync", "(Ljava/lang/String;ZZLcom/pelvizo/utilcode/util/Utils$Consumer;)Lcom/pelvizo/utilcode/util/Utils$Task;", "")]
		public static unsafe global::Com.Pelvizo.Utilcode.Util.Utils.Task ExecCmdAsync (string command, bool isRooted, bool isNeedResultMsg, global::Com.Pelvizo.Utilcode.Util.Utils.IConsumer consumer)
		{
			// Async form taking a single command string; it returns a Utils.Task wrapper rather
			// than waiting for a CommandResult.
			IntPtr native_command = global::Android.Runtime.JNIEnv.NewString (command);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_command);
				__args [1] = new JniArgumentValue (isRooted);
				__args [2] = new JniArgumentValue (isNeedResultMsg);
				// A null consumer is passed as a zero handle, which is Java null; otherwise the
				// consumer must be a Java.Lang.Object subclass, or this cast throws
				// InvalidCastException before the Java method is ever called.
				__args [3] = new JniArgumentValue ((consumer == null) ? IntPtr.Zero : ((global::Java.Lang.Object) consumer).Handle);
				// The signature's last parameter is the Java Utils$Consumer type and its return
				// type is Utils$Task, so the Java method is picked by consumer and return type as
				// well as by the command type.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("execCmdAsync.(Ljava/lang/String;ZZLcom/pelvizo/utilcode/util/Utils$Consumer;)Lcom/pelvizo/utilcode/util/Utils$Task;", __args);
				// The returned Task reference is owned by the new wrapper, as with CommandResult
				// in the ExecCmd overloads.
				return global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.Utils.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_command);
				// Keeps the consumer's managed peer alive until the call has returned; it is not
				// deleted here, since its handle belongs to the consumer object and not to this
				// method.
				GC.KeepAlive (consumer);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ShellUtils']/method[@name='execCmdAsync' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='boolean'] and parameter[3][@type='com.pelvizo.utilcode.util.Utils.Consumer&lt;com.pelvizo.utilcode.util.ShellUtils.CommandResult&gt;']]"
		[Register ("execCmdAsync", "(Ljava/lang/String;ZLcom/pelvizo/utilcode/util/Utils$Consumer;)Lcom/pelvizo/utilcode/util/Utils$Task;", "")]
		public static unsafe global::Com.Pelvizo.Utilcode.Util.Utils.Task ExecCmdAsync (string command, bool isRooted, global::Com.Pelvizo.Utilcode.Util.Utils.IConsumer consumer)
		{
			// Three-argument async form with no isNeedResultMsg flag; the consumer takes the third
			// slot, matching "(Ljava/lang/String;ZLcom/.../Utils$Consumer;)".
			IntPtr native_command = global::Android.Runtime.JNIEnv.NewString (command);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_command);
				__args [1] = new JniArgumentValue (isRooted);
				__args [2] = new JniArgumentValue ((consumer == null) ? IntPtr.Zero : ((global::Java.Lang.Object) consumer).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("execCmdAsync.(Ljava/lang/String;ZLcom/pelvizo/utilcode/util/Utils$Consumer;)Lcom/pelvizo/utilcode/util/Utils$Task;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.Utils.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_command);
				GC.KeepAlive (consumer);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ShellUtils']/method[@name='execCmdAsync' and count(parameter)=4 and parameter[1][@type='java.lang.String[]'] and parameter[2][@type='boolean'] and parameter[3][@type='boolean'] and parameter[4][@type='com.pelvizo.utilcode.util.Utils.Consumer&lt;com.pelvizo.utilcode.util.ShellUtils.CommandResult&gt;']]"
		[Register ("execCmdAsync", "([Ljava/lang/String;ZZLcom/pelvizo/utilcode/util/Utils$Consumer;)Lcom/pelvizo/utilcode/util/Utils$Task;", "")]
		public static unsafe global::Com.Pelvizo.Utilcode.Util.Utils.Task ExecCmdAsync (string[] commands, bool isRooted, bool isNeedResultMsg, global::Com.Pelvizo.Utilcode.Util.Utils.IConsumer consumer)
		{
			// Async form for a command array; the array is copied back into commands after the
			// call, like the synchronous array overloads.
			IntPtr native_commands = global::Android.Runtime.JNIEnv.NewArray (commands);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_commands);
				__args [1] = new JniArgumentValue (isRooted);
				__args [2] = new JniArgumentValue (isNeedResultMsg);
				__args [3] = new JniArgumentValue ((consumer == null) ? IntPtr.Zero : ((global::Java.Lang.Object) consumer).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("execCmdAsync.([Ljava/lang/String;ZZLcom/pelvizo/utilcode/util/Utils$Consumer;)Lcom/pelvizo/utilcode/util/Utils$Task;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.Utils.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Copy-back and delete happen only when a Java array was actually made from a
				// non-null commands array.
				if (commands != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_commands, commands);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_commands);
				}
				GC.KeepAlive (commands);
				GC.KeepAlive (consumer);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ShellUtils']/method[@name='execCmdAsync' and count(parameter)=3 and parameter[1][@type='java.lang.String[]'] and parameter[2][@type='boolean'] and parameter[3][@type='com.pelvizo.utilcode.util.Utils.Consumer&lt;com.pelvizo.utilcode.util.ShellUtils.CommandResult&gt;']]"
		[Register ("execCmdAsync", "([Ljava/lang/String;ZLcom/pelvizo/utilcode/util/Utils$Consumer;)Lcom/pelvizo/utilcode/util/Utils$Task;", "")]
		public static unsafe global::Com.Pelvizo.Utilcode.Util.Utils.Task ExecCmdAsync (string[] commands, bool isRooted, global::Com.Pelvizo.Utilcode.Util.Utils.IConsumer consumer)
		{
			// Three-argument array async form, the consumer third; cleanup matches the
			// four-argument version.
			IntPtr native_commands = global::Android.Runtime.JNIEnv.NewArray (commands);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_commands);
				__args [1] = new JniArgumentValue (isRooted);
				__args [2] = new JniArgumentValue ((consumer == null) ? IntPtr.Zero : ((global::Java.Lang.Object) consumer).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("execCmdAsync.([Ljava/lang/String;ZLcom/pelvizo/utilcode/util/Utils$Consumer;)Lcom/pelvizo/utilcode/util/Utils$Task;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.Utils.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				if (commands != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_commands, commands);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_commands);
				}
				GC.KeepAlive (commands);
				GC.KeepAlive (consumer);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ShellUtils']/method[@name='execCmdAsync' and count(parameter)=4 and parameter[1][@type='java.util.List&lt;java.lang.String&gt;'] and parameter[2][@type='boolean'] and parameter[3][@type='boolean'] and parameter[4][@type='com.pelvizo.utilcode.util.Utils.Consumer&lt;com.pelvizo.utilcode.util.ShellUtils.CommandResult&gt;']]"
		[Register ("execCmdAsync", "(Ljava/util/List;ZZLcom/pelvizo/utilcode/util/Utils$Consumer;)Lcom/pelvizo/utilcode/util/Utils$Task;", "")]
		public static unsafe global::Com.Pelvizo.Utilcode.Util.Utils.Task ExecCmdAsync (global::System.Collections.Generic.IList<string> commands, bool isRooted, bool isNeedResultMsg, global::Com.Pelvizo.Utilcode.Util.Utils.IConsumer consumer)
		{
			// Async form for a command list; the Java list reference is deleted in finally and
			// nothing is copied back into commands.
			IntPtr native_commands = global::Android.Runtime.JavaList<string>.ToLocalJniHandle (commands);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_commands);
				__args [1] = new JniArgumentValue (isRooted);
				__args [2] = new JniArgumentValue (isNeedResultMsg);
				__args [3] = new JniArgumentValue ((consumer == null) ? IntPtr.Zero : ((global::Java.Lang.Object) consumer).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("execCmdAsync.(Ljava/util/List;ZZLcom/pelvizo/utilcode/util/Utils$Consumer;)Lcom/pelvizo/utilcode/util/Utils$Task;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.Utils.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_commands);
				GC.KeepAlive (commands);
				GC.KeepAlive (consumer);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ShellUtils']/method[@name='execCmdAsync' and count(parameter)=3 and parameter[1][@type='java.util.List&lt;java.lang.String&gt;'] and parameter[2][@type='boolean'] and parameter[3][@type='com.pelvizo.utilcode.util.Utils.Consumer&lt;com.pelvizo.utilcode.util.ShellUtils.CommandResult&gt;']]"
		[Register ("execCmdAsync", "(Ljava/util/List;ZLcom/pelvizo/utilcode/util/Utils$Consumer;)Lcom/pelvizo/utilcode/util/Utils$Task;", "")]
		public static unsafe global::Com.Pelvizo.Utilcode.Util.Utils.Task ExecCmdAsync (global::System.Collections.Generic.IList<string> commands, bool isRooted, global::Com.Pelvizo.Utilcode.Util.Utils.IConsumer consumer)
		{
			// Three-argument list async form with the consumer in the third slot; cleanup matches
			// the four-argument list version.
			IntPtr native_commands = global::Android.Runtime.JavaList<string>.ToLocalJniHandle (commands);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_commands);
				__args [1] = new JniArgumentValue (isRooted);
				__args [2] = new JniArgumentValue ((consumer == null) ? IntPtr.Zero : ((global::Java.Lang.Object) consumer).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("execCmdAsync.(Ljava/util/List;ZLcom/pelvizo/utilcode/util/Utils$Consumer;)Lcom/pelvizo/utilcode/util/Utils$Task;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.Utils.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_commands);
				GC.KeepAlive (commands);
				GC.KeepAlive (consumer);
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ShellUtils.CommandResult']"
		[Register ("com/pelvizo/utilcode/util/ShellUtils$CommandResult", DoNotGenerateAcw=true)]
		public class CommandResult : global::Java.Lang.Object {

			// Metadata.xml XPath field reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ShellUtils.CommandResult']/field[@name='errorMsg']"
			[Register ("errorMsg")]
			public string ErrorMsg {
				// Each read fetches the Java field afresh, so the value always reflects the Java
				// object's current errorMsg; a null Java string comes back as a null C# string.
				get {
					return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("errorMsg.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
				}
				set {
					// Each write builds a new Java string from value; null becomes a zero handle
					// and stores Java null into the field.
					IntPtr native_value = JNIEnv.NewString (value);
					try {
						// The field is named by "errorMsg" plus its JNI type "Ljava/lang/String;",
						// so a mismatched type in this string would make the lookup fail at run
						// time.
						_members.InstanceFields.SetValue ("errorMsg.Ljava/lang/String;", this, new JniObjectReference (native_value));
					} finally {
						// After the store, the Java field keeps its own reference to the string,
						// so the temporary local reference can be freed here.
						JNIEnv.DeleteLocalRef (native_value);
					}
				}
			}

			/// <summary>
			/// This nested _members hides the outer class's field of the same name, so every field
			/// and constructor lookup in CommandResult resolves against the CommandResult Java
			/// class.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/pelvizo/utilcode/util/ShellUtils$CommandResult", typeof (CommandResult));
			// Metadata.xml XPath field reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ShellUtils.CommandResult']/field[@name='result']"
			[Register ("result")]
			public int Result {
				get {
					// The "result.I" key names an int field; the value is read straight from the
					// Java object on every access.
					return _members.InstanceFields.GetInt32Value ("result.I", this);
				}
				set {
					// Writes the int straight into the Java object's field; no managed copy is
					// kept.
					_members.InstanceFields.SetValue ("result.I", this, value);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ShellUtils.CommandResult']/field[@name='successMsg']"
			[Register ("successMsg")]
			public string SuccessMsg {
				get {
					// Same pattern as ErrorMsg, using the "successMsg" field name.
					return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("successMsg.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
				}
				set {
					// Converts value to a temporary Java string, stores it in successMsg, then
					// frees the temporary in finally.
					IntPtr native_value = JNIEnv.NewString (value);
					try {
						_members.InstanceFields.SetValue ("successMsg.Ljava/lang/String;", this, new JniObjectReference (native_value));
					} finally {
						JNIEnv.DeleteLocalRef (native_value);
					}
				}
			}

			/// <summary>
			/// Class handle of the nested Java class, read from CommandResult's own member table.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Makes inherited Java calls on a CommandResult use the nested class's member table
			/// rather than ShellUtils's.
			/// </summary>
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Protected so that managed subclasses and the runtime can wrap an existing Java
			/// CommandResult reference.
			/// </summary>
			protected CommandResult (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ShellUtils.CommandResult']/constructor[@name='ShellUtils.CommandResult' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String']]"
			[Register (".ctor", "(ILjava/lang/String;Ljava/lang/String;)V", "")]
			public unsafe CommandResult (int result, string successMsg, string errorMsg) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// The base call starts with a zero handle; a non-zero handle here means the
				// instance is already bound to a Java object, so no second Java object is created.
				if (Handle != IntPtr.Zero)
					return;

				// Both messages are turned into local Java strings first; either may be null and
				// is then passed as Java null.
				IntPtr native_successMsg = JNIEnv.NewString (successMsg);
				IntPtr native_errorMsg = JNIEnv.NewString (errorMsg);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [3];
					__args [0] = new JniArgumentValue (result);
					__args [1] = new JniArgumentValue (native_successMsg);
					__args [2] = new JniArgumentValue (native_errorMsg);
						// GetType() lets a managed subclass create an instance of its own Java
						// type; the signature "(ILjava/lang/String;Ljava/lang/String;)V" selects
						// the int, String, String constructor.
						var __r = _members.InstanceMethods.StartCreateInstance ("(ILjava/lang/String;Ljava/lang/String;)V", GetType (), __args);
						// The handle is attached to this wrapper before the Java constructor runs,
						// so any call back into managed code during construction finds this object
						// already bound.
						SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
						// Runs the Java constructor with the same three arguments once the new
						// object is bound to this wrapper.
						_members.InstanceMethods.FinishCreateInstance ("(ILjava/lang/String;Ljava/lang/String;)V", this, __args);
				} finally {
					// The Java object holds its own references to the strings it keeps, so both
					// temporaries are freed here even when construction throws.
					JNIEnv.DeleteLocalRef (native_successMsg);
					JNIEnv.DeleteLocalRef (native_errorMsg);
				}
			}

		}
	}
}
