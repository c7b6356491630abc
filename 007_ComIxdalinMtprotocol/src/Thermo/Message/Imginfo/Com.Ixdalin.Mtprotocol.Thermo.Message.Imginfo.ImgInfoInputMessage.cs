/*
 * Wraps a Java message object so managed code can read and write five int values on it and pass it
 * wherever an IMtMessage is expected. Each property getter and setter calls the matching Java
 * method through the shared _members table, so the values live in the Java object and not in
 * managed fields. For every Java method there is also a static connector that builds and caches a
 * delegate, and a static n_ callback that Java calls; the callback finds the managed peer and
 * forwards to the same property, so a managed subclass override runs when Java invokes the method.
 * An instance comes either from the public constructor or from wrapping an existing Java
 * reference.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Thermo.Message.Imginfo {
	/// <summary>
	/// <para>The message class represents an image info input message. It is used when requesting/setting image
	///  informations.</para>
	/// </summary>
	/// <java-name>
	/// com/ixdalin/mtprotocol/thermo/message/imginfo/ImgInfoInputMessage
	/// </java-name>
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/thermo/message/imginfo/ImgInfoInputMessage", DoNotGenerateAcw=true)]
	public class ImgInfoInputMessage : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtMessage {
		/// <summary>
		/// Holds the delegate for the getImgSize callback; it stays null until GetGetImgSizeHandler
		/// first runs and is then reused for every later request.
		/// </summary>
		static Delegate cb_getImgSize;
#pragma warning disable 0169
		/// <summary>
		/// Connector named in the Register attribute on the ImgSize getter; the runtime calls it
		/// when it needs a native entry point for getImgSize, and it wraps n_GetImgSize in the
		/// no-argument, int-returning marshal shape.
		/// </summary>
		static Delegate GetGetImgSizeHandler ()
		{
			if (cb_getImgSize == null)
				cb_getImgSize = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetImgSize);
			return cb_getImgSize;
		}

		/// <summary>
		/// Entry point Java reaches when getImgSize is dispatched to a managed peer: jnienv is the
		/// JNI environment, native__this the Java object, and the int result goes straight back to
		/// Java.
		/// </summary>
		static int n_GetImgSize (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer leaves the reference owned by the JNI caller, so the wrapper found
			// here does not take it over; the null-forgiving operator takes a managed peer to
			// exist for any object reaching this callback.
			global::Com.Ixdalin.Mtprotocol.Thermo.Message.Imginfo.ImgInfoInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Thermo.Message.Imginfo.ImgInfoInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.ImgSize;
		}
#pragma warning restore 0169

		static Delegate cb_setImgSize_I;
#pragma warning disable 0169
		static Delegate GetSetImgSize_IHandler ()
		{
			if (cb_setImgSize_I == null)
				cb_setImgSize_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetImgSize_I);
			return cb_setImgSize_I;
		}

		/// <summary>
		/// Setter counterpart of n_GetImgSize: the int p0 from Java is assigned through ImgSize, so
		/// a managed override of the setter receives it.
		/// </summary>
		static void n_SetImgSize_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Ixdalin.Mtprotocol.Thermo.Message.Imginfo.ImgInfoInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Thermo.Message.Imginfo.ImgInfoInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.ImgSize = p0;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.imginfo']/class[@name='ImgInfoInputMessage']/method[@name='getImgSize' and count(parameter)=0]"
		public virtual unsafe int ImgSize {
			// Binds the getter to Java getImgSize with JNI signature ()I, meaning no parameters
			// and an int result, and names the connector that leads to n_GetImgSize.
			[Register ("getImgSize", "()I", "GetGetImgSizeHandler")]
			get {
				// The lookup key is the Java method name joined to its JNI signature by a dot;
				// _members uses it to find and cache the method ID, so both parts must match the
				// Java class exactly.
				const string __id = "getImgSize.()I";
				try {
					return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				} finally {
				}
			}
			// Signature (I)V: one int parameter and a void result.
			[Register ("setImgSize", "(I)V", "GetSetImgSize_IHandler")]
			set {
				const string __id = "setImgSize.(I)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		static Delegate cb_getMaxSizeDataBlock;
#pragma warning disable 0169
		static Delegate GetGetMaxSizeDataBlockHandler ()
		{
			if (cb_getMaxSizeDataBlock == null)
				cb_getMaxSizeDataBlock = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetMaxSizeDataBlock);
			return cb_getMaxSizeDataBlock;
		}

		static int n_GetMaxSizeDataBlock (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Thermo.Message.Imginfo.ImgInfoInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Thermo.Message.Imginfo.ImgInfoInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.MaxSizeDataBlock;
		}
#pragma warning restore 0169

		static Delegate cb_setMaxSizeDataBlock_I;
#pragma warning disable 0169
		static Delegate GetSetMaxSizeDataBlock_IHandler ()
		{
			if (cb_setMaxSizeDataBlock_I == null)
				cb_setMaxSizeDataBlock_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetMaxSizeDataBlock_I);
			return cb_setMaxSizeDataBlock_I;
		}

		static void n_SetMaxSizeDataBlock_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Ixdalin.Mtprotocol.Thermo.Message.Imginfo.ImgInfoInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Thermo.Message.Imginfo.ImgInfoInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.MaxSizeDataBlock = p0;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.imginfo']/class[@name='ImgInfoInputMessage']/method[@name='getMaxSizeDataBlock' and count(parameter)=0]"
		public virtual unsafe int MaxSizeDataBlock {
			[Register ("getMaxSizeDataBlock", "()I", "GetGetMaxSizeDataBlockHandler")]
			get {
				const string __id = "getMaxSizeDataBlock.()I";
				try {
					return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				} finally {
				}
			}
			[Register ("setMaxSizeDataBlock", "(I)V", "GetSetMaxSizeDataBlock_IHandler")]
			set {
				const string __id = "setMaxSizeDataBlock.(I)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		static Delegate cb_getMeasID;
#pragma warning disable 0169
		static Delegate GetGetMeasIDHandler ()
		{
			if (cb_getMeasID == null)
				cb_getMeasID = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetMeasID);
			return cb_getMeasID;
		}

		static int n_GetMeasID (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Thermo.Message.Imginfo.ImgInfoInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Thermo.Message.Imginfo.ImgInfoInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.MeasID;
		}
#pragma warning restore 0169

		static Delegate cb_setMeasID_I;
#pragma warning disable 0169
		static Delegate GetSetMeasID_IHandler ()
		{
			if (cb_setMeasID_I == null)
				cb_setMeasID_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetMeasID_I);
			return cb_setMeasID_I;
		}

		static void n_SetMeasID_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Ixdalin.Mtprotocol.Thermo.Message.Imginfo.ImgInfoInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Thermo.Message.Imginfo.ImgInfoInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.MeasID = p0;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.imginfo']/class[@name='ImgInfoInputMessage']/method[@name='getMeasID' and count(parameter)=0]"
		public virtual unsafe int MeasID {
			// Each read or write crosses into the Java object, so reading MeasID repeatedly in a
			// loop makes one JNI call per read.
			[Register ("getMeasID", "()I", "GetGetMeasIDHandler")]
			get {
				const string __id = "getMeasID.()I";
				try {
					return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				} finally {
				}
			}
			[Register ("setMeasID", "(I)V", "GetSetMeasID_IHandler")]
			set {
				const string __id = "setMeasID.(I)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		static Delegate cb_getPixelsX;
#pragma warning disable 0169
		static Delegate GetGetPixelsXHandler ()
		{
			if (cb_getPixelsX == null)
				cb_getPixelsX = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetPixelsX);
			return cb_getPixelsX;
		}

		static int n_GetPixelsX (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Thermo.Message.Imginfo.ImgInfoInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Thermo.Message.Imginfo.ImgInfoInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.PixelsX;
		}
#pragma warning restore 0169

		static Delegate cb_setPixelsX_I;
#pragma warning disable 0169
		static Delegate GetSetPixelsX_IHandler ()
		{
			if (cb_setPixelsX_I == null)
				cb_setPixelsX_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetPixelsX_I);
			return cb_setPixelsX_I;
		}

		static void n_SetPixelsX_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Ixdalin.Mtprotocol.Thermo.Message.Imginfo.ImgInfoInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Thermo.Message.Imginfo.ImgInfoInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.PixelsX = p0;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.imginfo']/class[@name='ImgInfoInputMessage']/method[@name='getPixelsX' and count(parameter)=0]"
		public virtual unsafe int PixelsX {
			[Register ("getPixelsX", "()I", "GetGetPixelsXHandler")]
			get {
				const string __id = "getPixelsX.()I";
				try {
					return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				} finally {
				}
			}
			[Register ("setPixelsX", "(I)V", "GetSetPixelsX_IHandler")]
			set {
				const string __id = "setPixelsX.(I)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		static Delegate cb_getPixelsY;
#pragma warning disable 0169
		static Delegate GetGetPixelsYHandler ()
		{
			if (cb_getPixelsY == null)
				cb_getPixelsY = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetPixelsY);
			return cb_getPixelsY;
		}

		static int n_GetPixelsY (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Thermo.Message.Imginfo.ImgInfoInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Thermo.Message.Imginfo.ImgInfoInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.PixelsY;
		}
#pragma warning restore 0169

		static Delegate cb_setPixelsY_I;
#pragma warning disable 0169
		static Delegate GetSetPixelsY_IHandler ()
		{
			if (cb_setPixelsY_I == null)
				cb_setPixelsY_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetPixelsY_I);
			return cb_setPixelsY_I;
		}

		static void n_SetPixelsY_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Ixdalin.Mtprotocol.Thermo.Message.Imginfo.ImgInfoInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Thermo.Message.Imginfo.ImgInfoInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.PixelsY = p0;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.imginfo']/class[@name='ImgInfoInputMessage']/method[@name='getPixelsY' and count(parameter)=0]"
		public virtual unsafe int PixelsY {
			// PixelsX and PixelsY are separate int properties; this wrapper neither computes
			// ImgSize from the pixel counts nor checks them against it.
			[Register ("getPixelsY", "()I", "GetGetPixelsYHandler")]
			get {
				const string __id = "getPixelsY.()I";
				try {
					return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				} finally {
				}
			}
			[Register ("setPixelsY", "(I)V", "GetSetPixelsY_IHandler")]
			set {
				const string __id = "setPixelsY.(I)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Raw JNI handle of the Java class, taken from the peer type held by _members, for
		/// class-level JNI calls made elsewhere in the assembly.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Application types will be preserved by the MonoVM/interpreter.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Hands the base Java.Lang.Object this class's member table, so inherited members
			// resolve against the ImgInfoInputMessage Java class.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			// ThresholdClass and ThresholdType report this wrapper's own Java class and managed
			// type, which the base class compares with an instance's runtime type to tell a direct
			// wrapper from a managed subclass.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Application types will be preserved by the MonoVM/interpreter.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Shared by every instance: it pairs the Java class name in JNI slash form with the
		/// managed type and caches the class reference and the method IDs that all properties and
		/// the constructor look up.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members =  new XAPeerMembers ("com/ixdalin/mtprotocol/thermo/message/imginfo/ImgInfoInputMessage", typeof (ImgInfoInputMessage));

		/// <summary>
		/// Used to wrap a Java object that already exists; transfer says whether this wrapper takes
		/// over javaReference, and no Java constructor runs.
		/// </summary>
		protected ImgInfoInputMessage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.imginfo']/class[@name='ImgInfoInputMessage']/constructor[@name='ImgInfoInputMessage' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe ImgInfoInputMessage () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means the Java object already exists and this managed object is
			// being attached to it, so creating a second Java instance is skipped.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Obtains the Java instance for the ()V constructor, passing the runtime type so a
				// managed subclass gets a Java object of its own class.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// The handle is attached before FinishCreateInstance so the managed peer is
				// already registered if the Java constructor calls back into overridden members;
				// TransferLocalRef makes the wrapper take ownership of the local reference
				// returned above.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Completes construction with the same ()V signature and no arguments.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

	}
}
