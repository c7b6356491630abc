/*
 * Converts Android bitmaps into int pixel arrays for GL texture upload. FromImage copies the
 * pixels as packed ARGB ints and swaps the red and blue bytes of each one. FromFile loads an
 * image, resamples it to power-of-two dimensions, and then runs FromImage on the result.
 * WidthRadio and HeightRadio are set by callers such as TextureUtil.
 */
using Android.Graphics;
using IO = System.IO;
using System;
using Gartatec.Droid.Utils;
using Gartatec.Fep.Drawing3D;
using Gartatec.Fep.Utils;

namespace Gartatec.Fep.Drawing3D
{
    public class TextureInfo: IDisposable
    {
        public int[] Data { get; private set; }

        public int Width { get; private set; }

        public int Height { get; private set; }

        public float WidthRadio { get; set; }

        public float HeightRadio { get; set; }

        //create a texture info by a image, ensure the format is RGBA
        public static TextureInfo FromImage(Bitmap image)
        {
            var textureInfo = new TextureInfo();
             
            textureInfo.Width = image.Width;
            textureInfo.Height = image.Height;

            var size = image.Width * image.Height;
            textureInfo.Data = new int[image.Width * image.Height];
            // A stride equal to the width fills Data row by row from the top, with no gaps.
            image.GetPixels(textureInfo.Data, 0, image.Width, 0, 0, image.Width, image.Height);

            //alpha/red/green/blue
            //3/2/1/0
            byte[] argb = new byte[4];
            for(int i = 0; i < size; ++i)
            {
                //2/1/0/3 - is opengles api data type -> in android studio the data is 3/2/1/0
                int dat = textureInfo.Data[i];
                argb[0] = (byte)(dat & 0xFF);
                argb[1] = (byte)((dat >> 8) & 0xFF);
                argb[2] = (byte)((dat >> 16) & 0xFF);
                argb[3] = (byte)((dat >> 24) & 0xFF);

                textureInfo.Data[i] = (argb[2] & 0xFF) | ((argb[1] & 0xFF) << 8) | ((argb[0] & 0xFF) << 16) | ((argb[3] & 0xFF) << 24);
            }

            return textureInfo;
        }

        /// <summary>
        /// Returns null when loading throws or yields no bitmap; both the loaded and the resampled
        /// bitmaps are disposed before returning.
        /// </summary>
        public static TextureInfo FromFile(string path)
        {
            Bitmap bmp;
            try
            {
                bmp = BitmapHelper.FromFile(path);
            }
            catch (Exception)
            {
                return null;
            }

            if (bmp == null) return null;

            //original image is maybe not 2^n
            var width = Is2Power(bmp.Width) ? bmp.Width : (int)Math.Pow(2, (int)Math.Round(Math.Log(bmp.Width, 2)));
            var height = Is2Power(bmp.Height) ? bmp.Height : (int)Math.Pow(2, (int)Math.Round(Math.Log(bmp.Height, 2)));

            var preloadBmp = bmp;
            bmp = PreLoadImage(bmp, width, height);

            preloadBmp.Dispose();

            var textureInfo = FromImage(bmp);
            bmp.Dispose();
            return textureInfo;
        }

        /// <summary>
        /// n &amp; (n - 1) clears the lowest set bit, so the result is zero only for a single-bit
        /// value: 64 &amp; 63 is 0, while 96 &amp; 95 is 64.
        /// </summary>
        public static bool Is2Power(int n)
        {
            if (n <= 0) return false;

            return (n & (n - 1)) == 0;
        }

        /// <summary>
        /// Stretches the whole source to fill the new size, so the aspect ratio can change.
        /// </summary>
        private static Bitmap PreLoadImage(Bitmap image, int width, int height)
        {
            var bmp = Bitmap.CreateBitmap(width, height, Bitmap.Config.Argb8888);
            using (var canvas = new Android.Graphics.Canvas(bmp))
            {
                canvas.DrawBitmap(image, new Rect(0, 0, image.Width, image.Height), new Rect(0, 0, width, height), null);
            }
            return bmp;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public void Dispose(bool disposing)
        {
            var data = this.Data;
        }
    }
}
