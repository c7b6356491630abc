/*
 * Device kinds, with Unknown at -1 below phone 0 and tablet 1.
 */
using Android.Content;
using Gartatec.Droid;

namespace Gartatec.ValvoLio.Setting
{
	public enum DeviceType
	{
		Unknown = -1,
		AndroidPhone = 0,
		AndroidTablet = 1,
	}
}
