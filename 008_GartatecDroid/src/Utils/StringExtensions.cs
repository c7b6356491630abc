/*
 * Measures strings with a Paint, clears a Java StringBuilder, and performs case-insensitive
 * containment and camel-case to underscore conversion.
 */
using Android.Graphics;
using Java.Lang;
using System;
using System.Drawing;

namespace Gartatec.Droid.Utils
{
    public static class StringExtensions
    {
        public static Rect Measure(this string str, Paint paint)
        {
            var bounds = new Rect();
            paint.GetTextBounds(str, 0, str.Length, bounds);
            return bounds;
        }

        /// <summary>
        /// Splits on newlines, takes the widest MeasureText width, and adds each line's descent
        /// below the baseline plus its ink height. For example, bounds from -20 to 5 add 5 + 25 =
        /// 30 for that line.
        /// </summary>
        public static Size MeasureStrings(this string str, Paint paint)
        {
            string[] strings;
            Size size = new Size(0, 0);
            str = str.Replace("\n", "~");
            strings = str.Split('~');
            foreach (var item in strings)
            {
                Rect rect = Measure(item, paint);
                var width = paint.MeasureText(item);
                if (width > size.Width)
                    size.Width = (int)width;
                size.Height += rect.Bottom + rect.Height();
            }
            return size;
        }

        public static void Delete(this StringBuilder builder)
        {
            builder.Delete(0, builder.Length());
        }

        /// <summary>
        /// A null or empty str gives false. A null toCheck makes IndexOf throw. The default
        /// comparison ignores case under the current culture.
        /// </summary>
        public static bool ComparisonContains(this string str, string toCheck, StringComparison comparison = StringComparison.CurrentCultureIgnoreCase)
        {
            if (string.IsNullOrEmpty(str))
            {
                return false;
            }

            return str.IndexOf(toCheck, comparison) >= 0;
        }

        /// <summary>
        /// Each ASCII capital after the first character gets a leading underscore, and all capitals
        /// are lower-cased. "MyFieldName" gives "my_field_name", and "HTTPCode" gives
        /// "h_t_t_p_code".
        /// </summary>
        public static string CamelToUnderline(this string str)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < str.Length; i++)
            {
                string c = str[i].ToString();
                string prefix = i == 0 ? string.Empty : "_";
                sb.Append(System.Text.RegularExpressions.Regex.IsMatch(c, "[A-Z]") ? prefix + c.ToLower() : c);
            }

            return sb.ToString();
        }
    }
}
