/*
 * Wraps the string from OnPDFOpenAttachment as read-only P0, which may be null.
 */
namespace Com.Lormevik.View {
	public class PDFOpenAttachmentEventArgs : System.EventArgs {
		private string p0;
		public PDFOpenAttachmentEventArgs (string p0)
		{
			this.p0 = p0;
		}
		public string P0 {
			get { return p0; }
		}
	}
}
