/*
 * Builds a non-cancelable alert dialog whose view is an align-option layout bound to the align
 * option stored in default shared preferences. InitItems is called last, once the layout holds the
 * option, the preferences and the auto-close flag.
 */
using Android.Content;
using AndroidX.AppCompat.App;

using String = Gartatec.ValvoLio.Resource.String;
using Gartatec.Fep.Preferences;

namespace Gartatec.Fep.Dialogs
{
    public class AlignOptionDialogBuilder : AlertDialog.Builder
    {
        public AlignOptionDialogBuilder(
            Context context,
            bool canAutoClose = true)
            : base(context)
        {
            SetTitle(String.align_option);
            SetCancelable(false);

            var preferences = context.GetDefaultSharedPreferences();
            var alignOption = preferences.GetAlignOption();

            var layout = new AlignOptionLayout(context);
            layout.CanClose = canAutoClose;
            layout.DataContext = alignOption;
            layout.SharedPreferences = preferences;
            layout.InitItems();

            SetView(layout);
        }
    }
}
