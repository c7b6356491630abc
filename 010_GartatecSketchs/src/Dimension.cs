/*
 * Makes a measurement line from two child shapes: a double-headed barb arrow between P1 and P2,
 * and a label. Every setter that changes the endpoints, the text, the stroke width or the text
 * location calls SetupText again, and SetupText rebuilds the label's Transform from the endpoints
 * and the measured text size. The constructor measures the text, so Text.Measurer must be set
 * before a Dimension is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using Newtonsoft.Json;

namespace Gartatec.Sketchs
{
	public class Dimension : Gartatec.Sketchs.Shape, ILine, IStroke, ICompositeShape
	{
		public enum TextLocations
		{
			Up,
			Down,
			Center,
		}


		public override string ShapeType => "Dimension";

		[JsonProperty]
		public Arrow Arrow { get; private set; }

		[JsonProperty]
		public Text TextShape { get; private set; }

		public TextLocations TextLocation
		{
			get { return _textLocations; }
			set
			{
				_textLocations = value;
				// Covers a Dimension made with the parameterless constructor, where Arrow and
				// TextShape are still null.
				if(Arrow == null || TextShape == null) return;

				SetupText();
			}
		}TextLocations _textLocations = TextLocations.Center;

		[JsonIgnore]
		public Vector2 P1 { get => Arrow.P1; set { Arrow.P1 = value; SetupText(); } }
		[JsonIgnore]
		public Vector2 P2 { get => Arrow.P2; set { Arrow.P2 = value; SetupText(); } }
		[JsonIgnore]
		public string Text { get => TextShape.Value; set { TextShape.Value = value; SetupText(); } }

		[JsonIgnore]
		public float StrokeWidth { get => Arrow.StrokeWidth; set { Arrow.StrokeWidth = value; SetupText(); } }
		[JsonIgnore]
		public uint StrokeColor { get => Arrow.StrokeColor; set { Arrow.StrokeColor = value; TextShape.ForegroundColor = value; } }

		[JsonIgnore]
		public IEnumerable<IShape> Subshapes
		{
			get
			{
				yield return Arrow;
				yield return TextShape;
			}
		}

		public Dimension() { }
		public Dimension(Vector2 p1, Vector2 p2) : this(p1, p2, "???") { }
		public Dimension(Vector2 p1, Vector2 p2, string text)
		{
			Arrow = new Arrow(this, p1, p2) { LineStyle = LineStyle.DoubleArrow, ArrowStyle = ArrowStyle.Barb };
			TextShape = new Text(this, text) { FontSize = 16 };

			SetupText();
		}

		private void SetupText()
		{
			SetupText(P1, P2, TextShape);
		}

		private void SetupText(Vector2 p1, Vector2 p2, Text text)
		{
			TextShape.Transform = GetTransform(p1, p2, text.TextBounds, TextLocation);
		}

		private Matrix3x2 GetTransform(Vector2 p1, Vector2 p2, Rect textBounds, TextLocations textLocations)
		{
			// Arrow 終点から始点を見たとき 左に役物がくる値
			var direction = (p2 - p1).Normalize();
			// The cross with (0,-1) equals -direction.X, so any line pointing toward negative X is
			// flipped. For example p1=(10,0), p2=(0,0) gives (-1,0), which becomes (1,0), and the
			// label stays upright.
			if(Vector2Extensions.Cross(direction, new Vector2(0, -1)) > 0) { direction = -direction; }

			// 原点から始点へ向かうベクトル
			// ドキュメント上の左手系の座標モデルでは、右回りに回転したときに角度は負であらわされる。
			var toStart = -direction * (textBounds.Width / 2f);

			// テキストの上下いずれかを基準に垂直方向にオフセットするベクトル
			var toUp = direction.TurnLeft() * (textBounds.Height + (StrokeWidth / 2f + 2));
			var toDown = direction.TurnRight() * (StrokeWidth / 2f + 2);
			var toCenter = direction.TurnLeft() * textBounds.Height / 2;

			// Up puts the text's top edge height plus the gap (StrokeWidth/2 + 2) above the line,
			// so the bottom clears the line by the gap. Down puts the top edge the gap below the
			// line, and Center makes the text straddle the line. Any other value falls back to
			// toStart.
			var toVertical = textLocations == TextLocations.Up ? toUp : textLocations == TextLocations.Down ? toDown : textLocations == TextLocations.Center ? toCenter : toStart;
			// Example with p1=(0,0), p2=(100,0), a 40×20 text at (0,0), StrokeWidth 2 and Up:
			// (50,0) + (-20,0) + (0,-23) = (30,-23), so the text spans x 30 to 70 and ends 3 above
			// the line.
			var position = (p1 + p2) / 2f + toStart + toVertical - textBounds.Location;

			// The rotation about the text's own location is applied first and the translation
			// second, so position is exactly where that location lands.
			return
				Matrix3x2.CreateRotation(direction.Radian(), textBounds.Location) * // 回転
				Matrix3x2.CreateTranslation(position); // 平行移動
		}

		protected override Rect DoGetBounds()
		{
			return Arrow.Bounds.Union(TextShape.Bounds);
		} 

		protected override bool DoContains(Vector2 point)
		{
			return Arrow.Contains(point) || TextShape.Contains(point);
		}


	}
}
