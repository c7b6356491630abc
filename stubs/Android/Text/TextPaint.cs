// Stand-in for the Android host: TextPaint and the text layouts (StaticLayout) that break text into
// lines by the paint's measure and draw them on a canvas line by line.
using System;
using System.Collections.Generic;
using Android.Graphics;

namespace Android.Text
{
    public class TextPaint : Paint
    {
        public TextPaint() { }

        public TextPaint(Paint p) : base(p) { }
    }

    public abstract class Layout : Java.Lang.Object
    {
        protected readonly List<string> lines = new List<string>();
        protected readonly TextPaint paint;

        protected Layout(string text, TextPaint paint, int width, Alignment align, float spacingMult, float spacingAdd)
        {
            this.paint = paint;
            Text = text ?? "";
            Width = width;
            Align = align;
            SpacingMultiplier = spacingMult;
            SpacingAdd = spacingAdd;
            Break();
        }

        public string Text { get; }

        public int Width { get; }

        public Alignment Align { get; }

        public float SpacingMultiplier { get; }

        public float SpacingAdd { get; }

        public int LineCount => lines.Count;

        /// <summary>
        /// Line height is taken as 1.17 times the text size, not from the font's metrics as on
        /// Android; text size 20, multiplier 1 and extra 0 give 23.4 pixels a line.
        /// </summary>
        private float LineHeight => (paint.TextSize * 1.17f) * SpacingMultiplier + SpacingAdd;

        public int Height => (int)Math.Ceiling(LineHeight * lines.Count);

        public int GetLineBaseline(int line) => (int)(LineHeight * line + paint.TextSize);

        public float GetLineWidth(int line) => paint.MeasureText(lines[line]);

        public float GetLineLeft(int line) => Align == Alignment.AlignCenter ? (Width - GetLineWidth(line)) / 2 : Align == Alignment.AlignOpposite ? Width - GetLineWidth(line) : 0;

        private void Break()
        {
            foreach (var paragraph in Text.Split('\n'))
            {
                string rest = paragraph;
                while (true)
                {
                    if (Width <= 0 || paint.MeasureText(rest) <= Width) { lines.Add(rest); break; }
                    int cut = rest.Length;
                    while (cut > 1 && paint.MeasureText(rest.Substring(0, cut)) > Width) cut--;
                    // Lines break only after a space, or mid-word where no space fits, unlike
                    // Android, whose line breaker also breaks at other points such as after
                    // hyphens.
                    int space = rest.LastIndexOf(' ', Math.Max(0, cut - 1));
                    if (space > 0) cut = space + 1;
                    lines.Add(rest.Substring(0, cut));
                    rest = rest.Substring(cut);
                    if (rest.Length == 0) break;
                }
            }
        }

        public void Draw(Canvas canvas)
        {
            for (int i = 0; i < lines.Count; i++)
                canvas.DrawText(lines[i].TrimEnd(), GetLineLeft(i), GetLineBaseline(i), paint);
        }

        public static float GetDesiredWidth(string source, TextPaint paint)
        {
            float max = 0;
            foreach (var line in (source ?? "").Split('\n')) max = Math.Max(max, paint.MeasureText(line));
            return max;
        }

        public sealed class Alignment : Java.Lang.Object
        {
            private readonly string name;

            private Alignment(string name) { this.name = name; }

            public static readonly Alignment AlignNormal = new Alignment("ALIGN_NORMAL");
            public static readonly Alignment AlignOpposite = new Alignment("ALIGN_OPPOSITE");
            public static readonly Alignment AlignCenter = new Alignment("ALIGN_CENTER");

            public override string ToString() => name;
        }
    }

    public class StaticLayout : Layout
    {
        /// <summary>
        /// includepad is ignored, unlike Android, which adds the font's top and bottom padding to
        /// the layout when it is true.
        /// </summary>
        public StaticLayout(string source, TextPaint paint, int width, Alignment align, float spacingmult, float spacingadd, bool includepad)
            : base(source, paint, width, align, spacingmult, spacingadd) { }

        public StaticLayout(Java.Lang.ICharSequence source, TextPaint paint, int width, Alignment align, float spacingmult, float spacingadd, bool includepad)
            : base(source?.ToString(), paint, width, align, spacingmult, spacingadd) { }

        public sealed class Builder : Java.Lang.Object
        {
            private readonly string text;
            private readonly TextPaint paint;
            private readonly int width;
            private Alignment align = Alignment.AlignNormal;
            private float mult = 1, add;

            private Builder(string text, TextPaint paint, int width) { this.text = text; this.paint = paint; this.width = width; }

            /// <summary>
            /// Build always passes includepad as false, unlike Android's builder, whose include-pad
            /// setting starts as true.
            /// </summary>
            public static Builder Obtain(string source, int start, int end, TextPaint paint, int width) => new Builder(source.Substring(start, end - start), paint, width);

            public StaticLayout Build() => new StaticLayout(text, paint, width, align, mult, add, false);
        }
    }
}

namespace Android.Text.Method
{
    public interface IMovementMethod { }

    public class LinkMovementMethod : Java.Lang.Object, IMovementMethod
    {
        public static IMovementMethod Instance { get; } = new LinkMovementMethod();
    }

    public class ScrollingMovementMethod : Java.Lang.Object, IMovementMethod
    {
        public static IMovementMethod Instance { get; } = new ScrollingMovementMethod();
    }
}

namespace Android.Text.Style
{
    public abstract class CharacterStyle : Java.Lang.Object { }

    public abstract class ClickableSpan : CharacterStyle
    {
        public abstract void OnClick(Android.Views.View widget);
    }

    public class ForegroundColorSpan : CharacterStyle
    {
        public ForegroundColorSpan(Color color) { ForegroundColor = color.ToArgb(); }

        public int ForegroundColor { get; }
    }

    public class BackgroundColorSpan : CharacterStyle
    {
        public BackgroundColorSpan(Color color) { BackgroundColor = color.ToArgb(); }

        public int BackgroundColor { get; }
    }

    public class StyleSpan : CharacterStyle
    {
        public StyleSpan(TypefaceStyle style) { Style = style; }

        public TypefaceStyle Style { get; }
    }

    public class RelativeSizeSpan : CharacterStyle
    {
        public RelativeSizeSpan(float proportion) { SizeChange = proportion; }

        public float SizeChange { get; }
    }

    public class AbsoluteSizeSpan : CharacterStyle
    {
        /// <summary>
        /// dip is ignored here, while Android keeps it as the Dip property.
        /// </summary>
        public AbsoluteSizeSpan(int size, bool dip) { Size = size; }

        public int Size { get; }
    }

    public class URLSpan : ClickableSpan
    {
        public URLSpan(string url) { URL = url; }

        public string URL { get; }

        public override void OnClick(Android.Views.View widget) =>
            widget.Context.StartActivity(new Android.Content.Intent(Android.Content.Intent.ActionView, Android.Net.Uri.Parse(URL)));
    }
}
