/*
 * Lets the user check several products from a product database and hands the checked list back to
 * the caller. CreateIntent puts the database in the shared ParameterPool under a fixed key, and
 * InitParameters reads it back into ProductDatabase, which OnCreate checks after base.OnCreate. If
 * no database is available, a syncing message is shown and the activity closes. Otherwise the
 * sorted products fill a recycler view, and the search view's text re-filters them by title on
 * each change. The Done menu action stores the adapter's checked items in the pool under a second
 * fixed key, where GetResult picks them up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Gartatec.Droid.App;
using Gartatec.Droid.Dialogs;
using Gartatec.Droid.Utils;
using Gartatec.Droid.Widget;
using Gartatec.Production;
using Gartatec.Utilities;
using StringComparison = System.StringComparison;
using AndroidX.RecyclerView.Widget;
using Gartatec.Fep.App.Products.Widges;

namespace Gartatec.Fep.App
{
    [Activity(
        Label = "@string/products",
        ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class PickMultiProductActivity : BaseActivity, LabelDecoration.IDecorationCallback, View.IOnTouchListener
    {
        /// <summary>
        /// Nothing else in this class assigns it; null means no database was supplied, and OnCreate
        /// shows the syncing message instead of the list.
        /// </summary>
        protected IProductDatabase ProductDatabase;
        private ProductsRecyclerViewAdapter _adapter;
        private SearchView _searchView;
        /// <summary>
        /// Both keys are constants, so every instance of this activity shares one pool slot for the
        /// database and one for the result.
        /// </summary>
        private const string PRODUCT_DATABASE_KEY = "product_database_key";
        private const string PICK_RESULT_KEY = "pick_result_key";

        /// <summary>
        /// Current search query; empty means RefreshData applies no title filter.
        /// </summary>
        protected string SearchText = string.Empty;

        /// <summary>
        /// The returned intent carries no extras: the database reaches the activity only through
        /// the pool.
        /// </summary>
        public static Intent CreateIntent(Context context, IProductDatabase productDatabase)
        {
            var intent = new Intent(context, typeof(PickMultiProductActivity));
            ParameterPool.Instance.PutParameter(PRODUCT_DATABASE_KEY, productDatabase);
            return intent;
        }

        /// <summary>
        /// Only Done writes this key, and only when at least one item is checked, so callers should
        /// read it only after an Ok result.
        /// </summary>
        public static IList<IProduct> GetResult()
        {
            return ParameterPool.Instance.GetParameter<IList<IProduct>>(PICK_RESULT_KEY);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Gartatec.ValvoLio.Resource.Layout.activity_pick_multi_product);

            if (ProductDatabase == null)
            {
                // The dialog's callback dismisses it and finishes the activity without calling
                // SetResult.
                MessageDialogFragment.Create(this,
                        GetString(Gartatec.ValvoLio.Resource.String.message_dialog_title),
                        GetString(Gartatec.ValvoLio.Resource.String.product_syncing),
                        d =>
                        {
                            d.Dismiss();
                            Finish();
                        })
                    .Show(SupportFragmentManager, string.Empty);
                // Leaving here skips all list setup, so _adapter and _searchView stay null.
                return;
            }
            else
            {
                var products = LoadProducts();
                // Sorted before the first bind; RefreshData repeats the same sort after every
                // filter.
                ProductUtils.SortProduct(products);
                
                var recyclerView = FindViewById<RecyclerView>(Gartatec.ValvoLio.Resource.Id.recycler_view); 
                recyclerView.SetLayoutManager(new LinearLayoutManager(this));
                // The decoration gets this activity as its callback and asks GetGroupLabel for the
                // label of each position.
                recyclerView.AddItemDecoration(new LabelDecoration(this, this));
                
                _adapter = CreateAdapter();
                _adapter.Data = products;
                // Tapping a row only drops the search focus; the row's checked state is handled by
                // the adapter in Multi mode.
                _adapter.ItemClicked += (s, m) => ClearSearchFocus();
                recyclerView.SetAdapter(_adapter);
                recyclerView.SetOnTouchListener(this);

                _searchView = FindViewById<SearchView>(Gartatec.ValvoLio.Resource.Id.search_view);
                    // Each text change reloads the full list from the database and filters it
                    // again, so clearing the query restores every product.
                    _searchView.QueryTextChange += (s, e) =>
                    {
                        SearchText = e.NewText;
                        RefreshData();
                    };
                    _searchView.QueryTextSubmit += (s, e) => ClearSearchFocus();
            }
        }

        /// <summary>
        /// ToList builds a new list, so the later in-place sort and the filtering never reorder
        /// ProductDatabase.Products itself. Virtual so a subclass can narrow the set.
        /// </summary>
        protected virtual List<IProduct> LoadProducts()
        {
            var products = ProductDatabase.Products;
            
            return products.ToList();
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Gartatec.ValvoLio.Resource.Menu.pick_multi_product_menu, menu);
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Gartatec.ValvoLio.Resource.Id.action_done)
                Done();
            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// With nothing checked, SetResult is never called and the caller gets Android's default
        /// canceled result.
        /// </summary>
        private void Done()
        {
            if (_adapter.CheckedItems != null
                && _adapter.CheckedItems.Count > 0)
            {
                SetResult(Result.Ok);
                ParameterPool.Instance.PutParameter(PICK_RESULT_KEY, _adapter.CheckedItems);
            }
            Finish();
        }

        /// <summary>
        /// Example: the query "oak" keeps a product titled "Dark Oak Plank", because the match
        /// ignores case using ordinal comparison.
        /// </summary>
        private void RefreshData()
        {
            var products = LoadProducts();
            if (!string.IsNullOrEmpty(SearchText))
            {
                products = products.Where(
                        p => ProductHelper.GetProductTitle(p).ComparisonContains(SearchText, StringComparison.OrdinalIgnoreCase))
                    .ToList();
            }
			
            ProductUtils.SortProduct(products);
            _adapter.Data = products;
            _adapter.NotifyDataSetChanged();
        }
		
        /// <summary>
        /// Multi check type lets several rows be checked at once; Done reads them back through
        /// CheckedItems.
        /// </summary>
        private ProductsRecyclerViewAdapter CreateAdapter()
        {
            return new ProductsRecyclerViewAdapter
            {
                CheckType = ItemCheckType.Multi
            };
        }

        /// <summary>
        /// Builds a full-size recycler view with the same linear layout and label decoration that
        /// OnCreate applies to the layout's recycler view.
        /// </summary>
        private RecyclerView CreateRecyclerView()
        {
            var recyclerView = new RecyclerView(this);
            recyclerView.SetBackgroundResource(Gartatec.ValvoLio.Resource.Color.colorRecyclerViewBackground);

            var layoutParams = new RecyclerView.LayoutParams(RecyclerView.LayoutParams.MatchParent,
                RecyclerView.LayoutParams.MatchParent);
            recyclerView.LayoutParameters = layoutParams;

            var layoutManager = new LinearLayoutManager(this);
            recyclerView.SetLayoutManager(layoutManager);
            recyclerView.AddItemDecoration(new LabelDecoration(this, this));
            return recyclerView;
        }

        /// <summary>
        /// Orders by product type, then by FepID ignoring case with ordinal comparison. Example:
        /// for the same type, "a10" comes before "A2" because '1' sorts before '2'.
        /// </summary>
        protected int ProductsSort(IProduct productA, IProduct productB)
        {
            var value = productA.ProdTypeExt.ProdType.CompareTo(productB.ProdTypeExt.ProdType);
            if (value == 0)
            {
                value = string.Compare(productA.FepID, productB.FepID, StringComparison.OrdinalIgnoreCase);
            }
			
            return value;
        }
        
        /// <summary>
        /// A position with no product gets an empty label.
        /// </summary>
        public string GetGroupLabel(int position)
        {
            var product = _adapter.GetItem(position);
            if (product == null)
                return string.Empty;

            return ProductUtils.GetProductTypeLabel(product, this);
        }
		
        /// <summary>
        /// Reads the database back from the fixed key written by CreateIntent.
        /// </summary>
        protected override void InitParameters()
        {
            base.InitParameters();

            ProductDatabase =
                ParameterPool.Instance.GetParameter<IProductDatabase>(PRODUCT_DATABASE_KEY);
        }

        /// <summary>
        /// Only the finger-up event on the recycler view clears focus; returning false leaves the
        /// event to the recycler so scrolling and row taps still work.
        /// </summary>
        public bool OnTouch(View v, MotionEvent e)
        {
            if (v != null && v is RecyclerView && e.Action == MotionEventActions.Up)
                ClearSearchFocus();

            return false;
        }

        private void ClearSearchFocus()
        {
            // The null-conditional covers the case where the search view was never looked up
            // because no database was supplied.
            _searchView?.ClearFocus();
        }
    }
}
