/*
 * Runs a paged survey: a ViewPager2 shows one fragment per page, created by page index, and a
 * SurveyViewModel carrying an M2 survey manager drives it. The activity sets up the view model
 * first, because the pager's page count comes from its survey manager. Swiping is disabled and the
 * back button is ignored, so pages change only when the view model's IndexChanged reports a new
 * index. When the view model's Finish fires, the activity opens DiagramsActivity with ClearTop and
 * closes itself.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using AndroidX.ViewPager2.Adapter;
using AndroidX.ViewPager2.Widget;
using Gartatec.Droid.Lifecycle;

namespace Gartatec.Fep.App
{
    /// <summary>
    /// Declaring ScreenSize and Orientation changes means Android does not recreate this activity
    /// on rotation, so the pager keeps its current page.
    /// </summary>
    [Activity(Label = "SurveyActivity", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation, Theme = "@style/SurveyTheme")]
    public class SurveyActivity : AppCompatActivity
    {
        ViewPager2 _viewPager;

        SurveyViewModel _viewModel;

        public static Intent CreateIntent(Context context)
        {
            return new Intent(context, typeof(SurveyActivity));
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            RequestWindowFeature(WindowFeatures.NoTitle);
            SetContentView(Resource.Layout.SurveyActivity);
            // InitViewModel must run before InitView, because InitView sizes the pager adapter
            // from the view model's SurveyManager.TotalPages.
            InitViewModel();
            InitView();
        }

        void InitViewModel()
        {
            _viewModel = this.CreateViewModel<SurveyViewModel>();
            _viewModel.SurveyManager = SurveyManager.CreateM2SurveyManager();
            _viewModel.IndexChanged.Observe(this, new CustomDataObserver<int>((i) =>
            {
                // Passing true animates the scroll to page i instead of jumping to it.
                _viewPager.SetCurrentItem(i, true);
            }));

            _viewModel.Finish.Observe(this, new CustomDataObserver<SurveyModel>((i) =>
            {
                ChooseFinish();
            }));

        }

        /// <summary>
        /// The base method is not called, so the back button does nothing; the screen is left only
        /// through ChooseFinish.
        /// </summary>
        public override void OnBackPressed()
        {
        }

        void InitView()
        {
            _viewPager = FindViewById<ViewPager2>(Resource.Id.surveyViewPager);
            // Users cannot swipe between pages; only IndexChanged moves the pager.
            _viewPager.UserInputEnabled = false;
            _viewPager.Adapter = new SurveyViewPagerFragmentStateAdapter(this, _viewModel.SurveyManager.TotalPages);

        }

        void ChooseFinish()
        {
            var intent = DiagramsActivity.CreateIntent(this, null);
            // With ClearTop, an existing DiagramsActivity in the task is brought forward and the
            // activities above it are removed; Finish then closes this survey as well.
            intent.SetFlags(ActivityFlags.ClearTop);
            StartActivity(intent);
            Finish();
        }

        /// <summary>
        /// Page count is fixed when the adapter is built, and each position is passed straight to
        /// SurveyPagerFragment.Create as the page index.
        /// </summary>
        class SurveyViewPagerFragmentStateAdapter : FragmentStateAdapter
        {
            int _count;

            public SurveyViewPagerFragmentStateAdapter(FragmentActivity fragmentActivity, int count) : base(fragmentActivity)
            {
                _count = count;
            }

            public override int ItemCount => _count;

            public override AndroidX.Fragment.App.Fragment CreateFragment(int p0)
            {
                return SurveyPagerFragment.Create(p0);
            }
        }

    }
}
