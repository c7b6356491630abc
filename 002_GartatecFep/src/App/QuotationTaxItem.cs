/*
 * A worksheet combo item that replaces its list dialog with the tax picker launcher. A picked tax
 * is handed to OnTaxRateSelected, and then the item and its affected items refresh.
 */
using System;
using Gartatec.Droid.DetailItems;
using Gartatec.Fep.FepModel;

namespace Gartatec.Fep.App
{
    public class QuotationTaxItem : ComboItem<IFepWorkSheet>
    {
        public Action<QuotationTaxItem, TaxData> OnTaxRateSelected;

        private DetailItemLauncher<TaxData> _pickTaxLauncher;
        public QuotationTaxItem(IDetailItemHost<IFepWorkSheet> host, DetailItemLauncher<TaxData> pickTaxLauncher) : base(host)
        {
            _pickTaxLauncher = pickTaxLauncher;
        }

        protected override void ShowListDialog()
        {
            _pickTaxLauncher.Launch(tax =>
            {
                // A null tax, as from a cancelled pick, changes nothing and skips the refresh.
                if (tax != null)
                {
                    OnTaxRateSelected?.Invoke(this, tax);
                    RefreshItem();
                    RefreshAffectedItems();
                }
            });
        }
    }
}
