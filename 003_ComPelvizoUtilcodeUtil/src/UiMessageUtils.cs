/*
 * Exposes a Java message-dispatch class to .NET. A shared instance, obtained through Instance,
 * adds and removes IUiMessageCallback listeners, with or without an integer id, and Send passes an
 * id with an optional payload to the Java side. Each call packs its arguments into a
 * stack-allocated JniArgumentValue array and invokes the Java method through the static _members
 * table, keyed by name-plus-signature strings. Messages come back as UiMessage wrappers, whose Id
 * and Object read through Java getters. IUiMessageCallbackInvoker bridges callbacks in both
 * directions: it calls Java listener objects from .NET, and it routes Java calls of handleMessage
 * into managed implementations.
 */
#pragma warning disable 1591

using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Pelvizo.Utilcode.Util {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='UiMessageUtils']"
	[global::Android.Runtime.Register ("com/pelvizo/utilcode/util/UiMessageUtils", DoNotGenerateAcw=true)]
	public sealed class UiMessageUtils : global::Java.Lang.Object, global::Android.OS.Handler.ICallback {
		/// <summary>
		/// JNI class handle that _members resolved for the bound Java class, shared by every
		/// instance.
		/// </summary>
		internal new static nint class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Gives the Java.Lang.Object base the member table it uses to reach this class's Java
			// methods.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override nint ThresholdClass {
			// Reports the Java class handle the base type associates with this wrapper; it equals
			// class_ref because both read _members.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			// Managed counterpart of ThresholdClass: the type _members was built with,
			// UiMessageUtils itself.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object rather than creating one; transfer states whether the
		/// wrapper takes over javaReference or leaves it with the caller.
		/// </summary>
		internal UiMessageUtils (nint javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='UiMessageUtils']/method[@name='getInstance' and count(parameter)=0]"
		public static unsafe global::Com.Pelvizo.Utilcode.Util.UiMessageUtils Instance {
			[global::Android.Runtime.Register ("getInstance", "()Lcom/pelvizo/utilcode/util/UiMessageUtils;", "")]
			get {
				const string __id = "getInstance.()Lcom/pelvizo/utilcode/util/UiMessageUtils;";
				// Static call with no arguments, hence null for the argument pointer.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// TransferLocalRef hands the returned local reference to the wrapper, so no
				// DeleteLocalRef is needed here; the trailing ! only suppresses the nullable
				// warning and checks nothing.
				return global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.UiMessageUtils> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='UiMessageUtils']/method[@name='addListener' and count(parameter)=1 and parameter[1][@type='com.pelvizo.utilcode.util.UiMessageUtils.UiMessageCallback']]"
		[global::Android.Runtime.Register ("addListener", "(Lcom/pelvizo/utilcode/util/UiMessageUtils$UiMessageCallback;)V", "")]
		public unsafe void AddListener (global::Com.Pelvizo.Utilcode.Util.UiMessageUtils.IUiMessageCallback listener)
		{
			const string __id = "addListener.(Lcom/pelvizo/utilcode/util/UiMessageUtils$UiMessageCallback;)V";
			try {
				var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// A null listener goes to Java as a zero handle, that is Java null; a non-null
				// listener must derive from Java.Lang.Object, or the cast throws
				// InvalidCastException before any Java call is made.
				__args [0] = new global::Java.Interop.JniArgumentValue ((listener == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				// Virtual dispatch, so the Java object's own addListener implementation runs.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps the managed listener reachable until the JNI call returns, so its handle
				// cannot be released by collection while Java is still using it.
				global::System.GC.KeepAlive (listener);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='UiMessageUtils']/method[@name='addListener' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='com.pelvizo.utilcode.util.UiMessageUtils.UiMessageCallback']]"
		[global::Android.Runtime.Register ("addListener", "(ILcom/pelvizo/utilcode/util/UiMessageUtils$UiMessageCallback;)V", "")]
		public unsafe void AddListener (int id, global::Com.Pelvizo.Utilcode.Util.UiMessageUtils.IUiMessageCallback listener)
		{
			const string __id = "addListener.(ILcom/pelvizo/utilcode/util/UiMessageUtils$UiMessageCallback;)V";
			try {
				var __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				// Argument order must match the signature (ILcom/...;)V: the int id first, then
				// the listener reference.
				__args [0] = new global::Java.Interop.JniArgumentValue (id);
				__args [1] = new global::Java.Interop.JniArgumentValue ((listener == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (listener);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='UiMessageUtils']/method[@name='handleMessage' and count(parameter)=1 and parameter[1][@type='android.os.Message']]"
		[global::Android.Runtime.Register ("handleMessage", "(Landroid/os/Message;)Z", "")]
		public unsafe bool HandleMessage (global::Android.OS.Message? msg)
		{
			const string __id = "handleMessage.(Landroid/os/Message;)Z";
			try {
				var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// Casting to object first forces a reference null test; a null msg is sent as a
				// zero handle.
				__args [0] = new global::Java.Interop.JniArgumentValue (((object) msg) == null ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) msg).Handle);
				// The Java boolean becomes the Handler.ICallback result, where true tells the
				// Android Handler that no further handling is needed.
				return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (msg);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='UiMessageUtils']/method[@name='removeListener' and count(parameter)=1 and parameter[1][@type='com.pelvizo.utilcode.util.UiMessageUtils.UiMessageCallback']]"
		[global::Android.Runtime.Register ("removeListener", "(Lcom/pelvizo/utilcode/util/UiMessageUtils$UiMessageCallback;)V", "")]
		public unsafe void RemoveListener (global::Com.Pelvizo.Utilcode.Util.UiMessageUtils.IUiMessageCallback listener)
		{
			const string __id = "removeListener.(Lcom/pelvizo/utilcode/util/UiMessageUtils$UiMessageCallback;)V";
			try {
				var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// Same marshalling rules as AddListener: null becomes Java null, and a listener
				// that is not a Java.Lang.Object throws on the cast.
				__args [0] = new global::Java.Interop.JniArgumentValue ((listener == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (listener);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='UiMessageUtils']/method[@name='removeListener' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='com.pelvizo.utilcode.util.UiMessageUtils.UiMessageCallback']]"
		[global::Android.Runtime.Register ("removeListener", "(ILcom/pelvizo/utilcode/util/UiMessageUtils$UiMessageCallback;)V", "")]
		public unsafe void RemoveListener (int id, global::Com.Pelvizo.Utilcode.Util.UiMessageUtils.IUiMessageCallback listener)
		{
			const string __id = "removeListener.(ILcom/pelvizo/utilcode/util/UiMessageUtils$UiMessageCallback;)V";
			try {
				var __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				// Mirrors the two-argument AddListener layout, id first and listener second.
				__args [0] = new global::Java.Interop.JniArgumentValue (id);
				__args [1] = new global::Java.Interop.JniArgumentValue ((listener == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (listener);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='UiMessageUtils']/method[@name='removeListeners' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("removeListeners", "(I)V", "")]
		public unsafe void RemoveListeners (int id)
		{
			const string __id = "removeListeners.(I)V";
			// Only an int is passed, by value, so no try/finally or KeepAlive is needed.
			var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			__args [0] = new global::Java.Interop.JniArgumentValue (id);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='UiMessageUtils']/method[@name='send' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("send", "(I)V", "")]
		public unsafe void Send (int id)
		{
			const string __id = "send.(I)V";
			var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			__args [0] = new global::Java.Interop.JniArgumentValue (id);
			// Nonvirtual dispatch calls the send of UiMessageUtils directly instead of looking up
			// an override, unlike the listener methods.
			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='UiMessageUtils']/method[@name='send' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='java.lang.Object']]"
		[global::Android.Runtime.Register ("send", "(ILjava/lang/Object;)V", "")]
		public unsafe void Send (int id, global::Java.Lang.Object? obj)
		{
			const string __id = "send.(ILjava/lang/Object;)V";
			try {
				var __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (id);
				// obj may be null and is then sent as Java null; no cast is needed because the
				// parameter is already a Java.Lang.Object.
				__args [1] = new global::Java.Interop.JniArgumentValue ((obj == null) ? global::System.IntPtr.Zero : obj.Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (obj);
			}
		}

		/// <summary>
		/// Static member table for the Java class: it resolves the class and looks up method IDs by
		/// the name.signature strings used as __id in each method, so those strings must match the
		/// Java declarations exactly or the lookup fails at call time.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/pelvizo/utilcode/util/UiMessageUtils", typeof (UiMessageUtils));

		// Metadata.xml XPath class reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='UiMessageUtils.UiMessage']"
		[global::Android.Runtime.Register ("com/pelvizo/utilcode/util/UiMessageUtils$UiMessage", DoNotGenerateAcw=true)]
		public sealed class UiMessage : global::Java.Lang.Object {
			/// <summary>
			/// UiMessage is a read-only view of the Java message object handed to
			/// IUiMessageCallback.HandleMessage; this handle comes from its own _members, separate
			/// from the outer class's.
			/// </summary>
			internal new static nint class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override nint ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Built only from existing Java references, as when n_HandleMessage wraps the incoming
			/// message.
			/// </summary>
			internal UiMessage (nint javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='UiMessageUtils.UiMessage']/method[@name='getId' and count(parameter)=0]"
			public unsafe int Id {
				[global::Android.Runtime.Register ("getId", "()I", "")]
				get {
					const string __id = "getId.()I";
					// Calls the Java getId on every read; the value is not cached on the managed
					// side.
					return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='UiMessageUtils.UiMessage']/method[@name='getObject' and count(parameter)=0]"
			public unsafe global::Java.Lang.Object Object {
				[global::Android.Runtime.Register ("getObject", "()Ljava/lang/Object;", "")]
				get {
					const string __id = "getObject.()Ljava/lang/Object;";
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					// Takes ownership of the returned local reference and wraps it as a plain
					// Java.Lang.Object; the ! does not stop a null payload from coming through
					// despite the non-nullable type.
					return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
				}
			}

			/// <summary>
			/// Separate member table keyed by the nested class name UiMessageUtils$UiMessage.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/pelvizo/utilcode/util/UiMessageUtils$UiMessage", typeof (UiMessageUtils.UiMessage));
		}

		// Metadata.xml XPath interface reference: path="/api/package[@name='com.pelvizo.utilcode.util']/interface[@name='UiMessageUtils.UiMessageCallback']"
		[global::Android.Runtime.Register ("com/pelvizo/utilcode/util/UiMessageUtils$UiMessageCallback", "", "Com.Pelvizo.Utilcode.Util.UiMessageUtils/IUiMessageCallbackInvoker")]
		public interface IUiMessageCallback : global::Android.Runtime.IJavaObject {

			// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/interface[@name='UiMessageUtils.UiMessageCallback']/method[@name='handleMessage' and count(parameter)=1 and parameter[1][@type='com.pelvizo.utilcode.util.UiMessageUtils.UiMessage']]"
			[global::Android.Runtime.Register ("handleMessage", "(Lcom/pelvizo/utilcode/util/UiMessageUtils$UiMessage;)V", "GetHandleMessage_Lcom_pelvizo_utilcode_util_UiMessageUtils_UiMessage_Handler:Com.Pelvizo.Utilcode.Util.UiMessageUtils/IUiMessageCallbackInvoker, AndroidUtilCodeLib")]
			void HandleMessage (global::Com.Pelvizo.Utilcode.Util.UiMessageUtils.UiMessage p0);

		}

		/// <summary>
		/// Wraps Java objects that implement UiMessageCallback but have no managed peer, and hosts
		/// the static native callback that the interface's Register attribute names for
		/// Java-to-managed calls.
		/// </summary>
		[global::Android.Runtime.Register ("com/pelvizo/utilcode/util/UiMessageUtils$UiMessageCallback", DoNotGenerateAcw=true)]
		internal class IUiMessageCallbackInvoker : global::Java.Lang.Object, IUiMessageCallback {

			/// <summary>
			/// Global reference to the wrapped object's actual runtime class, owned by this
			/// instance and released in Dispose; method IDs are looked up on it.
			/// </summary>
			nint class_ref;

			static nint java_class_ref {
				get {
					// Handle of the interface class itself, which Validate uses for the type
					// check.
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get {
					return _members;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override nint ThresholdClass {
				get {
					// Returns the runtime class held by this instance, not the interface class.
					return class_ref;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get {
					return _members.ManagedPeerType;
				}
			}

			public static global::Com.Pelvizo.Utilcode.Util.UiMessageUtils.IUiMessageCallback? GetObject (nint handle, global::Android.Runtime.JniHandleOwnership transfer)
			{
				// Resolves a handle to its existing managed peer or a new invoker; transfer
				// decides who owns the handle.
				return global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.UiMessageUtils.IUiMessageCallback> (handle, transfer);
			}

			static nint Validate (nint handle)
			{
				// Runs as the base-constructor argument, so a handle that does not implement the
				// Java interface is rejected before the wrapper takes it; the message names the
				// object's real class and the expected interface.
				if (!global::Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new global::System.InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							global::Android.Runtime.JNIEnv.GetClassNameFromInstance (handle),
							"com.pelvizo.utilcode.util.UiMessageUtils.UiMessageCallback"));
				return handle;
			}

			protected override void Dispose (bool disposing)
			{
				// The zero test plus the reset let Dispose run more than once without deleting the
				// global reference twice.
				if (this.class_ref != global::System.IntPtr.Zero)
					global::Android.Runtime.JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = global::System.IntPtr.Zero;
				base.Dispose (disposing);
			}

			public IUiMessageCallbackInvoker (nint handle, global::Android.Runtime.JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// GetObjectClass returns a local reference that is valid only for the current JNI
				// frame, so it is promoted to a global reference and the local one is deleted at
				// once.
				IntPtr local_ref = global::Android.Runtime.JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
				this.class_ref = global::Android.Runtime.JNIEnv.NewGlobalRef (local_ref);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// Cached delegate handed to the Java runtime for the native handleMessage; as a static
			/// field it is created once and stays referenced while Java may call it.
			/// </summary>
			static Delegate? cb_handleMessage_Lcom_pelvizo_utilcode_util_UiMessageUtils_UiMessage_;
#pragma warning disable 0169
			static Delegate GetHandleMessage_Lcom_pelvizo_utilcode_util_UiMessageUtils_UiMessage_Handler ()
			{
				// The first request builds the wrapper and later requests reuse it;
				// JNINativeWrapper.CreateDelegate wraps the method so that managed exceptions are
				// marshalled at the JNI boundary.
				if (cb_handleMessage_Lcom_pelvizo_utilcode_util_UiMessageUtils_UiMessage_ == null)
					cb_handleMessage_Lcom_pelvizo_utilcode_util_UiMessageUtils_UiMessage_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_HandleMessage_Lcom_pelvizo_utilcode_util_UiMessageUtils_UiMessage_);
				return cb_handleMessage_Lcom_pelvizo_utilcode_util_UiMessageUtils_UiMessage_;
			}

			/// <summary>
			/// Entry point Java reaches when a managed UiMessageCallback implementation receives
			/// handleMessage: both references belong to the Java caller, hence DoNotTransfer, and
			/// the call is forwarded to the managed HandleMessage.
			/// </summary>
			static void n_HandleMessage_Lcom_pelvizo_utilcode_util_UiMessageUtils_UiMessage_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Com.Pelvizo.Utilcode.Util.UiMessageUtils.IUiMessageCallback __this = global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.UiMessageUtils.IUiMessageCallback> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
				global::Com.Pelvizo.Utilcode.Util.UiMessageUtils.UiMessage? p0 = global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.UiMessageUtils.UiMessage> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				// p0 is null when Java passed null; the ! does not stop that value from reaching
				// the implementation.
				__this.HandleMessage (p0!);
			}
#pragma warning restore 0169

			/// <summary>
			/// Method ID looked up on first use, with zero meaning not yet looked up; it is
			/// resolved against this instance's class_ref, so the field is per instance rather than
			/// static.
			/// </summary>
			IntPtr id_handleMessage_Lcom_pelvizo_utilcode_util_UiMessageUtils_UiMessage_;
			public unsafe void HandleMessage (global::Com.Pelvizo.Utilcode.Util.UiMessageUtils.UiMessage p0)
			{
				if (id_handleMessage_Lcom_pelvizo_utilcode_util_UiMessageUtils_UiMessage_ == IntPtr.Zero)
					id_handleMessage_Lcom_pelvizo_utilcode_util_UiMessageUtils_UiMessage_ = JNIEnv.GetMethodID (class_ref, "handleMessage", "(Lcom/pelvizo/utilcode/util/UiMessageUtils$UiMessage;)V");
				JValue* __args = stackalloc JValue [1];
				// The message goes as its JNI handle in a one-element JValue array that matches
				// the single-parameter signature.
				__args [0] = new JValue (p0);
				// Virtual call on the wrapped Java object, so its own handleMessage implementation
				// runs.
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_handleMessage_Lcom_pelvizo_utilcode_util_UiMessageUtils_UiMessage_, __args);
			}

			/// <summary>
			/// Member table for the interface class, serving java_class_ref and JniPeerMembers.
			/// </summary>
			private static readonly JniPeerMembers _members = new XAPeerMembers ("com/pelvizo/utilcode/util/UiMessageUtils$UiMessageCallback", typeof (IUiMessageCallbackInvoker));
		}
	}

}
#pragma warning restore 1591
