/*
 * A text label whose size comes from a static ITextMeasurer shared by every Text. Bounds, hit
 * testing, Center and GetPath all measure through it, so Text.Measurer must be set before any of
 * them is used.
 */
using System;
using System.Numerics;
using Newtonsoft.Json;

namespace Gartatec.Sketchs
{
	public class Text : Shape
	{
		public override string ShapeType => "Text";

		public string Value { get; set; }

		public uint ForegroundColor { get; set; }

		[JsonIgnore]
		public Rect TextBounds => GetTextBounds(this);

		/// <summary>
		/// Maps the centre of the measured local bounds into parent space.
		/// </summary>
		public override Vector2 Center => Transform.TransformPoint(TextBounds.Center);

		public float FontSize { get; set; } = 28;


		public Text() { }
		public Text(string value) : this(null, value) { }
		public Text(IShape parent, string value) : base(parent)
		{
			Value = value;
		}


		protected override Rect DoGetBounds()
		{
			return TextBounds;
		}

		protected override bool DoContains(Vector2 point)
		{
			return TextBounds.Contains(point);
		}

		public Vector2[] GetPath()
		{
			var matrix = Transform;
			// Returns the outline of the measured bounds under the current Transform, passing a
			// local copy of the matrix by ref.
			return TextBounds.GetPath(ref matrix);
		}

		public static Rect GetTextBounds(Text text)
		{
			if(Measurer == null) { throw new InvalidOperationException("Measurer of Text is not set."); }

			return Measurer.Measure(text);
		}
		public static ITextMeasurer Measurer { get; set; }
	}
}
