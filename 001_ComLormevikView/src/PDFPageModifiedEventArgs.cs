/*
 * Wraps the single int from OnPDFPageModified as read-only P0.
 */
namespace Com.Lormevik.View {
	public class PDFPageModifiedEventArgs : System.EventArgs {
		private int p0;
		public PDFPageModifiedEventArgs (int p0)
		{
			this.p0 = p0;
		}
		public int P0 {
			get { return p0; }
		}
	}
}
