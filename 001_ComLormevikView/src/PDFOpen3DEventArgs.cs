/*
 * Wraps the string from OnPDFOpen3D as P0, which may be null.
 */
namespace Com.Lormevik.View {
	public class PDFOpen3DEventArgs : System.EventArgs {
		private string p0;
		public PDFOpen3DEventArgs (string p0)
		{
			this.p0 = p0;
		}
		public string P0 {
			get { return p0; }
		}
	}
}
