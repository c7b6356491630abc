/*
 * Plays raw sound resources through MediaPlayer. Each call creates a new player for the resource
 * and starts it at once, with shortcuts for the connected and disconnected sounds.
 */
using Android.Content;
using Android.Media;

using Gartatec.ValvoLio;

namespace Gartatec.Utilities
{
	public class SoundHelper
	{
		public static void PlaySound(Context context, int resid)
		{
			MediaPlayer mediaPlayer = MediaPlayer.Create(context, resid);
			mediaPlayer.Start();
		}

		public static void ConnectedSound(Context context)
		{
			PlaySound(context, Resource.Raw.connected);
		}

		public static void DisconnectedSound(Context context)
		{
			PlaySound(context, Resource.Raw.disconnected);
		}
	}
}
