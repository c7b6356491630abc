/*
 * Shows a product catalogue for one shape in a dashboard and lets the user pick a product for it.
 * CreateIntent puts the shape in ParameterPool under a new key and passes that key and an
 * only-assigned flag as intent extras. InitParameters reads both values back, and LoadProducts and
 * ItemClick then use them. The product list comes from the shape's model or from the product
 * database, filtered by shape type. A picked product that conflicts with the project opens a
 * message dialog instead of going on as a pick. GetProductFromResult turns the returned intent
 * back into a product from one of the same two lists.
 */
using Android.App;
using Android.Content;
using Gartatec.Droid.Dialogs;
using Gartatec.Fep.App.Products.Widges;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Production;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Gartatec.Fep.App
{
	[Activity(Label = "@string/products", ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation)]
	public class DashboardAddFromCatalogActivity : PickProductActivity
	{
		/// <summary>
		/// Extra name for the ParameterPool key, not for the shape itself.
		/// </summary>
		private const string SHAPE_KEY = "shape_key";
		private const string ONLY_ASSIGNED_KEY = "only_assigned_key";

		/// <summary>
		/// Read by LoadProducts, GetProducts and ItemClick, which dereference it without a null
		/// check, so they rely on InitParameters having run first.
		/// </summary>
		private IShape _shape;
		private bool _onlyAssigned;

		/// <summary>
		/// The intent carries only a string key; the shape object stays in ParameterPool and
		/// InitParameters looks it up again with that key.
		/// </summary>
		public static Intent CreateIntent(Context context, IProductDatabase database, IShape shape, bool onlyAssigned)
		{
			Intent intent = CreateIntent(context, typeof(DashboardAddFromCatalogActivity), database);

			// A new GUID per call gives each launch its own pool entry, so two intents built for
			// different shapes do not overwrite each other's shape.
			var key = Guid.NewGuid().ToString();

			ParameterPool.Instance.PutParameter(key, shape);
			intent.PutExtra(SHAPE_KEY, key);
			intent.PutExtra(ONLY_ASSIGNED_KEY, onlyAssigned);

			return intent;
		}

		/// <summary>
		/// Returns null when any argument is null, when the intent has no product id, or when no
		/// product in the chosen list has that FepID.
		/// </summary>
		public static IProduct GetProductFromResult(Intent data, IProductDatabase productDatabase, IFepModel fepModel, bool isAssigned)
		{
			if(productDatabase == null || data == null || fepModel == null)
			{
				return null;
			}

			var productId = GetProductIdFromIntent(data);

			if(string.IsNullOrEmpty(productId))
			{
				return null;
			}

			// isAssigned picks the same source GetProducts uses: true searches the model's
			// products, false searches the whole database.
			if(isAssigned)
			{
				return fepModel.Products.FirstOrDefault(p => p.FepID == productId);
			}
			else
			{
				return productDatabase.Products.FirstOrDefault(p => p.FepID == productId);
			}
		}

		protected override void InitParameters()
		{
			base.InitParameters();

			// Looks up the shape stored by CreateIntent; the flag defaults to false when the extra
			// is absent.
			_shape = ParameterPool.Instance.GetParameter<IShape>(Intent.GetStringExtra(SHAPE_KEY));
			_onlyAssigned = Intent.GetBooleanExtra(ONLY_ASSIGNED_KEY, false);
		}

		protected override void ItemClick(ProductsRecyclerViewAdapter adapter, Droid.Widget.ItemClickEventArgs e)
		{
			var fep = _shape.Model as IFepModel;
			var product = adapter.GetItem(e.Position);

			// A conflicting product shows a dialog with its FepID, and base.ItemClick is not
			// called, so only non-conflicting products reach the base handling.
			if(fep.IsConflictWithProject(product))
			{
				var message = GetString(Resource.String.add_duplicate_product_message, product.FepID);

                MessageDialogFragment.Create(this, string.Empty, message, d => d.Dismiss()).Show(SupportFragmentManager, string.Empty);
			}
			else
			{
				base.ItemClick(adapter, e);
			}
		}

		/// <summary>
		/// Rooms drop base-molding tile products and length-unit products. Elevations and top
		/// elevations keep only area products. Every other shape type keeps the full
		/// list.
		/// </summary>
		protected override List<IProduct> LoadProducts()
		{
			if(_shape.ShapeType == ShapeType.Room)
			{
				return GetProducts().Where(p =>
				{
					if(p is ITileProduct)
					{
						var tile = p as ITileProduct;

						if(tile.PolyType == TilePolyType.BaseMolding)
						{
							return false;
						}
					}

					// This check applies to every product, including tiles that passed the
					// base-molding test.
					if(p.UnitType == ProductUnitType.Length)
					{
						return false;
					}

					return true;
				}).ToList();
			}
			else if(_shape.ShapeType == ShapeType.Elevation || _shape.ShapeType == ShapeType.TopElevation)
			{
				return GetProducts().Where(p =>
				{
					if(p.AssignType == AssignType.Area)
					{
						return true;
					}

					return false;
				}).ToList();
			}
			else
			{
				// Copies the full source list into a new List.
				return GetProducts().ToList();
			}
		}

		private IEnumerable<IProduct> GetProducts()
		{
			// With only-assigned set but a model that is not an IFepModel, this falls through to
			// the whole database.
			if(_onlyAssigned)
			{
				if(_shape.Model is IFepModel)
				{
					return (_shape.Model as IFepModel).Products;
				}
			}

			return _productDatabase.Products;
		}
	}
}
