// Stand-in for the Android host: Android.Graphics.Paint, the style and colour of drawing, held as a SkiaSharp SKPaint.
using SkiaSharp;

namespace Android.Graphics
{
    public class Paint : Java.Lang.Object
    {
        internal readonly SKPaint SK = new SKPaint { TextSize = 12 };

        private Style style = Style.Fill;
        private Align textAlign = Align.Left;
        private Cap strokeCap = Cap.Butt;
        private Typeface typeface;
        private PathEffect pathEffect;
        private Shader shader;
        private ColorFilter colorFilter;

        public Paint() { }

        public Paint(Paint paint) { Set(paint); }

        public virtual void Set(Paint src)
        {
            Reset();
            Color = src.Color;
            AntiAlias = src.AntiAlias;
            StrokeWidth = src.StrokeWidth;
            TextSize = src.TextSize;
            FakeBoldText = src.FakeBoldText;
            TextAlign = src.TextAlign;
            StrokeCap = src.StrokeCap;
            SetStyle(src.style);
            SetTypeface(src.typeface);
            SetPathEffect(src.pathEffect);
            SetShader(src.shader);
            SetColorFilter(src.colorFilter);
        }

        public virtual void Reset()
        {
            SK.Reset();
            SK.TextSize = 12;
            style = Style.Fill;
            textAlign = Align.Left;
            strokeCap = Cap.Butt;
            typeface = null;
            pathEffect = null;
            shader = null;
            colorFilter = null;
        }

        public Color Color
        {
            get => new Color((int)(uint)SK.Color);
            set => SK.Color = value.ToSK();
        }

        public int Alpha
        {
            get => SK.Color.Alpha;
            set => SK.Color = SK.Color.WithAlpha((byte)System.Math.Clamp(value, 0, 255));
        }

        public bool AntiAlias
        {
            get => SK.IsAntialias;
            set => SK.IsAntialias = value;
        }

        public float StrokeWidth
        {
            get => SK.StrokeWidth;
            set => SK.StrokeWidth = value;
        }

        public float TextSize
        {
            get => SK.TextSize;
            set => SK.TextSize = value;
        }

        public bool FakeBoldText
        {
            get => SK.FakeBoldText;
            set => SK.FakeBoldText = value;
        }

        public Align TextAlign
        {
            get => textAlign;
            set
            {
                // A null align becomes Left here, where Android throws a NullPointerException.
                textAlign = value ?? Align.Left;
                SK.TextAlign = textAlign == Align.Center ? SKTextAlign.Center : SKTextAlign.Left;
            }
        }

        public Cap StrokeCap
        {
            get => strokeCap;
            set
            {
                // A null cap becomes Butt here, where Android throws a NullPointerException.
                strokeCap = value ?? Cap.Butt;
                SK.StrokeCap = strokeCap == Cap.Round ? SKStrokeCap.Round : SKStrokeCap.Butt;
            }
        }

        public void SetStyle(Style value)
        {
            // A null style becomes Fill here, where Android throws a NullPointerException.
            style = value ?? Style.Fill;
            SK.Style = style == Style.Stroke ? SKPaintStyle.Stroke : SKPaintStyle.Fill;
        }

        public Typeface SetTypeface(Typeface value)
        {
            typeface = value;
            SK.Typeface = value?.SK;
            return value;
        }

        public PathEffect SetPathEffect(PathEffect effect)
        {
            pathEffect = effect;
            SK.PathEffect = effect?.SK;
            return effect;
        }

        public Shader SetShader(Shader value)
        {
            shader = value;
            SK.Shader = value?.SK;
            return value;
        }

        public ColorFilter SetColorFilter(ColorFilter filter)
        {
            colorFilter = filter;
            SK.ColorFilter = filter?.SK;
            return filter;
        }

        /// <summary>
        /// Null text measures 0 here, where Android throws IllegalArgumentException.
        /// </summary>
        public float MeasureText(string text) => string.IsNullOrEmpty(text) ? 0 : SK.MeasureText(text);

        public void GetTextBounds(string text, int start, int end, Rect bounds)
        {
            var b = SKRect.Empty;
            // A start or end out of range throws ArgumentOutOfRangeException from Substring here,
            // where Android throws IndexOutOfBoundsException.
            SK.MeasureText(text.Substring(start, end - start), ref b);
            // Bounds are measured from the left edge of the text whatever the alignment, as Android does.
            float shift = textAlign == Align.Center ? SK.MeasureText(text.Substring(start, end - start)) / 2 : 0;
            bounds.Set((int)System.Math.Floor(b.Left + shift), (int)System.Math.Floor(b.Top),
                (int)System.Math.Ceiling(b.Right + shift), (int)System.Math.Ceiling(b.Bottom));
        }

        public FontMetrics GetFontMetrics()
        {
            SK.GetFontMetrics(out var m);
            return new FontMetrics { Top = m.Top, Ascent = m.Ascent, Descent = m.Descent, Bottom = m.Bottom, Leading = m.Leading };
        }

        public class FontMetrics : Java.Lang.Object
        {
            public float Top;
            public float Ascent;
            public float Descent;
            public float Bottom;
            public float Leading;
        }

        public sealed class Style : Java.Lang.Object
        {
            private Style() { }

            public static readonly Style Fill = new Style();
            public static readonly Style Stroke = new Style();
        }

        public sealed class Align : Java.Lang.Object
        {
            private Align() { }

            public static readonly Align Left = new Align();
            public static readonly Align Center = new Align();
        }

        public sealed class Cap : Java.Lang.Object
        {
            private Cap() { }

            public static readonly Cap Butt = new Cap();
            public static readonly Cap Round = new Cap();
        }
    }
}
