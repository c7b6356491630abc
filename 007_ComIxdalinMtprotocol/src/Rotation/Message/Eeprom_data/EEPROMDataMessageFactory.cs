/*
 * Wraps a Java factory that builds EEPROM-data input messages from protocol frames, so managed
 * code can call it through JNI. Each managed method packs its arguments and calls the Java method
 * of the same name through the shared _members table. Each static n_ method is the reverse path:
 * it turns the raw JNI handles back into wrappers and calls the virtual managed method. That lets
 * a managed subclass's override run when Java invokes the method. The Get...Handler methods named
 * in the Register attributes hand the runtime those n_ methods as cached delegates.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Rotation.Message.Eeprom_data  {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.eeprom_data']/class[@name='EEPROMDataMessageFactory']"
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/rotation/message/eeprom_data/EEPROMDataMessageFactory", DoNotGenerateAcw=true)]
	public class EEPROMDataMessageFactory : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtMessageFactory {
		/// <summary>
		/// JNI class handle for the Java type, read from _members, so it stays valid for the life
		/// of the process.
		/// </summary>
		internal static new IntPtr class_ref {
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
		protected override IntPtr ThresholdClass {
			// Together with ThresholdType, this tells the base Java.Lang.Object which declared
			// class these bindings belong to, so a subclass instance can be told apart from this
			// exact type.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object; transfer says whether this wrapper takes over, copies or
		/// leaves the incoming JNI reference.
		/// </summary>
		protected EEPROMDataMessageFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// One member table per class, shared by every instance; it binds the JNI class name to
		/// this managed type and caches method lookups by signature string.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/rotation/message/eeprom_data/EEPROMDataMessageFactory", typeof (EEPROMDataMessageFactory));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.eeprom_data']/class[@name='EEPROMDataMessageFactory']/constructor[@name='EEPROMDataMessageFactory' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe EEPROMDataMessageFactory () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A Java peer may already exist, for example when Java itself created the object and
			// activated this wrapper; returning here avoids creating a second Java instance.
			if (Handle != IntPtr.Zero)
				return;

			// GetType() rather than the literal type, so a managed subclass gets its own Java
			// class; the handle is set before FinishCreateInstance runs the Java constructor, so
			// callbacks made during construction can find this wrapper.
			var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// Null until the runtime first asks for the handler, then reused for every later
		/// registration.
		/// </summary>
		static Delegate? cb_createEEPROMDataInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_;
#pragma warning disable 0169
		static Delegate GetCreateEEPROMDataInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_Handler ()
		{
			if (cb_createEEPROMDataInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_ == null)
				cb_createEEPROMDataInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_CreateEEPROMDataInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_);
			return cb_createEEPROMDataInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_;
		}

		/// <summary>
		/// The JNI references belong to the Java caller, hence DoNotTransfer; the result is
		/// returned as a new local reference that the caller then owns.
		/// </summary>
		static IntPtr n_CreateEEPROMDataInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Ixdalin.Mtprotocol.Rotation.Message.Eeprom_data.EEPROMDataMessageFactory __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Rotation.Message.Eeprom_data.EEPROMDataMessageFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Stays null when Java passed null, and the managed method accepts that.
			global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtBaseFrame? p0 = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtBaseFrame> (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.CreateEEPROMDataInputMessage (p0));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.eeprom_data']/class[@name='EEPROMDataMessageFactory']/method[@name='createEEPROMDataInputMessage' and count(parameter)=1 and parameter[1][@type='com.ixdalin.mtprotocol.glm100C.frame.MtBaseFrame']]"
		[Register ("createEEPROMDataInputMessage", "(Lcom/ixdalin/mtprotocol/glm100C/frame/MtBaseFrame;)Lcom/ixdalin/mtprotocol/rotation/message/eeprom_data/EEPROMDataInputMessage;", "GetCreateEEPROMDataInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_Handler")]
		public unsafe virtual global::Com.Ixdalin.Mtprotocol.Rotation.Message.Eeprom_data.EEPROMDataInputMessage CreateEEPROMDataInputMessage (global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtBaseFrame? p0)
		{
			try {
				// One argument slot on the stack; a null frame travels as a zero JNI reference
				// rather than failing.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// For a managed subclass the call is made non-virtually, so a base call from an
				// override reaches the Java code instead of re-entering the override.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("createEEPROMDataInputMessage.(Lcom/ixdalin/mtprotocol/glm100C/frame/MtBaseFrame;)Lcom/ixdalin/mtprotocol/rotation/message/eeprom_data/EEPROMDataInputMessage;", this, __args);
				// TransferLocalRef makes the wrapper own, and so release, the local reference the
				// call returned.
				return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Rotation.Message.Eeprom_data.EEPROMDataInputMessage> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				// Keeps p0 reachable until the Java call has returned, so its handle cannot be
				// collected while Java is still using it.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Same callback pattern as above, for the IMtMessageFactory entry point that takes a
		/// general frame.
		/// </summary>
		static Delegate? cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_;
#pragma warning disable 0169
		static Delegate GetCreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_Handler ()
		{
			if (cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_ == null)
				cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_CreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_);
			return cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_;
		}

		static IntPtr n_CreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Ixdalin.Mtprotocol.Rotation.Message.Eeprom_data.EEPROMDataMessageFactory __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Rotation.Message.Eeprom_data.EEPROMDataMessageFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Ixdalin.Mtprotocol.IMtFrame? p0 = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtFrame> (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.CreateMessage (p0));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.eeprom_data']/class[@name='EEPROMDataMessageFactory']/method[@name='createMessage' and count(parameter)=1 and parameter[1][@type='com.ixdalin.mtprotocol.MtFrame']]"
		[Register ("createMessage", "(Lcom/ixdalin/mtprotocol/MtFrame;)Lcom/ixdalin/mtprotocol/MtMessage;", "GetCreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_Handler")]
		public unsafe virtual global::Com.Ixdalin.Mtprotocol.IMtMessage? CreateMessage (global::Com.Ixdalin.Mtprotocol.IMtFrame? p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("createMessage.(Lcom/ixdalin/mtprotocol/MtFrame;)Lcom/ixdalin/mtprotocol/MtMessage;", this, __args);
				// Unlike CreateEEPROMDataInputMessage, the result is declared nullable and is not
				// asserted non-null.
				return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtMessage> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (p0);
			}
		}
	}
}
