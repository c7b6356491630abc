/*
 * A text run paired with the Paint that styles it; TextWidth is measured again on each read, and
 * DrawText draws at the canvas origin.
 */
using Android.Graphics;
using Gartatec.Droid.Utils;

namespace Gartatec.Fep.Drawing {
	public class AttributedString {
		public string Value { get; set; }

		public Paint Paint { get; set; }

		public float TextWidth => Paint.GetTextWidth(Value);

		public AttributedString() {
			Paint = new Paint();
		}

		public AttributedString(string str,Paint paint) {
			Value = str;
			Paint = paint;
		}

		public void DrawText(Canvas canvas) {
			DrawHelper.DrawString(canvas,Value,0,0,Paint);
		}
	}
}
