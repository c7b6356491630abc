/*
 * Holds the print options for diagrams and cut sheets on top of the shared PrintSetting, stores
 * them as XML attributes, and adds print-scale notes to page footers once a document is laid out.
 * Most setters normalize or compare the new value, skip it when unchanged, and otherwise raise the
 * print-setting-changed notification, so listeners hear only about real changes. FromXml writes
 * the fields directly, bypassing those setters, so loading raises no notifications and skips their
 * normalization. The two blue-scale strings are plain text shown in footers and are not derived
 * from the numeric scales here.
 */
using System;
using System.Text;
using System.Xml;
using Gartatec.Xmlable;
using Gartatec.Print;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.FepPrint
{
    [Xmlable("FepPrintSetting", IsUnique = false, OnlyRefByOwner = true)]
    public class FepPrintSetting : PrintSetting, IFepPrintSetting
    {
        /// <summary>
        /// Field initializers are the defaults for a new setting. FromXml uses the same values as
        /// fallbacks for missing attributes, except fitPageCount, whose fallback is the current
        /// field value, and cutSheetZoomScaleType, whose fallback is the integer 0.
        /// </summary>
        private double _diagramZoom = 0.6;
        private double _diagramBlueScale = 48;
        private string _diagramBlueScaleString = string.Empty;
        private DiagramZoomScaleType _diagramZoomScaleType = DiagramZoomScaleType.AutoFit;
        private int _fitPageCount = 1;        
        private bool _diagramFitIgnoreImage = true;
        private bool _diagramPrintCurrentView = false;
        private bool _diagramIgnoreMargin = false;     
        private UnfoldLegendOption _unfoldLegendOption = UnfoldLegendOption.None;

        private double _cutSheetZoom = 0.6;
        private double _cutSheetBlueScale = 48;
        private string _cutSheetBlueScaleString = string.Empty;
        private CutSheetZoomScaleType _cutSheetZoomScaleType = CutSheetZoomScaleType.ByZoom;

        public double DiagramZoom
        {
            get { return _diagramZoom; }
            set
            {
                // Negative input is made positive first, so -0.5 stores 0.5. A value within the
                // GeoMath tolerance of the stored zoom counts as unchanged and raises nothing.
                value = Math.Abs(value);
                if (GeoMath.AreGeoEqual(_diagramZoom, value)) return;
                _diagramZoom = value;
                OnPrintSettingChanged();
            }
        }       
        public double DiagramBlueScale
        {
            get { return _diagramBlueScale; }
            set
            {
                value = Math.Abs(value);
                // Zero, within tolerance, is ignored rather than stored, so the scale keeps its
                // last nonzero value: 48 set to 0 stays 48, with no notification.
                if (GeoMath.AreGeoEqual(_diagramBlueScale, value) || GeoMath.AreGeoEqual(value,0)) return;
                _diagramBlueScale = value;
                OnPrintSettingChanged();
            }
        }
        /// <summary>
        /// Unlike the numeric options, assigning this text raises no change notification.
        /// </summary>
        public string DiagramBlueScaleString
        {
            get { return _diagramBlueScaleString; }
            set { _diagramBlueScaleString = value; }
        }
        public DiagramZoomScaleType DiagramZoomScaleType
        {
            get { return _diagramZoomScaleType; }
            set
            {
                if (_diagramZoomScaleType == value) return;
                _diagramZoomScaleType = value;
                OnPrintSettingChanged();
            }
        }
        public int FitPageCount
        {
            get { return _fitPageCount; }
            set
            {
                // No range check is made here; any int, including zero or a negative value, is
                // stored.
                if (_fitPageCount == value) return;
                _fitPageCount = value;
                OnPrintSettingChanged();
            }
        }               
        public bool DiagramFitIgnoreImage
        {
            get { return _diagramFitIgnoreImage; }
            set
            {
                if (_diagramFitIgnoreImage == value) return;
                _diagramFitIgnoreImage = value;
                OnPrintSettingChanged();
            }
        }       
        public bool DiagramPrintCurrentView
        {
            get { return _diagramPrintCurrentView; }
            set
            {
                if (_diagramPrintCurrentView == value) return;
                _diagramPrintCurrentView = value;
                OnPrintSettingChanged();
            }
        }                     
        public bool DiagramIgnoreMargin
        {
            get { return _diagramIgnoreMargin; }
            set
            {
                if (_diagramIgnoreMargin == value) return;
                _diagramIgnoreMargin = value;
                OnPrintSettingChanged();
            }
        }
        public UnfoldLegendOption UnfoldLegendOption
        {
            get { return _unfoldLegendOption; }
            set
            {
                if (_unfoldLegendOption == value) return;
                _unfoldLegendOption = value;
                OnPrintSettingChanged();
            }
        }        

        public double CutSheetZoom
        {
            get { return _cutSheetZoom; }
            set
            {
                value = Math.Abs(value);
                if (GeoMath.AreGeoEqual(_cutSheetZoom, value)) return;
                _cutSheetZoom = value;
                OnPrintSettingChanged();
            }
        }
        public double CutSheetBlueScale
        {
            get { return _cutSheetBlueScale; }
            set
            {
                // Normalized and compared like DiagramBlueScale, but without its zero guard, so 0
                // is stored here.
                value = Math.Abs(value);
                if (GeoMath.AreGeoEqual(_cutSheetBlueScale, value)) return;
                _cutSheetBlueScale = value;
                OnPrintSettingChanged();
            }
        }
        public string CutSheetBlueScaleString
        {
            get { return _cutSheetBlueScaleString; }
            set { _cutSheetBlueScaleString = value; }
        }
        public CutSheetZoomScaleType CutSheetZoomScaleType
        {
            get { return _cutSheetZoomScaleType; }
            set
            {
                if (_cutSheetZoomScaleType == value) return;
                _cutSheetZoomScaleType = value;
                OnPrintSettingChanged();
            }
        }

        private bool _subtotalGroup;
        /// <summary>
        /// These four subtotal and sales-tax options compare with ==, which for the names is
        /// ordinal string equality, and raise a change only on a real difference.
        /// </summary>
        public bool SubtotalGroup { get { return _subtotalGroup; } set { if (_subtotalGroup == value) return; _subtotalGroup = value; OnPrintSettingChanged(); } }
        private string _subtotalName;
        public string SubtotalName { get { return _subtotalName; } set { if (_subtotalName == value) return; _subtotalName = value; OnPrintSettingChanged(); } }
        private bool _salesTaxGroup;
        public bool SalesTaxGroup { get { return _salesTaxGroup; } set { if (_salesTaxGroup == value) return; _salesTaxGroup = value; OnPrintSettingChanged(); } }
        private string _salesTaxName;
        public string SalesTaxName { get { return _salesTaxName; } set { if (_salesTaxName == value) return; _salesTaxName = value; OnPrintSettingChanged(); } }

        /// <summary>
        /// Calls the base first so the shared settings load before these; each getter's second
        /// argument is the fallback used when its attribute is absent.
        /// </summary>
        public override void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.FromXml(xmlEle, cnt);
            _diagramZoom = xmlEle.GetDoubleAttribute("diagramZoom", .6);
            _diagramBlueScale = xmlEle.GetDoubleAttribute("diagramBlueScale", 48);
            // XmlElement.GetAttribute returns an empty string, not null, for a missing attribute,
            // so the scale strings and names read back as empty.
            _diagramBlueScaleString = xmlEle.GetAttribute("diagramBlueScaleString");
            // The integer is cast straight to the enum without checking that it names a defined
            // member.
            _diagramZoomScaleType = (DiagramZoomScaleType)xmlEle.GetInt32Attribute("diagramZoomScaleType", (int)DiagramZoomScaleType.AutoFit);
            _fitPageCount = xmlEle.GetInt32Attribute("fitPageCount", _fitPageCount);
            _diagramFitIgnoreImage = xmlEle.GetBoolAttribute("diagramFitIgnoreImage", true);
            _diagramPrintCurrentView = xmlEle.GetBoolAttribute("diagramPrintCurrentView", false);
            _diagramIgnoreMargin = xmlEle.GetBoolAttribute("diagramIgnoreMargin", false);           
            _unfoldLegendOption = xmlEle.GetEnumAttribute<UnfoldLegendOption>("unfoldLegendOption", UnfoldLegendOption.None);

            _cutSheetZoom = xmlEle.GetDoubleAttribute("cutSheetZoom", .6);
            _cutSheetBlueScale = xmlEle.GetDoubleAttribute("cutSheetBlueScale", 48);
            _cutSheetBlueScaleString = xmlEle.GetAttribute("cutSheetBlueScaleString");
            _cutSheetZoomScaleType = (CutSheetZoomScaleType)xmlEle.GetInt32Attribute("cutSheetZoomScaleType", 0);
            _subtotalGroup = xmlEle.GetBoolAttribute("subtotalGroup", false);
            _subtotalName = xmlEle.GetAttribute("subtotalName");
            _salesTaxGroup = xmlEle.GetBoolAttribute("salesTaxGroup", false);
            _salesTaxName = xmlEle.GetAttribute("salesTaxName");
        }
        /// <summary>
        /// Writes the same attribute names FromXml reads; for the booleans and the legend option,
        /// the extra argument is the same default FromXml falls back to.
        /// </summary>
        public override void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.ToXml(xmlEle, cnt);
            xmlEle.SetAttribute("diagramZoom", _diagramZoom);
            xmlEle.SetAttribute("diagramBlueScale", _diagramBlueScale);
            xmlEle.SetAttribute("diagramBlueScaleString", _diagramBlueScaleString);
            xmlEle.SetAttribute("diagramZoomScaleType", (int)_diagramZoomScaleType);
            xmlEle.SetAttribute("fitPageCount", _fitPageCount);
            xmlEle.SetAttribute("diagramFitIgnoreImage", _diagramFitIgnoreImage, true);
            xmlEle.SetAttribute("diagramPrintCurrentView", _diagramPrintCurrentView, false);
            xmlEle.SetAttribute("diagramIgnoreMargin", _diagramIgnoreMargin, false);
            xmlEle.SetEnumAttribute("unfoldLegendOption", _unfoldLegendOption, UnfoldLegendOption.None);           

            xmlEle.SetAttribute("cutSheetZoom", _cutSheetZoom);            
            xmlEle.SetAttribute("cutSheetBlueScale", _cutSheetBlueScale);
            xmlEle.SetAttribute("cutSheetBlueScaleString", _cutSheetBlueScaleString);
            xmlEle.SetAttribute("cutSheetZoomScaleType", (int)_cutSheetZoomScaleType);
            xmlEle.SetAttribute("subtotalGroup", _subtotalGroup, false);
            xmlEle.SetAttribute("subtotalName", _subtotalName);
            xmlEle.SetAttribute("salesTaxGroup", _salesTaxGroup, false);
            xmlEle.SetAttribute("salesTaxName", _salesTaxName);
        }
        public override void OnDocumentLayouted(PrintDocument pd)
        {
            base.OnDocumentLayouted(pd);

            // No footer is touched unless at least one of the two zoom modes is ByPrintScale.
            if(this.DiagramZoomScaleType!=DiagramZoomScaleType.ByPrintScale 
                && this.CutSheetZoomScaleType!=CutSheetZoomScaleType.ByPrintScale) return;

            // Labels come from the document's string table with null as the fallback; a null label
            // concatenates as empty, leaving just "=" and the scale string.
            string diagramStr = pd.GetString("DiagramScale", null);
            string cutSheetScale = pd.GetString("CutSheetScale", null);
            foreach (PrintPage pp in pd.Children)
            {
                if (pp == null) continue;
                string footer = string.Empty;
                // Each page is checked on its own, so a page with only a diagram gets only the
                // diagram note.
                if (this.DiagramZoomScaleType == DiagramZoomScaleType.ByPrintScale && pp.ContainsChild<PrintDiagram>())
                    footer += diagramStr + "=" + this.DiagramBlueScaleString;
                if (this.CutSheetZoomScaleType == CutSheetZoomScaleType.ByPrintScale && pp.ContainsChild<PrintRollCut>())
                {
                    // With labels D and C and scale strings S1 and S2, a page holding both gets
                    // "D=S1 C=S2".
                    if (footer.Length != 0) footer += " ";
                    footer += cutSheetScale + "=" + this.CutSheetBlueScaleString;
                }
                // The note goes in front of any existing footer, followed by a space. A page with
                // neither content still gets a leading space, and running this again would prepend
                // the notes a second time.
                pp.Footer = footer + " " + pp.Footer;
            }
        }
    }
}
