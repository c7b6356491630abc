/*
 * Shows the recycle bin as a centered dialog: a checkable list of deleted project files with
 * select-all, recover, permanent delete and close controls. OnCreateView builds the views, then
 * OnViewCreated attaches the view model and loads the list. Recover and delete go to the view
 * model, which sets DataChanged, and the observer reloads the list and resets the buttons. Button
 * state is recomputed from the adapter's check count after every row click, select-all toggle and
 * reload.
 */
using Android.OS;
using AndroidX.Core.Content;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.Lifecycle;
using Gartatec.Droid.Dialogs;
using Gartatec.Droid.Lifecycle;
using Gartatec.Droid.Widget;
using Gartatec.ValvoLio.Setting;

namespace Gartatec.Fep.App
{
    public class RecycleBinDialogFragment : DialogFragment
    {
        private RecycleBinAdapter _adapter;
        private Button _recover, _delete;
        private TextView _selectAll;
        private RecycleBinViewModel _viewModel;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The no-title feature has to be requested before the dialog's content is set, which
            // is why it happens before the layout is returned.
            this.Dialog.RequestWindowFeature((int)WindowFeatures.NoTitle);
            View view = inflater.Inflate(Resource.Layout.popup_fragment_recylebin, container, false);
            InitView(view);
            return view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // The provider keys the view model to this fragment, so the same instance comes back
            // when the view is recreated.
            _viewModel = RecycleBinViewModel.CreateViewModel(this);
            _viewModel.DataChanged.Observe(this, new CustomObserver((v) =>
            {
                LoadData();
                RefreshButton();
            }));
            // A fresh DataChanged holds no value and does not call the observer, so the first fill
            // of the list happens here.
            LoadData();
        }

        public override void OnResume()
        {
            base.OnResume();
            // Sizing runs on every resume and configuration change because the screen size it
            // scales can differ each time.
            SetScreenSize();
        }

        private void SetScreenSize()
        {
            Android.Views.Window window = Dialog.Window;
            window.SetBackgroundDrawable(new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.White));
            var param = window.Attributes;
            // Tablets get half the screen width and 60% of its height, phones get 80% and 70%. For
            // example, a 1080 x 2340 phone screen gives an 864 x 1638 window, with fractions cut
            // off by the int cast.
            if (Setting.IsPad())
            {
                param.Width = (int)(Gartatec.Droid.Utils.DeviceUtil.GetScreenWidth(Context) * 0.5);
                param.Height = (int)(Gartatec.Droid.Utils.DeviceUtil.GetScreenHeight(Context) * 0.6);
            }
            else
            {
                param.Width = (int)(Gartatec.Droid.Utils.DeviceUtil.GetScreenWidth(Context) * 0.8);
                param.Height = (int)(Gartatec.Droid.Utils.DeviceUtil.GetScreenHeight(Context) * 0.7);
            }
            param.Gravity = GravityFlags.Center;
            window.Attributes = param;
        }

        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
            SetScreenSize();
        }

        private void Select()
        {
            // Acts as a toggle: if every item is already checked it clears all checks, otherwise
            // it checks all.
            if (_adapter.IsAllItemChecked)
            {
                UnselectAll();
            }
            else
            {
                SelectAll();
            }
        }
        private void SelectAll()
        {
            _adapter.SetAllItemsChecked(true);
            RefreshButton();
        }
        private void UnselectAll()
        {
            _adapter.SetAllItemsChecked(false);
            RefreshButton();
        }

        private void LoadData()
        {
            // Checks are cleared before the list is replaced so that no checked position carries
            // over onto a different file in the new data.
            _adapter.SetAllItemsChecked(false);
            _adapter.Data = _viewModel.GetDatas();
            _adapter.NotifyDataSetChanged();
        }
        private void RefreshButton()
        {
            if (_adapter.IsAllItemChecked)
            {
                _selectAll.Text = GetString(Resource.String.unselect_all);
            }
            else
            {
                _selectAll.Text = GetString(Resource.String.select_all);
            }
            // Recover and delete are enabled and tinted blue only while at least one row is
            // checked; with none checked they turn gray and stay disabled.
            bool enable = _adapter.CheckCount > 0;
            var color = enable ? new Android.Graphics.Color(ContextCompat.GetColor(Context, Resource.Color.m2_blue)) : Android.Graphics.Color.Gray;
            _recover.Enabled = enable;
            _recover.SetTextColor(color);
            _delete.Enabled = enable;
            _delete.SetTextColor(color);
        }

        private void InitView(View view)
        {
            _adapter = new RecycleBinAdapter();
            _adapter.ItemClicked += (s, e) =>
            {
                RefreshButton();
            };
            var recyclerView = view.FindViewById<AndroidX.RecyclerView.Widget.RecyclerView>(Resource.Id.recycleView);
            recyclerView.SetAdapter(_adapter);
            recyclerView.SetLayoutManager(new AndroidX.RecyclerView.Widget.LinearLayoutManager(Context, AndroidX.RecyclerView.Widget.LinearLayoutManager.Vertical, false));
            _selectAll = view.FindViewById<TextView>(Resource.Id.text7);
            _recover = view.FindViewById<Button>(Resource.Id.button6);
            _delete = view.FindViewById<Button>(Resource.Id.button2);
            // Both buttons start disabled because nothing is checked yet; RefreshButton takes over
            // once a row is clicked or the data reloads.
            _recover.Enabled = false;
            _delete.Enabled = false;

            _recover.Click += (s, e) =>
            {
                Recover();
            };
            _delete.Click += (s, e) =>
            {
                Delete();
            };
            _selectAll.Click += (s, e) =>
            {
                Select();
            };
            view.FindViewById<TextView>(Resource.Id.text4).Click += (s, e) =>
            {
                Dismiss();
            };
        }

        private void Recover()
        {
            // The list is refreshed through the DataChanged observer rather than here.
            _viewModel.Recover(_adapter.CheckedItems);
        }
        private void Delete()
        {
            // Nothing is deleted unless the user confirms the warning; the confirm callback closes
            // the dialog first and then deletes the checked files.
            MessageDialogFragment.Create(this, GetString(Resource.String.warning), 
                GetString(Resource.String.delete_permanently), d =>
            {
                d.Dismiss();
                _viewModel.Delete(_adapter.CheckedItems);

            }).Show(ChildFragmentManager, string.Empty);
        }
    }

}
