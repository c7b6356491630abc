/*
 * Dialog that collects a BySizeRoomInfo and prefills its room label from an optional default name.
 * The name travels in the fragment's Arguments bundle, and OnCreate builds a fresh data object
 * from it. The form's Disto item opens the Bluetooth device list when the account may use a laser,
 * or shows a login tip otherwise.
 */
using Android.OS;
using Gartatec.Droid.DetailItems;
using System;
using Android.Views.InputMethods;
using Android.Widget;
using Gartatec.Utilities;
using AndroidX.Fragment.App;
using Gartatec.Fep.Utils;
using Gartatec.Fep.FepModel;

namespace Gartatec.Fep.App.RoomBySize
{
    public class RoomBySizeDialogFragment : DetailItemsDialogFragment<BySizeRoomInfo>
    {
        private const string DEFAULT_NAME_KEY = "default_name";

        public static RoomBySizeDialogFragment Create(FragmentActivity activity, Action<DetailItemsDialogFragment<BySizeRoomInfo>> action, string defaultName = null)
        {
            var args = new Bundle();
            // Kept in Arguments so the value survives the system recreating the fragment.
            args.PutString(DEFAULT_NAME_KEY, defaultName);
            var dlg = new RoomBySizeDialogFragment
            {
                Arguments = args
            };
            dlg.SetActions(activity, action);
            return dlg;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Bundle.GetString with a default returns string.Empty both when the key is missing
            // and when Create stored a null name.
            var defaultName = Arguments.GetString(DEFAULT_NAME_KEY, string.Empty);
            DataContext = new BySizeRoomInfo
            {
                RoomLabel = defaultName,
            };
        }

        protected override void DoneButtonClicked(object sender, EventArgs e)
        {
            // Invalid input stops the click here, so the done action only ever receives validated
            // data.
            if (EditLayout.Validate())
                base.DoneButtonClicked(sender, e);
        }

        protected override DetailItemsLayout<BySizeRoomInfo> CreateEditLayout(BySizeRoomInfo dataContext)
        {
            return new RoomBySizeLayout(Context)
            {
                DataContext = dataContext,
                OnDistoItemClick = i =>
                {
                    StartBleActivity();
                }
            };
        }

        private void StartBleActivity()
        {
            if (M2AccountHelper.CanUseLaser())
            {
                var intent = BleDeviceListActivity.CreateIntent(Context);
                StartActivity(intent);
            }
            else
            {
                LoginHelper.ShowLoginTip(this);
            }
        }
    }
}
