/*
 * Wraps the Java class MtResponseFrame, a subclass of MtBaseFrame with an int FrameFormat and a
 * UnionStatusByte StatusByte, both readable and writable. Each property getter and setter calls
 * the matching Java getter or setter through _members. Each property accessor also has a static
 * handler and an n_ method that Java uses to reach a managed subclass overriding the property;
 * those methods look up the managed peer from the Java handle and forward to the property. The
 * public constructor builds a new Java object from an int argument, while the protected one wraps
 * an existing instance.
 */
using Android.Runtime;
using Java.Interop;
using System;
using System.Runtime.CompilerServices;

namespace Com.Ixdalin.Mtprotocol.Glm100C.Frame;

[Register ("com/ixdalin/mtprotocol/glm100C/frame/MtResponseFrame", DoNotGenerateAcw = true)]
public class MtResponseFrame : MtBaseFrame {
	/// <summary>
	/// Binds this managed type to the Java class name; class_ref, ThresholdClass and every Java
	/// call below resolve through it.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/glm100C/frame/MtResponseFrame", typeof (MtResponseFrame));

	/// <summary>
	/// Hides the inherited class_ref so code in this type gets the reference for this class.
	/// </summary>
	internal static new IntPtr class_ref {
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
	/// Wraps an existing Java instance without calling any Java constructor; transfer says whether
	/// this peer takes over the reference.
	/// </summary>
	protected MtResponseFrame (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

	// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.frame']/class[@name='MtResponseFrame']/constructor[@name='MtResponseFrame' and count(parameter)=1 and parameter[1][@type='int']]"
	[Register (".ctor", "(I)V", "")]
	public unsafe MtResponseFrame (int p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		// If a Java object is already bound, the (I)V constructor is not called a second time.
		if (Handle != IntPtr.Zero)
			return;

		// The int is passed in a one-slot stack array matching the (I)V signature.
		JniArgumentValue* __args = stackalloc JniArgumentValue [1];
		__args [0] = new JniArgumentValue (p0);
		var __r = _members.InstanceMethods.StartCreateInstance ("(I)V", GetType (), __args);
		SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
		_members.InstanceMethods.FinishCreateInstance ("(I)V", this, __args);
	}

#pragma warning disable 0169
	static Delegate? cb_getFrameFormat;
	static Delegate GetGetFrameFormatHandler ()
	{
		if (cb_getFrameFormat == null)
			cb_getFrameFormat = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetFrameFormat);
		return cb_getFrameFormat;
	}

	/// <summary>
	/// Java calling getFrameFormat on a managed subclass lands here and gets the managed property
	/// value.
	/// </summary>
	static int n_GetFrameFormat (IntPtr jnienv, IntPtr native__this)
	{
		var __this = global::Java.Lang.Object.GetObject<MtResponseFrame> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		return __this.FrameFormat;
	}
#pragma warning restore 0169

#pragma warning disable 0169
	static Delegate? cb_setFrameFormat_I;
	static Delegate GetSetFrameFormat_IHandler ()
	{
		if (cb_setFrameFormat_I == null)
			cb_setFrameFormat_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetFrameFormat_I);
		return cb_setFrameFormat_I;
	}

	/// <summary>
	/// Reverse route for setFrameFormat: the int from Java is stored through the managed setter.
	/// </summary>
	static void n_SetFrameFormat_I (IntPtr jnienv, IntPtr native__this, int p0)
	{
		var __this = global::Java.Lang.Object.GetObject<MtResponseFrame> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		__this.FrameFormat = p0;
	}
#pragma warning restore 0169

	public virtual unsafe int FrameFormat {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.frame']/class[@name='MtResponseFrame']/method[@name='getFrameFormat' and count(parameter)=0]"
		[Register ("getFrameFormat", "()I", "GetGetFrameFormatHandler")]
		get {
			// InvokeVirtualInt32Method dispatches virtually on the Java side, so an override of
			// getFrameFormat in a Java subclass is honored.
			return _members.InstanceMethods.InvokeVirtualInt32Method ("getFrameFormat.()I", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.frame']/class[@name='MtResponseFrame']/method[@name='setFrameFormat' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setFrameFormat", "(I)V", "GetSetFrameFormat_IHandler")]
		set {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (value);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("setFrameFormat.(I)V", this, __args);
		}
	}

#pragma warning disable 0169
	static Delegate? cb_getStatusByte;
	static Delegate GetGetStatusByteHandler ()
	{
		if (cb_getStatusByte == null)
			cb_getStatusByte = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetStatusByte);
		return cb_getStatusByte;
	}

	/// <summary>
	/// Returns a new local reference to the managed StatusByte, or zero when it is null.
	/// </summary>
	static IntPtr n_GetStatusByte (IntPtr jnienv, IntPtr native__this)
	{
		var __this = global::Java.Lang.Object.GetObject<MtResponseFrame> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		return JNIEnv.ToLocalJniHandle (__this.StatusByte);
	}
#pragma warning restore 0169

#pragma warning disable 0169
	static Delegate? cb_setStatusByte_Lcom_ixdalin_mtprotocol_type_UnionStatusByte_;
	static Delegate GetSetStatusByte_Lcom_ixdalin_mtprotocol_type_UnionStatusByte_Handler ()
	{
		if (cb_setStatusByte_Lcom_ixdalin_mtprotocol_type_UnionStatusByte_ == null)
			cb_setStatusByte_Lcom_ixdalin_mtprotocol_type_UnionStatusByte_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetStatusByte_Lcom_ixdalin_mtprotocol_type_UnionStatusByte_);
		return cb_setStatusByte_Lcom_ixdalin_mtprotocol_type_UnionStatusByte_;
	}

	static void n_SetStatusByte_Lcom_ixdalin_mtprotocol_type_UnionStatusByte_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
	{
		var __this = global::Java.Lang.Object.GetObject<MtResponseFrame> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		// The Java argument is wrapped without taking ownership, since Java still owns that
		// reference.
		var p0 = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Type.UnionStatusByte> (native_p0, JniHandleOwnership.DoNotTransfer)!;
		__this.StatusByte = p0;
	}
#pragma warning restore 0169

	public virtual unsafe global::Com.Ixdalin.Mtprotocol.Type.UnionStatusByte? StatusByte {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.frame']/class[@name='MtResponseFrame']/method[@name='getStatusByte' and count(parameter)=0]"
		[Register ("getStatusByte", "()Lcom/ixdalin/mtprotocol/type/UnionStatusByte;", "GetGetStatusByteHandler")]
		get {
			// The wrapper takes ownership of the local reference returned by getStatusByte; a Java
			// null yields null.
			return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Type.UnionStatusByte> (_members.InstanceMethods.InvokeVirtualObjectMethod ("getStatusByte.()Lcom/ixdalin/mtprotocol/type/UnionStatusByte;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.frame']/class[@name='MtResponseFrame']/method[@name='setStatusByte' and count(parameter)=1 and parameter[1][@type='com.ixdalin.mtprotocol.type.UnionStatusByte']]"
		[Register ("setStatusByte", "(Lcom/ixdalin/mtprotocol/type/UnionStatusByte;)V", "GetSetStatusByte_Lcom_ixdalin_mtprotocol_type_UnionStatusByte_Handler")]
		set {
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null value is sent as a zero handle, that is, Java null.
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object?) value)?.Handle ?? IntPtr.Zero);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setStatusByte.(Lcom/ixdalin/mtprotocol/type/UnionStatusByte;)V", this, __args);
			} finally {
				// Keeps value alive until the Java call returns, so its handle stays valid during
				// the call.
				global::System.GC.KeepAlive (value);
			}
		}
	}
}
