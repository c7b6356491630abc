/*
 * Wraps the ILayoutViewVPage from OnPDFPageRendered as read-only P0, which may be null.
 */
namespace Com.Lormevik.View {
	public class PDFPageRenderedEventArgs : System.EventArgs {
		private Com.Lormevik.View.ILayoutViewVPage p0;
		public PDFPageRenderedEventArgs (Com.Lormevik.View.ILayoutViewVPage p0)
		{
			this.p0 = p0;
		}
		public Com.Lormevik.View.ILayoutViewVPage P0 {
			get { return p0; }
		}
	}
}
