/*
 * Wraps three Java classes so .NET code can create and call them: two message factories and the
 * image-data input message one of them returns. Each wrapper keeps a static JniPeerMembers table
 * for its Java class and sends every managed call to Java by a "name.signature" key through that
 * table. Each overridable member also has a static Get…Handler and n_… pair, so that Java can call
 * back into a managed subclass that overrides it. Object references cross the boundary as JNI
 * handles, and byte arrays are copied in both directions. Nothing in the code checks for a null
 * argument; null becomes a Java null.
 */
using Android.Runtime;
using Java.Interop;
using System;
//Package:  com.ixdalin.mtprotocol.thermo.message.imginfo
//Class:    ImgInfoMessageFactory
namespace Com.Ixdalin.Mtprotocol.Thermo.Message.Imginfo
{
	/// <summary>
	/// Binds the Java ImgInfoMessageFactory and implements IMtMessageFactory. DoNotGenerateAcw
	/// tells the Android build that the Java class already exists, so no Java wrapper class is
	/// emitted for this type.
	/// </summary>
	[Register("com/ixdalin/mtprotocol/thermo/message/imginfo/ImgInfoMessageFactory", DoNotGenerateAcw=true)]
	public class ImgInfoMessageFactory : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtMessageFactory
	{
		/// <summary>
		/// Resolves the Java class by its JNI name and caches the method IDs that every call below
		/// looks up by its "name.signature" string. A typo in either the class name or a key string
		/// fails only at run time, on first use.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/thermo/message/imginfo/ImgInfoMessageFactory", typeof (ImgInfoMessageFactory));

		/// <summary>
		/// Exposes the JNI class handle so other bindings in the assembly can refer to this Java
		/// class without looking it up again.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Gives Java.Lang.Object this class's member table, so the inherited machinery resolves
		/// methods against this Java class instead of a base class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		/// <summary>
		/// Java.Interop compares the class and type below with the runtime type of an instance to
		/// tell a direct wrapper from a managed subclass when choosing how to dispatch.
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
		/// Used when the runtime wraps a Java object that already exists. The transfer value
		/// decides whether this wrapper takes ownership of the incoming reference or makes its own.
		/// </summary>
		protected ImgInfoMessageFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Each field caches the callback delegate for one overridable Java method. The static
		/// reference keeps the delegate from being collected while native code still holds its
		/// function pointer.
		/// </summary>
		static Delegate cb_createImgInfoInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_;
		static Delegate cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_;

		
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.imginfo']/class[@name='ImgInfoMessageFactory']/constructor[@name='ImgInfoMessageFactory' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe ImgInfoMessageFactory () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means the object is being built around an existing Java
			// instance, so creating a second one must be skipped.
			if (Handle != IntPtr.Zero)
				return;

			// Creates the Java object, or the wrapper for a managed subclass, which is chosen from
			// GetType(). The "()V" signature selects the no-argument Java constructor.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			// The handle must be attached before the constructor finishes, so that any callbacks
			// Java makes during construction can find this managed peer.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			// Runs the Java constructor body against the object that is now attached. Calling this
			// before SetHandle would leave those callbacks without a peer.
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// The runtime calls this through the name in the Register attribute when a managed
		/// subclass overrides CreateImgInfoInputMessage. It builds the callback delegate once and
		/// reuses it after that.
		/// </summary>
		static Delegate GetCreateImgInfoInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_Handler ()
		{
			if (cb_createImgInfoInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_ == null)
				cb_createImgInfoInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_CreateImgInfoInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_);
			return cb_createImgInfoInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_;
		}

		/// <summary>
		/// Entry point used when Java calls createImgInfoInputMessage on an object whose managed
		/// type overrides it.
		/// </summary>
		static IntPtr n_CreateImgInfoInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// Looks up the managed peer of the Java receiver. DoNotTransfer is used because the
			// local reference belongs to the JNI caller.
			global::Com.Ixdalin.Mtprotocol.Thermo.Message.Imginfo.ImgInfoMessageFactory __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Thermo.Message.Imginfo.ImgInfoMessageFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtBaseFrame? p0 = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtBaseFrame> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual method, so an override runs, then hands the result back as a new
			// local reference. A null result becomes a zero handle, which Java sees as null.
			return JNIEnv.ToLocalJniHandle (__this.CreateImgInfoInputMessage (p0));
		}

		/// <summary>
		/// Binds createImgInfoInputMessage, which takes an MtBaseFrame and returns an
		/// ImgInfoInputMessage. The third argument names the handler getter above.
		/// </summary>
		[Register ("createImgInfoInputMessage", "(Lcom/ixdalin/mtprotocol/glm100C/frame/MtBaseFrame;)Lcom/ixdalin/mtprotocol/thermo/message/imginfo/ImgInfoInputMessage;", "GetCreateImgInfoInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_Handler")]
		public virtual unsafe global::Com.Ixdalin.Mtprotocol.Thermo.Message.Imginfo.ImgInfoInputMessage? CreateImgInfoInputMessage (global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtBaseFrame? p0)
		{
			try {
				// One slot for the single argument, on the stack so the call allocates nothing on
				// the heap.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null frame is passed as a zero handle, so Java receives null. No argument
				// check happens on this side.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Dispatches virtually on the Java side, so a Java subclass's
				// createImgInfoInputMessage runs if one exists.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("createImgInfoInputMessage.(Lcom/ixdalin/mtprotocol/glm100C/frame/MtBaseFrame;)Lcom/ixdalin/mtprotocol/thermo/message/imginfo/ImgInfoInputMessage;", this, __args);
				// TransferLocalRef lets the wrapper take over the returned local reference. A null
				// return from Java yields null here.
				return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Thermo.Message.Imginfo.ImgInfoInputMessage> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the frame wrapper reachable until the Java call has returned, so its
				// handle cannot be released during the call.
				global::System.GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Same lazy, cached delegate scheme as the earlier handler getter, here for the
		/// IMtMessageFactory method createMessage.
		/// </summary>
		static Delegate GetCreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_Handler ()
		{
			if (cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_ == null)
				cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_CreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_);
			return cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_;
		}

		/// <summary>
		/// Java-to-managed bridge for createMessage. The frame comes in as the IMtFrame interface
		/// rather than the concrete MtBaseFrame.
		/// </summary>
		static IntPtr n_CreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Ixdalin.Mtprotocol.Thermo.Message.Imginfo.ImgInfoMessageFactory __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Thermo.Message.Imginfo.ImgInfoMessageFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Ixdalin.Mtprotocol.IMtFrame? p0 = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtFrame> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Whatever IMtMessage the managed CreateMessage returns is converted to a local
			// handle; a null result becomes Java null.
			return JNIEnv.ToLocalJniHandle (__this.CreateMessage (p0));
		}

		/// <summary>
		/// Implements IMtMessageFactory.createMessage. It is virtual, so a subclass can replace the
		/// factory logic while Java still reaches it through the callback.
		/// </summary>
		[Register ("createMessage", "(Lcom/ixdalin/mtprotocol/MtFrame;)Lcom/ixdalin/mtprotocol/MtMessage;", "GetCreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_Handler")]
		public virtual unsafe global::Com.Ixdalin.Mtprotocol.IMtMessage? CreateMessage (global::Com.Ixdalin.Mtprotocol.IMtFrame? p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The IMtFrame argument must be an object derived from Java.Lang.Object. Any other
				// implementation makes this cast throw before Java is called.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("createMessage.(Lcom/ixdalin/mtprotocol/MtFrame;)Lcom/ixdalin/mtprotocol/MtMessage;", this, __args);
				// The result is wrapped as the IMtMessage interface. Its concrete managed type
				// depends on what the Java factory returns.
				return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtMessage> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Same lifetime guard as in CreateImgInfoInputMessage: the frame must outlive the
				// Java call that reads its handle.
				global::System.GC.KeepAlive (p0);
			}
		}

	}
}
//Package:  com.ixdalin.mtprotocol.thermo.message.imgdata
//Class:    ImgDataInputMessage
namespace Com.Ixdalin.Mtprotocol.Thermo.Message.Imgdata
{
	/// <summary>
	/// Binds the Java ImgDataInputMessage. It carries one image-data package: a last-package flag,
	/// a measurement ID, a package index and a byte payload. It also implements IMtMessage and Java
	/// Comparable through the CompareTo wrapper below.
	/// </summary>
	[Register("com/ixdalin/mtprotocol/thermo/message/imgdata/ImgDataInputMessage", DoNotGenerateAcw=true)]
	public class ImgDataInputMessage : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtMessage, global::Java.Lang.IComparable
	{
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/thermo/message/imgdata/ImgDataInputMessage", typeof (ImgDataInputMessage));

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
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

		protected ImgDataInputMessage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// One cached callback delegate per Java accessor or method. Each is filled in on first use
		/// by its matching Get…Handler.
		/// </summary>
		static Delegate cb_isLastPackage;
		static Delegate cb_setLastPackage_Z;
		static Delegate cb_getMeasID;
		static Delegate cb_setMeasID_I;
		static Delegate cb_getPackageIndex;
		static Delegate cb_setPackageIndex_I;
		static Delegate cb_compareTo_Ljava_lang_Object_;
		static Delegate cb_getImgData;
		static Delegate cb_setImgData_arrayB;

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.imgdata']/class[@name='ImgDataInputMessage']/constructor[@name='ImgDataInputMessage' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe ImgDataInputMessage () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Same construction order as the factory: skip if already wrapped, then create the
			// instance, attach the handle and run the Java constructor.
			if (Handle != IntPtr.Zero)
				return;

			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}
		
		/// <summary>
		/// Reads and writes the Java flag through isLastPackage and setLastPackage. Every get or
		/// set is a JNI round trip, so nothing is cached on the managed side.
		/// </summary>
		public virtual unsafe bool LastPackage {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.imgdata']/class[@name='ImgDataInputMessage']/method[@name='isLastPackage' and count(parameter)=0]"
			[Register ("isLastPackage", "()Z", "GetIsLastPackageHandler")]
			get  {
				// The value is read from the Java object each time, so a change made from Java is
				// seen at once.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isLastPackage.()Z", this, null);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.imgdata']/class[@name='ImgDataInputMessage']/method[@name='setLastPackage' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setLastPackage", "(Z)V", "GetSetLastPackage_ZHandler")]
			set  {
				// The bool is boxed into a single JNI argument slot and passed to setLastPackage,
				// which returns nothing.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setLastPackage.(Z)V", this, __args);
			}
		}

		/// <summary>
		/// Registers the getter callback when a managed subclass overrides LastPackage. The setter
		/// has its own handler because Java sees two separate methods.
		/// </summary>
		static Delegate GetIsLastPackageHandler ()
		{
			if (cb_isLastPackage == null)
				cb_isLastPackage = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsLastPackage);
			return cb_isLastPackage;
		}

		/// <summary>
		/// Java-to-managed path for isLastPackage. It reads the virtual property, so an override's
		/// value is what Java gets.
		/// </summary>
		static bool n_IsLastPackage (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Thermo.Message.Imgdata.ImgDataInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Thermo.Message.Imgdata.ImgDataInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.LastPackage;
		}

		static Delegate GetSetLastPackage_ZHandler ()
		{
			if (cb_setLastPackage_Z == null)
				cb_setLastPackage_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetLastPackage_Z);
			return cb_setLastPackage_Z;
		}

		/// <summary>
		/// Java-to-managed path for setLastPackage. It assigns through the virtual property, so an
		/// override's setter runs.
		/// </summary>
		static void n_SetLastPackage_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Ixdalin.Mtprotocol.Thermo.Message.Imgdata.ImgDataInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Thermo.Message.Imgdata.ImgDataInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.LastPackage = p0;
		}

		/// <summary>
		/// The measurement ID is a Java int, with the full 32-bit signed range and no checks here.
		/// Each get or set calls getMeasID or setMeasID.
		/// </summary>
		public virtual unsafe int MeasID {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.imgdata']/class[@name='ImgDataInputMessage']/method[@name='getMeasID' and count(parameter)=0]"
			[Register ("getMeasID", "()I", "GetGetMeasIDHandler")]
			get  {
				return _members.InstanceMethods.InvokeVirtualInt32Method ("getMeasID.()I", this, null);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.imgdata']/class[@name='ImgDataInputMessage']/method[@name='setMeasID' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setMeasID", "(I)V", "GetSetMeasID_IHandler")]
			set  {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setMeasID.(I)V", this, __args);
			}
		}

		/// <summary>
		/// Getter and setter handlers for MeasID follow the same pattern as for LastPackage, with
		/// int marshalers in place of bool.
		/// </summary>
		static Delegate GetGetMeasIDHandler ()
		{
			if (cb_getMeasID == null)
				cb_getMeasID = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetMeasID);
			return cb_getMeasID;
		}

		static int n_GetMeasID (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Thermo.Message.Imgdata.ImgDataInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Thermo.Message.Imgdata.ImgDataInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.MeasID;
		}

		static Delegate GetSetMeasID_IHandler ()
		{
			if (cb_setMeasID_I == null)
				cb_setMeasID_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetMeasID_I);
			return cb_setMeasID_I;
		}

		static void n_SetMeasID_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Ixdalin.Mtprotocol.Thermo.Message.Imgdata.ImgDataInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Thermo.Message.Imgdata.ImgDataInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.MeasID = p0;
		}

		/// <summary>
		/// The package index as a Java int. Like MeasID, it is stored only on the Java object and
		/// reached through getPackageIndex and setPackageIndex.
		/// </summary>
		public virtual unsafe int PackageIndex {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.imgdata']/class[@name='ImgDataInputMessage']/method[@name='getPackageIndex' and count(parameter)=0]"
			[Register ("getPackageIndex", "()I", "GetGetPackageIndexHandler")]
			get  {
				return _members.InstanceMethods.InvokeVirtualInt32Method ("getPackageIndex.()I", this, null);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.imgdata']/class[@name='ImgDataInputMessage']/method[@name='setPackageIndex' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setPackageIndex", "(I)V", "GetSetPackageIndex_IHandler")]
			set  {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setPackageIndex.(I)V", this, __args);
			}
		}

		/// <summary>
		/// Cached delegates for the PackageIndex accessors. Both forward to the virtual property,
		/// so overrides take effect in calls from Java.
		/// </summary>
		static Delegate GetGetPackageIndexHandler ()
		{
			if (cb_getPackageIndex == null)
				cb_getPackageIndex = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetPackageIndex);
			return cb_getPackageIndex;
		}

		static int n_GetPackageIndex (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Thermo.Message.Imgdata.ImgDataInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Thermo.Message.Imgdata.ImgDataInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.PackageIndex;
		}

		static Delegate GetSetPackageIndex_IHandler ()
		{
			if (cb_setPackageIndex_I == null)
				cb_setPackageIndex_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetPackageIndex_I);
			return cb_setPackageIndex_I;
		}

		static void n_SetPackageIndex_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Ixdalin.Mtprotocol.Thermo.Message.Imgdata.ImgDataInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Thermo.Message.Imgdata.ImgDataInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.PackageIndex = p0;
		}

		/// <summary>
		/// Lets a managed subclass's CompareTo answer Java Comparable calls, for example when Java
		/// sorts these messages.
		/// </summary>
		static Delegate GetCompareTo_Ljava_lang_Object_Handler ()
		{
			if (cb_compareTo_Ljava_lang_Object_ == null)
				cb_compareTo_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_I) n_CompareTo_Ljava_lang_Object_);
			return cb_compareTo_Ljava_lang_Object_;
		}

		/// <summary>
		/// The other object is wrapped as a plain Java.Lang.Object. It may be null, and it is
		/// passed on unchanged to the virtual CompareTo.
		/// </summary>
		static int n_CompareTo_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Ixdalin.Mtprotocol.Thermo.Message.Imgdata.ImgDataInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Thermo.Message.Imgdata.ImgDataInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Lang.Object? p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p0, JniHandleOwnership.DoNotTransfer);
			return __this.CompareTo (p0);
		}

		/// <summary>
		/// Binds compareTo, which takes Object. The ordering itself is decided by the Java method;
		/// the sign of the returned int follows the usual compareTo rules.
		/// </summary>
		[Register ("compareTo", "(Ljava/lang/Object;)I", "GetCompareTo_Ljava_lang_Object_Handler")]
		public virtual unsafe int CompareTo (global::Java.Lang.Object? p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null argument becomes Java null; how compareTo handles it is up to the Java
				// implementation.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				return _members.InstanceMethods.InvokeVirtualInt32Method ("compareTo.(Ljava/lang/Object;)I", this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Handler for getImgData. It uses the object-returning marshaler because a Java byte[]
		/// comes back as a reference.
		/// </summary>
		static Delegate GetGetImgDataHandler ()
		{
			if (cb_getImgData == null)
				cb_getImgData = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetImgData);
			return cb_getImgData;
		}

		/// <summary>
		/// Java-to-managed path for getImgData. A new Java array is built from the managed result,
		/// so later changes to the managed array are not seen by Java.
		/// </summary>
		static IntPtr n_GetImgData (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Thermo.Message.Imgdata.ImgDataInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Thermo.Message.Imgdata.ImgDataInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewArray (__this.GetImgData ());
		}

		[Register ("getImgData", "()[B", "GetGetImgDataHandler")]
		public virtual unsafe byte[]? GetImgData ()
		{
			// Copies the Java byte[] into a new managed array and frees the local reference. A
			// null Java array gives null, and changing the returned array does not change the Java
			// field.
			return (byte[]?) JNIEnv.GetArray (_members.InstanceMethods.InvokeVirtualObjectMethod ("getImgData.()[B", this, null).Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
		}

		/// <summary>
		/// Handler for setImgData, so a managed override of SetImgData receives payloads set from
		/// Java.
		/// </summary>
		static Delegate GetSetImgData_arrayBHandler ()
		{
			if (cb_setImgData_arrayB == null)
				cb_setImgData_arrayB = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetImgData_arrayB);
			return cb_setImgData_arrayB;
		}

		/// <summary>
		/// Java-to-managed path for setImgData. The incoming Java array is copied into a managed
		/// array before the override sees it.
		/// </summary>
		static void n_SetImgData_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Ixdalin.Mtprotocol.Thermo.Message.Imgdata.ImgDataInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Thermo.Message.Imgdata.ImgDataInputMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			byte[]? p0 = (byte[]?) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.SetImgData (p0);
			// After the override returns, any changes it made to the array are copied back into
			// the caller's Java array, so in-place edits reach Java.
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
		}

		[Register ("setImgData", "([B)V", "GetSetImgData_arrayBHandler")]
		public virtual unsafe void SetImgData (byte[]? p0)
		{
			// Makes a Java copy of the payload; null stays a zero handle. A 10-byte array, for
			// example, becomes a new 10-element Java byte[].
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setImgData.([B)V", this, __args);
			} finally {
				// Copy-back and release happen only when an array was made. A null payload leaves
				// nothing to copy or delete.
				if (p0 != null) {
					// Writes any changes Java made to the array back into the caller's managed
					// array, so both sides agree after the call.
					JNIEnv.CopyArray (native_p0, p0);
					// Frees the local reference here instead of waiting for the JNI frame to end.
					JNIEnv.DeleteLocalRef (native_p0);
				}
				// Keeps the managed array reachable until after the copy-back.
				global::System.GC.KeepAlive (p0);
			}
		}

	}
}
//Package:  com.ixdalin.mtprotocol.thermo.message.imgdata
//Class:    ImgDataMessageFactory
namespace Com.Ixdalin.Mtprotocol.Thermo.Message.Imgdata
{
	/// <summary>
	/// Binds the Java ImgDataMessageFactory, which builds ImgDataInputMessage objects from frames.
	/// BasicPayloadSize mirrors a Java static field; as a C# const it is built into calling
	/// assemblies, so changing it needs those callers recompiled.
	/// </summary>
	[Register("com/ixdalin/mtprotocol/thermo/message/imgdata/ImgDataMessageFactory", DoNotGenerateAcw=true)]
	public class ImgDataMessageFactory : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtMessageFactory
	{
		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.imgdata']/class[@name='ImgDataMessageFactory']/field[@name='BASIC_PAYLOAD_SIZE']"
		[Register ("BASIC_PAYLOAD_SIZE")]
		public const int BasicPayloadSize = (int) 0x4;
		/// <summary>
		/// Member table for this factory's Java class. Its key strings must match the Java
		/// signatures exactly.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/thermo/message/imgdata/ImgDataMessageFactory", typeof (ImgDataMessageFactory));

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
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

		/// <summary>
		/// Wraps an existing Java factory instance, in the same way as the ImgInfoMessageFactory
		/// handle constructor.
		/// </summary>
		protected ImgDataMessageFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Callback delegate caches for the two overridable factory methods, filled in lazily by
		/// the handlers below.
		/// </summary>
		static Delegate cb_createImgDataInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_;
		static Delegate cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_;

		
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.thermo.message.imgdata']/class[@name='ImgDataMessageFactory']/constructor[@name='ImgDataMessageFactory' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe ImgDataMessageFactory () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creating a Java object when this wrapper is being built around one that
			// already exists.
			if (Handle != IntPtr.Zero)
				return;

			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// Registers the callback for createImgDataInputMessage when a managed subclass overrides
		/// CreateImgDataInputMessage.
		/// </summary>
		static Delegate GetCreateImgDataInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_Handler ()
		{
			if (cb_createImgDataInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_ == null)
				cb_createImgDataInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_CreateImgDataInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_);
			return cb_createImgDataInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_;
		}

		/// <summary>
		/// Java-to-managed path: it wraps the receiver and frame, calls the virtual
		/// CreateImgDataInputMessage and returns the message as a local handle.
		/// </summary>
		static IntPtr n_CreateImgDataInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Ixdalin.Mtprotocol.Thermo.Message.Imgdata.ImgDataMessageFactory __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Thermo.Message.Imgdata.ImgDataMessageFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtBaseFrame? p0 = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtBaseFrame> (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.CreateImgDataInputMessage (p0));
		}

		/// <summary>
		/// Binds createImgDataInputMessage, which turns an MtBaseFrame into an ImgDataInputMessage.
		/// The result can be null if Java returns null.
		/// </summary>
		[Register ("createImgDataInputMessage", "(Lcom/ixdalin/mtprotocol/glm100C/frame/MtBaseFrame;)Lcom/ixdalin/mtprotocol/thermo/message/imgdata/ImgDataInputMessage;", "GetCreateImgDataInputMessage_Lcom_ixdalin_mtprotocol_glm100C_frame_MtBaseFrame_Handler")]
		public virtual unsafe global::Com.Ixdalin.Mtprotocol.Thermo.Message.Imgdata.ImgDataInputMessage? CreateImgDataInputMessage (global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtBaseFrame? p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null frame is sent to Java as null; any checking is left to the Java side.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("createImgDataInputMessage.(Lcom/ixdalin/mtprotocol/glm100C/frame/MtBaseFrame;)Lcom/ixdalin/mtprotocol/thermo/message/imgdata/ImgDataInputMessage;", this, __args);
				// The returned local reference is taken over by the new ImgDataInputMessage
				// wrapper, whose properties then read fields from that Java object.
				return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Thermo.Message.Imgdata.ImgDataInputMessage> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Lazily builds the createMessage callback, shared by every managed subclass of this
		/// factory.
		/// </summary>
		static Delegate GetCreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_Handler ()
		{
			if (cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_ == null)
				cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_CreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_);
			return cb_createMessage_Lcom_ixdalin_mtprotocol_MtFrame_;
		}

		/// <summary>
		/// Forwards Java createMessage calls to the virtual CreateMessage, so an overriding factory
		/// handles them.
		/// </summary>
		static IntPtr n_CreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Ixdalin.Mtprotocol.Thermo.Message.Imgdata.ImgDataMessageFactory __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Thermo.Message.Imgdata.ImgDataMessageFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Ixdalin.Mtprotocol.IMtFrame? p0 = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtFrame> (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.CreateMessage (p0));
		}

		/// <summary>
		/// Implements IMtMessageFactory.createMessage for image data. It accepts any IMtFrame and
		/// returns the general IMtMessage interface.
		/// </summary>
		[Register ("createMessage", "(Lcom/ixdalin/mtprotocol/MtFrame;)Lcom/ixdalin/mtprotocol/MtMessage;", "GetCreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_Handler")]
		public virtual unsafe global::Com.Ixdalin.Mtprotocol.IMtMessage? CreateMessage (global::Com.Ixdalin.Mtprotocol.IMtFrame? p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The frame must derive from Java.Lang.Object for this cast to succeed; null is
				// passed through as a zero handle.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("createMessage.(Lcom/ixdalin/mtprotocol/MtFrame;)Lcom/ixdalin/mtprotocol/MtMessage;", this, __args);
				// Wraps whatever message Java returns as IMtMessage. A caller needing
				// ImgDataInputMessage members must cast it or use CreateImgDataInputMessage.
				return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.IMtMessage> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the frame alive across the Java call, as in the other factory methods.
				global::System.GC.KeepAlive (p0);
			}
		}

	}
}
