/*
 * Exposes static Java storage queries to C# through JNI. Each static property or method passes no
 * arguments, looks up a Java static method by its name-and-signature string through the shared
 * _members cache, and converts the result (long, bool, string or java.util.List) into a managed
 * value. The nested SDCardInfo wraps the list elements returned by GetSDCardInfo. Its virtual
 * properties call into Java, while its static handler and n_ methods let Java call back into a
 * managed subclass that overrides them. Returned local references go to the converters with
 * TransferLocalRef, so the managed side releases them.
 */
using System;
using System.Collections.Generic;

using Android.Runtime;
using Java.Interop;

namespace Com.Pelvizo.Utilcode.Util {

	/// <summary>
	/// These are callback signatures for Java-to-managed calls that carry only the JNI environment
	/// and the receiver. The J form returns a Java long, the Z form a boolean, and the L form an
	/// object reference as a raw handle. SDCardInfo's n_ methods are cast to these before
	/// JNINativeWrapper wraps them.
	/// </summary>
	delegate long _JniMarshal_PP_J (IntPtr jnienv, IntPtr native__this);
	delegate bool _JniMarshal_PP_Z (IntPtr jnienv, IntPtr native__this);
	delegate IntPtr _JniMarshal_PP_L (IntPtr jnienv, IntPtr native__this);

	/// <summary>
	/// DoNotGenerateAcw means no Java wrapper class is generated, so this binding attaches to the
	/// Java class named here.
	/// </summary>
	[Register ("com/pelvizo/utilcode/util/SDCardUtils", DoNotGenerateAcw = true)]
	public sealed class SDCardUtils : Java.Lang.Object {

		/// <summary>
		/// Caches the Java class and each method ID, looked up by strings such as
		/// "getExternalTotalSize.()J" (name, dot, JNI signature). A mistyped string is not caught
		/// at compile time and fails only when that member is first invoked.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/pelvizo/utilcode/util/SDCardUtils", typeof (SDCardUtils));

		/// <summary>
		/// This is the raw JNI class handle owned by _members, so callers must not delete it.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the Java.Lang.Object base which Java class and
		/// managed type this binding stands for.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The runtime uses this to wrap an existing Java reference. The transfer value says
		/// whether the wrapper takes over that reference or only borrows it.
		/// </summary>
		internal SDCardUtils (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Each static query passes null as its argument list and returns the Java primitive
		/// unchanged. Nothing is cached, so every read is a fresh JNI call.
		/// </summary>
		public static unsafe long ExternalAvailableSize {
			[Register ("getExternalAvailableSize", "()J", "")]
			get {
				return _members.StaticMethods.InvokeInt64Method ("getExternalAvailableSize.()J", null);
			}
		}

		public static unsafe long ExternalTotalSize {
			[Register ("getExternalTotalSize", "()J", "")]
			get {
				return _members.StaticMethods.InvokeInt64Method ("getExternalTotalSize.()J", null);
			}
		}

		public static unsafe long InternalAvailableSize {
			[Register ("getInternalAvailableSize", "()J", "")]
			get {
				return _members.StaticMethods.InvokeInt64Method ("getInternalAvailableSize.()J", null);
			}
		}

		public static unsafe long InternalTotalSize {
			[Register ("getInternalTotalSize", "()J", "")]
			get {
				return _members.StaticMethods.InvokeInt64Method ("getInternalTotalSize.()J", null);
			}
		}

		public static unsafe bool IsSDCardEnableByEnvironment {
			[Register ("isSDCardEnableByEnvironment", "()Z", "")]
			get {
				return _members.StaticMethods.InvokeBooleanMethod ("isSDCardEnableByEnvironment.()Z", null);
			}
		}

		/// <summary>
		/// The returned java.util.List is wrapped, not copied, so reads go through JNI to the Java
		/// list, and TransferLocalRef makes the wrapper own the local reference. A null Java result
		/// gives null despite the non-nullable type, because the trailing ! only silences the
		/// compiler.
		/// </summary>
		public static unsafe IList<string> MountedSDCardPath {
			[Register ("getMountedSDCardPath", "()Ljava/util/List;", "")]
			get {
				return JavaList<string>.FromJniHandle (_members.StaticMethods.InvokeObjectMethod ("getMountedSDCardPath.()Ljava/util/List;", null).Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		/// <summary>
		/// JNIEnv.GetString copies the Java string into a managed string and releases the local
		/// reference. A null Java string yields null.
		/// </summary>
		public static unsafe string SDCardPathByEnvironment {
			[Register ("getSDCardPathByEnvironment", "()Ljava/lang/String;", "")]
			get {
				return JNIEnv.GetString (_members.StaticMethods.InvokeObjectMethod ("getSDCardPathByEnvironment.()Ljava/lang/String;", null).Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		/// <summary>
		/// The list's Java elements are exposed as SDCardInfo wrappers, which JavaList creates as
		/// each element is read.
		/// </summary>
		[Register ("getSDCardInfo", "()Ljava/util/List;", "")]
		public static unsafe IList<SDCardInfo> GetSDCardInfo ()
		{
			return JavaList<SDCardInfo>.FromJniHandle (_members.StaticMethods.InvokeObjectMethod ("getSDCardInfo.()Ljava/util/List;", null).Handle, JniHandleOwnership.TransferLocalRef)!;
		}

		/// <summary>
		/// This is the managed peer of the nested Java class. Unlike the sealed outer class, it is
		/// unsealed with virtual properties, so a managed subclass can override them and Java calls
		/// reach the override through the registered handler methods.
		/// </summary>
		[Register ("com/pelvizo/utilcode/util/SDCardUtils$SDCardInfo", DoNotGenerateAcw = true)]
		public class SDCardInfo : Java.Lang.Object {
			/// <summary>
			/// These cached callback delegates are created on first request by the matching
			/// Get...Handler method and reused afterwards.
			/// </summary>
			static Delegate? cb_getAvailableSize;
			static Delegate? cb_isRemovable;
			static Delegate? cb_getPath;
			static Delegate? cb_getState;
			static Delegate? cb_getTotalSize;

			static readonly JniPeerMembers _members = new XAPeerMembers ("com/pelvizo/utilcode/util/SDCardUtils$SDCardInfo", typeof (SDCardInfo));

			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// The constructor is protected so that subclasses can also wrap an existing Java
			/// reference with the chosen ownership.
			/// </summary>
			protected SDCardInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			/// <summary>
			/// The third Register argument names the handler the runtime asks for when it registers
			/// a managed override. The getter itself calls getAvailableSize on this instance's Java
			/// reference.
			/// </summary>
			public virtual unsafe long AvailableSize {
				[Register ("getAvailableSize", "()J", "GetGetAvailableSizeHandler")]
			    get {
					return _members.InstanceMethods.InvokeVirtualInt64Method("getAvailableSize.()J", this, null);
				}
			}

			/// <summary>
			/// Builds the delegate once. JNINativeWrapper.CreateDelegate wraps n_GetAvailableSize
			/// so that managed exceptions are dealt with at the Java boundary instead of unwinding
			/// through native frames.
			/// </summary>
			static Delegate GetGetAvailableSizeHandler ()
			{
				if (cb_getAvailableSize == null)
					cb_getAvailableSize = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_J) n_GetAvailableSize);
				return cb_getAvailableSize;
			}

			/// <summary>
			/// This is the entry point when Java calls getAvailableSize on an object with a managed
			/// override. It finds the managed peer for native__this with DoNotTransfer, because
			/// Java still owns that reference, and returns the virtual property so the override
			/// runs.
			/// </summary>
			static long n_GetAvailableSize (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Pelvizo.Utilcode.Util.SDCardUtils.SDCardInfo __this = global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.SDCardUtils.SDCardInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return __this.AvailableSize;
			}

			public virtual unsafe bool IsRemovable {
				[Register ("isRemovable", "()Z", "GetIsRemovableHandler")]
			    get {
					return _members.InstanceMethods.InvokeVirtualBooleanMethod("isRemovable.()Z", this, null);
				}
			}

			static Delegate GetIsRemovableHandler ()
			{
				if (cb_isRemovable == null)
					cb_isRemovable = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsRemovable);
				return cb_isRemovable;
			}

			/// <summary>
			/// Follows the same pattern as n_GetAvailableSize, with the result returned to Java as
			/// a JNI boolean.
			/// </summary>
			static bool n_IsRemovable (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Pelvizo.Utilcode.Util.SDCardUtils.SDCardInfo __this = global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.SDCardUtils.SDCardInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return __this.IsRemovable;
			}

			public virtual unsafe string Path {
				[Register ("getPath", "()Ljava/lang/String;", "GetGetPathHandler")]
			    get {
					return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod("getPath.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			static Delegate GetGetPathHandler ()
			{
				if (cb_getPath == null)
					cb_getPath = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetPath);
				return cb_getPath;
			}

			/// <summary>
			/// Creates a new Java string local reference from the managed Path for Java to receive.
			/// A null Path becomes a null reference.
			/// </summary>
			static IntPtr n_GetPath (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Pelvizo.Utilcode.Util.SDCardUtils.SDCardInfo __this = global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.SDCardUtils.SDCardInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.NewString (__this.Path);
			}

			public virtual unsafe string State {
				[Register ("getState", "()Ljava/lang/String;", "GetGetStateHandler")]
			    get {
					return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod("getState.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			static Delegate GetGetStateHandler ()
			{
				if (cb_getState == null)
					cb_getState = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetState);
				return cb_getState;
			}

			/// <summary>
			/// Follows the same pattern as n_GetPath: the peer is found without taking ownership,
			/// and State is returned to Java as a new Java string.
			/// </summary>
			static IntPtr n_GetState (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Pelvizo.Utilcode.Util.SDCardUtils.SDCardInfo __this = global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.SDCardUtils.SDCardInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.NewString (__this.State);
			}

			/// <summary>
			/// Has the same shape as AvailableSize. The pairing depends on the name
			/// "GetGetTotalSizeHandler" in the attribute matching the static method below.
			/// </summary>
			public virtual unsafe long TotalSize {
				[Register ("getTotalSize", "()J", "GetGetTotalSizeHandler")]
			    get {
					return _members.InstanceMethods.InvokeVirtualInt64Method("getTotalSize.()J", this, null);
				}
			}

			static Delegate GetGetTotalSizeHandler ()
			{
				if (cb_getTotalSize == null)
					cb_getTotalSize = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_J) n_GetTotalSize);
				return cb_getTotalSize;
			}

			/// <summary>
			/// Reads the virtual TotalSize, so a managed override's value is what Java receives.
			/// </summary>
			static long n_GetTotalSize (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Pelvizo.Utilcode.Util.SDCardUtils.SDCardInfo __this = global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.SDCardUtils.SDCardInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return __this.TotalSize;
			}
		}
	}
}
