/*
 * Shows an editable list of grout coverage entries for a volume product in a dialog, with add,
 * edit, duplicate, delete, cancel and done actions. The Create methods put the product in a
 * GroutCoverageViewModel owned by the activity or the calling fragment. They record which owner
 * was used and register a fragment-result listener under a random request key. OnCreate finds the
 * view model on that owner and observes its LiveData, while InitView builds the adapter and
 * buttons. Edits go to the view model and come back through the observers, and Done saves to the
 * product, then posts the result that runs okAction.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.Lifecycle;
using AndroidX.RecyclerView.Widget;
using Gartatec.Droid.Dialogs;
using Gartatec.Droid.Lifecycle;
using System;

namespace Gartatec.Fep.App
{
    public class GroutCoverageDialogFragment : AndroidX.Fragment.App.DialogFragment
    {
        /// <summary>
        /// Argument keys: the per-instance result key, and whether a fragment rather than the
        /// activity owns the view model.
        /// </summary>
        const string REQUEST_KEY = "request_key";
        const string IS_FROM_FRAGMENT_KEY = "is_from_fragment_key";

        TextView _tvTotal;
        GroutCoverageViewModel _viewModel;
        GroutCoverageAdapter _adapter;

        /// <summary>
        /// Activity variant: the listener sits on SupportFragmentManager, so the dialog must be
        /// shown on that manager for Done's ParentFragmentManager result to reach it.
        /// </summary>
        public static GroutCoverageDialogFragment Create(FragmentActivity fa, Gartatec.Production.IVolumeProduct product, Action<DialogFragment> okAction)
        {
            fa.CreateViewModel<GroutCoverageViewModel>().Product = product;

            var fragment = new GroutCoverageDialogFragment();
            // SetOkAction runs first because it creates Arguments when missing, which PutBoolean
            // on the next line relies on.
            fragment.SetOkAction(fa.SupportFragmentManager, fa, okAction);
            fragment.Arguments.PutBoolean(IS_FROM_FRAGMENT_KEY, false);
            return fragment;
        }

        /// <summary>
        /// Fragment variant: the view model belongs to the calling fragment and the listener to its
        /// ChildFragmentManager.
        /// </summary>
        public static GroutCoverageDialogFragment Create(Fragment fragment, Gartatec.Production.IVolumeProduct product, Action<DialogFragment> okAction)
        {
            fragment.CreateViewModel<GroutCoverageViewModel>().Product = product;

            var result = new GroutCoverageDialogFragment();
            result.SetOkAction(fragment.ChildFragmentManager, fragment, okAction);
            result.Arguments.PutBoolean(IS_FROM_FRAGMENT_KEY, true);
            return result;
        }

        void SetOkAction(FragmentManager fm, ILifecycleOwner owner, Action<DialogFragment> okAction)
        {
            // A fresh UUID per dialog keeps listeners of different dialogs on the same manager
            // from answering each other's results.
            var requestKey = Java.Util.UUID.RandomUUID().ToString();
            if (Arguments == null)
            {
                Arguments = new Bundle();
            }
            Arguments.PutString(REQUEST_KEY, requestKey);
            // The listener is tied to owner's lifecycle and passes this dialog to okAction; it
            // does not dismiss the dialog.
            fm.SetFragmentResultListener(requestKey!, owner, new FragmentResultListener((k, b) =>
            {
                okAction?.Invoke(this);
            }));
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Looks the view model up on the same kind of owner that Create used, as recorded
            // under IS_FROM_FRAGMENT_KEY.
            if (Arguments.GetBoolean(IS_FROM_FRAGMENT_KEY))
            {
                _viewModel = RequireParentFragment().CreateViewModel<GroutCoverageViewModel>();
            }
            else
            {
                _viewModel = RequireActivity().CreateViewModel<GroutCoverageViewModel>();
            }

            // These observers follow the fragment's lifecycle and deliver only once it is started,
            // after OnCreateView has created _adapter and _tvTotal.
            _viewModel.LdItemsUpdated.Observe(this,
                new CustomDataObserver<System.Collections.Generic.List<GroutCoverageData>>(v =>
                {
                    _adapter.SubmitList(v);
                }));
            _viewModel.LdSumUpdated.Observe(this,
                new CustomDataObserver<string>(v =>
                {
                    _tvTotal.Text = v;
                }));
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            Dialog.RequestWindowFeature((int)WindowFeatures.NoTitle);
            View view = inflater.Inflate(Resource.Layout.dialog_grout_coverage, container, false);
            InitView(view);

            // Fills the list at once from the current collection instead of waiting for the next
            // LdItemsUpdated post.
            _adapter.SubmitList(_viewModel.GroutCoverageItems);

            return view;
        }

        public override void OnResume()
        {
            base.OnResume();
            // Reapplied on every resume and configuration change because the screen size, and with
            // it the window size, can change on rotation.
            SetScreenSize();
        }

        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
            SetScreenSize();
        }

        void SetScreenSize()
        {
            var window = Dialog!.Window;
            window!.SetBackgroundDrawable(new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.White));
            WindowManagerLayoutParams layoutParams = window.Attributes;
            layoutParams.Gravity = GravityFlags.Center | GravityFlags.CenterHorizontal;
            // Tablets get 60% of width and height. Phones get full width and 60% height, e.g. a
            // 1080 by 2340 screen gives a 1080 by 1404 window.
            if (Gartatec.ValvoLio.Setting.Setting.IsPad())
            {
                layoutParams.Width = (int)(Gartatec.Droid.Utils.DeviceUtil.GetScreenWidth(Context) * 0.6);
                layoutParams.Height = (int)(Gartatec.Droid.Utils.DeviceUtil.GetScreenHeight(Context) * 0.6);
            }
            else
            {
                layoutParams.Width = Gartatec.Droid.Utils.DeviceUtil.GetScreenWidth(Context);
                layoutParams.Height = (int)(Gartatec.Droid.Utils.DeviceUtil.GetScreenHeight(Context) * 0.6);
            }
            window.Attributes = layoutParams;
        }

        void InitView(View view)
        {
            // LogicVolumePerUnit reads Product, so Product must already be set in the view model.
            _adapter = new GroutCoverageAdapter(_viewModel.LogicVolumePerUnit);
            _adapter.ItemClicked += (s, e) =>
            {
                ItemClicked(e);
            };
            _adapter.MenuClicked += MenuClicked;

            RecyclerView rv = view.FindViewById<RecyclerView>(Resource.Id.rv);
            rv.SetLayoutManager(new LinearLayoutManager(Context));
            rv.SetAdapter(_adapter);
            rv.AddItemDecoration(new DividerItemDecoration(Context, (int)Android.Widget.Orientation.Vertical)!);

            var tvCancel = view.FindViewById<TextView>(Resource.Id.tvCancel)!;
            var tvDone = view.FindViewById<TextView>(Resource.Id.tvDone)!;
            var tvAdd = view.FindViewById<TextView>(Resource.Id.tvAdd)!;
            tvAdd.Click += (s, e) => { AddData(); };
            tvDone.Click += (s, e) => { Done(); };
            tvCancel.Click += (s, e) => { Cancel(); };

            _tvTotal = view.FindViewById<TextView>(Resource.Id.tvTotal)!;

            // The area unit follows the same Imperial check the adapter uses for its area divisor,
            // so the heading matches the numbers.
            string areaUnitName = Gartatec.Measurement.Measure.CurrentSystem == Measurement.MeasureSystem.Imperial ? "SF" : "M²";
            string boxName = _viewModel.Product.BoxName;
            view.FindViewById<TextView>(Resource.Id.tvLabel)!.Text = areaUnitName + "/" + boxName;

            string flowUnitName = Gartatec.Production.ProductHelper.UnitToString(_viewModel.Product.Unit);
            view.FindViewById<TextView>(Resource.Id.tvLabel1)!.Text = flowUnitName + "/" + boxName;
        }

        void Cancel()
        {
            Dismiss();
        }

        void Done()
        {
            // Saves before posting the result, so okAction sees the product already updated;
            // dismissing is left to okAction.
            _viewModel.SaveData();

            string requestKey = Arguments.GetString(REQUEST_KEY)!;
            Bundle result = new Bundle();
            ParentFragmentManager.SetFragmentResult(requestKey, result);
        }

        void ItemClicked(int position)
        {
            // position comes from the adapter's BindingAdapterPosition. The edit dialog's ok
            // action replaces the entry at this captured position with its DataContext, then
            // dismisses the edit dialog.
            GroutCoverageData item = _viewModel.GroutCoverageItems[position];
            var fragment = EditGroutCoverageItemDialogFragment.Create(
                this,
                item.Item,
                _viewModel.Product,
                (d) =>
                {
                    _viewModel.UpdateItem(d.DataContext!, position);
                    d.Dismiss();
                });
            fragment.Show(ChildFragmentManager, string.Empty);
        }

        void MenuClicked(object? sender, int position)
        {
            // sender is the row's menu ImageView as raised by the adapter, used here as the popup
            // anchor; menu ids other than delete and duplicate are ignored.
            PopupMenu pm = new PopupMenu(Context, sender as View);
            pm.Inflate(Gartatec.Fep.Core.Resource.Menu.grout_coverage_popup_menu);
            pm.MenuItemClick += (s, e) =>
            {
                switch (e.Item?.ItemId!)
                {
                    case Gartatec.Fep.Core.Resource.Id.action_delete:
                        Delete(position);
                        break;
                    case Gartatec.Fep.Core.Resource.Id.action_duplicate:
                        Duplicate(position);
                        break;
                }
            };
            pm.Show();
        }

        /// <summary>
        /// Delete, Duplicate and AddData only forward to the view model; its collection change then
        /// refreshes the list and total through LiveData.
        /// </summary>
        void Delete(int position)
        {
            _viewModel.DeleteItem(position);
        }

        void Duplicate(int position)
        {
            _viewModel.Duplicate(position);
        }

        void AddData()
        {
            _viewModel.AddItem();
        }
    }
}
