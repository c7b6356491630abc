/*
 * Exposes Bluetooth Low Energy scanning and connecting to a device list screen by forwarding calls
 * to the inherited _bleManager and reading its state back through properties. The two
 * MutableLiveData objects serve only as change signals. The number posted is the millisecond part
 * of the current UTC time and carries no device data, so current values must be read from
 * AvailableDevices, IsScaning and the other properties. Instances come from CreateViewModel, which
 * scopes them to an owner. Subscriptions to the manager's events last from construction until
 * OnCleared.
 */
using AndroidX.Lifecycle;
using Android.Content;
using System.Collections.Generic;
using Gartatec.Bluetooth;
using Java.Lang;
using System;
using Gartatec.Fep.App;

namespace Gartatec.ValvoLio.App.Bluetooth
{
    public class BleDeviceListViewModel : BleViewModel
    {
        /// <summary>
        /// Builds the view model for ViewModelProvider and keeps the application context instead of
        /// the passed one, so the view model does not hold on to an activity.
        /// </summary>
        private class BleDeviceListViewModelFactory : Java.Lang.Object, ViewModelProvider.IFactory
        {
            private readonly Context _context;
            public BleDeviceListViewModelFactory(Context context)
            {
                this._context = context.ApplicationContext;
            }

            /// <summary>
            /// Returns a BleDeviceListViewModel whatever class is requested.
            /// </summary>
            public Java.Lang.Object Create(Java.Lang.Class p0)
            {
                return new BleDeviceListViewModel(this._context);
            }
        }

        private readonly Context _context; 

        private readonly MutableLiveData _mldScanDevices = new MutableLiveData();
        private readonly MutableLiveData _mldScanState = new MutableLiveData();

        public List<BleDevice> AvailableDevices
        {
            get
            {
                // Yields null while the connection is Disconnected, Connecting or Reconnecting, so
                // callers must handle a null list; in any other state the manager's list is
                // returned.
                if (ConnectionState == ConnectionState.Disconnected ||
                    ConnectionState == ConnectionState.Connecting ||
                    ConnectionState == ConnectionState.Reconnecting)
                {
                    return null;
                }

                return _bleManager.AvailableDevices;
            }
        }

        public BleDevice CurrentDevice
        {
            get
            {
                return _bleManager.CurrentDevice;
            }
        }

        public bool IsScaning
        {
            get
            {
                return _bleManager.IsScanning;
            }
        }

        public bool BluetoothEnable
        {
            get
            {
                return _bleManager.BluetoothEnable;
            }
        }

        public bool ClickToConnect { get; set; } = false;

        public LiveData LdScanDevices
        {
            get
            {
                return _mldScanDevices;
            }
        }
        public LiveData LdScanState
        {
            get
            {
                return _mldScanState;
            }
        }

        public BleDeviceListViewModel(Context context)
        {
            _context = context;
            
            _bleManager.ScanDeviceHandler += this.BleManagerScanDeviceHandler;
            _bleManager.ScanStateChanged += this.BleManagerScanStateChanged;

            // Posting once at construction gives observers an initial value, so they refresh
            // without waiting for the first scan event.
            _mldScanDevices.PostValue(DateTime.UtcNow.Millisecond);
            _mldScanState.PostValue(DateTime.UtcNow.Millisecond);
        }

        protected override void OnCleared()
        {
            base.OnCleared();

            // Unsubscribing here stops the manager's events from reaching this cleared instance
            // and from keeping it referenced.
            _bleManager.ScanDeviceHandler -= this.BleManagerScanDeviceHandler;
            _bleManager.ScanStateChanged -= this.BleManagerScanStateChanged;
        }

        public static BleDeviceListViewModel CreateViewModel(IViewModelStoreOwner owner, Context context)
        {
            var factory = new BleDeviceListViewModelFactory(context);
            // ViewModelProvider returns the instance already stored for this owner if there is one
            // and only otherwise asks the factory, so repeated calls share one view model.
            return new ViewModelProvider(owner, factory).Get(Java.Lang.Class.FromType(typeof(BleDeviceListViewModel))) as BleDeviceListViewModel;
        }

        public void StartScan()
        {
            // The scan is started with 5000 as its limit, and the list signal is posted right away
            // so the view refreshes at once.
            _bleManager.StartScan(5000);
            _mldScanDevices.PostValue(DateTime.UtcNow.Millisecond);
        }

        public void StopScan()
        {
            _bleManager.StopScan();
            _mldScanDevices.PostValue(DateTime.UtcNow.Millisecond);
        }

        public void ConnectDevice(BleDevice device, int connectTime = 8000)
        {
            // The flag is set first and is never reset in this class; stopping the scan also posts
            // a list refresh before the connection attempt starts with the given timeout, 8000 by
            // default.
            ClickToConnect = true;
            StopScan();
            _bleManager.Connect(_context, device, connectTime);
        }

        public void DisconectDevice()
        {
            _bleManager.Disconnect();
        }

        public void CancelReconnect()
        {
            _bleManager.Disconnect();
        }

        private void BleManagerScanStateChanged(object sender, bool e)
        {
            _mldScanState.PostValue(DateTime.UtcNow.Millisecond);
        }

        private void BleManagerScanDeviceHandler(object sender, BleDevice e)
        {
            _mldScanDevices.PostValue(DateTime.UtcNow.Millisecond);
        }
    }
}
