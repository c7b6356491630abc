using Android.Content;
using Android.Views;
using Gartatec.Droid.DetailItems;
using Gartatec.Droid.Utils;
using Gartatec.Production;

namespace Gartatec.Fep.App.Products
{
    /// <summary>
    /// Detail row showing an add-on product; tapping it picks another of the add-ons that Product
    /// (the parent product) can take.
    /// </summary>
    public class ProductItem<TDataContextType> : LabelItem<TDataContextType, IProduct, IProduct>
    {
        /// <summary>
        /// The parent product whose available add-ons the picker lists; set before the row is
        /// clicked.
        /// </summary>
        public IProduct Product { get; set; }

        public ProductItem(IDetailItemHost<TDataContextType> host) : base(host)
        {
            Converter = new ValueConverter<IProduct>();
            Formatter = p => p == null ? string.Empty : p.GetProductTitle();
            Title = Context.GetString(Resource.String.product);
            Clickable = true;
        }

        public override void OnItemClicked(View view)
        {
            base.OnItemClicked(view);
            StartActivityForResult(PickProductAddonActivity.CreateIntent(Context, Product));
        }

        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // A cancelled pick keeps the current add-on.
            if (resultCode == (int)Android.App.Result.Ok)
            {
                SetUIValue(PickProductAddonActivity.GetAddonParameter());
            }
        }
    }
}
