/*
 * Declares the catalogue product contract, which IAreaProduct, ICountProduct, IGeneralProduct,
 * ILinearProduct and IMultiProduct extend. A product is also an IXmlable and raises
 * PropertyChanged. Numbers such as prices, box amount and waste come in pairs: a read-only double
 * and a settable PrecisionDouble that keeps its precision.
 */
namespace Gartatec.Production
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using Gartatec.Xmlable;
    using Gartatec.Measurement;

    /// <summary>
    /// A product of the catalogue: its identity, look, trade, unit, prices and add-ons (answered by ProductBase).
    /// </summary>
    public interface IProduct : IXmlable, INotifyPropertyChanged
    {
        IProduct Clone();
        bool IsSurface { get; }
        /// <summary>
        /// By default every compared part is copied and modifyInModel is false.
        /// </summary>
        void CopyDataFrom(IProduct rhsI, ProdCompareType pct = ProdCompareType.All, bool modifyInModel = false);
        void ResetSize();
        /// <summary>
        /// cmpt limits which parts are compared; the default, All, compares every part.
        /// </summary>
        bool IsSameWith(IProduct rhsI, ProdCompareType cmpt = ProdCompareType.All);
        ProductChangeAffect GetAffect(IProduct newValue);
        AssignType AssignType { get; }
        string FepID { get; set; }
        string FepDesc { get; set; }
        string Caption { get; }
        string SizeDesc { get; }
        uint DisplayColor { get; set; }
        HatchStyle HatchStyle { get; set; }
        IconSymbol Symbol { get; set; }
        double SymbolSize { get; set; }
        uint SymbolColor { get; }
        TradeType Trade { get; set; }
        string ExtendedTrade { get; set; }
        string TradeString { get; }
        string Vendor { get; set; }
        string VendorSku { get; set; }
        string Manufacturer { get; set; }
        IList<string> TexturePaths { get; }
        ProductTypeExt ProdTypeExt { get; set; }
        ProductUnit Unit { get; set; }
        ProductUnitType UnitType { get; }
        IList<ProductUnit> PossibleUnits { get; }
        IEnumerable<ProductUnit> CurMeasureSystemPossibleUnits { get; }
        /// <summary>
        /// Only the PrecisionDouble form of each price can be set; the double is its read-only
        /// counterpart.
        /// </summary>
        double SalesPrice { get; }
        PrecisionDouble PreSalesPrice { get; set; }
        double BoxSalesPrice { get; }
        PrecisionDouble PreBoxSalesPrice { get; set; }
        double CostPrice { get; }
        PrecisionDouble PreCostPrice { get; set; }
        double BoxCostPrice { get; }
        PrecisionDouble PreBoxCostPrice { get; set; }
        string BoxName { get; set; }
        double BoxUnitAmount { get; }
        double BoxLogicalAmount { get; }
        PrecisionDouble PreBoxUnitAmount { get; set; }
        bool SellByBox { get; set; }
        bool IsLabor { get; }
        bool IsTaxable { get; set; }
        double QtyToUsageFactor { get; }
        double WasteAddon { get; }
        PrecisionDouble PreWasteAddon { get; set; }
        string ProductPath { get; set; }
        bool CanBeAddonOfOther { get; }
        bool IsAddon { get; set; }
        bool CanBeMyAddon(IProduct addon);
        IList<IProductAddon> Addons { get; }
        /// <summary>
        /// Each add-on pairs a product with the AddonMethod that derives its usage from this
        /// product's estimate.
        /// </summary>
        IProductAddon SetAddon(IProduct prod, AddonMethod method);
        bool RemoveAddon(IProduct prod);
        void ClearAddons();
        bool HasAddon(IProduct prod);
        /// <summary>
        /// Lists the AddonMethod values offered for an add-on sold in addonUnit.
        /// </summary>
        IList<AddonMethod> GetAddonMethods(ProductUnit addonUnit);
        IEnumerable<KeyValuePair<string, string>> Datas { get; }
        int OrderInFolder { get; set; }
    }
}
