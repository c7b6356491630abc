using System;

namespace Gartatec.M2CloudClient
{
    /// <summary>
    /// Looks up the display text of a string key through the function the app sets; without one,
    /// or when it has no text for the key, the key itself is shown.
    /// </summary>
    public static class Localizer
    {
        public static Func<string, string> LocalizationFunction { get; set; }

        public static string QS(string key)
        {
            Func<string, string> fun = LocalizationFunction;
            string text = fun == null ? null : fun(key);
            return text ?? key;
        }
    }
}
