/*
 * Footer under the worksheet list that shows its subtotal, tax rate, tax, discount, freight and
 * grand total. All three constructors chain into Init, which inflates item_worksheet_footer into
 * this layout and caches the six text views. SetData overwrites every field from WorksheetHelper's
 * text, so it can be called again whenever the worksheet changes.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Gartatec.Fep.Utils;
using Gartatec.Fep.FepModel;
using System;
using System.Text;
using Java.Lang;

namespace Gartatec.Fep.App.WorkSheet
{
    public class WorkSheetFooterView : FrameLayout
    {
        private TextView _subTotalTextView;
        private TextView _taxRateTextView;
        private TextView _taxTextView;
        private TextView _discountTextView;
        private TextView _freightTextView;
        private TextView _grandTotalTextView;

        public WorkSheetFooterView(Context context) : this(context, null)
        {
        }

        public WorkSheetFooterView(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public WorkSheetFooterView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Init(context);
        }

        private void Init(Context context)
        {
            // With attachToRoot true, Inflate returns this view itself, so the lookups search its
            // inflated children.
            var view = LayoutInflater.From(context).Inflate(Resource.Layout.item_worksheet_footer, this, true);
            _subTotalTextView = view.FindViewById<TextView>(Resource.Id.tvSubtotal);
            _taxRateTextView = view.FindViewById<TextView>(Resource.Id.tvTaxRate);
            _taxTextView = view.FindViewById<TextView>(Resource.Id.tvTaxTotal);
            _discountTextView = view.FindViewById<TextView>(Resource.Id.tvDiscount);
            _freightTextView = view.FindViewById<TextView>(Resource.Id.tvFreight);
            _grandTotalTextView = view.FindViewById<TextView>(Resource.Id.tvGrandTotal);
        }

        public void SetData(IFepWorkSheet workSheet)
        {
            _subTotalTextView.Text = WorksheetHelper.GetSubtotalText(workSheet);
            // The rate text from WorksheetHelper is inserted into the label_tax_rate format string
            // rather than shown on its own.
            _taxRateTextView.Text = Context.GetString(Resource.String.label_tax_rate, WorksheetHelper.GetTaxRateText(workSheet));
            _taxTextView.Text = WorksheetHelper.GetTaxAmountText(workSheet);
            _discountTextView.Text = WorksheetHelper.GetDiscountAmountText(workSheet);
            _freightTextView.Text = WorksheetHelper.GetFreightAmountText(workSheet);
            _grandTotalTextView.Text = WorksheetHelper.GetGrandTotalText(workSheet);
        }
    }
}
