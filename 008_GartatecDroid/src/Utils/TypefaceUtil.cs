/*
 * Maps a small set of names to Android typefaces and back. The name table is built on first use
 * and then reused; a missing, empty or unknown name resolves to Typeface.Default.
 */
using Android.Graphics;
using System.Collections.Generic;
using System.Linq;

namespace Gartatec.Droid.Utils
{
    public static class TypefaceUtil
    {
        private static Dictionary<string, Typeface> _dictionary;

        /// <summary>
        /// Built once and held in _dictionary; it holds the two entries "Default" and
        /// "DefaultBold".
        /// </summary>
        private static Dictionary<string, Typeface> GetTypefaceDictionary()
        {
            if (_dictionary != null)
            {
                return _dictionary;
            }
            var dictionary = new Dictionary<string, Typeface>();
            dictionary.Add("Default", Typeface.Default);
            dictionary.Add("DefaultBold", Typeface.DefaultBold);

            _dictionary = dictionary;
            return _dictionary;
        }

        public static Typeface GetTypeface(string typefaceName)
        {
            var typefaceDictionary = GetTypefaceDictionary();
            if (string.IsNullOrEmpty(typefaceName))
            {
                return Typeface.Default;
            }
            if (typefaceDictionary.TryGetValue(typefaceName, out Typeface typeface))
            {
                return typeface;
            }
            return Typeface.Default;
        }

        public static List<Typeface> GetTypefaces()
        {
            return GetTypefaceDictionary().Values.ToList();
        }

        public static string GetTypefaceName(Typeface typeface)
        {
            // Reverse lookup; a typeface not in the table gives the default pair, so the result is
            // null.
            return GetTypefaceDictionary().FirstOrDefault(p => p.Value == typeface).Key;
        }

    }
}
