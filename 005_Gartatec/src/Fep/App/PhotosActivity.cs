/*
 * Shows a shape's photos as a grid of square thumbnails and lets the user add photos or open one
 * in PhotoPagesActivity. The shape arrives through a GUID key in ParameterPool and is
 * re-registered under a new key on save, so a recreated activity picks it up before the intent key
 * is consulted. The column count depends on orientation, 5 portrait and 9 landscape, and the
 * layout manager, item decoration and adapter all size items as screen width divided by that
 * count. The data is the list of photo file paths, reloaded from the shape after adds and after
 * PhotoPagesActivity returns Result.Ok.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Gartatec.ValvoLio.Shapes;
using Gartatec.Droid.App;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using AndroidX.RecyclerView.Widget;
using Gartatec.Droid.Widget;
using Gartatec.Droid.Utils;
using Android.Views;
using Gartatec.Fep.Dialogs;
using System;
using Gartatec.Fep.Adapter;
using Gartatec.ValvoLio;

namespace Gartatec.Fep.App
{
    /// <summary>
    /// Orientation and screen-size changes are handled in OnConfigurationChanged instead of
    /// recreating the activity.
    /// </summary>
    [Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, Label = "@string/room_photos")]
    public class PhotosActivity : RecyclerViewActivity<string>
    {
        const int LANDSCAPE_SPAN_COUNT = 9;
        const int PORTRAIT_SPAN_COUNT = 5;
        const int REQUEST_CODE = 1;
        const string PHOTO_SHAPE_KEY = "photo_shape_key";
        IPhotoShape _photoShape;
        GridLayoutManager _layoutManager;
        SpaceGridItemDecoration _itemDecoration;

        public static void StartShapePhoto(Context context, IPhotoShape shape)
        {
            var key = Guid.NewGuid().ToString();
            ParameterPool.Instance.PutParameter(key, shape);
            Intent intent = new Intent(context, typeof(PhotosActivity));
            intent.PutExtra(PHOTO_SHAPE_KEY, key);
            context.StartActivity(intent);
        }

        public static void StartStairWayPhoto(Context context, IFepStairway fepStair)
        {
            var key = Guid.NewGuid().ToString();
            // Uses the same extra key as StartShapePhoto, so the stairway is read back through the
            // same IPhotoShape lookup in InitData.
            ParameterPool.Instance.PutParameter(key, fepStair);
            Intent intent = new Intent(context, typeof(PhotosActivity));
            intent.PutExtra(PHOTO_SHAPE_KEY, key);
            context.StartActivity(intent);
        }

        protected override void OnCreate(Bundle? savedInstanceState)
        {
            if (savedInstanceState != null)
            {
                // Restores the shape saved by OnSaveInstanceState before base.OnCreate, so
                // InitData's null check finds it already set and skips the intent key.
                var shapeKey = savedInstanceState.GetString(PHOTO_SHAPE_KEY);
                _photoShape = ParameterPool.Instance.GetParameter<IPhotoShape>(shapeKey);
            }
            base.OnCreate(savedInstanceState);

            var spacing = DeviceUtil.Px2Dip(this, 10f);
            // Pads the list by the same spacing that the item decoration uses.
            RecyclerView.SetPadding(spacing, spacing, spacing, spacing);
        }

        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
            int spanCount = GetSpanCount(newConfig.Orientation);
            // Example: portrait on a 1080 px wide screen gives 5 columns and 1080 / 5 = 216 px per
            // item; landscape switches to 9 columns using the new width. Integer division drops
            // any remainder.
            var itemHeight = DeviceUtil.GetScreenWidth(this) / spanCount;
            _layoutManager.SpanCount = spanCount;
            _itemDecoration.ItemHeight = itemHeight;
            // Existing items are rebound so they take the new span and height.
            NotifyDataSetChanged();
        }

        private int GetSpanCount(Android.Content.Res.Orientation orientation)
        {
            return orientation == Android.Content.Res.Orientation.Landscape ? LANDSCAPE_SPAN_COUNT : PORTRAIT_SPAN_COUNT;
        }

        protected override void InitData()
        {
            base.InitData();
            // Keeps a shape already restored from saved state.
            if (_photoShape == null)
            {
                _photoShape = ParameterPool.Instance.GetParameter<IPhotoShape>(Intent.GetStringExtra(PHOTO_SHAPE_KEY));
            }
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.add_photo_menu, menu);
            return base.OnCreateOptionsMenu(menu);
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            // Each save uses a fresh key; the shape object stays in ParameterPool and only the key
            // goes into the bundle.
            var shapeKey = Guid.NewGuid().ToString();
            ParameterPool.Instance.PutParameter(shapeKey, _photoShape);
            outState.PutString(PHOTO_SHAPE_KEY, shapeKey);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.action_add_a_photo)
            {
                ShowAddPhotoDialog();
            }
            return base.OnOptionsItemSelected(item);
        }

        protected override RecyclerView.LayoutManager CreateLayoutManager()
        {
            var orientation = DeviceUtil.GetScreenOrientation(this);
            int spanCount = GetSpanCount(orientation);
            // The layout manager and the decoration are kept in fields so OnConfigurationChanged
            // can update span count and item height in place.
            _layoutManager = new GridLayoutManager(this, spanCount);
            return _layoutManager;
        }

        protected override RecyclerView.ItemDecoration CreateItemDecoration()
        {
            var orientation = DeviceUtil.GetScreenOrientation(this);
            int spanCount = GetSpanCount(orientation);
            var spacing = DeviceUtil.Px2Dip(this, 10f);
            var itemHeight = DeviceUtil.GetScreenWidth(this) / spanCount;
            _itemDecoration = new SpaceGridItemDecoration(spacing, itemHeight);
            return _itemDecoration;
        }

        public override RecyclerViewAdapter<string> CreateAdapter()
        {
            var orientation = DeviceUtil.GetScreenOrientation(this);
            int spanCount = GetSpanCount(orientation);
            int itemSize = DeviceUtil.GetScreenWidth(this) / spanCount;
            // Thumbnails are square, both sides the column width, with a placeholder drawable
            // supplied to the adapter.
            var adapter = new RoomPhotosAdapter(itemSize, itemSize, GetDrawable(Resource.Drawable.thumbnail_placeholder));
            adapter.ItemClicked += (s, e) =>
            {
                // The clicked grid position becomes the pager's start index; PhotoPagesActivity
                // returns Result.Ok after a delete or markup.
                var intent = PhotoPagesActivity.CreateIntent(this, _photoShape, e.Position);
                StartActivityForResult(intent, REQUEST_CODE);
            };
            return adapter;
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent? data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (resultCode != Result.Ok)
            {
                return;
            }
            if(requestCode == REQUEST_CODE)
            {
                // Reloads the paths so deleted or re-saved photos show up.
                RefreshData();
            }
        }

        protected override List<string> LoadData()
        {
            List<string> list = new List<string>();
            // Returns an empty list while no shape is set.
            if (_photoShape != null)
            {
                foreach (var photoData in _photoShape.Photos)
                {
                    list.Add(photoData.FilePath);
                }
            }
            return list;
        }

        void ShowAddPhotoDialog()
        {
            var dialog = AddPhotoDialogFragment.Create(this, allowMuliple: true,
                onImagesPick: (d, list) =>
                {
                    d.Dismiss();
                    AddPhoto(list);
                }
            );
            dialog.Show(SupportFragmentManager, string.Empty);
        }

        void AddPhoto(IList<string> paths)
        {
            foreach (string path in paths)
            {
                // Null entries from the picker are skipped.
                if(path == null) continue;
                var photoData = FepShapeFactory.Instance.CreatePhotoData(path);
                _photoShape.Photos.Add(photoData);
                // Each photo is added to the shape, the model is flagged modified and the path is
                // inserted into the list; RefreshData afterwards reloads the whole list from the
                // shape.
                _photoShape.Model.Modified = true;
                InsertData(path);
            }
            RefreshData();
        }
    }
}
