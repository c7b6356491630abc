/*
 * Shows three product lists (all, favorite, add-on) as child fragments and switches between them
 * with a radio group. Each child is kept in a sparse array keyed by its radio button id. It is
 * added to the child fragment manager with that id as its tag, so children that survive a view
 * recreation are found again by tag. Checking a tab hides every known child in one transaction,
 * then either creates the selected child on first use or refreshes it, and sets which toolbar
 * buttons show. Updates made in the all-products child refresh the favorites child.
 */
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using System;

namespace Gartatec.Fep.App
{
    public class ProductsContainerFragment : BaseProductsFragment
    {
        public Action<object, Droid.Widget.ItemClickEventArgs> ClickLableButton;
        private ImageView _lableListButton;

        private ImageView _addNewProductButton;

        /// <summary>
        /// Children that have been created or restored, keyed by their tab's radio button id. A
        /// child stays here once created and is only hidden when another tab is checked.
        /// </summary>
        private SparseArray<BaseProductsFragment> _productsFragmentArray;

        private RadioGroup _productGroup;

        private View _rootView;

        /// <summary>
        /// The tab ids are the radio button resource ids; they also serve as array keys and, as
        /// strings, as fragment tags.
        /// </summary>
        private const int ALL_TAB_ID = Resource.Id.all_product_button;
        private const int FAVORITE_TAB_ID = Resource.Id.favorite_product_button;
        private const int ADD_ON_TAB_ID = Resource.Id.add_on_group_button;

        private RadioButton _allProductButton;

        private RadioButton _addOnButton;

        public static ProductsContainerFragment NewInstance(string projectId)
        {
            return new ProductsContainerFragment
            {
                Arguments = CreateArguments(projectId)
            };
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _rootView = inflater.Inflate(Resource.Layout.product_container_fragment, container, false);

            InitView(_rootView);

            return _rootView;
        }

        private void InitView(View view)
        {
            _lableListButton = view.FindViewById<ImageView>(Resource.Id.label_list_button);
            _addNewProductButton = view.FindViewById<ImageView>(Resource.Id.add_new_product_button);
            _productGroup = view.FindViewById<RadioGroup>(Resource.Id.product_toggle_group);

            _lableListButton.Click += (s, e) => { OpenLabelWindow(s as View); };
            _addNewProductButton.Click += (s, e) => { PreAddNewProduct(); };
            _productsFragmentArray = new SparseArray<BaseProductsFragment>();
            // Restoring must come before the first Check. Otherwise the switch finds no entry and
            // adds a second fragment under a tag the surviving one already holds.
            RestoreChildFragment(ALL_TAB_ID);
            RestoreChildFragment(FAVORITE_TAB_ID);
            RestoreChildFragment(ADD_ON_TAB_ID);
            _allProductButton = view.FindViewById<RadioButton>(ALL_TAB_ID);
            _addOnButton = view.FindViewById<RadioButton>(ADD_ON_TAB_ID);
            // The listener is attached before Check, so the initial check of the All tab runs
            // SwitchProductsFragment and shows its child.
            _productGroup.CheckedChange += (s, e) => { SwitchProductsFragment(e.CheckedId); };
            _productGroup.Check(ALL_TAB_ID);
        }

        private void RestoreChildFragment(int tabId)
        {
            var fragment = ChildFragmentManager.FindFragmentByTag(tabId.ToString()) as BaseProductsFragment;

            if (fragment == null)
            {
                return;
            }

            var allProductFragment = fragment as PadAllProductsFragment;

            if (allProductFragment != null)
            {
                // A restored all-products child gets the same callback that CreateProductsFragment
                // sets, so its product updates still refresh the favorites tab if that tab has
                // been opened.
                allProductFragment.UpdateProductAction = () => _productsFragmentArray.Get(FAVORITE_TAB_ID)?.RefreshData();
            }

            _productsFragmentArray.Put(tabId, fragment);
        }

        private void OpenLabelWindow(View view)
        {
            // The cast yields null unless the checked tab holds the all-products child, so the
            // label window opens only from the All tab.
            var currentFragment = _productsFragmentArray.Get(_productGroup.CheckedRadioButtonId) as PadAllProductsFragment;

            currentFragment?.OpenLabelWindow(view);
        }

        public void PreAddNewProduct()
        {
            // The child is looked up here and captured by the lambda, so ModifyData acts on the
            // tab that was checked at click time.
            var fragment = _productsFragmentArray.Get(_productGroup.CheckedRadioButtonId);

            ModifyData(() => { fragment?.AddNewProduct(); });
        }

        private void SwitchProductsFragment(int checkedId)
        {
            var fragmentTransaction = ChildFragmentManager.BeginTransaction();

            var count = _productsFragmentArray.Size();

            for (var i = 0; i < count; ++i)
            {
                var localFragment = _productsFragmentArray.ValueAt(i);

                fragmentTransaction.Hide(localFragment);
            }

            var currentFragment = _productsFragmentArray.Get(checkedId);

            // On the first visit the child is built and tagged with the tab id; on later visits it
            // is reused and its data reloaded.
            if (currentFragment == null)
            {
                currentFragment = CreateProductsFragment(checkedId);

                _productsFragmentArray.Append(checkedId, currentFragment);
                fragmentTransaction.Add(Resource.Id.product_fragment_container, currentFragment, checkedId.ToString());
            }
            else
            {
                currentFragment.RefreshData();
            }

            fragmentTransaction.Show(currentFragment);

            fragmentTransaction.Commit();

            // Both buttons are hidden first and then shown per tab: All shows label and add,
            // Add-on shows add only, Favorite shows neither.
            SetViewVisibility();

            switch (checkedId)
            {
                case ADD_ON_TAB_ID:
                    _addNewProductButton.Visibility = ViewStates.Visible;
                    break;
                case ALL_TAB_ID:
                    _lableListButton.Visibility = ViewStates.Visible;
                    _addNewProductButton.Visibility = ViewStates.Visible;
                    break;
            }
        }

        /// <summary>
        /// Any id other than the three tab ids leaves the result null.
        /// </summary>
        private BaseProductsFragment CreateProductsFragment(int checkedId)
        {
            BaseProductsFragment fragment = null;

            switch (checkedId)
            {
                case ALL_TAB_ID:

                    var allProductFragment = PadAllProductsFragment.NewInstance(ProjectId);

                    allProductFragment.UpdateProductAction = () => _productsFragmentArray.Get(FAVORITE_TAB_ID)?.RefreshData();

                    fragment = allProductFragment;
                    break;

                case FAVORITE_TAB_ID:

                    fragment = PadFavoriteProductsFragment.NewInstance(ProjectId);
                    break;

                case ADD_ON_TAB_ID:

                    fragment = PadProductAddonsFragment.NewInstance(ProjectId);
                    break;
            }

            return fragment;
        }

        private void SetViewVisibility()
        {
            _lableListButton.Visibility = ViewStates.Invisible;
            _addNewProductButton.Visibility = ViewStates.Invisible;
        }

        /// <summary>
        /// Setting Checked raises the group's CheckedChange, which runs SwitchProductsFragment.
        /// </summary>
        public void ShowAllProductPage()
        {
            _allProductButton.Checked = true;
        }

        public void ShowAddonProductPage()
        {
            _addOnButton.Checked = true;
        }

        /// <summary>
        /// Only children that have been created or restored are refreshed; a tab that was never
        /// opened has no entry and is skipped.
        /// </summary>
        public override void RefreshData()
        {
            if (_productsFragmentArray.Get(ALL_TAB_ID) != null)
            {
                _productsFragmentArray.Get(ALL_TAB_ID).RefreshData();
            }

            if (_productsFragmentArray.Get(FAVORITE_TAB_ID) != null)
            {
                _productsFragmentArray.Get(FAVORITE_TAB_ID).RefreshData();
            }

            if (_productsFragmentArray.Get(ADD_ON_TAB_ID) != null)
            {
                _productsFragmentArray.Get(ADD_ON_TAB_ID).RefreshData();
            }
        }
    }
}
