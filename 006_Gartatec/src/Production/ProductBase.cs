/*
 * Holds the data every product shares (identity, display, trade, vendor, textures and images,
 * unit, prices, box and waste data, folder path, addons, extension data and free string data) and
 * raises PropertyChanged from most setters. CopyDataFrom and IsSameWith copy or compare that data
 * under a ProdCompareType mask. GetAffect uses reflection over properties marked with
 * ProductPropertyAttribute to report what a change touches. Static helpers convert ProductUnit
 * values to logical amounts and display text, compute markup, margin and rounded prices, normalize
 * product paths, and keep FepID-sorted lists with case-insensitive comparers. The static state
 * shared by all instances is the registered extenders, a cache of unit lists and a per-thread
 * image path resolver.
 */
namespace Gartatec.Production
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Text;
    using System.Xml;
    using Xmlable;
    using Gartatec.Xmlable;
    using Gartatec.Measurement;
    using System;
    using System.Reflection;
    using System.IO;
    using System.Security.Cryptography;
    using Gartatec.GeometryLib;

    /// <summary>
    /// Interface of generic products.
    /// </summary>
    public abstract class ProductBase : IProduct
    {
        public static readonly int Max_Product_Image_Resolution = 500;    // Unit in DU.

        /// <summary>
        /// ProductExtender's collection, you can add customized XmlExtension
        /// </summary>
        private static List<IProductExtender> _extenders = new List<IProductExtender>();

        /// <summary>
        /// Saves all types of units corresponding to a product category.
        /// </summary>
        private static Dictionary<ProductUnitType, IList<ProductUnit>> _dictProdTypeUnits = new Dictionary<ProductUnitType, IList<ProductUnit>>();

        /// <summary>
        /// Internal shared FepID comparer.
        /// </summary>
        private static InnerFepIDCmper _fepIDCmper = new InnerFepIDCmper();

        /// <summary>
        /// Internal shared product comparer.
        /// </summary>
        private static InnerProductFepIDCmper<IProduct> _productFepIDCmper = new InnerProductFepIDCmper<IProduct>();

        /// <summary>
        /// Internal shared tile product comparer.
        /// </summary>
        private static InnerProductFepIDCmper<ITileProduct> _tileProductFepIDCmper = new InnerProductFepIDCmper<ITileProduct>();

        /// <summary>
        /// Internal shared tile pattern comparer.
        /// </summary>
        private static InnerProductFepIDCmper<ITilePattern> _tilePatternFepIDCmper = new InnerProductFepIDCmper<ITilePattern>();

        /// <summary>
        /// Internal shared multiproduct comparer.
        /// </summary>
        private static InnerProductFepIDCmper<IMultiProduct> _multiProdFepIDCmper = new InnerProductFepIDCmper<IMultiProduct>();

        /// <summary>
        /// Internal shared IProductAddon comparers.
        /// </summary>
        private static InnerIAddonCmper _iAddonCmper = new InnerIAddonCmper();

        /// <summary>
        /// Internal shared ProductAddon comparers.
        /// </summary>
        private static InnerAddonCmper _addonCmper = new InnerAddonCmper();

        /// <summary>
        /// The minimum symbol size in Drawing Unit.
        /// </summary>
        public static readonly double Symbol_MinSize = 406.4;   // 400mm

        /// <summary>
        /// The default symbol size in Drawing Unit.
        /// </summary>
        public static readonly double Symbol_DefSize = 812.8;   // 800mm

        /// <summary>
        /// The maximum symbol size in Drawing Unit.
        /// </summary>
        public static readonly double Symbol_MaxSize = 1625.6;   // 1600mm

        /// <summary>
        /// Default display color. Both the constructor and FromXml use it, FromXml when the
        /// displayColor attribute is absent.
        /// </summary>
        private const uint _pinkColor = 0xff_ff_c0_cb;

        /// <summary>
        /// Marked ThreadStatic, so each thread has its own resolver and starts with null until
        /// XmlUnzipImageResolver is set on that thread. FromXml passes the current thread's value
        /// when it reads texture paths, so it must be set on the thread that does the load.
        /// </summary>
        [ThreadStatic]
        private static UnzipPathResolver _xmlUnzipImageResolver = null;
        
        /// <summary>
        /// Color used to draw the product. SymbolColor returns it while symbol coloring is on.
        /// </summary>
        protected uint _displayColor = _pinkColor;
        
        /// <summary>
        /// ProductID is copied by CopyDataFrom and compared by IsSameWith whatever the
        /// ProdCompareType mask holds.
        /// </summary>
        protected string _productID = string.Empty;

        /// <summary>
        /// Unique string.
        /// </summary>
        protected string _fepID = string.Empty;
        
        /// <summary>
        /// Description text. CopyDataFrom and IsSameWith handle it only under ProdCompareType.Desc.
        /// Setting it through FepDesc also raises a Caption change.
        /// </summary>
        protected string _fepDesc = string.Empty;
        
        /// <summary>
        /// Hatch style for drawing. It is copied and compared only under ProdCompareType.Hatch, and
        /// ToXml leaves it out when it is None.
        /// </summary>
        protected HatchStyle _hatchStyle = HatchStyle.None;

        /// <summary>
        /// It can only be set when ProductUnit == ProductUnit.Each.
        /// </summary>
        protected IconSymbol _symbol;
        /// <summary>
        /// The SymbolSize setter keeps this between Symbol_MinSize and Symbol_MaxSize. The getter
        /// reports Symbol_DefSize instead whenever the unit type is not Each.
        /// </summary>
        protected double _symbolSize = Symbol_DefSize;
        /// <summary>
        /// When true, SymbolColor follows DisplayColor. When false, SymbolColor returns a fixed
        /// constant.
        /// </summary>
        protected bool _coloringSymbol = true;

        //Features added 08/23/2018 
        //There's a need to manually set the trade for a product (vs using the default trade for the category
        protected TradeType _trade;
        /// <summary>
        /// Free trade text that only counts when _trade is TradeType.Extended. TradeString returns
        /// it in that case, and IsSameWith compares it only in that case.
        /// </summary>
        protected string _extendedTrade = string.Empty;

        /// <summary>
        /// Vendor and manufacturer are both governed by ProdCompareType.VendorManu when copying and
        /// comparing. The SKU has its own VendorSku flag.
        /// </summary>
        protected string _vendor = string.Empty;
        protected string _vendorSku = string.Empty;
        protected string _manufacturer = string.Empty;
        /// <summary>
        /// Texture files for surface rendering. All elements are unique paths.
        /// </summary>
        protected List<string> _texturePaths = new List<string>();

        /// <summary>
        /// Product demonstrational images. All elements are unique paths.
        /// </summary>
        protected List<IProductImage> _images = new List<IProductImage>();

        /// <summary>
        /// key is global file path.  value is md5 value.
        /// </summary>
        protected Dictionary<string, string> _dictMd5 = new Dictionary<string, string>();

        /// <summary>
        /// Use ProdTypeExt.IsAlias() to check whether what you want to set is a same category product type.
        /// </summary>
        protected ProductTypeExt _typeExt;
        /// <summary>
        /// Starts as None. The internal constructor replaces it with the first unit accepted by
        /// CurMeasureSystemPossibleUnits.
        /// </summary>
        protected ProductUnit _unit = ProductUnit.None;

        /// <summary>
        /// Per-unit prices stored with their precision. SalesPrice and CostPrice expose only the
        /// Value, and the Pre* properties expose the full PrecisionDouble.
        /// </summary>
        protected PrecisionDouble _salesPrice;
        protected PrecisionDouble _costPrice;
        /// <summary>
        /// Per-box prices. Their markup and margin properties are computed the same way as the
        /// per-unit ones.
        /// </summary>
        protected PrecisionDouble _boxSalesPrice;
        protected PrecisionDouble _boxCostPrice;

        /// <summary>
        /// saves box name for box based products.
        /// </summary>
        protected string _boxName = string.Empty;

        /// <summary>
        /// Contains how many units for one box.
        /// </summary>
        protected PrecisionDouble _boxUnitAmount;

        /// <summary>
        /// Copied and compared only under ProdCompareType.SaleByBox, and written to XML only when
        /// it differs from false.
        /// </summary>
        protected bool _sellByBox = false;
        /// <summary>
        /// Products are taxable unless told otherwise. FromXml uses the same default when the
        /// attribute is missing.
        /// </summary>
        protected bool _isTaxable = true;

        /// <summary>
        /// See CalculationSystem.QtyToUsageFactor in IEstimationSystem.cs for details.
        /// </summary>
        protected PrecisionDouble _wasteAddon = new PrecisionDouble(0, 2);

        /// <summary>
        /// The ProductPath setter stores this normalized with backslashes. Only the IsPathAbsolute
        /// setter or FromXml can give it a leading backslash.
        /// </summary>
        protected string _productPath = string.Empty;
        /// <summary>
        /// Raw addon flag. The IsAddon getter overrides it: true for Grout, Labor and Freight, and
        /// false for types that cannot be addons.
        /// </summary>
        protected bool _isAddon = false;

        /// <summary>
        /// Backing list of addon entries. SetAddon inserts in sorted order and ConvertOldAddons
        /// sorts, both by addon FepID and then method.
        /// </summary>
        protected List<ProductAddon> _addons = new List<ProductAddon>();
        /// <summary>
        /// Exposes _addons as IProductAddon entries. Addons returns it only while CanHaveAddon is
        /// true.
        /// </summary>
        protected IList<IProductAddon> _prodAddons;
        /// <summary>
        /// Read-only empty list that Addons returns when this product cannot hold addons.
        /// </summary>
        protected IList<IProductAddon> _emptyAddons = new List<IProductAddon>().AsReadOnly();

        /// <summary>
        /// Extension data keyed by extender Name. The constructor fills it from the registered
        /// extenders, and FromXml adds fresh data for any extender the XML lacks.
        /// </summary>
        protected Dictionary<string, IXmlable> _extensions = new Dictionary<string, IXmlable>();
        /// <summary>
        /// Free key/value strings. CopyDataFrom copies them and IsSameWith compares them regardless
        /// of the mask, and no event is raised when they change.
        /// </summary>
        protected Dictionary<string, string> _datas = new Dictionary<string, string>();
        /// <summary>
        /// Draw object attached to the product. CopyDataFrom and FromXml set it to null because it
        /// belongs to the data they replace.
        /// </summary>
        protected object _drawObj;

        /// <summary>
        /// Position within its folder. CompareOrder uses it after folder path and before FepID.
        /// </summary>
        protected int _orderInFolder = 0;

        /// <summary>
        /// Each registered extender gets fresh data under its Name, so extenders sharing a Name
        /// leave only the last one's data. _prodAddons is built over _addons, which the addon
        /// methods edit.
        /// </summary>
        protected ProductBase()
        {
            // Add product extenders
            foreach (var extender in _extenders)
            {
                _extensions[extender.Name] = extender.CreateData();
            }

            _prodAddons = new ListConverter<IProductAddon, ProductAddon>(_addons, true);
            // The default box name comes from a localization lookup with key BoxName, passing Box
            // as the second argument.
            _boxName = ProductLocalization.GetLocalization("BoxName", "Box");
            _displayColor = _pinkColor;
        }
                
        /// <summary>
        /// typeExt must not be null. It is stored before CurMeasureSystemPossibleUnits runs because
        /// that property reads PossibleUnits from _typeExt. At that point _unit is still None, so
        /// the measure system comes from Measure.CurrentSystem, or Metric when that is None too.
        /// </summary>
        internal ProductBase(ProductTypeExt typeExt)
            : this()  // Add product extenders
        {
            _typeExt = typeExt;
            // Trade starts from the default trade of the product type. CopyDataFrom or FromXml can
            // replace it later.
            _trade = ProductTypeExt.GetDefTrade(typeExt.ProdType);

            // Initialize the product unit.
            IEnumerator<ProductUnit> e = CurMeasureSystemPossibleUnits.GetEnumerator();
            // If no possible unit passes the measure-system filter, construction fails with
            // ProductException. Otherwise the first accepted unit, in PossibleUnits order, becomes
            // the unit.
            if (!e.MoveNext())
            {
                throw new ProductException("Failed to get default product unit");
            }

            _unit = e.Current;
        }

        #region IProduct interface
        /// <summary>
        /// Called when any data changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CopyDataFrom passes null as the name, which by the INotifyPropertyChanged convention
        /// tells listeners that any property may have changed.
        /// </summary>
        protected void OnPropertyChanged(string proper)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(proper));
            }
        }

        public abstract IProduct Clone();

        /// <summary>
        /// Get whether the product is used in rendering a surface. (Exclude Grout, Backer and Labor products.
        /// </summary>
        public bool IsSurface
        {
            // Grout, AreaUnderlay, LinearRegular, AreaAdhesive, Labor and Freight are not
            // surfaces. Every other ProductType value, listed or not, returns true.
            get
            {
                switch (_typeExt.ProdType)
                {
                    case ProductType.Grout:
                    case ProductType.AreaUnderlay:
                    case ProductType.LinearRegular:
                    case ProductType.AreaAdhesive:
                    case ProductType.Labor:
                    case ProductType.Freight:
                        return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Copies from the target product.
        /// </summary>
        /// <param name="rhsI">the product to copy from</param>
        /// <param name="pct">A flag to identify which data should be copied.</param>
        /// <param name="modifyInModel">This flag is used by CommandLibrary.EditProductCommand class.
        /// It helps the command class to decide whether to use CopyDataFrom or ReplaceDataFrom.</param>
        public virtual void CopyDataFrom(IProduct rhsI, ProdCompareType pct = ProdCompareType.All, bool modifyInModel = false)
        {
            // Only ProductBase sources are copied. Null, another IProduct implementation, or this
            // same instance leaves the product untouched and raises no event.
            ProductBase rhs = rhsI as ProductBase;
            if (rhs == null || this == rhsI)
            {
                return;
            }

            // Drops the draw object before any data changes, because it was built from the data
            // being replaced.
            _drawObj = null;

            // ProductID and FepID are copied whatever pct holds. Most fields below are copied only
            // when their bit is set in pct.
            _productID = rhs._productID;

            _fepID = rhs._fepID;
            if ((pct & ProdCompareType.Desc) != 0)
            {
                _fepDesc = rhs._fepDesc;
            }

            if ((pct & ProdCompareType.Color) != 0)
            {
                _displayColor = rhs._displayColor;
            }

            if ((pct & ProdCompareType.Hatch) != 0)
            {
                _hatchStyle = rhs._hatchStyle;
            }

            // Symbol data is read through rhs's properties. So when rhs's unit type is not Each,
            // this product gets a null symbol, the default size and coloring on.
            if ((pct & ProdCompareType.Symbol) != 0)
            {
                _symbol = rhs.Symbol;
                _coloringSymbol = rhs.ColoringSymbol;
                _symbolSize = rhs.SymbolSize;
            }

            if ((pct & ProdCompareType.Trade) != 0)
            {
                _trade = rhs.Trade;
                _extendedTrade = rhs._extendedTrade;
            }

            if ((pct & ProdCompareType.VendorManu) != 0)
            {
                _vendor = rhs._vendor;
                _manufacturer = rhs._manufacturer;
            }

            if ((pct & ProdCompareType.VendorSku) != 0)
            {
                _vendorSku = rhs._vendorSku;
            }

            // Texture paths and images are both copied under the ProdCompareType.Image bit. Each
            // image is rebuilt as a new ProductImage from its file path, URI and description.
            if ((pct & ProdCompareType.Image) != 0)
            {
                _texturePaths.Clear();
                _texturePaths.AddRange(rhs._texturePaths);
            }

            if ((pct & ProdCompareType.Image) != 0)
            {
                _images.Clear();

                foreach (var image in rhs._images)
                {
                    _images.Add(new ProductImage(image.FilePath, image.Uri, image.Description));
                }
            }

            // The MD5 cache is taken over in full, so hashes rhs already computed for the same
            // paths are not recomputed by later comparisons.
            _dictMd5.Clear();
            foreach (var onePair in rhs._dictMd5)
            {
                _dictMd5[onePair.Key] = onePair.Value;
            }

            // These members should not be changeable.
            _typeExt = new ProductTypeExt(rhs._typeExt.ProdType, rhs._typeExt.TypeName);

            // The unit is copied only under ProdCompareType.Unit. Without that bit, a product
            // keeps its own unit next to copied prices that rhs expressed per its unit.
            if ((pct & ProdCompareType.Unit) != 0)
            {
                _unit = rhs._unit;
            }

            if ((pct & ProdCompareType.SalesPrice) != 0)
            {
                _salesPrice = rhs._salesPrice;
            }

            if ((pct & ProdCompareType.CostPrice) != 0)
            {
                _costPrice = rhs._costPrice;
            }


            if ((pct & ProdCompareType.BoxSalesPrice) != 0)
            {
                _boxSalesPrice = rhs._boxSalesPrice;
            }

            if ((pct & ProdCompareType.BoxCostPrice) != 0)
            {
                _boxCostPrice = rhs._boxCostPrice;
            }

            if ((pct & ProdCompareType.BoxName) != 0)
            {
                _boxName = rhs._boxName;
            }

            if ((pct & ProdCompareType.BoxAmount) != 0)
            {
                _boxUnitAmount = rhs._boxUnitAmount;
            }

            if ((pct & ProdCompareType.SaleByBox) != 0)
            {
                _sellByBox = rhs._sellByBox;
            }

            if ((pct & ProdCompareType.Taxable) != 0)
            {
                _isTaxable = rhs._isTaxable;
            }

            // The waste addon is copied whatever pct holds, just as IsSameWith always compares it.
            _wasteAddon = rhs._wasteAddon;
            
            if ((pct & ProdCompareType.Path) != 0)
            {
                _productPath = rhs._productPath;
            }

            if ((pct & ProdCompareType.IsAddon) != 0)
            {
                _isAddon = rhs._isAddon;
            }

            // An addon cannot hold addons. If the product is an addon after the IsAddon step, its
            // list is emptied and the Addons copy below is skipped.
            if (_isAddon)
            {
                _addons.Clear();
            }

            if (!_isAddon && (pct & ProdCompareType.Addons) != 0)
            {
                _addons.Clear();
                // Each entry is rewrapped in a new ProductAddon, but the addon products are the
                // same instances rhs refers to.
                foreach (var addon in rhs._addons)
                {
                    _addons.Add(new ProductAddon(addon.Product, addon.Method));
                }
            }

            // Extensions are replaced, not merged. Each of rhs's values goes through the
            // formatter's Clone, and when rhs has none the product ends with no extensions, even
            // for registered extenders.
            _extensions.Clear();

            if (rhs._extensions.Count > 0)
            {
                IXmlFormatter fmtter = XmlableFactory.CreateXmlFormatter();
                foreach (var kvp in rhs._extensions)
                {
                    _extensions[kvp.Key] = fmtter.Clone(kvp.Value);
                }
            }

            // String data is replaced with rhs's entries regardless of pct.
            _datas.Clear();
            foreach (var onePair in rhs._datas)
            {
                _datas[onePair.Key] = onePair.Value;
            }

            // Folder order is copied regardless of pct, so the copy sorts next to rhs in
            // CompareOrder.
            _orderInFolder = rhs._orderInFolder;

            // Notify data changed.
            OnPropertyChanged(null);
        }

        /// <summary>
        /// Resets the model size.
        /// </summary>
        public virtual void ResetSize()
        {
        }

        /// <summary>
        /// Checks run in a fixed order and stop at the first difference. Product type, ProductID,
        /// FepID, waste addon, string data, extensions and coverage items are compared whatever
        /// cmpt holds. Every other field is compared only when its flag is set in cmpt.
        /// </summary>
        public virtual bool IsSameWith(IProduct rhsI, ProdCompareType cmpt)
        {
            if (rhsI == null)
            {
                return false;
            }

            // Reference equality short-circuits, so a product always matches itself without
            // touching files or caches.
            if (this == rhsI)
            {
                return true;
            }

            // An IProduct that is not a ProductBase never matches, whatever its data.
            ProductBase rhs = rhsI as ProductBase;
            if (rhs == null)
            {
                return false;
            }

            // Product types are compared with the ProductTypeExt != operator before any flagged
            // field.
            if (_typeExt != rhs._typeExt)
            {
                return false;
            }

            if (!AreStringSame(_productID, rhs._productID))
            {
                return false;
            }

            if (!AreStringSame(_fepID, rhs._fepID))
            {
                return false;
            }

            if ((cmpt & ProdCompareType.Desc) != 0 && !AreStringSame(_fepDesc, rhs._fepDesc))
            {
                return false;
            }

            if ((cmpt & ProdCompareType.Color) != 0 && _displayColor != rhs._displayColor)
            {
                return false;
            }

            if ((cmpt & ProdCompareType.Hatch) != 0 && _hatchStyle != rhs._hatchStyle)
            {
                return false;
            }

            // Compared through the properties. So two products whose unit type is not Each match
            // here whatever symbol data they store.
            if ((cmpt & ProdCompareType.Symbol) != 0)
            {
                if (Symbol != rhs.Symbol || ColoringSymbol != rhs.ColoringSymbol || SymbolSize != rhs.SymbolSize)
                {
                    return false;
                }

            }
            // The extended trade text matters only when both trades are Extended. For any other
            // trade, differing texts are ignored.
            if ((cmpt & ProdCompareType.Trade) != 0)
            { 
                if (_trade != rhs._trade)
                {
                    return false;
                }

                if (_trade == TradeType.Extended && !AreStringSame(_extendedTrade, rhs._extendedTrade))
                {
                    return false;
                }
            }

            // Vendor and manufacturer share the VendorManu flag, so either one differing fails
            // that flag.
            if ((cmpt & ProdCompareType.VendorManu) != 0 && !AreStringSame(_vendor, rhs._vendor))
            {
                return false;
            }

            if ((cmpt & ProdCompareType.VendorSku) != 0 && !AreStringSame(_vendorSku, rhs._vendorSku))
            {
                return false;
            }

            if ((cmpt & ProdCompareType.VendorManu) != 0 && !AreStringSame(_manufacturer, rhs._manufacturer))
            {
                return false;
            }

            // Texture paths are compared pairwise in list order. A pair with different path
            // strings still matches if both files exist with equal length and equal MD5, so the
            // same file under another path counts as the same texture.
            if ((cmpt & ProdCompareType.Texture) != 0)
            {
                if (_texturePaths.Count != rhs._texturePaths.Count)
                {
                    return false;
                }

                for (int i = 0; i < _texturePaths.Count; i++)
                {
                    if (!AreFileSame(this, _texturePaths[i], rhs, rhs._texturePaths[i]))
                    {
                        return false;
                    }
                }
            }

            // For each image pair, the file is compared by content as for textures, while URI and
            // description must match as text.
            if ((cmpt & ProdCompareType.Image) != 0)
            {
                if (_images.Count != rhs._images.Count)
                {
                    return false;
                }

                for (int i = 0; i < _images.Count; i++)
                {
                    if (!AreFileSame(this, _images[i].FilePath, rhs, rhs._images[i].FilePath))
                    {
                        return false;
                    }

                    if (!AreStringSame(_images[i].Uri, rhs._images[i].Uri))
                    {
                        return false;
                    }

                    if (!AreStringSame(_images[i].Description, rhs._images[i].Description))
                    {
                        return false;
                    }
                }
            }

            // limit deep cache size.
            CleanupMD5();
            // Runs after the file checks, which may have cached hashes on either side, so both
            // products drop cached entries for paths they no longer use.
            rhs.CleanupMD5();

            // Unit is compared through the property, which returns the stored unit.
            if ((cmpt & ProdCompareType.Unit) != 0 && Unit != rhs.Unit)
            {
                return false;
            }

            if ((cmpt & ProdCompareType.SalesPrice) != 0 && _salesPrice != rhs._salesPrice)
            {
                return false;
            }

            if ((cmpt & ProdCompareType.CostPrice) != 0 && _costPrice != rhs._costPrice)
            {
                return false;
            }

            if ((cmpt & ProdCompareType.BoxSalesPrice) != 0 && _boxSalesPrice != rhs._boxSalesPrice)
            {
                return false;
            }

            if ((cmpt & ProdCompareType.BoxCostPrice) != 0 && _boxCostPrice != rhs._boxCostPrice)
            {
                return false;
            }

            if ((cmpt & ProdCompareType.BoxName) != 0 && !AreStringSame(_boxName, rhs._boxName))
            {
                return false;
            }

            // Box amounts are compared as plain doubles from BoxUnitAmount, so two amounts with
            // the same value but different precision match here.
            if ((cmpt & ProdCompareType.BoxAmount) != 0 && BoxUnitAmount != rhs.BoxUnitAmount)
            {
                return false;
            }

            if ((cmpt & ProdCompareType.SaleByBox) != 0 && _sellByBox != rhs._sellByBox)
            {
                return false;
            }

            if ((cmpt & ProdCompareType.Taxable) != 0 && _isTaxable != rhs._isTaxable)
            {
                return false;
            }

            // The waste addon is compared whatever cmpt holds, matching CopyDataFrom, which always
            // copies it.
            if (_wasteAddon != rhs._wasteAddon)
            {
                return false;
            }

            if ((cmpt & ProdCompareType.Path) != 0 && !AreStringSame(_productPath, rhs._productPath))
            {
                return false;
            }

            if ((cmpt & ProdCompareType.IsAddon) != 0 && _isAddon != rhs._isAddon)
            {
                return false;
            }

            // Addons are compared pairwise in list order. Each addon product is compared through
            // IsSameWith with the same cmpt, so the comparison recurses.
            if ((cmpt & ProdCompareType.Addons) != 0)
            {
                if (!AreAddonsSame(_prodAddons, rhs._prodAddons, cmpt))
                {
                    return false;
                }
            }

            // Counts must match first. Then each of this product's keys is looked up in rhs, and a
            // key missing there reads as null, which AreStringSame treats as equal to an empty
            // value.
            if (_datas.Count != rhs._datas.Count)
            {
                return false;
            }

            foreach (string key in _datas.Keys)
            {
                string t1;
                _datas.TryGetValue(key, out t1);
                string t2;
                rhs._datas.TryGetValue(key, out t2);

                if (!AreStringSame(t1, t2))
                {
                    return false;
                }
            }

            if (_extensions.Count != rhs._extensions.Count)
            {
                return false;
            }

            // For each key, both sides must either both hold a value or both lack one. Non-null
            // values must then be equal by their Equals override.
            foreach (var key in _extensions.Keys)
            {
                IXmlable x1;
                _extensions.TryGetValue(key, out x1);
                IXmlable x2;
                rhs._extensions.TryGetValue(key, out x2);
                if((x1 == null) != (x2 == null))
                {
                    return false;
                }
                if(x1 != null && !x1.Equals(x2))
                {
                    return false;
                }
            }

            // Coverage items are checked last. The as-casts pass null for products that are not
            // IVolumeProduct, and VolumeProduct.AreCoverageItemsSame decides how that case is
            // judged.
            if (!VolumeProduct.AreCoverageItemsSame(this as IVolumeProduct, rhs as IVolumeProduct))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Decides whether two paths hold the same content, cheapest test first. Equal path strings
        /// match at once. Otherwise both must name existing files of the same length, and only then
        /// is an MD5 computed for each, through its own product's cache. A missing or unreadable
        /// file gives a null hash and so no match.
        /// </summary>
        private static bool AreFileSame(ProductBase lhsP, string lhs, ProductBase rhsP, string rhs)
        {
            if (AreStringSame(lhs, rhs))
            {
                return true;
            }

            if (string.IsNullOrEmpty(lhs) || string.IsNullOrEmpty(rhs))
            {
                return false;
            }
            
            FileInfo fi1 = new FileInfo(lhs);
            FileInfo fi2 = new FileInfo(rhs);

            if (!fi1.Exists || !fi2.Exists)
            {
                return false;
            }

            if (fi1.Length != fi2.Length)
            {
                return false;
            }

            string md5_1 = lhsP.GetMD5(lhs);
            if (string.IsNullOrEmpty(md5_1))
            {
                return false;
            }

            string md5_2 = rhsP.GetMD5(rhs);
            if (string.IsNullOrEmpty(md5_2))
            {
                return false;
            }

            return md5_1 == md5_2;
        }

        /// <summary>
        /// Returns the hash cached for this exact path string, or computes it with CalculateMD5 and
        /// caches it. A null result from a failed read is cached too, so that path is not read
        /// again until its entry is removed.
        /// </summary>
        private string GetMD5(string file)
        {
            if (string.IsNullOrEmpty(file))
            {
                return null;
            }

            string md5;
            if (_dictMd5.TryGetValue(file, out md5))
            {
                return md5;
            }

            md5 = CalculateMD5(file);
            _dictMd5[file] = md5;
            return md5;
        }

        /// <summary>
        /// Nothing is trimmed while the cache holds no more entries than the larger of the live
        /// path count and 20. Past that limit, a product with no textures or images clears the
        /// cache. Otherwise only entries keyed by a current texture path or image file path stay.
        /// Example: 3 textures, 2 images and 21 entries exceed max(5, 20), so every entry except
        /// those five paths is removed.
        /// </summary>
        private void CleanupMD5()
        {
            if (_dictMd5.Count <= Math.Max(_texturePaths.Count + _images.Count, 20))
            {
                return;
            }

            if (_texturePaths.Count + _images.Count == 0)
            {
                _dictMd5.Clear();
                return;
            }

            List<string> alivePaths = new List<string>(_texturePaths);
            foreach (var image in _images)
            {
                alivePaths.Add(image.FilePath);
            }

            // Keys are copied to a list first, because removing entries while enumerating the
            // dictionary itself would throw.
            List<string> files = new List<string>(_dictMd5.Keys);
            foreach (string aFile in files)
            {
                if (!alivePaths.Contains(aFile))
                {
                    _dictMd5.Remove(aFile);
                }
            }
        }

        /// <summary>
        /// Different runtime classes always report Both. Otherwise the result ORs the affects of
        /// every changed ProductProperty-marked property with Estimation when the addon lists
        /// differ.
        /// </summary>
        public virtual ProductChangeAffect GetAffect(IProduct newValue)
        {
            if (this.GetType() != newValue.GetType())
            {
                return ProductChangeAffect.Both;
            }

            var affect = GetAffect(this, newValue);
            affect |= GetAddonAffect(newValue);
            return affect;
        }

        /// <summary>
        /// Addons are matched by index, so the same addons in another order report Estimation. A
        /// pair differs when the FepIDs differ, when the addon product's own GetAffect reports
        /// anything, or when the method differs. Addons returns an empty list for a product that
        /// cannot hold addons, so such products compare as having none.
        /// </summary>
        protected ProductChangeAffect GetAddonAffect(IProduct newValue)
        {
            if (this.Addons.Count != newValue.Addons.Count)
            {
                return ProductChangeAffect.Estimation;
            }

            for (int i = 0; i < Addons.Count; i++)
            {
                var thisAddon = Addons[i];
                var newAddon = newValue.Addons[i];
                if(thisAddon.Product.FepID != newAddon.Product.FepID || thisAddon.Product.GetAffect(newAddon.Product) != ProductChangeAffect.None || thisAddon.Method != newAddon.Method)
                {
                    return ProductChangeAffect.Estimation;
                }
            }
            
            return ProductChangeAffect.None;
        }
        #endregion

        /// <summary>
        /// Collection all properties from lhs and rhs, and use ValueCompare to compare them one by one. 
        /// </summary>
        protected ProductChangeAffect GetAffect(object lhs, object rhs)
        {
            // A null on either side reports no change. The runtime type of lhs drives the
            // reflection, so rhs must be of that type for GetValue to work; the public GetAffect
            // checks this before calling.
            if (lhs == null || rhs == null)
            {
                return ProductChangeAffect.None;
            }

            Type lType = lhs.GetType();
            ProductChangeAffect lAffect = ProductChangeAffect.None;
            
            foreach (var onePro in lType.GetProperties())
            {
                // The index-parameter check comes before the attribute lookup. So any public
                // indexed property on a product class makes this method throw, whether it is
                // marked or not.
                if (onePro.GetIndexParameters().Length != 0) throw new ProductException("ProductPropertyAttribute can not be set on index properties." + onePro.Name);

                // Properties without ProductPropertyAttribute are skipped. Only the first such
                // attribute returned is used.
                var attrs = onePro.GetCustomAttributes(typeof(ProductPropertyAttribute), false);
                if (attrs.Length == 0)
                {
                    continue;
                }

                ProductPropertyAttribute attr = attrs[0] as ProductPropertyAttribute;
                if (attr == null)
                {
                    continue;
                }

                object lVal = onePro.GetValue(lhs, null);
                object rVal = onePro.GetValue(rhs, null);
                // ValueCompare returns null for values it cannot order, and null != 0 is true, so
                // such a pair counts as changed. For example, two distinct instances of an
                // unsupported type always add their property's affect.
                if (ValueCompare(lVal, rVal) != 0)
                {
                    lAffect |= attr.PropertyAffectInfo;
                }
            }

            return lAffect;
        }

        #region static compare
        /// <summary>
        /// Get whether the target product is equal to self after ignoring unused extened properties.
        /// </summary>
        public static bool AreProductSame(IProduct lhs, IProduct rhs, ProdCompareType cmpt)
        {
            // Two nulls are the same product and a single null is not. Otherwise the left
            // product's IsSameWith decides, so its runtime class governs the comparison.
            if (lhs == null && rhs == null)
            {
                return true;
            }

            if (lhs == null || rhs == null)
            {
                return false;
            }

            return lhs.IsSameWith(rhs, cmpt);
        }

        /// <summary>
        /// Compares two tile patterns as layouts that may sit at different positions. vtFix is the
        /// difference between the bottom-left corners of the two pattern polygons' bounding boxes.
        /// Example: lhs corner (10, 5) and rhs corner (0, 0) give vtFix (10, 5), which is applied
        /// to each rhs polygon and appended to each rhs tile matrix before testing.
        /// </summary>
        public static bool ArePatternContextSame(ITilePattern lhsI, ITilePattern rhsI, ProdCompareType cmpt)
        {
            TilePattern lhs = lhsI as TilePattern;
            TilePattern rhs = rhsI as TilePattern;

            // Both arguments must be TilePattern instances. Null or another ITilePattern
            // implementation returns false, even when both are null.
            if (lhs == null || rhs == null)
            {
                return false;
            }

            if (lhs == rhs)
            {
                return true;
            }

            // The two repeat vectors of each pattern must describe the same tiling according to
            // GeoApiTiling.AreSameTiling.
            if (!GeoApiTiling.AreSameTiling(lhs.Vector1, lhs.Vector2, rhs.Vector1, rhs.Vector2))
            {
                return false;
            }

            if (lhs.TileUnits.Count != rhs.TileUnits.Count)
            {
                return false;
            }

            // vtFix stays the zero vector when either pattern polygon is null.
            // ArePattenPolygonEqual then requires both polygons to be null.
            Vector2d vtFix = new Vector2d();
            Polygon2d lhsPP = lhs.PatternPolygon;
            Polygon2d rhsPP = rhs.PatternPolygon;
            if (lhsPP != null && rhsPP != null)
            {
                vtFix = lhsPP.BoundingRect.BottomLeft - rhsPP.BoundingRect.BottomLeft;
            }

            if (!ArePattenPolygonEqual(lhsPP, rhsPP, vtFix))
            {
                return false;
            }

            // Tile units are compared pairwise in list order, so the same units listed in another
            // order do not match.
            for (int i = 0; i < lhs.TileUnits.Count; i++)
            {
                TileUnit lhsunit = lhs.TileUnits[i] as TileUnit;
                TileUnit rhsunit = rhs.TileUnits[i] as TileUnit;
                if (lhsunit == null || rhsunit == null)
                {
                    return false;
                }

                if (!lhsunit.Tile.IsSameWith(rhsunit.Tile, cmpt))
                {
                    return false;
                }

                if (!ArePattenPolygonEqual(lhsunit.TileUnitPolygon, rhsunit.TileUnitPolygon, vtFix))
                {
                    return false;
                }


                // The translation is appended to a Matrix2d built from the rhs matrix, so the rhs
                // placement is shifted by vtFix before it is compared with the lhs matrix.
                Matrix2d tileMatrix = new Matrix2d(rhsunit.InnerTileMatrix);
                tileMatrix.Translate(vtFix, Matrix2dOrder.Matrix2dOrderAppend);
                if (!lhsunit.InnerTileMatrix.IsMatrixEqual(tileMatrix))
                {
                    return false;
                }

                if (!ArePattenPolygonEqual(lhsunit.GroutedPolygon, rhsunit.GroutedPolygon, vtFix))
                {
                    return false;
                }
            }

            if (lhs.IsValid != rhs.IsValid)
            {
                return false;
            }

            if (lhs.IsAssignable != rhs.IsAssignable)
            {
                return false;
            }

            lhs.NormalizeDictRandom();
            rhs.NormalizeDictRandom();

            if (lhs.InnerRandomizer.Count != rhs.InnerRandomizer.Count)
            {
                return false;
            }

            // Randomizer entries are copied to lists and sorted by key FepID, ignoring case, so
            // the dictionaries' enumeration order does not affect the result.
            List <KeyValuePair<ITileProduct, List<TileRandomizer>>> lhsEntries = new List<KeyValuePair<ITileProduct, List<TileRandomizer>>>(lhs.InnerRandomizer);
            List<KeyValuePair<ITileProduct, List<TileRandomizer>>> rhsEntries = new List<KeyValuePair<ITileProduct, List<TileRandomizer>>>(rhs.InnerRandomizer);

            //Sort key and value
            lhsEntries.Sort(CompareRndKeyValue);
            rhsEntries.Sort(CompareRndKeyValue);

            //Compare key and value one by one
            for (int i = 0; i < lhsEntries.Count; i++)
            {
                var lhsEntry = lhsEntries[i];
                var rhsEntry = rhsEntries[i];

                if (!lhsEntry.Key.IsSameWith(rhsEntry.Key, cmpt))
                {
                    return false;
                }


                if (lhsEntry.Value.Count != rhsEntry.Value.Count)
                {
                    return false;
                }

                // Randomizers under a key are compared in list order, by tile product and by
                // percent.
                for (int j = 0; j < lhsEntry.Value.Count; j++)
                {
                    TileRandomizer lhsRandomizer = lhsEntry.Value[j];
                    TileRandomizer rhsRandomizer = rhsEntry.Value[j];

                    if (!lhsRandomizer.Tile.IsSameWith(rhsRandomizer.Tile, cmpt))
                    {
                        return false;
                    }

                    if (lhsRandomizer.Percent != rhsRandomizer.Percent)
                    {
                        return false;
                    }
                }

            }



            return true;
        }

        /// <summary>
        /// The same reference, including two nulls, matches, and a single null does not. Both
        /// polygons are normalized with the flag false, and rhs is offset by vtRhs before the
        /// geometric equality test.
        /// </summary>
        private static bool ArePattenPolygonEqual(Polygon2dObj lhs, Polygon2dObj rhs, Vector2d vtRhs)
        {
            if (lhs == rhs)
            {
                return true;
            }
            
            if (lhs == null || rhs == null)
            {
                return false;
            }
            
            lhs = GeoApiPoly.NormalizePolygonOrRgn(lhs, false);
            rhs = GeoApiPoly.NormalizePolygonOrRgn(rhs, false);
            rhs.Offset(vtRhs);

            return Polygon2dObj.AreGeometoryEqual(lhs, rhs);
        }

        /// <summary>
        /// Orders randomizer entries by their key product's FepID through the shared
        /// case-insensitive comparer.
        /// </summary>
        private static int CompareRndKeyValue(KeyValuePair<ITileProduct, List<TileRandomizer>> lhs, KeyValuePair<ITileProduct, List<TileRandomizer>> rhs)
        {
            return ProductFepIDCmper.Compare(lhs.Key, rhs.Key);
        }

        /// <summary>
        /// Order-sensitive: lists holding the same products in a different order do not match. Two
        /// null lists match.
        /// </summary>
        public static bool AreProductsSame(IList<IProduct> lhs, IList<IProduct> rhs, ProdCompareType cmpt)
        {
            if (lhs == null && rhs == null)
            {
                return true;
            }

            if (lhs == null || rhs == null)
            {
                return false;
            }

            if (lhs.Count != rhs.Count)
            {
                return false;
            }

            for (int i = 0; i < lhs.Count; i++)
            {
                if (!AreProductSame(lhs[i], rhs[i], cmpt))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Pairs are compared in list order with the same cmpt. The product is compared through
        /// AreProductSame, and so recursively through IsSameWith, and the method by value.
        /// </summary>
        public static bool AreAddonsSame(IList<IProductAddon> lhs, IList<IProductAddon> rhs, ProdCompareType cmpt)
        {
            if (lhs == null && rhs == null)
            {
                return true;
            }

            if (lhs == null || rhs == null)
            {
                return false;
            }

            if (lhs.Count != rhs.Count)
            {
                return false;
            }

            for (int i = 0; i < lhs.Count; i++)
            {
                IProductAddon addonL = lhs[i];
                IProductAddon addonR = rhs[i];
                if (!AreProductSame(addonL.Product, addonR.Product, cmpt))
                {
                    return false;
                }

                if (addonL.Method != addonR.Method)
                {
                    return false;
                }
            }

            return true;
        }

        /// <remarks>
        /// 1. Only string.Empty and null are treated as equal.
        /// 2. Please modify custom products built-in this function.
        /// </remarks>
        public static int? ValueCompare(object lhs, object rhs)
        {
            // The same reference, or two nulls, gives 0.
            if (lhs == rhs)
            {
                return 0;
            }

            // Null sorts before a non-empty string and equals an empty one, while null against any
            // other type gives null. Examples: (null, "") gives 0, (null, "a") gives -1, ("a",
            // null) gives 1 and (null, 5) gives null.
            if (lhs == null)
            {
                return rhs is string ? (((string)rhs).Length == 0 ? 0 : -1) : (int?)null;
            }

            if (rhs == null)
            {
                return lhs is string ? (((string)lhs).Length == 0 ? 0 : 1) : (int?)null;
            }

            // Values of different runtime types never compare. An int and a double, for instance,
            // give null rather than a numeric result.
            Type lType = lhs.GetType();
            if (lType != rhs.GetType())
            {
                return null;
            }

            if (lhs is PrecisionDouble)
            {
                return ((PrecisionDouble)lhs).Compare((PrecisionDouble)rhs);
            }
            else if (lhs is string)
            {
                // Strings use string.Compare, which is case-sensitive and follows the current
                // culture.
                return string.Compare(lhs as string, rhs as string);
            }
            else if (lhs is int)
            {
                int l = (int)lhs;
                int r = (int)rhs;
                if (l == r)
                {
                    return 0;
                }

                return l < r ? -1 : 1;
            }
            else if (lhs is bool)
            {
                bool l = (bool)lhs;
                bool r = (bool)rhs;
                if (l == r)
                {
                    return 0;
                }

                // For booleans, false orders before true.
                return l ? 1 : -1;
            }
            else if (lhs is ProductUnit)
            {
                ProductUnit l = (ProductUnit)lhs;
                ProductUnit r = (ProductUnit)rhs;
                if (l == r)
                {
                    return 0;
                }

                return l < r ? -1 : 1;
            }
            else if (lhs is double)
            {
                double l = (double)lhs;
                double r = (double)rhs;
                // Doubles within GeoMath tolerance count as equal. Only values outside that
                // tolerance are ordered.
                if (GeoMath.AreGeoEqual(l, r, null))
                {
                    return 0;
                }

                return l < r ? -1 : 1;
            }
            else if (lhs is Polygon2dObj)
            {
                Polygon2dObj l = (Polygon2dObj)lhs;
                Polygon2dObj r = (Polygon2dObj)rhs;
                // Polygons have no order. Equal geometry gives 0 and anything else gives null,
                // which GetAffect treats as a change.
                if (Polygon2dObj.AreGeometoryEqual(l, r))
                {
                    return 0;
                }

                return null;
            }
            else if (lhs is TileCalcMethod)
            {
                TileCalcMethod l = (TileCalcMethod)lhs;
                TileCalcMethod r = (TileCalcMethod)rhs;
                if (l == r)
                {
                    return 0;
                }

                return l < r ? -1 : 1;
            }
            else if (lhs is TilePolyType)
            {
                TilePolyType l = (TilePolyType)lhs;
                TilePolyType r = (TilePolyType)rhs;
                if (l == r)
                {
                    return 0;
                }

                return l < r ? -1 : 1;
            }
            else if (lhs is ProductUnitType)
            {
                ProductUnitType l = (ProductUnitType)lhs;
                ProductUnitType r = (ProductUnitType)rhs;
                if (l == r)
                {
                    return 0;
                }

                return l < r ? -1 : 1;
            }
            else if (lhs is AddonMethod)
            {
                AddonMethod l = (AddonMethod)lhs;
                AddonMethod r = (AddonMethod)rhs;
                if (l == r)
                {
                    return 0;
                }

                return l < r ? -1 : 1;
            }
            else
            {
                // Any other type, including reference types that are not the same instance,
                // returns null.
                return null;
            }
        }
        #endregion
        
        #region static functions
        /// <summary>
        /// Exposes the protected ProductAddon only as IProductAddon. Unlike SetAddon, it does no
        /// check of units or methods.
        /// </summary>
        public static IProductAddon CreateProductAddon(IProduct product, AddonMethod method)
        {
            return new ProductAddon(product, method);
        }

        /// <summary>
        /// ProductExtender's collection
        /// </summary>
        public static IList<IProductExtender> Extenders
        {
            // Returns the live static list. Extenders added to it reach products constructed
            // afterwards and products whose FromXml runs afterwards, while existing products keep
            // their current extensions.
            get
            {
                return _extenders;
            }
        }

        /// <summary>
        /// Each and None have no measure system. A value outside the listed units throws
        /// NotImplementedException, so a new ProductUnit member needs a case here and in the other
        /// unit switches below.
        /// </summary>
        public static MeasureSystem GetMeasureSystem(ProductUnit pu)
        {
            switch (pu)
            {
                case ProductUnit.None:
                case ProductUnit.Each:
                    return MeasureSystem.None;
                case ProductUnit.Centimeter:
                case ProductUnit.Meter:
                case ProductUnit.SquareMeter:
                case ProductUnit.Liter:
                case ProductUnit.CubicMeter:
                    return MeasureSystem.Metric;
                case ProductUnit.LinearFeet:
                case ProductUnit.SquareFeet:
                case ProductUnit.SquareYard:
                case ProductUnit.USGal:
                    return MeasureSystem.Imperial;
            }

            throw new System.NotImplementedException();
        }

        /// <summary>
        /// The unit type decides formatting, symbol support and assignment kind elsewhere in this
        /// class. Unlisted values throw NotImplementedException.
        /// </summary>
        public static ProductUnitType GetUnitType(ProductUnit pu)
        {
            switch (pu)
            {
                case ProductUnit.None:
                    return ProductUnitType.None;
                case ProductUnit.Centimeter:
                case ProductUnit.Meter:
                case ProductUnit.LinearFeet:
                    return ProductUnitType.Length;
                case ProductUnit.SquareMeter:
                case ProductUnit.SquareFeet:
                case ProductUnit.SquareYard:
                    return ProductUnitType.Area;
                case ProductUnit.Liter:
                case ProductUnit.CubicMeter:
                case ProductUnit.USGal:
                    return ProductUnitType.Volume;
                case ProductUnit.Each:
                    return ProductUnitType.Each;
            }

            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Builds, once per unit type, the read-only list of every ProductUnit member whose
        /// GetUnitType matches, in the order Enum.GetValues returns. The lock covers both lookup
        /// and creation, so concurrent first calls for a type build one list. Because GetUnitType
        /// runs over every member, one member missing from its switch makes this throw for every
        /// type.
        /// </summary>
        public static IList<ProductUnit> GetProductUnits(ProductUnitType type)
        {
            lock (_dictProdTypeUnits)
            {
                IList<ProductUnit> lst;
                if (_dictProdTypeUnits.TryGetValue(type, out lst) && lst != null)
                {
                    return lst;
                }

                // The newly created list should be thread-safe for read operations.
                List<ProductUnit> newLst = new List<ProductUnit>();
                foreach (ProductUnit pu in Enum.GetValues(typeof(ProductUnit)))
                {
                    if (GetUnitType(pu) == type)
                    {
                        newLst.Add(pu);
                    }
                }

                lst = newLst.AsReadOnly();
                _dictProdTypeUnits[type] = lst;

                return lst;
            }
        }

        /// <summary>
        /// Return the unit corresponding to the given PU.
        /// Caller has to check the return type to decide which can be cast.
        /// If the logical measurement is Each, the function returns null.
        /// </summary>
        public static object GetMeasureUnit(ProductUnit pu)
        {
            // Returns a boxed LengthUnit, AreaUnit or VolumeUnit. LogicalToUnitString and
            // UsageToUnitString unbox it with a cast chosen by GetUnitType, so the two switches
            // must agree for each unit.
            switch (pu)
            {
                case ProductUnit.None:
                    return null;
                case ProductUnit.Centimeter:
                    return LengthUnit.Centimeter;
                case ProductUnit.Meter:
                    return LengthUnit.Meter;
                case ProductUnit.LinearFeet:
                    return LengthUnit.LinearFeet;
                case ProductUnit.SquareMeter:
                    return AreaUnit.SquareMeter;
                case ProductUnit.SquareFeet:
                    return AreaUnit.SquareFeet;
                case ProductUnit.SquareYard:
                    return AreaUnit.SquareYard;
                case ProductUnit.Liter:
                    return VolumeUnit.Liter;
                case ProductUnit.CubicMeter:
                    return VolumeUnit.CubicMeter;
                case ProductUnit.USGal:
                    return VolumeUnit.USGal;
                case ProductUnit.Each:
                    return null;
            }

            throw new System.NotImplementedException();
        }

        /// <summary>
        /// To convert a logical value to another unit, first multiply it with the value in logical per unit and then divide the result by the number corresponding to the target unit.
        /// </summary>
        public static double GetLogicalValuePerUnit(ProductUnit pu)
        {
            // The factors are consistent with one another: a Meter is 100 Centimeters (1000
            // against 10), SquareMeter is Meter squared, SquareFeet is LinearFeet squared (304.8
            // squared is 92903.04), and CubicMeter is 1000 Liters. Example: a logical area of
            // 2,787,091.2 divided by the SquareFeet factor is 30. Each and None use 1, so counts
            // pass through unchanged.
            switch (pu)
            {
                case ProductUnit.None:
                    return 1;
                case ProductUnit.Centimeter:
                    return 10;
                case ProductUnit.Meter:
                    return 1000;
                case ProductUnit.LinearFeet:
                    return 304.8;
                case ProductUnit.SquareMeter:
                    return 1000 * 1000;
                case ProductUnit.SquareFeet:
                    return 92903.04;
                case ProductUnit.SquareYard:
                    return 836127.36;
                case ProductUnit.Liter:
                    return 1000 * 1000;
                case ProductUnit.CubicMeter:
                    return 1000 * 1000 * 1000;
                case ProductUnit.USGal:
                    return 3.78541 * 1000 * 1000;
                case ProductUnit.Each:
                    return 1;
            }

            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Symbols come from Measure. None gives an empty string, which Caption then shows as a
        /// trailing blank.
        /// </summary>
        public static string GetUnitSymbol(ProductUnit pu)
        {
            switch (pu)
            {
                case ProductUnit.None:
                    return string.Empty;
                case ProductUnit.Centimeter:
                    return Measure.SymbolCentimeter;
                case ProductUnit.Meter:
                    return Measure.SymbolMeter;
                case ProductUnit.LinearFeet:
                    return Measure.SymbolLinearFeet;
                case ProductUnit.SquareMeter:
                    return Measure.SymbolSquareMeter;
                case ProductUnit.SquareFeet:
                    return Measure.SymbolSquareFeet;
                case ProductUnit.SquareYard:
                    return Measure.SymbolSquareYard;
                case ProductUnit.Liter:
                    return Measure.SymbolLiter;
                case ProductUnit.CubicMeter:
                    return Measure.SymbolCubicMeter;
                case ProductUnit.USGal:
                    return Measure.SymbolUSGal;
                case ProductUnit.Each:
                    return Measure.SymbolEach;
            }

            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Compares case-insensitively with each Measure symbol in a fixed order and returns the
        /// first hit. Text matching none of them gives None.
        /// </summary>
        public static ProductUnit SymbolToUnit(string symbol)
        {
            if (string.Compare(symbol, Measure.SymbolCentimeter, true) == 0)
                return ProductUnit.Centimeter;
            else if (string.Compare(symbol, Measure.SymbolMeter, true) == 0)
                return ProductUnit.Meter;
            else if (string.Compare(symbol, Measure.SymbolLinearFeet, true) == 0)
                return ProductUnit.LinearFeet;
            else if (string.Compare(symbol, Measure.SymbolSquareMeter, true) == 0)
                return ProductUnit.SquareMeter;
            else if (string.Compare(symbol, Measure.SymbolSquareFeet, true) == 0)
                return ProductUnit.SquareFeet;
            else if (string.Compare(symbol, Measure.SymbolSquareYard, true) == 0)
                return ProductUnit.SquareYard;
            else if (string.Compare(symbol, Measure.SymbolLiter, true) == 0)
                return ProductUnit.Liter;
            else if (string.Compare(symbol, Measure.SymbolCubicMeter, true) == 0)
                return ProductUnit.CubicMeter;
            else if (string.Compare(symbol, Measure.SymbolUSGal, true) == 0)
                return ProductUnit.USGal;
            else if (string.Compare(symbol, Measure.SymbolEach, true) == 0)
                return ProductUnit.Each;
            else
                return ProductUnit.None;
}

        public static string LogicalToUnitString(double logical, ProductUnit pu, bool onlyNumber)
        {
            string str;
            // Formats by unit type with the default precision for that kind of measure. None falls
            // to the default branch and yields an empty string. With onlyNumber set, the text is
            // filtered through Measure.ProcessDigitString with the allowed double characters.
            switch (GetUnitType(pu))
            {
                case ProductUnitType.Length:
                    str = Measure.LengthToString(new PrecisionDouble(logical, (int)Measure.DefaultLengthPrecision), (LengthUnit)GetMeasureUnit(pu));
                    break;

                case ProductUnitType.Area:
                    int areaPre = (int)Measure.DefaultAreaPrecision;
                    // Square yards get two fewer digits than the default area precision when the
                    // default area unit is square feet. For example, a default precision of 2
                    // becomes 0.
                    if (pu == ProductUnit.SquareYard && Measure.DefaultAreaUnit == AreaUnit.SquareFeet)
                    {
                        areaPre -= 2;
                    }

                    str = Measure.AreaToString(new PrecisionDouble(logical, areaPre), (AreaUnit)GetMeasureUnit(pu));
                    break;

                case ProductUnitType.Volume:
                    str = Measure.VolumeToString(new PrecisionDouble(logical, (int)Measure.DefaultVolumePrecision), (VolumeUnit)GetMeasureUnit(pu));
                    break;

                case ProductUnitType.Each:
                    str = Measure.EachToString(logical);
                    break;

                default:
                    str = string.Empty;
                    break;
            }

            if (onlyNumber)
            {
                return Measure.ProcessDigitString(str, Measure.PossibleDoubleChars);
            }

            return str;
        }

        /// <summary>
        /// For roll products whose unit type is Length, the usage area is divided by the roll width
        /// to get a length in the product unit. Example: width 3657.6 and usage 11,148,364.8 give
        /// 3048. Without onlyNumber, the area is appended in brackets, in square feet when the
        /// product's length unit is imperial and in square metres otherwise.
        /// </summary>
        public static string UsageToUnitString(double logical, IProduct prod, bool onlyNumber, bool sfsy = false)
        {
            if (prod == null)
            {
                return string.Empty;
            }

            IRollProduct rp = prod as IRollProduct;
            if (rp != null && rp.UnitType == ProductUnitType.Length)
            {
                string lengthText = LogicalToUnitString(logical / rp.Width, prod.Unit, onlyNumber);
                if (onlyNumber)
                {
                    return lengthText;
                }

                MeasureSystem sys = Measure.GetMeasureSystem((LengthUnit)GetMeasureUnit(prod.Unit));
                string areaText = LogicalToUnitString(logical, sys == MeasureSystem.Imperial ? ProductUnit.SquareFeet : ProductUnit.SquareMeter, false);
                return lengthText + "(" + areaText + ")";
            }
            else
            {
                // Other products format the usage directly in their unit. sfsy adds the square
                // feet and square yard pair for those two units.
                return sfsy == true ? LogicalToUnitStringSFSY(logical, prod.Unit, onlyNumber) : LogicalToUnitString(logical, prod.Unit, onlyNumber);
            }
        }

        /// <summary>
        /// Returns a plain number in the product unit, and a null product gives 0. Roll products
        /// priced by length divide by width first: usage 11,148,364.8 over width 3657.6 is 3048,
        /// and 3048 over 304.8 per LinearFeet is 10.
        /// </summary>
        public static double UsageToUnit(double logical, IProduct prod)
        {
            if (prod == null)
            {
                return 0;
            }

            IRollProduct rp = prod as IRollProduct;
            if (rp != null && rp.UnitType == ProductUnitType.Length)
            {
                return logical / rp.Width / GetLogicalValuePerUnit(prod.Unit);
            }

            return logical / GetLogicalValuePerUnit(prod.Unit);
        }

        /// <summary>
        /// Get the value of attribute Qty of TakeoffItem by zero's func parameters.
        /// </summary>
        public static string QuantityToUnitString(double logical, IProduct prod, bool onlyNumber, bool sfsy = false)
        {
            // Unlike UsageToUnitString, roll products priced by length are shown as area. That is
            // square feet when the roll's unit is imperial, with the SF and SY pair when sfsy is
            // set, and square metres otherwise, where sfsy has no effect.
            if (prod == null)
            {
                return string.Empty;
            }

            IRollProduct rp = prod as IRollProduct;
            if (rp != null && rp.UnitType == ProductUnitType.Length)
            {
                if (GetMeasureSystem(rp.Unit) == MeasureSystem.Imperial)
                {
                    return sfsy == true ? LogicalToUnitStringSFSY(logical, ProductUnit.SquareFeet, onlyNumber) : LogicalToUnitString(logical, ProductUnit.SquareFeet, onlyNumber);
                }
                else
                {
                    return LogicalToUnitString(logical, ProductUnit.SquareMeter, onlyNumber);
                }
            }
            else
            {
                return sfsy == true ? LogicalToUnitStringSFSY(logical, prod.Unit, onlyNumber) : LogicalToUnitString(logical, prod.Unit, onlyNumber);
            }
        }

        /// <remarks>Show both SY and SF for PU.SquareFeet and PU.SquareYard. </remarks>
        private static string LogicalToUnitStringSFSY(double logical, ProductUnit pu, bool onlyNumber)
        {
            // Only for displaying else can go to part 1.modify here do not affect others.
            if (onlyNumber)
            {
		        return LogicalToUnitString(logical, pu, onlyNumber);
			}
            
            // Only SF and SY show both units.
            if (pu != ProductUnit.SquareFeet && pu != ProductUnit.SquareYard)
            {
		        return LogicalToUnitString(logical, pu, onlyNumber);
			}

            //Add the other unit in bracket if switch sys to sfsy
            ProductUnit otherUnit = pu == ProductUnit.SquareFeet ? ProductUnit.SquareYard : ProductUnit.SquareFeet;
            // Each part is formatted by LogicalToUnitString in its own unit from the same logical
            // value. Example: 8,361,273.6 shows as 90 square feet followed by 10 square yards in
            // brackets.
            string strCurUnit = LogicalToUnitString(logical, pu, onlyNumber);
            string strOtherUnit = LogicalToUnitString(logical, otherUnit, onlyNumber);

            return strCurUnit + " (" + strOtherUnit + ")";
        }
        
        /// <summary>
        /// Null and empty match each other. Other pairs use string.Compare, which is case-sensitive
        /// and follows the current culture.
        /// </summary>
        private static bool AreStringSame(string lhs, string rhs)
        {
            if (string.IsNullOrEmpty(lhs) && string.IsNullOrEmpty(rhs))
            {
                return true;
            }

            return string.Compare(lhs, rhs) == 0;
        }

        /// <returns>If the argument is wrong or a failure occurs, return null.</returns>
        public static string CalculateMD5(string filename)
        {
            // Returns null for an empty name, a missing file, or any exception while opening or
            // reading, so callers treat null as no match.
            if (string.IsNullOrEmpty(filename))
            {
                return null;
            }

            try
            {
                if (!File.Exists(filename))
                {
                    return null;
                }

                using (var md5 = MD5.Create())
                {
                    using (var stream = File.OpenRead(filename))
                    {
                        byte[] hash = md5.ComputeHash(stream);
                        // The key is the 32 lowercase hex digits of the MD5 hash followed by the
                        // file length in lowercase hex. A 255-byte file, for instance, ends with
                        // ff.
                        return BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant() + stream.Length.ToString("x");
                    }
                }
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the products in the collection that hold the given addon.
        /// </summary>
        public static IEnumerable<IProduct> GetAddonParents<T>(IProduct addon, IEnumerable<T> collection) where T : IProduct
        {
            // This is a deferred iterator: the checks and the scan run only when the result is
            // enumerated. A parent matches when HasAddon finds the same addon instance in its
            // list.
            if (addon == null || !addon.CanBeAddonOfOther)
            {
                yield break;
            }

            foreach (T item in collection)
            {
                IProduct parent = item;
                if (parent.HasAddon(addon))
                {
                    yield return parent;
                }
            }
        }

        /// <summary>
        /// Returns the combos in the collection that contain the given child product.
        /// </summary>
        public static IEnumerable<T> GetComboParents<T>(IProduct child, IEnumerable<T> collection) where T : IProductCombo
        {
            // Deferred like GetAddonParents. Membership is decided by the ChildProducts
            // collection's own Contains.
            if (child == null)
            {
                yield break;
            }

            foreach (T parent in collection)
            {
                if (parent.ChildProducts.Contains(child))
                {
                    yield return parent;
                }
            }
        }

        /// <remarks>
        /// Get whether the given product A is one of B's addons.
        /// When A is null or B is null, or AA( A == B ), return false.
        /// </remarks>
        public static bool IsSubof(IProduct lhs, IProduct rhs)
        {
            // Looks at direct relations only. An addon of an addon, or a child of a nested combo,
            // is not found.
            if (lhs == null || rhs == null || lhs == rhs)
            {
                return false;
            }

            // Check folder addons.
            if (rhs.HasAddon(lhs))
            {
                return true;
            }

            // Check Combos.
            IProductCombo combo = rhs as IProductCombo;
            if (combo != null && combo.ChildProducts.Contains(lhs))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// NormalizePath accepts forward slashes on input but always joins segments with this
        /// backslash.
        /// </summary>
        public const char PathSeparator = '\\';

        public static char[] PathSplitter
        {
            get
            {
                return _pathSplitter;
            }
        }
        private static char[] _pathSplitter = new char[] { '\\', '/' };
        /// <summary>
        /// Remove unnecessary spaces or seprators. The result won't start or end with the product path separator.
        /// </summary>
        public static string NormalizePath(string path)
        {
            // Splits on both separators, trims each segment, drops empty ones and joins the rest
            // with backslashes. Example: " a / /b\ " becomes "a\b". So a path stored through
            // ProductPath never starts with a separator until IsPathAbsolute adds one.
            if (string.IsNullOrEmpty(path))
            {
                return string.Empty;
            }

            var strs = path.Split(_pathSplitter);
            StringBuilder sb = new StringBuilder();

            foreach (var str in strs)
            {
                string strTrim = str.Trim();
                if (string.IsNullOrEmpty(strTrim))
                {
                    continue;
                }

                if (sb.Length > 0)
                {
                    sb.Append('\\');
                }

                sb.Append(strTrim);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Get all the product parent paths. For example, "S38Flooring\GroutLine\S38" for "S38Flooring\GroutLine\S38\Red".
        /// </summary>
        /// <param name="path">Path to check.</param>
        /// <returns>Paths of all the parent product paths.</returns>
        public static IEnumerable<string> GetAllParentPaths(string path)
        {
            // Yields each cumulative prefix of the normalized path, with the full path itself
            // last. Example: "a\b\c" yields "a", "a\b" and "a\b\c". Empty segments are skipped as
            // in NormalizePath.
            if (string.IsNullOrEmpty(path))
            {
                yield break;
            }

            var strs = path.Split(_pathSplitter);
            StringBuilder sb = new StringBuilder();

            foreach (var str in strs)
            {
                string strTrim = str.Trim();
                if (string.IsNullOrEmpty(strTrim))
                {
                    continue;
                }

                if (sb.Length > 0)
                {
                    sb.Append('\\');
                }

                sb.Append(strTrim);

                yield return sb.ToString();
            }
        }

        /// <summary>
        /// Determines whether the target prod is repeatable. Used by ProductApp.
        /// </summary>
        public static bool IsRepeatable(IProduct prod)
        {
            // Combos are never repeatable. Paint and Count types always are, and general products
            // only when their unit is Each. A product with no type extension returns false.
            if (prod == null)
            {
                return false;
            }

            if (prod is IProductCombo)
            {
                return false;
            }

            ProductTypeExt pte = prod.ProdTypeExt;
            if (null == pte)
            {
                return false;
            }
            
            if (pte.ProdType == ProductType.Paint || pte.ProdType == ProductType.Count)
            {
                return true;
            }

            if (prod is IGeneralProduct && prod.Unit == ProductUnit.Each)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns a new comparer each call with the same case-insensitive FepID ordering as the
        /// shared instances below.
        /// </summary>
        public static IComparer<T> CreateFepIDCmper<T>() where T : IProduct
        {
            return new InnerProductFepIDCmper<T>();
        }
        #endregion

        #region static property
        /// <summary>
        /// Shared FepID comparer.
        /// </summary>
        public static IComparer<string> FepIDCmper
        {
            // All the shared product comparers delegate here, so every FepID ordering in this
            // class is case-insensitive and follows the current culture.
            get
            {
                return _fepIDCmper;
            }
        }

        /// <summary>
        /// Shared product comparer.
        /// </summary>
        public static IComparer<IProduct> ProductFepIDCmper
        {
            get
            {
                return _productFepIDCmper;
            }
        }

        /// <summary>
        /// Shared TilePattern comparer.
        /// </summary>
        public static IComparer<ITilePattern> TilePatternFepIDCmper
        {
            get
            {
                return _tilePatternFepIDCmper;
            }
        }

        /// <summary>
        /// Shared TileProduct comparer.
        /// </summary>
        public static IComparer<ITileProduct> TileProductFepIDCmper
        {
            get
            {
                return _tileProductFepIDCmper;
            }
        }

        /// <summary>
        /// Shared MultiProduct comparer.
        /// </summary>
        public static IComparer<IMultiProduct> MultiProdFepIDCmper
        {
            get
            {
                return _multiProdFepIDCmper;
            }
        }

        /// <summary>
        /// Shared IProductAddon comparers
        /// </summary>
        public static IComparer<IProductAddon> AddonCmper
        {
            get
            {
                return _iAddonCmper;
            }
        }

        #endregion

        #region static function collections
        /// <summary>
        /// Similar with Array.BinarySearch.
        /// </summary>
        /// <remarks>Item in items must be sorted.</remarks>
        public static int BinarySearch<T>(string fepId, IList<T> list) where T : IProduct
        {
            // The key is trimmed because the FepID setter stores IDs trimmed. The list must be
            // sorted with this same case-insensitive ordering, or the search can miss.
            if (fepId != null)
            {
                fepId = fepId.Trim();
            }

            int low = 0;
            int high = list.Count - 1;

            while (low <= high)
            {
                // Taking low plus half the gap keeps the midpoint from overflowing the way low +
                // high could.
                int mid = low + ((high - low) >> 1);
                int compare = FepIDCmper.Compare(fepId, list[mid].FepID);

                if (compare < 0)
                {
                    high = mid - 1;
                }
                else if (compare > 0)
                {
                    low = mid + 1;
                }
                else
                {
                    return mid;
                }
            }

            // When not found, returns the bitwise complement of the insertion point, which is
            // always negative. Example: FepIDs A and C with key b: mid 0 gives b after A, so low
            // becomes 1. Mid 1 gives b before C, so high becomes 0. The loop ends and ~1, which is
            // -2, is returned, so BinaryInsert places b at index 1.
            return ~low;
        }

        /// <remarks>List is sorted already.</remarks>
        public static void BinaryInsert<T>(T prod, IList<T> list) where T : IProduct
        {
            // A product whose FepID already matches one in the list, ignoring case, is not
            // inserted, and the list stays as it is.
            if (prod == null || list == null)
            {
                return;
            }

            int indx = BinarySearch(prod.FepID, list);

            if (indx < 0)
            {
                list.Insert(~indx, prod);
            }
        }

        /// <summary>
        /// Orders products for display in five steps. Tile patterns come before everything else.
        /// Then comes the collection's order for each product path, then the normalized path
        /// compared without case with empty paths last, then OrderInFolder, and finally FepID.
        /// </summary>
        public static int CompareOrder(IProductCollection pc, IProduct lhs, IProduct rhs)
        {
            int lhsTypeOrder = lhs.ProdTypeExt.ProdType == ProductType.TilePattern ? 0 : 1;
            int rhsTypeOrder = rhs.ProdTypeExt.ProdType == ProductType.TilePattern ? 0 : 1;
            if (lhsTypeOrder < rhsTypeOrder)
            {
                return -1;
            }
            if (lhsTypeOrder > rhsTypeOrder)
            {
                return 1;
            }

            int lhsPathOrder = pc.GetOrder(lhs.ProductPath);
            int rhsPathOrder = pc.GetOrder(rhs.ProductPath);
            if (lhsPathOrder < rhsPathOrder)
            {
                return -1;
            }
            if (lhsPathOrder > rhsPathOrder)
            {
                return 1;
            }

            string lPath = NormalizePath(lhs.ProductPath);
            string rPath = NormalizePath(rhs.ProductPath);
            int cmp = string.Compare(lPath, rPath, true);
            if (cmp != 0)
            {
                // Empty paths sort after named ones. For example, a left path "" against "Tiles"
                // returns 1.
                if (string.IsNullOrEmpty(lPath))
                {
                    return 1;
                }
                if (string.IsNullOrEmpty(rPath))
                {
                    return -1;
                }
                return cmp;
            }

            if (lhs.OrderInFolder < rhs.OrderInFolder)
            {
                return -1;
            }
            if (lhs.OrderInFolder > rhs.OrderInFolder)
            {
                return 1;
            }
            return ProductFepIDCmper.Compare(lhs, rhs);
        }

        /// <summary>
        /// Per thread: a resolver set on one thread is not seen by FromXml running on another.
        /// </summary>
        public static UnzipPathResolver XmlUnzipImageResolver
        {
            get
            {
                return _xmlUnzipImageResolver;
            }
            set
            {
                _xmlUnzipImageResolver = value;
            }
        }

        /// <summary>
        /// Clears the duplicated symbols in "prods".
        /// </summary>
        /// <remarks>Monitor add function for product reading.</remarks>
        public static void RemoveDuplicatedIconSymbols(IList<IProduct> prods)
        {
            // Makes products holding equal symbols share one instance. The first symbol met for
            // each key, by IconSymbol's Equals and GetHashCode, is assigned to every later product
            // whose symbol equals it. Products whose Symbol reads null, which includes every
            // product whose unit type is not Each, are skipped.
            if (prods == null)
            {
                return;
            }

            // Key/Value == Symbol
            Dictionary<IconSymbol, IconSymbol> dict = new Dictionary<IconSymbol, IconSymbol>();
            foreach (IProduct prod in prods)
            {
                IconSymbol symbol = prod.Symbol;
                if (null == symbol)
                {
                    continue;
                }

                IconSymbol lastSymbol;
                dict.TryGetValue(symbol, out lastSymbol);
                if (null == lastSymbol)
                {
                    lastSymbol = symbol;
                    dict[symbol] = lastSymbol;
                }

                prod.Symbol = lastSymbol;
            }
        }

        /// <summary>
        /// Accepts 0, or a finite step in (0, 1] whose reciprocal is a whole number within GeoMath
        /// tolerance. Example: 0.25 gives 4 and 0.05 gives 20, so both are valid, while 0.3 gives
        /// 3.33 and is rejected.
        /// </summary>
        public static bool IsValidPriceRoundUp(PrecisionDouble value)
        {
            if (!GeoMath.IsFinite(value.Value))
            {
                return false;
            }

            if (value.Value > 1 || value.Value < 0)
            {
                return false;
            }

            if (GeoMath.AreGeoEqual(value.Value, 0, null))
            {
                return true;
            }

            double reciprocal = 1 / value.Value;
            double rounded = Math.Round(reciprocal);
            return GeoMath.AreGeoEqual(reciprocal, rounded, null);
        }

        /// <param name="roundUp">Prices of a product will be adjusted to nearest price according to the value.</param>
        public static PrecisionDouble RoundUpPrice(PrecisionDouble price, PrecisionDouble? roundUp)
        {
            // A missing or invalid step returns the price unchanged, and step 0 only adjusts the
            // price to that step's precision. Otherwise the price moves to the nearest multiple of
            // the step, which can lower it: 12.37 with step 0.25 is 49.48 steps, rounded to 49,
            // giving 12.25. Math.Round sends exact halves to the even step count.
            if (!roundUp.HasValue || !IsValidPriceRoundUp(roundUp.Value))
            {
                return price;
            }

            PrecisionDouble pd = roundUp.Value;
            if (GeoMath.AreGeoEqual(pd.Value, 0, null))
            {
                price.AdjustPrecise(pd.Precision);
                return price;
            }
            double steps = Math.Round(price.Value / pd.Value);
            if (!GeoMath.IsFinite(steps))
            {
                return price;
            }

            return new PrecisionDouble(steps * pd.Value, pd.Precision);
        }

        public static PrecisionDouble? GetMarkupPrice(PrecisionDouble costPrice, PrecisionDouble markup, PrecisionDouble? roundup)
        {
            // The sales price is cost times one plus markup: cost 10 and markup 0.5 give 15. An
            // infinite markup returns null.
            double markupVal = markup.EnsurePrecise(3).PreciseValue;
            if (GeoMath.IsInfinite(markupVal))
            {
                return null;
            }

            double price = (markupVal + 1) * costPrice.Value;
            // PrecisionDouble is a struct passed by value, so adjusting costPrice and markup here
            // leaves the caller's values unchanged. Their adjusted precisions are summed to set
            // the result's precision before it is adjusted and rounded.
            markup.AdjustPrecise(0);
            costPrice.AdjustPrecise(0);
            PrecisionDouble sellPrice = new PrecisionDouble(price, costPrice.Precision + markup.Precision);
            sellPrice.AdjustPrecise(1);
            return RoundUpPrice(sellPrice, roundup);
        }

        public static PrecisionDouble? GetMarginPrice(PrecisionDouble costPrice, PrecisionDouble margin, PrecisionDouble? roundup)
        {
            // The sales price is cost divided by one minus margin: cost 10 and margin 0.5 give 20.
            // A margin of exactly 1 divides by zero, and that infinite price returns null, like an
            // infinite margin does.
            double marginVal = margin.EnsurePrecise(3).PreciseValue;
            if (GeoMath.IsInfinite(marginVal))
            {
                return null;
            }

            double price = costPrice.Value / (1 - marginVal);
            if (GeoMath.IsInfinite(price))
            {
                return null;
            }

            margin.AdjustPrecise(0);
            costPrice.AdjustPrecise(0);
            PrecisionDouble sellPrice = new PrecisionDouble(price, costPrice.Precision + margin.Precision);
            sellPrice.AdjustPrecise(1);
            return RoundUpPrice(sellPrice, roundup);
        }
        #endregion
        #region IProduct public properties
        public AssignType AssignType
        {
            get
            {
                // Labor and Freight take their assignment kind from the unit type: area, linear or
                // count, and None for any other unit type. Other product types use the fixed kind
                // of their type.
                if (_typeExt.ProdType == ProductType.Labor || _typeExt.ProdType == ProductType.Freight)
                {
                    switch (UnitType)
                    {
                        case ProductUnitType.Area:
                            return Gartatec.Production.AssignType.Area;
                        case ProductUnitType.Length:
                            return Gartatec.Production.AssignType.Linear;
                        case ProductUnitType.Each:
                            return Gartatec.Production.AssignType.Count;
                        default:
                            return Gartatec.Production.AssignType.None;
                    }
                }

                return ProductTypeExt.GetAssignType(_typeExt.ProdType);
            }
        }

        public string ProductID
        {
            get
            {
                return _productID;
            }

            set
            {
                _productID = value;
                OnPropertyChanged("ProductID");
            }
        }

        public string FepID
        {
            get
            {
                return _fepID;
            }

            set
            {
                // The stored ID is trimmed, so BinarySearch, which trims its key, can find it.
                // Null is stored as null. Caption is raised too because it starts with the ID.
                _fepID = value;
                if (_fepID != null)
                {
                    _fepID = _fepID.Trim();
                }

                OnPropertyChanged("FepID");
                OnPropertyChanged("Caption");
            }
        }

        public string FepDesc
        {
            get
            {
                return _fepDesc;
            }

            set
            {
                _fepDesc = value;
                OnPropertyChanged("FepDesc");
                OnPropertyChanged("Caption");
            }
        }

        public virtual string Caption
        {
            get
            {
                // Parts are joined with single spaces even when one is empty. With the base
                // SizeDesc, the result is the ID, two spaces and the unit symbol.
                StringBuilder sb = new StringBuilder();
                sb.Append(_fepID);
                sb.Append(' ');
                sb.Append(SizeDesc);
                sb.Append(' ');
                sb.Append(GetUnitSymbol(Unit));
                return sb.ToString();
            }
        }

        /// <remarks>
        /// It returns string.Empty when it is not supported.
        /// </remarks>
        public virtual string SizeDesc
        {
            get
            {
                // The base class has no size text. Subclasses may override it, and Caption
                // includes whatever they return.
                return string.Empty;
            }
        }

        public uint DisplayColor
        {
            get
            {
                return _displayColor;
            }

            set
            {
                // Setting the same color again raises no event. SymbolColor depends on this value
                // but is not raised here.
                if (_displayColor == value)
                {
                    return;
                }

                _displayColor = value;
                OnPropertyChanged("DisplayColor");
            }
        }

        public HatchStyle HatchStyle
        {
            get
            {
                return _hatchStyle;
            }

            set
            {
                if (_hatchStyle == value)
                {
                    return;
                }

                _hatchStyle = value;
                OnPropertyChanged("HatchStyle");
            }
        }

        public bool CanHaveSymbol
        {
            get
            {
                // Only products counted by Each can carry a symbol. The Symbol, SymbolSize and
                // ColoringSymbol getters all depend on this.
                return UnitType == ProductUnitType.Each;
            }
        }

        public IconSymbol Symbol
        {
            get
            {
                // The getter hides the stored symbol unless the unit type is Each. The setter
                // always stores, so a symbol set while the unit is SquareFeet reappears once the
                // unit becomes Each.
                return CanHaveSymbol ? _symbol : null;
            }

            set
            {
                bool changed = _symbol != value;
                _symbol = value;
                if (changed)
                {
                    OnPropertyChanged("Symbol");
                }
            }
        }

        public double SymbolSize
        {
            get
            {
                return CanHaveSymbol ? _symbolSize : Symbol_DefSize;
            }

            set
            {
                // The value is clamped before the equality test: 300 is stored as 406.4 and 2000
                // as 1625.6.
                value = Math.Max(value, Symbol_MinSize);
                value = Math.Min(value, Symbol_MaxSize);
                if (_symbolSize == value)
                {
                    return;
                }

                _symbolSize = value;
                OnPropertyChanged("SymbolSize");
            }
        }

        public bool ColoringSymbol
        {
            get
            {
                // Reports true, the default, for products that cannot have a symbol, whatever is
                // stored.
                return CanHaveSymbol ? _coloringSymbol : true;
            }

            set
            {
                if (_coloringSymbol == value)
                {
                    return;
                }

                _coloringSymbol = value;
                OnPropertyChanged("ColoringSymbol");
                OnPropertyChanged("SymbolColor");
            }
        }

        public uint SymbolColor
        {
            get
            {
                // Reads the field rather than ColoringSymbol, so it follows the stored flag even
                // when the unit type is not Each.
                return _coloringSymbol ? _displayColor : 0xFF_FF_FF;
            }
        }

        public TradeType Trade
        {
            get
            {
                return _trade;
            }
            set
            {
                // Raises events on every set, even with an unchanged value. TradeString is raised
                // too because it derives from Trade.
                _trade = value;

                OnPropertyChanged("Trade");
                OnPropertyChanged("TradeString");
            }
        }
        public string ExtendedTrade
        {
            //This is only for when TradeType is set to extended
            get
            {
                return _extendedTrade;
            }
            set
            {
                _extendedTrade = value;

                OnPropertyChanged("ExtendedTrade");
                OnPropertyChanged("TradeString");
            }
        }

        public string TradeString
        {
            get
            {
                // Non-extended trades give their localized enum text. Extended gives the free
                // text, which may be empty.
                if (_trade != TradeType.Extended)
                {
                    return ProductDatabase.GetEnumValueLocalization<TradeType>(_trade);
                }

                return _extendedTrade;
            }
        }

        //Additional Data
        public string Vendor
        {
            // Vendor, SKU and manufacturer setters store the value as given and always raise their
            // own change event.
            get
            {
                return _vendor;
            }

            set
            {
                _vendor = value;
                OnPropertyChanged("Vendor");
            }
        }

        public string VendorSku
        {
            get
            {
                return _vendorSku;
            }

            set
            {
                _vendorSku = value;
                OnPropertyChanged("VendorSku");
            }
        }

        public string Manufacturer
        {
            get
            {
                return _manufacturer;
            }

            set
            {
                _manufacturer = value;
                OnPropertyChanged("Manufacturer");
            }
        }

        /// <remarks>The path may not exist acturally.</remarks>
        public IList<string> TexturePaths
        {
            get
            {
                // Returns the live list, so edits bypass PropertyChanged. CleanupMD5 later trims
                // cached hashes to whatever paths the list then holds.
                return _texturePaths;
            }
        }

        /// <remarks>The Filename in image may not exist acturally.</remarks>
        public IList<IProductImage> Images
        {
            get
            {
                // Returns the live list, so edits bypass PropertyChanged. Image file paths also
                // take part in MD5 caching and trimming.
                return _images;
            }
        }

        public ProductTypeExt ProdTypeExt
        {
            get
            {
                return _typeExt;
            }

            // A value that is not an alias of the current type is ignored with no error or event,
            // so the type can change only among its aliases.
            set
            {
                // Substitution of an alias is still valid.
                if (!_typeExt.IsAlias(value))
                {
                    return;
                }

                if (_typeExt == value)
                {
                    return;
                }

                _typeExt = value;
                OnPropertyChanged("ProdTypeExt");
            }
        }

        /// <summary>
        /// The unit for price, waste factor and other attributes of the product. Usage can be a 2D gemoetry.
        /// </summary>
        /// <remarks>redo product</remarks>
        public ProductUnit Unit
        {
            get
            {
                return _unit;
            }

            set
            {
                // Nothing checks the value against PossibleUnits or for equality. Every set raises
                // the names derived from the unit: unit type, symbol support, caption and both box
                // amount properties.
                _unit = value;
                OnPropertyChanged("Unit");
                OnPropertyChanged("UnitType");
                OnPropertyChanged("CanHaveSymbol");
                OnPropertyChanged("Caption");
                OnPropertyChanged("BoxUnitAmount");
                OnPropertyChanged("PreBoxUnitAmount");
            }
        }

        /// <summary>
        /// Marked for Estimation, so GetAffect flags an Estimation change when two products' unit
        /// types differ.
        /// </summary>
        [ProductProperty(ProductChangeAffect.Estimation)]
        public virtual ProductUnitType UnitType
        {
            get
            {
                return GetUnitType(Unit);
            }
        }

        public virtual IList<ProductUnit> PossibleUnits
        {
            get
            {
                return _typeExt.PossibleUnits;
            }
        }

        /// <summary>
        /// Picks the measure system of the current unit, falling back to Measure.CurrentSystem and
        /// then Metric. A unit passes when it is Each, Liter or USGal, or belongs to the chosen
        /// system or to Measure.CurrentSystem. Example: unit SquareFeet under a metric current
        /// system keeps both imperial and metric units. Each call returns a new collection.
        /// </summary>
        public IEnumerable<ProductUnit> CurMeasureSystemPossibleUnits
        {
            get
            {
                MeasureSystem sys = GetMeasureSystem(Unit);
                if (sys == MeasureSystem.None)
                {
                    sys = Measure.CurrentSystem;
                }

                if (sys == MeasureSystem.None)
                {
                    sys = MeasureSystem.Metric;
                }

                ObservableCollection<ProductUnit> outputs = new ObservableCollection<ProductUnit>();
                foreach (ProductUnit unit in PossibleUnits)
                {
                    if (unit == ProductUnit.Each || unit == ProductUnit.Liter || unit == ProductUnit.USGal || GetMeasureSystem(unit) == sys || GetMeasureSystem(unit) == Measure.CurrentSystem)
                    {
                        outputs.Add(unit);
                    }
                }

                return outputs;
            }
        }

        public double SalesPrice
        {
            get
            {
                // Plain value of the stored per-unit sales price, without its precision.
                return _salesPrice.Value;
            }
        }

        /// <summary>
        /// The unit is per unit's logical value.
        /// </summary>
        public PrecisionDouble PreSalesPrice
        {
            get
            {
                return _salesPrice;
            }

            set
            {
                // IsExactlyEqual decides whether to skip. Otherwise markup and margin are raised
                // too, since both derive from the sales price.
                if (_salesPrice.IsExactlyEqual(value))
                {
                    return;
                }

                _salesPrice = value;

                OnPropertyChanged("PreSalesPrice");
                OnPropertyChanged("SalesPrice");
                OnPropertyChanged("PriceMarkup");
                OnPropertyChanged("PriceMargin");
            }
        }

        public double BoxSalesPrice
        {
            get
            {
                return _boxSalesPrice.Value;
            }
        }

        /// <remarks>Sales price per box.</remarks>
        public PrecisionDouble PreBoxSalesPrice
        {
            get
            {
                return _boxSalesPrice;
            }

            set
            {
                // Same rule as the per-unit price: no event on an exactly equal value, and the box
                // markup and margin are raised with it.
                if (_boxSalesPrice.IsExactlyEqual(value))
                {
                    return;
                }

                _boxSalesPrice = value;

                OnPropertyChanged("PreBoxSalesPrice");
                OnPropertyChanged("BoxSalesPrice");
                OnPropertyChanged("BoxPriceMarkup");
                OnPropertyChanged("BoxPriceMargin");
            }
        }
        
        public double CostPrice
        {
            get
            {
                return _costPrice.Value;
            }
        }

        /// <remarks>
        /// Cost price per unit.
        /// </remarks>
        public PrecisionDouble PreCostPrice
        {
            get
            {
                return _costPrice;
            }

            set
            {
                // A cost change also raises markup and margin, since both are computed from cost
                // and sales price.
                if (_costPrice.IsExactlyEqual(value))
                {
                    return;
                }

                _costPrice = value;

                OnPropertyChanged("PreCostPrice");
                OnPropertyChanged("CostPrice");
                OnPropertyChanged("PriceMarkup");
                OnPropertyChanged("PriceMargin");
            }
        }

        public double BoxCostPrice
        {
            get
            {
                return _boxCostPrice.Value;
            }
        }

        /// <summary>
        /// Cost price per box.
        /// </summary>
        public PrecisionDouble PreBoxCostPrice
        {
            get
            {
                return _boxCostPrice;
            }

            set
            {
                if (_boxCostPrice.IsExactlyEqual(value))
                {
                    return;
                }

                _boxCostPrice = value;

                OnPropertyChanged("PreBoxCostPrice");
                OnPropertyChanged("BoxCostPrice");
                OnPropertyChanged("BoxPriceMarkup");
                OnPropertyChanged("BoxPriceMargin");
            }
        }

        public PrecisionDouble PriceMarkup
        {
            get
            {
                // Markup is profit over cost: sales 15 and cost 10 give 0.5. A zero cost makes the
                // division non-finite, and 0 is reported instead, at precision 3.
                double val = (SalesPrice - CostPrice) / CostPrice;
                val = GeoMath.IsFinite(val) ? val : 0;
                return new PrecisionDouble(val, 3);
            }

            set
            {
                // Setting a markup recomputes the sales price from the current cost with no
                // rounding step. A null result leaves the price as it was.
                if (PriceMarkup.IsExactlyEqual(value))
                {
                    return;
                }

                var price = GetMarkupPrice(PreCostPrice, value, null);
                if (price.HasValue)
                {
                    PreSalesPrice = price.Value;
                }
            }
        }

        public PrecisionDouble PriceMargin
        {
            get
            {
                // Margin is profit over sales price: sales 15 and cost 10 give 0.333. A zero sales
                // price reports 0.
                double val = (SalesPrice - CostPrice) / SalesPrice;
                val = GeoMath.IsFinite(val) ? val : 0;
                return new PrecisionDouble(val, 3);
            }

            set
            {
                if (PriceMargin.IsExactlyEqual(value))
                {
                    return;
                }

                // Setting a margin recomputes the sales price as cost over one minus margin. A
                // margin of 1 gives null and leaves the price unchanged.
                var price = GetMarginPrice(PreCostPrice, value, null);
                if (price.HasValue)
                {
                    PreSalesPrice = price.Value;
                }
            }
        }

        public PrecisionDouble BoxPriceMarkup
        {
            get
            {
                // Same formula as PriceMarkup, applied to the per-box prices.
                double val = (BoxSalesPrice - BoxCostPrice) / BoxCostPrice;
                val = GeoMath.IsFinite(val) ? val : 0;
                return new PrecisionDouble(val, 3);
            }

            set
            {
                if (BoxPriceMarkup.IsExactlyEqual(value))
                {
                    return;
                }

                // Writes through PreBoxSalesPrice, so the usual box price events fire when the
                // value changes.
                var price = GetMarkupPrice(PreBoxCostPrice, value, null);
                if (price.HasValue)
                {
                    PreBoxSalesPrice = price.Value;
                }
            }
        }

        public PrecisionDouble BoxPriceMargin
        {
            get
            {
                // Same formula as PriceMargin, applied to the per-box prices.
                double val = (BoxSalesPrice - BoxCostPrice) / BoxSalesPrice;
                val = GeoMath.IsFinite(val) ? val : 0;
                return new PrecisionDouble(val, 3);
            }

            set
            {
                if (BoxPriceMargin.IsExactlyEqual(value))
                {
                    return;
                }

                var price = GetMarginPrice(PreBoxCostPrice, value, null);
                if (price.HasValue)
                {
                    PreBoxSalesPrice = price.Value;
                }
            }
        }

        public virtual string BoxName
        {
            get
            {
                return _boxName;
            }

            set
            {
                _boxName = value;
                OnPropertyChanged("BoxName");
            }
        }

        public double BoxUnitAmount
        {
            get
            {
                return PreBoxUnitAmount.Value;
            }
        }

        public virtual double BoxLogicalAmount
        {
            get
            {
                // Box content converted to a logical amount: 20 with unit SquareFeet gives 20
                // times 92903.04, which is 1,858,060.8.
                return BoxUnitAmount * GetLogicalValuePerUnit(Unit);
            }
        }

        /// <summary>
        /// The unit amount of a box.
        /// </summary>
        [ProductProperty(ProductChangeAffect.Estimation)]
        public virtual PrecisionDouble PreBoxUnitAmount
        {
            // Marked for Estimation, so GetAffect reports a changed box amount as Estimation. The
            // setter has no equality test and always raises both names.
            get
            {
                return _boxUnitAmount;
            }

            set
            {
                _boxUnitAmount = value;
                OnPropertyChanged("PreBoxUnitAmount");
                OnPropertyChanged("BoxUnitAmount");
            }
        }

        public virtual bool SellByBox
        {
            get
            {
                return _sellByBox;
            }

            set
            {
                // No equality test, so every set raises SellByBox.
                _sellByBox = value;
                OnPropertyChanged("SellByBox");
            }
        }

        public bool IsLabor
        {
            get
            {
                // Reads the type through ProdTypeExt, so a Labor alias set later is reflected
                // immediately.
                return ProdTypeExt.ProdType == ProductType.Labor;
            }
        }

        public bool IsTaxable
        {
            get
            {
                return _isTaxable;
            }

            set
            {
                _isTaxable = value;
                OnPropertyChanged("IsTaxable");
            }
        }

        public double QtyToUsageFactor
        {
            get
            {
                // A waste addon of 0.25 gives a factor of 1.25 from quantity to usage.
                return _wasteAddon.PreciseValue + 1;
            }
        }

        public double WasteAddon
        {
            get
            {
                return _wasteAddon.PreciseValue;
            }
        }

        [ProductProperty(ProductChangeAffect.Estimation)]
        public PrecisionDouble PreWasteAddon
        {
            get
            {
                return _wasteAddon;
            }

            set
            {
                // A negative value becomes 0 but keeps the precision it was given. The result is
                // compared with the stored value before any event is raised.
                double val = Math.Max(value.Value, 0);
                PrecisionDouble pd = new PrecisionDouble(val, value.Precision);
                if (_wasteAddon == pd)
                {
                    return;
                }

                _wasteAddon = pd;
                OnPropertyChanged("PreWasteAddon");
                OnPropertyChanged("WasteAddon");
            }
        }

        private static PrecisionDouble WasteRatio2WasteAddon(PrecisionDouble wasteRatio)
        {
            // Turns a waste share of the used amount into an addon on the net amount: ratio 0.2
            // gives 1 divided by 0.8, minus 1, which is 0.25. The ratio is clamped to [0, 0.99],
            // so the addon never exceeds 99. The result carries one more digit of precision.
            double ratioVal = wasteRatio.Value;
            ratioVal = Math.Max(ratioVal, 0);
            ratioVal = Math.Min(ratioVal, 0.99);

            double addonVal = 1 / (1 - ratioVal) - 1;
            return new PrecisionDouble(addonVal, wasteRatio.Precision + 1);
        }

        private static PrecisionDouble WasteAddon2WasteRatio(PrecisionDouble wasteAddon)
        {
            // The inverse conversion: addon 0.25 gives 1 minus 1 divided by 1.25, which is 0.2.
            // Negative addons count as 0. The result carries one more digit of precision.
            double addonVal = wasteAddon.Value;
            addonVal = Math.Max(addonVal, 0);

            double ratioVal = 1 - 1 / (1 + addonVal);
            return new PrecisionDouble(ratioVal, wasteAddon.Precision + 1);
        }

        /// <summary>
        /// Path collapsed with '\\'.
        /// </summary>
        public string ProductPath
        {
            get
            {
                return _productPath;
            }

            set
            {
                // Every value is normalized, so any leading separator is removed and
                // IsPathAbsolute reads false until set again.
                _productPath = NormalizePath(value);
            }
        }

        public bool IsPathAbsolute
        {
            get
            {
                return !string.IsNullOrEmpty(_productPath) && _productPath[0] == '\\';
            }
            set
            {
                // Setting has no effect on an empty path. True prepends one backslash, and false
                // drops the first character, which is that backslash.
                if (IsPathAbsolute == value || string.IsNullOrEmpty(_productPath))
                {
                    return;
                }

                if (value)
                {
                    _productPath = "\\" + _productPath;
                }
                else
                {
                    _productPath = _productPath.Substring(1);
                }
            }
        }

        /// <remarks>New product will be added.</remarks>
        public virtual bool CanBeAddonOfOther
        {
            get
            {
                // Decided purely by product type through ProductTypeExt.CanBeAddon.
                return ProductTypeExt.CanBeAddon(_typeExt.ProdType);
            }
        }

        public virtual bool IsAddon
        {
            get
            {
                // Rectify the possible invalid value.
                if (_typeExt.ProdType == ProductType.Grout || _typeExt.ProdType == ProductType.Labor || _typeExt.ProdType == ProductType.Freight)
                {
                    return true;
                }

                // For other types, the stored flag counts only when the type can be an addon at
                // all.
                return CanBeAddonOfOther ? _isAddon : false;
            }

            set
            {
                // Grout, Labor and Freight, and types that cannot be addons, ignore the set.
                // Becoming an addon clears this product's own addons, since addons cannot hold
                // addons.
                if (!IsAddonChangeable)
                {
                    return;
                }

                if (!CanBeAddonOfOther)
                {
                    value = false;
                }

                _isAddon = value;
                if (_isAddon)
                {
                    ClearAddons();
                }

                OnPropertyChanged("IsAddon");
                OnPropertyChanged("CanHaveAddon");
            }
        }

        public virtual bool IsAddonChangeable
        {
            get
            {
                // Grout, Labor and Freight are fixed as addons. Other types can toggle only if
                // they can be addons at all.
                if (_typeExt.ProdType == ProductType.Grout || _typeExt.ProdType == ProductType.Labor || _typeExt.ProdType == ProductType.Freight)
                {
                    return false;
                }

                return CanBeAddonOfOther;
            }
        }

        public virtual bool CanHaveAddon
        {
            get
            {
                // The type must allow addons and the product must not itself be an addon, so an
                // addon never holds addons.
                if (!ProductTypeExt.CanHaveAddon(_typeExt.ProdType))
                {
                    return false;
                }

                return !IsAddon;
            }
        }

        /// <remarks>
        /// Checks the relationship between to products.
        /// </remarks>
        public virtual bool CanBeMyAddon(IProduct addon)
        {
            // Requires this product to take addons, and the candidate to be a different product
            // flagged as an addon whose unit is among this category's addon units.
            if (!CanHaveAddon)
            {
                return false;
            }

            if (addon == null || !addon.IsAddon || addon == this)
            {
                return false;
            }

            return PossibleAddonUnits.Contains(addon.Unit);
        }

        public IList<IProductAddon> Addons
        {
            get
            {
                // Callers get the wrapper over _addons only while addons are allowed. Otherwise
                // they get a read-only empty list, even if _addons still holds entries.
                return CanHaveAddon ? _prodAddons : _emptyAddons;
            }
        }

        public virtual IProductAddon SetAddon(IProduct prod, AddonMethod method)
        {
            // Null, self, an unsuitable product, or a method not offered for the addon's unit
            // returns null, with no change and no event.
            if (prod == null || prod == this)
            {
                return null;
            }

            if (!CanBeMyAddon(prod))
            {
                return null;
            }

            if (!PossibleAddonUnits.Contains(prod.Unit))
            {
                return null;
            }

            if (!GetAddonMethods(prod.Unit).Contains(method))
            {
                return null;
            }

            ProductAddon pa = null;
            // At most one entry per product instance remains. The first match takes the new
            // method, and later matches are removed, with i stepped back to re-read the shifted
            // slot.
            for (int i = 0; i < _addons.Count; i++)
            {
                if (_addons[i].Product == prod)
                {
                    if (pa == null)
                    {
                        pa = _addons[i];
                        pa.Method = method;
                    }
                    else
                    {
                        // remove all same addons.
                        _addons.RemoveAt(i);
                        i -= 1;
                    }
                }
            }

            // A new entry is inserted at its sorted place, by FepID without case and then by
            // method, keeping _addons in the order the comparers expect.
            if (pa == null)
            {
                pa = new ProductAddon(prod, method);

                int index = _addons.BinarySearch(pa, _addonCmper);
                if (index < 0)
                {
                    index = ~index;
                }

                _addons.Insert(index, pa);
            }

            // Notify addons data changed.
            OnPropertyChanged("Addons");

            return pa;
        }

        /// <summary>
        /// Remove the target addon.
        /// </summary>
        public bool RemoveAddon(IProduct prod)
        {
            // Removes every entry holding this exact instance. The event fires only when something
            // was removed.
            bool removed = false;
            for (int i = 0; i < _addons.Count; i++)
            {
                if (_addons[i].Product == prod)
                {
                    _addons.RemoveAt(i);
                    i -= 1;

                    removed = true;
                }
            }

            if (removed)
            {
                // Notify addons data changed.
                OnPropertyChanged("Addons");
            }

            return removed;
        }

        public void ClearAddons()
        {
            // An empty list returns early so no event fires when nothing changes.
            if (_addons.Count == 0)
            {
                return;
            }

            _addons.Clear();
            OnPropertyChanged("Addons");
        }

        public bool HasAddon(IProduct prod)
        {
            // Matches by reference, so a different product object with the same FepID is not
            // found.
            for (int i = 0; i < _addons.Count; i++)
            {
                if (_addons[i].Product == prod)
                {
                    return true;
                }
            }

            return false;
        }

        public virtual IList<ProductUnit> PossibleAddonUnits
        {
            get
            {
                // Allowed addon units depend only on the product category.
                return ProductTypeExt.GetPossibleAddonUnits(_typeExt.Category);
            }
        }

        public virtual IList<AddonMethod> GetAddonMethods(ProductUnit addonUnit)
        {
            return ProductTypeExt.GetAddonMethods(_typeExt.Category, addonUnit);
        }

        /// <summary>
        /// Determines whether the addon of doing something is valid.
        /// </summary>
        public virtual bool IsValidAddon(ProductUnit addonUnit, AddonMethod addonMethod)
        {
            // Applies the same unit and method checks as SetAddon without needing a product.
            // ConvertOldAddons uses it to filter addons read from XML.
            IList<ProductUnit> Unist = this.PossibleAddonUnits;
            if (!Unist.Contains(addonUnit))
                return false;

            IList<AddonMethod> methods = this.GetAddonMethods(addonUnit);
            if (!methods.Contains(addonMethod))
                return false;

            return true;
        }

        /// <summary>
        /// By giving key, returns an IXmlable instance.
        /// </summary>
        /// <remarks>Not thread-safe.</remarks>
        public IXmlable GetExtension(string key)
        {
            // Unknown keys return null.
            IXmlable xmlable;
            _extensions.TryGetValue(key, out xmlable);
            return xmlable;
        }

        /// <summary>
        /// Associates the specified value with the specified key in the Product internal dictionary. 
        /// </summary>
        public void SetData(string key, string value)
        {
            // Overwrites any existing value. No change event is raised.
            _datas[key] = value;
        }

        /// <summary>
        /// Returns the data string to which the specified key is mapped, or null if there are no mappings in this dictionary. 
        /// </summary>
        public string GetData(string key)
        {
            // A key that was never set returns null.
            string value;
            _datas.TryGetValue(key, out value);
            return value;
        }

        public bool RemoveData(string key)
        {
            return _datas.Remove(key);
        }

        public IEnumerable<KeyValuePair<string, string>> Datas
        {
            get
            {
                // Returns the live dictionary as an enumerable of pairs.
                return _datas;
            }
        }

        /// <summary>
        /// Removes all mappings from this Dictionary. 
        /// </summary>
        public void ClearData()
        {
            // Clearing raises no event, though IsSameWith compares this data.
            _datas.Clear();
        }

        public object DrawObj
        {
            get
            {
                return _drawObj;
            }

            set
            {
                // Stored as given. CopyDataFrom and FromXml reset it to null.
                _drawObj = value;
            }
        }

        public int OrderInFolder
        {
            get
            {
                return _orderInFolder;
            }

            set
            {
                // No change event is raised. CompareOrder reads this within a folder before
                // falling back to FepID.
                _orderInFolder = value;
            }
        }
        #endregion

        #region IXmlable
        public virtual void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            // Fields are read in an order later steps rely on. The type extension, FepID and the
            // productAddons list must be loaded before ConvertOldAddons, which uses the category
            // to check validity, the FepID as a name prefix and the existing list to skip
            // duplicates.
            _productID = XmlToolkit.GetAttribute(xmlEle, "productID");
            _fepID = XmlToolkit.GetAttribute(xmlEle, "fepID");
            _fepDesc = XmlToolkit.GetAttribute(xmlEle, "fepDesc");

            // A missing color falls back to the default display color. A missing hatch falls back
            // to None.
            _displayColor = XmlToolkit.GetUInt32Attribute(xmlEle, "displayColor", _pinkColor);
            _hatchStyle = XmlToolkit.GetEnumAttribute(xmlEle, "hatchStyle", HatchStyle.None);
            _symbol = XmlToolkit.FromChildElement(xmlEle, cnt, "symbol") as IconSymbol;
            _symbolSize = XmlToolkit.GetDoubleAttribute(xmlEle, "symbolSize", Symbol_DefSize);
            _coloringSymbol = XmlToolkit.GetBoolAttribute(xmlEle, "coloringSymbol", true);

            //Added 08/23/2018
            _trade = (TradeType)XmlToolkit.GetInt32Attribute(xmlEle, "trade", (int)_trade);
            // Vendor, SKU, manufacturer and extended trade are read as plain attributes without
            // defaults.
            _extendedTrade = XmlToolkit.GetAttribute(xmlEle, "extendedTrade");

            _vendor = XmlToolkit.GetAttribute(xmlEle, "vendor");
            _vendorSku = XmlToolkit.GetAttribute(xmlEle, "vendorSku");
            _manufacturer = XmlToolkit.GetAttribute(xmlEle, "manufacturer");

            // Texture paths are resolved through the current thread's XmlUnzipImageResolver, which
            // may be null.
            XmlToolkit.FromChildElementPath(xmlEle, cnt, "texturePaths", _texturePaths, XmlUnzipImageResolver);
            XmlToolkit.FromChildElement(xmlEle, cnt, "images", _images);

            _typeExt = XmlToolkit.FromChildElement(xmlEle, cnt, "typeExt") as ProductTypeExt;
            // A missing unit attribute gives None.
            _unit = (ProductUnit)XmlToolkit.GetInt32Attribute(xmlEle, "unit", (int)ProductUnit.None);

            // A missing price attribute keeps the value the field already had.
            _salesPrice = XmlProdToolkit.GetPrecisionDoubleAttribute(xmlEle, "salesPrice", _salesPrice);
            _costPrice = XmlProdToolkit.GetPrecisionDoubleAttribute(xmlEle, "costPrice", _costPrice);
            _boxSalesPrice = XmlProdToolkit.GetPrecisionDoubleAttribute(xmlEle, "boxSalesPrice", _boxSalesPrice);
            _boxCostPrice = XmlProdToolkit.GetPrecisionDoubleAttribute(xmlEle, "boxCostPrice", _boxCostPrice);
            _boxName = XmlToolkit.GetAttribute(xmlEle, "boxName");
            _boxUnitAmount = XmlProdToolkit.GetPrecisionDoubleAttribute(xmlEle, "boxUnitAmount", _boxUnitAmount);
            _sellByBox = XmlToolkit.GetBoolAttribute(xmlEle, "sellByBox", false);
            _isTaxable = XmlToolkit.GetBoolAttribute(xmlEle, "isTaxable", true);

            {
                // wasteAddon wins when present. Otherwise wasteRatio is converted with
                // WasteRatio2WasteAddon, and with neither the addon is 0 at precision 2.
                PrecisionDouble? proAddon = XmlProdToolkit.GetAttributeAsPrecisionDouble(xmlEle, "wasteAddon");
                if (proAddon != null)
                {
                    _wasteAddon = proAddon.Value;
                }
                else
                {
                    PrecisionDouble? oldWsetRatio = XmlProdToolkit.GetAttributeAsPrecisionDouble(xmlEle, "wasteRatio");
                    if (oldWsetRatio != null)
                    {
                        _wasteAddon = WasteRatio2WasteAddon(oldWsetRatio.Value);
                    }
                    else
                    {
                        _wasteAddon = new PrecisionDouble(0, 2);
                    }
                }
			}
			
            // productPath is read as stored, without NormalizePath, so a leading backslash added
            // by IsPathAbsolute survives a save and load.
            _productPath = XmlToolkit.GetAttribute(xmlEle, "productPath");
            XmlToolkit.FromChildElement(xmlEle, cnt, "productAddons", _addons);
            // A missing isAddon attribute keeps the current flag.
            _isAddon = XmlToolkit.GetBoolAttribute(xmlEle, "isAddon", _isAddon);

            XmlToolkit.FromChildElementDict(xmlEle, cnt, "extensions", _extensions);
            // Registered extenders missing from the XML get fresh data. Entries read for names
            // that no extender registers are kept as read.
            foreach (var extender in _extenders)
            {
                if (_extensions.ContainsKey(extender.Name))
                {
                    continue;
                }

                _extensions[extender.Name] = extender.CreateData();
            }

            XmlToolkit.FromChildElementDictString(xmlEle, cnt, "datas", _datas, false);

            // Merges addons stored under an addons child element into the list just read.
            ConvertOldAddons(xmlEle, cnt);

            _orderInFolder = XmlToolkit.GetInt32Attribute(xmlEle, "orderInFolder", 0);

            // The draw object belongs to the data before loading, so it is dropped.
            _drawObj = null;
        }

        private void ConvertOldAddons(XmlElement ele, IXmlContext cnt)
        {
            // An addon is kept only when IsValidAddon accepts its unit and method and no existing
            // entry has the same FepID by exact comparison. The list is then sorted with
            // _addonCmper.
            if (ele == null)
            {
                return;
            }

            var oldOnes = LoadOldAddons(ele["addons"], cnt, _fepID);
            if (oldOnes == null)
            {
                return;
            }

            foreach (var addon in oldOnes)
            {
                if (IsValidAddon(addon.Product.Unit, addon.Method))
                {
                    bool added = false;
                    for (int i = 0; i < _addons.Count; i++)
                    {
                        if (_addons[i].Product.FepID == addon.Product.FepID)
                        {
                            added = true;
                            break;
                        }
                    }

                    if (added)
                    {
                        continue;
                    }

                    _addons.Add(addon as ProductAddon);
                }
            }

            _addons.Sort(_addonCmper);
        }

        public static IList<IProductAddon> LoadOldAddons(XmlElement ele, IXmlContext cnt, string prefix)
        {
            // Returns null, not an empty list, when the element is missing or has no ProductAddon
            // descendants. GetElementsByTagName searches all descendants, not only children.
            // Entries LoadOldAddon rejects are left out.
            if (ele == null)
            {
                return null;
            }

            var eles = ele.GetElementsByTagName("ProductAddon");
            if (eles == null || eles.Count == 0)
            {
                return null;
            }

            var lst = new List<IProductAddon>();
            foreach (XmlElement oneEle in eles)
            {
                var pa = LoadOldAddon(oneEle, prefix);
                if (pa != null)
                {
                    lst.Add(pa);
                }
            }

            return lst;
        }

        private static ProductAddon LoadOldAddon(XmlElement addonEle, string prefix)
        {
            // Builds a new addon product from the element's attributes. Unit, method and name are
            // required, and a missing one gives null.
            if (addonEle == null)
            {
                return null;
            }

            int? unit = XmlToolkit.GetAttributeAsInt32(addonEle, "unit");
            if (unit == null)
            {
                return null;
            }

            int? method = XmlToolkit.GetAttributeAsInt32(addonEle, "method");
            if (method == null)
            {
                return null;
            }

            
            string name = XmlToolkit.GetAttribute(addonEle, "name");
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            // Example: prefix T100 and name Trim give the FepID "T100 - Trim".
            if (!string.IsNullOrEmpty(prefix))
            {
                name = prefix + " - " + name;
            }

            AddonMethod method2 = (AddonMethod)method.Value;
            ProductUnit unit2 = (ProductUnit)unit.Value;

            IProduct addon1 = null;
            // The product type follows the unit type: Length makes a LinearRegular, Area an
            // AreaUnderlay and Each a Count. Volume or None create nothing, and null is returned.
            switch (ProductBase.GetUnitType(unit2))
            {
                case ProductUnitType.Length:
                    addon1 = ProductFactory.Instance.CreateProduct(ProductType.LinearRegular);
                    break;

                case ProductUnitType.Area:
                    addon1 = ProductFactory.Instance.CreateProduct(ProductType.AreaUnderlay);
                    break;

                case ProductUnitType.Each:
                    addon1 = ProductFactory.Instance.CreateProduct(ProductType.Count);
                    break;
            }

            if (addon1 == null)
            {
                return null;
            }


            // IsAddon is set before the other properties, which all go through their setters. A
            // missing trade gives 0, and missing prices give PrecisionDouble.Empty.
            addon1.IsAddon = true;
            addon1.FepID = name;
            addon1.Unit = unit2;
            addon1.Trade = (TradeType)XmlToolkit.GetInt32Attribute(addonEle, "trade", 0);
            addon1.PreSalesPrice = XmlProdToolkit.GetPrecisionDoubleAttribute(addonEle, "salesPrice", PrecisionDouble.Empty);
            addon1.PreCostPrice = XmlProdToolkit.GetPrecisionDoubleAttribute(addonEle, "costPrice", PrecisionDouble.Empty);
            ProductAddon addon = new ProductAddon(addon1, method2);
            return addon;
        }

        public virtual void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            // Writes the raw fields, except that symbol, symbol size and coloring go through their
            // properties. So products whose unit type is not Each store no symbol and the
            // defaults.
            XmlToolkit.SetAttribute(xmlEle, "productID", _productID);
            XmlToolkit.SetAttribute(xmlEle, "fepID", _fepID);
            XmlToolkit.SetAttribute(xmlEle, "fepDesc", _fepDesc);

            XmlToolkit.SetAttribute(xmlEle, "displayColor", _displayColor);
            XmlToolkit.SetEnumAttribute(xmlEle, "hatchStyle", _hatchStyle, HatchStyle.None);
            XmlToolkit.ToChildElement(xmlEle, cnt, "symbol", Symbol);
            XmlToolkit.SetAttribute(xmlEle, "symbolSize", SymbolSize, Symbol_DefSize);
            XmlToolkit.SetAttribute(xmlEle, "coloringSymbol", ColoringSymbol, true);

            //Added 08/23/2018
            XmlToolkit.SetAttribute(xmlEle, "trade", (int)_trade);
            XmlToolkit.SetAttribute(xmlEle, "extendedTrade", _extendedTrade);

            XmlToolkit.SetAttribute(xmlEle, "vendor", _vendor);
            XmlToolkit.SetAttribute(xmlEle, "vendorSku", _vendorSku);
            XmlToolkit.SetAttribute(xmlEle, "manufacturer", _manufacturer);
            XmlToolkit.ToChildElementPath(xmlEle, cnt, "texturePaths", _texturePaths, null, RefFileType.Image);
            XmlToolkit.ToChildElement(xmlEle, cnt, "images", _images);

            XmlToolkit.ToChildElementLazy(xmlEle, cnt, "typeExt", _typeExt);

            XmlToolkit.SetAttribute(xmlEle, "unit", (int)_unit);
            XmlProdToolkit.SetAttribute(xmlEle, "salesPrice", _salesPrice);
            XmlProdToolkit.SetAttribute(xmlEle, "costPrice", _costPrice);
            XmlProdToolkit.SetAttribute(xmlEle, "boxSalesPrice", _boxSalesPrice);
            XmlProdToolkit.SetAttribute(xmlEle, "boxCostPrice", _boxCostPrice);
            XmlToolkit.SetAttribute(xmlEle, "boxName", _boxName);
            XmlProdToolkit.SetAttribute(xmlEle, "boxUnitAmount", _boxUnitAmount);
            XmlToolkit.SetAttribute(xmlEle, "sellByBox", _sellByBox, false);
            XmlToolkit.SetAttribute(xmlEle, "isTaxable", _isTaxable, true);

            // Both the addon and its derived ratio are written. FromXml reads the ratio only when
            // wasteAddon is absent.
            XmlProdToolkit.SetAttribute(xmlEle, "wasteAddon", _wasteAddon);
            XmlProdToolkit.SetAttribute(xmlEle, "wasteRatio", WasteAddon2WasteRatio(_wasteAddon));

            XmlToolkit.SetAttribute(xmlEle, "productPath", _productPath);
            // Addon entries are written with their product as a lazy child element and their
            // method as an integer.
            XmlToolkit.ToChildElement(xmlEle, cnt, "productAddons", _addons);
            XmlToolkit.SetAttribute(xmlEle, "isAddon", _isAddon);

            XmlToolkit.ToChildElementDict(xmlEle, cnt, "extensions", _extensions, false);
            XmlToolkit.ToChildElementDictString(xmlEle, cnt, "datas", _datas);

            XmlToolkit.SetAttribute(xmlEle, "orderInFolder", _orderInFolder);
        }

        /// <remarks>
        /// If you ask for old XmlAddon format, Product should read addons data from your XML.
        /// </remarks>
        [Xmlable("ProductAddon", IsUnique = true)]
        protected sealed class ProductAddon : IProductAddon
        {
            /// <summary>
            /// Pairs an addon product with its method. The product reference is shared with whoever
            /// passed it, and only the method can change after construction. The private
            /// parameterless constructor is for reading from XML.
            /// </summary>
            private IProduct _prod = null;
            private AddonMethod _method;

            /// <remarks>For serialization.</remarks>
            private ProductAddon()
            {
            }

            public ProductAddon(IProduct prod, AddonMethod method)
            {
                _prod = prod;
                _method = method;
            }

            public IProduct Product
            {
                get
                {
                    return _prod;
                }
            }

            public AddonMethod Method
            {
                get
                {
                    return _method;
                }
                set
                {
                    _method = value;
                }
            }

            public void FromXml(XmlElement xmlEle, IXmlContext cnt)
            {
                // A missing prod child gives a null product, and a missing method attribute gives
                // method 0.
                _prod = XmlToolkit.FromChildElement(xmlEle, cnt, "prod") as IProduct;
                _method = (AddonMethod)XmlToolkit.GetInt32Attribute(xmlEle, "method", 0);
            }

            public void ToXml(XmlElement xmlEle, IXmlContext cnt)
            {
                XmlToolkit.ToChildElementLazy(xmlEle, cnt, "prod", _prod);
                XmlToolkit.SetAttribute(xmlEle, "method", (int)_method);
            }
        }
        #endregion

        #region Comparer
        /// <summary>
        /// Case-insensitive comparison that follows the current culture. A null ID sorts before any
        /// string.
        /// </summary>
        private class InnerFepIDCmper : IComparer<string>
        {
            public int Compare(string lhs, string rhs)
            {
                return string.Compare(lhs, rhs, true);
            }
        }

        /// <summary>
        /// Compares products only by FepID, so distinct products with equal IDs, ignoring case,
        /// compare as 0. Both arguments must be non-null.
        /// </summary>
        private class InnerProductFepIDCmper<T> : IComparer<T> where T : IProduct
        {
            public int Compare(T lhs, T rhs)
            {
                return _fepIDCmper.Compare(lhs.FepID, rhs.FepID);
            }
        }

        /// <summary>
        /// Orders addons by product FepID and then by method value. Equal ID and method give 0.
        /// </summary>
        private class InnerIAddonCmper : IComparer<IProductAddon>
        {
            public int Compare(IProductAddon lhs, IProductAddon rhs)
            {
                int comp = _productFepIDCmper.Compare(lhs.Product, rhs.Product);
                if (comp != 0)
                {
                    return comp;
                }

                if (lhs.Method == rhs.Method)
                {
                    return 0;
                }

                return lhs.Method < rhs.Method ? -1 : 1;
            }
        }

        /// <summary>
        /// Typed wrapper so List&lt;ProductAddon&gt;.BinarySearch and Sort use the same ordering as
        /// the IProductAddon comparer.
        /// </summary>
        private class InnerAddonCmper : IComparer<ProductAddon>
        {
            public int Compare(ProductAddon lhs, ProductAddon rhs)
            {
                return _iAddonCmper.Compare(lhs, rhs);
            }
        }
        #endregion
    }
}
