/*
 * Shows one survey page chosen by the position argument. It uses the activity-scoped
 * SurveyViewModel, so every page fragment shares one SurveyManager, which must already be assigned
 * when the view is created. Back and Next/Done first copy the adapter's selection into this page's
 * result, then move the manager or finish it. The Done button is enabled only while at least one
 * answer is selected.
 */
using System;
using System.Linq;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Gartatec.Droid;
using Gartatec.Droid.Lifecycle;
using Gartatec.Droid.Widget;
using Resource = M2.Resource;

namespace Gartatec.Fep.App
{
    public class SurveyPagerFragment : Fragment
    {
        const string POSITION_KEY = "position_key";
        SurveyViewModel _viewModel;
        RecyclerView _recyclerView;
        SurveyPagerAdapter _adapter;
        /// <summary>
        /// The page this fragment shows is fixed from Arguments and is independent of the manager's
        /// current index.
        /// </summary>
        int _position;
        Button _btnDone;

        public static SurveyPagerFragment Create(int position)
        {
            var instance = new SurveyPagerFragment();
            var args = new Bundle();
            args.PutInt(POSITION_KEY, position);
            instance.Arguments = args;
            return instance;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var root = inflater.Inflate(Resource.Layout.fragment_survey, container, false);
            InitViewModel();
            InitViews(root);
            return root;
        }

        void InitViewModel()
        {
            _position = Arguments.GetInt(POSITION_KEY);
            // Scoped to the activity, so all pages read and write the same results.
            _viewModel = Activity.CreateViewModel<SurveyViewModel>();
        }

        void InitViews(View view)
        {
            //Back
            var back = view.FindViewById<ImageButton>(Resource.Id.ibBack);
            // Invisible rather than gone, so the layout keeps its space on the first page.
            back.Visibility = _viewModel.IsFirst(_position) ? ViewStates.Invisible : ViewStates.Visible;
            back.Click += (s, e) => BackClicked();
            var drawable = ContextCompat.GetDrawable(Context, Resource.Drawable.icon_left_arrow);
            var color = new Android.Graphics.Color(ContextCompat.GetColor(Context, Resource.Color.gray4));
            drawable.SetColorFilter(new Android.Graphics.PorterDuffColorFilter(color, Android.Graphics.PorterDuff.Mode.SrcAtop));
            back.Background = drawable;

            //Next
            _btnDone = view.FindViewById<Button>(Resource.Id.btnDone);
            // The label uses this fragment's position, while DoneClicked asks the manager's
            // IsLast; the two agree while the manager's index equals this page.
            _btnDone.Text = _viewModel.IsLast(_position) ? GetString(Resource.String.Done) : GetString(Resource.String.Next);
            _btnDone.Click += (s, e) => DoneClicked();

            //Title
            view.FindViewById<TextView>(Resource.Id.tvTilte).Text = _viewModel.GetTitle(_position);

            //Header
            view.FindViewById<TextView>(Resource.Id.tvHeader).Text = _viewModel.GetHeader(_position);

            //RecyclerView
            _recyclerView = view.FindViewById<RecyclerView>(Resource.Id.recyclerView);
            // The adapter starts with an empty selection, so answers saved earlier for this page
            // are not shown again, and Done starts disabled.
            _adapter = new SurveyPagerAdapter(_viewModel.GetFiled(_position), _viewModel.CanInputOther(_position), _viewModel.CanMultipleSelect(_position));
            // Seven dp are converted to pixels for the vertical gap between rows.
            var spaceDecoration = Gartatec.Droid.Utils.DeviceUtil.Dip2Px(Context, 7);
            _recyclerView.AddItemDecoration(new SpaceListItemDecoration(0, spaceDecoration));
            _recyclerView.SetAdapter(_adapter);
            _recyclerView.SetLayoutManager(new LinearLayoutManager(Context));
            _adapter.NotifyDataSetChanged();
            _adapter.ItemClicked += (s, e) => ItemClicked(e);
            // Sets the initial button state, since ItemClicked fires only on later changes.
            RefreshButtonState();
        }

        void ItemClicked(int position)
        {
            RefreshButtonState();
        }

        void RefreshButtonState()
        {
            // Enabled when SelectedData has any entry, including typed text.
            _btnDone.Enabled = _adapter.SelectedData.Any();
            var color = _btnDone.Enabled ? ContextCompat.GetColor(Context, Resource.Color.yellow4) : ContextCompat.GetColor(Context, Resource.Color.gray4);
            _btnDone.SetBackgroundColor(new Android.Graphics.Color(color));
        }

        void BackClicked()
        {
            // Saving before moving keeps this page's answers even when going back.
            SaveData();
            _viewModel.SurveyManager.GoBack();
        }

        void DoneClicked()
        {
            SaveData();
            // On the manager's last page the survey finishes; otherwise it moves forward one page.
            if (_viewModel.SurveyManager.IsLast)
            {
                _viewModel.SurveyManager.Finish();
            }
            else
            {
                _viewModel.SurveyManager.GoNext();
            }
        }

        void SaveData()
        {
            // Passes the adapter's live list; SaveData copies the entries into the page result.
            _viewModel.SaveData(_position, _adapter.SelectedData);
        }
    }
}
