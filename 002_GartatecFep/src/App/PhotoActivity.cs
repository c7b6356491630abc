/*
 * Shows an image for editing, loaded from a file path or a content Uri, with rotation, a crop-mode
 * toggle and an optional output scale picker. The bitmap is loaded from a global-layout callback
 * once the PhotoView has been laid out, bounded by MAX_BITMAP_SIZE. Saving writes the edited
 * bitmap to the cache path the caller supplied. It then returns the launch intent itself as the
 * result, so the caller reads that path back through GetImageCachePathFromData.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Gartatec.Droid.App;
using Gartatec.Droid.Utils;
using Gartatec.Fep.Views;

namespace Gartatec.Fep.App
{
    [Activity(Label = "@string/edit_photo", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class PhotoActivity : BaseActivity, ViewTreeObserver.IOnGlobalLayoutListener
    {
        PhotoView _photoView;

        const string ENABLE_SCALE_KEY = "enable_scale_key";

        const string IMAGE_CACHE_PATH_KEY = "image_cache_path_key";

        const string ORIGINAL_PATH_KEY = "original_path_key";

        const int MAX_BITMAP_SIZE = 2048;

        /// <summary>
        /// Uri-based launch. ORIGINAL_PATH_KEY is left unset, so loading falls back to Intent.Data.
        /// </summary>
        public static Intent CreateIntent(Context context, Android.Net.Uri uri, string imageCachePath, bool enableScale = false)
        {
            var intent = new Intent(context, typeof(PhotoActivity));
            intent.SetData(uri);
            intent.PutExtra(IMAGE_CACHE_PATH_KEY, imageCachePath);
            intent.PutExtra(ENABLE_SCALE_KEY, enableScale);
            return intent;
        }

        /// <summary>
        /// File-based launch. This path extra takes precedence over any Uri when the bitmap is
        /// loaded.
        /// </summary>
        public static Intent CreateIntent(Context context, string path, string imageCachePath, bool enableScale = false)
        {
            var intent = new Intent(context, typeof(PhotoActivity));
            intent.PutExtra(ORIGINAL_PATH_KEY, path);
            intent.PutExtra(IMAGE_CACHE_PATH_KEY, imageCachePath);
            intent.PutExtra(ENABLE_SCALE_KEY, enableScale);
            return intent;
        }

        public static string GetImageCachePathFromData(Intent data)
        {
            // Reads the same extra that CreateIntent stored, since the save handler returns the
            // launch intent unchanged.
            return data.GetStringExtra(IMAGE_CACHE_PATH_KEY);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_photo);

            Initialize();
        }

        void Initialize()
        {
            var cropPhotoImageView = FindViewById<ImageView>(Resource.Id.cropPhotoImageView);
            var turnLeftImageView = FindViewById<ImageView>(Resource.Id.turnLeftImageView);
            var turnRightImageView = FindViewById<ImageView>(Resource.Id.turnRightImageView);
            _photoView = FindViewById<PhotoView>(Resource.Id.photoView);

            cropPhotoImageView.Click += (a, b) =>
            {
                CropPhoto(cropPhotoImageView, _photoView.IsCroppingPhoto);
            };
            turnLeftImageView.Click += (a, b) =>
            {
                // Either rotation ends crop mode if it is on.
                _photoView.RotateBitmap(-90);

                if (_photoView.IsCroppingPhoto)
                {
                    StopCroppingPhoto(cropPhotoImageView);
                }
            };
            turnRightImageView.Click += (a, b) =>
            {
                _photoView.RotateBitmap(90);
                if (_photoView.IsCroppingPhoto)
                {
                    StopCroppingPhoto(cropPhotoImageView);
                }
            };

            // The scale picker stays hidden unless the caller passed enableScale as true.
            var enableScale = Intent.GetBooleanExtra(ENABLE_SCALE_KEY, false);
            if (enableScale)
            {
                var scaleLayout = FindViewById<LinearLayout>(Resource.Id.scaleLayout);
                var scaleTextView = FindViewById<TextView>(Resource.Id.scaleTextView);
                scaleLayout.Visibility = ViewStates.Visible;
                scaleLayout.Click += (a, b) =>
                {
                    var scaleItems = new string[]
                    {
                        "50%",
                        "60%",
                        "70%",
                        "80%",
                        "90%",
                        "100%"
                    };

                    var scales = new List<double>()
                    {
                        0.5,
                        0.6,
                        0.7,
                        0.8,
                        0.9,
                        1,
                    };

                    // IndexOf matches the current Scale exactly against the list. For example, a
                    // Scale of 0.7 selects index 2 and preselects "70%", while a value not in the
                    // list gives -1.
                    var selectedIndex = scales.IndexOf(_photoView.Scale);

                    Gartatec.Droid.App.NotificationHelper.ShowSingleChoiceItemsDialog(this, GetString(Resource.String.scale), scaleItems, selectedIndex, (i) =>
                   {
                       // scaleItems and scales are parallel, so the same index sets both the
                       // view's scale and the label.
                       _photoView.Scale = scales[i];
                       scaleTextView.Text = scaleItems[i];

                   }, true);
                };
            }

            MeasurePhotoView();
        }

        void MeasurePhotoView()
        {
            // Nothing here removes this listener, so OnGlobalLayout runs on each layout pass. The
            // null check in SetPhotoViewBitmap limits loading to the first pass.
            _photoView.ViewTreeObserver.AddOnGlobalLayoutListener(this);
        }

        void CropPhoto(ImageView cropPhotoImageView, bool onCroppingBitmap)
        {
            // The crop icon works as a toggle: the view's current IsCroppingPhoto state decides
            // whether this tap ends or begins cropping.
            if (onCroppingBitmap)
            {
                StopCroppingPhoto(cropPhotoImageView);
                return;
            }

            StartCroppingPhoto(cropPhotoImageView);
        }

        void StopCroppingPhoto(ImageView cropPhotoImageView)
        {
            cropPhotoImageView.SetImageResource(Resource.Mipmap.icon_crop_off);
            _photoView.IsCroppingPhoto = false;
            // Leaving crop mode forces a redraw, while entering it only flips the flag and the
            // icon.
            _photoView.Invalidate();
        }

        void StartCroppingPhoto(ImageView cropPhotoImageView)
        {
            cropPhotoImageView.SetImageResource(Resource.Mipmap.icon_crop_on);
            _photoView.IsCroppingPhoto = true;
        }

        public void OnGlobalLayout()
        {
            // MAX_BITMAP_SIZE, 2048, is passed to the loaders as their size bound.
            SetPhotoViewBitmap(MAX_BITMAP_SIZE);
        }

        void SetPhotoViewBitmap(int maxBitmapWidth)
        {
            if (_photoView.Bitmap == null)
            {
                var bitmap = GetBitmapLessThanSize(maxBitmapWidth);
                _photoView.Bitmap = bitmap;
            }
        }

        Android.Graphics.Bitmap GetBitmapLessThanSize(int size)
        {
            // A file path from the second CreateIntent overload wins; otherwise the Uri from the
            // first overload is used.
            var filePath = Intent.GetStringExtra(ORIGINAL_PATH_KEY);
            if (filePath != null)
            {
                return BitmapHelper.FromFileLessThanSize(filePath, size);
            }

            return BitmapHelper.FromUriLessThanSize(this, Intent.Data, size);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.photo, menu);
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:
                    // Up navigation cancels without saving.
                    SetResult(Result.Canceled);
                    Finish();
                    break;

                case Resource.Id.save:
                    // The file is written before finishing. The result is Ok even when no bitmap
                    // was produced and nothing was written.
                    CreateBitmapFile();
                    SetResult(Result.Ok, Intent);
                    Finish();
                    break;
            }

            return base.OnOptionsItemSelected(item);
        }

        void CreateBitmapFile()
        {
            // When GetUltimateBitmap returns null, the write is skipped entirely and the cache
            // path is left untouched.
            var bitmap = _photoView.GetUltimateBitmap();
            if (bitmap != null)
            {
                BitmapHelper.SaveBitmapFile(bitmap, Intent.GetStringExtra(IMAGE_CACHE_PATH_KEY));
            }
        }

        public override void OnBackPressed()
        {
            base.OnBackPressed();
            SetResult(Result.Ok, Intent);
        }

        protected override void OnDestroy()
        {
            // Releases the view's bitmap before the base teardown.
            _photoView.RecyclerBitmap();
            base.OnDestroy();
        }
    }
}
