/*
 * Extends a frame arc with drawing attributes: opaque draw data, line thickness, two colors and a
 * show-length flag. Each is held in a ShapeValueSt wrapper and changed through Set methods that
 * pass a private _ValueInner callback to SetValue or SetLazyValue. Every constructor calls Init
 * after its base constructor to create the wrappers with their defaults. The shape reports
 * ShapeType.DrawLine, and traversal wraps the base traversal in an IDrawLine scope. The XML
 * methods add thickness, color and show-length attributes after the base attributes.
 */
using System.Xml;

using Gartatec.GeometryLib;
using Gartatec.Xmlable;

namespace Gartatec.Fep.Model.Shapes
{
    [Xmlable("DrawArc", IsUnique = true)]
    class DrawArc : FrameArc, IDrawLine
    {
        #region IDrawLine Members

        /// <summary>
        /// These wrappers have no initializers; Init creates them. _drawData holds any object and
        /// is left out of FromXml and ToXml, so it lives only in memory.
        /// </summary>
        private ShapeValueSt<object> _drawData;
        private ShapeValueSt<double> _thickness;
        private ShapeValueSt<uint> _color1;
        private ShapeValueSt<uint> _color2;
        private ShapeValueSt<bool> _showLength;

        protected void SetDrawData(object value)
        {
            SetDrawData(value, true);
        }
        protected void SetDrawData(object value, bool logOwnerWarning)
        {
            _drawData.SetValue(this, SetDrawData_ValueInner, value, logOwnerWarning);
        }
        protected void SetDrawDataLazy(object value, bool logOwnerWarning)
        {
            _drawData.SetLazyValue(this, SetDrawData_ValueInner, value, logOwnerWarning);
        }
        private void SetDrawData_ValueInner(object value)
        {
            _drawData.SetValueInner(value);
        }

        protected void SetThickness(double value)
        {
            SetThickness(value, true);
        }
        protected void SetThickness(double value, bool logOwnerWarning)
        {
            _thickness.SetValue(this, SetThickness_ValueInner, value, logOwnerWarning);
        }
        protected void SetThicknessLazy(double value, bool logOwnerWarning)
        {
            _thickness.SetLazyValue(this, SetThickness_ValueInner, value, logOwnerWarning);
        }
        private void SetThickness_ValueInner(double value)
        {
            _thickness.SetValueInner(value);
        }


        protected void SetColor1(uint value)
        {
            SetColor1(value, true);
        }
        protected void SetColor1(uint value, bool logOwnerWarning)
        {
            _color1.SetValue(this, SetColor1_ValueInner, value, logOwnerWarning);
        }
        protected void SetColor1Lazy(uint value, bool logOwnerWarning)
        {
            _color1.SetLazyValue(this, SetColor1_ValueInner, value, logOwnerWarning);
        }
        private void SetColor1_ValueInner(uint value)
        {
            _color1.SetValueInner(value);
        }


        protected void SetColor2(uint value)
        {
            SetColor2(value, true);
        }
        protected void SetColor2(uint value, bool logOwnerWarning)
        {
            _color2.SetValue(this, SetColor2_ValueInner, value, logOwnerWarning);
        }
        protected void SetColor2Lazy(uint value, bool logOwnerWarning)
        {
            _color2.SetLazyValue(this, SetColor2_ValueInner, value, logOwnerWarning);
        }
        private void SetColor2_ValueInner(uint value)
        {
            _color2.SetValueInner(value);
        }

        protected void SetShowLength(bool value)
        {
            SetShowLength(value, true);
        }
        protected void SetShowLength(bool value, bool logOwnerWarning)
        {
            _showLength.SetValue(this, SetShowLength_ValueInner, value, logOwnerWarning);
        }
        protected void SetShowLengthLazy(bool value, bool logOwnerWarning)
        {
            _showLength.SetLazyValue(this, SetShowLength_ValueInner, value, logOwnerWarning);
        }
        private void SetShowLength_ValueInner(bool value)
        {
            _showLength.SetValueInner(value);
        }

        public DrawArc()
        {
            Init();
        }

        public DrawArc(Point2d ptFrom, Point2d ptTo, Point2d ptOn)
            : base(ptFrom, ptTo, ptOn)
        {
            Init();
        }

        public DrawArc(Arc2dAbs rhs)
            : base(rhs)
        {
            Init();
        }

        /// <summary>
        /// Replaces every wrapper with a fresh one, so it runs once in each constructor, after the
        /// base constructor has finished. Thickness starts at 0.5, a float literal widened to
        /// double, and the length display starts off.
        /// </summary>
        private void Init()
        {
            _drawData = new ShapeValueSt<object>();
            _thickness = new ShapeValueSt<double>(0.5f);

            _color1 = new ShapeValueSt<uint>(0xff000000); // makArgb(255, 0, 0, 0)
            _color2 = new ShapeValueSt<uint>(0xffffffff); // makArgb(255, 255, 255, 255)

            _showLength = new ShapeValueSt<bool>(false); //默认不显示
        }

        public override ShapeType ShapeType
        {
            get
            {
                return ShapeType.DrawLine;
            }
        }

        public object DrawData
        {
            get { return _drawData.Value; }
            set { SetDrawData(value); }
        }
        public double LineThickness
        {
            get { return _thickness; }
            set
            {
                // A value within GeoMath.AreGeoEqual of the current thickness is dropped, so tiny
                // differences set through this property do not reach SetThickness.
                if (GeoMath.AreGeoEqual(_thickness, value))
                    return;

                SetThickness(value);
            }
        }

        public uint LineColor1
        {
            get { return _color1; }
            set { SetColor1(value); }
        }

        public uint LineColor2
        {
            get { return _color2; }
            set { SetColor2(value); }
        }


        public bool ShowLength
        {
            get { return _showLength; }
            set { SetShowLength(value); }
        }
        #endregion //IDrawLine Members

        #region IShapeEnumerator Members

        /// <summary>
        /// Returns false when skipped. Otherwise it enters an IDrawLine scope, runs the base
        /// traversal inside it and leaves the scope in the finally block, passing a true base
        /// result up.
        /// </summary>
        public override bool Traverse(IShapeEnumerator se)
        {
            if (se.Skip(this))
                return false;

            se.OnEnter(this, typeof(IDrawLine));
            try
            {
                if (base.Traverse(se))
                    return true;
            }
            finally
            {
                se.OnLeave(this, typeof(IDrawLine));
            }

            return false;
        }
        #endregion // IShapeEnumerator

        #region IXmlable Members
        public override void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            // Base attributes load first. Each drawing attribute then falls back to the value
            // already held, which for a new arc is the Init default.
            base.FromXml(xmlEle, cnt);

            SetThickness(xmlEle.GetDoubleAttribute("thickness", _thickness.Value));
            SetColor1(xmlEle.GetUInt32Attribute("color1", _color1.Value));
            SetColor2(xmlEle.GetUInt32Attribute("color2", _color2.Value));
            SetShowLength(xmlEle.GetBoolAttribute("showLength", _showLength.Value));
        }


        public override void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.ToXml(xmlEle, cnt);

            // Writes the four attribute names FromXml reads; the draw data is not written.
            xmlEle.SetAttribute("thickness", _thickness.Value);
            xmlEle.SetAttribute("color1", _color1.Value);
            xmlEle.SetAttribute("color2", _color2.Value);
            xmlEle.SetAttribute("showLength", _showLength.Value);

        }
        #endregion //IXmlable Members

    }
}
