/*
 * Read-only holder for the int and two floats from OnPDFLongPressed. It has no Handled flag
 * because that callback returns nothing.
 */
namespace Com.Lormevik.View {
	public class PDFLongPressedEventArgs : System.EventArgs {
		private int p0;
		private float p1;
		private float p2;

		public PDFLongPressedEventArgs (int p0, float p1, float p2)
		{
			this.p0 = p0;
			this.p1 = p1;
			this.p2 = p2;
		}

		public int P0 {
			get { return p0; }
		}

		public float P1 {
			get { return p1; }
		}

		public float P2 {
			get { return p2; }
		}
	}
}
