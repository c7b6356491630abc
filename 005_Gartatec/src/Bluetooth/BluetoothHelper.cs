/*
 * Two plain enums: the states a Bluetooth LE connection can be in, and the kinds of measurement
 * data.
 */
using Android.Bluetooth;
using Android.Bluetooth.LE;
using Android.Content;
using Java.Util;

namespace Gartatec.Bluetooth
{
	public enum BleConnectionState
	{
		Connected,
		Disconnected,
		Connecting,
		Failed,
	}

	public enum MeasureDataType
	{
		Length,
		Room
	}
}
