/*
 * Holds the int and two floats from OnPDFDoubleTapped, plus a writable Handled flag. The listener
 * returns that flag to the Java caller once the handlers have run.
 */
namespace Com.Lormevik.View {
	public class PDFDoubleTappedEventArgs : System.EventArgs {
		/// <summary>
		/// The only settable state among these args types.
		/// </summary>
		private bool handled;
		public bool Handled {
			get { return handled; }
			set { this.handled = value; }
		}

		private int p0;
		private float p1;
		private float p2;

		public PDFDoubleTappedEventArgs (bool handled, int p0, float p1, float p2)
		{
			this.handled = handled;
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
