/*
 * Holds MAX_BITMAP_SIZE, a single shared bitmap size limit of 2048.
 */
using Android;

namespace Gartatec.Fep
{
	public static class Constants
	{
		public const int MAX_BITMAP_SIZE = 2048;
	}
}
