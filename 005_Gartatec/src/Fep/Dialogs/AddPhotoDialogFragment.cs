/*
 * Shows a two-item list dialog that lets the user get photos from the album or the camera, then
 * reports the resulting file paths back as a fragment result. Create stores the multi-select flag
 * in the dialog's Arguments and registers a listener under the request key on the host fragment or
 * activity. That listener reads the path list out of the result bundle. OnCreate registers four
 * activity-result launchers up front. Each album or camera callback turns its output into a list
 * of local file paths and passes it to SetResult. The camera capture path is kept in the saved
 * instance state so it survives recreation while the camera app is open.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using AndroidX.Activity.Result;
using AndroidX.Activity.Result.Contract;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using AndroidX.Fragment.App;
using AndroidX.Lifecycle;
using AndroidHUD;

using Gartatec.Droid.App;
using Gartatec.Droid.Dialogs;
using Gartatec.Droid.Utils;

namespace Gartatec.Fep.Dialogs
{
    public class AddPhotoDialogFragment : ListDialogFragment
    {
        /// <summary>
        /// Bundle key under which the list of image paths travels in the result bundle; both Create
        /// overloads read it back with the same key.
        /// </summary>
        const string IMAGE_LIST_KEY = "image_list";
        /// <summary>
        /// Arguments key for the multi-select flag; PickImageFromAlbum reads it with a default of
        /// false, so a dialog built without Create allows one image.
        /// </summary>
        const string ALLOW_MULTIPLE_KEY = "allow_mulitple";
        /// <summary>
        /// Saved-state key for the camera output path, written in OnSaveInstanceState and read back
        /// in OnCreate.
        /// </summary>
        const string CAPTURE_PATH_KEY = "capture_path";

        protected override string Title => GetString(Droid.Resource.String.add_photo);

        /// <summary>
        /// The listener is registered on the caller's ChildFragmentManager under the request key
        /// that goes with this dialog's Arguments, with the caller as lifecycle owner. The callback
        /// gets the dialog instance and the path list, which may be empty.
        /// </summary>
        public static AddPhotoDialogFragment Create(Fragment fragment, bool allowMuliple, Action<AddPhotoDialogFragment, IList<string>> onImagesPick)
        {
            var requestBundle = CreateDefaultRequestBundle(out var requestKey);
            requestBundle.PutBoolean(ALLOW_MULTIPLE_KEY, allowMuliple);
            AddPhotoDialogFragment dialog = new() { Arguments = requestBundle };
            fragment.ChildFragmentManager.SetFragmentResultListener(requestKey, fragment, new FragmentResultListener((k, b) =>
            {
                var imagePaths = b.GetStringArrayList(IMAGE_LIST_KEY);
                onImagesPick?.Invoke(dialog, imagePaths);
            }));
            return dialog;

        }

        /// <summary>
        /// Same as the fragment overload, but the listener lives on the activity's
        /// SupportFragmentManager and is tied to the activity's lifecycle.
        /// </summary>
        public static AddPhotoDialogFragment Create(FragmentActivity activity, bool allowMuliple, Action<AddPhotoDialogFragment, IList<string>> onImagesPick)
        {
            var requestBundle = CreateDefaultRequestBundle(out var requestKey);
            requestBundle.PutBoolean(ALLOW_MULTIPLE_KEY, allowMuliple);
            AddPhotoDialogFragment dialog = new() { Arguments = requestBundle };
            activity.SupportFragmentManager.SetFragmentResultListener(requestKey, activity, new FragmentResultListener((k, b) =>
            {
                var imagePaths = b.GetStringArrayList(IMAGE_LIST_KEY);
                onImagesPick?.Invoke(dialog, imagePaths);
            }));
            return dialog;

        }

        /// <summary>
        /// Launcher for the GetMultipleContents contract; its callback receives a Java list of
        /// content URIs.
        /// </summary>
        ActivityResultLauncher _pickMultipleImagesFromAlbumLauncher;
        ActivityResultLauncher _pickSingleImageFromAlbumLauncher;
        ActivityResultLauncher _pickImageFromCameraLaucher;
        ActivityResultLauncher _requestPermissionLauncher;
        /// <summary>
        /// Kept as a field so CapturePath can be restored into it and saved from it; the launcher
        /// alone gives no access to the path.
        /// </summary>
        OpenCameraContract _openCameraContract;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            _pickMultipleImagesFromAlbumLauncher = RegisterForActivityResult(new ActivityResultContracts.GetMultipleContents(),
                new ActivityResultCallback(l => HandlePickMultipleImagesFromAlbum(l)));
            _pickSingleImageFromAlbumLauncher = RegisterForActivityResult(new ActivityResultContracts.GetContent(),
                new ActivityResultCallback(l => HandlePickSingleImageFromAlbum(l)));
            _openCameraContract = new OpenCameraContract();
            // Restores the path chosen before recreation. Without it, a capture that finishes
            // after the fragment is rebuilt would reach ParseResult with a null path.
            _openCameraContract.CapturePath = savedInstanceState?.GetString(CAPTURE_PATH_KEY);
            _pickImageFromCameraLaucher = RegisterForActivityResult(_openCameraContract,
                 new ActivityResultCallback(l => HandlePickImageFromCamera(l)));
            _requestPermissionLauncher = RegisterForActivityResult(new ActivityResultContracts.RequestPermission(),
                 new ActivityResultCallback(p => HandleRequestPermission(p)));
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            // Null-conditional because the contract only exists once OnCreate has run.
            outState.PutString(CAPTURE_PATH_KEY, _openCameraContract?.CapturePath);
        }

        protected override List<DialogItem> CreateListItems()
        {
            return new List<DialogItem>
            {
                new DialogItem(Droid.Resource.String.album, Droid.Resource.Drawable.ic_photo_black_24dp) { ItemClick = () => PickImageFromAlbum() },
                new DialogItem(Droid.Resource.String.camera, Droid.Resource.Drawable.ic_camera_black_24dp) { ItemClick = () => PickImageFromCamera() }
            };
        }

        void PickImageFromAlbum()
        {
            // MIME filter handed to the content picker so only images are offered.
            string mimeTypes = "image/*";
            // Multiple or single
            var allowMultiple = Arguments.GetBoolean(ALLOW_MULTIPLE_KEY, false);
            if (allowMultiple)
            {
                _pickMultipleImagesFromAlbumLauncher.Launch(mimeTypes);
            }
            else
            {
                _pickSingleImageFromAlbumLauncher.Launch(mimeTypes);
            }
        }

        void PickImageFromCamera()
        {
            // The camera launch waits for runtime permission; HandleRequestPermission continues
            // the flow once the user answers.
            if (ContextCompat.CheckSelfPermission(Context, Android.Manifest.Permission.Camera) != Android.Content.PM.Permission.Granted)
            {
                _requestPermissionLauncher.Launch(Android.Manifest.Permission.Camera);
            }
            else
            {
                // The input is ignored by OpenCameraContract.CreateIntent, which builds its own
                // output path.
                _pickImageFromCameraLaucher.Launch(null);
            }
        }

        /// <summary>
        /// Wraps the paths in a bundle under IMAGE_LIST_KEY and hands it to the base SetResult
        /// overload, which the Create listener then receives.
        /// </summary>
        void SetResult(IList<string> list)
        {

            Console.WriteLine($"paths: {list}");
            Bundle result = new();
            result.PutStringArrayList(IMAGE_LIST_KEY, list);
            SetResult(result);
        }

        void HandlePickMultipleImagesFromAlbum(Java.Lang.Object l)
        {
            IList<String> paths = new List<String>();
            // A null or empty selection (for example a cancelled picker) skips the block and still
            // delivers an empty list.
            if (l is JavaList uris && uris.Count > 0)
            {
                // More than 5 images shows a message and returns without SetResult, so nothing is
                // delivered and the dialog stays open. Selecting exactly 5 goes through.
                if(uris.Count > 5)
                {
                    ShowLimitation();
                    return;
                }
                // The progress HUD covers the loop, because each URI is decoded and written to a
                // new cache file on this thread.
                AndHUD.Shared.Show(Context);
                foreach (var uri in uris)
                {
                    if (uri is Android.Net.Uri u)
                    {
                        // Each image is loaded through BitmapHelper with 2048 as the size
                        // argument, saved to a fresh cache file, and recycled right after saving
                        // to free native bitmap memory.
                        var bitmap = BitmapHelper.FromUriLessThanSize(Context, u, 2048);
                        var path = SaveBitmap(bitmap);
                        bitmap?.Recycle();
                        paths.Add(path);
                    }
                }
                AndHUD.Shared.Dismiss(null);
            }

            SetResult(paths);
        }

        void HandlePickSingleImageFromAlbum(Java.Lang.Object l)
        {
            IList<String> paths = new List<String>();
            // A cancelled picker yields null, which fails the pattern, so an empty list is
            // delivered.
            if (l is Android.Net.Uri uri)
            {
                var bitmap = BitmapHelper.FromUriLessThanSize(Context, uri, 2048);
                var path = SaveBitmap(bitmap);
                bitmap?.Recycle();
                paths.Add(path);
            }

            SetResult(paths);
        }

        void HandlePickImageFromCamera(Java.Lang.Object l)
        {
            IList<String> paths = new List<String>();
            // ParseResult returns the capture path on success and null otherwise, so a cancelled
            // capture delivers an empty list.
            if (l != null)
            {
                paths.Add(l.ToString());
            }
            SetResult(paths);
        }

        void HandleRequestPermission(Java.Lang.Object o)
        {
            // The RequestPermission contract reports a boxed boolean. A denial dismisses the
            // dialog without setting any result.
            if((bool)o)
            {
                _pickImageFromCameraLaucher.Launch(null);
            }
            else
            {
                Dismiss();
            }
        }

        string SaveBitmap(Bitmap bitmap)
        {
            // Each call makes a new cache path, so several images from one selection do not
            // overwrite each other.
            var savePath = PathUtil.CreateImageCachePath(Context);
            BitmapHelper.SaveBitmapFile(bitmap, savePath);
            return savePath;
        }

        void ShowLimitation()
        {
            // The limitation message is shown as a child of this dialog, and its button only
            // closes the message.
            var dlg = MessageDialogFragment.Create(this, string.Empty, GetString(ValvoLio.Resource.String.select_photo_limitation), d => {
                d.Dismiss();
            });
            dlg.Show(ChildFragmentManager, string.Empty);
        }

        /// <summary>
        /// Camera capture contract that picks the output file itself and returns its path as the
        /// result.
        /// </summary>
        class OpenCameraContract : ActivityResultContract
        {
            private string _capturePath;

            public string CapturePath
            {
                get => _capturePath;
                set => _capturePath = value;
            }

            public override Intent CreateIntent(Context context, Java.Lang.Object input)
            {
                // Records the new path on the contract instance so ParseResult, which is called
                // later on the same instance, knows which file the camera wrote.
                _capturePath = PathUtil.CreateImageCachePath(context);
                var file = new Java.IO.File(_capturePath);
                // The file is exposed as a content URI for the camera app to write into, passed as
                // the capture intent's output extra.
                var uri = Droid.Utils.FileUtil.GetContentUriFromFile(context, file); 

                var intent = new Intent(Android.Provider.MediaStore.ActionImageCapture);
                intent.PutExtra(Android.Provider.MediaStore.ExtraOutput, uri);
 
                return intent;
            }

            public override Java.Lang.Object ParseResult(int resultCode, Intent data)
            {

                // Any result code other than Ok, such as a cancel, yields null and no path.
                if (Android.App.Result.Ok != (Android.App.Result)resultCode)
                {
                    return null;
                }

                var bitmap = BitmapHelper.FromFileLessThanSize(_capturePath, 2048);
                // The captured file is reloaded with the 2048 size argument, passed through
                // GetRotationBitmap, and written back over the same path, so the returned path
                // names the processed image.
                BitmapHelper.SaveBitmapFile(BitmapHelper.GetRotationBitmap(_capturePath, bitmap), _capturePath);
                return _capturePath;
            }
        }
    }
}
