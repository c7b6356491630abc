/*
 * Defines named drawing styles (colors, stroke widths, typefaces, text sizes and an alpha) and
 * copies them into Android Paint objects before drawing. A static constructor builds six shared
 * schemes. Normal keeps the defaults, and the others override one or two properties. All six go
 * into a list, so the static label and dimension setters change every scheme together. Each
 * Set*Paint method resets the caller's Paint and applies one style, and each obsolete Get* twin
 * does the same to one shared static Paint. Union merges two schemes property by property,
 * treating any value that differs from Normal as a change.
 */
using System;
using Android.Graphics;
using Gartatec.Droid.Utils;
using Gartatec.Fep.Views;
using static System.Linq.Enumerable;
using PathEffect = Android.Graphics.PathEffect;
using PreferenceSetting = Gartatec.ValvoLio.Setting.Setting;

namespace Gartatec.Fep.Drawing
{
    /// <summary>
    /// Preference integers are cast straight to this enum, and GetFontSize maps the ordinals 0 to 4
    /// to point sizes, so reordering members changes how stored settings are read.
    /// </summary>
    public enum FontSizeOption
    {
        VerySmall,
        Small,
        Medium,
        Large,
        VeryLarge
    }

    public sealed class DrawScheme
    {
        /// <summary>
        /// Callers assign this to Paint.Alpha after a scheme setter to dim inactive items,
        /// replacing the scheme's own Alpha; it is the same on every instance.
        /// </summary>
        public readonly int DeactivateAlpha = 26; // 10%

        /// <summary>
        /// Intervals are on/off lengths: 10 drawn, then 10 skipped, and phase 0 starts on a drawn
        /// segment; SetCrosshairPaint uses this one.
        /// </summary>
        public static readonly DashPathEffect Dash10_10 = new DashPathEffect(new float[] { 10.0f, 10.0f }, 0.0f);
        /// <summary>
        /// Same on/off form: 10 drawn and 3 skipped here, 15 and 6 for seams below.
        /// </summary>
        public static readonly DashPathEffect DashImage = new DashPathEffect(new float[] { 10.0f, 3.0f }, 0.0f);
        public static readonly DashPathEffect DashSeam = new DashPathEffect(new float[] { 15.0f, 6.0f }, 0.0f);
        public static readonly float       DefaultStrokeWidth = 2.0f;

        /// <summary>
        /// One Paint shared by every obsolete Get* method of every scheme; each call resets it, so
        /// a returned Paint holds its settings only until the next Get* call on any scheme.
        /// </summary>
        private static Paint s_paint;

        /// <summary>
        /// Each instance starts from the private constructor's defaults, and its initializer
        /// overrides only the properties listed; AvailableSchemes is filled after all six exist, so
        /// the static setters reach each one.
        /// </summary>
        static DrawScheme()
        {
            Normal = new DrawScheme();
            Selected = new DrawScheme
            {
                WallFillColor = Color.Argb(255, 240, 230, 140)
            };
            PlanLocked = new DrawScheme
            {
                WallStrokeColor = Color.Red
            };
            SeamLocked = new DrawScheme
            {
                SeamStrokeColor = Color.Red
            };
            ImageLocked = new DrawScheme
            {
                ImageStrokeColor = Color.Red,
                ImageStrokeWidth = 2.0f
            };
            Printing = new DrawScheme
            {
                LabelTypeface = TypefaceUtil.GetTypeface(PreferenceSetting.LabelFontName),
                DimensionTypeface = TypefaceUtil.GetTypeface(PreferenceSetting.DimensionFontName)
            };

            AvailableSchemes = new[]
            {
                Normal, Selected, PlanLocked, SeamLocked, ImageLocked, Printing
            };

            s_paint = new Paint
            {
                AntiAlias = true
            };
        }

        /// <summary>
        /// Defaults are fully opaque, light gray walls with black outlines, blue seams and 1 px
        /// black image outlines; label and dimension fonts, sizes and colors come from the
        /// preference values read at construction. An undefined stored size still works, because
        /// GetFontSize falls back to 12.
        /// </summary>
        private DrawScheme()
        {
            _alpha = 255;
            WallFillColor = Color.LightGray;
            WallStrokeColor = Color.Black;
            SeamStrokeColor = Color.Blue;
            ImageStrokeColor = Color.Black;
            ImageStrokeWidth = 1.0f;

            LabelTypeface = TypefaceUtil.GetTypeface(PreferenceSetting.LabelFontName);
            LabelTextSize = GetFontSize((FontSizeOption)PreferenceSetting.LabelFontSize);
            LabelTextColor = PreferenceSetting.LabelFontColor;

            DimensionTypeface = TypefaceUtil.GetTypeface(PreferenceSetting.DimensionFontName);
            DimensionTextSize = GetFontSize((FontSizeOption)PreferenceSetting.DimensionFontSize);
            DimensionTextColor = PreferenceSetting.DimensionFontColor;
        }

        /// <summary>
        /// 0 to 255, copied into the paint by most Set*Paint methods; a change persists on this
        /// shared instance until RestoreAlpha or another assignment, so it affects every caller
        /// using the scheme.
        /// </summary>
        private int _alpha;
        public int Alpha
        {
            get => _alpha;
            set => _alpha = value;
        }

        public static readonly DrawScheme Normal;
        public static readonly DrawScheme Selected;
        public static readonly DrawScheme PlanLocked;
        public static readonly DrawScheme SeamLocked;
        public static readonly DrawScheme ImageLocked;
        public static readonly DrawScheme Printing;

        /// <summary>
        /// Targets of the static Set* methods; a scheme produced by Union is not in this list, so
        /// it keeps the values it had when created.
        /// </summary>
        private static readonly DrawScheme[] AvailableSchemes;

        /// <summary>
        /// Not touched by any static setter, so a change here applies to this instance only.
        /// </summary>
        public Typeface BoldTypeFace { get; set; } = Typeface.DefaultBold;
        public Color    WallFillColor { get; private set; }
        public Color    WallStrokeColor { get; private set; }
        public Color    SeamStrokeColor { get; private set; }
        public Color    ImageStrokeColor { get; private set; }
        public float    ImageStrokeWidth { get; private set; }
        /// <summary>
        /// Publicly settable per instance; changing one on a single scheme makes Union prefer that
        /// scheme's value, because it no longer equals Normal's.
        /// </summary>
        public Typeface LabelTypeface { get; set; }
        public float    LabelTextSize { get; set; }
        public Color    LabelTextColor { get; set; }
        public Typeface DimensionTypeface { get; set; }
        public float    DimensionTextSize { get; set; }
        public Color    DimensionTextColor { get; set; }

        /// <summary>
        /// Undoes any dimming by returning to fully opaque.
        /// </summary>
        public void RestoreAlpha()
        {
            _alpha = 255;
        }

        /// <summary>
        /// Reset first clears color, style, width, typeface and path effect left from an earlier
        /// use, so the result does not depend on what the paint last drew.
        /// </summary>
        public void SetDefaultPaint(Paint paint)
        {
            paint.Reset();
            paint.Alpha = _alpha;
            paint.AntiAlias = true;
        }

        [Obsolete("Use SetDefaultPaint instead")]
        public Paint GetDefaultPaint()
        {
            s_paint.Reset();
            s_paint.Alpha = _alpha;
            s_paint.AntiAlias = true;
            
            return s_paint;
        }

        /// <summary>
        /// Width follows the zoom: at scale 2.5 the line is 2.5 px, and without a coordinate it is
        /// 1 px.
        /// </summary>
        public void SetDefaultStrokePaint(Paint paint, Coordinate coordinate = null)
        {
            var scale = coordinate?.Scale ?? 1.0f;
            paint.Reset();
            paint.SetStyle(Paint.Style.Stroke);
            paint.Color = Color.Black;
            paint.StrokeWidth = scale;
            // Alpha is set after Color because assigning Color also replaces the alpha with the
            // color's own (255 for Black).
            paint.Alpha = _alpha;
            paint.AntiAlias = true;
        }

        /// <summary>
        /// Unlike SetDefaultStrokePaint, the width here is the fixed DefaultStrokeWidth of 2 and
        /// does not follow the coordinate scale.
        /// </summary>
        [Obsolete("Use SetDefaultStrokePaint instead")]
        public Paint GetDefaultStrokePaint()
        {
            s_paint.Reset();
            s_paint.SetStyle(Paint.Style.Stroke);
            s_paint.Color = Color.Black;
            s_paint.StrokeWidth = DefaultStrokeWidth;
            s_paint.Alpha = _alpha;
            s_paint.SetPathEffect(null);
            s_paint.AntiAlias = true;
            
            return s_paint;
        }

        public void SetDefaultFillPaint(Paint paint)
        {
            paint.Reset();
            paint.SetStyle(Paint.Style.Fill);
            paint.Color = Color.Black;
            paint.Alpha = _alpha;
            paint.AntiAlias = true;
        }

        [Obsolete("Use SetDefaultFillPaint instead")]
        public Paint GetDefaultFillPaint()
        {
            s_paint.Reset();
            s_paint.SetStyle(Paint.Style.Fill);
            s_paint.Color = Color.Black;
            s_paint.Alpha = _alpha;
            s_paint.AntiAlias = true;

            return s_paint;
        }

        public void SetWallFillPaint(Paint paint)
        {
            paint.Reset();
            paint.SetStyle(Paint.Style.Fill);
            paint.Color = WallFillColor;
            paint.Alpha = _alpha;
            paint.AntiAlias = true;
        }

        [Obsolete("Use SetWallFillPaint instead!")]
        public Paint GetWallFillPaint()
        {
            s_paint.Reset();
            s_paint.SetStyle(Paint.Style.Fill);
            s_paint.Color = WallFillColor;
            s_paint.Alpha = _alpha;
            s_paint.AntiAlias = true;
            
            return s_paint;
        }

        public void SetWallStrokePaint(Paint paint)
        {
            paint.Reset();
            paint.SetStyle(Paint.Style.Stroke);
            paint.Color = WallStrokeColor;
            // Wall outlines stay 1 px at every zoom; only the color varies by scheme (red in
            // PlanLocked).
            paint.StrokeWidth = 1;
            paint.Alpha = _alpha;
            paint.SetPathEffect(null);
            paint.AntiAlias = true;
        }

        [Obsolete("Use SetWallStrokePaint instead!")]
        public Paint GetWallStrokePaint()
        {
            s_paint.Reset();
            s_paint.SetStyle(Paint.Style.Stroke);
            s_paint.Color = WallStrokeColor;
            s_paint.StrokeWidth = 1;
            s_paint.Alpha = _alpha;
            s_paint.SetPathEffect(null);
            s_paint.AntiAlias = true;
            
            return s_paint;
        }

        public void SetSeamPaint(Paint paint)
        {
            paint.Reset();
            paint.SetStyle(Paint.Style.Stroke);
            paint.Color = SeamStrokeColor;
            // Seams use a fixed 2 px width, matching DefaultStrokeWidth used by the obsolete twin.
            paint.StrokeWidth = 2.0f;
            paint.Alpha = _alpha;
            paint.AntiAlias = true;
        }

        [Obsolete("Use SetSeamPaint instead!")]
        public Paint GetSeamPaint()
        {
            s_paint.Reset();
            s_paint.SetStyle(Paint.Style.Stroke);
            s_paint.Color = SeamStrokeColor;
            s_paint.StrokeWidth = DefaultStrokeWidth;
            s_paint.Alpha = _alpha;
            s_paint.AntiAlias = true;
            
            return s_paint;
        }

        public void SetLabelPaint(Paint paint)
        {
            paint.Reset();
            paint.SetStyle(Paint.Style.Fill);
            paint.TextSize = LabelTextSize;
            paint.SetTypeface(LabelTypeface);
            paint.Color = LabelTextColor;
            paint.Alpha = _alpha;
            paint.AntiAlias = true;
        }

        [Obsolete("Use SetLabelPaint instead!")]
        public Paint GetLabelPaint()
        {
            s_paint.Reset();
            s_paint.SetStyle(Paint.Style.Fill);
            s_paint.TextSize = LabelTextSize;
            s_paint.SetTypeface(LabelTypeface);
            s_paint.Color = LabelTextColor;
            s_paint.Alpha = _alpha;
            s_paint.AntiAlias = true;
            
            return s_paint;
        }

        public void SetBoldLabelPaint(Paint paint)
        {
            paint.Reset();
            paint.SetStyle(Paint.Style.Fill);
            paint.TextSize = LabelTextSize;
            // Same size and color as a normal label; only the typeface switches to BoldTypeFace.
            paint.SetTypeface(BoldTypeFace);
            paint.Color = LabelTextColor;
            paint.Alpha = _alpha;
            paint.AntiAlias = true;
        }

        [Obsolete("Use SetBoldLabelPaint instead!")]
        public Paint GetBoldLabelPaint()
        {
            s_paint.Reset();
            s_paint.SetStyle(Paint.Style.Fill);
            s_paint.TextSize = LabelTextSize;
            s_paint.SetTypeface(BoldTypeFace);
            s_paint.Color = LabelTextColor;
            s_paint.Alpha = _alpha;
            s_paint.AntiAlias = true;
            
            return s_paint;
        }

        /// <summary>
        /// Alpha is fixed at 0xcc (204, about 80%) and set after Color, so area assignment fills
        /// ignore the scheme's Alpha and are never dimmed by it.
        /// </summary>
        public void SetAreaAssignmentPaint(Paint paint)
        {
            paint.Reset();
            paint.SetStyle(Paint.Style.Fill);
            paint.Color = Color.Black;
            paint.AntiAlias = true;
            paint.Alpha = 0xcc;
        }

        /// <summary>
        /// Text size is multiplied by the zoom: a Medium size of 12 at scale 2 gives 24, and
        /// without a coordinate the size is used unchanged.
        /// </summary>
        public void SetDimensionPaint(Paint paint, Coordinate coordinate = null)
        {
            var scale = coordinate?.Scale ?? 1.0f;
            paint.Reset();
            paint.SetStyle(Paint.Style.Fill);
            paint.TextSize = DimensionTextSize * scale;
            paint.SetTypeface(DimensionTypeface);
            paint.Color = DimensionTextColor;
            paint.Alpha = _alpha;
            paint.AntiAlias = true;
        }

        [Obsolete("Use SetDimensionPaint instead!")]
        public Paint GetDimensionPaint(Coordinate coordinate = null)
        {
            var scale = coordinate?.Scale ?? 1.0f;
            s_paint.Reset();
            s_paint.SetStyle(Paint.Style.Fill);
            s_paint.TextSize = DimensionTextSize * scale;
            s_paint.SetTypeface(DimensionTypeface);
            s_paint.Color = DimensionTextColor;
            s_paint.Alpha = _alpha;
            s_paint.AntiAlias = true;
            
            return s_paint;
        }

        public void SetImageStrokePaint(Paint paint)
        {
            paint.Reset();
            paint.SetStyle(Paint.Style.Stroke);
            paint.Color = ImageStrokeColor;
            // 1 px by default and 2 px in ImageLocked.
            paint.StrokeWidth = ImageStrokeWidth;
            paint.Alpha = _alpha;
            paint.AntiAlias = true;
        }

        [Obsolete("Use SetImageStrokePaint instead!")]
        public Paint GetImageStrokePaint()
        {
            s_paint.Reset();
            s_paint.SetStyle(Paint.Style.Stroke);
            s_paint.Color = ImageStrokeColor;
            s_paint.StrokeWidth = ImageStrokeWidth;
            s_paint.Alpha = _alpha;
            s_paint.AntiAlias = true;
            
            return s_paint;
        }

        public void SetCircleFillPaint(Paint paint)
        {
            paint.Reset();
            paint.SetStyle(Paint.Style.Fill);
            paint.Color = Color.Blue;
            paint.Alpha = _alpha;
            paint.AntiAlias = true;
        }

        [Obsolete("Use SetCircleFillPaint instead!")]
        public Paint GetCircleFillPaint()
        {
            s_paint.Reset();
            s_paint.SetStyle(Paint.Style.Fill);
            s_paint.Color = Color.Blue;
            s_paint.Alpha = _alpha;
            s_paint.AntiAlias = true;
            
            return s_paint;
        }

        /// <summary>
        /// Only width, style and dash are set; color and alpha keep their Reset defaults, so the
        /// scheme's Alpha is not applied here.
        /// </summary>
        public void SetCrosshairPaint(Paint paint)
        {
            paint.Reset();
            paint.StrokeWidth = 2.0f;
            paint.SetStyle(Paint.Style.Stroke);
            paint.SetPathEffect(Dash10_10);
        }

        /// <summary>
        /// Built on the default fill paint with double width (4). Assigning Color.Blue afterwards
        /// also sets the alpha to Blue's 255, so the paint ends up opaque whatever Alpha holds.
        /// </summary>
        public void SetSelectedIAnnotationPaint(Paint paint)
        {
            SetDefaultFillPaint(paint);
            paint.StrokeWidth = DefaultStrokeWidth * 2;
            paint.Color = Color.Blue;
        }

        #region Static Methods

        /// <summary>
        /// Each static setter writes the same value into all six schemes, Normal included, so text
        /// looks the same whichever scheme is active and Union still sees these values as
        /// unchanged.
        /// </summary>
        public static void SetLabelTypeface(Typeface typeface)
        {
            foreach (DrawScheme scheme in AvailableSchemes)
            {
                scheme.LabelTypeface = typeface;
            }
        }

        public static void SetLabelTextSize(FontSizeOption fontSizeOption)
        {
            foreach (DrawScheme scheme in AvailableSchemes)
            {
                scheme.LabelTextSize = GetFontSize(fontSizeOption);
            }
        }

        public static void SetLabelTextColor(Color color)
        {
            foreach (DrawScheme scheme in AvailableSchemes)
            {
                scheme.LabelTextColor = color;
            }
        }

        public static void SetDimensionTypeface(Typeface typeface)
        {
            foreach (DrawScheme scheme in AvailableSchemes)
            {
                scheme.DimensionTypeface = typeface;
            }
        }
        public static void SetDimensionTextSize(FontSizeOption fontSizeOption)
        {
            foreach (DrawScheme scheme in AvailableSchemes)
            {
                scheme.DimensionTextSize = GetFontSize(fontSizeOption);
            }
        }

        public static void SetDimensionTextColor(Color color)
        {
            foreach (DrawScheme scheme in AvailableSchemes)
            {
                scheme.DimensionTextColor = color;
            }
        }

        /// <summary>
        /// Converts a stored integer to the enum: 0 to 4 map directly, and any other value, such as
        /// 7 or -1, gives Medium.
        /// </summary>
        public static FontSizeOption GetFontOptionFromInt(int size)
        {
            if (Enum.IsDefined(typeof(FontSizeOption), size))
            {
                return (FontSizeOption)size;
            }

            return FontSizeOption.Medium;
        }

        /// <summary>
        /// Maps an option to a point size and scales it when a coordinate is given: Large at scale
        /// 1.5 gives 16 × 1.5 = 24. Values outside the enum fall back to 12.
        /// </summary>
        public static float GetFontSize(FontSizeOption fontSizeOption, Coordinate coordinate = null)
        {
            float size;
            switch (fontSizeOption)
            {
                case FontSizeOption.VerySmall: size = 6; break;
                case FontSizeOption.Small: size = 8; break;
                case FontSizeOption.Medium: size = 12; break;
                case FontSizeOption.Large: size = 16; break;
                case FontSizeOption.VeryLarge: size = 20; break;
                default: size = 12; break;
            }

            if (coordinate != null)
            {
                size *= coordinate.Scale;
            }

            return size;
        }

        /// <summary>
        /// a | b is Union(a, b), so the left operand wins wherever it differs from Normal.
        /// </summary>
        public static DrawScheme operator |(DrawScheme scheme1, DrawScheme scheme2)
        {
            return Union(scheme1, scheme2);
        }

        /// <summary>
        /// For each public instance property with a getter and setter, Union takes scheme1's value
        /// if it differs from Normal's and scheme2's otherwise. For Selected | PlanLocked,
        /// Selected's khaki WallFillColor differs from Normal and is kept, while Selected's
        /// WallStrokeColor equals Normal's black, so PlanLocked's red is used. The result carries
        /// both changes. Values are compared with Equals on the boxed property values.
        /// </summary>
        public static DrawScheme Union(DrawScheme scheme1, DrawScheme scheme2)
        {
            if (scheme1 == null) throw new ArgumentNullException("scheme1 can't be null");
            if (scheme2 == null) throw new ArgumentNullException("scheme2 can't be null");

            DrawScheme result = new DrawScheme();
            foreach (var prop in typeof(DrawScheme).GetProperties(
                System.Reflection.BindingFlags.Instance |
                System.Reflection.BindingFlags.Public).Where(p => p.CanRead && p.CanWrite))
            {
                var value1 = prop.GetValue(scheme1);
                var value2 = prop.GetValue(scheme2);
                if (!prop.GetValue(Normal).Equals(value1))
                {
                    prop.SetValue(result, value1);
                }
                else
                {
                    prop.SetValue(result, value2);
                }
            }

            return result;
        }

        #endregion
    }
}
