using System;
using Android.Runtime;

namespace Com.Lormevik.View {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.lormevik.view']/interface[@name='ILayoutView.PDFLayoutListener']"
	[Register ("com/lormevik/view/ILayoutView$PDFLayoutListener", "", "Com.Lormevik.View.ILayoutViewPDFLayoutListenerInvoker")]
	public partial interface ILayoutViewPDFLayoutListener : IJavaObject, global::Java.Interop.IJavaPeerable {

		[Register ("onPDFAnnotTapped", "(ILcom/lormevik/pdf/Page$Annotation;)V", "GetOnPDFAnnotTappedHandler:Com.Lormevik.View.ILayoutViewPDFLayoutListenerInvoker")]
		void OnPDFAnnotTapped (int p0, global::Com.Lormevik.Pdf.Page.Annotation p1);

		[Register ("onPDFBlankTapped", "(I)V", "GetOnPDFBlankTappedHandler:Com.Lormevik.View.ILayoutViewPDFLayoutListenerInvoker")]
		void OnPDFBlankTapped (int p0);

		[Register ("onPDFDoubleTapped", "(IFF)Z", "GetOnPDFDoubleTappedHandler:Com.Lormevik.View.ILayoutViewPDFLayoutListenerInvoker")]
		bool OnPDFDoubleTapped (int p0, float p1, float p2);

		[Register ("onPDFLongPressed", "(IFF)V", "GetOnPDFLongPressedHandler:Com.Lormevik.View.ILayoutViewPDFLayoutListenerInvoker")]
		void OnPDFLongPressed (int p0, float p1, float p2);

		[Register ("onPDFOpen3D", "(Ljava/lang/String;)V", "GetOnPDFOpen3DHandler:Com.Lormevik.View.ILayoutViewPDFLayoutListenerInvoker")]
		void OnPDFOpen3D (string p0);

		[Register ("onPDFOpenAttachment", "(Ljava/lang/String;)V", "GetOnPDFOpenAttachmentHandler:Com.Lormevik.View.ILayoutViewPDFLayoutListenerInvoker")]
		void OnPDFOpenAttachment (string p0);

		[Register ("onPDFOpenJS", "(Ljava/lang/String;)V", "GetOnPDFOpenJSHandler:Com.Lormevik.View.ILayoutViewPDFLayoutListenerInvoker")]
		void OnPDFOpenJS (string p0);

		[Register ("onPDFOpenMovie", "(Ljava/lang/String;)V", "GetOnPDFOpenMovieHandler:Com.Lormevik.View.ILayoutViewPDFLayoutListenerInvoker")]
		void OnPDFOpenMovie (string p0);

		[Register ("onPDFOpenSound", "([ILjava/lang/String;)V", "GetOnPDFOpenSoundHandler:Com.Lormevik.View.ILayoutViewPDFLayoutListenerInvoker")]
		void OnPDFOpenSound (int[] p0, string p1);

		[Register ("onPDFOpenURI", "(Ljava/lang/String;)V", "GetOnPDFOpenURIHandler:Com.Lormevik.View.ILayoutViewPDFLayoutListenerInvoker")]
		void OnPDFOpenURI (string p0);

		[Register ("onPDFPageChanged", "(I)V", "GetOnPDFPageChangedHandler:Com.Lormevik.View.ILayoutViewPDFLayoutListenerInvoker")]
		void OnPDFPageChanged (int p0);

		[Register ("onPDFPageDisplayed", "(Landroid/graphics/Canvas;Lcom/lormevik/view/ILayoutView$VPage;)V", "GetOnPDFPageDisplayedHandler:Com.Lormevik.View.ILayoutViewPDFLayoutListenerInvoker")]
		void OnPDFPageDisplayed (global::Android.Graphics.Canvas p0, global::Com.Lormevik.View.ILayoutViewVPage p1);

		[Register ("onPDFPageModified", "(I)V", "GetOnPDFPageModifiedHandler:Com.Lormevik.View.ILayoutViewPDFLayoutListenerInvoker")]
		void OnPDFPageModified (int p0);

		[Register ("onPDFPageRendered", "(Lcom/lormevik/view/ILayoutView$VPage;)V", "GetOnPDFPageRenderedHandler:Com.Lormevik.View.ILayoutViewPDFLayoutListenerInvoker")]
		void OnPDFPageRendered (global::Com.Lormevik.View.ILayoutViewVPage p0);

		[Register ("onPDFSearchFinished", "(Z)V", "GetOnPDFSearchFinishedHandler:Com.Lormevik.View.ILayoutViewPDFLayoutListenerInvoker")]
		void OnPDFSearchFinished (bool p0);

		[Register ("onPDFSelectEnd", "(Ljava/lang/String;)V", "GetOnPDFSelectEndHandler:Com.Lormevik.View.ILayoutViewPDFLayoutListenerInvoker")]
		void OnPDFSelectEnd (string p0);

		[Register ("onPDFZoomEnd", "()V", "GetOnPDFZoomEndHandler:Com.Lormevik.View.ILayoutViewPDFLayoutListenerInvoker")]
		void OnPDFZoomEnd ();

		[Register ("onPDFZoomStart", "()V", "GetOnPDFZoomStartHandler:Com.Lormevik.View.ILayoutViewPDFLayoutListenerInvoker")]
		void OnPDFZoomStart ();
	}
}
