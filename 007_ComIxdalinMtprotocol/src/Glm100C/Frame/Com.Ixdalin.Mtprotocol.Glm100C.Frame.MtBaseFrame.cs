/*
 * Exposes the Java class com/ixdalin/mtprotocol/glm100C/frame/MtBaseFrame to .NET for Android code
 * as an abstract managed peer. Each Java method appears twice. A public virtual member calls into
 * Java through the shared _members table, by method name and JNI signature. A static n_ callback,
 * reached through a lazily cached delegate, lets Java calls land on a managed override. Values
 * cross as Java primitives and byte arrays, so Java's signed types show through: byte becomes
 * sbyte, and unsigned quantities travel in signed or wider slots. Byte arrays are copied across
 * the boundary in each direction rather than shared, and the nested InterfaceConsts class mirrors
 * the protocol's numeric constants.
 */
using System;

namespace Com.Ixdalin.Mtprotocol.Glm100C.Frame {

	/// <summary>
	/// <para>Base class for hanlding of all kind of MtFrame handling</para>
	/// </summary>
	/// <java-name>
	/// com/ixdalin/mtprotocol/glm100C/frame/MtBaseFrame
	/// </java-name>
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/glm100C/frame/MtBaseFrame", DoNotGenerateAcw=true)]
	public abstract class MtBaseFrame : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtFrame, global::Com.Ixdalin.Mtprotocol.Glm100C.IMtFrameConstants {
		/// <summary>
		/// Cached native-callable delegate for getCommand. It is null until GetGetCommandHandler
		/// first runs and is reused after that.
		/// </summary>
		private static  global::System.Delegate cb_getCommand;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on the Command getter, so the runtime uses it when a
		/// managed subclass overrides Command and Java's getCommand must reach that override. Every
		/// Get...Handler below follows the same create-once-then-cache pattern.
		/// </summary>
		static global::System.Delegate GetGetCommandHandler ()
		{
			// CreateDelegate wraps n_GetCommand so that managed exceptions are handled at the JNI
			// boundary instead of unwinding into Java frames.
			if (cb_getCommand == null)
				cb_getCommand = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_B) n_GetCommand);
			return cb_getCommand;
		}

		/// <summary>
		/// Entry point called from Java with the raw JNI environment and the Java object reference.
		/// </summary>
		static sbyte n_GetCommand (IntPtr jnienv, IntPtr native__this)
		{
			// Resolves the managed peer for the Java object; DoNotTransfer leaves the reference
			// owned by the Java caller.
			global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtBaseFrame __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtBaseFrame> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Reads through the virtual property, so a subclass override is what Java receives.
			return __this.Command;
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate cache for setCommand, filled by GetSetCommand_BHandler on first use.
		/// </summary>
		static  global::System.Delegate cb_setCommand_B;
#pragma warning disable 0169
		static global::System.Delegate GetSetCommand_BHandler ()
		{
			if (cb_setCommand_B == null)
				cb_setCommand_B = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PPB_V) n_SetCommand_B);
			return cb_setCommand_B;
		}

		/// <summary>
		/// Java-to-managed path for setCommand: p0 arrives as a signed Java byte and is handed
		/// unchanged to the managed setter.
		/// </summary>
		static void n_SetCommand_B (IntPtr jnienv, IntPtr native__this, sbyte p0)
		{
			global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtBaseFrame __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtBaseFrame> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.Command = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Raw JNI class handle of the Java MtBaseFrame class, taken from the shared _members
		/// table.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// The Java.Lang.Object base does its method lookups through this table;
			// MtBaseFrameInvoker replaces it with its own.
			get { return _members; }
		}

		/// <summary>
		/// This handle and ThresholdType below tell the base class which Java class and which .NET
		/// type this layer stands for.
		/// </summary>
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
		/// Wraps a Java object that already exists; transfer states whether this peer takes over
		/// the JNI reference.
		/// </summary>
		protected MtBaseFrame (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <java-name>
		/// com/ixdalin/mtprotocol/glm100C/frame/MtBaseFrame
		/// </java-name>
		[global::Android.Runtime.Register (".ctor", "(I)V", "")]
		public unsafe MtBaseFrame (int p0) : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// Handle is already set when this managed object is being built for a Java instance
			// that already exists, and creating another Java object here would leave two.
			if (Handle != IntPtr.Zero)
				return;

			// Marshals the single int argument for the Java constructor with signature (I)V.
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			__args [0] = new global::Java.Interop.JniArgumentValue (p0);
			// StartCreateInstance allocates the Java object for the runtime type, which may be a
			// subclass given by GetType(). SetHandle then binds it and takes over the local
			// reference, and FinishCreateInstance runs the Java constructor with the same
			// arguments.
			var __r = _members.InstanceMethods.StartCreateInstance ("(I)V", GetType (), __args);
			SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("(I)V", this, __args);
		}

		/// <java-name>
		/// getCommand
		/// </java-name>
		public virtual unsafe sbyte Command {
			// Java byte is signed, so a command of 0xC0 set from Java reads here as -64; cast it
			// to byte to get 192.
			[global::Android.Runtime.Register ("getCommand", "()B", "GetGetCommandHandler")]
			get {
				// The id joins the Java method name and its JNI signature, which _members uses to
				// find the method.
				const string __id = "getCommand.()B";
				var __rm = _members.InstanceMethods.InvokeVirtualSByteMethod (__id, this, null);
				return __rm;
			}
			[global::Android.Runtime.Register ("setCommand", "(B)V", "GetSetCommand_BHandler")]
			set {
				const string __id = "setCommand.(B)V";
				// The argument goes in a one-slot array on the stack that lives only for this
				// call.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Delegate cache for getPayloadData.
		/// </summary>
		static  global::System.Delegate cb_getPayloadData;
#pragma warning disable 0169
		static global::System.Delegate GetGetPayloadDataHandler ()
		{
			if (cb_getPayloadData == null)
				cb_getPayloadData = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetPayloadData);
			return cb_getPayloadData;
		}

		/// <summary>
		/// Java-to-managed path for getPayloadData.
		/// </summary>
		static IntPtr n_GetPayloadData (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtBaseFrame __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtBaseFrame> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// NewArray builds a fresh Java array from the override's managed result, so Java
			// receives a copy and not the managed buffer.
			return global::Android.Runtime.JNIEnv.NewArray (__this.GetPayloadData ());
		}
#pragma warning restore 0169

		/// <java-name>
		/// getPayloadData
		/// </java-name>
		[global::Android.Runtime.Register ("getPayloadData", "()[B", "GetGetPayloadDataHandler")]
		public virtual unsafe byte[] GetPayloadData ()
		{
			const string __id = "getPayloadData.()[B";
			// Java hands back a local reference to a byte[].
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// GetArray copies the Java array into a new managed array and, because of
			// TransferLocalRef, releases the local reference. Edits to the returned array
			// therefore do not reach the Java object.
			return (byte[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef, typeof (byte));
		}

		/// <summary>
		/// Delegate cache for getRawData.
		/// </summary>
		static  global::System.Delegate cb_getRawData;
#pragma warning disable 0169
		static global::System.Delegate GetGetRawDataHandler ()
		{
			if (cb_getRawData == null)
				cb_getRawData = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetRawData);
			return cb_getRawData;
		}

		static IntPtr n_GetRawData (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtBaseFrame __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtBaseFrame> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Same copy-out path as n_GetPayloadData, applied to GetRawData's result.
			return global::Android.Runtime.JNIEnv.NewArray (__this.GetRawData ());
		}
#pragma warning restore 0169

		/// <java-name>
		/// getRawData
		/// </java-name>
		[global::Android.Runtime.Register ("getRawData", "()[B", "GetGetRawDataHandler")]
		public virtual unsafe byte[] GetRawData ()
		{
			const string __id = "getRawData.()[B";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// As with GetPayloadData, the caller gets its own managed copy of the Java array.
			return (byte[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef, typeof (byte));
		}

		/// <summary>
		/// Delegate cache for popFloatFromPayloadData.
		/// </summary>
		static  global::System.Delegate cb_popFloatFromPayloadData;
#pragma warning disable 0169
		static global::System.Delegate GetPopFloatFromPayloadDataHandler ()
		{
			if (cb_popFloatFromPayloadData == null)
				cb_popFloatFromPayloadData = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_F) n_PopFloatFromPayloadData);
			return cb_popFloatFromPayloadData;
		}

		static float n_PopFloatFromPayloadData (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtBaseFrame __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtBaseFrame> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Returns the managed override's result to Java as a Java float.
			return __this.PopFloatFromPayloadData ();
		}
#pragma warning restore 0169

		/// <java-name>
		/// popFloatFromPayloadData
		/// </java-name>
		[global::Android.Runtime.Register ("popFloatFromPayloadData", "()F", "GetPopFloatFromPayloadDataHandler")]
		public virtual unsafe float PopFloatFromPayloadData ()
		{
			const string __id = "popFloatFromPayloadData.()F";
			// No managed state is kept between calls: each call is a fresh Java invocation, so the
			// sequence of Pop calls is exactly the sequence Java sees.
			var __rm = _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
			return __rm;
		}

		/// <summary>
		/// Delegate cache for popUint16FromPayloadData.
		/// </summary>
		static  global::System.Delegate cb_popUint16FromPayloadData;
#pragma warning disable 0169
		static global::System.Delegate GetPopUint16FromPayloadDataHandler ()
		{
			if (cb_popUint16FromPayloadData == null)
				cb_popUint16FromPayloadData = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_PopUint16FromPayloadData);
			return cb_popUint16FromPayloadData;
		}

		static int n_PopUint16FromPayloadData (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtBaseFrame __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtBaseFrame> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Forwards the override's int result to Java unchanged.
			return __this.PopUint16FromPayloadData ();
		}
#pragma warning restore 0169

		/// <java-name>
		/// popUint16FromPayloadData
		/// </java-name>
		[global::Android.Runtime.Register ("popUint16FromPayloadData", "()I", "GetPopUint16FromPayloadDataHandler")]
		public virtual unsafe int PopUint16FromPayloadData ()
		{
			const string __id = "popUint16FromPayloadData.()I";
			// The result comes back as a Java int, which holds every unsigned 16-bit value from 0
			// to 65535 without any sign change.
			var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			return __rm;
		}

		/// <summary>
		/// Delegate cache for popUint32FromPayloadData.
		/// </summary>
		static  global::System.Delegate cb_popUint32FromPayloadData;
#pragma warning disable 0169
		static global::System.Delegate GetPopUint32FromPayloadDataHandler ()
		{
			if (cb_popUint32FromPayloadData == null)
				cb_popUint32FromPayloadData = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_PopUint32FromPayloadData);
			return cb_popUint32FromPayloadData;
		}

		static int n_PopUint32FromPayloadData (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtBaseFrame __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtBaseFrame> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Forwards the override's int result to Java unchanged.
			return __this.PopUint32FromPayloadData ();
		}
#pragma warning restore 0169

		/// <java-name>
		/// popUint32FromPayloadData
		/// </java-name>
		[global::Android.Runtime.Register ("popUint32FromPayloadData", "()I", "GetPopUint32FromPayloadDataHandler")]
		public virtual unsafe int PopUint32FromPayloadData ()
		{
			const string __id = "popUint32FromPayloadData.()I";
			// Java int is signed, so an unsigned 32-bit value above 2147483647 shows as negative:
			// 0xFFFFFFFF reads as -1, and unchecked((uint)result) gives back 4294967295.
			var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			return __rm;
		}

		/// <summary>
		/// Delegate cache for popUint8FromPayloadData.
		/// </summary>
		static  global::System.Delegate cb_popUint8FromPayloadData;
#pragma warning disable 0169
		static global::System.Delegate GetPopUint8FromPayloadDataHandler ()
		{
			if (cb_popUint8FromPayloadData == null)
				cb_popUint8FromPayloadData = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_B) n_PopUint8FromPayloadData);
			return cb_popUint8FromPayloadData;
		}

		static sbyte n_PopUint8FromPayloadData (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtBaseFrame __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtBaseFrame> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Forwards the override's sbyte result to Java as a Java byte.
			return __this.PopUint8FromPayloadData ();
		}
#pragma warning restore 0169

		/// <java-name>
		/// popUint8FromPayloadData
		/// </java-name>
		[global::Android.Runtime.Register ("popUint8FromPayloadData", "()B", "GetPopUint8FromPayloadDataHandler")]
		public virtual unsafe sbyte PopUint8FromPayloadData ()
		{
			const string __id = "popUint8FromPayloadData.()B";
			// Java byte is signed, so an unsigned value such as 200 reads as -56; mask with 0xFF
			// or cast to byte to get 200.
			var __rm = _members.InstanceMethods.InvokeVirtualSByteMethod (__id, this, null);
			return __rm;
		}

		/// <summary>
		/// Delegate cache for pushUint16ToData.
		/// </summary>
		static  global::System.Delegate cb_pushUint16ToData_S;
#pragma warning disable 0169
		static global::System.Delegate GetPushUint16ToData_SHandler ()
		{
			if (cb_pushUint16ToData_S == null)
				cb_pushUint16ToData_S = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PPS_V) n_PushUint16ToData_S);
			return cb_pushUint16ToData_S;
		}

		static void n_PushUint16ToData_S (IntPtr jnienv, IntPtr native__this, short p0)
		{
			global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtBaseFrame __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtBaseFrame> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Java's short argument is passed to the managed override unchanged.
			__this.PushUint16ToData (p0);
		}
#pragma warning restore 0169

		/// <java-name>
		/// pushUint16ToData
		/// </java-name>
		[global::Android.Runtime.Register ("pushUint16ToData", "(S)V", "GetPushUint16ToData_SHandler")]
		public virtual unsafe void PushUint16ToData (short p0)
		{
			// The parameter is a signed short, so unsigned values above 32767 must be cast: 40000
			// is passed as unchecked((short)40000), which is -25536 with the same 16 bits.
			const string __id = "pushUint16ToData.(S)V";
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			__args [0] = new global::Java.Interop.JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Delegate cache for pushUint32ToData.
		/// </summary>
		static  global::System.Delegate cb_pushUint32ToData_I;
#pragma warning disable 0169
		static global::System.Delegate GetPushUint32ToData_IHandler ()
		{
			if (cb_pushUint32ToData_I == null)
				cb_pushUint32ToData_I = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_PushUint32ToData_I);
			return cb_pushUint32ToData_I;
		}

		static void n_PushUint32ToData_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtBaseFrame __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtBaseFrame> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Java's int argument is passed to the managed override unchanged.
			__this.PushUint32ToData (p0);
		}
#pragma warning restore 0169

		/// <java-name>
		/// pushUint32ToData
		/// </java-name>
		[global::Android.Runtime.Register ("pushUint32ToData", "(I)V", "GetPushUint32ToData_IHandler")]
		public virtual unsafe void PushUint32ToData (int p0)
		{
			// A uint above int.MaxValue is passed as unchecked((int)value): 3000000000 becomes
			// -1294967296 with identical bits.
			const string __id = "pushUint32ToData.(I)V";
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			__args [0] = new global::Java.Interop.JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Delegate cache for pushUint8ToData.
		/// </summary>
		static  global::System.Delegate cb_pushUint8ToData_B;
#pragma warning disable 0169
		static global::System.Delegate GetPushUint8ToData_BHandler ()
		{
			if (cb_pushUint8ToData_B == null)
				cb_pushUint8ToData_B = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PPB_V) n_PushUint8ToData_B);
			return cb_pushUint8ToData_B;
		}

		static void n_PushUint8ToData_B (IntPtr jnienv, IntPtr native__this, sbyte p0)
		{
			global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtBaseFrame __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtBaseFrame> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Java's byte argument is passed to the managed override as sbyte.
			__this.PushUint8ToData (p0);
		}
#pragma warning restore 0169

		/// <java-name>
		/// pushUint8ToData
		/// </java-name>
		[global::Android.Runtime.Register ("pushUint8ToData", "(B)V", "GetPushUint8ToData_BHandler")]
		public virtual unsafe void PushUint8ToData (sbyte p0)
		{
			// Values from 128 to 255 are passed by their sbyte bit pattern; for example 255 goes
			// as -1 and 128 as -128.
			const string __id = "pushUint8ToData.(B)V";
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			__args [0] = new global::Java.Interop.JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Delegate cache for reset.
		/// </summary>
		static  global::System.Delegate cb_reset;
#pragma warning disable 0169
		static global::System.Delegate GetResetHandler ()
		{
			if (cb_reset == null)
				cb_reset = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Reset);
			return cb_reset;
		}

		static void n_Reset (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtBaseFrame __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtBaseFrame> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Java's reset call is routed to the managed Reset, so an override runs in its place.
			__this.Reset ();
		}
#pragma warning restore 0169

		/// <java-name>
		/// reset
		/// </java-name>
		[global::Android.Runtime.Register ("reset", "()V", "GetResetHandler")]
		public virtual unsafe void Reset ()
		{
			const string __id = "reset.()V";
			// Only forwards to the Java reset; this class holds no managed state of its own to
			// clear.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Delegate cache for setRawData.
		/// </summary>
		static  global::System.Delegate cb_setRawData_arrayB;
#pragma warning disable 0169
		static global::System.Delegate GetSetRawData_arrayBHandler ()
		{
			if (cb_setRawData_arrayB == null)
				cb_setRawData_arrayB = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetRawData_arrayB);
			return cb_setRawData_arrayB;
		}

		static void n_SetRawData_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtBaseFrame __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtBaseFrame> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Copies the Java array into a new managed array; DoNotTransfer leaves the reference
			// with the Java caller.
			byte[] p0 = (byte[]) global::Android.Runtime.JNIEnv.GetArray (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.SetRawData (p0);
			// After the override runs, any changes it made to p0 are copied back into the Java
			// array, so the Java caller sees in-place edits as it would with a plain Java call.
			if (p0 != null)
				global::Android.Runtime.JNIEnv.CopyArray (p0, native_p0);
		}
#pragma warning restore 0169

		/// <java-name>
		/// setRawData
		/// </java-name>
		[global::Android.Runtime.Register ("setRawData", "([B)V", "GetSetRawData_arrayBHandler")]
		public virtual unsafe void SetRawData (byte[] p0)
		{
			const string __id = "setRawData.([B)V";
			// Creates a Java copy of p0 to pass across the JNI boundary.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewArray (p0);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Copies back into p0 whatever the Java side wrote into its array, then frees the
				// local reference. It sits in finally so the reference is released even if the
				// Java call throws, and it is skipped when p0 is null.
				if (p0 != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_p0, p0);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				}
				// Keeps p0 reachable until the JNI call and the copy-back have finished.
				global::System.GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Shared member table for the Java class; every member above resolves its Java method or
		/// class handle through this one instance.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/ixdalin/mtprotocol/glm100C/frame/MtBaseFrame", typeof (MtBaseFrame));

		/// <summary>
		/// Managed copies of the Java constants: communication statuses 0 to 6, frame formats 0 to
		/// 3, frame types 0 and 3, frame modes from 192 to 202, EnTxFifoOffset values, and field
		/// sizes in bytes of 4, 2, 4 and 1. Because they are const, their values are compiled into
		/// callers and must match the Java side. Some constants share a value:
		/// EnTxFifoOffsetReqCmd, EnTxFifoOffsetRespCmdExt and EnTxFifoOffsetRespSizeLong are all 1.
		/// </summary>
		public static class InterfaceConsts {
	
			/// <java-name>
			/// EN_COMM_STATUS_ACCESS_DENIED
			/// </java-name>
			[global::Android.Runtime.Register ("EN_COMM_STATUS_ACCESS_DENIED")]
			public const int EnCommStatusAccessDenied = (int) 5;
	
			/// <java-name>
			/// EN_COMM_STATUS_CHECKSUM_ERROR
			/// </java-name>
			[global::Android.Runtime.Register ("EN_COMM_STATUS_CHECKSUM_ERROR")]
			public const int EnCommStatusChecksumError = (int) 3;
	
			/// <java-name>
			/// EN_COMM_STATUS_CMD_UNKONWN
			/// </java-name>
			[global::Android.Runtime.Register ("EN_COMM_STATUS_CMD_UNKONWN")]
			public const int EnCommStatusCmdUnkonwn = (int) 4;
	
			/// <java-name>
			/// EN_COMM_STATUS_MODE_NOT_SUPPORTED_OR_INVALID
			/// </java-name>
			[global::Android.Runtime.Register ("EN_COMM_STATUS_MODE_NOT_SUPPORTED_OR_INVALID")]
			public const int EnCommStatusModeNotSupportedOrInvalid = (int) 2;
	
			/// <java-name>
			/// EN_COMM_STATUS_PARAM_OR_DATA_ERROR
			/// </java-name>
			[global::Android.Runtime.Register ("EN_COMM_STATUS_PARAM_OR_DATA_ERROR")]
			public const int EnCommStatusParamOrDataError = (int) 6;
	
			/// <java-name>
			/// EN_COMM_STATUS_SUCCESS
			/// </java-name>
			[global::Android.Runtime.Register ("EN_COMM_STATUS_SUCCESS")]
			public const int EnCommStatusSuccess = (int) 0;
	
			/// <java-name>
			/// EN_COMM_STATUS_TIMEOUT
			/// </java-name>
			[global::Android.Runtime.Register ("EN_COMM_STATUS_TIMEOUT")]
			public const int EnCommStatusTimeout = (int) 1;
	
			/// <java-name>
			/// EN_FRAME_FORMAT_EXT
			/// </java-name>
			[global::Android.Runtime.Register ("EN_FRAME_FORMAT_EXT")]
			public const int EnFrameFormatExt = (int) 2;
	
			/// <java-name>
			/// EN_FRAME_FORMAT_LONG
			/// </java-name>
			[global::Android.Runtime.Register ("EN_FRAME_FORMAT_LONG")]
			public const int EnFrameFormatLong = (int) 0;
	
			/// <java-name>
			/// EN_FRAME_FORMAT_RESERVED
			/// </java-name>
			[global::Android.Runtime.Register ("EN_FRAME_FORMAT_RESERVED")]
			public const int EnFrameFormatReserved = (int) 3;
	
			/// <java-name>
			/// EN_FRAME_FORMAT_SHORT
			/// </java-name>
			[global::Android.Runtime.Register ("EN_FRAME_FORMAT_SHORT")]
			public const int EnFrameFormatShort = (int) 1;
	
			/// <java-name>
			/// EN_FRAME_MODE_EXT_REQ_EXT_RESP
			/// </java-name>
			[global::Android.Runtime.Register ("EN_FRAME_MODE_EXT_REQ_EXT_RESP")]
			public const int EnFrameModeExtReqExtResp = (int) 202;
	
			/// <java-name>
			/// EN_FRAME_MODE_EXT_REQ_LONG_RESP
			/// </java-name>
			[global::Android.Runtime.Register ("EN_FRAME_MODE_EXT_REQ_LONG_RESP")]
			public const int EnFrameModeExtReqLongResp = (int) 200;
	
			/// <java-name>
			/// EN_FRAME_MODE_EXT_REQ_SHORT_RESP
			/// </java-name>
			[global::Android.Runtime.Register ("EN_FRAME_MODE_EXT_REQ_SHORT_RESP")]
			public const int EnFrameModeExtReqShortResp = (int) 201;
	
			/// <java-name>
			/// EN_FRAME_MODE_LONG_REQ_EXT_RESP
			/// </java-name>
			[global::Android.Runtime.Register ("EN_FRAME_MODE_LONG_REQ_EXT_RESP")]
			public const int EnFrameModeLongReqExtResp = (int) 194;
	
			/// <java-name>
			/// EN_FRAME_MODE_LONG_REQ_LONG_RESP
			/// </java-name>
			[global::Android.Runtime.Register ("EN_FRAME_MODE_LONG_REQ_LONG_RESP")]
			public const int EnFrameModeLongReqLongResp = (int) 192;
	
			/// <java-name>
			/// EN_FRAME_MODE_LONG_REQ_SHORT_RESP
			/// </java-name>
			[global::Android.Runtime.Register ("EN_FRAME_MODE_LONG_REQ_SHORT_RESP")]
			public const int EnFrameModeLongReqShortResp = (int) 193;
	
			/// <java-name>
			/// EN_FRAME_MODE_SHORT_REQ_EXT_RESP
			/// </java-name>
			[global::Android.Runtime.Register ("EN_FRAME_MODE_SHORT_REQ_EXT_RESP")]
			public const int EnFrameModeShortReqExtResp = (int) 198;
	
			/// <java-name>
			/// EN_FRAME_MODE_SHORT_REQ_LONG_RESP
			/// </java-name>
			[global::Android.Runtime.Register ("EN_FRAME_MODE_SHORT_REQ_LONG_RESP")]
			public const int EnFrameModeShortReqLongResp = (int) 196;
	
			/// <java-name>
			/// EN_FRAME_MODE_SHORT_REQ_SHORT_RESP
			/// </java-name>
			[global::Android.Runtime.Register ("EN_FRAME_MODE_SHORT_REQ_SHORT_RESP")]
			public const int EnFrameModeShortReqShortResp = (int) 197;
	
			/// <java-name>
			/// EN_FRAME_TYPE_REQUEST
			/// </java-name>
			[global::Android.Runtime.Register ("EN_FRAME_TYPE_REQUEST")]
			public const int EnFrameTypeRequest = (int) 3;
	
			/// <java-name>
			/// EN_FRAME_TYPE_RESPONSE
			/// </java-name>
			[global::Android.Runtime.Register ("EN_FRAME_TYPE_RESPONSE")]
			public const int EnFrameTypeResponse = (int) 0;
	
			/// <java-name>
			/// EN_TX_FIFO_OFFSET_REQ_CMD
			/// </java-name>
			[global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_REQ_CMD")]
			public const int EnTxFifoOffsetReqCmd = (int) 1;
	
			/// <java-name>
			/// EN_TX_FIFO_OFFSET_REQ_MODE
			/// </java-name>
			[global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_REQ_MODE")]
			public const int EnTxFifoOffsetReqMode = (int) 0;
	
			/// <java-name>
			/// EN_TX_FIFO_OFFSET_REQ_SIZE_LSB
			/// </java-name>
			[global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_REQ_SIZE_LSB")]
			public const int EnTxFifoOffsetReqSizeLsb = (int) 2;
	
			/// <java-name>
			/// EN_TX_FIFO_OFFSET_REQ_SIZE_MSB
			/// </java-name>
			[global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_REQ_SIZE_MSB")]
			public const int EnTxFifoOffsetReqSizeMsb = (int) 3;
	
			/// <java-name>
			/// EN_TX_FIFO_OFFSET_RESP_CMD_EXT
			/// </java-name>
			[global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_RESP_CMD_EXT")]
			public const int EnTxFifoOffsetRespCmdExt = (int) 1;
	
			/// <java-name>
			/// EN_TX_FIFO_OFFSET_RESP_SIZE_LONG
			/// </java-name>
			[global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_RESP_SIZE_LONG")]
			public const int EnTxFifoOffsetRespSizeLong = (int) 1;
	
			/// <java-name>
			/// EN_TX_FIFO_OFFSET_RESP_SIZE_LSB_EXT
			/// </java-name>
			[global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_RESP_SIZE_LSB_EXT")]
			public const int EnTxFifoOffsetRespSizeLsbExt = (int) 2;
	
			/// <java-name>
			/// EN_TX_FIFO_OFFSET_RESP_SIZE_MSB_EXT
			/// </java-name>
			[global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_RESP_SIZE_MSB_EXT")]
			public const int EnTxFifoOffsetRespSizeMsbExt = (int) 3;
	
			/// <java-name>
			/// EN_TX_FIFO_OFFSET_RESP_STATUS
			/// </java-name>
			[global::Android.Runtime.Register ("EN_TX_FIFO_OFFSET_RESP_STATUS")]
			public const int EnTxFifoOffsetRespStatus = (int) 0;
	
			/// <java-name>
			/// SIZE_FLOAT
			/// </java-name>
			[global::Android.Runtime.Register ("SIZE_FLOAT")]
			public const int SizeFloat = (int) 4;
	
			/// <java-name>
			/// SIZE_UINT16
			/// </java-name>
			[global::Android.Runtime.Register ("SIZE_UINT16")]
			public const int SizeUint16 = (int) 2;
	
			/// <java-name>
			/// SIZE_UINT32
			/// </java-name>
			[global::Android.Runtime.Register ("SIZE_UINT32")]
			public const int SizeUint32 = (int) 4;

			/// <java-name>
			/// SIZE_UINT8
			/// </java-name>
			[global::Android.Runtime.Register ("SIZE_UINT8")]
			public const int SizeUint8 = (int) 1;
		}
	}
}
