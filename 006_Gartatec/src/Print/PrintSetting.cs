/*
 * Abstract base for print settings: culture name, page merging, page title visibility and options,
 * plus preferences for the printer, orientation and page size. CultrueName, MergePagesIfPossible
 * and ShowPageTitle raise PrintSettingChanged through an event handler manager, and only when the
 * value really changes; the Prefer properties raise nothing. FromXml assigns backing fields
 * directly, so loading raises no change events; NotifyPrintSettingChanged lets a caller raise one
 * afterwards. ToXml writes each nullable preference only when it has a value, and FromXml reads a
 * missing one back as null.
 */
using System;
using System.Dynamic;

using Gartatec.Xmlable;

namespace Gartatec.Print
{
    public abstract class PrintSetting : IPrintSetting, IXmlable
    {
        protected PrintSetting() { }

        public string CultrueName
        {
            get { return _cultureName; }
            set
            {
                // Assigning the same value returns early, so listeners are not told about changes
                // that did not happen.
                if (_cultureName == value)
                    return;

                _cultureName = value;
                OnPrintSettingChanged();
            }
        }
        private string _cultureName = string.Empty;

        public bool MergePagesIfPossible
        {
            get { return _mergePagesIfPossible; }
            set
            {
                if (_mergePagesIfPossible == value)
                    return;

                _mergePagesIfPossible = value;
                OnPrintSettingChanged();
            }
        }
        private bool _mergePagesIfPossible = false;

        public bool ShowPageTitle
        {
            get { return _showPageTitle; }
            set
            {
                if (_showPageTitle == value)
                    return;

                _showPageTitle = value;
                OnPrintSettingChanged();
            }
        }
        private bool _showPageTitle = true;

        public PrintOptions Options
        {
            // Read-only reference; FromXml copies loaded values into this instance rather than
            // replacing it, so references taken earlier stay current.
            get { return _options; }
        }
        private PrintOptions _options = new PrintOptions();

        /// <summary>
        /// An override that does not call the base skips event delivery.
        /// </summary>
        protected virtual void OnPrintSettingChanged()
        {
            _PrintSettingChangedMgr.DeliverEvent(this, EventArgs.Empty);
        }

        /// <summary>
        /// Public way to raise the event, for example after FromXml, which assigns fields without
        /// raising it.
        /// </summary>
        public void NotifyPrintSettingChanged()
        {
            OnPrintSettingChanged();
        }

        /// <summary>
        /// 当打印参数设置改变时触发
        /// </summary>
        public event EventHandler PrintSettingChanged
        {
            // Subscriptions are kept by the manager from EventHandlerMgr.Create instead of a
            // delegate field, and OnPrintSettingChanged delivers the event through that same
            // manager.
            add { _PrintSettingChangedMgr.AddHandler(value); }
            remove { _PrintSettingChangedMgr.RemoveHandler(value); }
        }
        private IEventHandlerMgr _PrintSettingChangedMgr = EventHandlerMgr.Create();


        /// <summary>
        /// Empty hook for subclasses; the base does nothing.
        /// </summary>
        public virtual void OnDocumentLayouted(PrintDocument pd)
        {
        }

        #region RDLC参数


        public string PreferPrinter
        {
            get { return _preferPrinter; }
            // The Prefer setters store values without raising PrintSettingChanged.
            set { _preferPrinter = value; }
        }
        private string _preferPrinter;


        /// <summary>
        /// 在Portrait与Landscape之间优先选择的，如果设置为null则自动检测
        /// </summary>
        public bool? PreferLandscape
        {
            get { return _preferLandscape; }
            set { _preferLandscape = value; }
        }
        private bool? _preferLandscape;

        /// <summary>
        /// 纸张大小，如果设置为null则自动检测
        /// </summary>
        public PrintPapeSize? PreferPageSize
        {
            get { return _preferPageSize; }
            set { _preferPageSize = value; }
        }
        private PrintPapeSize? _preferPageSize;

        /// <summary>
        /// 页面宽度，毫米为单位
        /// 如果设置为null则自动检测
        /// </summary>
        public double? PreferPageWidth
        {
            get { return _preferPageWidth; }
            set { _preferPageWidth = value; }
        }
        private double? _preferPageWidth;

        /// <summary>
        /// 页面高度，毫米为单位
        /// 如果设置为null则自动检测
        /// </summary>
        public double? PreferPageHeight
        {
            get { return _preferPageHeight; }
            set { _preferPageHeight = value; }
        }
        private double? _preferPageHeight;

        #endregion


        public virtual void FromXml(System.Xml.XmlElement xmlEle, IXmlContext cnt)
        {
            // Fields are assigned directly here, not through the properties, so loading raises no
            // change events.
            _cultureName = XmlToolkit.GetAttribute(xmlEle, "cultureName");
            _mergePagesIfPossible = XmlToolkit.GetBoolAttribute(xmlEle, "MergePagesIfPossible", false);
            _showPageTitle = XmlToolkit.GetBoolAttribute(xmlEle, "showPageTitle", true);
            _options.CopyFrom(XmlToolkit.FromChildElement(xmlEle, cnt, "Options") as PrintOptions);

            _preferPrinter = XmlToolkit.GetAttribute(xmlEle, "preferPrinter");
            _preferLandscape = XmlToolkit.GetAttributeAsBool(xmlEle, "preferLandscape");
            // A missing or empty page size becomes null; any other text is converted with
            // PrintPapeSizeFromString.
            string str = XmlToolkit.GetAttribute(xmlEle, "preferPageSize");
            if (string.IsNullOrEmpty(str))
                _preferPageSize = null;
            else
                _preferPageSize = PrintObj.PrintPapeSizeFromString(str);
            _preferPageWidth = XmlToolkit.GetAttributeAsDouble(xmlEle, "preferPageWidth");
            _preferPageHeight = XmlToolkit.GetAttributeAsDouble(xmlEle, "preferPageHeight");
        }

        public virtual void ToXml(System.Xml.XmlElement xmlEle, IXmlContext cnt)
        {
            XmlToolkit.SetAttribute(xmlEle, "cultureName", _cultureName);
            // Attribute names differ in case ("MergePagesIfPossible" against "showPageTitle") and
            // must match FromXml exactly, or values in existing XML are no longer read.
            XmlToolkit.SetAttribute(xmlEle, "MergePagesIfPossible", _mergePagesIfPossible, false);
            XmlToolkit.SetAttribute(xmlEle, "showPageTitle", _showPageTitle, true);
            XmlToolkit.ToChildElement(xmlEle, cnt, "Options", _options);

            XmlToolkit.SetAttribute(xmlEle, "preferPrinter", _preferPrinter);
            // A preference is written only when it has a value, so an unset one stays unset after
            // a round trip through FromXml.
            if (_preferLandscape != null)
                XmlToolkit.SetAttribute(xmlEle, "preferLandscape", _preferLandscape.Value);
            if (_preferPageSize != null)
                XmlToolkit.SetAttribute(xmlEle, "preferPageSize", PrintObj.PrintPapeSizeToString(_preferPageSize.Value));
            if (_preferPageWidth != null)
                XmlToolkit.SetAttribute(xmlEle, "preferPageWidth", _preferPageWidth.Value);
            if (_preferPageHeight != null)
                XmlToolkit.SetAttribute(xmlEle, "preferPageHeight", _preferPageHeight.Value);
        }



    }
}
