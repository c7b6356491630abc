/*
 * Connects the BleManager singleton to the UI through live data. On creation it copies the
 * manager's current connection state and subscribes to its measurement and connection events.
 * OnCleared unsubscribes, so the manager stops holding this view model. Measurements are posted as
 * they arrive, and connection changes update ConnectionState before posting a changing value that
 * tells observers to read it again.
 */
#nullable enable

using Android.Widget;
using Gartatec.Bluetooth;
using Gartatec.Droid.Lifecycle;
using Gartatec.Fep.App;
using System;

namespace Gartatec.ValvoLio.App.Bluetooth
{
    public class BleViewModel : AndroidX.Lifecycle.ViewModel
    {
        public static BleViewModel? CreateViewModel(AndroidX.Lifecycle.IViewModelStoreOwner owner)
        {
            // ViewModelProvider returns the same instance for an owner until that owner is
            // cleared, so screens sharing an owner share one connection state.
            return new AndroidX.Lifecycle.ViewModelProvider(owner).Get(Java.Lang.Class.FromType(typeof(BleViewModel)))
                                as BleViewModel;
        }

        protected readonly BleManager _bleManager = BleManager.Instance;

        public ConnectionState ConnectionState { get; private set; } = ConnectionState.None;

        private readonly AndroidX.Lifecycle.MutableLiveData _mldConnectState = new AndroidX.Lifecycle.MutableLiveData();
        private readonly AndroidX.Lifecycle.MutableLiveData _mldMeasureResult = new AndroidX.Lifecycle.MutableLiveData();

        public AndroidX.Lifecycle.LiveData LdConnectState => _mldConnectState;
        public AndroidX.Lifecycle.LiveData LdMeasureResult => _mldMeasureResult;

        public BleViewModel()
        {
            // Only Connected, Connecting and Reconnecting are carried over; any other manager
            // state starts as None.
            ConnectionState = _bleManager.ConnectionState switch
            {
                ConnectionState.Connected => ConnectionState.Connected,
                ConnectionState.Connecting => ConnectionState.Connecting,
                ConnectionState.Reconnecting => ConnectionState.Reconnecting,
                _ => ConnectionState.None
            };
            _mldConnectState.PostValue((Java.Lang.Object)DateTime.UtcNow.Millisecond);
            _bleManager.OnMeasured += BleManagerOnMeasured;
            _bleManager.ConnectionStateChanged += BleManagerConnectionStateChanged;
        }

        protected override void OnCleared()
        {
            base.OnCleared();
            _bleManager.OnMeasured -= BleManagerOnMeasured;
            _bleManager.ConnectionStateChanged -= BleManagerConnectionStateChanged;
        }

        private void BleManagerOnMeasured(object? sender, MeasureData e)
        {
            _mldMeasureResult.PostValue(e);
        }

        private void BleManagerConnectionStateChanged(object? sender, ConnectionState state)
        {
            SetConnectionState(state);
        }

        protected void SetConnectionState(ConnectionState state)
        {
            ConnectionState = state;
            // The posted value is only the millisecond part of the current time, 0 to 999, and
            // carries no state itself; PostValue delivers it on the main thread, so this method
            // may be called from any thread.
            _mldConnectState.PostValue((Java.Lang.Object)DateTime.UtcNow.Millisecond);
        }
    }
}
