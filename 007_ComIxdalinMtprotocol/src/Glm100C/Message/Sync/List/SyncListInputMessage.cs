/*
 * Wraps a Java message object that carries an index range (IndexFrom, IndexTo) and a list of
 * SyncInputMessage containers. Each property is read and written through the Java getters and
 * setters. Every managed access becomes a virtual JNI call keyed by "name.signature", so the Java
 * object, not this wrapper, holds the values. For a managed subclass that overrides a property,
 * Java calls arrive at the static n_ methods, which find the managed peer and forward to the
 * property. The Get...Handler methods create and cache the callback delegates that the runtime
 * binds to those Java methods.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.List
{
	/// <summary>
	/// Base wrapper type for <c>com.ixdalin.mtprotocol.glm100C.message.sync.list.SyncListInputMessage</c>.
	/// </summary>
	[Register ("com/ixdalin/mtprotocol/glm100C/message/sync/list/SyncListInputMessage", DoNotGenerateAcw=true)]
	public class SyncListInputMessage : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtMessage {

		/// <summary>
		/// Raw JNI class handle from _members, read on every access.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returning this class's _members makes inherited code resolve method IDs against the Java
		/// class named in Register.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The <see cref='global::System.Type'/> threshold type for <c>SyncListInputMessage</c>.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object. The transfer value decides whether this wrapper owns
		/// javaReference.
		/// </summary>
		protected SyncListInputMessage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.sync.list']/class[@name='SyncListInputMessage']/constructor[@name='SyncListInputMessage' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe SyncListInputMessage () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Handle is already set when Java created the object first and the runtime is
			// attaching this peer. In that case a second Java instance must not be created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// Takes over the local reference before FinishCreateInstance, which needs a valid
				// Handle on this to run the "()V" constructor.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Cached, so the Java method getIndexFrom is bound to one delegate.
		/// </summary>
		static Delegate? cb_getIndexFrom;
#pragma warning disable 0169
		static Delegate GetGetIndexFromHandler ()
		{
			if (cb_getIndexFrom == null)
				cb_getIndexFrom = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetIndexFrom);
			return cb_getIndexFrom;
		}

		/// <summary>
		/// Called from Java when getIndexFrom runs on an object backed by a managed subclass.
		/// DoNotTransfer is used because the Java caller owns native__this.
		/// </summary>
		static int n_GetIndexFrom (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.List.SyncListInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Reads through the virtual property, so an override in the managed subclass supplies
			// the value.
			return __this.IndexFrom;
		}
#pragma warning restore 0169

		static Delegate? cb_setIndexFrom_I;
#pragma warning disable 0169
		static Delegate GetSetIndexFrom_IHandler ()
		{
			if (cb_setIndexFrom_I == null)
				cb_setIndexFrom_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetIndexFrom_I);
			return cb_setIndexFrom_I;
		}

		/// <summary>
		/// Java-to-managed path for setIndexFrom. The int needs no conversion.
		/// </summary>
		static void n_SetIndexFrom_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.List.SyncListInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.IndexFrom = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// No range check is made here. Any int, including a negative value or a from greater than
		/// to, is passed straight to setIndexFrom.
		/// </summary>
		public virtual unsafe int IndexFrom {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.sync.list']/class[@name='SyncListInputMessage']/method[@name='getIndexFrom' and count(parameter)=0]"
			[Register ("getIndexFrom", "()I", "GetGetIndexFromHandler")]
			get {
				// There is no managed field, so each read is a fresh JNI call returning the Java
				// object's current value.
				return _members.InstanceMethods.InvokeVirtualInt32Method ("getIndexFrom.()I", this, null);
			}
			[Register ("setIndexFrom", "(I)V", "GetSetIndexFrom_IHandler")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The value goes into an int slot, matching the "(I)V" signature.
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setIndexFrom.(I)V", this, __args);
			}
		}

		/// <summary>
		/// Same caching as cb_getIndexFrom, for getIndexTo.
		/// </summary>
		static Delegate? cb_getIndexTo;
#pragma warning disable 0169
		static Delegate GetGetIndexToHandler ()
		{
			if (cb_getIndexTo == null)
				cb_getIndexTo = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetIndexTo);
			return cb_getIndexTo;
		}

		/// <summary>
		/// Java entry for getIndexTo on a managed subclass. It forwards to the virtual IndexTo.
		/// </summary>
		static int n_GetIndexTo (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.List.SyncListInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.IndexTo;
		}
#pragma warning restore 0169

		static Delegate? cb_setIndexTo_I;
#pragma warning disable 0169
		static Delegate GetSetIndexTo_IHandler ()
		{
			if (cb_setIndexTo_I == null)
				cb_setIndexTo_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetIndexTo_I);
			return cb_setIndexTo_I;
		}

		static void n_SetIndexTo_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.List.SyncListInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.IndexTo = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Follows the same pattern as IndexFrom, with no managed field or check. Each access is a
		/// JNI call on getIndexTo or setIndexTo.
		/// </summary>
		public virtual unsafe int IndexTo {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.sync.list']/class[@name='SyncListInputMessage']/method[@name='getIndexTo' and count(parameter)=0]"
			[Register ("getIndexTo", "()I", "GetGetIndexToHandler")]
			get {
				return _members.InstanceMethods.InvokeVirtualInt32Method ("getIndexTo.()I", this, null);
			}
			[Register ("setIndexTo", "(I)V", "GetSetIndexTo_IHandler")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setIndexTo.(I)V", this, __args);
			}
		}

		static Delegate? cb_getSyncContainers;
#pragma warning disable 0169
		static Delegate GetGetSyncContainersHandler ()
		{
			if (cb_getSyncContainers == null)
				cb_getSyncContainers = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetSyncContainers);
			return cb_getSyncContainers;
		}

		/// <summary>
		/// Converts the list returned by SyncContainers into a new local reference handed to Java.
		/// A null list becomes a Java null.
		/// </summary>
		static IntPtr n_GetSyncContainers (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.List.SyncListInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JavaList<Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage>.ToLocalJniHandle (__this.SyncContainers);
		}
#pragma warning restore 0169

		static Delegate? cb_setSyncContainers_Ljava_util_List_;
#pragma warning disable 0169
		static Delegate GetSetSyncContainers_Ljava_util_List_Handler ()
		{
			if (cb_setSyncContainers_Ljava_util_List_ == null)
				cb_setSyncContainers_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetSyncContainers_Ljava_util_List_);
			return cb_setSyncContainers_Ljava_util_List_;
		}

		static void n_SetSyncContainers_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.List.SyncListInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// DoNotTransfer is used because the Java caller still owns native_p0. The wrapper
			// obtained from it only borrows the reference.
			var p0 = JavaList<Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SyncContainers = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// The getter and setter translate between IList&lt;SyncInputMessage&gt; and java.util.List
		/// on every access.
		/// </summary>
		public virtual unsafe global::System.Collections.Generic.IList<global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage> SyncContainers {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.sync.list']/class[@name='SyncListInputMessage']/method[@name='getSyncContainers' and count(parameter)=0]"
			[Register ("getSyncContainers", "()Ljava/util/List;", "GetGetSyncContainersHandler")]
			get {
				// The returned local reference is handed to JavaList, which takes ownership of it.
				// A null Java list gives null.
				return JavaList<Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage>.FromJniHandle (_members.InstanceMethods.InvokeVirtualObjectMethod ("getSyncContainers.()Ljava/util/List;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setSyncContainers", "(Ljava/util/List;)V", "GetSetSyncContainers_Ljava_util_List_Handler")]
			set {
				// Produces a local reference to a Java list for value. This setter owns that
				// reference and must release it.
				var __v0 = JavaList<Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.SyncInputMessage>.ToLocalJniHandle (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (__v0);
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setSyncContainers.(Ljava/util/List;)V", this, __args);
				} finally {
					// Released in finally, so the local reference does not leak when
					// setSyncContainers throws. JNI limits the number of local reference slots per
					// frame.
					JNIEnv.DeleteLocalRef (__v0);
					// Keeps value reachable until Java has finished with the list made from it.
					global::System.GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// The JNI class name must match the Register attribute on the class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/glm100C/message/sync/list/SyncListInputMessage", typeof (SyncListInputMessage));
	}
}
