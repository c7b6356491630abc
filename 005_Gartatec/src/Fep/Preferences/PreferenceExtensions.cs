/*
 * Saves and reads the AlignOption in shared preferences as one int under "align_option".
 */
#nullable enable

using Android.Content;
using Android.Preferences;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Preferences
{
    public static class PreferenceExtensions
    {
        public const string ALIGN_OPTION_KEY = "align_option";

        public static AlignOption GetAlignOption(this ISharedPreferences preference)
        {
            // When nothing has been saved, the default option's Data is read back, so the result
            // equals AlignOption.Default.
            return new AlignOption(preference.GetInt(ALIGN_OPTION_KEY, AlignOption.Default.Data));
        }

        public static void SaveAlignOption(this ISharedPreferences preference, AlignOption alignOption)
        {
            var editor = preference.Edit();
            editor.PutInt(ALIGN_OPTION_KEY, alignOption.Data);
            // Commit writes synchronously and returns only after the preference is stored.
            editor.Commit();
        }
    }
}
