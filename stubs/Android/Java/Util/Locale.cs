// Stand-in for the Android host: Java.Util.Locale over .NET's CultureInfo.
using System.Globalization;

namespace Java.Util
{
    public sealed class Locale : Java.Lang.Object
    {
        private readonly CultureInfo culture;

        public Locale(string language) : this(language, "") { }

        public Locale(string language, string country)
        {
            // Kept as given; Java lowercases the language and uppercases the country.
            Language = language ?? "";
            Country = country ?? "";
            try { culture = CultureInfo.GetCultureInfo(Country.Length > 0 ? Language + "-" + Country : Language); }
            catch (CultureNotFoundException) { culture = CultureInfo.InvariantCulture; }
        }

        private Locale(CultureInfo culture)
        {
            this.culture = culture;
            Language = culture.TwoLetterISOLanguageName == "iv" ? "en" : culture.TwoLetterISOLanguageName;
            Country = culture.Name.Contains("-") ? culture.Name.Substring(culture.Name.IndexOf('-') + 1) : "";
        }

        public static Locale Default => new Locale(CultureInfo.CurrentCulture);

        public string Language { get; }
        public string Country { get; }

        public override string ToString() => Country.Length > 0 ? Language + "_" + Country : Language;
    }
}
