/*
 * Wraps the string from OnPDFSelectEnd as P0, which may be null.
 */
namespace Com.Lormevik.View {
	public class PDFSelectEndEventArgs : System.EventArgs {
		private string p0;
		public PDFSelectEndEventArgs (string p0)
		{
			this.p0 = p0;
		}
		public string P0 {
			get { return p0; }
		}
	}
}
