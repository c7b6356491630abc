/*
 * Wraps the single int from OnPDFPageChanged as read-only P0.
 */
namespace Com.Lormevik.View {
	public class PDFPageChangedEventArgs : System.EventArgs {
		private int p0;
		public PDFPageChangedEventArgs (int p0)
		{
			this.p0 = p0;
		}
		public int P0 {
			get { return p0; }
		}
	}
}
