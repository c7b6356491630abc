/*
 * Wraps the Java TraceDataOutputMessage, an MtMessage with two int properties,
 * OffsetRequestedTraceData and SizeRequestedTraceData, each read and written through its Java
 * getter and setter. Reads and writes from .NET go through _members, and the n_ handlers carry
 * Java calls to these methods into managed overrides. No range check happens on this side: any
 * int, including zero and negative values, is passed on unchanged.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.General.Message.Trace_data {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.ixdalin.mtprotocol.general.message.trace_data']/class[@name='TraceDataOutputMessage']"
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/general/message/trace_data/TraceDataOutputMessage", DoNotGenerateAcw=true)]
	public class TraceDataOutputMessage : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtMessage {
		/// <summary>
		/// JNI lookup table shared by all calls here, keyed by this Java class name and the managed
		/// type.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/general/message/trace_data/TraceDataOutputMessage", typeof (TraceDataOutputMessage));

		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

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
		/// Used when a Java object already exists and needs a managed peer; transfer decides who
		/// owns javaReference.
		/// </summary>
		protected TraceDataOutputMessage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.general.message.trace_data']/class[@name='TraceDataOutputMessage']/constructor[@name='TraceDataOutputMessage' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe TraceDataOutputMessage () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a handle is already set, the Java object exists and is not created again.
			if (Handle != IntPtr.Zero)
				return;

			global::Java.Interop.JniObjectReference reference;
			// Passing GetType() lets a managed subclass be created as its own Java type rather
			// than as this one.
			reference = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (reference.Handle, JniHandleOwnership.TransferLocalRef);
			// Runs only after SetHandle, so the Java object already has its managed peer when
			// construction finishes.
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// Handler delegates are built lazily on first request and cached in these static fields.
		/// </summary>
		static Delegate? cb_getOffsetRequestedTraceData;
#pragma warning disable 0169
		static Delegate GetGetOffsetRequestedTraceDataHandler ()
		{
			if (cb_getOffsetRequestedTraceData == null)
				cb_getOffsetRequestedTraceData = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetOffsetRequestedTraceData);
			return cb_getOffsetRequestedTraceData;
		}

		/// <summary>
		/// Java calls to getOffsetRequestedTraceData land here and are routed to the virtual
		/// property, so a managed override supplies the answer.
		/// </summary>
		static int n_GetOffsetRequestedTraceData (nint jnienv, nint native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.General.Message.Trace_data.TraceDataOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.OffsetRequestedTraceData;
		}

		/// <summary>
		/// Cache for the setter's handler, which is named in the Register attribute on the set
		/// accessor.
		/// </summary>
		static Delegate? cb_setOffsetRequestedTraceData_I;
		static Delegate GetSetOffsetRequestedTraceData_IHandler ()
		{
			if (cb_setOffsetRequestedTraceData_I == null)
				cb_setOffsetRequestedTraceData_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetOffsetRequestedTraceData_I);
			return cb_setOffsetRequestedTraceData_I;
		}

		static void n_SetOffsetRequestedTraceData_I (nint jnienv, nint native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.General.Message.Trace_data.TraceDataOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The int from Java is assigned as is; for example, p0 = 128 sets
			// OffsetRequestedTraceData to 128.
			__this.OffsetRequestedTraceData = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// The getter and setter each map to a separate Java method, so reading after writing
		/// returns whatever the Java getter reports.
		/// </summary>
		public virtual unsafe int OffsetRequestedTraceData {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.general.message.trace_data']/class[@name='TraceDataOutputMessage']/method[@name='getOffsetRequestedTraceData' and count(parameter)=0]"
			[Register ("getOffsetRequestedTraceData", "()I", "GetGetOffsetRequestedTraceDataHandler")]
			get {
				const string __id = "getOffsetRequestedTraceData.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.general.message.trace_data']/class[@name='TraceDataOutputMessage']/method[@name='setOffsetRequestedTraceData' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setOffsetRequestedTraceData", "(I)V", "GetSetOffsetRequestedTraceData_IHandler")]
			set {
				const string __id = "setOffsetRequestedTraceData.(I)V";

				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The value is packed as the single JNI argument; setting 64 calls
				// setOffsetRequestedTraceData(64) on the Java object.
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Cache for the size getter's handler, filled on first request.
		/// </summary>
		static Delegate? cb_getSizeRequestedTraceData;
#pragma warning disable 0169
		static Delegate GetGetSizeRequestedTraceDataHandler ()
		{
			if (cb_getSizeRequestedTraceData == null)
				cb_getSizeRequestedTraceData = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetSizeRequestedTraceData);
			return cb_getSizeRequestedTraceData;
		}

		/// <summary>
		/// Java's getSizeRequestedTraceData on a managed subclass runs here and returns the managed
		/// property value.
		/// </summary>
		static int n_GetSizeRequestedTraceData (nint jnienv, nint native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.General.Message.Trace_data.TraceDataOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.SizeRequestedTraceData;
		}

		static Delegate? cb_setSizeRequestedTraceData_I;
		static Delegate GetSetSizeRequestedTraceData_IHandler ()
		{
			if (cb_setSizeRequestedTraceData_I == null)
				cb_setSizeRequestedTraceData_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetSizeRequestedTraceData_I);
			return cb_setSizeRequestedTraceData_I;
		}

		/// <summary>
		/// Receives the int from Java and assigns it to the virtual property.
		/// </summary>
		static void n_SetSizeRequestedTraceData_I (nint jnienv, nint native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.General.Message.Trace_data.TraceDataOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SizeRequestedTraceData = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Same pattern as OffsetRequestedTraceData, bound to getSizeRequestedTraceData and
		/// setSizeRequestedTraceData.
		/// </summary>
		public virtual unsafe int SizeRequestedTraceData {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.general.message.trace_data']/class[@name='TraceDataOutputMessage']/method[@name='getSizeRequestedTraceData' and count(parameter)=0]"
			[Register ("getSizeRequestedTraceData", "()I", "GetGetSizeRequestedTraceDataHandler")]
			get {
				const string __id = "getSizeRequestedTraceData.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.general.message.trace_data']/class[@name='TraceDataOutputMessage']/method[@name='setSizeRequestedTraceData' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setSizeRequestedTraceData", "(I)V", "GetSetSizeRequestedTraceData_IHandler")]
			set {
				const string __id = "setSizeRequestedTraceData.(I)V";

				// The signature (I)V takes one int and returns nothing; the stackalloc array holds
				// that argument only for the length of this call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}
	}
}
