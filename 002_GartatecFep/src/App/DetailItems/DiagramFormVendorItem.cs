/*
 * Binds a FepWorkSheetStyle value through the same three-option layout as the style item. Tapping
 * the by-product, by-room or by-trade view stores the matching style with SetValue. RefreshItem
 * marks only the view whose style equals the current value as selected.
 */
using Android.Views;
using Android.Widget;
using Gartatec.Droid.DetailItems;
using Gartatec.Fep.FepModel;

namespace Gartatec.Fep.App.DetailItems
{
    public class DiagramFormVendorItem : DetailItem<AddDiagramFormData, FepWorkSheetStyle, FepWorkSheetStyle>
    {
        TextView _byProductTextView;
        TextView _byRoomTextView;
        TextView _byTradeTextView;

        public DiagramFormVendorItem(IDetailItemHost<AddDiagramFormData> host) : base(host)
        {
        }

        public override View CreateView()
        {
            // Inflates view_diagram_form_style_item, so that layout must contain the by_product,
            // by_room and by_trade text view ids.
            var view = InflateView(Resource.Layout.view_diagram_form_style_item);
            _byProductTextView = view.FindViewById<TextView>(Resource.Id.by_product_textview);
            _byRoomTextView = view.FindViewById<TextView>(Resource.Id.by_room_textview);
            _byTradeTextView = view.FindViewById<TextView>(Resource.Id.by_trade_textview);

            // The trade view writes ByProductTrade, matching the other two views' pattern of one
            // fixed style per tap.
            _byProductTextView.Click += (s, e) =>
            {
                SetValue(FepWorkSheetStyle.ByProduct);
            };

            _byRoomTextView.Click += (s, e) =>
            {
                SetValue(FepWorkSheetStyle.ByRoom);
            };

            _byTradeTextView.Click += (s, e) =>
            {
                SetValue(FepWorkSheetStyle.ByProductTrade);
            };

            return view;
        }

        public override void RefreshItem()
        {
            base.RefreshItem();
            Gartatec.Fep.FepModel.FepWorkSheetStyle style = GetValue();
            // A value other than the three listed styles leaves all three views unselected.
            _byProductTextView.Selected = style == FepWorkSheetStyle.ByProduct;
            _byRoomTextView.Selected = FepWorkSheetStyle.ByRoom == style;
            _byTradeTextView.Selected = FepWorkSheetStyle.ByProductTrade == style;
        }
    }
}
