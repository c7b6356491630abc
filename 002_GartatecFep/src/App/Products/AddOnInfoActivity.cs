/*
 * Lets the user pick which add-on product and which add-on method to attach to a product. A caller
 * stores the owning product and an AddonInfo in ParameterPool under two fixed keys, and
 * InitParameters reads them back. CreateEditLayout then builds a two-row form over the AddonInfo:
 * one row for the add-on product and one for the method. When the product row changes, the method
 * list is rebuilt and the method is reset. Pressing done writes the pair back through SetAddon and
 * returns Result.Ok.
 */
using Gartatec.Droid.DetailItems;
using Android.App;
using Android.Content;
using Android.Content.PM;
using System.Collections.Generic;
using System.Linq;
using Gartatec.Utilities;
using Gartatec.Fep.Model;

namespace Gartatec.Fep.App.Products
{
    /// <summary>
    /// Holds the add-on product and the add-on method being edited as one value, so the form can
    /// bind both rows to it.
    /// </summary>
    public class AddonInfo
    {
        public AddonInfo(Production.IProduct product, Production.AddonMethod method)
        {
            Product = product;
            Method = method;

        }
        public Production.IProduct Product { get; set; }
        public Production.AddonMethod Method { get; set; }
    }

    [Activity(Label = "@string/add_on_info", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class AddOnInfoActivity : DetailItemsActivity<AddonInfo>
    {
        AddonInfo _addonInfo { get; set; }
        Production.IProduct _product { get; set; }

        const string ADDON_KEY = "AddOnInfoActivityaddon";
        const string PRODUCT_KEY = "AddOnInfoActivityproduct";

        /// <summary>
        /// No extras are put on the intent. Both values travel only through ParameterPool, so
        /// InitParameters must read them with the same two keys.
        /// </summary>
        public static Intent CreateIntent(Activity activity, Production.IProduct product, AddonInfo addon)
        {
            Intent intent = new Intent(activity, typeof(AddOnInfoActivity));
            Fep.ParameterPool.Instance.PutParameter(PRODUCT_KEY, product);
            Fep.ParameterPool.Instance.PutParameter(ADDON_KEY, addon);

            return intent;
        }

        protected override void InitParameters()
        {
            base.InitParameters();
            _product = Fep.ParameterPool.Instance.GetParameter<Production.IProduct>(PRODUCT_KEY);
            _addonInfo = Fep.ParameterPool.Instance.GetParameter<AddonInfo>(ADDON_KEY);
        }

        protected override DetailItemsLayout<AddonInfo> CreateEditLayout()
        {
            DetailItemsLayout<AddonInfo> layout = new EditAddonInfoLayout(this) { DataContext = _addonInfo, Product = _product };
            return layout;
        }

        public override void OnDoneItemSelected()
        {
            // Applies the edited pair to the owning product, not to the add-on itself. Result.Ok
            // tells the caller to refresh its list.
            _product.SetAddon(_addonInfo.Product, _addonInfo.Method);

            SetResult(Result.Ok);
            Finish();
        }

        class EditAddonInfoLayout : DetailItemsLayout<AddonInfo>
        {
            ListItem<AddonInfo, Production.AddonMethod> _methodItem;

            public Production.IProduct Product { get; set; }

            public EditAddonInfoLayout(Context context) : base(context)
            {
            }

            /// <summary>
            /// Builds one section with the add-on product row followed by the method row. The
            /// method choices come from the owning product's GetAddonMethods for the add-on's unit.
            /// For that reason DataContext and Product, both set in CreateEditLayout, must be
            /// assigned before this runs.
            /// </summary>
            protected override List<DetailSection> InitDetailSections()
            {
                List<DetailSection> sections = new List<DetailSection>();
                DetailSection section = new DetailSection(this);
                sections.Add(section);

                ProductItem<AddonInfo> productItem = new ProductItem<AddonInfo>(this)
                {
                    Property = nameof(DataContext.Product),
                    DidChangeAction = AddonChanged,
                    Product = this.Product
                };

                section.AddItem(productItem);

                _methodItem = new ListItem<AddonInfo, Production.AddonMethod>(this)
                {
                    Title = GetString(Resource.String.method),
                    Property = nameof(DataContext.Method),
                    Data = Product.GetAddonMethods(DataContext.Product.Unit).ToList(),
                    Formatter = i => ProductUtils.FormatProductAddOnMethod(Context, i),
                };

                section.AddItem(_methodItem);

                return sections;
            }

            /// <summary>
            /// Runs after the add-on product row changes. The method list is recomputed for the new
            /// add-on's unit, and the method is reset to its first entry so the AddonInfo holds a
            /// method from the current list; First throws if that list is empty. RefreshAllItems
            /// then redraws both rows with the new values.
            /// </summary>
            void AddonChanged(BaseDetailItem item, AddonInfo addonInfo)
            {                
                Production.IProduct product = addonInfo.Product;
                List<Production.AddonMethod> methodList = Product.GetAddonMethods(product.Unit).ToList();
                _methodItem.Data = methodList;
                addonInfo.Method = methodList.First();
                RefreshAllItems();
            }   
        }
    }
}
