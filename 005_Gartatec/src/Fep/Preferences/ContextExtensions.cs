/*
 * Lets any Android Context fetch the app's default shared preferences through PreferenceManager as
 * an extension method.
 */
#nullable enable

using Android.Content;
using Android.Preferences;

namespace Gartatec.Fep.Preferences
{
    public static class ContextExtensions
    {
        public static ISharedPreferences GetDefaultSharedPreferences(this Context context)
        {
            return PreferenceManager.GetDefaultSharedPreferences(context);
        }
    }
}
