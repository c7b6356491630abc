/*
 * Describes how a column's width is specified and converts that description to and from a short
 * string. There are five kinds: star ratio ("*" or "*2.50"), pixel ("120.00"), percent ("25.00%"),
 * question mark ("?") and text ("Text:...;Font:...;Rotation:..."). For the text kind, the width
 * comes from measuring text. The Set methods reset every field before storing a new kind, ToString
 * writes the string form, and FromString runs each parser in turn on a fresh instance.
 * CalcTextWidth and the static GetTextWidth measure text through an IPrintView to turn a text
 * width into a number.
 */
using System;
using System.Linq;
using System.Text;

namespace Gartatec.Print
{
	public class PrintColumnWidth
	{
		/// <summary>
		/// Separators for the text form: ';' between key:value pairs and ':' between a key and its
		/// value.
		/// </summary>
		private static char[] SemicolonSeperator = new char[] { ';' };
		private static char[] ColonSeperator = new char[] { ':' };

		//Size comes from: 
		//Text, 
		//?, 
		//*, 
		//value%
		//value
		protected ColWidthType _type = ColWidthType.Star;
		protected double _value = 1.0;
		protected string _text = string.Empty;
		protected string _fontId = null;
		/// <summary>
		/// Escape token for ';' inside the text, since a raw semicolon would be read as a pair
		/// separator when parsing.
		/// </summary>
		private const string Text_Semicolon = "#Semicolon";

		protected Rotation? _rotation = null;



		public PrintColumnWidth() 
		{ }

		/// <summary>
		/// Gets the Width Type, default is StarType and with value of 1.
		/// </summary>
		public ColWidthType WidthType { get { return _type; } }

		/// <summary>
		/// Gets the width value. Use WidthType to Get the type.
		/// </summary>
		public double WidthValue { get { return _value; } }

		/// <summary>
		/// If the type is text type, this gets its text
		/// </summary>
		public string Text { get { return _text; } }


		/// <summary>
		/// If the type is text type, this gets its fontID to tell the drawing system what kind of font will be used. 
		/// If null, the system will use a font which it defines.
		/// </summary>
		public string FontId { get { return _fontId; } }

		/// <summary>
		/// If the type is text type, this gets rotation.
		/// </summary>
		public Rotation? Rotation { get { return _rotation; } }

		#region Setting Functions
		/// <summary>
		/// Sets the width type
		/// </summary>
		/// <param name="ratio">the ratio of the column takes. 1 by default</param>
		public void SetStart(double ratio = 1.0)
		{
			// Clear runs first so text, font and rotation left over from an earlier Text kind do
			// not linger.
			Clear();
			_type = ColWidthType.Star;
			_value = ratio;
		}

		/// <summary>
		/// Restores the state of a new instance: Star with ratio 1.0 and no text, font or rotation.
		/// </summary>
		private void Clear()
		{
			_type = ColWidthType.Star;
			_value = 1.0;
			_text = string.Empty;
			_fontId = null;
			_rotation = null;
		}

		/// <summary>
		/// Copies every field from rhs; a null rhs, or rhs being this same instance, leaves the
		/// object unchanged.
		/// </summary>
		public void Set(PrintColumnWidth rhs)
		{
			if ((rhs == null) || object.ReferenceEquals(this, rhs))
				return;
			_type = rhs._type;
			_value = rhs._value;
			_text = rhs._text;
			_fontId = rhs._fontId;
			_rotation = rhs._rotation;
		}

		/// <summary>
		/// Sets the pixel width
		/// </summary>
		/// <param name="pixel">the pixel</param>
		public void SetPixel(double pixel)
		{
			Clear();
			_type = ColWidthType.Pixel;
			_value = pixel;
		}

		/// <summary>
		/// Sets the percent width.
		/// </summary>
		/// <param name="per">the % value. It must between 0-100</param>
		public void SetPercent(double per)
		{
			Clear();
			_type = ColWidthType.Percent;
			_value = per;
		}

		public void SetText(string txt = null, string fontId = null, Rotation? rotation = null)
		{
			Clear();
			_type = ColWidthType.Text;
			_text = txt;
			_fontId = fontId;
			_rotation = rotation;
		}

		#endregion

		#region Getting Functions
		public override string ToString()
		{
			switch (_type)
			{
				case ColWidthType.Question:
					return "?";
				case ColWidthType.Percent:
					// Invariant culture with two decimals keeps the output readable by
					// FromPercentString in any locale; 33.333 is written as "33.33%", so precision
					// beyond two places is lost.
					return _value.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo) + "%";
				case ColWidthType.Pixel:
					return _value.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo);
				case ColWidthType.Text:
					return ToTextString();
				default:
					return ToStarString();
			}

		}

		/// <summary>
		/// Builds "Text[:text][;Font:id][;Rotation:r]" with semicolons in the text escaped as
		/// #Semicolon. For text "a;b" and font "F1" the result is "Text:a#Semicolonb;Font:F1". A
		/// null text drops the ":text" part, while an empty text still writes "Text:".
		/// </summary>
		private string ToTextString()
		{
			var sb = new StringBuilder();
			sb.Append("Text");
			if (_text != null)
			{
				sb.Append(":");
				sb.Append(_text.Replace(";", Text_Semicolon));
			}
			if (!string.IsNullOrEmpty(_fontId))
			{
				sb.Append(";Font:");
				sb.Append(_fontId);
			}
			if (_rotation != null)
			{
				sb.Append(";Rotation:");
				sb.Append(PrintObj.RotationToString(_rotation.Value));
			}
			return sb.ToString();
		}

		private string ToStarString()
		{
			// A ratio equal to 1.0 by PrtMath.AreEqual is written as a bare "*"; 2.5 becomes
			// "*2.50".
			return '*' + (PrtMath.AreEqual(_value, 1.0) ? "" : _value.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo));
		}
		#endregion

		#region Inner Setting Functions For Read A String 
		/// <summary>
		/// Accepted only when the string starts with "Text", in any case. Each ';'-separated piece
		/// is split at its first ':' only, so a value may itself contain colons. Pieces without a
		/// colon, such as a bare leading "Text", are skipped. Keys are trimmed and compared
		/// case-insensitively; values are not trimmed.
		/// </summary>
		private bool FromTextString(string str)
		{
			if (string.IsNullOrEmpty(str))
				return false;
			if (str.IndexOf("Text", StringComparison.InvariantCultureIgnoreCase) != 0)
				return false;
			var strs = str.Split(SemicolonSeperator);
			foreach (var s in strs)
			{
				var vs = s.Split(ColonSeperator, 2);

				if (vs.Length < 2)
				{
					continue;
				}
				if (string.Compare(vs[0].Trim(), "Text", true) == 0)
					_text = vs[1].Replace(Text_Semicolon, ";");
				else if (string.Compare(vs[0].Trim(), "Font", true) == 0)
					_fontId = vs[1];
				else if (string.Compare(vs[0].Trim(), "Rotation", true) == 0)
					_rotation = PrintObj.RotationFromString(vs[1]);

			}
			_type = ColWidthType.Text;
			return true;
		}

		/// <summary>
		/// Runs the parsers in a fixed order and returns after the first that succeeds. An empty,
		/// null or unmatched string gives the default Star kind with ratio 1.0. Because the
		/// instance is new, fields the successful parser does not set keep their defaults.
		/// </summary>
		public static PrintColumnWidth FromString(string str)
		{
			var rtn = new PrintColumnWidth();
			if (string.IsNullOrEmpty(str))
				return rtn;
			if (rtn.FromTextString(str))
				return rtn;
			if (rtn.FromPercentString(str))
				return rtn;
			if (rtn.FromPixelString(str))
				return rtn;
			if (rtn.FromQuestionString(str))
				return rtn;
			if (rtn.FromStarString(str))
				return rtn;
			return rtn;
		}

		private bool FromQuestionString(string str)
		{
			str = str == null ? null : str.Trim();
			if (string.IsNullOrEmpty(str))
				return false;
			if (string.Compare(str, "?", true) != 0)
				return false;

			_type = ColWidthType.Question;
			return true;
		}

		private bool FromPercentString(string str)
		{
			str = str == null ? null : str.Trim();
			if (string.IsNullOrEmpty(str))
				return false;

			var index = str.IndexOf('%');
			// Rejects strings with no '%' or with '%' first; only the part before the first '%' is
			// parsed, so "50%" gives 50.
			if (index <= 0)
				return false;

			var s = str.Substring(0, index);
			double v;
			if (!double.TryParse(s, System.Globalization.NumberStyles.Float,
				System.Globalization.NumberFormatInfo.InvariantInfo, out v))
				return false;

			_value = v;
			_type = ColWidthType.Percent;
			return true;
		}

		private bool FromPixelString(string str)
		{
			str = str == null ? null : str.Trim();
			if (string.IsNullOrEmpty(str))
				return false;

			double v;
			// The whole trimmed string must be a number, so "*", "?" and "Text..." all fail here
			// and fall through to the later parsers.
			if (!double.TryParse(str, System.Globalization.NumberStyles.Float,
				System.Globalization.NumberFormatInfo.InvariantInfo, out v))
				return false;

			_value = v;
			_type = ColWidthType.Pixel;
			return true;
		}

		private bool FromStarString(string str)
		{
			str = str == null ? null : str.Trim();
			if (string.IsNullOrEmpty(str))
				return false;
			if (str[0] != '*')
				return false;
			_type = ColWidthType.Star;
			double v;
			// Anything after '*' that is not a number, including nothing at all, gives ratio 1.0:
			// "*" and "*x" both mean 1.0, while "*3" means 3.
			if (double.TryParse(str.Substring(1), System.Globalization.NumberStyles.Float,
				System.Globalization.NumberFormatInfo.InvariantInfo, out v))
				_value = v;
			else
				_value = 1.0;

			return true;
		}

		#endregion

		#region CalcTextWidth
		/// <summary>
		/// Measures this column's own text, font id and rotation; where these are null or empty,
		/// GetTextWidth falls back to printObj's settings.
		/// </summary>
		public double CalcTextWidth(IPrintView pv, PrintObj printObj)
		{
			return GetTextWidth(pv, printObj, Text, FontId, Rotation);
		}

		public static double GetTextWidth(IPrintView pv, PrintObj printObj, string text = null, string fontId = null, Rotation? rotation = null)
		{
			var printText = printObj as PrintText;
			PrintFont pf = null;
			// The document font named by fontId is tried first. Otherwise PrintObj.GetDrawFont is
			// called with the PrintText's font, or with null when printObj is not a PrintText.
			if (printObj != null && printObj.Document != null)
				pf = printObj.Document.GetFont(fontId);
			if (pf == null)
				pf = PrintObj.GetDrawFont(printObj, printText == null ? null : printText.Font);
			// Rotation comes from the argument, else from the PrintText, else None. Text likewise
			// uses a non-empty argument before the PrintText's text, else an empty string.
			var rt = Gartatec.Print.Rotation.None;
			if (rotation != null)
				rt = rotation.Value;
			else if (printText != null)
				rt = printText.Rotation;

			var txt = string.Empty;
			if (!string.IsNullOrEmpty(text))
				txt = text;
			else if (printText != null)
				txt = printText.Text;
			var rtn = GetTextWidth(pv, txt, pf, rt);
			// The horizontal margin sum of printObj is added to the measured width; a text 40 wide
			// with margins summing to 6 gives 46.
			if (printObj != null)
				rtn += printObj.Margin.HorizontalSum;
			return rtn;
		}

		public static double GetTextWidth(IPrintView pv, string text, PrintFont font, Rotation rotation)
		{
			// Without a view nothing can be measured, so 0 is returned; the overload above still
			// adds printObj's margins to it.
			if (pv == null)
				return 0;
			var size = pv.GetTextSize(text, font);
			// Any rotation other than None returns the measured height in place of the width.
			if (rotation == Gartatec.Print.Rotation.None)
				return size.Width;
			else
				return size.Height;
		}
		#endregion

	}
}
