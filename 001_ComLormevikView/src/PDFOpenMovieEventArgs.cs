/*
 * Wraps the string from OnPDFOpenMovie as P0, which may be null.
 */
namespace Com.Lormevik.View {
	public class PDFOpenMovieEventArgs : System.EventArgs {
		private string p0;
		public PDFOpenMovieEventArgs (string p0)
		{
			this.p0 = p0;
		}
		public string P0 {
			get { return p0; }
		}
	}
}
