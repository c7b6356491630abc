/*
 * Shows the photos of one project in a three-column grid grouped into sections, with menu items
 * for adding photos, sorting, and expanding or collapsing all sections. A view model built from
 * the project ID holds the data and sort state, and the activity reacts to its observables: a data
 * load rebinds the adapter, and a sort change updates the adapter and the expand item. The adapter
 * reads its items through the view model's GetItem. Adding or editing a photo sets an Ok result
 * for the caller and reloads the data.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.Lifecycle;
using AndroidX.RecyclerView.Widget;
using Java.IO;
using Java.Lang;
using Gartatec.Droid.App;
using Gartatec.Droid.DetailItems;
using Gartatec.Droid.Lifecycle;
using Gartatec.Fep.App.DetailItems;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Utilities;

namespace Gartatec.Fep.App
{
    [Activity(
        Label = "@string/diagram_info_photos",
        ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class DashboardPhotoListActivity : BaseActivity
    {
        private const string PROJECT_ID_KEY = "project_id";
        private const int EDIT_PHOTO_REQUEST_CODE = 1;
        private DasaboardPhotoViewModel _viewModel;
        private DashboardPhotoAdapter _adapter;
        private IMenuItem _expandMenu;

        public static Intent CreateIntent(Context context, string projectId)
        {
            var intent = new Intent(context, typeof(DashboardPhotoListActivity));
            intent.PutExtra(PROJECT_ID_KEY, projectId);
            return intent;
        }

        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.diagram_photo_main);
            InitViews();
            // InitViews and ReloadData use _viewModel, which InitParameters creates, so
            // InitParameters must have run by this point.
            _viewModel.ReloadData();
        }

        private void InitViews()
        {
            _adapter = new DashboardPhotoAdapter(_viewModel.GetItem);
            _adapter.SectionClicked += (s, e) => { _viewModel.UpdateExpandStatus(); };
            _adapter.ItemClicked += (s, e) => EditPhoto(e);
            var recyclerView = FindViewById<RecyclerView>(Resource.Id.list_view);
            recyclerView.SetAdapter(_adapter);
            // Three spans per row; GetSpanSize makes headers and room rows use all three.
            var layoutManager = new GridLayoutManager(this, 3);
            layoutManager.SetSpanSizeLookup(new CustomSpanSizeLookup(GetSpanSize));
            recyclerView.SetLayoutManager(layoutManager);
        }

        protected override void InitParameters()
        {
            base.InitParameters();
            var projectId = Intent.GetStringExtra(PROJECT_ID_KEY);
            _viewModel = DasaboardPhotoViewModel.CreateViewModel(this, projectId);
            _viewModel.IsAllExpand.Observe(this, new CustomObserver<Java.Lang.Boolean>((value) =>
            {
                // The expand item's title follows the view model's flag, showing collapse-all
                // while every section is open.
                var title = (bool)value ? Resource.String.diagram_info_photos_collapse_all : Resource.String.diagram_info_photos_expand_all;
                _expandMenu?.SetTitle(title);
            }));

            _viewModel.SortTypeChanged.Observe(this, new CustomObserver((value) =>
            {
                _adapter.SortType = _viewModel.SortType;
                // Expand and collapse all is offered for every sort type except Tab.
                _expandMenu.SetVisible(_viewModel.SortType != DigramPhotoSortType.Tab);
            }));

            _viewModel.DataLoaded.Observe(this, new CustomObserver((value) =>
            {
                RefreshData();
            }));
        }

        private int GetSpanSize(int position)
        {
            // A photo takes one span, so three photos fill a row; any other item takes all three.
            return _viewModel.GetItem(position) is DiagramPhotoItem ? 1 : 3;
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.diagram_photo_option, menu);
            var sortItem = menu.FindItem(Resource.Id.option_sorting);
            var drawable = GetDrawable(Resource.Drawable.vector_filter);
            // Mutate keeps the white tint off other uses of the same drawable resource.
            drawable.Mutate();
            drawable.SetColorFilter(new Android.Graphics.PorterDuffColorFilter(Android.Graphics.Color.White, Android.Graphics.PorterDuff.Mode.SrcAtop));
            var actionView = sortItem.ActionView;
            if (actionView is ImageView iv)
            {
                iv.SetScaleType(ImageView.ScaleType.CenterInside);
                iv.Background = drawable;
                iv.Click += (s, e) =>
                {
                    ShowSortOption(iv);
                };
            }

            _expandMenu = menu.FindItem(Resource.Id.option_expand);
            // Hidden until a sort type change decides whether it applies.
            _expandMenu.SetVisible(false);
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.option_add)
                AddPhoto();
            else if (item.ItemId == Resource.Id.option_expand)
                _viewModel.ExpandOrCollapseAll();
            return base.OnOptionsItemSelected(item);
        }

        private void ShowSortOption(View view)
        {
            var window = new DashboardPhotoSortOptionWindow(this, _viewModel.SortType);
            window.ItemClicked += (s, e) =>
            {
                // Setting SortType on the view model is what triggers the SortTypeChanged observer
                // above.
                _viewModel.SortType = e;
                window.Dismiss();
            };
            window.ShowAsDropDown(view, 0, 0);
        }

        private void EditPhoto(DiagramPhotoItem item)
        {
            // Opens the photo pages for the tapped photo with the project's model; the result is
            // handled in OnActivityResult.
            var intent = PhotoPagesActivity.CreateIntent(this, _viewModel.FepModel, item.Photo, true);
            StartActivityForResult(intent, EDIT_PHOTO_REQUEST_CODE);
        }

        private void RefreshData()
        {
            _adapter.Sections = _viewModel.Data;
            _adapter.NotifyDataSetChanged();
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Only Ok results from the photo editor reload the list, and they also pass Ok on to
            // this activity's caller.
            if (resultCode != Result.Ok) return;
            if (requestCode == EDIT_PHOTO_REQUEST_CODE)
            {
                SetResult(Android.App.Result.Ok);
                _viewModel.ReloadData();
            }
        }

        private void AddPhoto()
        {
            var dialog = AddDiagramPhotoDialogFragment.Create(this, _viewModel.FepModel, DialogListener);
            dialog.Show(this.SupportFragmentManager, string.Empty);

            void DialogListener(DetailItemsDialogFragment<AddDiagramPhotoData> dialog)
            {
                var data = dialog.DataContext;
                // Every chosen path becomes one photo with the shared description, appended to the
                // target shape's photos.
                foreach (var path in data.Photos)
                {
                    var photo = FepShapeFactory.Instance.CreatePhotoData(path, data.Description);
                    data.TargetShape.Photos.Add(photo);
                }

                // The result and the reload happen only when at least one photo was added; the
                // dialog is dismissed either way.
                if (data.Photos.Count > 0)
                {
                    SetResult(Result.Ok);
                    _viewModel.ReloadData();
                }

                dialog.Dismiss();
            }
        }

        private class CustomSpanSizeLookup : GridLayoutManager.SpanSizeLookup
        {
            /// <summary>
            /// Each call to GetSpanSize is delegated to this function.
            /// </summary>
            public Func<int, int> GetSpanSizeFunc;

            public CustomSpanSizeLookup(Func<int, int> getSpanSizeFunc)
            {
                GetSpanSizeFunc = getSpanSizeFunc;
            }

            public override int GetSpanSize(int position)
            {
                return GetSpanSizeFunc(position);
            }
        }
    }
}
