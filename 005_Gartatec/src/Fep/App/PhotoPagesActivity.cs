/*
 * Shows the photos of a photo shape as swipeable full-screen pages, with a page counter and an
 * optional shape label in the title, and lets the user delete the current photo or open it in
 * MarkupActivity. CreateIntent parks the shape, and optionally a photo, in ParameterPool under
 * GUID keys. InitParameters reads the shape's photo/owner pairs into _photoList, and InitViews
 * fills SamplePagerAdapter from that list and picks the start page. _photoList and the adapter's
 * list stay aligned by position, and _currentPagePosition drives deletion, markup and the title.
 * Changes mark the shape's model modified and set Result.Ok for the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using AndroidX.ViewPager.Widget;
using AndroidX.ViewPager2.Widget;
using Com.Pelvizo.Utilcode.Util;
using ImageViews.Photo;
using Gartatec.Droid.App;
using Gartatec.Droid.Dialogs;
using Gartatec.Droid.Utils;
using Gartatec.Fep.Model;
using Gartatec.ValvoLio;
using Gartatec.ValvoLio.Shapes;
using Gartatec.Utilities;
using ViewPager = AndroidX.ViewPager.Widget.ViewPager;

namespace Gartatec.Fep.App
{
    /// <summary>
    /// Rotation does not recreate the activity, so the pager, _photoList and the current position
    /// survive it.
    /// </summary>
    [Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, Label = "")]
    public class PhotoPagesActivity : BaseActivity
    {
        const string PHOTO_SHAPE_KEY = "photo_shape_key";
        const string PHOTO_INDEX_KEY = "photo_index_key";
        const string PHOTO_DATA_KEY = "photo_data_key";
        const string HAS_MARKUP_KEY = "has_markup_key";
        const int MARKUP_REQUEST_CODE = 1;

        /// <summary>
        /// Counts pages in the adapter, which shrinks as photos are deleted, rather than counting
        /// _photoList.
        /// </summary>
        int ItemCount => _photoPagerAdapter.Count;

        bool _hasMarkup;
        int _currentPagePosition;
        IPhotoShape _photoShape;
        /// <summary>
        /// Pairs each photo with the shape that owns it, as returned by GetShapePhotos; entry i
        /// here is shown as page i in the adapter.
        /// </summary>
        List<KeyValuePair<IPhotoData, IPhotoShape>> _photoList;
        HackyViewPager _viewPager;
        SamplePagerAdapter _photoPagerAdapter;

        /// <summary>
        /// Only the GUID key travels in the intent; the shape object stays in ParameterPool, and
        /// InitParameters fetches it back with the same key. index selects the first page shown.
        /// </summary>
        public static Intent CreateIntent(Context context, IPhotoShape photoShape, int index, bool hasMarkup = false)
        {
            var shapeKey = Guid.NewGuid().ToString();
            ParameterPool.Instance.PutParameter(shapeKey, photoShape);
            var intent = new Intent(context, typeof(PhotoPagesActivity))
                .PutExtra(PHOTO_INDEX_KEY, index)
                .PutExtra(PHOTO_SHAPE_KEY, shapeKey)
                .PutExtra(HAS_MARKUP_KEY, hasMarkup);
            return intent;
        }

        /// <summary>
        /// Opens on a given photo instead of an index: InitViews looks that photo up by reference
        /// in _photoList, so it must be the same object that GetShapePhotos returns.
        /// </summary>
        public static Intent CreateIntent(Context context, IPhotoShape photoShape, IPhotoData data, bool hasMarkup = false)
        {
            var shapeKey = Guid.NewGuid().ToString();
            ParameterPool.Instance.PutParameter(shapeKey, photoShape);
            var dataKey = Guid.NewGuid().ToString();
            ParameterPool.Instance.PutParameter(dataKey, data);
            var intent = new Intent(context, typeof(PhotoPagesActivity))
                .PutExtra(PHOTO_DATA_KEY, dataKey)
                .PutExtra(PHOTO_SHAPE_KEY, shapeKey)
                .PutExtra(HAS_MARKUP_KEY, hasMarkup);
            return intent;
        }

        protected override void OnCreate(Bundle? savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // InitViews reads _photoList, so InitParameters must already have filled it;
            // UpdateTitle then needs the adapter that InitViews creates.
            InitViews();
            UpdateTitle();
        }

        void InitViews()
        {
            int index = 0;
            string dataKey = Intent.GetStringExtra(PHOTO_DATA_KEY);
            // A data key takes precedence; the index extra only applies when no photo object was
            // passed.
            if (string.IsNullOrEmpty(dataKey))
            {
                index = Intent.GetIntExtra(PHOTO_INDEX_KEY, 0);
            }
            else
            {
                var photoData = ParameterPool.Instance.GetParameter<IPhotoData>(dataKey);
                index = _photoList.FindIndex(p => ReferenceEquals(p.Key, photoData));
            }
            _currentPagePosition = index;

            _viewPager = new HackyViewPager(this);
            _viewPager.SetBackgroundResource(Resource.Color.colorRecyclerViewBackground);
            // -1 is MATCH_PARENT for both dimensions, so the pager fills the content area.
            _viewPager.LayoutParameters = new RecyclerView.LayoutParams(-1, -1);
            SetContentView(_viewPager);

            _photoPagerAdapter = new SamplePagerAdapter();
            _viewPager.Adapter = _photoPagerAdapter;
            // Data must be loaded before SetCurrentItem, because the pager ignores a page change
            // while its adapter has no pages.
            RefreshData();
            // false jumps straight to the start page without a scroll animation.
            _viewPager.SetCurrentItem(_currentPagePosition, false);

            // Keeps _currentPagePosition in step with swipes, since delete and markup act on that
            // position.
            _viewPager.PageSelected += (s, e) =>
            {
                _currentPagePosition = e.Position;
                UpdateTitle();
            };
        }

        /// <summary>
        /// Reads the shape behind the intent key, takes its photo/owner pairs and reads the markup
        /// flag, which OnCreateOptionsMenu uses later.
        /// </summary>
        protected override void InitParameters()
        {
            base.InitParameters();
            _photoShape = ParameterPool.Instance.GetParameter<IPhotoShape>(Intent.GetStringExtra(PHOTO_SHAPE_KEY));
            _photoList = _photoShape.GetShapePhotos();
            _hasMarkup = Intent.GetBooleanExtra(HAS_MARKUP_KEY, false);
        }

        class OnPageChangeCallback : ViewPager2.OnPageChangeCallback
        {
            public Action<int> _pageSelected;
            public OnPageChangeCallback(Action<int> pageSelected)
            {
                _pageSelected = pageSelected;
            }

            public override void OnPageSelected(int position)
            {
                base.OnPageSelected(position);
                _pageSelected?.Invoke(position);
            }
        }

        /// <summary>
        /// Adapter over a plain list of photos; each page is an inflated item_photo_pager view
        /// holding a zoomable PhotoView and a caption.
        /// </summary>
        class SamplePagerAdapter : PagerAdapter
        {
            public List<IPhotoData> Data { get; set; }

            public override int Count => Data == null ? 0 : Data.Count;

            /// <summary>
            /// ViewPager expects this method to attach the page to the container itself; the
            /// returned view also serves as the key object that IsViewFromObject compares by
            /// identity.
            /// </summary>
            public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
            {
                var view = LayoutInflater.From(container.Context).Inflate(Resource.Layout.item_photo_pager, container, false);
                view.LayoutParameters = new ViewGroup.LayoutParams(-1, -2);
                container.AddView(view, -1, -1);

                var photo = Data[position];

                var imageView = view.FindViewById<PhotoView>(Resource.Id.image_view);
                var descriptionTextView = view.FindViewById<TextView>(Resource.Id.description_text_view);
                ImageLoader.LoadImage(view.Context, new Java.IO.File(photo.FilePath), imageView, width: imageView.Width, height: imageView.Height);
                descriptionTextView.Text = photo.Description;
                // Hides the caption entirely when there is no description, so it takes no space
                // under the image.
                descriptionTextView.Visibility = string.IsNullOrEmpty(photo.Description) ? ViewStates.Gone : ViewStates.Visible;
                return view;
            }

            public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object objectValue)
            {
                container.RemoveView((View)objectValue);
            }

            public override bool IsViewFromObject(View view, Java.Lang.Object objectValue)
            {
                return view == objectValue;
            }

            /// <summary>
            /// Returning PositionNone makes each NotifyDataSetChanged destroy and rebuild the live
            /// pages, so a removed photo disappears and a marked-up photo reloads from its new
            /// FilePath.
            /// </summary>
            public override int GetItemPosition(Java.Lang.Object @object)
            {
                return PositionNone;
            }

            public IPhotoData GetItem(int position)
            {
                // Out-of-range positions, such as -1 after the last page is deleted, yield null
                // instead of throwing.
                if (position < 0 || position >= Count) return null;
                return Data[position];
            }

            public void RemoveItem(int position)
            {
                // Only the adapter list changes here; DeletePhoto removes the entry from
                // _photoList and from the owning shape separately.
                Data.RemoveAt(position);
                NotifyDataSetChanged();
            }
        }

        void RefreshData()
        {
            // Rebuilds the page list from _photoList, so changes to _photoList or to a photo's
            // FilePath show up after this call.
            _photoPagerAdapter.Data = LoadData();
            _photoPagerAdapter.NotifyDataSetChanged();
        }

        IPhotoData GetItem(int position)
        {
            return _photoPagerAdapter.GetItem(position);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.photo_page_menu, menu);
            // The markup entry only appears when the caller passed hasMarkup as true.
            if (!_hasMarkup)
            {
                menu.RemoveItem(Resource.Id.menu_markup);
            }
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.menu_delete)
            {
                ConfirmToDelete();
            }
            else if (item.ItemId == Resource.Id.menu_markup)
            {
                // Opens markup for the photo on the visible page; the edited image comes back
                // through OnActivityResult with MARKUP_REQUEST_CODE.
                var currentData = GetItem(_currentPagePosition);
                var intent = MarkupActivity.CreateIntent(this, currentData.FilePath);
                StartActivityForResult(intent, MARKUP_REQUEST_CODE);
            }
            return base.OnOptionsItemSelected(item);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent? data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // A cancelled child activity changes nothing.
            if (resultCode != Result.Ok)
            {
                return;
            }
            if(requestCode == MARKUP_REQUEST_CODE)
            {
                var bitmap = MarkupActivity.GetBitmap();
                var photoData = GetItem(_currentPagePosition);
                // The annotated bitmap is saved to a new GUID-named path under the cache directory
                // and the photo is repointed at it, rather than writing over the file FilePath
                // held before.
                var dir = $"{this.CacheDir.AbsolutePath}/{Guid.NewGuid()}";
                ImageUtils.Save(bitmap, dir, Android.Graphics.Bitmap.CompressFormat.Jpeg);
                photoData.FilePath = dir;
                // Result.Ok tells the opener that photos changed; PhotosActivity reloads its grid
                // on it.
                SetResult(Result.Ok);
                _photoShape.Model.Modified = true;
                RefreshData();
            }
        }

        List<IPhotoData> LoadData()
        {
            // Keeps only the photo side of each pair, in _photoList order, so page positions and
            // _photoList indexes line up.
            return _photoList.Select(p => p.Key).ToList();
        }

        void RemoveData(int position)
        {
            _photoPagerAdapter.RemoveItem(position);
        }

        void ConfirmToDelete()
        {
            string title = GetString(Resource.String.warning);
            string message = GetString(Resource.String.sure_to_delete_photo);
            // Deletion runs only after the user confirms, and the dialog is dismissed first.
            var dialog = MessageDialogFragment.Create(this, title, message,
                okAction: d =>
                {
                    d.Dismiss();
                    DeletePhoto();
                }
            );
            dialog.Show(SupportFragmentManager, string.Empty);
        }

        void DeletePhoto()
        {
            var photo = GetItem(_currentPagePosition);
            // The pair must be found before RemoveAt below; this line removes the photo from its
            // owning shape's Photos, while the next two keep _photoList and the pages aligned.
            _photoList.Find(p => ReferenceEquals(p.Key, photo)).Value.Photos.Remove(photo);
            _photoList.RemoveAt(_currentPagePosition);
            RemoveData(_currentPagePosition);
            // Clamps to the new last page. Example: with 3 photos on page index 2, deletion leaves
            // ItemCount 2, so the position becomes 1 and the title reads "2/2". Deleting the only
            // photo leaves position -1 and title "0/0" just before Finish.
            if (_currentPagePosition >= ItemCount)
            {
                _currentPagePosition = ItemCount - 1;
            }
            UpdateTitle();

            _photoShape.Model.Modified = true;
            SetResult(Result.Ok);
            // With no photos left there is nothing to show, so the activity closes and hands
            // Result.Ok back.
            if (ItemCount == 0)
            {
                Finish();
            }
        }

        void UpdateTitle()
        {
            // The position is zero-based, so page index 0 of 4 shows "1/4".
            string title = $"{(_currentPagePosition + 1)}/{ItemCount}";
            // The range check covers position -1 after the last photo is deleted; only owners that
            // are ILabelShape add their label after the counter.
            if (_currentPagePosition >= 0 && _currentPagePosition < _photoList.Count())
            {
                var p = _photoList[_currentPagePosition];
                if (p.Value is ILabelShape labelShape)
                {
                    title = $"{title} {ShapeHelper.GetShapeLabel(labelShape, this)}";
                }
            }
            Title = title;
        }

        public class HackyViewPager : ViewPager
        {
            public HackyViewPager(Context context) : base(context) { }
            public HackyViewPager(Context context, IAttributeSet attrs) : base(context, attrs) { }

            /// <summary>
            /// An IllegalArgumentException from the base touch interception is logged and treated
            /// as not intercepted, so the gesture stays with the child page instead of crashing the
            /// activity.
            /// </summary>
            public override bool OnInterceptTouchEvent(MotionEvent ev)
            {
                try
                {
                    return base.OnInterceptTouchEvent(ev);
                }
                catch (Java.Lang.IllegalArgumentException e)
                {
                    e.PrintStackTrace();
                    return false;
                }
            }
        }
    }
}
