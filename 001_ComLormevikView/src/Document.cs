using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Lormevik.Pdf {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.lormevik.pdf']/class[@name='Document']"
	[global::Android.Runtime.Register ("com/lormevik/pdf/Document", DoNotGenerateAcw=true)]
	public class Document : global::Java.Lang.Object {

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/lormevik/pdf/Document", typeof (Document));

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

		protected Document (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "()V", "")]
		public unsafe Document () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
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

		// Metadata.xml XPath interface reference: path="/api/package[@name='com.lormevik.pdf']/interface[@name='Document.PDFStream']"
		[Register ("com/lormevik/pdf/Document$PDFStream", "", "Com.Lormevik.Pdf.Document/IPDFStreamInvoker")]
		public partial interface IPDFStream : IJavaObject, global::Java.Interop.IJavaPeerable {
		}

		/// <summary>
		/// The number of pages of the open document; 0 while none is open.
		/// </summary>
		public virtual unsafe int PageCount {
			[Register ("getPageCount", "()I", "")]
			get {
				return _members.InstanceMethods.InvokeVirtualInt32Method ("getPageCount.()I", this, null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lormevik.pdf']/class[@name='Document']/method[@name='Close' and count(parameter)=0]"
		[Register ("Close", "()V", "")]
		public virtual unsafe void Close ()
		{
			_members.InstanceMethods.InvokeVirtualVoidMethod ("Close.()V", this, null);
		}

		/// <summary>
		/// One page as a new bitmap of the given width (its height keeps the page's proportion); null while closed.
		/// </summary>
		[Register ("RenderPage", "(II)Landroid/graphics/Bitmap;", "")]
		public virtual unsafe global::Android.Graphics.Bitmap RenderPage (int pageno, int width)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (pageno);
			__args [1] = new JniArgumentValue (width);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("RenderPage.(II)Landroid/graphics/Bitmap;", this, __args);
			return global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Opens a PDF file; 0 on success, a negative code when the file can't be read or is no PDF the password opens.
		/// </summary>
		[Register ("Open", "(Ljava/lang/String;Ljava/lang/String;)I", "")]
		public virtual unsafe int Open (string path, string password)
		{
			IntPtr native_path = JNIEnv.NewString (path);
			IntPtr native_password = JNIEnv.NewString (password);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_path);
				__args [1] = new JniArgumentValue (native_password);
				return _members.InstanceMethods.InvokeVirtualInt32Method ("Open.(Ljava/lang/String;Ljava/lang/String;)I", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_path);
				JNIEnv.DeleteLocalRef (native_password);
			}
		}

		/// <summary>
		/// Opens the PDF a stream gives; the stream stays open while the document reads from it.
		/// </summary>
		[Register ("OpenStream", "(Lcom/lormevik/pdf/Document$PDFStream;Ljava/lang/String;)I", "")]
		public virtual unsafe int OpenStream (global::Com.Lormevik.Pdf.Document.IPDFStream stream, string password)
		{
			IntPtr native_password = JNIEnv.NewString (password);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((stream == null) ? IntPtr.Zero : ((global::Java.Lang.Object) stream).Handle);
				__args [1] = new JniArgumentValue (native_password);
				return _members.InstanceMethods.InvokeVirtualInt32Method ("OpenStream.(Lcom/lormevik/pdf/Document$PDFStream;Ljava/lang/String;)I", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_password);
				GC.KeepAlive (stream);
			}
		}
	}
}
