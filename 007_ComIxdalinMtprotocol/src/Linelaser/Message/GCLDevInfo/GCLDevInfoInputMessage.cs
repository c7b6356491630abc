/*
 * Wraps a Java message object with three properties: the string Payload and the ints Status and
 * SubCommand. Each getter and setter calls the matching Java method, so the values live on the
 * Java object and not in managed fields. Each n_ method handles a call coming from Java and routes
 * it back to the managed virtual property. That is how a subclass that overrides a property is
 * also seen from the Java side. The delegates for these callbacks are built the first time they
 * are requested and cached.
 */
using System;
using System.Text;

using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Linelaser.Message.GCLDevInfo
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.GCLDevInfo']/class[@name='GCLDevInfoInputMessage']"
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/linelaser/message/GCLDevInfo/GCLDevInfoInputMessage", DoNotGenerateAcw=true)]
	public class GCLDevInfoInputMessage : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtMessage {
		/// <summary>
		/// Shared JNI lookup table for this class. Its name string must match the Register
		/// attribute on the class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/linelaser/message/GCLDevInfo/GCLDevInfoInputMessage", typeof (GCLDevInfoInputMessage));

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
		/// Wraps an existing Java reference, with ownership set by the transfer value.
		/// </summary>
		protected GCLDevInfoInputMessage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.GCLDevInfo']/class[@name='GCLDevInfoInputMessage']/constructor[@name='GCLDevInfoInputMessage' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe GCLDevInfoInputMessage () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips Java construction when a Java object is already attached, so a second instance
			// is never made.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// The order matters: the handle is set before FinishCreateInstance so the Java
				// constructor runs against this peer.
				JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Cached callback for Java calls to getPayload. It is created once by
		/// GetGetPayloadHandler.
		/// </summary>
		static Delegate cb_getPayload;
#pragma warning disable 0169
		static Delegate GetGetPayloadHandler ()
		{
			if (cb_getPayload == null)
				cb_getPayload = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetPayload);
			return cb_getPayload;
		}

		/// <summary>
		/// Reads the managed Payload and hands it to Java as a newly created Java string local
		/// reference.
		/// </summary>
		static IntPtr n_GetPayload (IntPtr jnienv, IntPtr native__this)
		{
			GCLDevInfoInputMessage __this = global::Java.Lang.Object.GetObject<GCLDevInfoInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.Payload);
		}
#pragma warning restore 0169

		static Delegate cb_setPayload_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetPayload_Ljava_lang_String_Handler ()
		{
			if (cb_setPayload_Ljava_lang_String_ == null)
				cb_setPayload_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetPayload_Ljava_lang_String_);
			return cb_setPayload_Ljava_lang_String_;
		}

		static void n_SetPayload_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			GCLDevInfoInputMessage __this = global::Java.Lang.Object.GetObject<GCLDevInfoInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// DoNotTransfer is used because the Java caller still owns the argument reference, so
			// it must not be freed here.
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.Payload = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// The string travels through JNI in both directions. Each get returns a newly built
		/// managed string.
		/// </summary>
		public unsafe virtual string? Payload {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.GCLDevInfo']/class[@name='GCLDevInfoInputMessage']/method[@name='getPayload' and count(parameter)=0]"
			[Register ("getPayload", "()Ljava/lang/String;", "GetGetPayloadHandler")]
			get {
				const string __id = "getPayload.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// TransferLocalRef lets GetString release the returned local reference once it has
				// been converted.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setPayload", "(Ljava/lang/String;)V", "GetSetPayload_Ljava_lang_String_Handler")]
			set {
				// NewString creates a local reference. The finally block deletes it even when the
				// Java call throws, so setting Payload repeatedly does not use up the JNI local
				// reference table.
				IntPtr native_p0 = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					const string __id = "setPayload.(Ljava/lang/String;)V";
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}

			}
		}

		static Delegate cb_getStatus;
#pragma warning disable 0169
		static Delegate GetGetStatusHandler ()
		{
			if (cb_getStatus == null)
				cb_getStatus = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetStatus);
			return cb_getStatus;
		}

		/// <summary>
		/// Status is an int and crosses JNI unchanged, so no conversion is needed.
		/// </summary>
		static int n_GetStatus (IntPtr jnienv, IntPtr native__this)
		{
			GCLDevInfoInputMessage __this = global::Java.Lang.Object.GetObject<GCLDevInfoInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Status;
		}
#pragma warning restore 0169

		static Delegate cb_setStatus_I;
#pragma warning disable 0169
		static Delegate GetSetStatus_IHandler ()
		{
			if (cb_setStatus_I == null)
				cb_setStatus_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetStatus_I);
			return cb_setStatus_I;
		}

		static void n_SetStatus_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			GCLDevInfoInputMessage __this = global::Java.Lang.Object.GetObject<GCLDevInfoInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Status = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// No range check is made here, so any int, including negatives, is passed straight to
		/// Java.
		/// </summary>
		public unsafe virtual int Status {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.GCLDevInfo']/class[@name='GCLDevInfoInputMessage']/method[@name='getStatus' and count(parameter)=0]"
			[Register ("getStatus", "()I", "GetGetStatusHandler")]
			get {
				const string __id = "getStatus.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			[Register ("setStatus", "(I)V", "GetSetStatus_IHandler")]
			set {
				// One stack slot holds the int argument. There is no reference to release
				// afterwards.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				const string __id = "setStatus.(I)V";
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		static Delegate cb_getSubCommand;
#pragma warning disable 0169
		static Delegate GetGetSubCommandHandler ()
		{
			if (cb_getSubCommand == null)
				cb_getSubCommand = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetSubCommand);
			return cb_getSubCommand;
		}

		static int n_GetSubCommand (IntPtr jnienv, IntPtr native__this)
		{
			GCLDevInfoInputMessage __this = global::Java.Lang.Object.GetObject<GCLDevInfoInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Reads through the virtual property, so an override in a managed subclass supplies
			// the value Java sees.
			return __this.SubCommand;
		}
#pragma warning restore 0169

		static Delegate cb_setSubCommand_I;
#pragma warning disable 0169
		static Delegate GetSetSubCommand_IHandler ()
		{
			if (cb_setSubCommand_I == null)
				cb_setSubCommand_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetSubCommand_I);
			return cb_setSubCommand_I;
		}

		static void n_SetSubCommand_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			GCLDevInfoInputMessage __this = global::Java.Lang.Object.GetObject<GCLDevInfoInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SubCommand = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Works the same way as Status: a plain int forwarded to getSubCommand and setSubCommand
		/// on the Java object.
		/// </summary>
		public unsafe virtual int SubCommand {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.GCLDevInfo']/class[@name='GCLDevInfoInputMessage']/method[@name='getSubCommand' and count(parameter)=0]"
			[Register ("getSubCommand", "()I", "GetGetSubCommandHandler")]
			get {
				const string __id = "getSubCommand.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			[Register ("setSubCommand", "(I)V", "GetSetSubCommand_IHandler")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				const string __id = "setSubCommand.(I)V";
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

	}
}
