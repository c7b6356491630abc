/*
 * Converts a product to and from flat text so it can be exported to and imported from XML. The
 * class wraps one IProduct and exposes its fields as string properties marked with OrderAttribute;
 * TextProperies finds these by reflection, sorts them by Order and caches them. Both XML
 * directions walk that list, so the Order numbers set the attribute order on export and the order
 * in which setters run on import. Text is parsed through lookup tables built on first use (type
 * names, unit abbreviations), the Measure helpers and Enum.Parse. Text that can't be parsed, or
 * that doesn't apply to the product's kind, leaves the product unchanged.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Gartatec.Xmlable;
using Gartatec.Production;
using Gartatec.Measurement;
using System.Xml;
using System.Reflection;

namespace Gartatec.Production
{
    /// <summary>
    /// ProductTexter主要用来将ProductBase文本话，以便导入导出xml等文件格式
    /// </summary>
    [Xmlable("ProductTexter", IsUnique = false)]
    public class ProductTexter : IXmlable
    {
        /// <summary>
        /// Cache for TextProperies, filled on the first read; the reflection scan runs only once
        /// per process.
        /// </summary>
        private static List<PropertyInfo> _textProperies = null;
        /// <summary>
        /// 所有可以text化的属性.
        /// </summary>
        public static IList<PropertyInfo> TextProperies
        {
            // Only public instance properties typed String that carry an OrderAttribute qualify.
            // That leaves out Product, IsOuterProduct and the [Obsolete] properties such as
            // EstimatingWidth and MinLength, which have no Order, so they are never written, read
            // or copied on a type change.
            get
            {
                if (_textProperies != null)
                {
                    return _textProperies;
                }

                List<KeyValuePair<PropertyInfo, int>> listOrder = new List<KeyValuePair<PropertyInfo, int>>();
                BindingFlags bind = BindingFlags.Instance | BindingFlags.Public;
                foreach (PropertyInfo prop in typeof(ProductTexter).GetProperties(bind))
                {
                    if (prop.PropertyType != typeof(String))
                    {
                        continue;
                    }

                    OrderAttribute ordAtt = prop.GetCustomAttribute<OrderAttribute>();
                    if (ordAtt == null)
                    {
                        continue;
                    }

                    listOrder.Add(new KeyValuePair<PropertyInfo, int>(prop, ordAtt.Order));
                }

                // Ascending sort on Order, so ID (0) comes first, then Type (1), up to TexturePath
                // (32); this is the attribute order on export and the assignment order on import.
                listOrder.Sort((l, r) => { return l.Value - r.Value; });

                // Only the PropertyInfo half of each pair is cached, already in Order sequence.
                _textProperies = new List<PropertyInfo>();
                foreach (KeyValuePair<PropertyInfo, int> kvp in listOrder)
                {
                    _textProperies.Add(kvp.Key);
                }
                return _textProperies;
            }
        }

        /// <summary>
        /// 将product以text的形式导出.
        /// </summary>
        public static string ToXml(IProduct prod)
        {
            // A null product gives an empty string rather than an empty Product element.
            if (prod == null)
            {
                return String.Empty;
            }

            // The product is wrapped as an outer product, so reading the text properties only
            // formats its values and never replaces it.
            ProductTexter pt = new ProductTexter(prod);
            using (StringWriter strw = new StringWriter())
            {
                using(XmlTextWriter xtw = new XmlTextWriter(strw))
                {
                    // Every readable text property becomes an attribute of the root Product
                    // element, including ones whose getter returns an empty string (for example
                    // Width on a product type with no PreWidth property).
                    xtw.WriteStartElement("Product");
                    foreach (PropertyInfo prop in TextProperies)
                    {
                        if (!prop.CanRead)
                        {
                            continue;
                        }
                        string str = prop.GetValue(pt, null) as String;
                        xtw.WriteAttributeString(prop.Name, str);
                    }
                    // Starting an enumerator and calling MoveNext tests for at least one entry, so
                    // no empty Datas element is written when the product has no extra data.
                    if (prod.Datas.GetEnumerator().MoveNext())
                    {
                        xtw.WriteStartElement("Datas");
                        foreach (KeyValuePair<String, String> kvp in prod.Datas)
                        {
                            // Entries with an empty key are skipped because the key is used as the
                            // attribute name.
                            if (String.IsNullOrEmpty(kvp.Key))
                            {
                                continue;
                            }

                            xtw.WriteAttributeString(kvp.Key, kvp.Value);
                        }

                        xtw.WriteEndElement();
                    }
                    xtw.WriteEndElement();
                    return strw.ToString();
                }
            }
        }
        /// <summary>
        /// Cached map from upper-case type text to ProductType, used by GetProductType for every
        /// type lookup.
        /// </summary>
        private static Dictionary<string, ProductType> _dictTextType;
        private static Dictionary<string, ProductType> DictTextType
        {
            get
            {
                if (_dictTextType != null)
                {
                    return _dictTextType;
                }

                _dictTextType = new Dictionary<string, ProductType>();
                // Each ProductType except TilePattern is keyed by its upper-case enum name, and
                // also by its upper-case localized name when a localization function is set at the
                // moment the map is first built. The map is built only once, so setting
                // LocalizationFunction later does not add localized keys.
                foreach (ProductType pt in Enum.GetValues(typeof(ProductType)))
                {
                    if (pt == ProductType.TilePattern)
                    {
                        continue;
                    }

                    // Indexer assignment rather than Add, so a localized name that equals another
                    // type's key replaces that entry instead of throwing.
                    _dictTextType[pt.ToString().ToUpper()] = pt;
                    if (ProductLocalization.LocalizationFunction != null)
                    {
                        _dictTextType[ProductDatabase.GetEnumValueLocalization(pt).ToUpper()] = pt;
                    }
                }
                // Fixed aliases are added last and override any earlier entry with the same key.
                // For example, both "CERAMIC TILE" and "CERAMIC" resolve to Tile, and "WOOD"
                // resolves to Hardwood.
                _dictTextType["CARPET"] = ProductType.CarpetRoll;
                _dictTextType["VINYL"] = ProductType.VinylRoll;
                _dictTextType["WALL PAPER"] = ProductType.WallPaper;
                _dictTextType["CARPET TILE"] = ProductType.CarpetTile;
                _dictTextType["VINYL TILE"] = ProductType.VinylTile;
                _dictTextType["CERAMIC TILE"] = ProductType.Tile;
                _dictTextType["CERAMIC"] = ProductType.Tile;
                _dictTextType["SURFACE"] = ProductType.AreaSurface;
                _dictTextType["UNDERLAYMENT"] = ProductType.AreaUnderlay;
                _dictTextType["WALL BASE"] = ProductType.WallBase;
                _dictTextType["LINEAR"] = ProductType.LinearRegular;
                _dictTextType["ADHESIVE"] = ProductType.AreaAdhesive;
                _dictTextType["WOOD"] = ProductType.Hardwood;
                return _dictTextType;
            }
        }

        /// <summary>
        /// Matching ignores surrounding spaces and case: " ceramic " becomes "CERAMIC" and returns
        /// Tile. Null, empty or unknown text returns def, which is CarpetRoll unless the caller
        /// passes another default.
        /// </summary>
        private static ProductType GetProductType(String str, ProductType def = ProductType.CarpetRoll)
        {
            if (String.IsNullOrEmpty(str))
            {
                return def;
            }

            ProductType pt;
            // The text is trimmed and upper-cased here because every key in DictTextType is stored
            // upper-case.
            if (DictTextType.TryGetValue(str.Trim().ToUpper(), out pt))
            {
                return pt;
            }
            return def;
        }

        /// <summary>
        /// Reads the root element's attributes and returns a new product. It returns null for empty
        /// input and for any failure, including malformed XML.
        /// </summary>
        public static IProduct FromXml(String text)
        {
            if (String.IsNullOrEmpty(text))
            {
                return null;
            }

            try
            {
                XmlDocument xmldoc = new XmlDocument();
                // With no resolver, LoadXml does not fetch external DTDs or entities that the text
                // refers to.
                xmldoc.XmlResolver = null;
                xmldoc.LoadXml(text);
                XmlElement xmlEle = xmldoc.DocumentElement;
                // The product type is read first so the right concrete product is created before
                // other attributes are applied. A missing or unrecognized Type gives a CarpetRoll.
                ProductType pt = GetProductType(xmlEle.GetAttribute("Type"), ProductType.CarpetRoll);

                ProductTexter pt2 = new ProductTexter(pt);
                // Setters run in Order sequence. When Type's setter runs, the value resolves
                // either to None or to the type just created, so it returns without rebuilding the
                // product.
                foreach (PropertyInfo prop in TextProperies)
                {
                    if (!prop.CanWrite)
                    {
                        continue;
                    }
                    String str = xmlEle.GetAttribute(prop.Name);
                    // Missing or empty attributes are skipped, so the new product keeps its
                    // factory defaults for those fields.
                    if (String.IsNullOrEmpty(str))
                    {
                        continue;
                    }

                    // Each setter does its own parsing and quietly ignores text it can't use, so a
                    // bad value in one attribute doesn't stop the rest from loading.
                    prop.SetValue(pt2, str, null);
                }
                return pt2.Product;
            }
            catch (Exception)
            {
                // Any exception during load or assignment is turned into a null result, so callers
                // can't tell bad XML from a failed setter.
                return null;
            }
        }
        #region IXmlable
        /// <summary>
        /// Leaves _product null, and every text property reads _product, so FromXml(XmlElement,
        /// IXmlContext) must run before any property is used.
        /// </summary>
        protected ProductTexter()
        {
            _isOuterProduct = false;
        }
        /// <summary>
        /// Wraps a product the caller already owns. Marking it as outer means the Type setter may
        /// only swap its ProdTypeExt and never replaces the instance.
        /// </summary>
        public ProductTexter(IProduct prod)
        {
            _product = prod;
            _isOuterProduct = true;

            InitProperties();
        }

        /// <summary>
        /// Creates a new product of the given type through the factory. Because it is not outer,
        /// the Type setter may later replace it with a product of another type.
        /// </summary>
        public ProductTexter(ProductType type)
        {
            _product = ProductFactory.Instance.CreateProduct(type);
            _isOuterProduct = false;

            InitProperties();
        }

        /// <summary>
        /// Unknown or empty type text falls back to CarpetRoll through GetProductType.
        /// </summary>
        public ProductTexter(String type)
            : this(GetProductType(type, ProductType.CarpetRoll))
        {
        }

        /// <summary>
        /// Looks up PreWidth, PreLength and PreThickness on the product's runtime type; each is
        /// null when that type has no such property. This must run again whenever _product is
        /// replaced, or Width, Length and Thickness would go on reflecting on the old type.
        /// </summary>
        private void InitProperties()
        {
            Type tp = _product.GetType();
            _widthInfo = tp.GetProperty("PreWidth");
            _lengthInfo = tp.GetProperty("PreLength");
            _thicknessInfo = tp.GetProperty("PreThickness");
        }
        /// <summary>
        /// Does the same as the static FromXml, except it loads into this instance: it builds a
        /// fresh product from the Type attribute (defaulting to CarpetRoll) and then applies each
        /// non-empty attribute through the text setters.
        /// </summary>
        public virtual void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            String str = xmlEle.GetAttribute("Type");
            ProductType pt = GetProductType(str, ProductType.CarpetRoll);
                
            _product = ProductFactory.Instance.CreateProduct(pt);
            _isOuterProduct = false;

            InitProperties();
            foreach (PropertyInfo prop in TextProperies)
            {
                if (!prop.CanWrite)
                {
                    continue;
                }
                str = xmlEle.GetAttribute(prop.Name);
                if (String.IsNullOrEmpty(str))
                {
                    continue;
                }

                // Values go through this instance's own setters, so the same parsing and the same
                // silent rejection apply as in the static path.
                prop.SetValue(this, str, null);
            }
        }
        /// <summary>
        /// Writes the text properties onto the element given by the caller. Unlike the static
        /// ToXml, it leaves out empty values and does not write Datas.
        /// </summary>
        public virtual void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            foreach (PropertyInfo prop in TextProperies)
            {
                if (!prop.CanRead)
                {
                    continue;
                }
                String str = prop.GetValue(this, null) as String;
                // Empty values are left out, so on reload those attributes are skipped and the
                // fields keep their defaults.
                if (String.IsNullOrEmpty(str))
                {
                    continue;
                }
                xmlEle.SetAttribute(prop.Name, str);
            }
        }
        #endregion

        /// <summary>
        /// Reflection handles for the current product's PreWidth, PreLength and PreThickness
        /// properties, reset by InitProperties; null means the product type has no such property.
        /// </summary>
        private PropertyInfo _widthInfo;
        private PropertyInfo _lengthInfo;
        private PropertyInfo _thicknessInfo;

        /// <summary>
        /// The wrapped product that every text property reads and writes; the Type setter can
        /// replace it when the product is not outer.
        /// </summary>
        private IProduct _product;
        public IProduct Product
        {
            get { return _product; }
        }

        /// <summary>
        /// True only when the product came from the IProduct constructor. It decides whether a
        /// change of Type swaps the ProdTypeExt in place or builds a new product.
        /// </summary>
        private bool _isOuterProduct;
        public bool IsOuterProduct
        {
            get { return _isOuterProduct; }
        }

        /// <summary>
        /// The Order value puts ID first among the exported attributes and first among the
        /// assignments on import.
        /// </summary>
        [Order(0)]
        public String ID
        {
            get
            {
                return _product.FepID;
            }
            set
            {
                _product.FepID = value;
            }
        }

        /// <summary>
        /// Builds display names for every ProductType except TilePattern. The list is rebuilt on
        /// each read.
        /// </summary>
        public static IEnumerable<String> TypeValues
        {
            get
            {
                ObservableCollection<String> col = new ObservableCollection<String>();

                foreach (ProductType pt in Enum.GetValues(typeof(ProductType)))
                {
                    if (pt == ProductType.TilePattern)
                    {
                        continue;
                    }

                    if (ProductLocalization.LocalizationFunction != null)
                    {
                        col.Add(ProductDatabase.GetEnumValueLocalization(pt));
                    }
                    else
                    {
                        String str = pt.ToString();
                        bool bAdd = false;
                        // Without localization, a type's display name is the first key met while
                        // enumerating DictTextType that maps to it and differs from the enum name
                        // ignoring case. For example, WallPaper skips "WALLPAPER" and shows "WALL
                        // PAPER"; CarpetRoll skips "CARPETROLL" and shows "CARPET".
                        foreach (KeyValuePair<String, ProductType> kvp in DictTextType)
                        {
                            if (kvp.Value == pt)
                            {
                                // The case-insensitive compare stops the upper-cased enum name
                                // itself from being picked as an alias. A type whose only key is
                                // its own name falls back to pt.ToString().
                                if (String.Compare(str, kvp.Key, true) != 0)
                                {
                                    col.Add(kvp.Key);
                                    bAdd = true;
                                    break;
                                }                                
                            }
                        }
                        if (!bAdd) col.Add(pt.ToString());
                    }
                }
                return col;
            }
        }

        /// <summary>
        /// Reads as the localized name when a localization function is set, otherwise as the enum
        /// name; GetProductType can resolve either form back to the type.
        /// </summary>
        [Order(1)]
        public String Type
        {
            get
            {

                if (ProductLocalization.LocalizationFunction != null)
                {
                    return ProductDatabase.GetEnumValueLocalization(_product.ProdTypeExt.ProdType);
                }
                return _product.ProdTypeExt.ProdType.ToString();
            }
            set
            {
                // Parsing uses None as the default so unknown text can be detected. Unknown text,
                // or the type the product already has, leaves the product as it is.
                ProductType pt = GetProductType(value, ProductType.None);
                if (pt == ProductType.None || pt == _product.ProdTypeExt.ProdType)
                {
                    return;
                }

                // An outer product is never replaced. Only its ProdTypeExt is switched, and only
                // when the system extension for the new type counts as an alias of the current
                // one; otherwise nothing changes.
                if (this._isOuterProduct)
                {
                    ProductTypeExt prodTypeExt = ProductDatabase.GetSystemTypeExt(pt);
                    if (prodTypeExt.IsAlias(_product.ProdTypeExt))
                        _product.ProdTypeExt = prodTypeExt;
                }
                else
                {
                    // The old values are captured by wrapping a clone, so they can still be read
                    // after _product is replaced on the next line.
                    ProductTexter prodTest = new ProductTexter(_product.Clone());
                    _product = ProductFactory.Instance.CreateProduct(pt);
                    // Must follow the replacement so Width, Length and Thickness reflect on the
                    // new product's type.
                    InitProperties();

                    foreach (PropertyInfo prop in TextProperies)
                    {
                        // Properties with no getter or setter (private accessors included) can't
                        // be copied over and are skipped.
                        if (null == prop.GetSetMethod(true) || null == prop.GetGetMethod(true))
                        {
                            continue;
                        }

                        // Type is skipped because copying it would run this setter again with the
                        // old type text.
                        if (prop.Name == "Type")
                            continue;

                        // Values are copied as text through each setter. Fields that don't apply
                        // to the new kind are dropped: going from CarpetRoll to Tile, the old
                        // WidthMargin text is read but the setter returns because a tile is not an
                        // IRollProduct.
                        prop.SetValue(this, prop.GetValue(prodTest, null), null);
                    }
                }
            }
        }

        [Order(2)]
        public String VendorSku
        {
            get
            {
                return _product.VendorSku;
            }
            set
            {
                _product.VendorSku = value;
            }
        }

        [Order(3)]
        public String Desc
        {
            get
            {
                return _product.FepDesc;
            }
            set
            {
                _product.FepDesc = value;
            }
        }

        /// <summary>
        /// Exported as upper-case hex with no leading zeros; the setter accepts six or eight hex
        /// digits.
        /// </summary>
        [Order(4)]
        public String Color
        {
            get
            {
                return String.Format("{0:X}", _product.DisplayColor);
            }
            set
            {
                try
                {
                    if (String.IsNullOrEmpty(value))
                    {
                        return;
                    }

                    String str = value.Trim();
                    // Six digits get "FF" prepended to make eight before parsing: "00FF00" becomes
                    // "FF00FF00", which is 0xFF00FF00.
                    if (str.Length == 6)
                    {
                        str = "FF" + str;
                    }

                    // Text that isn't valid hex, or is too large for a UInt32, throws inside the
                    // try and is ignored, so the previous color stays.
                    _product.DisplayColor = UInt32.Parse(str, System.Globalization.NumberStyles.HexNumber);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Lists every TradeType as a localized name, or as the upper-case enum name; the Trade
        /// setter accepts both forms.
        /// </summary>
        public static IEnumerable<String> TradeValues
        {
            get
            {
                ObservableCollection<String> col = new ObservableCollection<String>();

                foreach (TradeType tt in Enum.GetValues(typeof(TradeType)))
                {
                    if (ProductLocalization.LocalizationFunction != null)
                    {
                        col.Add(ProductDatabase.GetEnumValueLocalization(tt));
                    }
                    else
                        col.Add(tt.ToString().ToUpper());
                }
                return col;
            }
        }

        /// <summary>
        /// The text goes either into Trade, when it names a TradeType, or into ExtendedTrade with
        /// Trade set to Extended.
        /// </summary>
        [Order(5)]
        public String Trade
        {
            get
            {
                return _product.TradeString;
            }
            set
            {
                try
                {
                    // Case-insensitive enum name parse. Null or unknown text throws and moves on
                    // to the localized lookup.
                    _product.Trade = (TradeType)Enum.Parse(typeof(TradeType), value, true);
                }
                catch (Exception)
                {
                    // Extended is the fallback when the text names no enum value. If a localized
                    // name matches, the last matching TradeType in enum order replaces it.
                    _product.Trade = TradeType.Extended;

                    if (ProductLocalization.LocalizationFunction != null)
                    {
                        foreach (TradeType tt in Enum.GetValues(typeof(TradeType)))
                        {
                            if (String.Compare(ProductDatabase.GetEnumValueLocalization(tt), value, true) == 0)
                                _product.Trade = tt;
                        }
                    }
                }

                // ExtendedTrade keeps the raw text only for Extended; for any named trade it is
                // cleared, so a value from an earlier import does not linger.
                if (_product.Trade == TradeType.Extended)
                    _product.ExtendedTrade = value;
                else
                    _product.ExtendedTrade = String.Empty;
            }
        }
        
        [Order(6)]
        public String Vendor
        {
            get
            {
                return _product.Vendor;
            }
            set
            {
                _product.Vendor = value;
            }
        }

        [Order(7)]
        public String Manufacturer
        {
            get
            {
                return _product.Manufacturer;
            }
            set
            {
                _product.Manufacturer = value;
            }
        }

        /// <summary>
        /// Unit abbreviations that ProductBase.SymbolToUnit doesn't return; the Unit setter tries
        /// this map only after SymbolToUnit gives None.
        /// </summary>
        private static Dictionary<String, ProductUnit> _dictTextUnit;
        private static Dictionary<String, ProductUnit> DictTextUnit
        {
            get
            {
                if (_dictTextUnit != null)
                {
                    return _dictTextUnit;
                }
                
                _dictTextUnit= new Dictionary<String, ProductUnit>();
                _dictTextUnit["SM"] = ProductUnit.SquareMeter;
                _dictTextUnit["LFT"] = ProductUnit.LinearFeet;

                return _dictTextUnit;
            }
        }

        /// <summary>
        /// Offered unit texts, including the "LFT" and "SM" abbreviations handled by DictTextUnit.
        /// The list is rebuilt on each read.
        /// </summary>
        public static IEnumerable<String> UnitValues
        {
            get
            {
                ObservableCollection<String> col = new ObservableCollection<String>();
                col.Add(Measure.SymbolMillimeter);
                col.Add(Measure.SymbolCentimeter);
                col.Add(Measure.SymbolMeter);
                col.Add(Measure.SymbolMeterMR);
                col.Add(Measure.SymbolLinearFeet);
                col.Add("LFT");
                col.Add(Measure.SymbolSquareMeter);
                col.Add(Measure.SymbolSquareMeter2);
                col.Add("SM");
                col.Add(Measure.SymbolSquareFeet);
                col.Add(Measure.SymbolSquareYard);
                col.Add(Measure.SymbolLiter);
                col.Add(Measure.SymbolCubicMeter);
                col.Add(Measure.SymbolUSGal);
                col.Add(Measure.SymbolEach);
                col.Add(Measure.SymbolEach);
                return col;
            }
        }

        /// <summary>
        /// Exported as the unit symbol from ProductBase.GetUnitSymbol. On import, "sm" resolves
        /// through SymbolToUnit or, failing that, through DictTextUnit after trimming and
        /// upper-casing, giving SquareMeter.
        /// </summary>
        [Order(8)]
        public String Unit
        {
            get
            {
                return ProductBase.GetUnitSymbol(_product.Unit);
            }
            set
            {
                ProductUnit pu = ProductBase.SymbolToUnit(value);
                if (pu == ProductUnit.None)
                    DictTextUnit.TryGetValue(value.Trim().ToUpper(), out pu);
                // A unit that resolves to None through both lookups leaves the product's unit
                // unchanged.
                if (pu != ProductUnit.None)
                    _product.Unit = pu;
            }
        }

        /// <summary>
        /// The price and box-amount properties from here to BoxCostPrice share one pattern: format
        /// with Measure.PrecisionDoubleToString, and parse with StringToPrecisionDouble.
        /// </summary>
        [Order(9)]
        public String SalesPrice
        {
            get
            {
                return Measure.PrecisionDoubleToString(_product.PreSalesPrice);
            }
            set
            {
                // A null result from the parse means the text wasn't a number, and the stored
                // price is left as it was.
                PrecisionDouble? p = Measure.StringToPrecisionDouble(value);
                if (p.HasValue)
                    _product.PreSalesPrice = p.Value;
            }
        }

        [Order(10)]
        public String CostPrice
        {
            get
            {
                return Measure.PrecisionDoubleToString(_product.PreCostPrice);
            }
            set
            {
                PrecisionDouble? p = Measure.StringToPrecisionDouble(value);
                if (p.HasValue)
                    _product.PreCostPrice = p.Value;
            }
        }

        [Order(11)]
        public String BoxName
        {
            get
            {
                return _product.BoxName;
            }
            set
            {
                _product.BoxName = value;
            }
        }

        [Order(12)]
        public String UnitsPerBox
        {
            get
            {
                return Measure.PrecisionDoubleToString(_product.PreBoxUnitAmount);
            }
            set
            {
                PrecisionDouble? p = Measure.StringToPrecisionDouble(value);
                if (p.HasValue)
                    _product.PreBoxUnitAmount = p.Value;
            }
        }

        [Order(13)]
        public String BoxSalesPrice
        {
            get
            {
                return Measure.PrecisionDoubleToString(_product.PreBoxSalesPrice);
            }
            set
            {
                PrecisionDouble? p = Measure.StringToPrecisionDouble(value);
                if (p.HasValue)
                    _product.PreBoxSalesPrice = p.Value;
            }
        }

        [Order(14)]
        public String BoxCostPrice
        {
            get
            {
                return Measure.PrecisionDoubleToString(_product.PreBoxCostPrice);
            }
            set
            {
                PrecisionDouble? p = Measure.StringToPrecisionDouble(value);
                if (p.HasValue)
                    _product.PreBoxCostPrice = p.Value;
            }
        }

        public static IEnumerable<String> SellByBoxValues
        {
            get { return GetTrueFalseStrings(); }
        }

        /// <summary>
        /// Exported through XmlConvert as lower-case "true" or "false", which the case-insensitive
        /// setter accepts.
        /// </summary>
        [Order(15)]
        public String SellByBox
        {
            get
            {
                return XmlConvert.ToString(_product.SellByBox);
            }
            set
            {
                // Only "True" in any case, or "1", gives true; any other text, such as "yes" or
                // "0", sets false rather than leaving the value unchanged.
                _product.SellByBox = String.Compare(value, true.ToString(), true) == 0 ||
                    String.Compare(value, "1", true) == 0;
            }
        }

        public static IEnumerable<String> TaxableValues
        {
            get { return GetTrueFalseStrings(); }
        }

        /// <summary>
        /// Display choices for the boolean properties, localized through ProductLocalization with
        /// "True" and "False" as the fallback texts.
        /// </summary>
        private static IEnumerable<String> GetTrueFalseStrings()
        {
            ObservableCollection<String> col = new ObservableCollection<string>();
            col.Add(ProductLocalization.GetLocalization(true.ToString(), "True"));
            col.Add(ProductLocalization.GetLocalization(false.ToString(), "False"));
            return col;
        }

        [Order(16)]
        public String Taxable
        {
            get
            {
                return XmlConvert.ToString(_product.IsTaxable);
            }
            set
            {
                _product.IsTaxable = String.Compare(value, true.ToString(), true) == 0 ||
                    String.Compare(value, "1", true) == 0;
            }
        }

        [Order(17)]
        public String Path
        {
            get
            {
                return _product.ProductPath;
            }
            set
            {
                _product.ProductPath = value;
            }
        }

        /// <summary>
        /// Works by reflection, because PreWidth is looked up by name on whatever concrete type the
        /// product has and need not exist; without it the value exports as an empty string.
        /// </summary>
        [Order(18)]
        public String Width
        {
            get
            {
                if (null == _widthInfo)
                {
                    return String.Empty;
                }
                
                // Any failure in reading or casting the property value to PrecisionDouble gives an
                // empty string instead of an exception.
                try
                {
                    PrecisionDouble pd = (PrecisionDouble)_widthInfo.GetValue(_product, null);
                    return Measure.LengthToString(pd);
                }
                catch (Exception)
                {
                    return String.Empty;
                }
            }
            set
            {
                if (null == _widthInfo)
                {
                    return;
                }

                // Text that is not a length leaves the width unchanged.
                PrecisionDouble? p = Measure.StringToPrecisionLength(value);
                if (!p.HasValue)
                    return;
                // Errors from SetValue, for example when PreWidth exists but has no setter or a
                // different type, are swallowed and the product stays as it was.
                try
                {
                    _widthInfo.SetValue(_product, p.Value, null);
                }
                catch (Exception)
                {
                }
            }
        }

        [Order(19)]
        public String Length
        {
            get
            {
                if (null == _lengthInfo)
                {
                    return String.Empty;
                }

                try
                {
                    PrecisionDouble pd = (PrecisionDouble)_lengthInfo.GetValue(_product, null);
                    return Measure.LengthToString(pd);
                }
                catch (Exception)
                {
                    return String.Empty;
                }
            }
            set
            {
                if (null == _lengthInfo)
                {
                    return;
                }

                PrecisionDouble? p = Measure.StringToPrecisionLength(value);
                if (!p.HasValue)
                    return;
                try
                {
                    _lengthInfo.SetValue(_product, p.Value, null);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Roll margins and the repeat and drop values below apply only to IRollProduct. For any
        /// other product they export as empty strings and ignore input.
        /// </summary>
        [Order(20)]
        public String WidthMargin
        {
            get
            {
                IRollProduct prod = _product as IRollProduct;
                if (prod == null)
                    return String.Empty;
                return Measure.LengthToString(prod.PreWidthMargin);
            }
            set
            {
                IRollProduct prod = _product as IRollProduct;
                if (prod == null)
                    return;
                PrecisionDouble? p = Measure.StringToPrecisionLength(value);
                if (!p.HasValue)
                    return;
                prod.PreWidthMargin = p.Value;
            }
        }

        /// <summary>
        /// Has no Order attribute, so it is left out of TextProperies and never takes part in XML
        /// export, import or Type-change copying; it can only be used directly.
        /// </summary>
        [Obsolete]
        public String EstimatingWidth
        {
            get
            {
                IRollProduct prod = _product as IRollProduct;
                if (prod == null)
                    return String.Empty;
                return Measure.LengthToString(prod.PreEstimatingWidth);
            }
            set
            {
                IRollProduct prod = _product as IRollProduct;
                if (prod == null)
                    return;
                PrecisionDouble? p = Measure.StringToPrecisionLength(value);
                if (!p.HasValue)
                    return;
                prod.PreEstimatingWidth = p.Value;
            }
        }

        [Order(21)]
        public String LengthMargin
        {
            get
            {
                IRollProduct prod = _product as IRollProduct;
                if (prod == null)
                    return String.Empty;
                return Measure.LengthToString(prod.PreLengthMargin);
            }
            set
            {
                IRollProduct prod = _product as IRollProduct;
                if (prod == null)
                    return;
                PrecisionDouble? p = Measure.StringToPrecisionLength(value);
                if (!p.HasValue)
                    return;
                prod.PreLengthMargin = p.Value;
            }
        }

        [Obsolete]
        public String EstimatingLength
        {
            get
            {
                IRollProduct prod = _product as IRollProduct;
                if (prod == null)
                    return String.Empty;
                return Measure.LengthToString(prod.PreEstimatingLength);
            }
            set
            {
                IRollProduct prod = _product as IRollProduct;
                if (prod == null)
                    return;
                PrecisionDouble? p = Measure.StringToPrecisionLength(value);
                if (!p.HasValue)
                    return;
                prod.PreEstimatingLength = p.Value;
            }
        }

        [Order(22)]
        public String Thickness
        {
            get
            {
                if (null == _thicknessInfo)
                {
                    return String.Empty;
                }

                try
                {
                    PrecisionDouble pd = (PrecisionDouble)_thicknessInfo.GetValue(_product, null);
                    return Measure.LengthToString(pd);
                }
                catch (Exception)
                {
                    return String.Empty;
                }
            }
            set
            {
                if (null == _thicknessInfo)
                {
                    return;
                }

                PrecisionDouble? p = Measure.StringToPrecisionLength(value);
                if (!p.HasValue)
                    return;
                try
                {
                    _thicknessInfo.SetValue(_product, p.Value, null);
                }
                catch (Exception)
                {
                }
            }
        }

        [Obsolete]
        public String MaxLength
        {
            get
            {
                IPlankProduct prod = _product as IPlankProduct;
                if (prod == null)
                    return String.Empty;
                return Measure.LengthToString(prod.PreMaxLength);
            }
            set
            {
                IPlankProduct prod = _product as IPlankProduct;
                if (prod == null)
                    return;
                PrecisionDouble? p = Measure.StringToPrecisionLength(value);
                if (!p.HasValue)
                    return;
                prod.PreMaxLength = p.Value;
            }
        }

        [Obsolete]
        public String MinLength
        {
            get
            {
                IPlankProduct prod = _product as IPlankProduct;
                if (prod == null)
                    return String.Empty;
                return Measure.LengthToString(prod.PreMinLength);
            }
            set
            {
                IPlankProduct prod = _product as IPlankProduct;
                if (prod == null)
                    return;
                PrecisionDouble? p = Measure.StringToPrecisionLength(value);
                if (!p.HasValue)
                    return;
                prod.PreMinLength = p.Value;
            }
        }

        /// <summary>
        /// The getter formats WasteAddon as a percentage; the setter parses percentage text into
        /// PreWasteAddon and ignores text that doesn't parse.
        /// </summary>
        [Order(23)]
        public String WasteAddon
        {
            get
            {
                return Measure.PercentToString(_product.WasteAddon);
            }
            set
            {
                PrecisionDouble? p;
                p = Measure.StringToPrecisionPercent(value);
                if (!p.HasValue)
                    return;
                _product.PreWasteAddon = p.Value;
            }
        }

        /// <summary>
        /// The repeat and drop properties (orders 24 to 27) are length text for IRollProduct only;
        /// for other products the getter returns empty and the setter does nothing.
        /// </summary>
        [Order(24)]
        public String HoriRepeat
        {
            get
            {
                IRollProduct prod = _product as IRollProduct;
                return prod == null ? String.Empty : Measure.LengthToString(prod.PreHoriRepeat);
            }
            set
            {
                IRollProduct prod = _product as IRollProduct;
                if (prod == null)
                    return;
                PrecisionDouble? p = Measure.StringToPrecisionLength(value);
                if (!p.HasValue)
                    return;
                prod.PreHoriRepeat = p.Value;
            }
        }

        [Order(25)]
        public String VertRepeat
        {
            get
            {
                IRollProduct prod = _product as IRollProduct;
                return prod == null ? String.Empty : Measure.LengthToString(prod.PreVertRepeat);
            }
            set
            {
                IRollProduct prod = _product as IRollProduct;
                if (prod == null)
                    return;
                PrecisionDouble? p = Measure.StringToPrecisionLength(value);
                if (!p.HasValue)
                    return;
                prod.PreVertRepeat = p.Value;
            }
        }

        [Order(26)]
        public String HoriDrop
        {
            get
            {
                IRollProduct prod = _product as IRollProduct;
                return prod == null ? String.Empty : Measure.LengthToString(prod.PreHoriDrop);
            }
            set
            {
                IRollProduct prod = _product as IRollProduct;
                if (prod == null)
                    return;
                PrecisionDouble? p = Measure.StringToPrecisionLength(value);
                if (!p.HasValue)
                    return;
                prod.PreHoriDrop = p.Value;
            }
        }

        [Order(27)]
        public String VertDrop
        {
            get
            {
                IRollProduct prod = _product as IRollProduct;
                return prod == null ? String.Empty : Measure.LengthToString(prod.PreVertDrop);
            }
            set
            {
                IRollProduct prod = _product as IRollProduct;
                if (prod == null)
                    return;
                PrecisionDouble? p = Measure.StringToPrecisionLength(value);
                if (!p.HasValue)
                    return;
                prod.PreVertDrop = p.Value;
            }
        }

        /// <summary>
        /// Lists every TileCalcMethod, localized when a localization function is set. The setter
        /// parses enum names only.
        /// </summary>
        public static IEnumerable<String> TileCalcMethodValues
        {
            get
            {
                ObservableCollection<String> col = new ObservableCollection<String>();

                foreach (TileCalcMethod tcm in Enum.GetValues(typeof(TileCalcMethod)))
                {
                    if (ProductLocalization.LocalizationFunction != null)
                    {
                        col.Add(ProductDatabase.GetEnumValueLocalization(tcm));
                    }
                    else
                        col.Add(tcm.ToString());
                }
                return col;
            }
        }


        /// <summary>
        /// The tile properties (orders 28 to 31) apply only when the product is an ITileProduct;
        /// for other products they export as empty strings and ignore input.
        /// </summary>
        [Order(28)]
        public String TileCalcMethod
        {
            get
            {
                ITileProduct prod = Product as ITileProduct;
                if (prod == null)
                    return String.Empty;
                // Exported as the plain enum name, even when localization is on, so the
                // case-insensitive Enum.Parse in the setter reads it back.
                return prod.CalcMethod.ToString();
            }
            set
            {
                ITileProduct prod = Product as ITileProduct;
                if (prod == null)
                    return;
                try
                {
                    // Text that is not a TileCalcMethod name or number throws and is ignored,
                    // leaving the current method.
                    TileCalcMethod tcm = (TileCalcMethod)Enum.Parse(typeof(TileCalcMethod), value, true);
                    prod.CalcMethod = tcm;
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Percentage text for the tile's minimum calculated waste, parsed with the same percent
        /// helper as WasteAddon.
        /// </summary>
        [Order(29)]
        public String TileMinimumWaste
        {
            get
            {
                ITileProduct prod = Product as ITileProduct;
                if (prod == null)
                    return String.Empty;
                return Measure.PercentToString(prod.PreMinCalcWaste);
            }
            set
            {
                ITileProduct prod = Product as ITileProduct;
                if (prod == null)
                    return;
                PrecisionDouble? p;
                p = Measure.StringToPrecisionPercent(value);
                if (!p.HasValue)
                    return;
                prod.PreMinCalcWaste = p.Value;
            }
        }

        /// <summary>
        /// Exported as the TilePolyType enum name; text that doesn't parse keeps the current shape.
        /// </summary>
        [Order(30)]
        public String TileShape
        {
            get
            {
                ITileProduct prod = Product as ITileProduct;
                if (prod == null)
                    return String.Empty;
                return prod.PolyType.ToString();
            }
            set
            {
                ITileProduct prod = Product as ITileProduct;
                if (prod == null)
                    return;
                try
                {
                    TilePolyType tpt = (TilePolyType)Enum.Parse(typeof(TilePolyType), value, true);
                    prod.PolyType = tpt;
                }
                catch (Exception)
                {
                }
            }
        }

        public static IEnumerable<String> TileShapeValues
        {
            get
            {
                ObservableCollection<String> col = new ObservableCollection<String>();

                foreach (TilePolyType tpt in Enum.GetValues(typeof(TilePolyType)))
                {
                    if (ProductLocalization.LocalizationFunction != null)
                    {
                        col.Add(ProductDatabase.GetEnumValueLocalization(tpt));
                    }
                    else
                        col.Add(tpt.ToString());
                }
                return col;
            }
        }

        /// <summary>
        /// Edge length text for tiles; the try also catches exceptions raised by the parse or the
        /// assignment, and either leaves the edge length unchanged.
        /// </summary>
        [Order(31)]
        public String TileEdgeSize
        {
            get
            {
                ITileProduct prod = Product as ITileProduct;
                if (prod == null)
                    return String.Empty;
                return Measure.LengthToString(prod.PreEdgeLength);
            }
            set
            {
                ITileProduct prod = Product as ITileProduct;
                if (prod == null)
                    return;
                try
                {
                    PrecisionDouble? p = Measure.StringToPrecisionLength(value);
                    if (!p.HasValue)
                        return;
                    prod.PreEdgeLength = p.Value;
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Only the first entry of TexturePaths is exposed as text; any further paths are neither
        /// exported nor set.
        /// </summary>
        [Order(32)]
        public String TexturePath
        {
            get
            {
                // An empty path list reads as an empty string, which the instance ToXml then
                // leaves out.
                if (_product.TexturePaths.Count == 0)
                {
                    return String.Empty;
                }
                else
                {
                    return _product.TexturePaths[0];
                }
            }
            // A non-empty value adds the first path or overwrites it, keeping the others: [a, b]
            // set to "c" becomes [c, b].
            set
            {
                if (!String.IsNullOrEmpty(value))
                {
                    if (_product.TexturePaths.Count == 0)
                    {
                        _product.TexturePaths.Add(value);
                    }
                    else
                    {
                        _product.TexturePaths[0] = value;
                    }
                }
                else
                {
                    // Empty or null text clears the whole list, not only the first entry, so [a,
                    // b] becomes [].
                    _product.TexturePaths.Clear();
                }
            }
        }
    }
}
