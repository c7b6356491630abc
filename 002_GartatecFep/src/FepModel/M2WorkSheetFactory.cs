using Gartatec.Fep.FepModel.WorkSheet;

namespace Gartatec.Fep.FepModel
{
    /// <summary>
    /// The app's worksheet factory: its worksheet views reload on the UI thread.
    /// </summary>
    public class M2WorkSheetFactory : WorkSheetFactory
    {
        public override IFepWorkSheetView CreateFepWorkSheetView(IFepWorkSheet ws, bool listenEvent, bool subtotalGroup = false, string subtotalPrefix = null, bool salesTaxGroup = false, string salesTaxPrefix = null, CurrencySymbolType cst = CurrencySymbolType.Summary)
        {
            var view = new M2WorkSheetView(ws, listenEvent, cst)
            {
                SubtotalGroup = subtotalGroup,
                SubtotalPrefix = subtotalPrefix ?? string.Empty,
                SalesTaxGroup = salesTaxGroup,
                SalesTaxPrefix = salesTaxPrefix ?? string.Empty,
            };
            // The base constructor grouped and summed before the options above were set.
            if (subtotalGroup || salesTaxGroup)
            {
                view.Refresh(false);
            }
            return view;
        }
    }
}
