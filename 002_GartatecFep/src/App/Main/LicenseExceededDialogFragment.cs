/*
 * Shows a list dialog titled with license_exceeded_title. It offers two choices, opening license
 * management or sending a license support email, plus a close button. Each choice dismisses the
 * dialog before it acts.
 */
using Android.Content;
using Android.OS;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using Gartatec.Fep.Utils;
using System;

namespace Gartatec.Fep.App.Main
{
    public class LicenseExceededDialogFragment : DialogFragment
    {
        /// <summary>
        /// These values are row indices into the items array built in OnCreateDialog, so they must
        /// keep the same order as that array.
        /// </summary>
        private const int ACTIVATE_LICENSE = 0;
        private const int CONTACT_SUPPORT = 1;

        public static LicenseExceededDialogFragment Create()
        {
            LicenseExceededDialogFragment f = new LicenseExceededDialogFragment();
            return f;
        }

        public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            string[] items = new string[] { GetString(Resource.String.activate_license), GetString(Resource.String.contact_support) };
            AlertDialog.Builder builder = new AlertDialog.Builder(Context);
            builder.SetTitle(Resource.String.license_exceeded_title);
            builder.SetItems(items, (s, e) =>
            {
                // e.Which is the tapped row's index; an index that matches neither constant does
                // nothing.
                switch (e.Which)
                {
                    case ACTIVATE_LICENSE: StartActivateLicenseActivity(); break;
                    case CONTACT_SUPPORT: ContactSupport(); break;
                }
            });
            builder.SetNegativeButton(Resource.String.close, (s, e) => Dismiss());
            return builder.Create();
        }

        private void StartActivateLicenseActivity()
        {
            Dismiss();
            var intent = LicenseManagementActivity.CreateIntent(Context);
            StartActivity(intent);
        }

        private void ContactSupport()
        {
            Dismiss();
            ShareHelper.SendLicenseSupportEmail(Context);
        }
    }
}
