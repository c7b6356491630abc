/*
 * Shows a dialog, which cannot be cancelled, that asks whether the device is a tablet or a phone.
 * Create registers a fragment result listener under a random key and stores that key in Arguments.
 * Pressing OK writes the choice to Setting.DeviceType, refreshes the M2Client application id and
 * posts a result under that key, which then runs okAction with this fragment. DeviceUnknown
 * reports whether the stored device type still has the raw value -1.
 */
using Android.OS;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using Gartatec.Droid.Dialogs;
using Gartatec.Droid.Utils;
using Gartatec.Fep.Utils;
using Gartatec.M2CloudClient;
using Gartatec.ValvoLio.Setting;
using System;

namespace Gartatec.Fep.Dialogs
{
    public class SelectDeviceTypeDialogFragment : DialogFragment
    {
        private const string REQUEST_KEY = "request_key";

        public static bool DeviceUnknown => -1 == (int)Setting.DeviceType;

        public static SelectDeviceTypeDialogFragment Create(FragmentActivity fa, Action<DialogFragment> okAction)
        {
            var f = new SelectDeviceTypeDialogFragment();
            f.SetOkAction(fa.SupportFragmentManager, fa, okAction);
            return f;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Together with SetCancelable(false) on the builder, this keeps the dialog open until
            // OK is pressed.
            Cancelable = false;
        }

        private void SetOkAction(FragmentManager fm, AndroidX.Lifecycle.ILifecycleOwner owner, Action<DialogFragment> okAction)
        {
            // A fresh UUID per dialog keeps listeners from different dialogs from answering each
            // other's results.
            string key = Java.Util.UUID.RandomUUID().ToString();

            Arguments ??= new Bundle();
            Arguments.PutString(REQUEST_KEY, key);

            // The listener is tied to the owner's lifecycle; the result bundle is ignored and only
            // the signal matters.
            fm.SetFragmentResultListener(key, owner, new FragmentResultListener((k, b) =>
            {
                okAction?.Invoke(this);
            }));
        }

        public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var items = new[] { GetString(Resource.String.device_type_pad), GetString(Resource.String.device_type_phone) };

            // Preselects the row matching DeviceUtil.IsPad; index 0 is tablet and 1 is phone,
            // following the order of items.
            int checkedItem = DeviceUtil.IsPad(Context) ? 0 : 1;
            return new AlertDialog.Builder(Context)
                    .SetCancelable(false)
                    .SetTitle(Resource.String.select_device_type)
                    .SetSingleChoiceItems(items, checkedItem, (s, e) =>
                    {
                        // The captured local is updated on each radio tap and read when OK is
                        // pressed.
                        checkedItem = e.Which;
                    })
                    .SetPositiveButton(Resource.String.dialog_bt_ok, (s, e) =>
                    {
                        Setting.DeviceType = checkedItem == 0 ? DeviceType.AndroidTablet : DeviceType.AndroidPhone;

                        // Runs after DeviceType is written, so the id is recomputed once the new
                        // setting is in place.
                        M2Client.Instance.ApplicationId = M2ClientUtil.GetApplicationId();

                        // Reads back the key that SetOkAction stored, so the result reaches the
                        // listener registered in Create.
                        string key = Arguments.GetString(REQUEST_KEY);
                        var b = new Bundle();
                        ParentFragmentManager.SetFragmentResult(key, b);
                    })
                    .Create();
        }
    }
}
