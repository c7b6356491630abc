/*
 * Wraps a Java message object that carries one integer, the calib stored size, and implements
 * IMtMessage so it can move through the message and frame factories. The CalibStoredSize property
 * forwards each read and write to the Java getter and setter through the shared _members table; no
 * value is kept on the managed side. The static handler and n_ pairs serve the other direction,
 * letting Java call a managed subclass's override of the property. The no-argument constructor
 * creates the backing Java object unless Java created it first.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;


namespace Com.Ixdalin.Mtprotocol.Rotation.Message.Log {





	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/rotation/message/log/LogSizeInputMessage", DoNotGenerateAcw=true)]
	public class LogSizeInputMessage : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtMessage {
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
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

		protected LogSizeInputMessage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Cached callback for Java's getCalibStoredSize; it is built on the first request and
		/// reused afterwards.
		/// </summary>
		static Delegate cb_getCalibStoredSize;
#pragma warning disable 0169
		static Delegate GetGetCalibStoredSizeHandler ()
		{
			if (cb_getCalibStoredSize == null)
				cb_getCalibStoredSize = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetCalibStoredSize);
			return cb_getCalibStoredSize;
		}

		/// <summary>
		/// Looks up the managed peer for the Java this without taking ownership of the reference,
		/// then returns its property value. An override in a subclass is therefore what Java sees.
		/// </summary>
		static int n_GetCalibStoredSize (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Rotation.Message.Log.LogSizeInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Rotation.Message.Log.LogSizeInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.CalibStoredSize;
		}
#pragma warning restore 0169

		static Delegate cb_setCalibStoredSize_I;
#pragma warning disable 0169
		static Delegate GetSetCalibStoredSize_IHandler ()
		{
			if (cb_setCalibStoredSize_I == null)
				cb_setCalibStoredSize_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetCalibStoredSize_I);
			return cb_setCalibStoredSize_I;
		}

		static void n_SetCalibStoredSize_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Ixdalin.Mtprotocol.Rotation.Message.Log.LogSizeInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Rotation.Message.Log.LogSizeInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.CalibStoredSize = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// The managed side does no range or sign checks, so any int, including negatives, goes
		/// straight through to the Java setter.
		/// </summary>
		public virtual unsafe int CalibStoredSize {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.log']/class[@name='LogSizeInputMessage']/method[@name='getCalibStoredSize' and count(parameter)=0]"
			[Register ("getCalibStoredSize", "()I", "GetGetCalibStoredSizeHandler")]
			get {
				const string __id = "getCalibStoredSize.()I";
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.log']/class[@name='LogSizeInputMessage']/method[@name='setCalibStoredSize' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setCalibStoredSize", "(I)V", "GetSetCalibStoredSize_IHandler")]
			set {
				const string __id = "setCalibStoredSize.(I)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The value is passed by value in a one-slot stack buffer, so nothing needs to be
				// released or kept alive after the call, unlike the object arguments in the
				// factory wrappers.
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/ixdalin/mtprotocol/rotation/message/log/LogSizeInputMessage", typeof (LogSizeInputMessage));

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[Register (".ctor", "()V", "")]
		public unsafe   LogSizeInputMessage () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means Java started the construction; only a
			// managed-first construction allocates and initialises a new Java object.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			const string __id = "()V";
			var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
			this.SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}
	}
}
