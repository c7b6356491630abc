/*
 * Decodes bitmaps from resources, files, content URIs and byte arrays, and scales, rotates, fills
 * and saves them. The "LessThanSize" loaders decode in two passes. The first pass decodes bounds
 * only, which fills OutWidth and OutHeight without allocating pixels. GetInSampleSizeFromOption
 * turns those sizes into a power-of-two InSampleSize, and the second pass decodes with it. Several
 * methods recycle the bitmap they are given, so the caller must not use the input afterwards.
 * Others can return the input instance unchanged, so the caller must not recycle both.
 */
using System;
using Android.Graphics;
using Android.Content;
using Android.Net;
using System.IO;
using Android.Util;
using Android.Media;
using Uri = Android.Net.Uri;

namespace Gartatec.Droid.Utils
{
    public static class BitmapHelper
    {
        /// <summary>
        /// An LRU cache weighted by each bitmap's ByteCount, so the constructor size is a budget in
        /// bytes rather than an entry count.
        /// </summary>
        public class BitmapLruCache : LruCache
        {
            public BitmapLruCache(int size) : base(size)
            {
            }

            protected override int SizeOf(Java.Lang.Object key, Java.Lang.Object value)
            {
                return (value as Bitmap).ByteCount;
            }
        }

        public static Bitmap FromResource(Context context, int resId)
        {
            return BitmapFactory.DecodeResource(context.Resources, resId);
        }

        public static Bitmap FromFile(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }

            return BitmapFactory.DecodeFile(path);
        }

        public static Bitmap FromFile(string path, BitmapFactory.Options options)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }

            return BitmapFactory.DecodeFile(path, options);
        }

        /// <summary>
        /// Callers get null for a size of zero or below before any decoding, which also keeps
        /// GetInSampleSizeFromOption from dividing by zero.
        /// </summary>
        public static Bitmap FromFileLessThanSize(string path, int size)
        {
            if (size <= 0)
            {
                return null;
            }

            var options = new BitmapFactory.Options() { InJustDecodeBounds = true };
            BitmapFactory.DecodeFile(path, options);
            var optionsV2 = new BitmapFactory.Options() { InJustDecodeBounds = false, InSampleSize = GetInSampleSizeFromOption(options, size) };
            return FromFile(path, optionsV2);
        }

        /// <summary>
        /// The stream is opened twice because the bounds-only decode consumes it; each stream is
        /// closed after its own pass.
        /// </summary>
        public static Bitmap FromUriLessThanSize(this Context context, Uri imageUri, int size)
        {
            var userPictureStreamOption = context.ContentResolver.OpenInputStream(imageUri);
            var options = new BitmapFactory.Options() { InJustDecodeBounds = true };
            BitmapFactory.DecodeStream(userPictureStreamOption, null, options);
            userPictureStreamOption.Close();

            var optionsV2 = new BitmapFactory.Options() { InJustDecodeBounds = false, InSampleSize = GetInSampleSizeFromOption(options, size) };
            var userPictureStreamResult = context.ContentResolver.OpenInputStream(imageUri);
            var bitmap = BitmapFactory.DecodeStream(userPictureStreamResult, null, optionsV2);
            userPictureStreamResult.Close();
            return bitmap;
        }

        public static Bitmap FromBytesLessThanSize(byte[] data, int size)
        {
            if (size <= 0)
            {
                return null;
            }

            var option = new BitmapFactory.Options() { InJustDecodeBounds = true };
            BitmapFactory.DecodeByteArray(data, 0, data.Length, option);

            var optionV2 = new BitmapFactory.Options() { InJustDecodeBounds = false, InSampleSize = GetInSampleSizeFromOption(option, size) };
            return BitmapFactory.DecodeByteArray(data, 0, data.Length, optionV2);
        }

        /// <summary>
        /// Mutates the caller's paint through Reset, and recycles orginBitmap, which is unusable
        /// after the call. Drawing the colour rectangle first and the bitmap over it fills
        /// transparent pixels with the colour.
        /// </summary>
        public static Bitmap SetBackground(this Bitmap orginBitmap, Color color, Paint paint)
        {
            paint.Reset();
            paint.Color = color;
            paint.AntiAlias = true;
            var width = orginBitmap.Width;
            var height = orginBitmap.Height;

            Bitmap filledBitmap = Bitmap.CreateBitmap(width, height, orginBitmap.GetConfig());
            Canvas canvas = new Canvas(filledBitmap);
            canvas.DrawRect(0, 0, width, height, paint);

            canvas.DrawBitmap(orginBitmap, 0, 0, paint);

            orginBitmap.Recycle();
            return filledBitmap;
        }

        /// <summary>
        /// An empty path skips decoding, so the out values are read from options that were never
        /// filled.
        /// </summary>
        public static void GetBitmapSize(string path, out int width, out int height)
        {
            var options = new BitmapFactory.Options();
            options.InJustDecodeBounds = true;
            BitmapHelper.FromFile(path, options);

            width = options.OutWidth;
            height = options.OutHeight;
        }

        public static int GetBitmapSize(this Bitmap bitmap)
        {
            return Math.Max(bitmap.Width, bitmap.Height);
        }

        /// <summary>
        /// Scales up or down so that the longer side equals size. For example, 800x600 with a size
        /// of 400 gives a ratio of 0.5 and a result of 400x300.
        /// </summary>
        public static Bitmap GetBitmapBySize(this Bitmap bitmap, int size)
        {
            var ratio = (float)(size) / GetBitmapSize(bitmap);
            return Bitmap.CreateScaledBitmap(bitmap, (int)(bitmap.Width * ratio), (int)(bitmap.Height * ratio), true);
        }

        public static Bitmap FromBytes(byte[] data)
        {
            if (data == null) return null;

            return BitmapFactory.DecodeByteArray(data, 0, data.Length);
        }

        /// <summary>
        /// FileMode.Create truncates an existing file. A null format falls back to JPEG, and
        /// quality 100 is passed to Compress. Recycling happens after Compress has already written
        /// the data, just before the stream closes.
        /// </summary>
        public static void SaveBitmapFile(Bitmap bitmap, string path, Bitmap.CompressFormat format = null, bool recycle = true)
        {
            FileInfo file = new FileInfo(path);
            var dir = file.Directory;
            if (!dir.Exists)
            {
                dir.Create();
            }

            format = format == null ? Bitmap.CompressFormat.Jpeg : format;
            FileStream fs = File.Open(path, FileMode.Create);
            bitmap.Compress(format, 100, fs);

            if (recycle == true)
            {
                bitmap.Recycle();
            }

            fs.Close();
        }

        public static void DeleteBitmapFile(string path)
        {
            if (path == null) return;

            FileInfo file = new FileInfo(path);
            if (file.Exists)
            {
                file.Delete();
            }
        }

        /// <summary>
        /// Scale only shrinks. For example, 2000x1000 with maxSize 500 gives width and height
        /// ratios of 0.25 and 0.5, so 0.25 is used and the result is 500x250. If both sides already
        /// fit, the same instance is returned.
        /// </summary>
        public static Bitmap Scale(this Bitmap bitmap, int maxSize)
        {
            if (bitmap == null)
            {
                throw new ArgumentNullException();
            }

            var widthRatio = GetSizeRatio(bitmap.Width, maxSize);
            var heightRatio = GetSizeRatio(bitmap.Height, maxSize);
            var ratio = Math.Min(widthRatio, heightRatio);

            if (ratio == 1)
            {
                return bitmap;
            }

            return Bitmap.CreateScaledBitmap(bitmap, (int)(bitmap.Width * ratio), (int)(bitmap.Height * ratio), true);
        }

        /// <summary>
        /// Returns 1 when the longer side is already below size. Otherwise it returns 2 raised to
        /// one more than the number of times the quotient can be halved while it stays at 2 or
        /// more. For example, 4000 and 1000 give a quotient of 4, which halves once to 2, so the
        /// result is 4 and the decoded width is 1000. For 1500 and 1000 the quotient is 1, so the
        /// result is 2 and the width is 750.
        /// </summary>
        private static int GetInSampleSizeFromOption(BitmapFactory.Options opt, int size)
        {
            int w = opt.OutWidth;
            int h = opt.OutHeight;
            int maxSize = Math.Max(w, h);
            if (maxSize < size)
            {
                return 1;
            }

            int quotient = maxSize / size;

            int exponent = 1;
            while ((quotient = quotient / 2) >= 2)
            {
                exponent++;
            }

            return (int)Math.Pow(2, exponent);
        }

        /// <summary>
        /// Returns 1 when size fits within maxSize; otherwise it returns the shrink factor that
        /// brings size down to maxSize.
        /// </summary>
        private static float GetSizeRatio(float size, float maxSize)
        {
            return Math.Min(size, maxSize) / size;
        }

        /// <summary>
        /// Returns the input untouched when there is no path or no rotation. Otherwise it returns a
        /// new rotated bitmap, and the input is not recycled.
        /// </summary>
        public static Bitmap GetRotationBitmap(string path, Bitmap bitmap)
        {
            if (string.IsNullOrEmpty(path))
            {
                return bitmap;
            }

            var directionDegree = GetImageRotation(path);
            if (directionDegree == 0)
            {
                return bitmap;
            }

            var matrix = new Matrix();
            matrix.PostRotate(directionDegree);
            return Bitmap.CreateBitmap(bitmap, 0, 0, bitmap.Width, bitmap.Height, matrix, true);
        }

        /// <summary>
        /// Only the three pure rotation orientations map to degrees. Flipped, transposed, undefined
        /// and normal orientations all give 0, as does a missing file.
        /// </summary>
        public static int GetImageRotation(string path)
        {
            if (!File.Exists(path))
            {
                return 0;
            }

            var exifInterface = new ExifInterface(path);
            var orientation = (Orientation)exifInterface.GetAttributeInt(ExifInterface.TagOrientation, ExifInterface.OrientationUndefined);
            return orientation switch
            {
                Orientation.Rotate90 => 90,
                Orientation.Rotate180 => 180,
                Orientation.Rotate270 => 270,
                _ => 0,
            };
        }
    }
}
