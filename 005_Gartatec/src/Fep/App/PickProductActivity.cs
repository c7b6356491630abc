/*
 * Lets the user pick one product and returns its FepID to the caller, with subclasses that narrow
 * the list for floor, wall, stairway, worksheet, grout and stringer picks. CreateIntent stores the
 * database in ParameterPool under a fresh GUID and passes that key as an intent extra;
 * InitParameters reads the key and fetches the database. OnCreate either shows a syncing message
 * or builds a sorted, label-grouped recycler view. The search view comes from the options menu and
 * re-filters on each text change. A row tap puts the FepID in the result intent, and the caller
 * resolves it with GetProductFromData against its own database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Gartatec.Droid.App;
using Gartatec.Droid.Dialogs;
using Gartatec.Droid.Utils;
using Gartatec.Droid.Widget;
using Gartatec.Production;
using Gartatec.Utilities;
using StringComparison = System.StringComparison;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using Gartatec.Fep.App.Products.Widges;
using SearchView = AndroidX.AppCompat.Widget.SearchView;

namespace Gartatec.Fep.App
{
	[Activity(
		Label = "@string/products",
		ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
	public class PickProductActivity : BaseActivity, LabelDecoration.IDecorationCallback, View.IOnTouchListener
	{
		/// <summary>
		/// Protected so the subclasses' LoadProducts overrides can read it.
		/// </summary>
		protected IProductDatabase _productDatabase;
		protected string _searchText = string.Empty;
		private const string PRODUCT_DATABASE_KEY = "product_database_key";
		private const string PRODUCT_ID_KEY = "product_id_key";
		private ProductsRecyclerViewAdapter _adapter;
		private SearchView _searchView;

		/// <summary>
		/// subType is the activity class to start, either this class or one of the subclasses
		/// below. A new GUID key gives each launch its own pool slot.
		/// </summary>
		public static Intent CreateIntent(Context context, Type subType, IProductDatabase productDatabase)
		{
			var intent = new Intent(context, subType);
			var productDatabaseKey = Guid.NewGuid().ToString();

			ParameterPool.Instance.PutParameter(productDatabaseKey, productDatabase);
			intent.PutExtra(PRODUCT_DATABASE_KEY, productDatabaseKey);
			return intent;
		}
			
		/// <summary>
		/// Returns null for a null database, a null intent, a missing or empty id, or an id that
		/// matches no product. Ids must match exactly, and the first match wins if FepIDs repeat.
		/// </summary>
		public static IProduct GetProductFromData(IProductDatabase productDatabase, Intent data)
		{
			if (productDatabase == null
			    || data == null)
				return null;

			var productId = GetProductIdFromIntent(data);

			if (string.IsNullOrEmpty(productId))
				return null;

			return productDatabase.Products.FirstOrDefault(p => p.FepID == productId);
		}

		protected static string GetProductIdFromIntent(Intent data)
		{
			return data.GetStringExtra(PRODUCT_ID_KEY);
		}

		protected override void InitParameters()
		{
			base.InitParameters();

			var productDatabaseKey = Intent.GetStringExtra(PRODUCT_DATABASE_KEY);
			_productDatabase =
				ParameterPool.Instance.GetParameter<IProductDatabase>(productDatabaseKey);
		}

	    protected override void OnCreate(Bundle savedInstanceState)
	    {
		    base.OnCreate(savedInstanceState);

		    // The dialog's callback finishes the activity without a result; no content view is set
		    // in this branch.
		    if (_productDatabase == null)
		    {
		        MessageDialogFragment.Create(this,
		                GetString(Gartatec.ValvoLio.Resource.String.message_dialog_title),
		                GetString(Gartatec.ValvoLio.Resource.String.product_syncing),
		                d =>
		                {
		                    d.Dismiss();
		                    Finish();
		                })
	            .Show(SupportFragmentManager, string.Empty);
		    }
		    else
		    {
		        var products = LoadProducts();
		        ProductUtils.SortProduct(products);

		        // Here the recycler view built in code becomes the whole content view, rather than
		        // being taken from a layout.
		        RecyclerView recyclerView = CreateRecyclerView();
		        _adapter = CreateAdapter();
		        _adapter.Data = products;
		        // Runs in addition to the handler CreateAdapter attached, which sets the result
		        // and finishes.
		        _adapter.ItemClicked += (s, m) => ClearSearchFocus();
		        recyclerView.SetAdapter(_adapter);
		        recyclerView.SetOnTouchListener(this);
		        SetContentView(recyclerView);
		    }
	    }

		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			MenuInflater.Inflate(Gartatec.ValvoLio.Resource.Menu.pick_product, menu);
			// The search view exists only once the menu is inflated, which is why ClearSearchFocus
			// guards against null.
			_searchView = (SearchView) menu.FindItem(Gartatec.ValvoLio.Resource.Id.action_search).ActionView;
			_searchView.QueryHint = GetString(Gartatec.ValvoLio.Resource.String.action_search);
			_searchView.QueryTextChange += (s, e) =>
			{
				_searchText = e.NewText;
				RefreshData();
			};
			_searchView.QueryTextSubmit += (s, e) => ClearSearchFocus();
			return base.OnCreateOptionsMenu(menu);
		}

		private void ClearSearchFocus()
		{
			_searchView?.ClearFocus();
		}

		private void RefreshData()
		{
			var products = LoadProducts();
			if (!string.IsNullOrEmpty(_searchText))
			{
				// Matches titles ignoring case under the current culture.
				products = products.Where(
					p => ProductHelper.GetProductTitle(p).ComparisonContains(_searchText, StringComparison.CurrentCultureIgnoreCase))
					.ToList();
			}
			
			ProductUtils.SortProduct(products);
			_adapter.Data = products;
			_adapter.NotifyDataSetChanged();
		}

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

			recyclerView.SetOnTouchListener(this);
			return recyclerView;
		}
		
		private ProductsRecyclerViewAdapter CreateAdapter()
		{
			// The adapter is captured by the lambda so ItemClick can look up the tapped row in the
			// adapter's current, possibly filtered, data.
			var adapter = new ProductsRecyclerViewAdapter();
			adapter.ItemClicked += (s, e) => ItemClick(adapter, e);
			return adapter;
		}

		/// <summary>
		/// e.Position indexes the displayed list, so after filtering it still maps to the row the
		/// user saw. Virtual so a subclass can return something else.
		/// </summary>
		protected virtual void ItemClick(ProductsRecyclerViewAdapter adapter, ItemClickEventArgs e)
		{
			var data = new Intent();
			data.PutExtra(PRODUCT_ID_KEY, adapter.GetItem(e.Position).FepID);
			SetResult(Result.Ok, data);
			Finish();
		}

		/// <summary>
		/// The base list is whatever GetLinearProduct returns for the database's products; each
		/// subclass below replaces this with its own filter.
		/// </summary>
		protected virtual List<IProduct> LoadProducts()
		{
			var products = _productDatabase.Products;
			return products.GetLinearProduct();
		}

		/// <summary>
		/// Orders by product type, then by FepID ignoring case with ordinal comparison.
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
		/// Called by LabelDecoration for each position; a position with no product gets an empty
		/// label.
		/// </summary>
		public string GetGroupLabel(int position)
		{
			var product = _adapter.GetItem(position);
			if (product == null)
				return string.Empty;

			return ProductUtils.GetProductTypeLabel(product, this);
		}

		/// <summary>
		/// Returning false leaves the touch to the recycler view, so scrolling and row taps still
		/// work.
		/// </summary>
		public bool OnTouch(View v, MotionEvent e)
		{
			if (v != null && v is RecyclerView && e.Action == MotionEventActions.Up)
				ClearSearchFocus();

			return false;
		}
	}

	/// <summary>
	/// Each subclass only overrides LoadProducts and inherits search, sort and click handling; its
	/// own Activity attribute lets CreateIntent start it by type.
	/// </summary>
	[Activity(
		Label = "@string/products",
		ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
	public class PickFloorProductActivity : PickProductActivity
	{
		protected override List<IProduct> LoadProducts()
		{
			var products = _productDatabase.Products;
			// Floor picks exclude base-molding tiles, products measured in centimetres and
			// linear (stairway stringer) products.
			var tileProducts =
				products.Where(p => !(p is ITileProduct tileProduct
				                      && tileProduct.PolyType == TilePolyType.BaseMolding))
					.Where(p => p.Unit != ProductUnit.Centimeter
					            && p.AssignType != AssignType.Linear)
					.ToList();
			return tileProducts;
		}
	}

	[Activity(
		Label = "@string/products",
		ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
	public class PickWallProductActivity : PickProductActivity
	{
		protected override List<IProduct> LoadProducts()
		{
			var products = _productDatabase.Products;
			// Wall picks keep only area products (what wall regions take), with base-molding tiles still excluded.
			var wallProducts =
				products.Where(p => !(p is ITileProduct tileProduct
				                      && tileProduct.PolyType == TilePolyType.BaseMolding))
					.Where(p => p.AssignType == AssignType.Area)
					.ToList();
			return wallProducts;
		}
	}

	[Activity(
		Label = "@string/products",
		ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
	public class PickStairwayProductActivity : PickProductActivity
	{
		/// <summary>
		/// Unlike the floor picker, linear products stay in the list; only base-molding tiles and
		/// centimetre products are removed.
		/// </summary>
		protected override List<IProduct> LoadProducts()
		{
			var products = _productDatabase.Products;
			var tileProducts =
				products.Where(p => !(p is ITileProduct tileProduct
				                      && tileProduct.PolyType == TilePolyType.BaseMolding))
					.Where(p => p.Unit != ProductUnit.Centimeter)
					.ToList();
			return tileProducts;
		}
	}

	[Activity(
		Label = "@string/products",
		ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
	public class PickWorkSheetProductActivity : PickProductActivity
	{
		protected override List<IProduct> LoadProducts()
		{
			var products = _productDatabase.Products;
			// Add-ons are hidden unless their type is Count. Every non-add-on product is
			// kept.
			var tileProducts =
				products.Where(p => !p.IsAddon
				                    || p.ProdTypeExt.ProdType == ProductType.Count)
					.ToList();
			return tileProducts;
		}
	}

	[Activity(
		Label = "@string/products",
		ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
	public class PickGroutProductActivity : PickProductActivity
	{
		/// <summary>
		/// Keeps only grout-type products, with no unit or molding filter.
		/// </summary>
		protected override List<IProduct> LoadProducts()
		{
			var products = _productDatabase.Products;
			var groutProducts =
				products.Where(p => p.ProdTypeExt.ProdType == ProductType.Grout)
					.ToList();
			return groutProducts;
		}
	}

	[Activity(
		Label = "@string/products",
		ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
	public class PickStringerProductActivity : PickProductActivity
	{
		protected override List<IProduct> LoadProducts()
		{
			var products = _productDatabase.Products;
			// Stringer picks are exactly the linear products (what stringers take), with no unit or molding
			// filter.
			var stringerProducts = products.Where(p => p.AssignType == AssignType.Linear).ToList();

			return stringerProducts;
		}
	}
}
