/*
 * Lists the user's licenses from a view model and lets the user activate one. OnCreate wires three
 * live-data observers, builds the adapter and then attaches it to the RecyclerView. Every resume
 * or refresh tap reloads the list. Loading and activation show a progress HUD, which is dismissed
 * both by the awaiting method and by each observer. An activate tap calls the view model with
 * occupancy checking on. When the view model reports a license as occupied, the activity repeats
 * the call for that license with checking off.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;

using AndroidX.RecyclerView.Widget;

using AndroidHUD;

using Gartatec.M2CloudClient;
using Gartatec.M2CloudData;
using Gartatec.Droid.App;
using Gartatec.Droid.Dialogs;
using Gartatec.Droid.Lifecycle;
using Gartatec.Droid.Widget;

namespace Gartatec.Fep.App
{
    [Activity(Label = "LicenseManagementActivity", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class LicenseManagementActivity : BaseActivity
    {
        RecyclerView _recyclerView;

        LicenseManagementAdapter _adapter;

        LicenseManagementViewModel _viewModel;

        public static Intent CreateIntent(Context context)
        {
            return new Intent(context, typeof(LicenseManagementActivity));
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_license_management);
            SetTitle(Resource.String.license_management);

            // InitAdapter must run before InitViews, which passes _adapter to the RecyclerView.
            // The observers registered first also write to _adapter when data arrives.
            InitViewModel();
            InitAdapter();
            InitViews();
        }

        void InitViewModel()
        {
            _viewModel = this.CreateViewModel<LicenseManagementViewModel>();
            _viewModel.LdDataLoaed.Observe(this, new CustomDataObserver<List<IUserLicenseData>>((v) =>
            {
                AndHUD.Shared.Dismiss();
                // The adapter's whole list is replaced and redrawn rather than updated item by
                // item.
                _adapter.Data = v;
                _adapter.NotifyDataSetChanged();
            }));

            _viewModel.LdLicenseOccupied.Observe(this, new  CustomDataObserver<IUserLicenseData>((v) =>
            {
                AndHUD.Shared.Dismiss();
                // This is the second activation pass, with checkOccupy false, for the license the
                // view model reported as occupied.
                ActiveLicense(v, false);
            }));

            _viewModel.LdLoadFailed.Observe(this, new CustomDataObserver<string>((v) =>
            {
                AndHUD.Shared.Dismiss();
                ShowError(v);
            }));
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Reloading on every resume keeps the list current after returning from other screens.
            LoadData();
        }

        void InitViews()
        {
            _recyclerView = FindViewById<RecyclerView>(Resource.Id.recyclerView);
            _recyclerView.SetBackgroundResource(Resource.Drawable.list_background);
            _recyclerView.AddItemDecoration(new DividerItemDecoration(this, DividerItemDecoration.Vertical));
            _recyclerView.SetLayoutManager(new LinearLayoutManager(this));
            _recyclerView.SetAdapter(_adapter);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.license_management, menu);
            // Returning true directly shows the menu without consulting the base implementation.
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            int i = item.ItemId;
            if (i == Resource.Id.refresh)
            {
                LoadData();
            }
            return base.OnOptionsItemSelected(item);
        }

        void InitAdapter()
        {
            _adapter = new LicenseManagementAdapter
            {
                OnActivateClicked = (licenseData) =>
                {
                    ActiveLicense(licenseData, true);
                }
            };
        }

        void ShowError(string message)
        {
            var msgDialog = MessageDialogFragment.Create(this, GetString(Resource.String.warning), message, (d) =>
            {
                d.Dismiss();
            });
            msgDialog.Show(SupportFragmentManager, string.Empty);
        }

        /// <summary>
        /// This is async void so lifecycle and menu handlers can call it. The HUD is dismissed
        /// after the await as well as in the observers, so it closes even if no observer fires.
        /// </summary>
        async void LoadData()
        {
            AndHUD.Shared.Show(this);

            await _viewModel.LoadData();

            AndHUD.Shared.Dismiss();
        }

        /// <summary>
        /// checkOccupy is true for taps from the list and false for the repeat triggered by
        /// LdLicenseOccupied.
        /// </summary>
        async void ActiveLicense(IUserLicenseData data, bool checkOccupy)
        {
            AndHUD.Shared.Show(this);
            await _viewModel.ActiveLicense(data, checkOccupy);
            AndHUD.Shared.Dismiss();
        }

        /// <summary>
        /// Binds IUserLicenseData items to LicenseManagementHolder rows and forwards activate taps
        /// through OnActivateClicked.
        /// </summary>
        class LicenseManagementAdapter : RecyclerViewAdapter<IUserLicenseData>
        {
            public Action<IUserLicenseData> OnActivateClicked
            {
                get;
                set;
            }

            public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
            {
                // The cast relies on OnCreateViewHolder below, which creates only
                // LicenseManagementHolder instances for this adapter.
                var licenseData = GetItem(position);
                ((holder as LicenseManagementHolder)).SetData(licenseData);
            }

            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
                var itemView = BaseViewHolder.CreateView(parent, Resource.Layout.listitem_license_management);
                var holder = new LicenseManagementHolder(itemView, this);
                holder.Activate.Click += (s, e) =>
                {
                    // The position is read when the tap happens rather than captured at creation,
                    // because recycled holders are rebound to other items. The null check skips
                    // the tap when no item is found there.
                    var licenseData = GetItem(holder.AdapterPosition);
                    if (licenseData != null)
                    {
                        OnActivateClicked?.Invoke(licenseData);
                    }
                };
                return holder;
            }
        }

        class LicenseManagementHolder : BaseViewHolder
        {
            public TextView Activate
            {
                get;
                private set;
            }

            public TextView LicenseId
            {
                get;
                private set;
            }

            public TextView LicenseName
            {
                get;
                private set;
            }

            public TextView DeviceName
            {
                get;
                private set;
            }

            public TextView Expiration
            {
                get;
                private set;
            }

            public TextView Status
            {
                get;
                private set;
            }

            public LicenseManagementHolder(View itemView, IItemViewActionCallback callback) : base(itemView, callback)
            {
                Activate = itemView.FindViewById<TextView>(Resource.Id.activeTextView);
                LicenseId = itemView.FindViewById<TextView>(Resource.Id.licenseIdTextView);
                LicenseName = itemView.FindViewById<TextView>(Resource.Id.licenseNameTextView);
                DeviceName = itemView.FindViewById<TextView>(Resource.Id.deviceNameTextView);
                Expiration = itemView.FindViewById<TextView>(Resource.Id.expirationTextView);
                Status = itemView.FindViewById<TextView>(Resource.Id.statusTextView);
            }

            public void SetData(IUserLicenseData licenseData)
            {
                LicenseId.Text = licenseData.InstanceId;
                // Prefers the alias; an empty or null alias falls back to the license name.
                LicenseName.Text = !string.IsNullOrEmpty(licenseData.AliasName) ? licenseData.AliasName : licenseData.LicenseName;
                Expiration.Text = licenseData.Expiration.ToLocalTime().ToString("d");
                var date = licenseData.Expiration.Date;
                // Expiration is shown in local time but compared with today by its own Date part.
                // For example, a date of yesterday gives a negative Compare result and red text,
                // while today stays black.
                var expired = DateTime.Compare(date, DateTime.Today.Date) < 0;
                Expiration.SetTextColor(expired ? Color.Red : Color.Black);
                DeviceName.Text = licenseData.ActivedDeviceName;
                // Stays empty for inactive licenses. An active license reads the activated string,
                // with the current-device suffix appended when ActivedDeviceId matches this
                // client's DeviceId.
                string status = "";
                if (licenseData.IsActived)
                {
                    status = ItemView.Context.GetString(Resource.String.activated);
                    if (licenseData.ActivedDeviceId == M2Client.Instance.DeviceId)
                    {
                        status += " (" + ItemView.Context.GetString(Resource.String.current_device) + ")";
                    }
                }
                Status.Text = status;
                // The button is made Invisible rather than Gone, so the row keeps its layout when
                // the license is already active on this device.
                Activate.Visibility = licenseData.ActivedDeviceId == M2Client.Instance.DeviceId ? ViewStates.Invisible : ViewStates.Visible;
            }
        }
    }
}
