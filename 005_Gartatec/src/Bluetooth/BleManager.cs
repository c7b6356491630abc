/*
 * Runs scanning and a single active connection for range-finder devices through one shared
 * instance that is also its own LE scan callback. StartScan clears the list, adds supported bonded
 * devices at once, starts a low-latency LE scan and stops it after a delay. Each new scan result
 * the factory supports is listed and announced. Connect makes one device current, hooks its
 * callbacks and maps its states to ConnectionState, with a connect timeout. A drop after
 * connecting starts a timer that retries until it succeeds, times out or Disconnect is called.
 */
using Android.Bluetooth;
using Android.Bluetooth.LE;
using Android.Runtime;
using Gartatec.Droid.Firebase;
using Gartatec.Fep.App;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Gartatec.Bluetooth
{
    /// <summary>
    /// 藍牙管理類別, 掃描尋找裝置、連線裝置
    /// 以實例化取得
    /// </summary>
    public class BleManager : ScanCallback
    {
        public static readonly BleManager Instance = new BleManager();

        /// <summary>
        /// Reconnect checks run every 8000 ms; the whole reconnect window is 2 × 60 × 1000 = 120000
        /// ms, two minutes from when reconnecting starts.
        /// </summary>
        private const int RECONNECT_INTERVAL = 8000; // Ms
        private const int RECONECT_TIME_OUT = 2 * 60 * 1000; // Ms

        /// <summary>
        /// Stays empty, so the LE scan is unfiltered and every advertising device reaches
        /// OnScanResult, where the factory decides.
        /// </summary>
        private readonly List<ScanFilter> _scanFilters;
        private readonly ScanSettings _scanSettings;

        //should call BluetoothAdapter getDefaultAdapter to instantiate
        private BluetoothAdapter BluetoothAdapter => BluetoothAdapter.DefaultAdapter;
        private BluetoothLeScanner BluetoothLeScanner => BluetoothAdapter?.BluetoothLeScanner;

        /// <summary>
        /// Set by Connect and cleared by Disconnect; only while it is set does a drop from
        /// Connected start auto-reconnect.
        /// </summary>
        private bool _needAutoReconnect = false;
        private Java.Util.Timer _autoReconnectTimer;
        private DateTime _startReconnectTime;
        /// <summary>
        /// Incremented on every Connect so a connect-timeout task can tell whether it still belongs
        /// to the latest attempt.
        /// </summary>
        private int _connectAttempt;

        public bool BluetoothSupported => BluetoothAdapter != null;
        public bool BluetoothEnable => BluetoothAdapter?.IsEnabled ?? false;

        public bool IsScanning { get; private set; } = false;
        public List<BleDevice> AvailableDevices { get; private set; } = new List<BleDevice>();
        public BleDevice CurrentDevice { get; private set; }

        ConnectionState _connectionState = ConnectionState.Disconnected;
        public ConnectionState ConnectionState
        {
            get
            {
                return _connectionState;
            }
            set
            {
                if (_connectionState == value)
                    return;

                _connectionState = value;
                ConnectionStateChanged?.Invoke(this, value);
            }
        }
        public event EventHandler<BleDevice> ScanDeviceHandler;
        public event EventHandler<bool> ScanStateChanged;
        public event EventHandler<ConnectionState> ConnectionStateChanged;
        public event EventHandler<MeasureData> OnMeasured;

        private BleManager()
        {
            _scanFilters = new List<ScanFilter>();

            _scanSettings = new ScanSettings.Builder()
                .SetScanMode(Android.Bluetooth.LE.ScanMode.LowLatency)
                .Build();
        }

        /// <summary>
        /// 掃描出能配對的Ble設備，時間到即停止掃描。
        /// </summary>
        /// <param name="scanTime">掃描時間。</param>
        public void StartScan(int scanTime = 5000)
        {
            // A second call during a scan returns at once and does not extend the scan time.
            if (IsScanning == true)
                return;

            IsScanning = true;
            ScanStateChanged?.Invoke(this, IsScanning);

            //clear all and start scan
            AvailableDevices.Clear();

            //- Bonded devices scan，直接加入裝置，不需掃描。
            ScanBondedDevices();

            //- Ble scan.
            BluetoothLeScanner?.StartScan(_scanFilters, _scanSettings, this);

            // The stop runs on a thread-pool task after scanTime ms (default 5000); StopScan does
            // nothing if the scan already ended.
            Task.Run(async () =>
            {
                await Task.Delay(scanTime);
                StopScan();
            });
        }

        private void ScanBondedDevices()
        {
            // Bonded devices need no advertising; each one the factory supports is listed at once
            // and flagged IsBondedDevice.
            foreach (BluetoothDevice device in BluetoothAdapter.BondedDevices)
            {
                if (IsDeviceScanned(device))
                    continue;

                var newDevice = BleDeviceFactory.CreateBleDevice(device);
                if (newDevice != null)
                {
                    newDevice.IsBondedDevice = true;
                    AvailableDevices.Add(newDevice);
                    ScanDeviceHandler?.Invoke(this, newDevice);
                }
            }
        }

        /// <summary>
        /// 停止搜尋裝置
        /// </summary>
        public void StopScan()
        {
            if (IsScanning)
            {
                BluetoothLeScanner?.StopScan(this);
                IsScanning = false;
                ScanStateChanged?.Invoke(this, IsScanning);
            }
        }

        /// <summary>
        /// Wraps a managed delegate as a Java TimerTask so Java.Util.Timer can run it on the
        /// timer's own thread.
        /// </summary>
        internal class ReconnectTimerTask : Java.Util.TimerTask
        {
            private readonly Action _action;

            public ReconnectTimerTask(Action action) => _action = action;

            public override void Run() => _action?.Invoke();
        }

        /// <summary>
        /// 連線裝置。
        /// </summary>
        /// <param name="context"></param>
        /// <param name="device"></param>
        /// <param name="connectTime">允許連線時間。</param>
        public void Connect(Android.Content.Context context, BleDevice device, int connectTime = 8000)
        {
            // A call during Connecting is ignored, a call for the already connected device is
            // ignored, a different device replaces the current one, and a pending reconnect is
            // cancelled first.
            if (ConnectionState.Connecting == ConnectionState)
                return;

            if (ConnectionState == ConnectionState.Connected)
                if (CurrentDevice.Equals(device))
                    return;
                else
                    ReleaseCurrentDevice();

            if (ConnectionState == ConnectionState.Reconnecting)
            {
                CancelAutoReconnectTimer();
                ReleaseCurrentDevice();
            }

            _needAutoReconnect = true;
            ConnectionState = ConnectionState.Connecting;
            CurrentDevice = device;

            //- Binding device state changed event.
            CurrentDevice.OnConnectionChanged = (BleDevice sourceDevice, BleConnectionState lastState, BleConnectionState newState) =>
            {
                // Drops events from a device that has since stopped being CurrentDevice.
                if (sourceDevice != CurrentDevice)
                    return;

                // A fall from Connected to Disconnected or Failed starts the reconnect timer once;
                // further drops while Reconnecting return here instead of being mapped.
                if (_needAutoReconnect && lastState == BleConnectionState.Connected)
                    if (BleConnectionState.Disconnected == newState || BleConnectionState.Failed == newState)
                    {
                        //連線中，開始能自動連線計時
                        if (ConnectionState.Reconnecting != ConnectionState)
                            StartAutoReconnect(context, sourceDevice);
                        return;
                    }

                //自動連線計時中，再自動連線中, 連線出現其他狀態就忽略。
                if (ConnectionState.Reconnecting == ConnectionState && newState != BleConnectionState.Connected)
                    return;

                // Example: Connecting to Disconnected maps to Failed, and Disconnected to
                // Connecting maps to Connecting.
                ConnectionState = GetConnectionState(lastState, newState);

                if (newState == BleConnectionState.Connected)
                {
                    // A successful connect, including one made by the reconnect timer, stops that
                    // timer and logs an analytics event with the device name.
                    CancelAutoReconnectTimer();

                    //記錄資料至Firebase
                    FirebaseAnalyticsHelper.LogNameEvent(FirebaseEvent.LaserMeterConnect, sourceDevice.DisplayName);
                }
            };

            CurrentDevice.OnMeasured = (BleDevice sourceDevice, MeasureData distance) =>
            {
                FirebaseAnalyticsHelper.LogNameEvent(FirebaseEvent.LaserMeterMeasure, CurrentDevice?.DisplayName);

                // Measurements already arrive on the main looper through
                // BleDevice.BroadcastMeasurement; only the current device's values are forwarded.
                if (sourceDevice == CurrentDevice)
                    OnMeasured?.Invoke(this, distance);
            };


            // Callbacks are set before Connect, so state changes raised during or right after it
            // already reach the handlers above.
            CurrentDevice.Connect(context);
            // If another Connect runs before this timeout fires, the counter moves on and this
            // timeout does nothing.
            var attempt = ++_connectAttempt;

            Task.Run(async () =>
            {
                await Task.Delay(connectTime);

                // After connectTime ms (default 8000), a still-Connecting state for this same
                // attempt releases the device and reports Timeout; an attempt that connected at
                // 2000 ms is left alone.
                if (ConnectionState.Connecting == ConnectionState && attempt == _connectAttempt)
                {
                    ReleaseCurrentDevice();
                    ConnectionState = ConnectionState.Timeout;
                }
            });
        }

        /// <summary>
        /// Any result other than Connected right after Connecting counts as Failed; otherwise each
        /// device state maps to the same-named manager state, with None for unknown values.
        /// </summary>
        private ConnectionState GetConnectionState(BleConnectionState lastState, BleConnectionState newState)
        {
            if (BleConnectionState.Connecting == lastState && newState != BleConnectionState.Connected)
                return ConnectionState.Failed;

            return newState switch
            {
                BleConnectionState.Connected => ConnectionState.Connected,
                BleConnectionState.Disconnected => ConnectionState.Disconnected,
                BleConnectionState.Connecting => ConnectionState.Connecting,
                BleConnectionState.Failed => ConnectionState.Failed,
                _ => ConnectionState.None,
            };
        }


        /// <summary>
        /// Clearing the flag first keeps any later drop from restarting reconnect; the timer stops
        /// before the device is released and Disconnected reported.
        /// </summary>
        public void Disconnect()
        {
            _needAutoReconnect = false;
            CancelAutoReconnectTimer();
            ReleaseCurrentDevice();
            ConnectionState = ConnectionState.Disconnected;
        }

        /// <summary>
        /// Sets Reconnecting and the window start, then runs the check immediately and every 8000
        /// ms; with a drop at 0 s, checks run at 0, 8, 16 s and so on.
        /// </summary>
        private void StartAutoReconnect(Android.Content.Context context, BleDevice device)
        {
            CancelAutoReconnectTimer();
            ConnectionState = ConnectionState.Reconnecting;
            _startReconnectTime = DateTime.Now;

            _autoReconnectTimer = new Java.Util.Timer();
            var autoReconnectTimerTask = new ReconnectTimerTask(() =>
            {
                // The window counts from the start of reconnecting, not from each attempt; past
                // 120000 ms a non-connected device ends in Disconnect.
                var bReconnectTimeout = (DateTime.Now - _startReconnectTime).TotalMilliseconds > RECONECT_TIME_OUT;
                switch (device.BleConnectionState)
                {
                    case BleConnectionState.Disconnected:
                    case BleConnectionState.Failed:
                        {
                            if (bReconnectTimeout)
                            {
                                //beyond reconnect timeout.
                                Disconnect();
                            }
                            else
                            {
                                //尚未超時，連線
                                device.Connect(context);
                            }
                            break;
                        }

                    // A device still Connecting at a check is reset and, inside the window,
                    // started again.
                    case BleConnectionState.Connecting:
                        device.Disconnect();

                        if (bReconnectTimeout)
                        {
                            //beyond reconnect timeout.
                            Disconnect();
                        }
                        else
                        {
                            device.Disconnect();
                            device.Connect(context); //尚未超時，重新連線
                        }
                        break;

                    // A check that finds the device connected sets Connected itself and stops the
                    // timer.
                    case BleConnectionState.Connected:
                        ConnectionState = ConnectionState.Connected;
                        CancelAutoReconnectTimer();
                        break;

                    default:
                        break;
                }
            });

            _autoReconnectTimer.ScheduleAtFixedRate(autoReconnectTimerTask, 0, RECONNECT_INTERVAL);
        }

        /// <summary>
        /// Does nothing without a timer; otherwise cancels and drops it, since a cancelled Java
        /// timer cannot schedule again and StartAutoReconnect makes a new one.
        /// </summary>
        private void CancelAutoReconnectTimer()
        {
            if (_autoReconnectTimer != null)
            {
                _autoReconnectTimer.Cancel();
                _autoReconnectTimer.Dispose();
                _autoReconnectTimer = null;
            }
        }

        private void ReleaseCurrentDevice()
        {
            if (CurrentDevice != null)
            {
                // Callbacks are cleared before Disconnect so the device's resulting state change
                // never reaches the handlers set in Connect.
                CurrentDevice.OnConnectionChanged = null;
                CurrentDevice.OnMeasured = null;
                CurrentDevice.Disconnect();
                CurrentDevice = null;
            }
        }

        /// <summary>
        /// A device counts as scanned if a listed wrapper has its address or it is the device
        /// currently connected or connecting.
        /// </summary>
        private bool IsDeviceScanned(BluetoothDevice device)
        {
            // 現有搜尋結果比對。
            if (AvailableDevices.Any(d => d.MatchDevice(device)))
                return true;

            // 連線中設備比對。
            if (ConnectionState.Connected == ConnectionState || ConnectionState.Connecting == ConnectionState)
                if (CurrentDevice.MatchDevice(device))
                    return true;

            return false;
        }

        /// <summary>
        /// Called by the LE scanner for each advertisement; repeats of a listed address are
        /// dropped, and unsupported devices are skipped on the factory's null result.
        /// </summary>
        public override void OnScanResult(ScanCallbackType callbackType, ScanResult result)
        {
            if (IsDeviceScanned(result.Device))
                return;

            // 加入可用裝置。
            var newDevice = BleDeviceFactory.CreateBleDevice(result);
            if (newDevice != null)
            {
                Console.WriteLine($"{DateTime.UtcNow} ###########BleManager device found: {newDevice.DisplayName}");
                AvailableDevices.Add(newDevice);
                ScanDeviceHandler?.Invoke(this, newDevice);
            }
        }

        public override void OnScanFailed([GeneratedEnum] ScanFailure errorCode)
        {
            base.OnScanFailed(errorCode);
        }
    }
}
