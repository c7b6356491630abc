/*
 * Wraps a Java reflection helper whose calls chain fluently. The static Reflect overloads start a
 * chain from a Class, an object, or a class name (optionally with a ClassLoader) and return a
 * ReflectUtils wrapper. Field, Method and NewInstance are instance calls on that wrapper, and each
 * returns another ReflectUtils, so calls can be strung together. Get and Proxy end a chain with a
 * plain Java object. Instance calls go through InvokeAbstractObjectMethod with this as the target.
 * The nested ReflectException binds a Java RuntimeException subclass whose constructors create the
 * Java object themselves.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Android.Runtime;
using Java.Interop;

namespace Com.Pelvizo.Utilcode.Util;

/// <summary>
/// Binds the Java class. DoNotGenerateAcw=true means no callable wrapper is produced for it.
/// </summary>
[Register ("com/pelvizo/utilcode/util/ReflectUtils", DoNotGenerateAcw=true)]
public sealed class ReflectUtils : global::Java.Lang.Object
{
	/// <summary>
	/// Returns the JNI class handle from _members.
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
	/// The runtime uses this to wrap Java references, for example the ones returned by Reflect.
	/// Callers never construct instances directly.
	/// </summary>
	internal ReflectUtils (IntPtr javaReference, JniHandleOwnership transfer)
		: base (javaReference, transfer)
	{
	}

	/// <summary>
	/// A table keyed by the JNI class name, used for both static and instance lookups.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/pelvizo/utilcode/util/ReflectUtils", typeof (ReflectUtils));

	// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ReflectUtils']/method[@name='field' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
	[Register ("field", "(Ljava/lang/String;)Lcom/pelvizo/utilcode/util/ReflectUtils;", "")]
	public unsafe ReflectUtils Field (string name)
	{
		// The signature "(Ljava/lang/String;)Lcom/pelvizo/utilcode/util/ReflectUtils;" takes one
		// String and returns another wrapper, which is what lets calls chain.
		const string __id = "field.(Ljava/lang/String;)Lcom/pelvizo/utilcode/util/ReflectUtils;";
		IntPtr native_name = JNIEnv.NewString (name);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_name);
			// Calls the Java method on the object this wrapper holds, dispatching virtually
			// through that object's own class.
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
			// Turns the returned reference into a ReflectUtils wrapper and hands over the local
			// reference. The ! does not stop a Java null from arriving.
			return global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.ReflectUtils> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		} finally {
			JNIEnv.DeleteLocalRef (native_name);
		}
	}

	/// <summary>
	/// The $ in the Java name marks a nested Java class, which mirrors this nested C# type.
	/// </summary>
	[Register ("com/pelvizo/utilcode/util/ReflectUtils$ReflectException", DoNotGenerateAcw=true)]
	public class ReflectException : Java.Lang.RuntimeException
	{
		/// <summary>
		/// new hides the class_ref inherited from RuntimeException, so this one returns the nested
		/// class's own handle.
		/// </summary>
		internal static new IntPtr class_ref {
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
		/// Used by the runtime to wrap an existing Java exception, and available to subclasses.
		/// </summary>
		protected ReflectException (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}

		/// <summary>
		/// A separate table for the nested Java class. The constructors below use it to create
		/// instances.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/pelvizo/utilcode/util/ReflectUtils$ReflectException", typeof (ReflectUtils.ReflectException));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ReflectUtils.ReflectException']/constructor[@name='ReflectUtils.ReflectException' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register (".ctor", "(Ljava/lang/String;)V", "")]
		public unsafe ReflectException (string? message) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base constructor is called with IntPtr.Zero, so normally no Java object exists
			// yet. If a handle is already set, the constructor returns early so a second Java
			// instance is never created.
			if (Handle != IntPtr.Zero)
				return;
			// The message may be null. The resulting local reference is freed in the finally
			// block.
			IntPtr native_message = JNIEnv.NewString (message);

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_message);
				// Passing this.GetType() lets a managed subclass get a Java instance of its own
				// class, not just this one.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;)V", ((object) this).GetType (), __args);
				// The handle is bound before FinishCreateInstance runs the Java constructor, so
				// the managed peer already exists if that constructor calls back into managed
				// code.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;)V", this, __args);
			} finally {
				// Frees the message reference once the Java object holds its own copy, and also
				// when creation throws.
				JNIEnv.DeleteLocalRef (native_message);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ReflectUtils.ReflectException']/constructor[@name='ReflectUtils.ReflectException' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Throwable']]"
		[Register (".ctor", "(Ljava/lang/String;Ljava/lang/Throwable;)V", "")]
		public unsafe ReflectException (string? message, global::Java.Lang.Throwable? cause) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Same early return as the one-argument constructor, so the Java object is created at
			// most once.
			if (Handle != IntPtr.Zero)
				return;
			IntPtr native_message = JNIEnv.NewString (message);

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_message);
				// A null cause is passed as a Java null reference.
				__args [1] = new JniArgumentValue (cause == null ? IntPtr.Zero : cause.Handle);
				// The signature string must match the Java constructor, here one taking String and
				// Throwable, in that order.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;Ljava/lang/Throwable;)V", ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;Ljava/lang/Throwable;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_message);
				// Keeps cause reachable until after the Java constructor has used its handle, so
				// it cannot be finalized mid-call.
				GC.KeepAlive (cause);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ReflectUtils.ReflectException']/constructor[@name='ReflectUtils.ReflectException' and count(parameter)=1 and parameter[1][@type='java.lang.Throwable']]"
		[Register (".ctor", "(Ljava/lang/Throwable;)V", "")]
		public unsafe ReflectException (global::Java.Lang.Throwable? cause) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when a Java instance is already attached.
			if (Handle != IntPtr.Zero)
				return;
			// There is no string to convert, so the finally block only keeps cause alive.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (cause == null ? IntPtr.Zero : cause.Handle);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/Throwable;)V", ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/Throwable;)V", this, __args);
			} finally {
				// Holds cause until the handle passed in __args is no longer needed.
				GC.KeepAlive (cause);
			}
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ReflectUtils']/method[@name='field' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Object']]"
	[Register ("field", "(Ljava/lang/String;Ljava/lang/Object;)Lcom/pelvizo/utilcode/util/ReflectUtils;", "")]
	public unsafe ReflectUtils Field (string name, global::Java.Lang.Object? value)
	{
		// Takes a String name and an Object value, and returns a wrapper, so this overload also
		// chains.
		const string __id = "field.(Ljava/lang/String;Ljava/lang/Object;)Lcom/pelvizo/utilcode/util/ReflectUtils;";
		IntPtr native_name = JNIEnv.NewString (name);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_name);
			// A null value is sent as a Java null. Otherwise the value's existing handle is passed
			// without copying.
			__args [1] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.ReflectUtils> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		} finally {
			JNIEnv.DeleteLocalRef (native_name);
			// Frees the name reference and keeps value alive until after the call that used its
			// handle.
			GC.KeepAlive (value);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ReflectUtils']/method[@name='get' and count(parameter)=0]"
	[Register ("get", "()Ljava/lang/Object;", "")]
	[Java.Interop.JavaTypeParameters (new string[] {"T"})]
	public unsafe global::Java.Lang.Object? Get ()
	{
		// The Java method is generic in T, but on this side it returns Object. Callers convert the
		// result themselves, for example with JavaCast.
		const string __id = "get.()Ljava/lang/Object;";
		var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
		// This has no !, unlike the chaining methods, because the result is declared nullable. A
		// Java null becomes null here.
		return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ReflectUtils']/method[@name='method' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
	[Register ("method", "(Ljava/lang/String;)Lcom/pelvizo/utilcode/util/ReflectUtils;", "")]
	public unsafe ReflectUtils Method (string name)
	{
		// This one-String overload is separate from the params overload. Method("x") therefore
		// binds here and calls the Java method with signature (String).
		const string __id = "method.(Ljava/lang/String;)Lcom/pelvizo/utilcode/util/ReflectUtils;";
		IntPtr native_name = JNIEnv.NewString (name);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_name);
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
			// Wraps the returned object as the next ReflectUtils in the chain.
			return global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.ReflectUtils> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		} finally {
			JNIEnv.DeleteLocalRef (native_name);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ReflectUtils']/method[@name='method' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Object...']]"
	[Register ("method", "(Ljava/lang/String;[Ljava/lang/Object;)Lcom/pelvizo/utilcode/util/ReflectUtils;", "")]
	[SuppressMessage ("Microsoft.Design", "CA1062:Validate arguments of public methods.", MessageId = "1", Justification = "Array is created by C# compiler; nothing to verify.")]
	public unsafe ReflectUtils Method (string name, params global::Java.Lang.Object?[]? args)
	{
		// "[Ljava/lang/Object;" is the Java Object[] parameter behind the params array.
		const string __id = "method.(Ljava/lang/String;[Ljava/lang/Object;)Lcom/pelvizo/utilcode/util/ReflectUtils;";
		IntPtr native_name = JNIEnv.NewString (name);
		// Builds a Java Object[] from args. For example, Method("m", a, b) produces a Java array
		// of length 2 holding a's and b's handles.
		IntPtr native_args = JNIEnv.NewArray (args);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_name);
			__args [1] = new JniArgumentValue (native_args);
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.ReflectUtils> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		} finally {
			JNIEnv.DeleteLocalRef (native_name);
			// Only a non-null args array has a Java array to copy back and free. Method("m", null)
			// passes args as null and skips both steps.
			if (args != null) {
				// Copies the Java array's elements back into args, so any element the Java side
				// replaced is visible to the caller.
				JNIEnv.CopyArray (native_args, args);
				JNIEnv.DeleteLocalRef (native_args);
			}
			// Keeps the managed array and its elements alive until the Java array is no longer in
			// use.
			GC.KeepAlive (args);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ReflectUtils']/method[@name='newInstance' and count(parameter)=0]"
	[Register ("newInstance", "()Lcom/pelvizo/utilcode/util/ReflectUtils;", "")]
	public unsafe ReflectUtils NewInstance ()
	{
		// The no-argument overload, with signature "()", and a wrapper as its result.
		const string __id = "newInstance.()Lcom/pelvizo/utilcode/util/ReflectUtils;";
		var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
		return global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.ReflectUtils> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ReflectUtils']/method[@name='newInstance' and count(parameter)=1 and parameter[1][@type='java.lang.Object...']]"
	[Register ("newInstance", "([Ljava/lang/Object;)Lcom/pelvizo/utilcode/util/ReflectUtils;", "")]
	[SuppressMessage ("Microsoft.Design", "CA1062:Validate arguments of public methods.", MessageId = "0", Justification = "Array is created by C# compiler; nothing to verify.")]
	public unsafe ReflectUtils NewInstance (params global::Java.Lang.Object?[]? args)
	{
		const string __id = "newInstance.([Ljava/lang/Object;)Lcom/pelvizo/utilcode/util/ReflectUtils;";
		// Converts the params array into a Java Object[]. NewInstance() binds to the overload
		// above, so an empty array only appears when one is passed explicitly.
		IntPtr native_args = JNIEnv.NewArray (args);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_args);
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.ReflectUtils> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		} finally {
			// Copies elements back and frees the Java array only when args was non-null, as in the
			// params Method overload.
			if (args != null) {
				JNIEnv.CopyArray (native_args, args);
				JNIEnv.DeleteLocalRef (native_args);
			}
			GC.KeepAlive (args);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ReflectUtils']/method[@name='proxy' and count(parameter)=1 and parameter[1][@type='java.lang.Class&lt;?&gt;']]"
	[Register ("proxy", "(Ljava/lang/Class;)Ljava/lang/Object;", "")]
	[Java.Interop.JavaTypeParameters (new string[] {"P"})]
	public unsafe global::Java.Lang.Object? Proxy (global::Java.Lang.Class? proxyType)
	{
		// The Java method is generic in P and returns Object on this side. The caller casts the
		// result to the interface it asked for.
		const string __id = "proxy.(Ljava/lang/Class;)Ljava/lang/Object;";
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null proxyType is passed as a Java null reference.
			__args [0] = new JniArgumentValue (proxyType == null ? IntPtr.Zero : ((global::Java.Lang.Object) proxyType).Handle);
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			// Keeps proxyType alive until the call that used its handle has returned.
			GC.KeepAlive (proxyType);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ReflectUtils']/method[@name='reflect' and count(parameter)=1 and parameter[1][@type='java.lang.Class&lt;?&gt;']]"
	[Register ("reflect", "(Ljava/lang/Class;)Lcom/pelvizo/utilcode/util/ReflectUtils;", "")]
	public static unsafe ReflectUtils Reflect (global::Java.Lang.Class? clazz)
	{
		// Static, so it needs no existing wrapper. It is one of the entry points that start a
		// chain, here from a Class.
		const string __id = "reflect.(Ljava/lang/Class;)Lcom/pelvizo/utilcode/util/ReflectUtils;";
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (clazz == null ? IntPtr.Zero : ((global::Java.Lang.Object) clazz).Handle);
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			// Wraps the Java result as the first ReflectUtils of a chain.
			return global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.ReflectUtils> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		} finally {
			GC.KeepAlive (clazz);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ReflectUtils']/method[@name='reflect' and count(parameter)=1 and parameter[1][@type='java.lang.Object']]"
	[Register ("reflect", "(Ljava/lang/Object;)Lcom/pelvizo/utilcode/util/ReflectUtils;", "")]
	public static unsafe ReflectUtils Reflect (global::Java.Lang.Object? @object)
	{
		// Starts a chain from an existing object. The @ only lets the C# keyword object serve as
		// the parameter name.
		const string __id = "reflect.(Ljava/lang/Object;)Lcom/pelvizo/utilcode/util/ReflectUtils;";
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null object is sent as a Java null reference.
			__args [0] = new JniArgumentValue (@object == null ? IntPtr.Zero : ((global::Java.Lang.Object) @object).Handle);
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			return global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.ReflectUtils> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		} finally {
			GC.KeepAlive (@object);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ReflectUtils']/method[@name='reflect' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
	[Register ("reflect", "(Ljava/lang/String;)Lcom/pelvizo/utilcode/util/ReflectUtils;", "")]
	public static unsafe ReflectUtils Reflect (string? className)
	{
		// Starts a chain from a class name given as a string. A null name becomes a Java null,
		// since NewString receives null.
		const string __id = "reflect.(Ljava/lang/String;)Lcom/pelvizo/utilcode/util/ReflectUtils;";
		IntPtr native_className = JNIEnv.NewString (className);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_className);
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			return global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.ReflectUtils> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		} finally {
			// Frees the class-name string reference whether or not the Java call threw.
			JNIEnv.DeleteLocalRef (native_className);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ReflectUtils']/method[@name='reflect' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.ClassLoader']]"
	[Register ("reflect", "(Ljava/lang/String;Ljava/lang/ClassLoader;)Lcom/pelvizo/utilcode/util/ReflectUtils;", "")]
	public static unsafe ReflectUtils Reflect (string? className, global::Java.Lang.ClassLoader? classLoader)
	{
		// Like the string overload, but also passes a ClassLoader in the second slot, matching the
		// signature order.
		const string __id = "reflect.(Ljava/lang/String;Ljava/lang/ClassLoader;)Lcom/pelvizo/utilcode/util/ReflectUtils;";
		IntPtr native_className = JNIEnv.NewString (className);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_className);
			// A null classLoader is passed as a Java null reference.
			__args [1] = new JniArgumentValue (classLoader == null ? IntPtr.Zero : ((global::Java.Lang.Object) classLoader).Handle);
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			return global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.ReflectUtils> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		} finally {
			JNIEnv.DeleteLocalRef (native_className);
			// Frees the name reference and keeps classLoader alive until the call is finished.
			GC.KeepAlive (classLoader);
		}
	}
}
