/*
 * Hosts the system settings layout. It refreshes every item whenever the screen resumes, so the
 * rows show current values. Done saves the settings profile before returning Ok.
 */
using Android.App;
using M2;
using Gartatec.Droid.DetailItems;
using Android.Content;
using Gartatec.M2CloudClient;

namespace Gartatec.Fep.App
{
    [Activity(Label = "@string/system_settings", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class SystemSettingsActivity : DetailItemsActivity<string>
    {
        public static Intent CreateIntent(Context context)
        {
            return new Intent(context, typeof(SystemSettingsActivity));
        }

        protected override DetailItemsLayout<string> CreateEditLayout()
        {
            var layout = new SystemSettingsLayout(this);
            return layout;
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Runs on every resume, including return from another screen, so values changed
            // elsewhere appear here.
            EditLayout.RefreshAllItems();
        }

        public override void OnDoneItemSelected()
        {
            // Saving comes before SetResult and Finish, so the caller sees Ok only after the
            // profile is written.
            M2Client.Instance.ProfileMgr.SaveSettings();
            SetResult(Result.Ok);
            Finish();
        }
    }
}
