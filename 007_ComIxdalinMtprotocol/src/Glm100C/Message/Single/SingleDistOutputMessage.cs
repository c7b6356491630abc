/*
 * Wraps a Java message that carries three integers, MeasTime, MeasType and RefEdge. Because it
 * implements IMtMessage, an instance can be passed to a frame factory's CreateFrame. Each property
 * reads or writes its value by calling the matching Java getter or setter, so the Java object
 * holds the state and the .NET wrapper stores none. For .NET subclasses, each accessor also has a
 * cached delegate, a handler getter named in its Register attribute, and an n_ method that Java
 * calls to reach the override.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Glm100C.Message.Single
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.single']/class[@name='SingleDistOutputMessage']"
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/glm100C/message/single/SingleDistOutputMessage", DoNotGenerateAcw = true)]
	public partial class SingleDistOutputMessage : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtMessage {
		/// <summary>
		/// Caches the Java class reference found by class_ref; zero until the first lookup.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/ixdalin/mtprotocol/glm100C/message/single/SingleDistOutputMessage", ref java_class_handle);
			}
		}

		/// <summary>
		/// Points the runtime at this Java class; paired with ThresholdType below.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return typeof (SingleDistOutputMessage); }
		}

		/// <summary>
		/// Wraps a Java object created elsewhere without constructing a new one.
		/// </summary>
		protected SingleDistOutputMessage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_ctor;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.single']/class[@name='SingleDistOutputMessage']/constructor[@name='SingleDistOutputMessage' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe SingleDistOutputMessage () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle already present means the Java object exists and must not be created again.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [0];

				// Subclasses get an object of their own Java peer class, so that Java calls to
				// their overridden getters and setters reach .NET.
				if (GetType () != typeof (SingleDistOutputMessage)) {
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "()V", __args),
							JniHandleOwnership.TransferLocalRef);
					global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
					return;
				}

				// Resolved once; later instances reuse the cached constructor ID.
				if (id_ctor == IntPtr.Zero)
					id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor, __args),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the getMeasTime callback; stays null until its handler getter is
		/// first called.
		/// </summary>
		static Delegate cb_getMeasTime;
#pragma warning disable 0169
		/// <summary>
		/// Named in the getter's Register attribute; the runtime calls it to bind Java's
		/// getMeasTime to n_GetMeasTime for an overriding subclass.
		/// </summary>
		static Delegate GetGetMeasTimeHandler ()
		{
			if (cb_getMeasTime == null)
				cb_getMeasTime = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetMeasTime);
			return cb_getMeasTime;
		}

		/// <summary>
		/// Java calls this on an overriding subclass. It finds the .NET object for the Java
		/// receiver and reads MeasTime, which runs the override.
		/// </summary>
		static int n_GetMeasTime (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Single.SingleDistOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.MeasTime;
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate cache for the setMeasTime callback, filled on first request.
		/// </summary>
		static Delegate cb_setMeasTime_I;
#pragma warning disable 0169
		static Delegate GetSetMeasTime_IHandler ()
		{
			if (cb_setMeasTime_I == null)
				cb_setMeasTime_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetMeasTime_I);
			return cb_setMeasTime_I;
		}

		/// <summary>
		/// Java passes the new value as a plain int, and it is assigned unchanged with no range
		/// check on this side.
		/// </summary>
		static void n_SetMeasTime_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Single.SingleDistOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.MeasTime = p0;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.single']/class[@name='SingleDistOutputMessage']/method[@name='getMeasTime' and count(parameter)=0]"
		public virtual unsafe int MeasTime {
			// Each read is a Java call, and nothing is cached in .NET, so two reads can differ if
			// Java code changed the value in between.
			[global::Android.Runtime.Register ("getMeasTime", "()I", "GetGetMeasTimeHandler")] get {
				const string __id = "getMeasTime.()I";

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [0];
					// Virtual Java call, resolved through _members by the name-and-signature key
					// above.
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
					return __rm;
				} finally {
				}
			}
			// Writes straight through to the Java setter; the wrapper keeps no copy of the value.
			[global::Android.Runtime.Register ("setMeasTime", "(I)V", "GetSetMeasTime_IHandler")] set {
				const string __id = "setMeasTime.(I)V";

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The int travels by value in the single argument slot.
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate cache for the getMeasType callback, built on first request like the MeasTime
		/// ones.
		/// </summary>
		static Delegate cb_getMeasType;
#pragma warning disable 0169
		static Delegate GetGetMeasTypeHandler ()
		{
			if (cb_getMeasType == null)
				cb_getMeasType = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetMeasType);
			return cb_getMeasType;
		}

		/// <summary>
		/// Reaches a subclass override of MeasType when Java calls getMeasType on it.
		/// </summary>
		static int n_GetMeasType (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Single.SingleDistOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.MeasType;
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate cache for the setMeasType callback.
		/// </summary>
		static Delegate cb_setMeasType_I;
#pragma warning disable 0169
		static Delegate GetSetMeasType_IHandler ()
		{
			if (cb_setMeasType_I == null)
				cb_setMeasType_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetMeasType_I);
			return cb_setMeasType_I;
		}

		static void n_SetMeasType_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Single.SingleDistOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.MeasType = p0;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.single']/class[@name='SingleDistOutputMessage']/method[@name='getMeasType' and count(parameter)=0]"
		public virtual unsafe int MeasType {
			// Like MeasTime, each access is a Java call, so the value always comes from the Java
			// object.
			[global::Android.Runtime.Register ("getMeasType", "()I", "GetGetMeasTypeHandler")] get {
				const string __id = "getMeasType.()I";

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [0];
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
					return __rm;
				} finally {
				}
			}
			[global::Android.Runtime.Register ("setMeasType", "(I)V", "GetSetMeasType_IHandler")] set {
				const string __id = "setMeasType.(I)V";

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate cache for the getRefEdge callback.
		/// </summary>
		static Delegate cb_getRefEdge;
#pragma warning disable 0169
		static Delegate GetGetRefEdgeHandler ()
		{
			if (cb_getRefEdge == null)
				cb_getRefEdge = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetRefEdge);
			return cb_getRefEdge;
		}

		/// <summary>
		/// Reaches a subclass override of RefEdge when Java calls getRefEdge on it.
		/// </summary>
		static int n_GetRefEdge (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Single.SingleDistOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.RefEdge;
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate cache for the setRefEdge callback.
		/// </summary>
		static Delegate cb_setRefEdge_I;
#pragma warning disable 0169
		static Delegate GetSetRefEdge_IHandler ()
		{
			if (cb_setRefEdge_I == null)
				cb_setRefEdge_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetRefEdge_I);
			return cb_setRefEdge_I;
		}

		static void n_SetRefEdge_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Single.SingleDistOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.RefEdge = p0;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.single']/class[@name='SingleDistOutputMessage']/method[@name='getRefEdge' and count(parameter)=0]"
		public virtual unsafe int RefEdge {
			// Reads the int from the Java getter on every access.
			[global::Android.Runtime.Register ("getRefEdge", "()I", "GetGetRefEdgeHandler")] get {
				const string __id = "getRefEdge.()I";

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [0];
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
					return __rm;
				} finally {
				}
			}
			// Passes the value to the Java setter unchanged.
			[global::Android.Runtime.Register ("setRefEdge", "(I)V", "GetSetRefEdge_IHandler")] set {
				const string __id = "setRefEdge.(I)V";

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Member table shared by all three properties; each method ID is resolved on its first
		/// call and reused afterwards.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/glm100C/message/single/SingleDistOutputMessage", typeof (SingleDistOutputMessage));
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}
	}
}
