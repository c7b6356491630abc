// Stand-in for the Android host: Java.Lang.String and ICharSequence (text handed to and from views), and
// Java's String.format, which string resources with format arguments follow (%1$s, %d, %.2f ...).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Java.Lang
{
    public interface ICharSequence : IEnumerable<char>, Android.Runtime.IJavaObject
    {

        int Length();

        string ToString();
    }

    public sealed class String : Object, ICharSequence, System.IComparable
    {
        private readonly string value;

        public String() { value = ""; }

        public String(string value) { this.value = value ?? ""; }

        public String(char[] value) { this.value = new string(value); }

        public int Length() => value.Length;

        /// <summary>
        /// A null argument gives a positive number, where Java's compareTo throws
        /// NullPointerException.
        /// </summary>
        public int CompareTo(object obj) => string.CompareOrdinal(value, obj?.ToString());

        public override string ToString() => value;

        public override bool Equals(object obj) => obj is String s && s.value == value;

        public override int GetHashCode() => value.GetHashCode();

        public IEnumerator<char> GetEnumerator() => value.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => value.GetEnumerator();

        public static explicit operator string(String s) => s?.value;

        /// <summary>Java's String.format: %[index$][flags][width][.precision]conversion.</summary>
        public static string Format(string format, params object[] args)
        {
            if (format == null) return null;
            args ??= new object[0];
            var sb = new System.Text.StringBuilder();
            int next = 0;
            for (int i = 0; i < format.Length; i++)
            {
                char c = format[i];
                if (c != '%' || i + 1 >= format.Length) { sb.Append(c); continue; }
                int j = i + 1;
                int start = j;
                while (j < format.Length && char.IsDigit(format[j])) j++;
                int index = -1;
                if (j < format.Length && format[j] == '$' && j > start) { index = int.Parse(format.Substring(start, j - start)) - 1; j++; }
                else j = start;
                string flags = "";
                while (j < format.Length && "-#+ 0,(".IndexOf(format[j]) >= 0) flags += format[j++];
                int width = 0;
                while (j < format.Length && char.IsDigit(format[j])) width = width * 10 + (format[j++] - '0');
                int precision = -1;
                if (j < format.Length && format[j] == '.')
                {
                    j++;
                    precision = 0;
                    while (j < format.Length && char.IsDigit(format[j])) precision = precision * 10 + (format[j++] - '0');
                }
                if (j >= format.Length) { sb.Append(format, i, format.Length - i); break; }
                char conv = format[j];
                i = j;
                if (conv == '%') { sb.Append('%'); continue; }
                if (conv == 'n') { sb.Append('\n'); continue; }
                // A missing argument becomes null, so %s prints "null" and %d prints 0, where Java
                // throws MissingFormatArgumentException.
                object arg = index >= 0 ? (index < args.Length ? args[index] : null) : (next < args.Length ? args[next++] : null);
                string text = Convert(char.ToLowerInvariant(conv), arg, flags, precision);
                if (char.IsUpper(conv)) text = text.ToUpperInvariant();
                if (text.Length < width) text = flags.Contains("-") ? text.PadRight(width) : flags.Contains("0") ? ZeroPad(text, width) : text.PadLeft(width);
                sb.Append(text);
            }
            return sb.ToString();
        }

        private static string ZeroPad(string text, int width)
        {
            bool negative = text.StartsWith("-");
            string digits = negative ? text.Substring(1) : text;
            return (negative ? "-" : "") + digits.PadLeft(width - (negative ? 1 : 0), '0');
        }

        private static string Convert(char conv, object arg, string flags, int precision)
        {
            var culture = CultureInfo.CurrentCulture;
            switch (conv)
            {
                case 'd':
                {
                    long v = System.Convert.ToInt64(Unwrap(arg), culture);
                    string s = flags.Contains(",") ? v.ToString("N0", culture) : v.ToString(culture);
                    return flags.Contains("+") && v >= 0 ? "+" + s : s;
                }
                case 'f':
                case 'e':
                case 'g':
                {
                    double v = System.Convert.ToDouble(Unwrap(arg), culture);
                    int p = precision < 0 ? 6 : precision;
                    // %g is formatted like %f with p decimals, while Java's %g takes p as
                    // significant digits and may switch to scientific notation.
                    string s = conv == 'e' ? v.ToString((p == 0 ? "0" : "0." + new string('0', p)) + "e+00", culture)
                        : v.ToString((flags.Contains(",") ? "N" : "F") + p, culture);
                    return flags.Contains("+") && v >= 0 ? "+" + s : s;
                }
                case 'x':
                    // The value is widened to long first, so a negative int gives sixteen digits
                    // (-1 → ffffffffffffffff) where Java prints ffffffff.
                    return System.Convert.ToInt64(Unwrap(arg), culture).ToString("x");
                case 'o':
                    return System.Convert.ToString(System.Convert.ToInt64(Unwrap(arg), culture), 8);
                case 'c':
                    return Unwrap(arg) is int code ? ((char)code).ToString() : arg?.ToString() ?? "null";
                case 'b':
                    return arg == null ? "false" : Unwrap(arg) is bool b ? (b ? "true" : "false") : "true";
                // An unknown conversion letter falls through to %s, where Java throws
                // UnknownFormatConversionException.
                default:
                {
                    string s = arg == null ? "null" : arg is bool bv ? (bv ? "true" : "false") : arg is IFormattable f ? f.ToString(null, culture) : arg.ToString();
                    return precision >= 0 && s.Length > precision ? s.Substring(0, precision) : s;
                }
            }
        }

        private static object Unwrap(object arg) => arg is Object o && !(arg is String) ? (object)o.ToString() : arg is String js ? js.ToString() : arg;
    }
}
