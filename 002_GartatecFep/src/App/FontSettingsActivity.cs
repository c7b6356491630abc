using Android.App;
using Android.Content;
using Android.Content.PM;
using Gartatec.Droid.DetailItems;

namespace Gartatec.Fep.App
{
    /// <summary>
    /// The fonts of room labels and dimensions; each choice is stored and applied as it is made.
    /// </summary>
    [Activity(Label = "@string/label_fonts", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class FontSettingsActivity : DetailItemsActivity<string>
    {
        public static Intent CreateIntent(Context context)
        {
            return new Intent(context, typeof(FontSettingsActivity));
        }

        protected override DetailItemsLayout<string> CreateEditLayout()
        {
            return new FontSettingsLayout(this);
        }

        public override void OnDoneItemSelected()
        {
            base.OnDoneItemSelected();
            SetResult(Result.Ok);
            Finish();
        }
    }
}
