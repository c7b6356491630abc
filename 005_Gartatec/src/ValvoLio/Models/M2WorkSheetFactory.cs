using Android.OS;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.FepModel.WorkSheet;

namespace Gartatec.ValvoLio.Models
{
    /// <summary>
    /// The app's worksheet factory: its views keep their rows in a plain list and reload on the UI
    /// thread.
    /// </summary>
    public class M2WorkSheetFactory : WorkSheetFactory
    {
        /// <summary>
        /// The subtotal and sales tax settings are applied after the view has built its rows, so
        /// the rows are built again when either is asked for.
        /// </summary>
        public override IFepWorkSheetView CreateFepWorkSheetView(IFepWorkSheet ws, bool listenEvent, bool subtotalGroup = false, string subtotalPrefix = null, bool salesTaxGroup = false, string salesTaxPrefix = null, CurrencySymbolType cst = CurrencySymbolType.Summary)
        {
            var view = new M2WorkSheetView(ws, listenEvent, cst)
            {
                SubtotalGroup = subtotalGroup,
                SubtotalPrefix = subtotalPrefix,
                SalesTaxGroup = salesTaxGroup,
                SalesTaxPrefix = salesTaxPrefix
            };
            if (subtotalGroup || salesTaxGroup)
            {
                view.Refresh(false);
            }
            return view;
        }

        private class M2WorkSheetView : FepWorkSheetView
        {
            // Initialised before the base constructor runs, which already fills the rows.
            private readonly System.Collections.Generic.List<IWorkViewItem> _items = new System.Collections.Generic.List<IWorkViewItem>();

            public M2WorkSheetView(IFepWorkSheet ws, bool listenEvents, CurrencySymbolType cst) : base(ws, listenEvents, cst)
            {
            }

            public override System.Collections.Generic.IList<IWorkViewItem> Items => _items;

            protected override void BeginInvoke(ViewItemReloader method)
            {
                new Handler(Looper.MainLooper).Post(() => method());
            }
        }
    }
}
