/*
 * Wraps a Java message object with two integer fields, a data type and a last-sync timestamp, and
 * implements IMtMessage. Each property getter and setter calls the matching Java accessor through
 * the shared _members table, so the Java object holds all state and the managed wrapper caches
 * nothing. The four handler and n_ pairs let Java read or write a managed subclass's overrides of
 * these properties. TypeOfDataTemperature and TypeOfDataPowerOnOff mirror Java constants and
 * appear meant as values for DataType, but nothing on the managed side limits DataType to them.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;


namespace Com.Ixdalin.Mtprotocol.Rotation.Message.Log {





	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/rotation/message/log/LogSizeOutputMessage", DoNotGenerateAcw=true)]
	public class LogSizeOutputMessage : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtMessage {

		/// <summary>
		/// The two type values are 0 and 1. A freshly created wrapper reads whatever the Java
		/// object holds, so a default Java int of 0 would compare equal to TypeOfDataTemperature.
		/// </summary>
		[Register ("TYPE_OF_DATA_POWER_ON_OFF")]
		public const int TypeOfDataPowerOnOff = (int) 1;

		[Register ("TYPE_OF_DATA_TEMPERATURE")]
		public const int TypeOfDataTemperature = (int) 0;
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

		protected LogSizeOutputMessage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Filled on the first request for the getDataType callback and reused afterwards; the same
		/// pattern applies to the three other callback fields below.
		/// </summary>
		static Delegate cb_getDataType;
#pragma warning disable 0169
		static Delegate GetGetDataTypeHandler ()
		{
			if (cb_getDataType == null)
				cb_getDataType = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetDataType);
			return cb_getDataType;
		}

		static int n_GetDataType (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Rotation.Message.Log.LogSizeOutputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Rotation.Message.Log.LogSizeOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DataType;
		}
#pragma warning restore 0169

		static Delegate cb_setDataType_I;
#pragma warning disable 0169
		static Delegate GetSetDataType_IHandler ()
		{
			if (cb_setDataType_I == null)
				cb_setDataType_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetDataType_I);
			return cb_setDataType_I;
		}

		/// <summary>
		/// Java's setDataType lands here for managed subclasses. It fetches the peer without taking
		/// its reference and assigns through the virtual property, so an override's setter runs.
		/// </summary>
		static void n_SetDataType_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Ixdalin.Mtprotocol.Rotation.Message.Log.LogSizeOutputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Rotation.Message.Log.LogSizeOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.DataType = p0;
		}
#pragma warning restore 0169

		static Delegate cb_getTimestampLastSync;
#pragma warning disable 0169
		static Delegate GetGetTimestampLastSyncHandler ()
		{
			if (cb_getTimestampLastSync == null)
				cb_getTimestampLastSync = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetTimestampLastSync);
			return cb_getTimestampLastSync;
		}

		static int n_GetTimestampLastSync (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Rotation.Message.Log.LogSizeOutputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Rotation.Message.Log.LogSizeOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.TimestampLastSync;
		}
#pragma warning restore 0169

		static Delegate cb_setTimestampLastSync_I;
#pragma warning disable 0169
		static Delegate GetSetTimestampLastSync_IHandler ()
		{
			if (cb_setTimestampLastSync_I == null)
				cb_setTimestampLastSync_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetTimestampLastSync_I);
			return cb_setTimestampLastSync_I;
		}

		static void n_SetTimestampLastSync_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Ixdalin.Mtprotocol.Rotation.Message.Log.LogSizeOutputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Rotation.Message.Log.LogSizeOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.TimestampLastSync = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Reads and writes go through the Java getDataType and setDataType on every access; two
		/// reads in a row can differ if Java code changes the field between them.
		/// </summary>
		public virtual unsafe int DataType {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.log']/class[@name='LogSizeOutputMessage']/method[@name='getDataType' and count(parameter)=0]"
			[Register ("getDataType", "()I", "GetGetDataTypeHandler")]
			get {
				const string __id = "getDataType.()I";
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.log']/class[@name='LogSizeOutputMessage']/method[@name='setDataType' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setDataType", "(I)V", "GetSetDataType_IHandler")]
			set {
				const string __id = "setDataType.(I)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// The timestamp is a signed 32-bit int on both sides. Values at or above 2^31 cannot be
		/// expressed, and any unsigned value stored on the Java side would read here as negative.
		/// </summary>
		public virtual unsafe int TimestampLastSync {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.log']/class[@name='LogSizeOutputMessage']/method[@name='getTimestampLastSync' and count(parameter)=0]"
			[Register ("getTimestampLastSync", "()I", "GetGetTimestampLastSyncHandler")]
			get {
				const string __id = "getTimestampLastSync.()I";
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.rotation.message.log']/class[@name='LogSizeOutputMessage']/method[@name='setTimestampLastSync' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setTimestampLastSync", "(I)V", "GetSetTimestampLastSync_IHandler")]
			set {
				// The signature string must match the Java setter exactly, (I)V; if the Java type
				// ever changed to long, this lookup would fail at call time.
				const string __id = "setTimestampLastSync.(I)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/ixdalin/mtprotocol/rotation/message/log/LogSizeOutputMessage", typeof (LogSizeOutputMessage));

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[Register (".ctor", "()V", "")]
		public unsafe   LogSizeOutputMessage () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creating a Java object when this constructor runs as part of Java-side
			// construction, because the handle is then already set.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			const string __id = "()V";
			// StartCreateInstance gets the runtime type, so a managed subclass is backed by its
			// own Java peer type rather than by LogSizeOutputMessage.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
			this.SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}
	}
}
