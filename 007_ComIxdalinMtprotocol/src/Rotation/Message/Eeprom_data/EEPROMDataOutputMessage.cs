/*
 * Wraps a Java EEPROM-data output message that carries two integers, Offset and Size, read and
 * written through Java getter and setter pairs. Each property accessor forwards to its Java method
 * via the shared _members table. Java calls on a managed subclass come back through the n_
 * callbacks, whose delegates the Get...Handler methods build lazily. The class also implements
 * IMtMessage, so it can be passed wherever the protocol expects a message.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Rotation.Message.Eeprom_data  {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.eeprom_data']/class[@name='EEPROMDataOutputMessage']"
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/rotation/message/eeprom_data/EEPROMDataOutputMessage", DoNotGenerateAcw=true)]
	public class EEPROMDataOutputMessage : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtMessage {
		/// <summary>
		/// JNI class handle taken from _members and shared by all instances.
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
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists; transfer decides who releases the incoming
		/// reference.
		/// </summary>
		protected EEPROMDataOutputMessage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Member table shared by all instances, keyed by the Java class name; property accessors
		/// look up their methods here by signature string.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/rotation/message/eeprom_data/EEPROMDataOutputMessage", typeof (EEPROMDataOutputMessage));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.eeprom_data']/class[@name='EEPROMDataOutputMessage']/constructor[@name='EEPROMDataOutputMessage' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe EEPROMDataOutputMessage () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// When a Java peer already exists for this object, no second Java instance is made.
			if (Handle != IntPtr.Zero)
				return;

			// The handle is set from the new local reference before the Java constructor finishes,
			// so callbacks made during construction can find this wrapper.
			var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// Built on first request and kept, so each handler delegate is created at most once per
		/// process.
		/// </summary>
		static Delegate? cb_getOffset;
#pragma warning disable 0169
		static Delegate GetGetOffsetHandler ()
		{
			if (cb_getOffset == null)
				cb_getOffset = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetOffset);
			return cb_getOffset;
		}

		/// <summary>
		/// Entry point when Java calls getOffset on a managed subclass; it resolves the wrapper
		/// without taking the reference and returns the managed Offset.
		/// </summary>
		static int n_GetOffset (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Rotation.Message.Eeprom_data.EEPROMDataOutputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Rotation.Message.Eeprom_data.EEPROMDataOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Offset;
		}
#pragma warning restore 0169

		static Delegate? cb_setOffset_I;
#pragma warning disable 0169
		static Delegate GetSetOffset_IHandler ()
		{
			if (cb_setOffset_I == null)
				cb_setOffset_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetOffset_I);
			return cb_setOffset_I;
		}

		/// <summary>
		/// Mirror of n_GetOffset for setOffset: the int arrives by value and is stored through the
		/// managed setter, which a subclass may override.
		/// </summary>
		static void n_SetOffset_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Ixdalin.Mtprotocol.Rotation.Message.Eeprom_data.EEPROMDataOutputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Rotation.Message.Eeprom_data.EEPROMDataOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Offset = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// No range is checked on the managed side; any int passes straight to Java, and what
		/// counts as a valid offset is left to the Java setter.
		/// </summary>
		public unsafe virtual int Offset {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.eeprom_data']/class[@name='EEPROMDataOutputMessage']/method[@name='getOffset' and count(parameter)=0]"
			[Register ("getOffset", "()I", "GetGetOffsetHandler")]
			get {
				return _members.InstanceMethods.InvokeVirtualInt32Method ("getOffset.()I", this, null);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.eeprom_data']/class[@name='EEPROMDataOutputMessage']/method[@name='setOffset' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setOffset", "(I)V", "GetSetOffset_IHandler")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Ints are passed by value, so unlike object arguments no GC.KeepAlive is needed
				// here.
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setOffset.(I)V", this, __args);
			}
		}

		static Delegate? cb_getSize;
#pragma warning disable 0169
		static Delegate GetGetSizeHandler ()
		{
			if (cb_getSize == null)
				cb_getSize = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetSize);
			return cb_getSize;
		}

		/// <summary>
		/// Same pattern as n_GetOffset, reading Size instead.
		/// </summary>
		static int n_GetSize (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Rotation.Message.Eeprom_data.EEPROMDataOutputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Rotation.Message.Eeprom_data.EEPROMDataOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Size;
		}
#pragma warning restore 0169

		static Delegate? cb_setSize_I;
#pragma warning disable 0169
		static Delegate GetSetSize_IHandler ()
		{
			if (cb_setSize_I == null)
				cb_setSize_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetSize_I);
			return cb_setSize_I;
		}

		static void n_SetSize_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Ixdalin.Mtprotocol.Rotation.Message.Eeprom_data.EEPROMDataOutputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Rotation.Message.Eeprom_data.EEPROMDataOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Size = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Stored and read the same way as Offset; setting a value and reading it back goes through
		/// Java each time, with no managed cache.
		/// </summary>
		public unsafe virtual int Size {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.eeprom_data']/class[@name='EEPROMDataOutputMessage']/method[@name='getSize' and count(parameter)=0]"
			[Register ("getSize", "()I", "GetGetSizeHandler")]
			get {
				return _members.InstanceMethods.InvokeVirtualInt32Method ("getSize.()I", this, null);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.eeprom_data']/class[@name='EEPROMDataOutputMessage']/method[@name='setSize' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setSize", "(I)V", "GetSetSize_IHandler")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setSize.(I)V", this, __args);
			}
		}
	}
}
