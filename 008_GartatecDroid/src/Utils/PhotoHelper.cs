/*
 * Starts the gallery picker or the camera for a result, keyed by a RequestCode value cast to int.
 * For the camera, a cache file path is created up front and handed to the camera app as a content
 * URI. The path is returned because the result intent does not carry the image when an output
 * location is given.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Provider;
using System.IO;

namespace Gartatec.Droid.Utils
{
    public static class PhotoHelper
    {
        public static void OpenAlbum(this Activity activity, RequestCode requestCode, bool allowMultiple = false)
        {
            var intent = CreateOpenAlbumIntent(allowMultiple);
            activity.StartActivityForResult(intent, (int)requestCode);
        }

        /// <summary>
        /// The caller must keep the returned path to read the photo in OnActivityResult.
        /// </summary>
        public static string OpenCamera(this Activity activity, RequestCode requestCode)
        {
            var intent = CreateOpenCameraIntent(activity, out var path);
            var filePath = new Java.IO.File(path);
            var photoUri = FileUtil.GetContentUriFromFile(activity, filePath);
            intent.PutExtra(MediaStore.ExtraOutput, photoUri);
            activity.StartActivityForResult(intent, (int)requestCode);

            return path;
        }

        /// <summary>
        /// ACTION_GET_CONTENT limited to images; multiple selection is added only when asked for.
        /// </summary>
        public static Intent CreateOpenAlbumIntent(bool allowMultiple = false)
        {
            var intent = new Intent(Intent.ActionGetContent, MediaStore.Images.Media.ExternalContentUri);
            intent.SetType("image/*");
            if (allowMultiple)
            {
                intent.PutExtra(Intent.ExtraAllowMultiple, true);
            }

            return intent;
        }

        public static Intent CreateOpenCameraIntent(this Activity activity, out string path)
        {
            path = PathUtil.CreateImageCachePath(activity);
            var intent = new Intent(MediaStore.ActionImageCapture);
            var filePath = new Java.IO.File(path);
            var photoUri = FileUtil.GetContentUriFromFile(activity, filePath);
            intent.PutExtra(MediaStore.ExtraOutput, photoUri);

            return intent;
        }
    }
}
