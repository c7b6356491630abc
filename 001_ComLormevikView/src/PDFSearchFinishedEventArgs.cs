/*
 * Carries the single bool from OnPDFSearchFinished, exposed read-only as P0.
 */
namespace Com.Lormevik.View {
	public class PDFSearchFinishedEventArgs : System.EventArgs {
		private bool p0;
		public PDFSearchFinishedEventArgs (bool p0)
		{
			this.p0 = p0;
		}
		public bool P0 {
			get { return p0; }
		}
	}
}
