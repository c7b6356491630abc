/*
 * Offers the three worksheet styles as tappable text views bound to a FepWorkSheetStyle value.
 * Each tap stores its style with SetValue. RefreshItem then marks only the view matching the
 * current value as selected.
 */
using Android.Views;
using Android.Widget;
using Gartatec.Droid.DetailItems;
using Gartatec.Fep.FepModel;

namespace Gartatec.Fep.App.DetailItems
{
    public class DiagramFormStyleItem : DetailItem<AddDiagramFormData, FepWorkSheetStyle, FepWorkSheetStyle>
    {
        TextView _byProductTextView;
        TextView _byRoomTextView;
        TextView _byTradeTextView;

        public DiagramFormStyleItem(IDetailItemHost<AddDiagramFormData> host) : base(host)
        {
        }

        public override View CreateView()
        {
            var view = InflateView(Resource.Layout.view_diagram_form_style_item);
            _byProductTextView = view.FindViewById<TextView>(Resource.Id.by_product_textview);
            _byRoomTextView = view.FindViewById<TextView>(Resource.Id.by_room_textview);
            _byTradeTextView = view.FindViewById<TextView>(Resource.Id.by_trade_textview);

            // Each handler writes a fixed style; the trade view maps to ByProductTrade, not a
            // separate trade value.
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
            // Exactly one view is selected for the three listed styles, and none for any other
            // value.
            _byProductTextView.Selected = style == FepWorkSheetStyle.ByProduct;
            _byRoomTextView.Selected = FepWorkSheetStyle.ByRoom == style;
            _byTradeTextView.Selected = FepWorkSheetStyle.ByProductTrade == style;
        }
    }
}
