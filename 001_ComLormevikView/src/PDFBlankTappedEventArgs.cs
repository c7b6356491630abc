/*
 * Wraps the single int from OnPDFBlankTapped, exposed read-only as P0.
 */
namespace Com.Lormevik.View {
	public class PDFBlankTappedEventArgs : System.EventArgs {
		private int p0;
		public PDFBlankTappedEventArgs (int p0)
		{
			this.p0 = p0;
		}
		public int P0 {
			get { return p0; }
		}
	}
}
