/*
 * Wraps a Java message object that exposes only SubCommand, with no Payload or Status. Reads and
 * writes go to the Java getSubCommand and setSubCommand methods. A cached callback delegate lets
 * Java calls reach the managed virtual property.
 */
using System;

using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Linelaser.Message.GCLDevInfo
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.GCLDevInfo']/class[@name='GCLDevInfoOutputMessage']"
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/linelaser/message/GCLDevInfo/GCLDevInfoOutputMessage", DoNotGenerateAcw=true)]
	public class GCLDevInfoOutputMessage : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtMessage {
		/// <summary>
		/// JNI lookup table for this class. Its name string must match the Register attribute on
		/// the class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/linelaser/message/GCLDevInfo/GCLDevInfoOutputMessage", typeof (GCLDevInfoOutputMessage));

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

		protected GCLDevInfoOutputMessage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.GCLDevInfo']/class[@name='GCLDevInfoOutputMessage']/constructor[@name='GCLDevInfoOutputMessage' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe GCLDevInfoOutputMessage () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Prevents a second Java instance from being created when a handle is already
			// attached.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Cached callback for Java calls to getSubCommand. It is created on first request.
		/// </summary>
		static Delegate cb_getSubCommand;
#pragma warning disable 0169
		static Delegate GetGetSubCommandHandler ()
		{
			if (cb_getSubCommand == null)
				cb_getSubCommand = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetSubCommand);
			return cb_getSubCommand;
		}

		/// <summary>
		/// Called from Java. It reads the managed virtual property, so a subclass override is
		/// honoured.
		/// </summary>
		static int n_GetSubCommand (IntPtr jnienv, IntPtr native__this)
		{
			GCLDevInfoOutputMessage __this = global::Java.Lang.Object.GetObject<GCLDevInfoOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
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
			GCLDevInfoOutputMessage __this = global::Java.Lang.Object.GetObject<GCLDevInfoOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SubCommand = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// The int is passed through without any range check. The value is stored on the Java
		/// object, not in this wrapper.
		/// </summary>
		public unsafe virtual int SubCommand {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.linelaser.message.GCLDevInfo']/class[@name='GCLDevInfoOutputMessage']/method[@name='getSubCommand' and count(parameter)=0]"
			[Register ("getSubCommand", "()I", "GetGetSubCommandHandler")]
			get {
				const string __id = "getSubCommand.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			[Register ("setSubCommand", "(I)V", "GetSetSubCommand_IHandler")]
			set {
				// One stack slot for the int argument. No reference needs releasing afterwards.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				const string __id = "setSubCommand.(I)V";
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

	}
}
