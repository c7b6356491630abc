/*
 * Lays out AttributedString runs on one line by drawing each run and then translating by its
 * width. TextWidth is summed when a run is appended, so later edits to a run do not update it.
 */
using System.Collections.Generic;
using Android.Graphics;
using Gartatec.Droid.Utils;

namespace Gartatec.Fep.Drawing {
	public class AttributedStringBuilder {
		public AttributedStringBuilder() {}

		float _textWidth;
		public float TextWidth => _textWidth;

		readonly List<AttributedString> _data = new List<AttributedString>();

		public void Append(AttributedString str) {
			_data.Add(str);
			_textWidth += str.TextWidth;
		}

		public void Clear() {
			_data.Clear();
			_textWidth = 0;
		}

		public void DrawText(Canvas canvas) {
			DrawText(canvas, 0, 0);
		}

		public void DrawText(Canvas canvas,float x,float y) {
			if (_data.Count == 0)
				return;
			// The line is moved down by the first run's text height, so y is the top of the line;
			// Restore undoes all translations.
			var height = (float)_data[0].Paint.GetTextHeight();
			canvas.Save();
			canvas.Translate(x,y + height);
			foreach (var str in _data) {
				str.DrawText(canvas);
				canvas.Translate(str.TextWidth,0);
			}
			canvas.Restore();
		}
	}
}
