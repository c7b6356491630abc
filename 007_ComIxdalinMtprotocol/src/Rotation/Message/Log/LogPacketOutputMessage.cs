/*
 * Wraps a Java log-packet output message for .NET. Its two int properties, DataType and
 * RequiredPacketNumber, forward each get and set through JNI to the Java getters and setters, and
 * it binds three Java int constants. As in the input message, the static _members caches the class
 * and method lookups. Lazily built n_ callbacks let Java reach managed overrides of either
 * property.
 */
#nullable restore
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Rotation.Message.Log {
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/rotation/message/log/LogPacketOutputMessage", DoNotGenerateAcw=true)]
	public class LogPacketOutputMessage : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtMessage {

		/// <summary>
		/// Bound Java constants. This class has CALIBRATION_LOGS, which the input message lacks,
		/// and shares the other two values with it. Callers compile these values in.
		/// </summary>
		[Register ("CALIBRATION_LOGS")]
		public const int CalibrationLogs = 2;

		[Register ("TYPE_OF_DATA_POWER_ON_OFF")]
		public const int TypeOfDataPowerOnOff = 1;

		[Register ("TYPE_OF_DATA_TEMPERATURE")]
		public const int TypeOfDataTemperature = 0;

		/// <summary>
		/// Peer table for this Java class, shared by both properties and the constructor.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/rotation/message/log/LogPacketOutputMessage", typeof (LogPacketOutputMessage));

		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE0060:Remove unused parameter", Justification = "Required to preserve the correct constructor for marshaling")]
		protected LogPacketOutputMessage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Same construction path as the other bindings: skip creation when Java has already
		/// supplied a handle, otherwise allocate, take ownership of the local reference, then run
		/// the ()V constructor.
		/// </summary>
		[Register (".ctor", "()V", "")]
		public unsafe LogPacketOutputMessage () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			var local_ref = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (local_ref.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// Cached delegate for Java calls to getDataType on a managed subclass. It is created on
		/// first request by GetGetDataTypeHandler.
		/// </summary>
		static Delegate? cb_getDataType;
#pragma warning disable 0169
		static Delegate GetGetDataTypeHandler ()
		{
			if (cb_getDataType == null)
				cb_getDataType = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetDataType);
			return cb_getDataType;
		}

		/// <summary>
		/// Maps the JNI this pointer to its managed peer without taking ownership and reads the
		/// virtual DataType, so an override answers.
		/// </summary>
		static int n_GetDataType (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Rotation.Message.Log.LogPacketOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.DataType;
		}
#pragma warning restore 0169

		static Delegate? cb_setDataType_I;
#pragma warning disable 0169
		static Delegate GetSetDataType_IHandler ()
		{
			if (cb_setDataType_I == null)
				cb_setDataType_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetDataType_I);
			return cb_setDataType_I;
		}

		static void n_SetDataType_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Rotation.Message.Log.LogPacketOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.DataType = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Reads and writes the Java object's dataType through getDataType, signature ()I, and
		/// setDataType, signature (I)V. No managed copy of the value is kept.
		/// </summary>
		public virtual unsafe int DataType {
			[Register ("getDataType", "()I", "GetGetDataTypeHandler")]
			get {
				const string __id = "getDataType.()I";

				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			[Register ("setDataType", "(I)V", "GetSetDataType_IHandler")]
			set {
				const string __id = "setDataType.(I)V";

				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Callback cache for getRequiredPacketNumber. It follows the same lazy pattern as the
		/// DataType callbacks.
		/// </summary>
		static Delegate? cb_getRequiredPacketNumber;
#pragma warning disable 0169
		static Delegate GetGetRequiredPacketNumberHandler ()
		{
			if (cb_getRequiredPacketNumber == null)
				cb_getRequiredPacketNumber = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetRequiredPacketNumber);
			return cb_getRequiredPacketNumber;
		}

		static int n_GetRequiredPacketNumber (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Rotation.Message.Log.LogPacketOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.RequiredPacketNumber;
		}
#pragma warning restore 0169

		static Delegate? cb_setRequiredPacketNumber_I;
#pragma warning disable 0169
		static Delegate GetSetRequiredPacketNumber_IHandler ()
		{
			if (cb_setRequiredPacketNumber_I == null)
				cb_setRequiredPacketNumber_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetRequiredPacketNumber_I);
			return cb_setRequiredPacketNumber_I;
		}

		/// <summary>
		/// Java passes the new value as p0, and it is assigned through the virtual property so a
		/// managed override sees it.
		/// </summary>
		static void n_SetRequiredPacketNumber_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Rotation.Message.Log.LogPacketOutputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.RequiredPacketNumber = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Forwards to the Java getRequiredPacketNumber and setRequiredPacketNumber methods. Every
		/// access is a JNI round trip.
		/// </summary>
		public virtual unsafe int RequiredPacketNumber {
			[Register ("getRequiredPacketNumber", "()I", "GetGetRequiredPacketNumberHandler")]
			get {
				const string __id = "getRequiredPacketNumber.()I";

				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			[Register ("setRequiredPacketNumber", "(I)V", "GetSetRequiredPacketNumber_IHandler")]
			set {
				const string __id = "setRequiredPacketNumber.(I)V";

				// A single stack slot carries the int argument for the (I)V setter.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}
	}
}
