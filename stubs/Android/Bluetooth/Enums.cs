// Stand-in for the Android host: the Bluetooth enums (GATT status, profile state, transport), with Android's values.
namespace Android.Bluetooth
{
    public enum GattStatus
    {
        Success = 0,
        InsufficientAuthorization = 8,
    }

    public enum ProfileState
    {
        Disconnected = 0,
        Connected = 2,
    }

    public enum BluetoothTransports
    {
        Auto = 0,
        Le = 2,
    }
}
