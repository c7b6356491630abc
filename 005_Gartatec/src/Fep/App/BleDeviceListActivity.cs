/*
 * Shows nearby Bluetooth LE devices, lets the user connect to one or drop the current link, and
 * adds a small list dialog for picking a stairway stringer. The activity reacts to three LiveData
 * streams from its view model: scan results refill the adapter, scan state redraws the menu, and
 * connection state drives the HUD, header, toasts and rescans. Every scan passes through
 * ScanDevices, which checks location services, then runtime permissions, then the Bluetooth
 * adapter; any failed check starts a prompt whose callback calls ScanDevices again. The dialog
 * fragment gets its stairway through a view model stored in the activity's store, not through
 * fragment arguments.
 */
using System;
using System.Collections.Generic;

using AndroidHUD;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;
using AndroidX.Activity.Result;
using AndroidX.Activity.Result.Contract;
using Com.Pelvizo.Utilcode.Util;
using Gartatec.ValvoLio.App.Bluetooth;
using Gartatec.Bluetooth;
using Gartatec.Droid.Dialogs;
using Gartatec.Droid.Lifecycle;
using Gartatec.Droid.App;
using Gartatec.Droid.Firebase;
using Gartatec.Droid.Widget;
using Gartatec.Utilities;
using AndroidX.Fragment.App;
using AndroidX.Lifecycle;
using Gartatec.Fep.Model;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.App;
using Manifest = Android.Manifest;
using Resource = Gartatec.ValvoLio.Resource;
using DialogItem = Gartatec.Droid.Dialogs.DialogItem;

namespace Gartatec.Fep.App
{
    /// <summary>
    /// Orientation and screen-size changes are listed in ConfigurationChanges, so rotating does not
    /// recreate the activity; the view model observers, launchers and menu state set up in OnCreate
    /// stay in place.
    /// </summary>
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme.NoActionBar", ConfigurationChanges = global::Android.Content.PM.ConfigChanges.Orientation | global::Android.Content.PM.ConfigChanges.ScreenSize)]
    public class BleDeviceListActivity : AppCompatActivity
    {
        /// <summary>
        /// Only the Android 12+ path uses this request code with ActivityCompat.RequestPermissions;
        /// the older single-permission path goes through _requestPermissionLauncher and never
        /// reaches OnRequestPermissionsResult.
        /// </summary>
        private const int PERMISSION_REQUEST = 1;

        /// <summary>
        /// Holds the scan results, connection state and current device. Every observer and menu
        /// callback reads its state from here, not from the LiveData payload.
        /// </summary>
        private BleDeviceListViewModel _viewModel;

        private BleDeviceRecyclerViewAdatper _adapter;
        private RecyclerView _recyclerView;
        private TextView _headerTextView;

        /// <summary>
        /// Both launchers are registered in OnCreate because AndroidX only accepts
        /// RegisterForActivityResult before the activity reaches STARTED.
        /// </summary>
        ActivityResultLauncher _requestPermissionLauncher;
        ActivityResultLauncher _enableBluetoothLauncher;

        public static Intent CreateIntent(Context context)
        {
            Intent intent = new Intent(context, typeof(BleDeviceListActivity));
            return intent;
        }
        
        protected override void OnCreate(Bundle? savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Observers are attached before the views exist. This works because LiveData delivers
            // values only once the lifecycle is at least STARTED, which is after OnCreate has
            // finished InitViews.
            InitViewModel();
            InitViews();
            InitLauncher();
        }

        private void InitViewModel()
        {
            _viewModel = BleDeviceListViewModel.CreateViewModel(this, this);
            // The emitted value is ignored. The whole AvailableDevices list is swapped in and the
            // adapter fully rebinds on every scan update.
            _viewModel.LdScanDevices.Observe(this, new CustomObserver(v =>
            {
                _adapter.Data = _viewModel.AvailableDevices;
                _adapter.NotifyDataSetChanged();
            }));
            
            // A Connected state closes the screen only when ClickToConnect is set. Disconnected,
            // Failed, Timeout and None all go back to ScanDevices, which runs its permission and
            // Bluetooth checks again and may prompt the user again.
            _viewModel.LdConnectState.Observe(this, new CustomObserver(v => {
                var state = _viewModel.ConnectionState;

                InvalidateOptionsMenu();
                UpdateConnectingDialog(state);
                InvalidateHeaderView(state);
                switch (state)
                {
                    case ConnectionState.Connected:
                        if (_viewModel.ClickToConnect)
                        {
                            ToastUtils.ShowShort(Resource.String.connection_succeeded);
                            Finish();
                        }
                        break;
                    case ConnectionState.Disconnected:
                        SoundHelper.DisconnectedSound(this);
                        ScanDevices();
                        break;
                    case ConnectionState.Failed:
                        ToastUtils.ShowLong(Resource.String.connection_failed);
                        ScanDevices();
                        break;
                    case ConnectionState.Timeout:
                        ToastUtils.ShowLong(Resource.String.connection_timeout);
                        ScanDevices();
                        break;
                    case ConnectionState.None:
                        ScanDevices();
                        break;
                    default:
                        break;
                }
            }));
            
            // A scan start or stop only needs the menu redrawn, and OnPrepareOptionsMenu reads
            // IsScaning itself.
            _viewModel.LdScanState.Observe(this, new CustomObserver(v => {
            
                var state = _viewModel.ConnectionState;
                var isScaning = _viewModel.IsScaning;

                InvalidateOptionsMenu();
            }));
        }

        private void UpdateConnectingDialog(ConnectionState state)
        {
            // The masked HUD blocks the screen only while Connecting. Every other state dismisses
            // it, so any move out of Connecting closes it.
            if (ConnectionState.Connecting == state)
            {
                AndHUD.Shared.Show(this, GetString(Resource.String.connecting_device), -1, MaskType.Black);
            }
            else
            {
                AndHUD.Shared.Dismiss(null);
            }
        }

        private void InitViews()
        {
            SetContentView(Resource.Layout.activity_disto_list);
            SetTitle(Resource.String.devices);

            var my_toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.my_awesome_toolbar);
            this.SetSupportActionBar(my_toolbar);
            this.SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            
            _adapter = new BleDeviceRecyclerViewAdatper();
            // The adapter reports a position, and ConnectDevice turns it back into the BleDevice
            // through the adapter.
            _adapter.ItemClicked += (s, e) =>
            {
                this.LogClickEvent("ble_device_list");

                ConnectDevice(e.Position);
            };
            
            _recyclerView = FindViewById<RecyclerView>(Resource.Id.recyclerView);
            _recyclerView.SetLayoutManager(new LinearLayoutManager(this));
            _recyclerView.AddItemDecoration(new DividerItemDecoration(this, DividerItemDecoration.Vertical));
            _recyclerView.SetAdapter(_adapter);
            
            _headerTextView = FindViewById<TextView>(Resource.Id.listHeaderText);
            // The header is shown only in Connected or Reconnecting (see InvalidateHeaderView), so
            // the else branch acts as the cancel control for a reconnect in progress.
            _headerTextView.Click += (s, e) =>
            {
                if (ConnectionState.Connected == _viewModel.ConnectionState)
                {
                    this.LogClickEvent("disconnect_button");

                    ConfirmToDisconnect();
                }
                else
                {
                    this.LogClickEvent("cancel_reconnect_button");

                    _viewModel.CancelReconnect();
                }
            };
        }

        private void InitLauncher()
        {
            // RequestPermission returns a boxed Java boolean, which is cast before testing. A
            // denial does nothing, so no scan starts and no message is shown.
            _requestPermissionLauncher = RegisterForActivityResult(new ActivityResultContracts.RequestPermission(), new ActivityResultCallback((permission) =>
            {
                if ((bool)permission)
                {
                    ScanDevices();
                }
            }));
            
            // Starts a scan only when the user accepts the system enable-Bluetooth prompt. A
            // cancel leaves the list idle until the scan menu item is used.
            _enableBluetoothLauncher = RegisterForActivityResult(new ActivityResultContracts.StartActivityForResult(), new ActivityResultCallback<ActivityResult>((result) =>
            {
                if ((int)Result.Ok == result.ResultCode)
                {
                    ScanDevices();
                }
            })); 
        }

        private void ConnectDevice(int position)
        {
            BleDevice device = _adapter.GetItem(position);
            // Passes the device at the tapped row to the view model. The connection result arrives
            // later through LdConnectState.
            _viewModel.ConnectDevice(device, 8000);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.ble_device_scan_state, menu);

            return true;
        }

        /// <summary>
        /// While a connection is connected, connecting or reconnecting, all three scan items are
        /// hidden. Otherwise the scan state decides: while scanning, stop and a spinning refresh
        /// show; while idle, only scan shows.
        /// </summary>
        public override bool OnPrepareOptionsMenu(IMenu menu)
        {
            var menuScaning = menu.FindItem(Resource.Id.menu_scan);
            var menuStop = menu.FindItem(Resource.Id.menu_stop);
            var menuRefresh = menu.FindItem(Resource.Id.menu_refresh);
            var connectionState = _viewModel.ConnectionState;

            if (ConnectionState.Connected == connectionState ||
                ConnectionState.Connecting == connectionState ||
                ConnectionState.Reconnecting == connectionState
                )
            {
                menuStop.SetVisible(false);
                menuScaning.SetVisible(false);
                menuRefresh.SetVisible(false);
                return true;
            }
            else if (_viewModel.IsScaning)
            {
                menuStop.SetVisible(true);
                menuScaning.SetVisible(false);
                menuRefresh.SetVisible(true);
                // Puts a progress layout in the refresh item's action slot so it acts as a busy
                // spinner.
                menuRefresh.SetActionView(Resource.Layout.layout_progress);
            }
            else
            {
                menuStop.SetVisible(false);
                menuScaning.SetVisible(true);
                menuRefresh.SetVisible(false);
                // Clears the spinner so a hidden refresh item does not keep the progress view for
                // the next time it is shown.
                menuRefresh.SetActionView(null);
            }
            return true;
        }
        
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.menu_stop)
            {
                this.LogClickEvent("stop_scan_menu");

                _viewModel.StopScan();
            }
            else if (item.ItemId == Resource.Id.menu_scan)
            {
                this.LogClickEvent("start_scan_menu");

                ScanDevices();
            }
            else if (item.ItemId == Resource.Id.menu_help)
            {
                this.LogClickEvent("help_menu");

                ShowHelp();
            }
            else if (item.ItemId == global::Android.Resource.Id.Home)
            {
                Finish();
            }

            // Returns true for every item, including ids not matched above.
            return true;
        }
        
        /// <summary>
        /// Only handles the Android 12+ batch request. If any permission is denied, nothing
        /// happens. If grantResults is empty, the flag stays true and ScanDevices runs, where its
        /// own checks decide again.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            if (requestCode == PERMISSION_REQUEST)
            {
                bool allPermissionsGranted = true;
                foreach (var grantResult in grantResults)
                {
                    if (grantResult != Permission.Granted)
                    {
                        allPermissionsGranted = false;
                    }
                }
               
                if (allPermissionsGranted)
                {
                    ScanDevices();
                }
            }
        }

        /// <summary>
        /// The checks run in this order: location services, then permissions, then Bluetooth. Each
        /// one stops the scan and opens its own prompt, so a scan needs every check to pass in the
        /// same call.
        /// </summary>
        private void ScanDevices()
        {
            if (!CheckScanPermission())
            {
                 return;
            }
            
            if (!CheckBluetoothEnable())
            {
                 return;
            }

            _viewModel.StartScan();
        }

        /// <summary>
        /// A location service must be on before permissions are checked at all. Declining the
        /// location dialog finishes the activity.
        /// </summary>
        private bool CheckScanPermission()
        {
            if (!IsGpsEnabled())
            {
                ConfirmToOpenGpsSettings();
                return false;
            }

            // SdkInt above R (API 30) means API 31 or later, where Bluetooth permissions are
            // separate from location.
            if ((int)Build.VERSION.SdkInt > (int)BuildVersionCodes.R)
            {
                return CheckScanPermissionAfterAndroid12();
            }
            else
            {
                return CheckScanPermissionBeforeAndroid12();
            }
        }
       
        private bool CheckScanPermissionBeforeAndroid12()
        {
            // For example, API 29 or 30 asks for fine location and API 28 or lower asks for coarse
            // location.
            var permission = (int)Build.VERSION.SdkInt > (int)BuildVersionCodes.P ?
                Manifest.Permission.AccessFineLocation :
                Manifest.Permission.AccessCoarseLocation;

            var scanPermission = ContextCompat.CheckSelfPermission(this, permission);
            if (scanPermission == Permission.Granted)
            {
                return true;
            }
            else
            {
                // When Android says a rationale is due, the explanation dialog is shown first. The
                // permission is requested only from its confirm button.
                if (ActivityCompat.ShouldShowRequestPermissionRationale(this, permission))
                {
                    MessageDialogFragment.Create(this,
                                                    null,
                                                    GetString(Resource.String.bluettooth_scan_permission),
                                                    (d) =>
                                                    {
                                                        d.Dismiss();
                                                        _requestPermissionLauncher.Launch(permission);
                                                    },
                                                    true).Show(SupportFragmentManager, string.Empty);
                }
                else
                {
                    _requestPermissionLauncher.Launch(permission);
                }
            }
            
            // Also returned after a request is launched; the launcher callback starts the scan if
            // the permission is granted.
            return false;
        }

        private bool CheckScanPermissionAfterAndroid12()
        {
            // All five permissions must be granted. Any missing one triggers a request for the
            // whole list.
            var permissions = new List<string>
            {
                Manifest.Permission.BluetoothConnect,
                Manifest.Permission.Bluetooth,
                Manifest.Permission.BluetoothAdmin,
                Manifest.Permission.AccessFineLocation,
                Manifest.Permission.BluetoothScan,
            };

            bool allPermissionGranted = true;
            foreach (var permission in permissions)
            {
                if(ContextCompat.CheckSelfPermission(this, permission) != Permission.Granted)
                {
                    allPermissionGranted = false;
                }
            }

            if (allPermissionGranted)
            {
                return true;
            }

            // Only the first entry decides whether the explanation dialog is shown first.
            if (ActivityCompat.ShouldShowRequestPermissionRationale(this, permissions[0]))
            {
                MessageDialogFragment.Create(this,
                                            null,
                                            GetString(Resource.String.bluettooth_scan_permission),
                                            (d) =>
                                            {
                                                d.Dismiss();
                                                ActivityCompat.RequestPermissions(this, permissions.ToArray(), PERMISSION_REQUEST);
                                            },
                                            true).Show(SupportFragmentManager, string.Empty);
            }
            else
            {
                ActivityCompat.RequestPermissions(this, permissions.ToArray(), PERMISSION_REQUEST);
            }
            return false;
        }

        private bool CheckBluetoothEnable()
        {            
            // Reads adapter state from the view model. When Bluetooth is off, the system enable
            // prompt is launched and its result comes back through _enableBluetoothLauncher.
            if (_viewModel.BluetoothEnable)
            {
                return true;
            }

            var enableBtIntent = new Intent(Android.Bluetooth.BluetoothAdapter.ActionRequestEnable);
            _enableBluetoothLauncher.Launch(enableBtIntent);
            return false;
        }

        /// <summary>
        /// The header shows only for Connected and Reconnecting, both of which format
        /// CurrentDevice.DisplayName into the text; all other states hide it.
        /// </summary>
        private void InvalidateHeaderView(ConnectionState state)
        {
            switch (state)
            {
                case ConnectionState.Connected:
                    _headerTextView.Text = GetString(Resource.String.bluetooth_conntected_to, _viewModel.CurrentDevice.DisplayName);
                    _headerTextView.Visibility = ViewStates.Visible;
                    break;
                case ConnectionState.Reconnecting:
                    _headerTextView.Text = GetString(Resource.String.bluetooth_reconnecting, _viewModel.CurrentDevice.DisplayName);
                    _headerTextView.Visibility = ViewStates.Visible;
                    break;
                default:
                    _headerTextView.Visibility = ViewStates.Gone;
                    break;
            }
        }

        private void ConfirmToDisconnect()
        {
            var device = _viewModel.CurrentDevice;
            // Does nothing when no device is current. For example, a header tap can race with a
            // disconnect.
            if (null == device)
            {
                return;
            }

            var title = GetString(Resource.String.disconnect);
            var message = GetString(Resource.String.are_you_sure_disconnect_device, _viewModel.CurrentDevice.DisplayName);

            MessageDialogFragment.Create(this,
                                        title,
                                        message,
                                        (d) =>
                                        {
                                            d.Dismiss();
                                            _viewModel.DisconectDevice();
                                        },
                                        true).Show(SupportFragmentManager, string.Empty);
        }

        private bool IsGpsEnabled()
        {
            LocationManager locationManager = (LocationManager)this.GetSystemService(Context.LocationService);
            // Either provider being enabled counts as location on. Only when both GPS and network
            // are off does the settings prompt appear.
            return locationManager.IsProviderEnabled(LocationManager.GpsProvider) || locationManager.IsProviderEnabled(LocationManager.NetworkProvider);
        }
        
        private void ConfirmToOpenGpsSettings()
        {
            var message = GetString(Resource.String.open_gps_setting);
            // The confirm button opens system location settings. The other button closes this
            // activity, since scanning cannot go on without location.
            MessageDialogFragment.Create(this,
                                        null,
                                        message,
                                        (d) =>
                                        {
                                            d.Dismiss();
                                            OpenGpsSettings();

                                        },
                                        true,
                                        (d) =>
                                        {
                                            d.Dismiss();
                                            Finish();
                                        }).Show(SupportFragmentManager, string.Empty);
        }

        private void OpenGpsSettings()
        {
            Intent intent = new Intent(Android.Provider.Settings.ActionLocationSourceSettings);
            // NewTask starts the settings screen as its own task.
            this.StartActivity(intent.AddFlags(ActivityFlags.NewTask));
        }

        private void ShowHelp()
        {
            var title = GetString(Resource.String.ble_device_help_title);
            var message = GetString(Resource.String.ble_device_help);

            MessageDialogFragment.Create(this,
                                            title,
                                            message,
                                            (d) =>
                                            {
                                                d.Dismiss();
                                            },
                                            false).Show(SupportFragmentManager, string.Empty);
        }
    }

    /// <summary>
    /// A two-item list dialog that opens the shape assignment screen for the left or right stringer
    /// of the stairway held in a shared DataContextViewModel.
    /// </summary>
    public class StringerProductDialogFragment : ListDialogFragment
    {
        private DataContextViewModel<IStairway> _viewModel;


        /// <summary>
        /// Stores the stairway in the view model scoped to owner and returns a dialog with no
        /// arguments. OnCreate reads the stairway from the hosting activity's store, so owner has
        /// to be that activity for the data to be found.
        /// </summary>
        public static StringerProductDialogFragment Create(IViewModelStoreOwner owner, IStairway stairway)
        {
            var viewModel = DataContextViewModel<IStairway>.CreateViewModel(owner);
            viewModel.DataContext = stairway;

            var dialog = new StringerProductDialogFragment();

            return dialog;
        }

        protected override string Title => GetString(Resource.String.stringer_product);

        public override void OnCreate(Bundle? savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Retrieves the view model from the activity's store, the same instance Create filled
            // when the activity was passed as owner.
            _viewModel = DataContextViewModel<IStairway>.CreateViewModel(this.Activity);
        }

        protected override List<DialogItem> CreateListItems()
        {
            return new List<DialogItem>
            {
                new DialogItem(Resource.String.left_stringer_product)
                {
                    ItemClick = () =>
                    {
                        // Each item opens the assignment screen for its stringer and then closes
                        // the dialog.
                        StartAssignShapeActivtiy(_viewModel.DataContext.LeftStringer);
                        Dismiss();
                    }
                },
                new DialogItem(Resource.String.right_stringer_product)
                {
                    ItemClick = () =>
                    {
                        StartAssignShapeActivtiy(_viewModel.DataContext.RightStringer);
                        Dismiss();
                    }
                }
            };
        }


        private void StartAssignShapeActivtiy(IShape shape)
        {
            // The shape's model is passed as IFepModel with an as-cast, so a model of another type
            // reaches CreateIntent as null.
            var intent = AssignShapeActivity.CreateIntent(this.Context, shape.Model as IFepModel, shape);
            this.StartActivity(intent);
        }
    }
}
