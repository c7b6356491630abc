/*
 * Enums for connection status, including None and Timeout, and for scaling direction.
 */
namespace Gartatec.Fep.App
{
	public enum ConnectionState
	{
		Connected,
		Disconnected,
		Connecting,
		Reconnecting,
		Failed,
		None,
		Timeout,
	}

	public enum ScaleDirection
	{
		Horizontal,
		Vertical,
		Both
	}
}
