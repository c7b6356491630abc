using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Lormevik.Util {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.lormevik.util']/class[@name='PDFAssetStream']"
	[global::Android.Runtime.Register ("com/lormevik/util/PDFAssetStream", DoNotGenerateAcw=true)]
	public class PDFAssetStream : global::Java.Lang.Object, global::Com.Lormevik.Pdf.Document.IPDFStream {

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/lormevik/util/PDFAssetStream", typeof (PDFAssetStream));

		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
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

		protected PDFAssetStream (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "()V", "")]
		public unsafe PDFAssetStream () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;
			try {
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lormevik.util']/class[@name='PDFAssetStream']/method[@name='open' and count(parameter)=2]"
		[Register ("open", "(Landroid/content/res/AssetManager;Ljava/lang/String;)Z", "")]
		public virtual unsafe bool Open (global::Android.Content.Res.AssetManager assets, string path)
		{
			IntPtr native_path = JNIEnv.NewString (path);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((assets == null) ? IntPtr.Zero : ((global::Java.Lang.Object) assets).Handle);
				__args [1] = new JniArgumentValue (native_path);
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("open.(Landroid/content/res/AssetManager;Ljava/lang/String;)Z", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_path);
				GC.KeepAlive (assets);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lormevik.util']/class[@name='PDFAssetStream']/method[@name='close' and count(parameter)=0]"
		[Register ("close", "()V", "")]
		public virtual unsafe void Close ()
		{
			_members.InstanceMethods.InvokeVirtualVoidMethod ("close.()V", this, null);
		}
	}
}
