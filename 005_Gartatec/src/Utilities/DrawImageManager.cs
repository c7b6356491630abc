/*
 * Caches decoded images per image file in a static map keyed by the path's hash code. On a miss,
 * the file is loaded with its size capped at MAX_BITMAP_SIZE. RecycleBitmap releases every cached
 * bitmap and empties the map.
 */
using Android.Graphics;
using Android.Util;

using Gartatec.Droid;
using Gartatec.Droid.Utils;
using Gartatec.Fep.Model;
using Gartatec.Fep.Printing;
using Gartatec.Measurement;
using Gartatec.Production;

namespace Gartatec.Utilities
{
	public static class DrawImageManager
	{
		private const int MAX_BITMAP_SIZE = 2048;

		private static SparseArray<Bitmap> bitmaps = new SparseArray<Bitmap>();

		public static Bitmap GetBitmap(this IDrawImage drawImage)
		{
			string imageFile = drawImage.ImageFile;
			Bitmap bitmap = bitmaps.Get(imageFile.GetHashCode());
			if(bitmap == null)
			{
				bitmaps.Put(imageFile.GetHashCode(), bitmap);
				bitmap = BitmapHelper.FromFileLessThanSize(imageFile, MAX_BITMAP_SIZE);
				// A failed load leaves no bitmap cached, so the next call for the same file tries
				// to load it again.
				if(bitmap != null)
					bitmaps.Put(imageFile.GetHashCode(), bitmap);
			}

			return bitmap;
		}

		public static void GetBitmapSize(this IDrawImage drawImage, out int width, out int height)
		{
			string imageFile = drawImage.ImageFile;
			BitmapHelper.GetBitmapSize(imageFile, out width, out height);
		}

		/// <summary>
		/// After this, bitmaps returned earlier by GetBitmap are recycled and must not be drawn;
		/// later calls reload them on demand.
		/// </summary>
		public static void RecycleBitmap()
		{
			int size = bitmaps.Size();
			for(int i = 0; i < size; i++)
			{
				Bitmap bitmap = bitmaps.ValueAt(i);
				bitmap?.Recycle();
			}
			bitmaps.Clear();
		}
	}
}
