/*
 * Opens a document into the base PDF layout view from one of three sources. It keeps the document,
 * and any stream the document was opened from, in fields so Release can close them together.
 * Release clears each field after closing it, so a second call does nothing. PDFLayoutListener
 * supplies do-nothing handlers for callers that pass no listener, and it can be subclassed to
 * override its virtual handlers.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Webkit;
using Com.Lormevik.Pdf;
using Com.Lormevik.Util;
using Com.Lormevik.View;
using Gartatec.Droid.Utils;

namespace Gartatec.Fep.Views
{
    /// <summary>
    /// Wraps the Lormevik layout view so a document can be opened from a file path, an app asset or a
    /// URL, and later released in one call.
    /// </summary>
    public class PdfView : PDFLayoutView
    {
        /// <summary>
        /// Set by OpenPdf and cleared by Release; a non-null value means the view has a document
        /// open.
        /// </summary>
        private Document _document;
        /// <summary>
        /// Held so the stream feeding an asset-opened document can be closed in Release.
        /// </summary>
        private PDFAssetStream _pdfAssetStream;
        private PDFHttpStream _pdfHttpStream;

        public enum FileType
        {
            Local,
            Assets,
            Http
        }

        public PdfView(Context context) : base(context)
        {
            Initialize();
        }

        public PdfView(Context context, IAttributeSet attr) : base(context, attr)
        {
            Initialize();
        }

        private void Initialize()
        {
            // Runs in every constructor, so creating any PdfView turns the Lormevik global debug
            // mode off for the whole process.
            Global.DebugMode = false;
        }

        /// <summary>
        /// Local opens the file at path directly. Assets and Http first open a stream, on the app's
        /// AssetManager or on the URL, and hand that stream to the document.
        /// </summary>
        public void OpenPdf(FileType type, string path, ILayoutViewPDFLayoutListener listener = null)
        {
            if (listener == null)
            {
                listener = new PDFLayoutListener();
            }
            // Cleared first so a FileType outside the three cases leaves nothing open and PDFOpen
            // is skipped.
            _document = null;
            switch (type)
            {
                case FileType.Local:
                    _document = new Document();
                    _document.Open(path, string.Empty);
                    break;
                case FileType.Assets:
                    _document = new Document();
                    _pdfAssetStream = new PDFAssetStream();
                    _pdfAssetStream.Open(Context.Assets, path);
                    _document.OpenStream(_pdfAssetStream, string.Empty);
                    break;
                case FileType.Http:
                    _document = new Document();
                    _pdfHttpStream = new PDFHttpStream();
                    _pdfHttpStream.Open(path);
                    _document.OpenStream(_pdfHttpStream, string.Empty);
                    break;
            }

            if (_document != null)
            {

                PDFOpen(_document, listener);
            }
        }

        public void Release()
        {
            if (_document != null)
            {
                // Detaches the view from the document before the document itself is closed; the
                // streams are closed only after that.
                PDFClose();
                _document.Close();
                _document = null;
            }
            if (_pdfAssetStream != null)
            {
                _pdfAssetStream.Close();
                _pdfAssetStream = null;
            }
            if (_pdfHttpStream != null)
            {
                _pdfHttpStream.Close();
                _pdfHttpStream = null;
            }
        }

        /// <summary>
        /// Derives from Java.Lang.Object because it implements a Java listener interface through
        /// the binding.
        /// </summary>
        public class PDFLayoutListener : Java.Lang.Object, ILayoutViewPDFLayoutListener
        {
            public virtual void OnPDFAnnotTapped(int pageno, Com.Lormevik.Pdf.Page.Annotation annot)
            {
            }

            /// <summary>
            /// OnPDFBlankTapped, OnPDFDoubleTapped and OnPDFLongPressed are not virtual, so
            /// subclasses cannot override them.
            /// </summary>
            public void OnPDFBlankTapped(int p0)
            {
            }

            /// <summary>
            /// Returns true for every double tap; what the view does with that value is decided by
            /// the library.
            /// </summary>
            public bool OnPDFDoubleTapped(int p0, float p1, float p2)
            {
                return true;
            }

            public void OnPDFLongPressed(int p0, float p1, float p2)
            {
            }

            public virtual void OnPDFOpen3D(string path)
            {
            }

            public virtual void OnPDFOpenAttachment(string path)
            {
            }

            public virtual void OnPDFOpenJS(string js)
            {
            }

            public virtual void OnPDFOpenMovie(string path)
            {
            }

            public virtual void OnPDFOpenSound(int[] paras, string path)
            {
            }

            public virtual void OnPDFOpenURI(string uri)
            {
            }

            public virtual void OnPDFPageChanged(int pageno)
            {
            }

            public virtual void OnPDFPageDisplayed(Android.Graphics.Canvas canvas, ILayoutViewVPage page)
            {
            }

            public virtual void OnPDFPageModified(int pageno)
            {
            }

            public virtual void OnPDFPageRendered(ILayoutViewVPage page)
            {
            }

            public virtual void OnPDFSearchFinished(bool found)
            {
            }

            public virtual void OnPDFSelectEnd(string text)
            {
            }

            public virtual void OnPDFZoomEnd()
            {
            }

            public virtual void OnPDFZoomStart()
            {
            }
        }
    }
}
