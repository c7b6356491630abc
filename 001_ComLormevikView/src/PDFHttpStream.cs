using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Lormevik.Util {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.lormevik.util']/class[@name='PDFHttpStream']"
	[global::Android.Runtime.Register ("com/lormevik/util/PDFHttpStream", DoNotGenerateAcw=true)]
	public class PDFHttpStream : global::Java.Lang.Object, global::Com.Lormevik.Pdf.Document.IPDFStream {

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/lormevik/util/PDFHttpStream", typeof (PDFHttpStream));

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

		protected PDFHttpStream (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "()V", "")]
		public unsafe PDFHttpStream () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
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

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lormevik.util']/class[@name='PDFHttpStream']/method[@name='open' and count(parameter)=1]"
		[Register ("open", "(Ljava/lang/String;)Z", "")]
		public virtual unsafe bool Open (string url)
		{
			IntPtr native_url = JNIEnv.NewString (url);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_url);
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("open.(Ljava/lang/String;)Z", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_url);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lormevik.util']/class[@name='PDFHttpStream']/method[@name='close' and count(parameter)=0]"
		[Register ("close", "()V", "")]
		public virtual unsafe void Close ()
		{
			_members.InstanceMethods.InvokeVirtualVoidMethod ("close.()V", this, null);
		}
	}
}
