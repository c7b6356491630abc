// Stand-in for the Android host: Resources, the app's strings, colours, dimensions and arrays read from
// app/Resources/values at run time (ResourceTable), with the stand-in phone's screen and configuration.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Util;

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        private static Resources system;

        public static Resources System => system ??= new Resources();

        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();

        public Configuration Configuration { get; } = new Configuration();

        public Theme NewTheme() => new Theme(this);

        public string GetString(int id)
        {
            if (Android.Resource.Values.TryGetValue(id, out var framework)) return framework;
            var e = Element(id, "string");
            if (e.Name.LocalName == "plurals") return ResourceTable.Text(e.Elements().Last());
            return ResourceTable.Text(e);
        }

        public string GetString(int id, params object[] formatArgs) => Java.Lang.String.Format(GetString(id), formatArgs);

        public string[] GetStringArray(int id) => Element(id, "array").Elements().Select(i => Resolve(ResourceTable.Text(i))).ToArray();

        public TypedArray ObtainTypedArray(int id) => new TypedArray(this, Element(id, "array").Elements().Select(i => ResourceTable.Text(i)).ToArray());

        public Android.Graphics.Color GetColor(int id) => new Android.Graphics.Color(ColorOf(id));

        public float GetDimension(int id) => Dimension(Resolve(ResourceTable.Text(Element(id, "dimen"))));

        public int GetDimensionPixelSize(int id)
        {
            float f = GetDimension(id);
            int px = (int)(f + 0.5f);
            // Negative sizes round toward zero here, because 0.5 is added before truncating: -1.7
            // gives -1. Android rounds half away from zero and gives -2.
            return px != 0 || f == 0 ? px : (f > 0 ? 1 : -1);
        }

        public int GetDimensionPixelOffset(int id) => (int)GetDimension(id);

        /// <summary>
        /// Only colour resources become a drawable in this stub. Any other id gives a transparent
        /// ColorDrawable, where Android loads the image or drawable XML.
        /// </summary>
        public Android.Graphics.Drawables.Drawable GetDrawable(int id) => DrawableOf(id);

        /// <summary>A value as written in a layout or in values/: "@type/name" references are followed to their text.</summary>
        public string Resolve(string value)
        {
            for (int depth = 0; value != null && value.StartsWith("@") && !value.StartsWith("@+") && depth < 10; depth++)
            {
                int id = ResourceTable.IdOfReference(value);
                if (id == 0) return value;
                if (Android.Resource.Values.TryGetValue(id, out var framework)) return framework;
                var e = ResourceTable.Value(id);
                if (e == null) return value;
                value = ResourceTable.Text(e);
            }
            if (value != null && value.StartsWith("?")) return null;
            return value;
        }

        /// <summary>A dimension as written ("16dp", "14sp", "2px", "@dimen/x") in pixels.</summary>
        public float Dimension(string text)
        {
            text = Resolve(text)?.Trim();
            if (string.IsNullOrEmpty(text)) return 0;
            string[] units = { "dip", "dp", "sp", "px", "pt", "in", "mm" };
            foreach (var unit in units)
            {
                if (!text.EndsWith(unit)) continue;
                float v = float.Parse(text.Substring(0, text.Length - unit.Length), CultureInfo.InvariantCulture);
                var type = unit == "dp" || unit == "dip" ? ComplexUnitType.Dip : unit == "sp" ? ComplexUnitType.Sp : unit == "pt" ? ComplexUnitType.Pt
                    : unit == "in" ? ComplexUnitType.In : unit == "mm" ? ComplexUnitType.Mm : ComplexUnitType.Px;
                return TypedValue.ApplyDimension(type, v, DisplayMetrics);
            }
            return float.Parse(text, CultureInfo.InvariantCulture);
        }

        /// <summary>A colour as written ("#RGB", "#ARGB", "#RRGGBB", "#AARRGGBB", "@color/x") as ARGB.</summary>
        public int Color(string text)
        {
            text = Resolve(text)?.Trim();
            if (string.IsNullOrEmpty(text) || text[0] != '#') return 0;
            string hex = text.Substring(1);
            if (hex.Length == 3 || hex.Length == 4) hex = string.Concat(hex.Select(c => new string(c, 2)));
            uint v = Convert.ToUInt32(hex, 16);
            if (hex.Length == 6) v |= 0xFF000000;
            return unchecked((int)v);
        }

        internal int ColorOf(int id)
        {
            if (Android.Resource.Values.TryGetValue(id, out var framework)) return Color(framework);
            var e = ResourceTable.Value(id);
            if (e == null)
            {
                string file = ResourceTable.File(id);
                if (file == null) throw new NotFoundException("Resource ID #0x" + id.ToString("x"));
                var item = XDocument.Load(file).Root.Elements().LastOrDefault();
                XNamespace android = "http://schemas.android.com/apk/res/android";
                return Color((string)item?.Attribute(android + "color"));
            }
            return Color(ResourceTable.Text(e));
        }

        internal Android.Graphics.Drawables.Drawable DrawableOf(int id)
        {
            var n = ResourceTable.NameOf(id);
            if (n == null) throw new NotFoundException("Resource ID #0x" + id.ToString("x"));
            if (n.Value.Type == "color") return new Android.Graphics.Drawables.ColorDrawable(GetColor(id));
            return new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.Transparent);
        }

        private static XElement Element(int id, string expected)
        {
            var e = ResourceTable.Value(id);
            if (e == null) throw new NotFoundException((expected == "string" ? "String resource" : "Resource") + " ID #0x" + id.ToString("x"));
            return e;
        }

        public class NotFoundException : Java.Lang.RuntimeException
        {
            public NotFoundException() { }

            public NotFoundException(string message) : base(message) { }
        }

        public class Theme : Java.Lang.Object
        {
            private readonly Resources resources;

            internal Theme(Resources resources) { this.resources = resources; }

            /// <summary>
            /// No theme attribute is ever resolved here, and the method always answers false.
            /// Android looks the attribute up in the theme.
            /// </summary>
            public bool ResolveAttribute(int resid, TypedValue outValue, bool resolveRefs)
            {
                if (outValue != null) { outValue.ResourceId = 0; outValue.Data = 0; }
                return false;
            }

            /// <summary>
            /// Only the values written in the attribute set are read here. The default style
            /// attribute, the default style resource and the theme are ignored, unlike Android,
            /// which falls back to them.
            /// </summary>
            public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs, int defStyleAttr, int defStyleRes) =>
                TypedArray.From(resources, set, attrs);
        }
    }

    public class Configuration : Java.Lang.Object
    {
        public Configuration() { }

        public Configuration(Configuration other)
        {
            Orientation = other.Orientation; ScreenLayout = other.ScreenLayout; Locale = other.Locale;
            ScreenWidthDp = other.ScreenWidthDp; ScreenHeightDp = other.ScreenHeightDp; SmallestScreenWidthDp = other.SmallestScreenWidthDp;
        }

        public Orientation Orientation { get; set; } = Orientation.Portrait;
        public ScreenLayout ScreenLayout { get; set; } = ScreenLayout.SizeNormal;
        public Java.Util.Locale Locale { get; set; } = Java.Util.Locale.Default;
        /// <summary>
        /// These dp sizes and portrait orientation are fixed here whatever the screen, where
        /// Android reports the device's real configuration.
        /// </summary>
        public int ScreenWidthDp { get; set; } = 540;
        public int ScreenHeightDp { get; set; } = 960;
        public int SmallestScreenWidthDp { get; set; } = 540;
    }

    public enum Orientation
    {
        Portrait = 1,
        Landscape = 2,
    }

    [Flags]
    public enum ScreenLayout
    {
        SizeNormal = 2,
        SizeLarge = 3,
        SizeMask = 15,
    }

    public class ColorStateList : Java.Lang.Object
    {
        /// <summary>
        /// The default colour here is the last one given and the states are ignored. Android takes
        /// the colour of a state set that is empty, and otherwise the first colour.
        /// </summary>
        public ColorStateList(int[][] states, int[] colors) { DefaultColor = colors.Length == 0 ? 0 : colors[colors.Length - 1]; }

        public int DefaultColor { get; }
    }

    /// <summary>Values read by index: an array resource (ObtainTypedArray) or a view's attributes (ObtainStyledAttributes).</summary>
    public class TypedArray : Java.Lang.Object
    {
        private readonly Resources resources;
        private readonly string[] items;

        internal TypedArray(Resources resources, string[] items) { this.resources = resources; this.items = items; }

        internal static TypedArray From(Resources resources, IAttributeSet set, int[] attrs)
        {
            var items = new string[attrs?.Length ?? 0];
            for (int i = 0; i < items.Length && set != null; i++)
            {
                var n = ResourceTable.NameOf(attrs[i]);
                if (n != null) items[i] = set.GetAttributeValue(null, n.Value.Name);
            }
            return new TypedArray(resources, items);
        }

        public int Length() => items.Length;

        public bool HasValue(int index) => index < items.Length && items[index] != null;

        public string GetString(int index) => HasValue(index) ? resources.Resolve(items[index]) : null;

        public Android.Graphics.Color GetColor(int index, int defValue) => new Android.Graphics.Color(HasValue(index) ? resources.Color(items[index]) : defValue);

        public void Recycle() { }
    }

    /// <summary>The app's assets: files under app/Assets.</summary>
    public class AssetManager : Java.Lang.Object
    {
        public Stream Open(string fileName) => global::System.IO.File.OpenRead(Path.Combine(ResourceTable.AssetsDirectory, fileName));

        public string[] List(string path)
        {
            string dir = Path.Combine(ResourceTable.AssetsDirectory, path);
            if (!Directory.Exists(dir)) return new string[0];
            return Directory.GetFileSystemEntries(dir).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal).ToArray();
        }
    }
}
