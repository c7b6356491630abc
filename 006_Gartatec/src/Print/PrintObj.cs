/*
 * Defines the abstract base of the print tree. Each node holds margins, alignment, row and column
 * sizing, visibility, a data context it can inherit from ancestors, and a dictionary of named
 * binding strings. ProcessTemplate runs from the top down. A node applies its bindings by
 * reflection, expands each child whose Condition holds into one or more copies driven by its
 * ItemsSource binding, recurses into them, and prunes merged, empty or collapsed children. Layout
 * helpers place ActualRect inside BoundingRect by margin and alignment, and Draw walks the visible
 * tree. Node state round-trips through XML attributes, and any attribute whose name contains
 * Binding is stored verbatim as a binding.
 */
using Gartatec.Xmlable;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Xml;

namespace Gartatec.Print
{
    public abstract class PrintObj : IXmlable
    {
        #region Fields and Constructors
        /// <summary>
        /// Assigned only through the Parent setter, which checks the tree rules. The copy
        /// constructor does not copy it, so a copy starts without a parent.
        /// </summary>
        private PrintObj _parent;
        /// <summary>
        /// Own data context. While it is null, the DataContext getter falls back to the nearest
        /// ancestor that has one.
        /// </summary>
        private object _dataContext;
        private System.Collections.IEnumerable _itemsSource;
        private Visibility _visibility;
        private bool _isContent = false;
        /// <summary>
        /// Set by ProcessBinding when a plain value binding is applied. Together with _isContent,
        /// IsContentBinded reads it to decide whether a RemoveIfContentEmpty node survives.
        /// </summary>
        private bool _isDataBinded = false;
        private bool _removeIfContentEmpty = false;
        private bool _removeSiblings = false;
        /// <summary>
        /// NCalc expression checked by IsConditioned during template processing. A null or blank
        /// condition counts as true.
        /// </summary>
        private string _condition;
        /// <summary>
        /// These readonly objects are never replaced. Their setters and FromXml pass new values to
        /// Set on the existing instances, so a reference taken from a getter keeps pointing at this
        /// node's own object.
        /// </summary>
        private readonly BorderPrt _margin = new BorderPrt();
        private readonly RectPrt _boundingRect = new RectPrt();
        private readonly RectPrt _actualRect = new RectPrt();
        private HoriAlignment _horiAlign = HoriAlignment.Center;
        private VertAlignment _vertAlign = VertAlignment.Center;
        private readonly PrintColumnWidth _colWidth = new PrintColumnWidth();
        private readonly PrintRowHeight _rowHeight = new PrintRowHeight();
        /// <summary>
        /// Keys are a property name plus "Binding", optionally followed by a 0 or 1 order digit,
        /// for example "TextBinding" or "TextBinding1". Values are binding expressions for the
        /// document's TemplateEngine.
        /// </summary>
        private Dictionary<string, string> _bindings;

        public PrintObj()
        {
            this._bindings = new Dictionary<string, string>();
        }

        /// <summary>
        /// Copies all node state except the parent. The rect, margin and size objects are filled
        /// through Set on this node's own fields. ItemsSource is shared by reference, and
        /// DataContext copies the source's effective (possibly inherited) context.
        /// </summary>
        protected PrintObj(PrintObj rhs)
        {
            this._dataContext = rhs.DataContext;
            this._itemsSource = rhs._itemsSource;
            this._visibility = rhs._visibility;
            this._isContent = rhs._isContent;
            this._isDataBinded = rhs._isDataBinded;
            this._removeIfContentEmpty = rhs._removeIfContentEmpty;
            this._removeSiblings = rhs._removeSiblings;
            _condition = rhs._condition;
            this._margin.Set(rhs._margin);
            this._boundingRect.Set(rhs._boundingRect);
            this._actualRect.Set(rhs._actualRect);
            this._horiAlign = rhs._horiAlign;
            this._vertAlign = rhs._vertAlign;
            this._colWidth.Set(rhs._colWidth);
            this._rowHeight.Set(rhs._rowHeight);
            // A separate dictionary, so later SetBinding or Clear calls on either node do not
            // touch the other.
            this._bindings = new Dictionary<string, string>(rhs._bindings);
        }

        public virtual object DataContext
        {
            get
            {
                // An explicit context wins. Otherwise the loop asks each ancestor's DataContext,
                // and since that getter recurses too, the first non-null context up the chain is
                // returned, or null at the root.
                if (_dataContext != null)
                    return _dataContext;

                for (PrintObj po = Parent; po != null; po = po.Parent)
                {
                    if (po.DataContext != null)
                        return po.DataContext;
                }
                return null;
            }
            set
            {
                _dataContext = value;
            }
        }

        public System.Collections.IEnumerable ItemsSource
        {
            get { return _itemsSource; }
            set { _itemsSource = value; }
        }

        public Visibility Visibility
        {
            get { return _visibility; }
            set { _visibility = value; }
        }

        public bool IsContent
        {
            get { return _isContent; }
            set { _isContent = value; }
        }

        public virtual bool IsDataBinded
        {
            get { return _isDataBinded; }
            set { _isDataBinded = value; }
        }

        public bool RemoveIfContentEmpty
        {
            get { return _removeIfContentEmpty; }
            set { _removeIfContentEmpty = value; }
        }

        public bool RemoveSiblings
        {
            get { return _removeSiblings; }
            set { _removeSiblings = value; }
        }

        public string Condition
        {
            get { return _condition; }
            set { _condition = value; }
        }

        public BorderPrt Margin
        {
            get { return _margin; }
            // Values are copied into the existing BorderPrt through Set instead of replacing the
            // field.
            set { _margin.Set(value); }
        }

        public double MarginLeft
        {
            get { return _margin.LeftSide; }
            set { _margin.LeftSide = value; }
        }
        public double MarginRight
        {
            get { return _margin.RightSide; }
            set { _margin.RightSide = value; }
        }
        public double MarginTop
        {
            get { return _margin.TopSide; }
            set { _margin.TopSide = value; }
        }
        public double MarginBottom
        {
            get { return _margin.BottomSide; }
            set { _margin.BottomSide = value; }
        }

        public RectPrt ActualRect
        {
            get { return _actualRect; }
            set { _actualRect.Set(value); }
        }

        public RectPrt BoundingRect
        {
            get { return _boundingRect; }
            set { _boundingRect.Set(value); }
        }

        public HoriAlignment HoriAlignment
        {
            get { return _horiAlign; }
            set { _horiAlign = value; }
        }

        public VertAlignment VertAlignment
        {
            get { return _vertAlign; }
            set { _vertAlign = value; }
        }

        public PrintColumnWidth ColumnWidthValue
        {
            get { return _colWidth; }
            set { _colWidth.Set(value); }
        }

        public string ColumnWidth
        {
            get { return _colWidth.ToString(); }
            // Parsing goes through PrintColumnWidth.FromString. This is also the path a string
            // value from a "ColumnWidthBinding" takes when ProcessBinding sets this property by
            // reflection.
            set { _colWidth.Set(PrintColumnWidth.FromString(value)); }
        }

        public PrintRowHeight RowHeightValue
        {
            get { return _rowHeight; }
            set { _rowHeight.Set(value); }
        }

        public string RowHeight
        {
            get { return _rowHeight.ToString(); }
            set { _rowHeight.Set(PrintRowHeight.FromString(value)); }
        }

        /// <summary>
        /// May carry a minimum item count after '!', for example "Rows!5". ProcessItemsSource
        /// splits it apart.
        /// </summary>
        public string ItemsSourceBinding
        {
            get
            {
                return GetBinding("ItemsSourceBinding");
            }
            set
            {
                SetBinding("ItemsSourceBinding", value);
            }
        }

        public string ColumnWidthBinding
        {
            get
            {
                return GetBinding("ColumnWidthBinding");
            }
            set
            {
                SetBinding("ColumnWidthBinding", value);
            }
        }

        public string RowHeightBinding
        {
            get
            {
                return GetBinding("RowHeightBinding");
            }
            set
            {
                SetBinding("RowHeightBinding", value);
            }
        }

        /// <summary>
        /// Returns null for an empty name or a missing key.
        /// </summary>
        protected string GetBinding(string bindingName)
        {
            if (string.IsNullOrEmpty(bindingName))
                return null;
            string bi;
            _bindings.TryGetValue(bindingName, out bi);
            return bi;
        }
        /// <summary>
        /// An empty or null expression removes the entry, so an empty binding never stays in the
        /// dictionary. ProcessItemsSource relies on this when it clears ItemsSourceBinding.
        /// </summary>
        protected void SetBinding(string bindingName, string bindingInput)
        {
            if (string.IsNullOrEmpty(bindingName))
                return;
            if (!string.IsNullOrEmpty(bindingInput))
                _bindings[bindingName] = bindingInput;
            else
                _bindings.Remove(bindingName);
        }

        public virtual PrintObj Parent
        {
            get
            {
                return _parent;
            }
            set
            {
                _parent = value;
                CheckPrintTreeRules();
            }
        }

        /// <summary>
        /// Enforces three rules. A PrintDocument must stay the root. A PrintPage must sit directly
        /// under a PrintDocument. Under a PrintDocument, only pages or one of that document's four
        /// border objects are allowed.
        /// </summary>
        private void CheckPrintTreeRules()
        {
            if (_parent == null)
                return;
            if (this is PrintDocument)
                throw new PrintException("PrintDocument should be root.");
            if (this is PrintPage && !(_parent is PrintDocument))
                throw new PrintException("PrintPage should be child of PrintDocument.");
            if (_parent is PrintDocument)
            {
                PrintDocument pd = _parent as PrintDocument;
                // Border objects pass only if the document's border property already references
                // this object. The border must therefore be assigned on the document before its
                // Parent is set.
                if (!(this is PrintPage) && pd.TopBorder != this && pd.BottomBorder != this && pd.LeftBorder != this && pd.RightBorder != this)
                {
                    throw new PrintException("Only PrintPage can be child of PrintDocument.");
                }
            }
        }

        public PrintDocument Document
        {
            get
            {
                return this.GetParent<PrintDocument>();
            }
        }

        /// <summary>
        /// The search starts at this node itself, so on a PrintDocument, Document returns the
        /// document itself. The result is null when no such ancestor exists.
        /// </summary>
        public T GetParent<T>() where T : PrintContainer
        {
            for (PrintObj po = this; po != null; po = po.Parent)
            {
                T to = po as T;
                if (to != null)
                    return to;
            }
            return null;
        }
        #endregion

        #region Tree & Layout
        public abstract PrintObj Clone(bool withChildren);
        public abstract IList<PrintObj> Children { get; }
        /// <summary>
        /// The base returns a default SizePrt. GetPreferedLayoutSize treats its empty dimensions as
        /// zero.
        /// </summary>
        public virtual SizePrt GetPreferedSize(IPrintSetting ps, IPrintView pv) { return new SizePrt(); }

        /*包含Margin大小*/
        public virtual SizePrt GetPreferedLayoutSize(IPrintSetting ps, IPrintView pv)
        {
            SizePrt sz = this.GetPreferedSize(ps, pv);
            // An empty dimension stays 0 and gains no margin. A preferred width of 100 with left
            // and right margins of 5 gives 110.
            double width = sz.IsWidthEmpty ? 0 : sz.Width + this.Margin.HorizontalSum;
            double height = sz.IsHeightEmpty ? 0 : sz.Height + this.Margin.VerticalSum;
            return new SizePrt(width, height);
        }

        public virtual void SetActualWidthByMargin()
        {
            // With width 100 and margins 10 and 20, the content starts 10 in and is 70 wide.
            double newWidth = BoundingRect.Width - Margin.HorizontalSum;
            if (PrtMath.AreGreaterOrEqual(newWidth, 0))
                ActualRect.SetLeftWidth(BoundingRect.Left + Margin.LeftSide, newWidth);
            else
                ActualRect.SetLeftWidth(BoundingRect.Left + BoundingRect.Width * Margin.LeftSide / Margin.HorizontalSum, 0);
        }
        public virtual void SetActualHeightByMargin()
        {
            double newHeight = BoundingRect.Height - Margin.VerticalSum;
            if (PrtMath.AreGreaterOrEqual(newHeight, 0))
                ActualRect.SetTopHeight(BoundingRect.Top + Margin.TopSide, newHeight);
            else
                ActualRect.SetTopHeight(BoundingRect.Top + BoundingRect.Height * Margin.TopSide / Margin.VerticalSum, 0);
        }
        /// <summary>
        /// Assumes ActualRect already has its final width and only moves its left edge within
        /// BoundingRect. If there is no spare space, the rect is stretched to the full bounding
        /// width.
        /// </summary>
        public virtual void PositionActualRectHori()
        {
            double leftSpace = BoundingRect.Width - ActualRect.Width;
            if (!PrtMath.IsPositive(leftSpace))
            {
                ActualRect.SetLeftWidth(BoundingRect.Left, BoundingRect.Width);
                return;
            }
            switch (HoriAlignment)
            {
                case HoriAlignment.Left:
                    // Full margins are applied only when the spare width covers both sides.
                    // Otherwise the left margin gets its proportional share of the spare space:
                    // with spare 20 and margins 10 and 30, the left moves 10/40*20 = 5.
                    if (PrtMath.AreGreaterOrEqual(leftSpace, Margin.HorizontalSum))
                        ActualRect.SetLeftWidth(BoundingRect.Left + Margin.LeftSide, ActualRect.Width);
                    else
                        ActualRect.SetLeftWidth(BoundingRect.Left + Margin.LeftSide / Margin.HorizontalSum * leftSpace, ActualRect.Width);
                    return;
                case HoriAlignment.Right:
                    // Mirrors the Left case from the right edge, with the right margin taking the
                    // proportional share when space is short.
                    if (PrtMath.AreGreaterOrEqual(leftSpace, Margin.HorizontalSum))
                        ActualRect.SetLeftWidth(BoundingRect.Right - Margin.RightSide - ActualRect.Width, ActualRect.Width);
                    else
                        ActualRect.SetLeftWidth(BoundingRect.Right - Margin.RightSide / Margin.HorizontalSum * leftSpace - ActualRect.Width, ActualRect.Width);
                    return;
                default:
                    // Centering (also the fallback for any other value) splits what remains after
                    // both margins equally. Width 100, actual 50 and margins 10 and 10 give extL
                    // 30, so the left is 10+15 = 25 in. If the margins do not fit, it places the
                    // rect as the Left case does.
                    double extL = leftSpace - Margin.HorizontalSum;
                    if (PrtMath.AreGreaterOrEqual(extL, 0))
                        ActualRect.SetLeftWidth(BoundingRect.Left + Margin.LeftSide + extL / 2, ActualRect.Width);
                    else
                        ActualRect.SetLeftWidth(BoundingRect.Left + Margin.LeftSide / Margin.HorizontalSum * leftSpace, ActualRect.Width);
                    return;
            }
        }
        /*这里调整了Top位置，假设ActualRect已经完成了在BoundingRect中了正确纵向的配置*/
        public virtual void PositionActualRectVert()
        {
            // Same scheme as PositionActualRectHori, applied to Top and Height with VertAlignment
            // and the vertical margins.
            double leftSpace = BoundingRect.Height - ActualRect.Height;
            if (!PrtMath.IsPositive(leftSpace))
            {
                ActualRect.SetTopHeight(BoundingRect.Top, BoundingRect.Height);
                return;
            }
            switch (VertAlignment)
            {
                case VertAlignment.Top:
                    if (PrtMath.AreGreaterOrEqual(leftSpace, Margin.VerticalSum))
                        ActualRect.SetTopHeight(BoundingRect.Top + Margin.TopSide, ActualRect.Height);
                    else
                        ActualRect.SetTopHeight(BoundingRect.Top + Margin.TopSide / Margin.VerticalSum * leftSpace, ActualRect.Height);
                    return;
                case VertAlignment.Bottom:
                    if (PrtMath.AreGreaterOrEqual(leftSpace, Margin.VerticalSum))
                        ActualRect.SetTopHeight(BoundingRect.Bottom - Margin.BottomSide - ActualRect.Height, ActualRect.Height);
                    else
                        ActualRect.SetTopHeight(BoundingRect.Bottom - Margin.BottomSide / Margin.VerticalSum * leftSpace - ActualRect.Height, ActualRect.Height);
                    return;
                default:
                    double extL = leftSpace - Margin.VerticalSum;
                    if (PrtMath.AreGreaterOrEqual(extL, 0))
                        ActualRect.SetTopHeight(BoundingRect.Top + Margin.TopSide + extL / 2, ActualRect.Height);
                    else
                        ActualRect.SetTopHeight(BoundingRect.Top + Margin.TopSide / Margin.VerticalSum * leftSpace, ActualRect.Height);
                    return;
            }
        }
        /// <summary>
        /// Generation and the three layout passes are left entirely to subclasses.
        /// </summary>
        public abstract void GenerateChildren(IPrintSetting ps, IPrintView pv);
        public abstract void LayoutWidth(IPrintSetting ps, IPrintView pv);
        public abstract void LayoutHeight(IPrintSetting ps, IPrintView pv);
        public abstract void LayoutActual(IPrintSetting ps, IPrintView pv);

        /// <summary>
        /// Pixel heights are returned as stored. PagePercent is taken from the document's
        /// ActualRect height: 25 on an 800-high document gives 200. It returns null for any other
        /// type, or when no document is found.
        /// </summary>
        public double? GetRowHeight()
        {
            if (_rowHeight.HeightType == RowHeightType.Pixel)
                return _rowHeight.HeightValue;
            else if (_rowHeight.HeightType == RowHeightType.PagePercent)
            {
                PrintDocument doc = this.Document;
                if (doc == null)
                    return null;
                return doc.ActualRect.Height * _rowHeight.HeightValue / 100;
            }
            return null;
        }
        /// <summary>
        /// Treats the configured row height as a minimum. An original height of 150 against a row
        /// height of 200 gives 200, and 250 stays 250.
        /// </summary>
        public double GetRowHeight(double originalHeight)
        {
            double height = originalHeight;
            double? rowHeight = GetRowHeight();
            if (rowHeight.HasValue && height < rowHeight.Value)
                height = rowHeight.Value;
            return height;
        }

        public virtual bool IsRotated2Vertical
        {
            get { return false; }
        }
        public virtual bool IsExtended
        {
            get { return false; }
        }
        #endregion

        #region Print
        /// <summary>
        /// Any non-Visible node is skipped together with its whole subtree. Otherwise it draws
        /// itself first, then its children in list order, so later children paint over earlier
        /// ones.
        /// </summary>
        public virtual void Draw(IPrintView pv, object dc)
        {
            if (Visibility != Visibility.Visible)
                return;
            DrawSelf(pv, dc);
            if (this.Children.Count != 0)
            {
                foreach (PrintObj po in this.Children)
                {
                    po.Draw(pv, dc);
                }
            }
        }
        /// <summary>
        /// The base draws nothing unless IsExtended, which defaults to false, lets the view do
        /// extended drawing.
        /// </summary>
        protected virtual void DrawSelf(IPrintView pv, object dc)
        {
            if (IsExtended)
                pv.DrawExtended(dc, this);
        }
        /// <summary>
        /// Fallback order is the explicit font, then the owning document's DefaultFont, then
        /// PrintFont.Default, so the result is never null.
        /// </summary>
        public static PrintFont GetDrawFont(PrintObj obj, PrintFont font)
        {
            if (null != font)
                return font;
            if (null == obj)
                return PrintFont.Default;
            PrintDocument doc = obj.Document;
            if (null == doc)
                return PrintFont.Default;
            return null == doc.DefaultFont ? PrintFont.Default : doc.DefaultFont;
        }
        /// <summary>
        /// An id the document cannot resolve falls through GetDrawFont to the document default.
        /// </summary>
        public static PrintFont GetDrawFontById(PrintObj obj, string id)
        {
            if (null != obj && null != obj.Document)
                return GetDrawFont(obj, obj.Document.GetFont(id));
            else
                return GetDrawFont(obj, null);
        }
        #endregion

        #region Serialize
        /// <summary>
        /// Attributes that are missing reset to defaults (false, Center, Visibility 0). Bindings
        /// are added on top of any already in the dictionary, not cleared first.
        /// </summary>
        public virtual void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            _isContent = XmlToolkit.GetBoolAttribute(xmlEle, "IsContent", false);
            _removeIfContentEmpty = XmlToolkit.GetBoolAttribute(xmlEle, "RemoveIfContentEmpty", false);
            _removeSiblings = XmlToolkit.GetBoolAttribute(xmlEle, "RemoveSiblings", false);
            _condition = XmlToolkit.GetAttribute(xmlEle, "Condition");
            _visibility = (Visibility)XmlToolkit.GetInt32Attribute(xmlEle, "Visibility", 0);
            _margin.Set(BorderPrt.FromString(XmlToolkit.GetAttribute(xmlEle, "Margin")));
            _horiAlign = HoriAlignmentFromString(XmlToolkit.GetAttribute(xmlEle, "HoriAlignment"));
            _vertAlign = VertAlignmentFromString(XmlToolkit.GetAttribute(xmlEle, "VertAlignment"));
            ColumnWidth = XmlToolkit.GetAttribute(xmlEle, "ColumnWidth");
            RowHeight = XmlToolkit.GetAttribute(xmlEle, "RowHeight");
            // Every attribute whose name contains "Binding" becomes a binding, including
            // ItemsSourceBinding, ColumnWidthBinding and RowHeightBinding.
            foreach (XmlAttribute xmlA in xmlEle.Attributes)
            {
                if (xmlA.Name.Contains(PrintObj._bindingSuffix))
                    _bindings[xmlA.Name] = xmlA.Value;
            }
        }
        /// <summary>
        /// Center alignments are omitted, and FromXml maps a missing alignment back to Center, so
        /// the round trip keeps the value. Bindings are written with their keys as attribute names.
        /// </summary>
        public virtual void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            XmlToolkit.SetAttribute(xmlEle, "IsContent", _isContent);
            XmlToolkit.SetAttribute(xmlEle, "RemoveIfContentEmpty", _removeIfContentEmpty);
            XmlToolkit.SetAttribute(xmlEle, "RemoveSiblings", _removeSiblings, false);
            XmlToolkit.SetAttribute(xmlEle, "Condition", _condition);
            XmlToolkit.SetAttribute(xmlEle, "Visibility", (int)_visibility);
            XmlToolkit.SetAttribute(xmlEle, "Margin", _margin.ToString());
            if (this._horiAlign != HoriAlignment.Center)
                XmlToolkit.SetAttribute(xmlEle, "HoriAlignment", HoriAlignmentToString(_horiAlign));
            if (this._vertAlign != VertAlignment.Center)
                XmlToolkit.SetAttribute(xmlEle, "VertAlignment", VertAlignmentToString(_vertAlign));
            XmlToolkit.SetAttribute(xmlEle, "ColumnWidth", ColumnWidth);
            XmlToolkit.SetAttribute(xmlEle, "RowHeight", RowHeight);
            foreach (var bi in _bindings)
                XmlToolkit.SetAttribute(xmlEle, bi.Key, bi.Value);
        }
        #endregion

        #region Enum & Value Serialize
        #region Serialize
        /// <summary>
        /// Uppercase hex without padding: 255 becomes "FF".
        /// </summary>
        public static string UintColorToHexString(uint value)
        {
            return string.Format("{0:X}", value);
        }
        /// <summary>
        /// A predefined color name is tried first. Otherwise the trimmed text is parsed as hex, so
        /// " 1A " gives 26. Any parse failure returns def.
        /// </summary>
        public static uint UintColorFromString(string str, uint def)
        {
            try
            {
                if (string.IsNullOrEmpty(str))
                    return def;
                uint? c = PrintColor.GetPredefined(str);
                if (c.HasValue)
                    return c.Value;
                return uint.Parse(str.Trim(), System.Globalization.NumberStyles.HexNumber);
            }
            catch (Exception)
            {
                return def;
            }
        }
        /// <summary>
        /// A null color gives an empty string, which PrintColorFromString reads back as its
        /// default.
        /// </summary>
        public static string PrintColorToHexString(PrintColor value)
        {
            if (value == null)
                return string.Empty;
            else
                return string.Format("{0:X}", value.Color);
        }
        /// <summary>
        /// Follows the same rules as UintColorFromString but wraps the result in a new PrintColor.
        /// </summary>
        public static PrintColor PrintColorFromString(string str, PrintColor def)
        {
            try
            {
                if (string.IsNullOrEmpty(str))
                    return def;
                uint? c = PrintColor.GetPredefined(str);
                if (c.HasValue)
                    return new PrintColor(c.Value);
                return new PrintColor(uint.Parse(str.Trim(), System.Globalization.NumberStyles.HexNumber));
            }
            catch (Exception)
            {
                return def;
            }
        }
        #endregion
        #region Enum
        /// <summary>
        /// Any value other than Down or Up, including None, gives an empty string.
        /// RotationFromString reads that back as None.
        /// </summary>
        public static string RotationToString(Rotation tr)
        {
            switch (tr)
            {
                case Rotation.Down:
                    return "Down";
                case Rotation.Up:
                    return "Up";
            }
            return "";
        }
        /// <summary>
        /// Empty input means None. Matching is case-insensitive after trimming. Unrecognized text
        /// returns null, and ProcessBinding then skips the assignment.
        /// </summary>
        public static Rotation? RotationFromString(string str)
        {
            if (string.IsNullOrEmpty(str))
                return Rotation.None;

            switch (str.Trim().ToLower())
            {
                case "down":
                    return Rotation.Down;
                case "up":
                    return Rotation.Up;
                case "none":
                    return Rotation.None;
            }
            return null;
        }

        public static string HoriAlignmentToString(HoriAlignment value)
        {
            return value.ToString();
        }
        /// <summary>
        /// Enum.Parse is case-insensitive here and also accepts numeric strings. Empty or
        /// unparsable input falls back to Center.
        /// </summary>
        public static HoriAlignment HoriAlignmentFromString(string str)
        {
            if (string.IsNullOrEmpty(str))
                return HoriAlignment.Center;
            try
            {
                return (HoriAlignment)Enum.Parse(typeof(HoriAlignment), str.Trim(), true);
            }
            catch (Exception)
            {
                return HoriAlignment.Center;
            }
        }

        public static string VertAlignmentToString(VertAlignment value)
        {
            return value.ToString();
        }
        public static VertAlignment VertAlignmentFromString(string str)
        {
            if (string.IsNullOrEmpty(str))
                return VertAlignment.Center;
            try
            {
                return (VertAlignment)Enum.Parse(typeof(VertAlignment), str.Trim(), true);
            }
            catch (Exception)
            {
                return VertAlignment.Center;
            }
        }

        public static string PrintPapeSizeToString(PrintPapeSize value)
        {
            return value.ToString();
        }
        /// <summary>
        /// Falls back to Unknown for empty or unparsable input.
        /// </summary>
        public static PrintPapeSize PrintPapeSizeFromString(string str)
        {
            if (string.IsNullOrEmpty(str))
                return PrintPapeSize.Unknown;
            try
            {
                return (PrintPapeSize)Enum.Parse(typeof(PrintPapeSize), str.Trim(), true);
            }
            catch (Exception)
            {
                return PrintPapeSize.Unknown;
            }
        }
        #endregion
        #region XmlElement
        /// <summary>
        /// Looks for the exact name first. If title is set, it retries with the first letter's case
        /// flipped, so "Margin" also finds "margin". XmlElement.GetAttribute returns an empty
        /// string when neither exists.
        /// </summary>
        public static string GetAttribute(XmlElement xmlEle, string name, bool title = true)
        {
            if (string.IsNullOrEmpty(name))
                return string.Empty;
            if (xmlEle.HasAttribute(name))
            {
                return xmlEle.GetAttribute(name);
            }
            else if (title)
            {
                if (char.IsUpper(name[0]))
                    name = name.Substring(0, 1).ToLower() + name.Substring(1);
                else
                    name = name.Substring(0, 1).ToUpper() + name.Substring(1);
                return xmlEle.GetAttribute(name);
            }
            return string.Empty;
        }
        /// <summary>
        /// With title set, the first letter is uppercased before writing, so "margin" is stored as
        /// "Margin".
        /// </summary>
        public static void SetAttribute(XmlElement xmlEle, string name, string value, bool title = true)
        {
            if (title && !char.IsUpper(name[0]))
                name = name.Substring(0, 1).ToUpper() + name.Substring(1);
            xmlEle.SetAttribute(name, value);
        }
        /// <summary>
        /// XmlConvert parses culture-independently. Empty or malformed text returns def.
        /// </summary>
        public static double GetDoubleAttribute(XmlElement xmlEle, string name, double def)
        {
            string s = GetAttribute(xmlEle, name);

            try
            {
                return string.IsNullOrEmpty(s) ? def : XmlConvert.ToDouble(s);
            }
            catch (Exception)
            {
                return def;
            }
        }
        public static void SetAttribute(XmlElement xmlEle, string name, double value)
        {
            SetAttribute(xmlEle, name, XmlConvert.ToString(value));
        }
        #endregion
        #endregion

        #region ProcessTemplate
        /// <summary>
        /// Only strings starting with '#' are treated as expressions: "#1+2" evaluates "1+2" to 3.
        /// Parameters and functions resolve through the same handlers that Condition uses. It
        /// returns false on an empty expression or any evaluation error.
        /// </summary>
        public bool EvaluateExpression(string binding, out object expValue)
        {
            expValue = null;
            if (string.IsNullOrEmpty(binding) || !binding.StartsWith("#"))
                return false;
            string input = binding.Substring(1);
            if (string.IsNullOrEmpty(input))
                return false;
            try
            {
                NCalc.Expression ex = new NCalc.Expression(input);
                ex.EvaluateParameter += new NCalc.EvaluateParameterHandler(ex_EvaluateConditionParameter);
                ex.EvaluateFunction += new NCalc.EvaluateFunctionHandler(E_EvaluateFunction);
                expValue = ex.Evaluate();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// A result that is not a bool counts as true. Errors from NCalc are not caught here and
        /// reach whoever reads IsConditioned.
        /// </summary>
        private bool EvaluateCondition()
        {
            string condition = this.Condition == null ? null : this.Condition.Trim();
            if (string.IsNullOrEmpty(condition))
                return true;

            NCalc.Expression ex = new NCalc.Expression(condition);
            ex.EvaluateParameter += new NCalc.EvaluateParameterHandler(ex_EvaluateConditionParameter);
            ex.EvaluateFunction += new NCalc.EvaluateFunctionHandler(E_EvaluateFunction);
            object rlt = ex.Evaluate();
            return rlt is bool ? (bool)rlt : true;
        }
        /// <summary>
        /// Each identifier in a Condition becomes a bool taken from the document's options through
        /// GetIsConditioned.
        /// </summary>
        void ex_EvaluateConditionParameter(string name, NCalc.ParameterArgs args)
        {
            args.Result = GetIsConditioned(name);
        }
        /// <summary>
        /// Checks the name and then each shorter prefix cut at '_'. For "a_b_c" it asks about
        /// "a_b_c", "a_b" and "a". Any option explicitly false makes the result false, and options
        /// that are unknown or true do not.
        /// </summary>
        private bool GetIsConditioned(string condition)
        {
            while (!string.IsNullOrEmpty(condition))
            {
                condition = condition.Trim();
                bool? b = Document.GetOptionBool(condition);
                if (b.HasValue && b.Value == false)
                    return false;
                int i = condition.LastIndexOf('_');
                if (i < 0)
                    break;
                condition = condition.Substring(0, i);
                // Trailing underscores left by the cut are dropped, so "a__b" is followed by "a"
                // rather than "a_".
                while (condition.EndsWith("_"))
                    condition = condition.Remove(condition.Length - 1);
            }
            return true;
        }

        /// <summary>
        /// Both long and short function names map to the TemplateEngine evaluators, each taking the
        /// first argument as the binding text. Unknown names leave args.Result untouched, and
        /// without a document the result is null.
        /// </summary>
        void E_EvaluateFunction(string name, NCalc.FunctionArgs args)
        {
            PrintDocument doc = this.Document;
            if (doc == null)
                args.Result = null;
            else
            {
                switch (name)
                {
                    case "GetBinding":
                    case "getb":
                        {
                            string input = args.Parameters[0].Evaluate() as string;
                            args.Result = doc.TemplateEngine.EvaluateBindingValue(input, this);
                        }
                        break;
                    case "GetPen":
                    case "getp":
                        {
                            string input = args.Parameters[0].Evaluate() as string;
                            args.Result = doc.TemplateEngine.EvaluateBindingPen(input, this);
                        }
                        break;
                    case "GetFont":
                    case "getf":
                        {
                            string input = args.Parameters[0].Evaluate() as string;
                            args.Result = doc.TemplateEngine.EvaluateBindingFont(input, this);
                        }
                        break;
                    case "GetColor":
                    case "getc":
                        {
                            string input = args.Parameters[0].Evaluate() as string;
                            args.Result = doc.TemplateEngine.EvaluateBindingColor(input, this);
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// Bindings of this node are applied first, so a bound DataContext is in place before the
        /// children are expanded and evaluated against it.
        /// </summary>
        public virtual void ProcessTemplate(bool clearBinding = true)
        {
            ProcessBinding();
            if (this.Children.Count != 0)
            {
                List<PrintObj> expandedChildren = new List<PrintObj>();
                for (int i = 0; i < Children.Count; ++i)
                {
                    var child = this.Children[i];
                    // Children whose Condition is false are dropped. Each remaining child may
                    // expand into several nodes, and a child with no document yields nothing and
                    // is dropped too.
                    if (child.IsConditioned)
                        expandedChildren.AddRange(child.ProcessItemsSource());
                }
                // Only the first expanded child flagged RemoveSiblings is kept, and every other
                // expanded child is discarded.
                int siblingsIndex = -1;
                for (int i = 0; i < expandedChildren.Count; ++i)
                {
                    if (expandedChildren[i].RemoveSiblings)
                    {
                        siblingsIndex = i;
                        break;
                    }
                }
                if (siblingsIndex >= 0)
                {
                    for (int i = expandedChildren.Count - 1; i >= 0; --i)
                    {
                        if (i == siblingsIndex)
                            continue;
                        expandedChildren.RemoveAt(i);
                    }
                }
                this.Children.Clear();
                // Each child is added back before its own ProcessTemplate runs, and removed
                // afterwards if that processing left it Collapsed.
                foreach (var child in expandedChildren)
                {
                    this.Children.Add(child);
                    child.ProcessTemplate(clearBinding);
                    if (child.Visibility == Visibility.Collapsed)
                        this.Children.Remove(child);
                }
                //不是Clone时，把同行中的内容绑定配置和空串绑定清理掉               
                if (clearBinding)
                {
                    // Walking backwards lets chains collapse into the first text. For "A", "B" and
                    // "C", where B and C merge into their previous text, C joins B to give "B C",
                    // then "A B C". An empty merged text is simply removed. IsContent carries over
                    // to the surviving text.
                    for (int i = Children.Count - 1; i >= 1; --i)
                    {
                        PrintText pt = Children[i] as PrintText;
                        if (pt == null)
                            continue;
                        if (!pt.MergeToPrevText)
                            continue;
                        PrintText pt2 = Children[i - 1] as PrintText;
                        if (pt2 == null)
                            continue;
                        if (!string.IsNullOrEmpty(pt.Text))
                        {
                            pt2.Text = string.IsNullOrEmpty(pt2.Text) ? pt.Text : pt2.Text + " " + pt.Text;
                            if (pt.IsContent)
                                pt2.IsContent = true;
                        }
                        Children.RemoveAt(i);
                    }
                    // Removes text children flagged AbandonIfEmpty that ended up with no text.
                    for (int i = Children.Count - 1; i >= 0; --i)
                    {
                        PrintText pt = Children[i] as PrintText;
                        if (pt == null)
                            continue;
                        if (pt.AbandonIfEmpty && string.IsNullOrEmpty(pt.Text))
                            Children.RemoveAt(i);
                    }
                    // Drops children that asked to be removed when none of their subtree is both
                    // content and data-bound. The index is stepped back after each removal so the
                    // shifted next item is not skipped.
                    for (int i = 0; i < Children.Count; ++i)
                    {
                        PrintObj po = Children[i];
                        if (po.RemoveIfContentEmpty && !IsContentBinded(po))
                        {
                            Children.RemoveAt(i);
                            --i;
                        }
                    }
                }
            }
            // Clearing the bindings means a second ProcessTemplate call does not re-evaluate them.
            // Passing false keeps them, and also skips the pruning passes above.
            if (clearBinding)
                _bindings.Clear();
        }
        /// <summary>
        /// Recomputed on every read, and it requires a document whenever the condition names an
        /// option.
        /// </summary>
        public bool IsConditioned
        {
            get
            {
                return EvaluateCondition();
            }
        }
        /// <summary>
        /// True if the object or any descendant is both IsContent and IsDataBinded.
        /// </summary>
        private bool IsContentBinded(PrintObj obj)
        {
            if (obj == null)
                return false;
            if (obj.IsContent && obj.IsDataBinded)
                return true;
            foreach (var child in obj.Children)
            {
                if (IsContentBinded(child))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Lazy sequence. Without a document it yields nothing, and without an items binding it
        /// yields this node unchanged.
        /// </summary>
        protected virtual IEnumerable<PrintObj> ProcessItemsSource()
        {
            PrintDocument doc = this.Document;
            if (doc == null)
                yield break;
            if (string.IsNullOrEmpty(this.ItemsSourceBinding))
            {
                yield return this;
            }
            else
            {
                string itemsBinding = this.ItemsSourceBinding;
                //每个ItemsSource至少输出的的Item数量，用于生成行数不足时的空行
                int minCount = 0;
                // For "Rows!5" the binding is "Rows" and at least 5 nodes are produced. A count
                // that does not parse leaves minCount at 0.
                string[] strs = ItemsSourceBinding.Split('!');
                if (strs.Length > 1)
                {
                    itemsBinding = strs[0];
                    int.TryParse(strs[1], out minCount);
                }
                object items = doc.TemplateEngine.EvaluateBindingValue(itemsBinding, this);
                System.Collections.IEnumerable objs = items as System.Collections.IEnumerable;
                // A value that is not enumerable yields this node once, with its items binding
                // cleared.
                if (null == objs)
                {
                    this.ItemsSourceBinding = string.Empty;
                    yield return this;
                    yield break;
                }
                int generatedCnt = 0;
                bool first = true;
                foreach (var obj in objs)
                {
                    ++generatedCnt;
                    // The first item reuses this node. Each later item gets a clone made through
                    // the XML formatter, with its own DataContext and an empty items binding, so
                    // it is not expanded again when processed.
                    if (first)
                    {
                        first = false;
                        this.DataContext = obj;
                        this.ItemsSourceBinding = string.Empty;
                        yield return this;
                    }
                    else
                    {
                        PrintObj newLine = XmlableFactory.CreateXmlFormatter().Clone(this) as PrintObj;
                        newLine.DataContext = obj;
                        newLine.ItemsSourceBinding = string.Empty;
                        yield return newLine;
                    }
                }
                // Padding rows have a null DataContext. Once placed under a parent, they inherit
                // that ancestor's context through the DataContext getter. With 2 items and "!5", 3
                // padding clones follow.
                while (generatedCnt < minCount)
                {
                    ++generatedCnt;
                    PrintObj newLine = XmlableFactory.CreateXmlFormatter().Clone(this) as PrintObj;
                    newLine.DataContext = null;
                    newLine.ItemsSourceBinding = string.Empty;
                    yield return newLine;
                }
            }
        }

        /// <summary>
        /// Applies each binding in GetBindingInfo order by reflection. Pens, fonts and colors use
        /// their dedicated evaluators, and everything else goes through EvaluateBindingValue. A
        /// failing binding is logged and skipped, so the others still apply.
        /// </summary>
        protected virtual void ProcessBinding()
        {
            PrintDocument doc = this.Document;
            if (doc == null)
                return;
            List<BindingInfo> bindingInfos = GetBindingInfo();
            Type type = this.GetType();
            // These two properties are excluded from the IsDataBinded mark set below.
            PropertyInfo pifDataContext = type.GetProperty("DataContext");
            PropertyInfo pifItemsSource = type.GetProperty("ItemsSource");
            foreach (var bi in bindingInfos)
            {
                try
                {
                    if (string.IsNullOrEmpty(bi.BindingInput))
                        continue;
                    object value;
                    bool dataBinded = false;
                    Type pifType = bi.PropertyInfo.PropertyType;
                    if (pifType == typeof(PrintPen))
                    {
                        value = doc.TemplateEngine.EvaluateBindingPen(bi.BindingInput, this);
                    }
                    else if (pifType == typeof(PrintFont))
                    {
                        value = doc.TemplateEngine.EvaluateBindingFont(bi.BindingInput, this);
                    }
                    else if (pifType == typeof(PrintColor))
                    {
                        value = doc.TemplateEngine.EvaluateBindingColor(bi.BindingInput, this);
                    }
                    else
                    {
                        value = doc.TemplateEngine.EvaluateBindingValue(bi.BindingInput, this);
                        dataBinded = true;
                        // A null or empty value leaves the property at its current value.
                        if (value == null || (value is string && string.IsNullOrEmpty(value as string)))
                        {
                            continue;
                        }
                        string s = value as string;
                        // String results are converted only for properties that cannot take a
                        // string. The specific parsers above handle the print types, and
                        // AutoXmlConvert handles the rest. A conversion that returns null skips
                        // the property.
                        if (null != s && !pifType.IsAssignableFrom(typeof(string)))
                        {
                            if (pifType == typeof(Rotation))
                                value = RotationFromString(s);
                            else if (pifType == typeof(HoriAlignment))
                                value = HoriAlignmentFromString(s);
                            else if (pifType == typeof(VertAlignment))
                                value = VertAlignmentFromString(s);
                            else if (pifType == typeof(PrintPapeSize))
                                value = PrintPapeSizeFromString(s);
                            else if (pifType == typeof(BorderPrt))
                                value = BorderPrt.FromString(s);
                            else if (pifType == typeof(IntervalPrt))
                                value = IntervalPrt.FromString(s);
                            else if (pifType == typeof(PointPrt))
                                value = PointPrt.FromString(s);
                            else if (pifType == typeof(RectPrt))
                                value = RectPrt.FromString(s);
                            else if (pifType == typeof(SizePrt))
                                value = SizePrt.FromString(s);
                            else
                                value = AutoXmlConvert(s, pifType);
                        }
                    }
                    if (value == null)
                    {
                        continue;
                    }
                    // A value whose type the property cannot accept is skipped silently rather
                    // than cast.
                    if (!pifType.IsAssignableFrom(value.GetType()))
                        continue;
                    bi.PropertyInfo.SetValue(this, value, null);
                    if(dataBinded && bi.PropertyInfo != pifDataContext && bi.PropertyInfo != pifItemsSource)
                        IsDataBinded = true;
                }
                catch (System.Exception ex)
                {
                    LogPrint.LogWarn(ex);
                    continue;
                }
            }
        }

        /// <summary>
        /// Its length of 7 is hard-coded in GetBindingInfo when the order digit is cut out, so the
        /// two must change together.
        /// </summary>
        private static string _bindingSuffix = "Binding";
        /// <summary>
        /// One resolved binding: the target property, the expression, and its sort key.
        /// </summary>
        private class BindingInfo
        {
            public PropertyInfo PropertyInfo;
            public string PropertyName;
            public int Order;
            public string BindingInput;
        }
        /// <summary>
        /// Turns the dictionary into the ordered list that ProcessBinding applies. Entries are
        /// skipped when empty, when they have no name before "Binding", when the suffix is not 0 or
        /// 1, or when no public writable instance property matches the name case-insensitively.
        /// </summary>
        private List<BindingInfo> GetBindingInfo()
        {
            List<BindingInfo> bList = new List<BindingInfo>();
            Type type = this.GetType();
            foreach (var p in _bindings)
            {
                try
                {
                    if (string.IsNullOrEmpty(p.Key) || string.IsNullOrEmpty(p.Value))
                    {
                        continue;
                    }
                    int suffixPos = p.Key.IndexOf(_bindingSuffix);
                    if (suffixPos <= 0)
                    {
                        continue;
                    }
                    int order = 0;
                    // "TextBinding1" leaves "1", so its order is 1, and "TextBinding" leaves an
                    // empty string, so its order is 0.
                    string orderStr = p.Key.Substring(suffixPos + 7);
                    if (!string.IsNullOrEmpty(orderStr) && !int.TryParse(orderStr, out order))
                    {
                        continue;
                    }
                    if (order < 0 || order > 1)
                    {
                        continue;
                    }
                    string name = p.Key.Substring(0, suffixPos);
                    // DataContext bindings get a large negative order, so they are applied before
                    // every other binding that may depend on the context.
                    if (name == "DataContext")
                        order -= int.MaxValue;
                    PropertyInfo pif = type.GetProperty(name, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.IgnoreCase);
                    if (null == pif || !pif.CanWrite)
                    {
                        continue;
                    }
                    BindingInfo bi = new BindingInfo()
                    {
                         PropertyInfo = pif, 
                        PropertyName = name, 
                        Order = order,
                        BindingInput = p.Value
                    };
                    bList.Add(bi);
                }
                catch
                {
                    continue;
                }
            }
            // Sorts by order only: DataContext first, then suffix 0 or none, then suffix 1.
            // List.Sort is not stable, so ties may be applied in any order.
            bList.Sort(delegate(BindingInfo l, BindingInfo r) { return l.Order == r.Order ? 0 : (l.Order < r.Order ? -1 : 1); });
            return bList;
        }

        static Dictionary<Type, MethodInfo> _xmlConvertMethods;
        /// <summary>
        /// Converts a string to tarType through the XmlConvert method whose return type matches. It
        /// returns null when no method matches or when conversion fails.
        /// </summary>
        private static object AutoXmlConvert(string str, Type tarType)
        {
            if (null == _xmlConvertMethods)
            {
                _xmlConvertMethods = new Dictionary<Type, MethodInfo>();
                Type ct = typeof(XmlConvert);
                MethodInfo[] mis = ct.GetMethods(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
                foreach (var mi in mis)
                {
                    ParameterInfo[] pis = mi.GetParameters();
                    if (pis.Length != 1 || pis[0].ParameterType != typeof(string))
                        continue;
                    // When several methods share a return type, the last one listed replaces the
                    // earlier ones.
                    _xmlConvertMethods[mi.ReturnType] = mi;
                }
            }

            if (null == tarType)
                return null;
            MethodInfo method;
            _xmlConvertMethods.TryGetValue(tarType, out method);
            if (null == method)
                return null;
            try
            {
                return method.Invoke(null, new object[] { str });
            }
            catch
            {
                return null;
            }
        }
        #endregion
    }
}
