/*
 * Shows the system settings as an editable dialog built on SystemSettingsLayout, re-reading its
 * items on each resume and, when Done passes validation, running the base done handling and then
 * saving the profile settings.
 */
using Gartatec.Droid.DetailItems;
using AndroidX.Fragment.App;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using Android;
using static AndroidX.Core.App.ActivityCompat;
using AndroidX.AppCompat.App;
using System;
using AndroidX.Core.App;
using System.Runtime;
using Microsoft.AppCenter.Analytics;
using AndroidX.RecyclerView.Widget;
using AndroidX.DrawerLayout.Widget;
using Gartatec.M2CloudClient;
using Gartatec.Droid;



namespace Gartatec.Fep.App
{
    public class SystemSettingsDialogFragment : DetailItemsDialogFragment<string>
    {
        /// <summary>
        /// Builds the dialog for a fragment host, passing the host and the done callback to
        /// SetActions; the overload below does the same for an activity host.
        /// </summary>
        public static SystemSettingsDialogFragment Create(Fragment fragment, Action<DetailItemsDialogFragment<string>> doneAction)
        {
            var instance = new SystemSettingsDialogFragment();
            instance.SetActions(fragment, doneAction);
            return instance;
        }

        public static SystemSettingsDialogFragment Create(FragmentActivity activity, Action<DetailItemsDialogFragment<string>> doneAction)
        {
            var instance = new SystemSettingsDialogFragment();
            instance.SetActions(activity, doneAction);
            return instance;
        }

        protected override string Title => base.GetString(Resource.String.system_settings);

        protected override DetailItemsLayout<string> CreateEditLayout(string dataContext)
        {
            // The dataContext argument is not used; the layout is built from the current Context
            // alone.
            return new SystemSettingsLayout(Context);
        }

        public override void OnResume()
        {
            base.OnResume();
            // Refreshes every item on each resume, not only when the dialog is first shown.
            EditLayout.RefreshAllItems();
        }

        protected override void DoneButtonClicked(object sender, EventArgs e)
        {
            // If validation fails, neither the base done handling nor the save runs.
            if (EditLayout.Validate())
            {
                base.DoneButtonClicked(sender, e);
                // The save comes after the base handler has run.
                M2CloudClient.M2Client.Instance.ProfileMgr.SaveSettings();
            }
        }
    }
}
