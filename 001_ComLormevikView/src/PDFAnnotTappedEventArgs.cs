/*
 * Carries the int and Annotation from OnPDFAnnotTapped, read-only as P0 and P1. P1 may be null,
 * because the listener passes it through unchanged.
 */
namespace Com.Lormevik.View {
	public class PDFAnnotTappedEventArgs : System.EventArgs {
		private int p0;
		private Com.Lormevik.Pdf.Page.Annotation p1;

		public PDFAnnotTappedEventArgs (int p0, Com.Lormevik.Pdf.Page.Annotation p1)
		{
			this.p0 = p0;
			this.p1 = p1;
		}

		public int P0 {
			get { return p0; }
		}

		public Com.Lormevik.Pdf.Page.Annotation P1 {
			get { return p1; }
		}
	}
}
