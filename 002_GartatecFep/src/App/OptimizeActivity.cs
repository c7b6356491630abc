/*
 * Lets the user choose which roll products to re-estimate, then applies the chosen estimate
 * options to the project model. Only roll products that have a roll-estimate product are listed.
 * With exactly one such product the list is skipped: that product is checked, the option activity
 * starts at once, and cancelling it closes this activity too. Otherwise the optimize menu item
 * opens the option activity for the checked products, and an OK result re-estimates them in one
 * committed command before finishing.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;


using Android.Views;
using AndroidX.RecyclerView.Widget;


using Gartatec.Fep.App.Products.Widges;
using Gartatec.Fep.App.ViewModels;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Droid.Widget;
using Gartatec.Droid.Utils;
using Gartatec.Production;

namespace Gartatec.Fep.App
{
    [Activity(Label = "@string/optimize", Theme = "@style/AppTheme.NoActionBar", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
	public class OptimizeActivity : AppCompatActivity
	{
		const string PROJECT_ID_KEY = "project_id";
		const string FEP_MODEL_KEY = "OptimizeActivity";
		private CheckBox _selectAllCheckBox;
		private ProductsRecyclerViewAdapter _adapter;
		private BaseDiagramViewModel _viewModel;

		public static Intent CreateIntent(Context context, string projectId)
		{
			var intent = new Intent(context, typeof(OptimizeActivity));
			intent.PutExtra(PROJECT_ID_KEY, projectId);
			return intent;
		}

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);


			SetContentView(Resource.Layout.activity_optimize);
			var toolBar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
			this.SetSupportActionBar(toolBar);

			this.SupportActionBar.SetDisplayHomeAsUpEnabled(true);



			var projectId = Intent.GetStringExtra(PROJECT_ID_KEY);
			_viewModel = BaseDiagramViewModel.CreateViewModel(this, projectId);
			var model = _viewModel.FepModel;
			var products = GetEstimateProducts(model);
			

			_adapter = new ProductsRecyclerViewAdapter
			{
				CheckType = ItemCheckType.Multi,
				Data = products
			};

			// Single-product shortcut: the product is checked first because OnActivityResult
			// re-estimates the adapter's checked items.
			if (products.Count == 1)
			{
				var product = products[0];
				_adapter.CheckItem(product);
				var option = RollEstimateOptionActivity.CreateRollEstimateOption(model, product);
				var intent = RollEstimateOptionActivity.CreateIntent(this, option, model, products, this.Title, true, false, ProductExtensions.GetRollEstimateProduct(model, product));
				this.StartActivityForResult(intent, 1000);
				return;
			}

			var listView = FindViewById<RecyclerView>(Resource.Id.recycler_view);

			var layoutManager = new LinearLayoutManager(this);
			listView.SetLayoutManager(layoutManager);
			listView.AddItemDecoration(new DividerItemDecoration(this, DividerItemDecoration.Vertical));
			listView.SetAdapter(_adapter);
			// Keeps the select-all box in step with the list's check state.
			_adapter.AllItemChecked += ((b) =>
			{
				_selectAllCheckBox.Checked = b;
			});

		}

		private List<IProduct> GetEstimateProducts(IFepModel model)
		{
			return model.Products.Where((p) =>
			{
				return (p is IRollProduct) && ProductExtensions.GetRollEstimateProduct(_viewModel.FepModel, p) != null;
			}).ToList();
		}

		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			if (_adapter == null)
			{
				return base.OnCreateOptionsMenu(menu);
			}
			this.MenuInflater.Inflate(Resource.Menu.choose_product_multi_select_menu, menu);
			_selectAllCheckBox = menu.FindItem(Resource.Id.menu_select_all).ActionView as CheckBox;
			if (_adapter != null)
			{
				// Applies the box's new state to every row.
				_selectAllCheckBox.Click += ((o, e) =>
				{
					_adapter.SetAllItemsChecked(_selectAllCheckBox.Checked);
				});
			}
			return true;
		}


		protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);

			if (resultCode == Result.Ok)
			{
				if(requestCode == 1000)
				{
					var option = RollEstimateOptionActivity.GetRollEstimateOptionData(data);
					var model = _viewModel.FepModel;
					// Re-estimates every checked product with the returned option inside one
					// command scope, commits it and closes the activity.
					using (var scope = model.Model.CommandMgr.Start())
					{
						ModelHelper.ReestimateRollResult(model, true, _adapter.CheckedItems, option);
						model.Model.CommandMgr.Commit();
						this.Finish();
					}
				}
			}
			else
			{
				// A cancel with only one product means the list was never shown, so there is
				// nothing left to choose and the activity closes.
				if (_adapter.ItemCount == 1)
					this.Finish();
			}
		}


		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			switch (item.ItemId)
			{
				case Android.Resource.Id.Home:
					this.Finish();
					break;
				case Resource.Id.menu_optimize:
					OptimizeEstimate();
					break;
			}

			return base.OnOptionsItemSelected(item);
		}

		private void OptimizeEstimate()
		{
			// With no adapter or no checked product there is nothing to optimize, so the activity
			// just closes.
			if (_adapter == null)
			{
				this.Finish();
				return;
			}
			var products = _adapter.CheckedItems;
			if (products == null || products.Count == 0)
			{
				this.Finish();
				return;
			}
			var model = _viewModel.FepModel;
			// The first checked product seeds the options and the roll-estimate product, while all
			// checked products are passed on to be re-estimated.
			var option = RollEstimateOptionActivity.CreateRollEstimateOption(model, products[0]);
			var intent = RollEstimateOptionActivity.CreateIntent(this, option, model, products, this.Title, true, false, ProductExtensions.GetRollEstimateProduct(model, products[0]));
			this.StartActivityForResult(intent, 1000);
		}
	}

}
