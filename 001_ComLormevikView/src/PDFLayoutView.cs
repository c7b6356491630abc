using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Lormevik.View {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.lormevik.view']/class[@name='PDFLayoutView']"
	[global::Android.Runtime.Register ("com/lormevik/view/PDFLayoutView", DoNotGenerateAcw=true)]
	public class PDFLayoutView : global::Android.Views.View {

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/lormevik/view/PDFLayoutView", typeof (PDFLayoutView));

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

		protected PDFLayoutView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe PDFLayoutView (global::Android.Content.Context context) : base (context)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;)V", this, __args);
			} finally {
			}
		}

		[Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;)V", "")]
		public unsafe PDFLayoutView (global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs) : base (context, attrs)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue (IntPtr.Zero);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Landroid/util/AttributeSet;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Landroid/util/AttributeSet;)V", this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lormevik.view']/class[@name='PDFLayoutView']/method[@name='PDFOpen' and count(parameter)=2]"
		[Register ("PDFOpen", "(Lcom/lormevik/pdf/Document;Lcom/lormevik/view/ILayoutView$PDFLayoutListener;)V", "")]
		public virtual unsafe void PDFOpen (global::Com.Lormevik.Pdf.Document doc, global::Com.Lormevik.View.ILayoutViewPDFLayoutListener listener)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((doc == null) ? IntPtr.Zero : ((global::Java.Lang.Object) doc).Handle);
				__args [1] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("PDFOpen.(Lcom/lormevik/pdf/Document;Lcom/lormevik/view/ILayoutView$PDFLayoutListener;)V", this, __args);
			} finally {
				GC.KeepAlive (doc);
				GC.KeepAlive (listener);
			}
			Invalidate ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lormevik.view']/class[@name='PDFLayoutView']/method[@name='PDFClose' and count(parameter)=0]"
		[Register ("PDFClose", "()V", "")]
		public virtual unsafe void PDFClose ()
		{
			_members.InstanceMethods.InvokeVirtualVoidMethod ("PDFClose.()V", this, null);
			Invalidate ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='android.view']/class[@name='View']/method[@name='onDraw' and count(parameter)=1]"
		[Register ("onDraw", "(Landroid/graphics/Canvas;)V", "")]
		protected override unsafe void OnDraw (global::Android.Graphics.Canvas canvas)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((canvas == null) ? IntPtr.Zero : ((global::Java.Lang.Object) canvas).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onDraw.(Landroid/graphics/Canvas;)V", this, __args);
			} finally {
				GC.KeepAlive (canvas);
			}
		}
	}
}
