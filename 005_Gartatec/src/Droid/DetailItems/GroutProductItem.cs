/*
 * A detail row for a tile pattern whose value is a grout product. OnInitWidgetView adds a 30dp
 * color swatch to the row's widget area, and each RefreshItem repaints it with the current
 * product's color. Tapping the row opens a product picker over ProductDatabase, and the picked
 * product is written back as the row's UI value.
 */
#nullable enable

using Android.Views;
using Gartatec.Droid.Utils;
using Gartatec.Droid.Views;
using Gartatec.Droid;
using Gartatec.Production;

namespace Gartatec.Droid.DetailItems
{
    public class GroutProductItem : CommonDetailItem<ITilePattern, IProduct, IProduct>
    {
        public IProductDatabase? ProductDatabase { get; set; }


        public GroutProductItem(IDetailItemHost<ITilePattern> host) : base(host)
        {
            Converter = new ValueConverter<IProduct>();
            ShowArrow = true;
        }

        protected override void OnInitWidgetView(ViewGroup widgetLayout)
        {
            base.OnInitWidgetView(widgetLayout);
            var colorView = new ColorView(Context);
            var widgetSize = DeviceUtil.Dip2Px(Context, 30);
            colorView.LayoutParameters = new ViewGroup.LayoutParams(widgetSize, widgetSize);
            widgetLayout.AddView(colorView);
        }

        public override void RefreshItem()
        {
            base.RefreshItem();
            var colorV = (ColorView)GetWidgetView();
            if (colorV != null)
            {
                var value = GetUIValue();
                // With no product selected the swatch is painted white; otherwise the product's
                // DisplayColor is converted to an Android color, and Invalidate forces a redraw
                // with it.
                colorV.Color = value == null ? Android.Graphics.Color.White : value.DisplayColor.ToColor();
                colorV.Invalidate();
            }
        }

        public override void OnItemClicked(View view)
        {
            base.OnItemClicked(view);
            var intent = Fep.App.PickProductActivity.CreateIntent(ItemHost.Context, typeof(Fep.App.PickGroutProductActivity), ProductDatabase);
            StartActivityForResult(intent);
        }

        public override void OnActivityResult(int requestCode, int resultCode, Android.Content.Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // The picked product is looked up in the same ProductDatabase that the picker was
            // opened with, then set as the row's UI value.
            var product = Fep.App.PickProductActivity.GetProductFromData(ProductDatabase, data);
            SetUIValue(product);
        }
    }
}
