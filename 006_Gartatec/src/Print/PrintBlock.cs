/*
 * Defines a rectangular print element with a fill colour, a border colour and a checked flag; it
 * can also force its height to equal its width. For layout it reports its own Width and Height as
 * the preferred size, and LayoutHeight squares the element before the base layout runs. Drawing
 * outlines the actual rectangle and, when the element is checked, strokes a two-segment tick
 * inside it with the same pen. The XML methods read and write these four values alongside the base
 * element's data.
 */
using Gartatec.Xmlable;
using System.Xml;

namespace Gartatec.Print
{
    [Xmlable("PrintBlock", IsUnique = false, OnlyRefByOwner = true)]
    public class PrintBlock : PrintElement
    {
        private PrintColor _fillColor;
        private uint _borderColor = 0xff000000;
        private bool _squareByWidth = false;
        private bool _isChecked = false;

        #region 构造
        public PrintBlock()
        {
        }

        /// <summary>
        /// Copy constructor used by Clone; it copies the four block fields on top of the state the
        /// base copy constructor copies.
        /// </summary>
        protected PrintBlock(PrintBlock rhs)
            : base(rhs)
        {
            _fillColor = rhs._fillColor;
            _borderColor = rhs._borderColor;
            _squareByWidth = rhs._squareByWidth;
            _isChecked = rhs._isChecked;
        }

        #endregion

        #region 属性

        public PrintColor FillColor
        {
            get { return _fillColor; }
            set { _fillColor = value; }
        }

        public uint BorderColor
        {
            get { return _borderColor; }
            set { _borderColor = value; }
        }

        public virtual bool SquareByWidth
        {
            get { return _squareByWidth; }
            set { _squareByWidth = value; }
        }

        public bool IsChecked
        {
            get { return _isChecked; }
            set { _isChecked = value; }
        }
        #endregion

        #region 方法

        public override PrintObj Clone(bool withChildren)
        {
            // Builds the copy through the protected copy constructor.
            return new PrintBlock(this);
        }

        public override SizePrt GetPreferedSize(IPrintSetting ps, IPrintView pv)
        {
            return new SizePrt(Width, Height);
        }

        public override void LayoutHeight(IPrintSetting ps, IPrintView pv)
        {
            // Height is set before the base layout, so the base pass works with the squared size.
            if (SquareByWidth)
                Height = Width;
            base.LayoutHeight(ps, pv);
        }

        protected override void DrawSelf(IPrintView pv, object dc)
        {
            RectPrt rc = ActualRect;
            // Nothing is drawn for an empty rectangle, including the tick.
            if (rc.IsEmpty)
                return;

            PrintPen pen = new PrintPen();
            pen.Thickness = 1.0;
            pen.Color = BorderColor;
            pv.DrawRect(dc, pen, FillColor, rc);

            if (IsChecked)
            {
                PointPrt pt = rc.TopLeft;
                double x1 = rc.Left;
                double y1 = rc.Top;
                double w = rc.Width;
                double h = rc.Height;

                // Tick points are fractions of the rectangle: for a rectangle from (0,0) to
                // (90,90) they are (10,30), (30,80) and (80,10), so the tick runs down near the
                // bottom and back up to the top right.
                PointPrt pt1 = new PointPrt(x1 + w / 9.0, y1 + h / 3.0);
                PointPrt pt2 = new PointPrt(x1 + w / 3.0, rc.Bottom - h / 9.0);
                PointPrt pt3 = new PointPrt(rc.Right - w / 9.0, y1 + h / 9.0);

                pv.DrawLine(dc, pen, pt1, pt2);
                pv.DrawLine(dc, pen, pt2, pt3);
            }
        }
        #endregion

        #region ixmlable
        public override void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.FromXml(xmlEle, cnt);

            string s = XmlToolkit.GetAttribute(xmlEle, "FillColor");
            // Each read passes the property's current value as the default, so values already set
            // carry over when the attribute gives nothing usable.
            FillColor = PrintColorFromString(s, FillColor);

            s = XmlToolkit.GetAttribute(xmlEle, "BorderColor");
            BorderColor = UintColorFromString(s, BorderColor);

            SquareByWidth = XmlToolkit.GetBoolAttribute(xmlEle, "SquareByWidth", SquareByWidth);
            IsChecked = XmlToolkit.GetBoolAttribute(xmlEle, "IsChecked", IsChecked);
        }

        public override void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.ToXml(xmlEle, cnt);

            // Colours are written through the hex-string helpers, the counterparts of the parsing
            // helpers used in FromXml.
            XmlToolkit.SetAttribute(xmlEle, "FillColor", PrintColorToHexString(FillColor));
            XmlToolkit.SetAttribute(xmlEle, "BorderColor", UintColorToHexString(BorderColor));
            {
                XmlToolkit.SetAttribute(xmlEle, "SquareByWidth", SquareByWidth);
                XmlToolkit.SetAttribute(xmlEle, "IsChecked", IsChecked);
            }
        }
        #endregion
    }
}
