/*
 * Adapts a Java listener interface to .NET events. The constructor creates the matching Java peer
 * object and stores a sender. When the Java side invokes a callback, the method copies the
 * matching handler field to a local, and if it is set, calls it with that sender and a new args
 * object built from the callback's arguments. Callbacks with no handler do nothing. The one
 * callback that returns a value reports back whatever Handled the handlers leave on its args.
 * __IsEmpty tells whether all eighteen handler fields are unset.
 */
using System;
using Android.Runtime;

namespace Com.Lormevik.View {

	/// <summary>
	/// The Register name must match the string passed to StartCreateInstance in the constructor, so
	/// both change together.
	/// </summary>
	[Register ("mono/com/lormevik/view/ILayoutView_PDFLayoutListenerImplementor")]
	internal sealed class ILayoutViewPDFLayoutListenerImplementor : Java.Lang.Object, ILayoutViewPDFLayoutListener {
		/// <summary>
		/// Set once in the constructor and passed as the sender to every handler, whichever
		/// callback fires.
		/// </summary>
		object sender;
		/// <summary>
		/// These fields are public and can be assigned or combined from outside. Each callback
		/// reads its field into a local before the null check, so clearing the field between the
		/// check and the call cannot cause a null invocation.
		/// </summary>
		public EventHandler<PDFAnnotTappedEventArgs>? OnPDFAnnotTappedHandler;
		public EventHandler<PDFBlankTappedEventArgs>? OnPDFBlankTappedHandler;
		public EventHandler<PDFDoubleTappedEventArgs>? OnPDFDoubleTappedHandler;
		public EventHandler<PDFLongPressedEventArgs>? OnPDFLongPressedHandler;
		public EventHandler<PDFOpen3DEventArgs>? OnPDFOpen3DHandler;
		public EventHandler<PDFOpenAttachmentEventArgs>? OnPDFOpenAttachmentHandler;
		public EventHandler<PDFOpenJSEventArgs>? OnPDFOpenJSHandler;
		public EventHandler<PDFOpenMovieEventArgs>? OnPDFOpenMovieHandler;
		public EventHandler<PDFOpenSoundEventArgs>? OnPDFOpenSoundHandler;
		public EventHandler<PDFOpenURIEventArgs>? OnPDFOpenURIHandler;
		public EventHandler<PDFPageChangedEventArgs>? OnPDFPageChangedHandler;
		public EventHandler<PDFPageDisplayedEventArgs>? OnPDFPageDisplayedHandler;
		public EventHandler<PDFPageModifiedEventArgs>? OnPDFPageModifiedHandler;
		public EventHandler<PDFPageRenderedEventArgs>? OnPDFPageRenderedHandler;
		public EventHandler<PDFSearchFinishedEventArgs>? OnPDFSearchFinishedHandler;
		public EventHandler<PDFSelectEndEventArgs>? OnPDFSelectEndHandler;
		public EventHandler? OnPDFZoomEndHandler;
		public EventHandler? OnPDFZoomStartHandler;

		/// <summary>
		/// Construction takes two steps. StartCreateInstance creates the Java instance through its
		/// no-argument "()V" constructor, and the base takes ownership of the local reference it
		/// returns. FinishCreateInstance then runs on the resulting Handle.
		/// </summary>
		public ILayoutViewPDFLayoutListenerImplementor (object sender)
			: base (
				Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/lormevik/view/ILayoutView_PDFLayoutListenerImplementor", "()V"),
				JniHandleOwnership.TransferLocalRef)
		{
			// This step needs the Handle that the base constructor has just set up, so it cannot
			// move ahead of the base call.
			Android.Runtime.JNIEnv.FinishCreateInstance (((Java.Lang.Object) this).Handle, "()V");
			this.sender = sender;
		}

		public void OnPDFAnnotTapped (int p0, global::Com.Lormevik.Pdf.Page.Annotation? p1)
		{
			var __h = OnPDFAnnotTappedHandler;
			if (__h != null)
				__h (sender, new PDFAnnotTappedEventArgs (p0, p1));
		}

		public void OnPDFBlankTapped (int p0)
		{
			var __h = OnPDFBlankTappedHandler;
			if (__h != null)
				__h (sender, new PDFBlankTappedEventArgs (p0));
		}

		public bool OnPDFDoubleTapped (int p0, float p1, float p2)
		{
			var __h = OnPDFDoubleTappedHandler;
			// With no handler subscribed, the double tap is reported as not handled and no args
			// object is created.
			if (__h == null)
				return false;
			// Handled starts as true. A handler that never touches it makes this method return
			// true, and a handler must set it to false to report the tap as unhandled.
			var __e = new PDFDoubleTappedEventArgs (true, p0, p1, p2);
			__h (sender, __e);
			// Combined handlers all share this one args object, so the last handler to write
			// Handled decides the result.
			return __e.Handled;
		}

		public void OnPDFLongPressed (int p0, float p1, float p2)
		{
			var __h = OnPDFLongPressedHandler;
			if (__h != null)
				__h (sender, new PDFLongPressedEventArgs (p0, p1, p2));
		}

		public void OnPDFOpen3D (string? p0)
		{
			var __h = OnPDFOpen3DHandler;
			if (__h != null)
				__h (sender, new PDFOpen3DEventArgs (p0));
		}

		public void OnPDFOpenAttachment (string? p0)
		{
			var __h = OnPDFOpenAttachmentHandler;
			if (__h != null)
				__h (sender, new PDFOpenAttachmentEventArgs (p0));
		}

		public void OnPDFOpenJS (string? p0)
		{
			var __h = OnPDFOpenJSHandler;
			if (__h != null)
				__h (sender, new PDFOpenJSEventArgs (p0));
		}

		public void OnPDFOpenMovie (string? p0)
		{
			var __h = OnPDFOpenMovieHandler;
			if (__h != null)
				__h (sender, new PDFOpenMovieEventArgs (p0));
		}

		public void OnPDFOpenSound (int[]? p0, string? p1)
		{
			var __h = OnPDFOpenSoundHandler;
			if (__h != null)
				__h (sender, new PDFOpenSoundEventArgs (p0, p1));
		}

		public void OnPDFOpenURI (string? p0)
		{
			var __h = OnPDFOpenURIHandler;
			if (__h != null)
				__h (sender, new PDFOpenURIEventArgs (p0));
		}

		public void OnPDFPageChanged (int p0)
		{
			var __h = OnPDFPageChangedHandler;
			if (__h != null)
				__h (sender, new PDFPageChangedEventArgs (p0));
		}

		public void OnPDFPageDisplayed (global::Android.Graphics.Canvas? p0, global::Com.Lormevik.View.ILayoutViewVPage? p1)
		{
			var __h = OnPDFPageDisplayedHandler;
			if (__h != null)
				__h (sender, new PDFPageDisplayedEventArgs (p0, p1));
		}

		public void OnPDFPageModified (int p0)
		{
			var __h = OnPDFPageModifiedHandler;
			if (__h != null)
				__h (sender, new PDFPageModifiedEventArgs (p0));
		}

		public void OnPDFPageRendered (global::Com.Lormevik.View.ILayoutViewVPage? p0)
		{
			var __h = OnPDFPageRenderedHandler;
			if (__h != null)
				__h (sender, new PDFPageRenderedEventArgs (p0));
		}

		public void OnPDFSearchFinished (bool p0)
		{
			var __h = OnPDFSearchFinishedHandler;
			if (__h != null)
				__h (sender, new PDFSearchFinishedEventArgs (p0));
		}

		public void OnPDFSelectEnd (string? p0)
		{
			var __h = OnPDFSelectEndHandler;
			if (__h != null)
				__h (sender, new PDFSelectEndEventArgs (p0));
		}

		public void OnPDFZoomEnd ()
		{
			var __h = OnPDFZoomEndHandler;
			// The zoom callbacks carry no data, so they pass EventArgs.Empty instead of a
			// dedicated args type.
			if (__h != null)
				__h (sender, System.EventArgs.Empty);
		}

		public void OnPDFZoomStart ()
		{
			var __h = OnPDFZoomStartHandler;
			if (__h != null)
				__h (sender, System.EventArgs.Empty);
		}

		/// <summary>
		/// Returns true only when every handler field is null, and a single assigned field makes it
		/// false. The value must be non-null because its fields are read directly.
		/// </summary>
		internal static bool __IsEmpty (ILayoutViewPDFLayoutListenerImplementor value)
		{
			return value.OnPDFAnnotTappedHandler == null && value.OnPDFBlankTappedHandler == null && value.OnPDFDoubleTappedHandler == null && value.OnPDFLongPressedHandler == null && value.OnPDFOpen3DHandler == null && value.OnPDFOpenAttachmentHandler == null && value.OnPDFOpenJSHandler == null && value.OnPDFOpenMovieHandler == null && value.OnPDFOpenSoundHandler == null && value.OnPDFOpenURIHandler == null && value.OnPDFPageChangedHandler == null && value.OnPDFPageDisplayedHandler == null && value.OnPDFPageModifiedHandler == null && value.OnPDFPageRenderedHandler == null && value.OnPDFSearchFinishedHandler == null && value.OnPDFSelectEndHandler == null && value.OnPDFZoomEndHandler == null && value.OnPDFZoomStartHandler == null;
		}
	}
}
