/*
 * Defines a leaf print object whose size lives in its actual rectangle, an exception type for
 * printing, and a font description that is saved to and loaded from XML attributes. PrintElement
 * reports no children and offers its stored Width and Height as its preferred size. In the width,
 * height and position passes it falls back to sizing from the margin when a dimension is zero.
 * Because Width and Height read and write ActualRect directly, loading them in FromXml seeds the
 * layout rectangle. PrintFont holds a name, size, style, weight, stretch and a packed uint color,
 * each with a default, and round-trips them through attributes.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using Gartatec.Xmlable;

namespace Gartatec.Print
{
    // 打印元素
    public abstract class PrintElement : PrintObj
    {
        #region 构造及初始化
        public PrintElement() : base() { }
        /// <summary>
        /// Adds no fields of its own to copy; Width and Height are views of ActualRect, so whatever
        /// the base copy does with ActualRect decides them.
        /// </summary>
        protected PrintElement(PrintElement rhs) : base(rhs)
        {
        }
        #endregion

        #region 数据属性

        //<summary>
        //打印对象包含的子打印对象的列表(只读).
        //</summary>
        public override IList<PrintObj> Children { get { return _empty; } }

        //<summary>
        //元素的宽度(不含边框, 文字等).
        //</summary>
        public double Width
        {
            // Width is not stored separately: it reads and writes ActualRect, so setting it before
            // layout seeds the size that GetPreferedSize and the layout passes read back.
            get { return ActualRect.Width; }
            set { ActualRect.SetWidth(value); }
        }

        //<summary>
        //元素的高度(不含边框, 文字等).
        //</summary>
        public double Height
        {
            get { return ActualRect.Height; }
            set { ActualRect.SetHeight(value); }
        }

        #endregion

        #region 简易功能实现
        //<summary>
        //获取元素的(初始)首选尺寸
        //</summary>
        public override SizePrt GetPreferedSize(IPrintSetting ps, IPrintView pv)
        {
            // The stored size is returned as is; a zero width or height stays zero here and is
            // only resolved later by the layout passes.
            return new SizePrt(Width, Height);
        }

        //<summary>
        //生成子打印对象
        //</summary>
        public override void GenerateChildren(IPrintSetting ps, IPrintView pv)
        {
        }

        //<summary>
        //从左至右计算宽度
        //</summary>
        public override void LayoutWidth(IPrintSetting ps, IPrintView pv)
        {
            // Only a width that PrtMath.IsZero treats as zero is replaced by one derived from the
            // margin; a width set in code or loaded from XML is kept.
            if (PrtMath.IsZero(Width)) SetActualWidthByMargin();
        }

        //<summary>
        //从下至上计算高度
        //</summary>
        public override void LayoutHeight(IPrintSetting ps, IPrintView pv)
        {
            // GetRowHeight maps the element's own height to the height used; the bounding
            // rectangle adds the vertical margins while the actual rectangle keeps the bare
            // height, e.g. height 20 with a vertical margin sum of 6 gives bounding 26 and actual
            // 20.
            double height = GetRowHeight(Height);
            BoundingRect.SetHeight(height + Margin.VerticalSum);
            ActualRect.SetHeight(height);
        }

        //<summary>
        //从上至下计算元素位置
        //</summary>
        public override void LayoutActual(IPrintSetting ps, IPrintView pv)
        {
            // Height can still be zero after LayoutHeight, so it is filled from the margin first,
            // which makes horizontal and vertical placement work on the final size.
            if (PrtMath.IsZero(Height)) SetActualHeightByMargin();

            PositionActualRectHori();
            PositionActualRectVert();
        }

        #endregion

        #region Xml存储

        //<summary>
        //从XmlElement对应元素创建对象.
        //</summary>
        public override void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            // Base attributes load first; Width and Height then write into ActualRect, and a
            // missing attribute gives 0, which the layout passes treat as size from margin.
            base.FromXml(xmlEle, cnt);

            Width = XmlToolkit.GetDoubleAttribute(xmlEle, "Width", 0);
            Height = XmlToolkit.GetDoubleAttribute(xmlEle, "Height", 0);
        }

        //<summary>
        //保存对象信息到XmlElement.
        //</summary>
        public override void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.ToXml(xmlEle, cnt);

            // Both dimensions are written even when zero, so a reload restores the same
            // size-from-margin state.
            XmlToolkit.SetAttribute(xmlEle, "Width", Width);
            XmlToolkit.SetAttribute(xmlEle, "Height", Height);
        }
        #endregion

        #region 内部
        /// <summary>
        /// One read-only empty list shared by every PrintElement, so Children allocates nothing and
        /// callers cannot add to it.
        /// </summary>
        private static IList<PrintObj> _empty = (new List<PrintObj>()).AsReadOnly();

        #endregion
    }
    //打印异常
    [Serializable]
    public class PrintException : System.Exception
    {
        /// <summary>
        /// The usual exception constructors, including the serialization constructor, so
        /// PrintException can be serialized like other exceptions.
        /// </summary>
        public PrintException()
        {
        }
        public PrintException(string message) : base(message) { }
        protected PrintException(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context) { }
        public PrintException(string message, System.Exception innerException)
            : base(message, innerException)
        {
        }
        /// <summary>
        /// Adds nothing of its own to the serialized data; it forwards to the base under a link
        /// demand for serialization formatter permission.
        /// </summary>
        [System.Security.Permissions.SecurityPermission(
                System.Security.Permissions.SecurityAction.LinkDemand,
                Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
    }
    // 打印字体
    [Xmlable("PrintFont", IsUnique=false)]
    public sealed class PrintFont : IXmlable
    {  
        /// <summary>
        /// A new font starts with the same field defaults as the shared instance returned by
        /// Default, whose setters are public like any other instance's.
        /// </summary>
        public PrintFont() { }

        //默认打印字体
        public static PrintFont Default { get { return _default;  } }

        #region 属性

        //字体Id
        public string Id { get { return _id; } set { _id = value; } }
        /// <summary>
        /// Id is not copied by CopyFrom, so a copied font keeps its own Id.
        /// </summary>
        private string _id = string.Empty;

        //字体名称
        public string Name { get { return _fontName; } set { _fontName = value; } }
        private string _fontName = "Verdana";

        //字体大小, >0
        public double Size
        {
            get { return _fontSize; }
            // Only the absolute value is stored, so -10 becomes 10; zero is still accepted.
            set { _fontSize = Math.Abs(value); }
        }
        private double _fontSize = 12;

        //字体风格(如斜体), 匹配System.Drawing.FontStyle, 
        public string Style { get { return _fontStyle; } set { _fontStyle = value; } }
        private string _fontStyle = "Normal";

        //字体粗细(缺省为Normal), 匹配System.Drawing.FontWeights
        public string Weight { get { return _fontWeight; } set { _fontWeight = value; } }
        private string _fontWeight = "Normal";

        //字体宽窄(缺省为Normal, 略大于FontWeights), 匹配System.Drawing.FontStretches
        public string Stretch { get { return _fontStretch; } set { _fontStretch = value; } }
        private string _fontStretch = "Normal";

        //字体颜色(使用缺省值黑色)
        public uint Color { get { return _fontColor; } set { _fontColor = value; } }
        /// <summary>
        /// Packed uint color, written to XML as hex text by ToXml and parsed back by
        /// UintColorFromString.
        /// </summary>
        private uint _fontColor = 0xFF000000;
        #endregion

        #region IXmlable创建销毁对象

        public void FromXml(System.Xml.XmlElement xmlEle, IXmlContext cnt)
        {
            // The string fields take whatever GetAttribute returns; Size and Color pass their
            // current value as the fallback, so an unset font keeps 12 and the default color.
            _id               = PrintObj.GetAttribute(xmlEle, "Id", true);
            _fontName         = PrintObj.GetAttribute(xmlEle, "Name", true);
            _fontSize         = PrintObj.GetDoubleAttribute(xmlEle, "Size", _fontSize);
            _fontStyle        = PrintObj.GetAttribute(xmlEle, "Style", true);
            _fontWeight       = PrintObj.GetAttribute(xmlEle, "Weight", true);
            _fontStretch      = PrintObj.GetAttribute(xmlEle, "Stretch", true);
            Color             = PrintObj.UintColorFromString(PrintObj.GetAttribute(xmlEle, "Color", true), Color);
        }

        public void ToXml(System.Xml.XmlElement xmlEle, IXmlContext cnt)
        {
            // Writes the same seven attribute names FromXml reads, so a saved font reloads with
            // the same values.
            PrintObj.SetAttribute(xmlEle, "Id",              _id, true);
            PrintObj.SetAttribute(xmlEle, "Name",            _fontName, true);
            PrintObj.SetAttribute(xmlEle, "Size",            _fontSize);
            PrintObj.SetAttribute(xmlEle, "Style",           _fontStyle, true);
            PrintObj.SetAttribute(xmlEle, "Weight",          _fontWeight, true);
            PrintObj.SetAttribute(xmlEle, "Stretch",         _fontStretch, true);
            PrintObj.SetAttribute(xmlEle, "Color",           PrintObj.UintColorToHexString(Color), true);
        }

        #endregion

        #region 支持函数
        /// <summary>
        /// 从另一对象拷贝
        /// </summary>
        public void CopyFrom(PrintFont rhs)
        {
            // A null or self copy does nothing; Size goes through its setter, so the
            // absolute-value rule still applies.
            if (rhs == null || this == rhs)
                return;

            this.Name = rhs.Name;
            this.Size = rhs.Size;
            this.Style = rhs.Style;
            this.Weight = rhs.Weight;
            this.Stretch = rhs.Stretch;
            this.Color = rhs.Color;
        }
        #endregion

        #region 内部

        //默认打印字体
        private static PrintFont _default = new PrintFont();

        #endregion
    }
}
