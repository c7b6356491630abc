/*
 * Lets the user pick pages of a PDF to import into a project. The view model loads the PDF named
 * by the intent's URI extra. The adapter shows the pages in a three-column grid and takes each
 * thumbnail from the view model by page index, and a cell is redrawn when ImageLoaded reports that
 * its page is ready. Done reads the checked pages, and every import ends by returning the view
 * model's project id.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Gartatec.Droid.App;
using Gartatec.Droid.Lifecycle;
using Gartatec.Fep.Widget;

namespace Gartatec.Fep.App
{
    /// <summary>
    /// Shows the pages of a PDF to pick for a project's plan. One picked page goes through the
    /// photo editor first; several are imported as they are.
    /// </summary>
    [Activity(Label = "@string/import_pdf", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class ImportPdfActivity : BaseActivity
    {
        /// <summary>
        /// Extra names shared by CreateIntent, GetProjectIdFromData and the result intent, so a
        /// caller reads the result under the same key it sent.
        /// </summary>
        private const string PROJECT_ID_KEY = "project_id";
        private const string URI_KEY = "uri";
        private const int EDIT_PHOTO_REQUEST = 1;

        private ImportPdfViewModel _viewModel;
        private ImportPdfRecyclerViewAdapter _adapter;
        private CheckBox _checkAllCheckBox;

        /// <summary>
        /// A null uri is stored as a null extra.
        /// </summary>
        public static Intent CreateIntent(Context context, string projectId, Android.Net.Uri uri)
        {
            return new Intent(context, typeof(ImportPdfActivity))
                .PutExtra(PROJECT_ID_KEY, projectId)
                .PutExtra(URI_KEY, uri?.ToString());
        }

        /// <summary>
        /// Gives null for a null intent.
        /// </summary>
        public static string GetProjectIdFromData(Intent data)
        {
            return data?.GetStringExtra(PROJECT_ID_KEY);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_import_pdf);

            _viewModel = ImportPdfViewModel.CreateViewModel(this, Application);
            // The AllItemChecked lambda reads _checkAllCheckBox only when it runs, so it sees the
            // check box found further down.
            _adapter = new ImportPdfRecyclerViewAdapter(_viewModel.GetThumbnailByPageIndex)
            {
                AllItemChecked = all => _checkAllCheckBox.Checked = all
            };
            // ImageLoaded hands over the loaded page's index boxed, and it is unboxed to int to
            // redraw that one cell.
            _viewModel.ImageLoaded.Observe(this, new CustomObserver(index => _adapter.NotifyItemChanged((int)index)));

            var recyclerView = FindViewById<RecyclerView>(Resource.Id.pages_recycler_view);
            recyclerView.SetLayoutManager(new GridLayoutManager(this, 3));
            recyclerView.SetAdapter(_adapter);

            _checkAllCheckBox = FindViewById<CheckBox>(Resource.Id.check_all);
            // Click fires only when the user taps the box, so setting Checked from AllItemChecked
            // does not call CheckAllItems again.
            _checkAllCheckBox.Click += (s, e) =>
            {
                _adapter.CheckAllItems(_checkAllCheckBox.Checked);
                // Every cell's check may have changed, so the whole grid is redrawn.
                _adapter.NotifyDataSetChanged();
            };

            LoadPages();
        }

        private async void LoadPages()
        {
            var uri = Android.Net.Uri.Parse(Intent.GetStringExtra(URI_KEY));
            // The page count is only known after Init, so the grid stays empty until then.
            var loaded = await _viewModel.Init(Intent.GetStringExtra(PROJECT_ID_KEY), uri);
            RunOnUiThread(() =>
            {
                // A failed load finishes without a result, so ImportPdfResultContract gives null
                // to the caller.
                if (!loaded)
                {
                    NotificationHelper.ShowToast(Resource.String.toastDiagramImportError);
                    Finish();
                    return;
                }
                _adapter.SetItemCount(_viewModel.PageCount);
                _adapter.NotifyDataSetChanged();
            });
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.menu_done, menu);
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.action_done)
            {
                ImportSelectedPages();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        private async void ImportSelectedPages()
        {
            // With nothing checked, Done does nothing and the screen stays open.
            List<int> pages = _adapter.GetSelectedIndexs();
            if (pages.Count == 0)
            {
                return;
            }
            // A single page goes through PhotoActivity with paths from the view model, and the
            // edited image is saved in OnActivityResult.
            if (pages.Count == 1)
            {
                var intent = PhotoActivity.CreateIntent(this, _viewModel.GetEditPhotoPath(pages[0]), _viewModel.GetPdfImageCachePath());
                StartActivityForResult(intent, EDIT_PHOTO_REQUEST);
                return;
            }
            // Several pages are saved unedited, and the screen finishes only after SaveAsync
            // completes.
            await _viewModel.SaveAsync(pages);
            RunOnUiThread(FinishWithProject);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // A cancelled edit leaves the screen open with its selection.
            if (requestCode == EDIT_PHOTO_REQUEST && resultCode == Result.Ok)
            {
                _viewModel.Save(PhotoActivity.GetImageCachePathFromData(data));
                FinishWithProject();
            }
        }

        private void FinishWithProject()
        {
            // The id comes from the view model rather than the intent, because for an empty id the
            // import goes into a new project.
            SetResult(Result.Ok, new Intent().PutExtra(PROJECT_ID_KEY, _viewModel.ProjectId));
            Finish();
        }

        protected override void OnDestroy()
        {
            // A project made for this import is dropped again when no page went into it.
            if (IsFinishing)
            {
                _viewModel.CheckData();
            }
            base.OnDestroy();
        }
    }
}
