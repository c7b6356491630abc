/*
 * Edits a RollEstimateOption on a detail-items screen and hands the edited option back to the
 * caller. CreateIntent puts the option, model, product list and roll product into ParameterPool
 * under fresh GUID keys, and carries only those keys, the label and the display flags in the
 * Intent. InitParameters reads them back by the same keys, and CreateEditLayout gives them to
 * RollEstimateOptionLayout with the option as DataContext. OnDoneItemSelected stores the option
 * under a new key in a result Intent, which the caller decodes with GetRollEstimateOptionData. For
 * system settings, the measurement unit is set on start and the project measure is saved on
 * destroy.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Gartatec.Droid.DetailItems;
using Gartatec.Dimensions;
using Gartatec.Fep.Model;
using Gartatec.Fep.DetailItems;
using Gartatec.Fep.FepModel;
using Gartatec.ValvoLio.Setting;
using Gartatec.Measurement;
using Gartatec.Fep.Utils;

namespace Gartatec.Fep.App
{
	/// <summary>
	/// Orientation and screen-size changes do not recreate the activity, so the objects taken from
	/// ParameterPool stay in these fields across a rotation.
	/// </summary>
	[Activity (ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
	public class RollEstimateOptionActivity : DetailItemsActivity<RollEstimateOption>
	{
        private IFepModel _model;
        private IList<Production.IProduct> _products;
        private Production.IRollProduct _rollProduct;
		private const string ROLL_ESTIMATE_OPTION_KEY = "roll_estimate_option_key";
        private const string MODEL_KEY = "model_key";
        private const string PRODUCTS_KEY = "products_key";
		private const string SHOW_DIRECTION_KEY = "show_direction_key";
		private const string SHOW_STRETCH_RATE_KEY = "show_stretch_rate_key";
        private const string ROLL_PRODUCT_KEY = "roll_product_key";
		private const string SHOW_ROUND_UP_SWITCH_KEY = "show_round_up_switch_key";
		private const string LABEL_KEY = "label_key";
        private const string IS_SYSTEM_SETTING_KEY = "is_system_setting_key";
		/// <summary>
		/// The same instance becomes the layout's DataContext and is put back into the pool on
		/// Done.
		/// </summary>
		private RollEstimateOption _rollEstimateOption;
		private bool _showDirection;
		private bool _showStretchRate;
        private bool _showRoundUp;
        private bool _isSystemSetting;

        /// <summary>
        /// The cast makes the call bind to the Context overload. Passed as an Activity, it would
        /// resolve to this overload again and recurse.
        /// </summary>
        public static Intent CreateIntent(Activity activity, RollEstimateOption rollEstimateOption, IFepModel model, IList<Production.IProduct> products, string label, bool showDirection = false, bool ShowStretchRate = false, Production.IRollProduct rollProduct = null, bool ShowRoundUp = false, bool isSystemSetting = false)
        {
            return CreateIntent(activity as Context, rollEstimateOption, model, products, label, showDirection, ShowStretchRate, rollProduct, ShowRoundUp,isSystemSetting);
        }

        public static Intent CreateIntent(Context context, RollEstimateOption rollEstimateOption, IFepModel model, IList<Production.IProduct> products, string label, bool showDirection = false, bool ShowStretchRate = false, Production.IRollProduct rollProduct = null, bool ShowRoundUp = false, bool isSystemSetting = false)
        {
            // A new GUID per object and per call keeps the entries of separate launches from
            // overwriting each other in the pool. The rollProduct entry is stored even when it is
            // null.
            var modelKey = Guid.NewGuid().ToString();
            var productsKey = Guid.NewGuid().ToString();
            var rollEstimateOptionKey = Guid.NewGuid().ToString();
            var rollProductKey = Guid.NewGuid().ToString();
            ParameterPool.Instance
                .PutParameter(rollEstimateOptionKey, rollEstimateOption)
                .PutParameter(modelKey, model)
                .PutParameter(productsKey, products)
                .PutParameter(rollProductKey, rollProduct);

            return new Intent(context, typeof(RollEstimateOptionActivity))
                .PutExtra(LABEL_KEY, label)
                .PutExtra(SHOW_DIRECTION_KEY, showDirection)
                .PutExtra(SHOW_STRETCH_RATE_KEY, ShowStretchRate)
                .PutExtra(SHOW_ROUND_UP_SWITCH_KEY, ShowRoundUp)
                .PutExtra(ROLL_PRODUCT_KEY, rollProductKey)
                .PutExtra(ROLL_ESTIMATE_OPTION_KEY, rollEstimateOptionKey)
                .PutExtra(MODEL_KEY, modelKey)
                .PutExtra(PRODUCTS_KEY, productsKey)
                .PutExtra(IS_SYSTEM_SETTING_KEY, isSystemSetting);
        }

        /// <summary>
        /// Seeds the option from the layout options of the first estimate area whose result for
        /// this product is a roll result. The direction is always forced to Auto and the speed to
        /// Fastest. With a null model or product, or with no roll result, a new option with
        /// those two values is returned.
        /// </summary>
        public static RollEstimateOption CreateRollEstimateOption(IFepModel model, Production.IProduct product)
        {
            if (model != null && product != null)
            {
                foreach (var ea in model.EstimateAreas)
                {
                    if (ea.GetEstimateResult(product, false, false) is IRollEstimateResult)
                    {
                        var rollResult = ea.GetEstimateResult(product, false, false) as IRollEstimateResult;
                        RollEstimateOption option = new RollEstimateOption();
                        // SpeedOption is assigned after CopyFrom, so the forced value wins over
                        // whatever the copy wrote.
                        option.LayoutOptions.CopyFrom(rollResult.LayoutOptions);
                        option.EstDirection = RollEstDirection.Auto;
                        option.LayoutOptions.SpeedOption = RollEstSpeedOption.Fastest;
                        return option;
                    }
                }
            }

            // "LayoutOptions = { ... }" has no "new", so it sets SpeedOption on the LayoutOptions
            // instance the option already holds instead of assigning a new object.
            return new RollEstimateOption()
            {
                EstDirection = RollEstDirection.Auto,
                LayoutOptions =
                {
                    SpeedOption = RollEstSpeedOption.Fastest
                }
            };
        }

		/// <summary>
		/// Reads back every object and flag that CreateIntent wrote, falling back to false for any
		/// flag that is absent.
		/// </summary>
		protected override void InitParameters()
		{
			base.InitParameters();

            _rollEstimateOption = GetRollEstimateOptionData(this.Intent);
            _model = GetFepModel(this.Intent);
            _products = GetProducts(this.Intent);
            _rollProduct = GetRollProduct(this.Intent);

			_showDirection = this.Intent.GetBooleanExtra(SHOW_DIRECTION_KEY, false);
			_showStretchRate = this.Intent.GetBooleanExtra(SHOW_STRETCH_RATE_KEY, false);
			_showRoundUp = this.Intent.GetBooleanExtra(SHOW_ROUND_UP_SWITCH_KEY, false);
            _isSystemSetting = this.Intent.GetBooleanExtra(IS_SYSTEM_SETTING_KEY, false);

			Title = this.Intent.GetStringExtra(LABEL_KEY);

            // Only edits of system settings switch measurements to the unit in Setting.LengthUnit.
            // OnDestroy matches this by saving the project measure.
            if(_isSystemSetting)
            {
                MeasureHelper.SetMeasurementByUnit(Setting.LengthUnit);
            }
		}

        /// <summary>
        /// Works on both the launch Intent and the result Intent from OnDoneItemSelected, because
        /// both carry the pool key under ROLL_ESTIMATE_OPTION_KEY.
        /// </summary>
        public static RollEstimateOption GetRollEstimateOptionData(Intent data)
        {
            var key = data.GetStringExtra(ROLL_ESTIMATE_OPTION_KEY);
            return ParameterPool.Instance
                .GetParameter<RollEstimateOption>(key);
        }

        /// <summary>
        /// Like the other static readers, it resolves only what a CreateIntent call put into the
        /// pool under the key stored in this Intent.
        /// </summary>
        public static IFepModel GetFepModel(Intent data)
        {
            var key = data.GetStringExtra(MODEL_KEY);
            return ParameterPool.Instance
                .GetParameter<IFepModel>(key);
        }

        public static IList<Production.IProduct> GetProducts(Intent data)
        {
            var key = data.GetStringExtra(PRODUCTS_KEY);
            return ParameterPool.Instance
                .GetParameter<IList<Production.IProduct>>(key);
        }

        public static Production.IRollProduct GetRollProduct(Intent data)
        {
            var key = data.GetStringExtra(ROLL_PRODUCT_KEY);
            return ParameterPool.Instance
                .GetParameter<Production.IRollProduct>(key);
        }

		/// <summary>
		/// The layout receives the option as DataContext together with the flags, model, products
		/// and roll product taken from the Intent. Note the layout property is spelled
		/// ShowStretchSate.
		/// </summary>
		protected override DetailItemsLayout<RollEstimateOption> CreateEditLayout()
		{
			var layout = new RollEstimateOptionLayout(this)
			{
				DataContext = _rollEstimateOption,
				ShowDirection = _showDirection,
				ShowStretchSate = _showStretchRate,
                ShowRoundUp = _showRoundUp,
                RollProduct = _rollProduct,
                Model = _model,
                Products = _products
			};

			return layout;
		}

        /// <summary>
        /// For a system-setting screen this runs on every destroy, whether or not Done was pressed.
        /// The save happens before base.OnDestroy.
        /// </summary>
        protected override void OnDestroy()
        {
            if(_isSystemSetting)
            {
                DiagramHelper.SaveProjectMeasure(_model);
            }

            base.OnDestroy();
        }

        /// <summary>
        /// The result uses a fresh pool key rather than the one the caller passed in. The caller
        /// gets Result.Ok and reads the option with GetRollEstimateOptionData.
        /// </summary>
        public override void OnDoneItemSelected()
		{
			var key = Guid.NewGuid().ToString();
			ParameterPool.Instance.PutParameter(key, _rollEstimateOption);

			var intent = new Intent()
				.PutExtra(ROLL_ESTIMATE_OPTION_KEY, key);

			SetResult(Result.Ok, intent);
			Finish();
		}
	}
}
