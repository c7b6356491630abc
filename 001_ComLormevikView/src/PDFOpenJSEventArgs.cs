/*
 * Wraps the string from OnPDFOpenJS as P0, which may be null.
 */
namespace Com.Lormevik.View {
	public class PDFOpenJSEventArgs : System.EventArgs {
		private string p0;
		public PDFOpenJSEventArgs (string p0)
		{
			this.p0 = p0;
		}
		public string P0 {
			get { return p0; }
		}
	}
}
