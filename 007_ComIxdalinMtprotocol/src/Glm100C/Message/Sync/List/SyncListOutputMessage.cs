/*
 * Wraps a Java message object that carries only an index range, with IndexFrom and IndexTo read
 * and written through the Java getters and setters. Unlike SyncListInputMessage, it exposes no
 * container list. Each managed access is a virtual JNI call, so the values live in the Java
 * object. When a managed subclass overrides a property, Java calls enter through the static n_
 * methods, which find the managed peer and forward to it. The Get...Handler methods build and
 * cache the delegates that the runtime binds to those Java methods.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.List
{
	/// <summary>
	/// Base wrapper type for <c>com.ixdalin.mtprotocol.glm100C.message.sync.list.SyncListOutputMessage</c>.
	/// </summary>
	[Register ("com/ixdalin/mtprotocol/glm100C/message/sync/list/SyncListOutputMessage", DoNotGenerateAcw=true)]
	public class SyncListOutputMessage : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtMessage {

		/// <summary>
		/// Raw JNI class handle, read from _members on every access.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Lets inherited code resolve method IDs against this Java class.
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
		/// The <see cref='global::System.Type'/> threshold type for <c>SyncListOutputMessage</c>.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object. The transfer value says whether this wrapper owns
		/// javaReference.
		/// </summary>
		protected SyncListOutputMessage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.sync.list']/class[@name='SyncListOutputMessage']/constructor[@name='SyncListOutputMessage' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe SyncListOutputMessage () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when a Java object already exists for this peer.
			if (Handle != IntPtr.Zero)
				return;

			try {
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// Ownership of the local reference passes to this object before
				// FinishCreateInstance, which needs the Handle.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Static, so it is shared by all instances and subclasses. It is set once, when
		/// getIndexFrom is first bound.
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
		/// Java entry for getIndexFrom on a managed subclass. DoNotTransfer is used because Java
		/// owns native__this.
		/// </summary>
		static int n_GetIndexFrom (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.List.SyncListOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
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
		/// Java entry for setIndexFrom. It forwards p0 to the virtual setter, so a managed override
		/// receives it.
		/// </summary>
		static void n_SetIndexFrom_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.List.SyncListOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.IndexFrom = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// There is no managed field or check. Any int, whether negative or above IndexTo, goes
		/// straight to setIndexFrom.
		/// </summary>
		public virtual unsafe int IndexFrom {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.sync.list']/class[@name='SyncListOutputMessage']/method[@name='getIndexFrom' and count(parameter)=0]"
			[Register ("getIndexFrom", "()I", "GetGetIndexFromHandler")]
			get {
				// Each read is a fresh JNI call returning the Java object's current value.
				return _members.InstanceMethods.InvokeVirtualInt32Method ("getIndexFrom.()I", this, null);
			}
			[Register ("setIndexFrom", "(I)V", "GetSetIndexFrom_IHandler")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Passed as an int slot, matching "(I)V".
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setIndexFrom.(I)V", this, __args);
			}
		}

		/// <summary>
		/// Cached delegate for getIndexTo, with the same lifetime as cb_getIndexFrom.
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
		/// Java entry for getIndexTo. It forwards to the virtual IndexTo.
		/// </summary>
		static int n_GetIndexTo (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.List.SyncListOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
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

		/// <summary>
		/// Java entry for setIndexTo, forwarding p0 to the virtual setter.
		/// </summary>
		static void n_SetIndexTo_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync.List.SyncListOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.IndexTo = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Follows the same pattern as IndexFrom, over getIndexTo and setIndexTo.
		/// </summary>
		public virtual unsafe int IndexTo {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.sync.list']/class[@name='SyncListOutputMessage']/method[@name='getIndexTo' and count(parameter)=0]"
			[Register ("getIndexTo", "()I", "GetGetIndexToHandler")]
			get {
				return _members.InstanceMethods.InvokeVirtualInt32Method ("getIndexTo.()I", this, null);
			}
			[Register ("setIndexTo", "(I)V", "GetSetIndexTo_IHandler")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				// Dispatched virtually, so a Java subclass's setIndexTo runs when this wrapper
				// stands for one.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setIndexTo.(I)V", this, __args);
			}
		}

		/// <summary>
		/// The JNI class name must match the Register attribute on the class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/glm100C/message/sync/list/SyncListOutputMessage", typeof (SyncListOutputMessage));
	}
}
