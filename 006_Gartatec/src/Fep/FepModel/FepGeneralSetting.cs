/*
 * Holds the application's general settings and loads and saves them as XML through FromXml and
 * ToXml. Predefined texts are stored per key as one string each. Split, Merge and Format convert
 * between that string and a list of items, in either a one-item-per-line layout or a
 * separator-joined multi-line layout. The constructor, the CurrencySymbolAuto setter and FromXml
 * fill in the currency symbol and its side from the current culture while the auto flag is on.
 * ToXml writes the explicit symbol only when that flag is off.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml;
using Gartatec.Measurement;
using Gartatec.Production;
using Gartatec.Xmlable;

[assembly: InternalsVisibleTo("M2DesktopFepUT")]
namespace Gartatec.Fep.FepModel {
    //! General settings.
    [Xmlable("FepGeneralSetting", IsUnique = false)]
    public class FepGeneralSetting : IXmlable {
        #region Constructor/Destructor...
        /// <summary>
        /// Runs the culture lookup at once, because _currencySymbolAuto starts true and
        /// _currencySymbol starts empty; without this call a new instance would report an empty
        /// symbol.
        /// </summary>
        public FepGeneralSetting() {
            InitCurrencySymbol();
        }
        #endregion

        #region Properties...
        //! The source of product-type definition.
        public IList<ProductTypeExt> UserProductTypes {
            get {
                return _userProductTypes;
            }
        }
        //! Get the predefine text for the specified key; null if no such key.
        public string GetPredefineTexts(string key) {
            // A null key is answered with null here, before it reaches the dictionary.
            if (key == null)
                return null;

            string ret;
            // TryGetValue leaves ret null for an unknown key, so missing and null keys give the
            // same result.
            _predefineTexts.TryGetValue(key, out ret);
            return ret;
        }
        //! Set the predefine text with the specified key.
        public void SetPredefineTexts(string key, string texts) {
            if (key == null)
                return;

            // Null or empty text removes the key instead of storing it, so the dictionary never
            // holds an empty entry. Reading that key afterwards gives null.
            if (string.IsNullOrEmpty(texts))
                _predefineTexts.Remove(key);
            else
                _predefineTexts[key] = texts;
        }
        //! Split the texts into lines.
        /*!
            \param singleLine single line in format of one line per item; otherwise in multi-lines for an item.
            \return list of the text items.
        */
        public List<string> Split(string texts, bool singleLine) {
            // Returns a new list on every call, empty for null or empty input, so callers may
            // modify it freely.
            List<string> lst = new List<string>();
            if (string.IsNullOrEmpty(texts))
                return lst;

            if (singleLine) {
                // In single-line mode each line is one item. Blank lines are skipped and the kept
                // lines are trimmed.
                using (StringReader sr = new StringReader(texts)) {
                    string str;
                    while ((str = sr.ReadLine()) != null) {
                        if (string.IsNullOrEmpty(str))
                            continue;
                        lst.Add(str.Trim());
                    }
                }
            }
            else {
                // In multi-line mode items are delimited by _textMultiLineSep and may themselves
                // span lines; trimming strips the line break that Merge places before each
                // separator.
                string[] a = texts.Split(new string[] { _textMultiLineSep }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string str in a) {
                    if (string.IsNullOrEmpty(str))
                        continue;
                    lst.Add(str.Trim());
                }
            }
            return lst;
        }
        //! Get the predefine texts for the specified key.
        /*!
            \param singleLine single line in format of one line per item; otherwise in multi-lines for an item.
            \return list of the text items.
        */
        public List<string> GetPredefineTextList(string key, bool singleLine) {
            // An unknown or null key yields an empty list, because GetPredefineTexts returns null
            // and Split maps null to an empty list.
            return Split(GetPredefineTexts(key), singleLine);
        }
        //! Merge the lines into a single string.
        public string Merge(List<string> lst, bool singleLine) {
            if (singleLine) {
                StringBuilder sb = new StringBuilder();
                foreach (string str in lst) {
                    if (string.IsNullOrEmpty(str))
                        continue;
                    // AppendLine gives every item, including the last, a trailing line break,
                    // which Split's line reader then reads back as separate items.
                    sb.AppendLine(str.Trim());
                }
                return sb.ToString();
            }
            else {
                StringBuilder sb = new StringBuilder();
                for (int k = 0; k < lst.Count; ++k) {
                    string str = lst[k];
                    if (string.IsNullOrEmpty(str))
                        continue;

                    // The separator goes only between items. For example, ["a","b"] becomes "a" +
                    // newline + "|*|b" + newline, and Split turns that back into ["a","b"].
                    if (sb.Length != 0)
                        sb.Append(_textMultiLineSep);
                    sb.AppendLine(str.Trim());
                }
                return sb.ToString();
            }
        }
        //! Split and merge the texts into a formatted string.
        public string Format(string texts, bool singleLine) {
            // Normalizes text by a round trip: blank items are dropped, items are trimmed, and
            // separators and line endings are rewritten in Merge's layout.
            List<string> lst = Split(texts, singleLine);
            return Merge(lst, singleLine);
        }

        //! List of available tax datas.
        public IList<TaxData> TaxDatas {
            get {
                return _taxDatas;
            }
        }
        //! Shortcut to get a default tax data.
        public TaxData DefaultTaxData {
            get {
                // Returns a copy, either of the first tax entry or, when the list is empty, a
                // fresh TaxData with its own defaults, so changes made by the caller never reach
                // _taxDatas.
                if (_taxDatas.Count == 0)
                    return new TaxData();
                else
                    return new TaxData(_taxDatas[0]);
            }
        }
        //! Get the setting of if separate material and labor in work order worksheet.
        public bool GetWsSeparateLabMat(FepWorkSheetType wst) {
            bool ret;
            // A worksheet type with no stored entry reads as false, because TryGetValue leaves ret
            // at its default.
            _wsSeperateLabMat.TryGetValue(wst, out ret);
            return ret;
        }
        //! Set the setting of if separate material and labor in work order worksheet.
        public void SetWsSeparateLabMat(FepWorkSheetType wst, bool sep) {
            _wsSeperateLabMat[wst] = sep;
        }
        //! The unit piecs symbol.
        public string SymbolPieces {
            get {
                return _symbolPieces;
            }
            set {
                // Null is stored as an empty string, so the getter never returns null.
                if (value == null)
                    value = string.Empty;
                _symbolPieces = value;
            }
        }
        //! The name of default design phase.
        public string DefPhaseName {
            get {
                return _defPhaseName;
            }
            set {
                // As with SymbolPieces, null is stored as an empty string.
                if (value == null)
                    value = string.Empty;
                _defPhaseName = value;
            }
        }
        //! Flag for generating purchase order with cost price; otherwise with sell price.
        public bool WoUseCostPrice {
            get {
                return _woUseCostPrice;
            }
            set {
                _woUseCostPrice = value;
            }
        }
        //! Flag for generating purchase order with just labors.
        public bool WoLaborOnly {
            get {
                return _woLaborOnly;
            }
            set {
                _woLaborOnly = value;
            }
        }
        //! Flag for pricing zero for nonlabors in purchase order.
        public bool WoNonlaborPriceZero {
            get {
                return _woNonlaborPriceZero;
            }
            set {
                _woNonlaborPriceZero = value;
            }
        }
        //! Flag for without tax in work order.
        public bool WoNoTax {
            get {
                return _woNoTax;
            }
            set {
                _woNoTax = value;
            }
        }
        //! Flag for pricing zero for labor in proposal request.
        public bool PoMaterialOnly {
            get {
                return _poMaterialOnly;
            }
            set {
                _poMaterialOnly = value;
            }
        }
        //! Flag for cutting exploded overlapping shapes.
        public bool AllowCutOverlapping {
            get {
                return _allowCutOverlapping;
            }
            set {
                _allowCutOverlapping = value;
            }
        }
        //! Flag for progressive auto layout.
        public bool ProgressiveAutoLayout {
            get {
                return _progressiveAutoLayout;
            }
            set {
                _progressiveAutoLayout = value;
            }
        }
        //! About estimate direction sources.
        public EstimateDirPriority EstDirPriority {
            get {
                return _estDirPriority;
            }
            set {
                _estDirPriority = value;
            }
        }
        //! Flag to do project code examination after open automatically.
        public bool PrjExamineAfterOpen {
            get {
                return _prjExamAfterOpen;
            }
            set {
                _prjExamAfterOpen = value;
            }
        }
        //! Flag to do project code examination before save automatically.
        public bool PrjExamineBeforeSave {
            get {
                return _prjExamBeforeSave;
            }
            set {
                _prjExamBeforeSave = value;
            }
        }
        //! Flag to calculate one-type-one usage for addon product on parent Box; otherwise on total on this.
        public bool AddonUsageByParentBox {
            get {
                return _addonUsageByParentBox;
            }
            set {
                _addonUsageByParentBox = value;
            }
        }
        //! Flag to cap addon product usage by product's usage and waste.
        public bool CapAddonByProdUsageWaste {
            get {
                return _capAddonByProdUsageWaste;
            }
            set {
                _capAddonByProdUsageWaste = value;
            }
        }
        //! The cap on addon product usage by product's usage and waste size.
        public PrecisionDouble AddonByProdUsageWasteCap {
            get {
                return _addonByProdUsageWasteCap;
            }
            set {
                _addonByProdUsageWasteCap = value;
            }
        }
        //! Flag to subjected to print if the estimate is dirty.
        public bool EstDirtyWarningPrint {
            get {
                return _estDirtyWarningPrint;
            }
            set {
                _estDirtyWarningPrint = value;
            }
        }
        //! Flag to subjected to save if the estimate is dirty.
        public bool EstDirtyWarningSave {
            get {
                return _estDirtyWarningSave;
            }
            set {
                _estDirtyWarningSave = value;
            }
        }

        //! Flag for use automatically current currency symbol.
        public bool CurrencySymbolAuto {
            get {
                return _currencySymbolAuto;
            }
            set {
                _currencySymbolAuto = value;
                // Switching auto on re-reads the culture and overwrites any manually set symbol
                // and side. Switching it off keeps whatever values are current.
                if (_currencySymbolAuto)
                    InitCurrencySymbol();
            }
        }
        /// <summary>
        /// Derives both _currencySymbol and _currencySymbolOnLeft from CultureInfo.CurrentCulture,
        /// so the result follows the culture of the thread that calls it.
        /// </summary>
        void InitCurrencySymbol() {
            CultureInfo cul = CultureInfo.CurrentCulture;

            _currencySymbol = cul.NumberFormat.CurrencySymbol;
            int pp = cul.NumberFormat.CurrencyPositivePattern;
            // In .NET's CurrencyPositivePattern, 0 is "$n", 1 is "n$", 2 is "$ n" and 3 is "n $",
            // so patterns 0 and 2 put the symbol before the number.
            bool left = pp == 0 || pp == 2;
            // For right-to-left cultures the side is flipped.
            if (cul.TextInfo.IsRightToLeft)
                left = !left;
            _currencySymbolOnLeft = left;

            // The side is set even when the culture has no symbol; only the padding below is
            // skipped.
            if (string.IsNullOrEmpty(_currencySymbol))
                return;

            // Patterns 2 and 3 separate symbol and number with a space, which is added on the side
            // facing the number. For example, pattern 3 with "€" gives " €" placed on the right.
            bool space = pp == 2 || pp == 3;
            if (space) {
                if (left)
                    _currencySymbol = _currencySymbol + ' ';
                else
                    _currencySymbol = ' ' + _currencySymbol;
            }
        }
        //! The currency symbol.
        public string CurrencySymbol {
            get {
                return _currencySymbol;
            }
            set {
                _currencySymbol = value;
            }
        }
        //! The currency symbol is on left if true; otherwise on right.
        public bool CurrencySymbolOnLeft {
            get {
                return _currencySymbolOnLeft;
            }
            set {
                _currencySymbolOnLeft = value;
            }
        }

        //! Flag to mirror tile pattern during cut with tile pattern.
        public bool MirrorTilePattern {
            get {
                return _mirrorTilePattern;
            }
            set {
                _mirrorTilePattern = value;
            }
        }

        //! The display flags of error result.
        public ResultError DisabledResultError {
            get {
                return _disabledResultError;
            }
            set {
                _disabledResultError = value;
            }
        }
        //! To check if the specified error-result is disabled.
        public bool IsResultErrorDisabled(ResultError ret) {
            // True only when every flag in ret is disabled. For example, with A|B disabled, A|C
            // gives false because C is still enabled.
            return (_disabledResultError & ret) == ret;

        }
        //! Retrieve the errors that were not disabled.
        public ResultError GetActiveError(ResultError ret) {
            // Clears the disabled bits from ret. For example, (A|C) & ~(A|B) leaves C.
            return ret & ~_disabledResultError;
        }

        //! Flag to enable grouping cut-sheets by submit time and sheet-name.
        public bool IsGroupingCuts {
            get {
                return _isGroupingCuts;
            }
            set {
                _isGroupingCuts = value;
            }
        }

        #endregion

        #region ISerializable...
        public void FromXml(XmlElement xmlEle, IXmlContext cnt) {
            // Collections are read into the existing instances held by the fields, so other code
            // holding UserProductTypes or TaxDatas keeps seeing the same list objects.
            XmlToolkit.FromChildElement<ProductTypeExt>(xmlEle, cnt, "userProductTypes", _userProductTypes);
            XmlToolkit.FromChildElementDictString(xmlEle, cnt, "predefineTexts", _predefineTexts, false);
            // Each tax entry is stored as a single attribute string, produced by TaxData.ToString
            // and parsed back by TaxData.FromString.
            XmlToolkit.FromChildElement(xmlEle, cnt, "taxDatas", _taxDatas, (XmlElement e, string n) => TaxData.FromString(e.GetAttribute(n)));
            // Dictionary keys are parsed as FepWorkSheetType, with Proposal used when the stored
            // value cannot be read.
            XmlToolkit.FromChildElementDict(xmlEle, cnt, "wsSeperateLabMat", _wsSeperateLabMat, (XmlElement e, string n) => XmlToolkit.GetEnumAttribute(e, n, FepWorkSheetType.Proposal), XmlToolkit.GetAttributeAsBool);
            // Each default passed here matches the field initializer and the value given to the
            // matching ToXml call; these three must be kept in step when a default is changed.
            _woUseCostPrice = XmlToolkit.GetBoolAttribute(xmlEle, "woUseCostPrice", true);
            _woLaborOnly = XmlToolkit.GetBoolAttribute(xmlEle, "woLaborOnly", true);
            _woNonlaborPriceZero = XmlToolkit.GetBoolAttribute(xmlEle, "woNonlaborPriceZero", true);
            _woNoTax = XmlToolkit.GetBoolAttribute(xmlEle, "woNoTax", true);
            _poMaterialOnly = XmlToolkit.GetBoolAttribute(xmlEle, "poMaterialOnly", true);
            _allowCutOverlapping = XmlToolkit.GetBoolAttribute(xmlEle, "allowCutOverlapping", false);
            _progressiveAutoLayout = XmlToolkit.GetBoolAttribute(xmlEle, "progressiveAutoLayout", false);
            _estDirPriority = XmlToolkit.GetEnumAttribute(xmlEle, "estDirPriority", EstimateDirPriority.ResetNone);
            _prjExamAfterOpen = XmlToolkit.GetBoolAttribute(xmlEle, "prjExamAfterOpen", true);
            _prjExamBeforeSave = XmlToolkit.GetBoolAttribute(xmlEle, "prjExamBeforeSave", true);
            _estDirtyWarningPrint = XmlToolkit.GetBoolAttribute(xmlEle, "estDirtyWarningPrint", true);
            _estDirtyWarningSave = XmlToolkit.GetBoolAttribute(xmlEle, "estDirtyWarningSave", true);
            _addonUsageByParentBox = XmlToolkit.GetBoolAttribute(xmlEle, "addonUsageByParentBox", false);
            _capAddonByProdUsageWaste = XmlToolkit.GetBoolAttribute(xmlEle, "capAddonByProdUsageWaste", false);
            // The shared static default is used both as the fallback here and in ToXml below.
            _addonByProdUsageWasteCap = XmlProdToolkit.GetPrecisionDoubleAttribute(xmlEle, "addonByProdUsageWasteCap", _defAddonByProdUsageWasteCap);
            _currencySymbolAuto = XmlToolkit.GetBoolAttribute(xmlEle, "currencySymbolAuto", true);
            // The auto flag is read first because it decides whether the stored symbol is used at
            // all: when auto is on, the culture-derived values replace anything in the file.
            if (_currencySymbolAuto)
                InitCurrencySymbol();
            else {
                // Only in manual mode are the saved symbol and side read back from the attributes.
                _currencySymbol = XmlToolkit.GetAttribute(xmlEle, "currencySymbol");
                _currencySymbolOnLeft = XmlToolkit.GetBoolAttribute(xmlEle, "currencySymbolOnLeft", true);
            }
            _mirrorTilePattern = XmlToolkit.GetBoolAttribute(xmlEle, "mirrorTilePattern", false);
            _disabledResultError = XmlToolkit.GetEnumAttribute(xmlEle, "disabledResultError", ResultError.None);
            _isGroupingCuts = XmlToolkit.GetBoolAttribute(xmlEle, "isGroupingCuts", false);
        }

        public void ToXml(XmlElement xmlEle, IXmlContext cnt) {
            // Product types, predefined texts, tax entries and the worksheet dictionary are
            // written as child elements. The flags that follow are written as attributes on xmlEle
            // itself.
            XmlToolkit.ToChildElementLazy<ProductTypeExt>(xmlEle, cnt, "userProductTypes", _userProductTypes);
            XmlToolkit.ToChildElementDictString(xmlEle, cnt, "predefineTexts", _predefineTexts);
            XmlToolkit.ToChildElement(xmlEle, cnt, "taxDatas", _taxDatas, (XmlElement e, string n, TaxData v) => e.SetAttribute(n, v.ToString()));
            XmlToolkit.ToChildElementDict(xmlEle, cnt, "wsSeperateLabMat", _wsSeperateLabMat, (XmlElement e, string n, FepWorkSheetType v) => XmlToolkit.SetEnumAttribute(e, n, v), XmlToolkit.SetAttribute);
            XmlToolkit.SetAttribute(xmlEle, "woUseCostPrice", _woUseCostPrice, true);
            XmlToolkit.SetAttribute(xmlEle, "woLaborOnly", _woLaborOnly, true);
            XmlToolkit.SetAttribute(xmlEle, "woNonlaborPriceZero", _woNonlaborPriceZero, true);
            XmlToolkit.SetAttribute(xmlEle, "woNoTax", _woNoTax, true);
            XmlToolkit.SetAttribute(xmlEle, "poMaterialOnly", _poMaterialOnly, true);
            XmlToolkit.SetAttribute(xmlEle, "allowCutOverlapping", _allowCutOverlapping, false);
            XmlToolkit.SetAttribute(xmlEle, "progressiveAutoLayout", _progressiveAutoLayout, false);
            XmlToolkit.SetEnumAttribute(xmlEle, "estDirPriority", _estDirPriority, EstimateDirPriority.ResetNone);
            XmlToolkit.SetAttribute(xmlEle, "prjExamAfterOpen", _prjExamAfterOpen, true);
            XmlToolkit.SetAttribute(xmlEle, "prjExamBeforeSave", _prjExamBeforeSave, true);
            XmlToolkit.SetAttribute(xmlEle, "estDirtyWarningPrint", _estDirtyWarningPrint, true);
            XmlToolkit.SetAttribute(xmlEle, "estDirtyWarningSave", _estDirtyWarningSave, true);
            XmlToolkit.SetAttribute(xmlEle, "addonUsageByParentBox", _addonUsageByParentBox, false);
            XmlToolkit.SetAttribute(xmlEle, "capAddonByProdUsageWaste", _capAddonByProdUsageWaste, false);
            XmlProdToolkit.SetAttribute(xmlEle, "addonByProdUsageWasteCap", _addonByProdUsageWasteCap, _defAddonByProdUsageWasteCap);
            XmlToolkit.SetAttribute(xmlEle, "currencySymbolAuto", _currencySymbolAuto, true);
            // The explicit symbol and side are written only in manual mode, matching FromXml,
            // which reads them only in that mode.
            if (!_currencySymbolAuto) {
                XmlToolkit.SetAttribute(xmlEle, "currencySymbol", _currencySymbol);
                XmlToolkit.SetAttribute(xmlEle, "currencySymbolOnLeft", _currencySymbolOnLeft, true);
            }
            XmlToolkit.SetAttribute(xmlEle, "mirrorTilePattern", _mirrorTilePattern, false);
            XmlToolkit.SetEnumAttribute(xmlEle, "disabledResultError", _disabledResultError, ResultError.None);
            XmlToolkit.SetAttribute(xmlEle, "isGroupingCuts", _isGroupingCuts, false);
        }

        #endregion

        #region Protected Data...
        protected List<ProductTypeExt> _userProductTypes = new List<ProductTypeExt>();
        protected Dictionary<string, string> _predefineTexts = new Dictionary<string, string>();
        /// <summary>
        /// Separator between items in the multi-line text layout, used by both Split and Merge;
        /// changing it would stop already-stored predefined texts from splitting correctly.
        /// </summary>
        protected readonly string _textMultiLineSep = "|*|";
        protected List<TaxData> _taxDatas = new List<TaxData>();

        protected string _symbolPieces = "pcs";
        protected string _defPhaseName = "Default*";

        protected Dictionary<FepWorkSheetType, bool> _wsSeperateLabMat = new Dictionary<FepWorkSheetType, bool>();
        protected bool _woUseCostPrice = true;
        protected bool _woLaborOnly = true;
        protected bool _woNonlaborPriceZero = true;
        protected bool _woNoTax = true;
        protected bool _poMaterialOnly = true;

        protected bool _allowCutOverlapping = false;
        protected bool _progressiveAutoLayout = false;

        protected EstimateDirPriority _estDirPriority = EstimateDirPriority.ResetNone;

        protected bool _prjExamAfterOpen = true;
        protected bool _prjExamBeforeSave = true;

        protected bool _estDirtyWarningPrint = true;
        protected bool _estDirtyWarningSave = true;

        protected bool _addonUsageByParentBox = false;
        protected bool _capAddonByProdUsageWaste = false;
        /// <summary>
        /// Shared by every instance as the initial cap and as the XML fallback.
        /// </summary>
        protected static readonly PrecisionDouble _defAddonByProdUsageWasteCap = new PrecisionDouble(0.2, 2);
        protected PrecisionDouble _addonByProdUsageWasteCap = _defAddonByProdUsageWasteCap;

        protected bool _currencySymbolAuto = true;
        /// <summary>
        /// Starts empty; the constructor fills it from the culture.
        /// </summary>
        protected string _currencySymbol = string.Empty;
        protected bool _currencySymbolOnLeft = true;

        protected bool _mirrorTilePattern = false;

        protected ResultError _disabledResultError = ResultError.None;

        protected bool _isGroupingCuts = false;
        #endregion
    }//end of FepGeneralSetting
}//end of Gartatec.Fep.FepModel
