// Stand-in for the Android host: Html.FromHtml makes styled text's plain characters from HTML (tags
// dropped, line breaks and paragraphs kept, entities decoded); ToHtml escapes.
using System.Text.RegularExpressions;

namespace Android.Text
{
    public enum FromHtmlOptions
    {
        ModeLegacy = 0,
        ModeCompact = 63,
    }

    public static class Html
    {
        public static ISpanned FromHtml(string source) => FromHtml(source, FromHtmlOptions.ModeLegacy);

        public static ISpanned FromHtml(string source, FromHtmlOptions flags)
        {
            string s = source ?? "";
            s = Regex.Replace(s, @"\s+", " ");
            s = Regex.Replace(s, @"<br\s*/?>", "\n", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"</p\s*>|</div\s*>|</h\d\s*>|</li\s*>", flags == FromHtmlOptions.ModeCompact ? "\n" : "\n\n", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"<li[^>]*>", "• ", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"<[^>]+>", "");
            s = System.Net.WebUtility.HtmlDecode(s);
            return new SpannableString(s.Trim('\n', ' '));
        }
    }
}
