/*
 * Describes a line pen with a style, a thickness, a color and a dash ratio, and reads and writes
 * those values as attributes of an XML element through the IXmlable methods. FromXml and ToXml use
 * the same attribute names, and the style goes to and from text through PenStyleToString and
 * PenStyleFromString. A single zero-thickness pen is created on first use of Transparent and then
 * shared.
 */
using System;
using System.Xml;

using Gartatec.Xmlable;

namespace Gartatec.Print
{
    /// <summary>
    /// 线笔
    /// </summary>
    [Xmlable("PrintPen", IsUnique = false)]
    public sealed class PrintPen : IXmlable
    {
        /// <summary>
        /// Cache for Transparent, filled on the first read of the property; every later read
        /// returns that same instance.
        /// </summary>
        private static PrintPen _transparent;
        public static PrintPen Transparent
        {
            get
            {
                if (_transparent == null)
                {
                    _transparent = new PrintPen();
                    _transparent.Thickness = 0.0;
                    _transparent.Color = 0x00FFFFFFu; //透明白色
                }
                return _transparent;
            }
        }

        /// <summary>
        /// Defaults of a pen made with new: no Id, solid style, thickness 1.0 and dash ratio 1.0.
        /// </summary>
        private string _id = string.Empty;
        private PrintPenStyle _style = PrintPenStyle.Solid;
        private double _thickness = 1.0;
        private uint _color = 0xFF000000u;
        private double _dashRate = 1.0;

        public PrintPen() { }

        /// <summary>
        /// PrintPen对象注册表的标识
        /// 注意，只有经过了注册的对象才会有标识Id
        /// </summary>
        internal string Id
        {
            get { return _id; }
            // Set by the pen registry and by FromXml; CopyFrom deliberately leaves it untouched.
            set { _id = value; }
        }

        /// <summary>
        /// 线的种类
        /// </summary>
        public PrintPenStyle Style
        {
            get { return _style; }
            set { _style = value; }
        }

        /// <summary>
        /// 线的宽度
        /// </summary>
        public double Thickness
        {
            get { return _thickness; }
            // Only the magnitude is kept, so setting -2.5 stores 2.5.
            set { _thickness = Math.Abs(value); }
        }

        /// <summary>
        /// 线的颜色
        /// </summary>
        public uint Color
        {
            get { return _color; }
            set { _color = value; }
        }

        /// <summary>
        /// 虚线点的比率（相对线宽来定）
        /// </summary>
        public double DashRate
        {
            get { return _dashRate; }
            set { _dashRate = value; }
        }

        public void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            // Values go through the property setters, so a negative Thickness read here is made
            // positive; Thickness and DashRate get 1.0 as the default argument, and Color gets the
            // pen's current color as its fallback argument.
            _id = PrintObj.GetAttribute(xmlEle, "Id", true);
            Style = PenStyleFromString(PrintObj.GetAttribute(xmlEle, "Style", true));
            Thickness = PrintObj.GetDoubleAttribute(xmlEle, "Thickness", 1.0);
            Color = PrintObj.UintColorFromString(PrintObj.GetAttribute(xmlEle, "Color", true), Color);
            DashRate = PrintObj.GetDoubleAttribute(xmlEle, "DashRate", 1.0);
        }

        public void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            PrintObj.SetAttribute(xmlEle, "Id", _id, true);
            PrintObj.SetAttribute(xmlEle, "Style", PenStyleToString(Style), true);
            PrintObj.SetAttribute(xmlEle, "Thickness", Thickness);
            PrintObj.SetAttribute(xmlEle, "Color", PrintObj.UintColorToHexString(Color), true);
            PrintObj.SetAttribute(xmlEle, "DashRate", DashRate);
        }

        public static string PenStyleToString(PrintPenStyle value)
        {
            return value.ToString();
        }
        /// <summary>
        /// Null or empty text gives Solid. Matching ignores case, so "solid" and "SOLID" give the
        /// same value, and text that Enum.Parse rejects also gives Solid instead of an exception.
        /// </summary>
        public static PrintPenStyle PenStyleFromString(string str)
        {
            if (string.IsNullOrEmpty(str))
                return PrintPenStyle.Solid;

            try
            {
                return (PrintPenStyle)Enum.Parse(typeof(PrintPenStyle), str, true);
            }
            catch (Exception)
            {
                return PrintPenStyle.Solid;
            }
        }

        ///<summary>
        ///从某个PrintPen拷贝值到另一个PrintPen，不改变自己的Id属性
        ///</summary>
        public void CopyFrom(PrintPen rhs)
        {
            // A null source or copying onto itself does nothing.
            if (rhs == null || this == rhs)
                return;

            // Copies style, thickness and color through the setters; Id and DashRate keep this
            // pen's own values.
            Style = rhs.Style;
            Thickness = rhs.Thickness;
            Color = rhs.Color;
        }
    }
}
