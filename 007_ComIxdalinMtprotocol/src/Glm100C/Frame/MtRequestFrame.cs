/*
 * Wraps a Java request frame class that derives from MtBaseFrame. The constructor builds it from a
 * single int. FrameMode reads the mode back as a UnionFrameMode object, while SetFrameMode sends a
 * new mode as a plain int. Because the getter and setter differ in type, they appear as a
 * read-only property plus a separate method rather than one read-write property.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Glm100C.Frame {

	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/glm100C/frame/MtRequestFrame", DoNotGenerateAcw=true)]
	public class MtRequestFrame : global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtBaseFrame {
		/// <summary>
		/// Hides MtBaseFrame's class_ref, so code in this class gets the handle of the request
		/// frame class, not the base.
		/// </summary>
		internal new static IntPtr class_ref {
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
		/// Member table for this subclass; its JNI name must match the Java class exactly, or every
		/// call below fails at run time.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/glm100C/frame/MtRequestFrame", typeof (MtRequestFrame));

		protected MtRequestFrame (global::System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "(I)V", "")]
		public unsafe MtRequestFrame (int p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns early when a Java object is already attached, so only one Java instance
			// backs this peer.
			if (Handle != IntPtr.Zero)
				return;

			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			// Passing this.GetType() lets a managed subclass get an instance of its own Java
			// class; SetHandle must run before FinishCreateInstance.
			var __r = _members.InstanceMethods.StartCreateInstance ("(I)V", this.GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("(I)V", this, __args);
		}

		static Delegate cb_getFrameMode;
		public virtual unsafe global::Com.Ixdalin.Mtprotocol.Type.UnionFrameMode FrameMode {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.frame']/class[@name='MtRequestFrame']/method[@name='getFrameMode' and count(parameter)=0]"
			[Register ("getFrameMode", "()Lcom/ixdalin/mtprotocol/type/UnionFrameMode;", "GetGetFrameModeHandler")]
			get {
				// Wraps the returned reference as UnionFrameMode and takes ownership of the local
				// reference.
				return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Type.UnionFrameMode> (_members.InstanceMethods.InvokeVirtualObjectMethod ("getFrameMode.()Lcom/ixdalin/mtprotocol/type/UnionFrameMode;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr n_GetFrameMode (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtRequestFrame __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtRequestFrame> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Java-to-managed path for an overridden FrameMode; the result goes back to Java as a
			// new local reference.
			return JNIEnv.ToLocalJniHandle (__this.FrameMode);
		}

		static Delegate GetGetFrameModeHandler ()
		{
			if (cb_getFrameMode == null)
				cb_getFrameMode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetFrameMode);
			return cb_getFrameMode;
		}

		static Delegate cb_setFrameMode_I;
#pragma warning disable 0169
		static Delegate GetSetFrameMode_IHandler ()
		{
			if (cb_setFrameMode_I == null)
				cb_setFrameMode_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetFrameMode_I);
			return cb_setFrameMode_I;
		}

		/// <summary>
		/// Called from Java when a managed subclass overrides SetFrameMode; the int is passed
		/// through unchanged.
		/// </summary>
		static void n_SetFrameMode_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtRequestFrame __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Frame.MtRequestFrame> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetFrameMode (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.frame']/class[@name='MtRequestFrame']/method[@name='setFrameMode' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setFrameMode", "(I)V", "GetSetFrameMode_IHandler")]
		public virtual unsafe void SetFrameMode (int p0)
		{
			const string __id = "setFrameMode.(I)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			// The int is forwarded as is, with no range check on the managed side.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}
	}
}
