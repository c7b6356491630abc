/*
 * Wraps the string from OnPDFOpenURI as P0, which may be null.
 */
namespace Com.Lormevik.View {
	public class PDFOpenURIEventArgs : System.EventArgs {
		private string p0;
		public PDFOpenURIEventArgs (string p0)
		{
			this.p0 = p0;
		}
		public string P0 {
			get { return p0; }
		}
	}
}
