/*
 * Holds the int array and string from OnPDFOpenSound. P0 returns the stored array itself, so any
 * change made through it is seen by every later handler.
 */
namespace Com.Lormevik.View {
	public class PDFOpenSoundEventArgs : System.EventArgs {
		private int[] p0;
		private string p1;

		public PDFOpenSoundEventArgs (int[] p0, string p1)
		{
			this.p0 = p0;
			this.p1 = p1;
		}

		public int[] P0 {
			get { return p0; }
		}

		public string P1 {
			get { return p1; }
		}
	}
}
