/*
 * Pairs the Canvas and ILayoutViewVPage given to OnPDFPageDisplayed. Both are stored as received
 * and may be null, and handlers get those same references through P0 and P1.
 */
namespace Com.Lormevik.View {
	public class PDFPageDisplayedEventArgs : System.EventArgs {
		private Android.Graphics.Canvas p0;
		private Com.Lormevik.View.ILayoutViewVPage p1;

		public PDFPageDisplayedEventArgs (Android.Graphics.Canvas p0, Com.Lormevik.View.ILayoutViewVPage p1)
		{
			this.p0 = p0;
			this.p1 = p1;
		}

		public Android.Graphics.Canvas P0 {
			get { return p0; }
		}

		public Com.Lormevik.View.ILayoutViewVPage P1 {
			get { return p1; }
		}
	}
}
