/*
 * Product picker limited to tiles similar to a given tile product. CreateIntent adds the optional
 * ratio as an extra. The tile product is not put in the intent; it goes into ParameterPool under a
 * fresh GUID key, and only that key is passed. InitParameters reads both values back, and
 * LoadProducts then filters the database with them.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Gartatec.Fep.App.Pattern;
using Gartatec.Production;

namespace Gartatec.Fep.App {
    [Activity(Label = "@string/pick_tile_product", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class PickPatternProductActivity : PickProductActivity {
		ITileProduct _tileProduct;
		double? _ratio;

		const string TILE_PRODUCT_KEY = "tile_product_key";
		const string RATIO_KEY = "ratio_key";

		public static Intent CreateIntent(Context context, IProductDatabase productDatabase, ITileProduct tileProduct, double? ratio) {
			var intent = PickProductActivity.CreateIntent(context, typeof(PickPatternProductActivity), productDatabase);
			if (ratio != null) {
				intent.PutExtra(RATIO_KEY, ratio.Value);
			}
			var key = System.Guid.NewGuid().ToString();
			ParameterPool.Instance.PutParameter(key, tileProduct);
			intent.PutExtra(TILE_PRODUCT_KEY, key);

			return intent;
        }

		protected override void InitParameters() {
			base.InitParameters();
			var bundle = Intent.Extras;
			// ContainsKey tells "no ratio" apart from 0, so _ratio stays null when the caller
			// passed none.
			if (bundle.ContainsKey(RATIO_KEY)) {
				_ratio = bundle.GetDouble(RATIO_KEY);
			}
			var key = bundle.GetString(TILE_PRODUCT_KEY);
			_tileProduct = ParameterPool.Instance.GetParameter<ITileProduct>(key);
		}

		/// <summary>
		/// Keeps only the ITileProduct entries that IsTileSimilar accepts against the given tile
		/// and ratio, then casts them back to IProduct for the base list.
		/// </summary>
		protected override List<IProduct> LoadProducts() {
			//过滤到部分瓷砖
			return _productDatabase.Products.Where(p => p is ITileProduct).
				Cast<ITileProduct>().
				Where(p => TilePatternHelper.IsTileSimilar(_tileProduct, p, _ratio)).Cast<IProduct>().ToList();
		}
    }
}
