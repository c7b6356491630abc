/*
 * Holds a measurement annotation between two points: the measured endpoints, a dimension line
 * placed by a style and a line position, a label with a manual flag, a font and a line color. Each
 * stored value sits in a ShapeValueSt wrapper. Each value is changed through a Set method that
 * hands the wrapper a private _ValueInner callback, either through SetValue or, in the Lazy
 * variant, through SetLazyValue. GetDimensionLine builds the drawn line from From, To, Style and
 * LinePosition, and UpdateLinePos goes the other way. For that reason the transform methods take
 * the line midpoint first, move the endpoints, then rebuild LinePosition from the moved midpoint.
 */
using System;
using System.Xml;
using System.ComponentModel;

using Gartatec.GeometryLib;
using Gartatec.Xmlable;

namespace Gartatec.Fep.Model.Shapes
{
    #region Dimensioning
    public abstract class Dimensioning
        : IDimensioning
    {
        protected ShapeValueSt<string> _label = new ShapeValueSt<string>(string.Empty);
        protected ShapeValueSt<Point2d> _from;
        protected ShapeValueSt<Point2d> _to;
        protected ShapeValueSt<DimensionStyle> _style
            = new ShapeValueSt<DimensionStyle>(DimensionStyle.Slope);
        protected ShapeValueSt<double> _linePosition;
        protected ShapeValueSt<bool> _isManualLabel;
        protected ShapeValueSt<UInt32> _lineColor =
            new ShapeValueSt<UInt32>(0xff000000);

        protected ModelFont _font;

        /// <summary>
        /// Every property here follows one pattern. The one-argument setter passes logOwnerWarning
        /// as true. The two-argument form calls the wrapper's SetValue and the Lazy form calls its
        /// SetLazyValue, both with the private _ValueInner method that finally stores the value.
        /// </summary>
        protected void SetLabel(String value) { SetLabel(value, true); }
        protected void SetLabel(String value, bool logOwnerWarning)
        {
            _label.SetValue(this, SetLabel_ValueInner, value, logOwnerWarning);
        }
        protected void SetLabelLazy(String value, bool logOwnerWarning)
        {
            _label.SetLazyValue(this, SetLabel_ValueInner, value, logOwnerWarning);
        }
        private void SetLabel_ValueInner(String value)
        {
            // Null is stored as String.Empty, so Label readers and the IsNullOrEmpty test in the
            // Label setter see a single empty value.
            value = value == null ? String.Empty : value;
            _label.SetValueInner(value);
        }

        protected void SetFrom(Point2d value) { SetFrom(value, true); }
        protected void SetFrom(Point2d value, bool logOwnerWarning)
        {
            _from.SetValue(this, SetFrom_ValueInner, value, logOwnerWarning);
        }
        protected void SetFromLazy(Point2d value, bool logOwnerWarning)
        {
            _from.SetLazyValue(this, SetFrom_ValueInner, value, logOwnerWarning);
        }
        private void SetFrom_ValueInner(Point2d value)
        {
            _from.SetValueInner(value);
        }

        protected void SetTo(Point2d value) { SetTo(value, true); }
        protected void SetTo(Point2d value, bool logOwnerWarning)
        {
            _to.SetValue(this, SetTo_ValueInner, value, logOwnerWarning);
        }
        protected void SetToLazy(Point2d value, bool logOwnerWarning)
        {
            _to.SetLazyValue(this, SetTo_ValueInner, value, logOwnerWarning);
        }
        private void SetTo_ValueInner(Point2d value)
        {
            _to.SetValueInner(value);
        }

        protected void SetStyle(DimensionStyle value) { SetStyle(value, true); }
        protected void SetStyle(DimensionStyle value, bool logOwnerWarning)
        {
            _style.SetValue(this, SetStyle_ValueInner, value, logOwnerWarning);
        }
        protected void SetStyleLazy(DimensionStyle value, bool logOwnerWarning)
        {
            _style.SetLazyValue(this, SetStyle_ValueInner, value, logOwnerWarning);
        }
        private void SetStyle_ValueInner(DimensionStyle value)
        {
            _style.SetValueInner(value);
        }

        protected void SetLinePosition(double value) { SetLinePosition(value, true); }
        protected void SetLinePosition(double value, bool logOwnerWarning)
        {
            _linePosition.SetValue(this, SetLinePosition_ValueInner, value, logOwnerWarning);
        }
        protected void SetLinePositionLazy(double value, bool logOwnerWarning)
        {
            _linePosition.SetLazyValue(this, SetLinePosition_ValueInner, value, logOwnerWarning);
        }
        private void SetLinePosition_ValueInner(double value)
        {
            _linePosition.SetValueInner(value);
        }


        protected void SetIsManualLabel(bool value) { SetIsManualLabel(value, true); }
        protected void SetIsManualLabel(bool value, bool logOwnerWarning)
        {
            _isManualLabel.SetValue(this, SetIsManualLabel_ValueInner, value, logOwnerWarning);
        }
        protected void SetIsManualLabelLazy(bool value, bool logOwnerWarning)
        {
            _isManualLabel.SetLazyValue(this, SetIsManualLabel_ValueInner, value, logOwnerWarning);
        }
        private void SetIsManualLabel_ValueInner(bool value)
        {
            _isManualLabel.SetValueInner(value);
        }

        protected void SetLineColor(UInt32 value) { SetLineColor(value, true); }
        protected void SetLineColor(UInt32 value, bool logOwnerWarning)
        {
            _lineColor.SetValue(this, SetLineColor_ValueInner, value, logOwnerWarning);
        }
        protected void SetLineColorLazy(UInt32 value, bool logOwnerWarning)
        {
            _lineColor.SetLazyValue(this, SetLineColor_ValueInner, value, logOwnerWarning);
        }
        private void SetLineColor_ValueInner(UInt32 value)
        {
            _lineColor.SetValueInner(value);
        }

        bool _everInModel = false;
        /// <summary>
        /// The parameterless constructor leaves _font unset; in this class a ModelFont is created
        /// only by the two-point constructor and by FromXml.
        /// </summary>
        protected Dimensioning() { }

        public Dimensioning(Point2d from, Point2d to)
            : this()
        {
            SetFrom(from);
            SetTo(to);
            // The font is created with this shape as its owner after both endpoints are stored.
            _font = new ModelFont(this);
        }

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// FromXml raises this with a null name, which by the INotifyPropertyChanged convention
        /// means all properties may have changed.
        /// </summary>
        protected void OnPropertyChanged(String name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
        #endregion //INotifyPropertyChanged Members

        #region IShape Members
        public virtual ShapeType ShapeType
        {
            get { return ShapeType.Dimensioning; }
        }

        public GeoType GeoType
        {
            get { return GeoType.PointAndText; }
        }

        /// <summary>
        /// Returns false when the enumerator skips this shape. Otherwise it brackets EnumrateShape
        /// with OnEnter and OnLeave under IDimensioning, and passes a true result up to the caller.
        /// The finally block makes OnLeave run even when EnumrateShape returns true or throws.
        /// </summary>
        public virtual bool Traverse(IShapeEnumerator se)
        {
            if (se.Skip(this))
                return false;

            se.OnEnter(this, typeof(IDimensioning));
            try
            {
                if (se.EnumrateShape(this))
                    return true;
            }
            finally
            {
                se.OnLeave(this, typeof(IDimensioning));
            }

            return false;
        }
        #endregion //IShape Members

        IShape _parent;

        public IShape Parent
        {
            get { return Shape.GetParent(ref _parent); }
            set
            {
                // The parent is stored first and then checked. A dimension that is not
                // ITopDimensioning must sit in an IAnnotationArea, an ITopDimensioning must sit in
                // an ILayer, and any other pairing throws ShapeException. A null parent skips the
                // check.
                Shape.SetParent(this, ref _parent, value);
                if (Parent != null)
                {
                    bool fitsAnnotationArea = Parent is IAnnotationArea && !(this is ITopDimensioning);
                    bool fitsLayer = Parent is ILayer && this is ITopDimensioning;

                    if (!fitsAnnotationArea && !fitsLayer)
                        throw new ShapeException(
                            "Dimension type doesn't match with parent");
                }
            }
        }

        public IModel Model { get { return Shape.GetModel(this); } }

        public bool EverInModel { get { return _everInModel; } set { _everInModel = value; } }
        #region IXmlable Members
        /// <summary>
        /// Each attribute falls back to the value already held, so a missing attribute keeps the
        /// current setting; the label read has no such fallback. A missing font child gets a fresh
        /// ModelFont owned by this shape.
        /// </summary>
        public virtual void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            SetLabel(XmlToolkit.GetAttribute(xmlEle, "label"));
            SetFrom(xmlEle.GetPoint2dAttribute("from", _from.Value));
            SetTo(xmlEle.GetPoint2dAttribute("to", _to.Value));
            SetStyle((DimensionStyle)xmlEle.GetInt32Attribute("style", (int)_style.Value));
            SetLinePosition(xmlEle.GetDoubleAttribute("lineDis", _linePosition.Value));
            SetIsManualLabel(xmlEle.GetBoolAttribute("manualLabel", _isManualLabel.Value));
            _font = xmlEle.FromChildElement(cnt, "font") as ModelFont;
            if (_font == null) _font = new ModelFont(this);
            SetLineColor(xmlEle.GetUInt32Attribute("lineColor", _lineColor.Value));
            OnPropertyChanged(null);
        }

        public virtual void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            // Writes the attribute names FromXml reads, converting each wrapper to its plain
            // value; the font goes into a child element named font.
            XmlToolkit.SetAttribute(xmlEle, "label", (string)_label);
            xmlEle.SetAttribute("from", (Point2d)_from);
            xmlEle.SetAttribute("to", (Point2d)_to);
            xmlEle.SetAttribute("style", (int)_style.Value);
            xmlEle.SetAttribute("lineDis", (double)_linePosition);
            xmlEle.SetAttribute("manualLabel", (bool)_isManualLabel);
            xmlEle.ToChildElement(cnt, "font", _font);
            xmlEle.SetAttribute("lineColor", (UInt32)_lineColor);
        }
        #endregion //IXmlable Members

        #region ILabelShape Members
        public String Label
        {
            get { return _label.Value; }
            set
            {
                // After Shape.SetLabel applies the text, the manual flag follows it: a non-empty
                // label marks it manual, and null or empty clears the flag.
                Shape.SetLabel(
                    this, _label, new Shape.SetLabelFun(SetLabel), value);

                if (String.IsNullOrEmpty(value))
                    SetIsManualLabel(false);
                else
                    SetIsManualLabel(true);
            }
        }

        public bool IsLabelEditable
        {
            get { return true; }
        }

        public Point2d LabelPosition
        {
            // The label position is not stored: reads give default(Point2d) and writes are
            // dropped.
            get { return default(Point2d); }
            set { }
        }

        public virtual void UpdateLabelPos()
        {
        }
        #endregion // ILabelShape Members

        #region Endpoints
        public Point2d From
        {
            get { return _from; }
            set { SetFrom(value); }
        }

        public Point2d To
        {
            get { return _to; }
            set { SetTo(value); }
        }
        #endregion

        #region IDimensioning Members
        public DimensionStyle Style
        {
            get { return _style; }
            set { SetStyle(value); }
        }

        public double LinePosition
        {
            get { return _linePosition; }
            set { SetLinePosition(value); }
        }

        public Line2d GetDimensionLine()
        {
            return GetDimensionLine(From, To, Style, LinePosition);
        }

        /// <summary>
        /// Horizontal keeps each endpoint's X and puts both at Y = dimPos, and Vertical keeps Y and
        /// puts X = dimPos. Any other style shifts both points by the From-to-To vector, turned by
        /// TurnLeft and scaled to length dimPos. Example: from (0,0) to (4,2), Horizontal, with
        /// dimPos 5, gives the line (0,5)-(4,5).
        /// </summary>
        public static Line2d GetDimensionLine(Point2d dimFrom, Point2d dimTo, DimensionStyle style, double dimPos)
        {
            switch (style)
            {
                case DimensionStyle.Horizontal:
                    dimFrom = new Point2d(dimFrom.X, dimPos);
                    dimTo = new Point2d(dimTo.X, dimPos);
                    break;
                case DimensionStyle.Vertical:
                    dimFrom = new Point2d(dimPos, dimFrom.Y);
                    dimTo = new Point2d(dimPos, dimTo.Y);
                    break;
                default:
                    Vector2d offset = dimTo - dimFrom;
                    offset.TurnLeft();
                    offset.SetLength(dimPos);
                    dimFrom += offset;
                    dimTo += offset;
                    break;
            }

            return new Line2d(dimFrom, dimTo);
        }

        public bool IsManualLabel
        {
            get { return _isManualLabel; }
            set { SetIsManualLabel(value); }
        }

        public void ResetLabel()
        {
            // Sets the stored label directly rather than through Shape.SetLabel, then clears the
            // manual flag that the Label setter would otherwise derive.
            SetLabel(String.Empty);
            SetIsManualLabel(false);
        }

        public ModelFont LabelFont
        {
            get { return _font; }
        }
        public UInt32 LineColor
        {
            get { return _lineColor; }
            set { SetLineColor(value); }
        }

        /// <summary>
        /// Turns a point on the wanted dimension line back into LinePosition. Horizontal takes the
        /// point's Y and Vertical its X. Other styles take the cross product of the unit From-to-To
        /// direction with the point's offset from From, which is its signed distance from that
        /// line. Example: From (0,0), To (4,0) and point (2,3) give direction (1,0) and a cross of
        /// 1*3 - 0*2 = 3.
        /// </summary>
        public void UpdateLinePos(Point2d linePos)
        {
            switch (Style)
            {
                case DimensionStyle.Horizontal:
                    LinePosition = linePos.Y;
                    break;
                case DimensionStyle.Vertical:
                    LinePosition = linePos.X;
                    break;
                default:
                    Vector2d direction = To - From;
                    direction.Normalize();
                    LinePosition = direction.Cross(linePos - From);
                    break;
            }
        }

        public void ResetLinePos()
        {
            LinePosition = GetDefaultLinePos(From, To, Style);
        }

        /// <summary>
        /// Horizontal and Vertical default to the mean Y or mean X of the endpoints; for example
        /// (0,2) and (6,4) with Horizontal give 3. Every other style returns 0, an offset of zero
        /// length.
        /// </summary>
        public static double GetDefaultLinePos(Point2d dimFrom, Point2d dimTo, DimensionStyle style)
        {
            switch (style)
            {
                case DimensionStyle.Horizontal:
                    return (dimFrom.Y + dimTo.Y) / 2;
                case DimensionStyle.Vertical:
                    return (dimFrom.X + dimTo.X) / 2;
            }

            return 0;
        }
        #endregion

        #region ITrackableShape Members

        /// <summary>
        /// A null region fails. The dimension line must lie wholly inside the region, where a
        /// negative ContainsWhole result rejects it. The same holds for each extension segment from
        /// a measured point to the matching line end. A segment is skipped when its two ends
        /// coincide, as with a zero offset.
        /// </summary>
        public bool CanFitInto(Polygon2dObj rgn)
        {
            if (rgn == null)
                return false;

            Line2dObj line = GetDimensionLine();
            if (line == null)
                return false;

            if (rgn.ContainsWhole(line) < 0)
                return false;

            if (From != line.From && rgn.ContainsWhole(new Line2d(From, line.From)) < 0)
                return false;
            if (To != line.To && rgn.ContainsWhole(new Line2d(To, line.To)) < 0)
                return false;

            return true;
        }

        public Point2d FitPoint
        {
            get { return From; }
        }
        #endregion //ITrackableShape Members

        #region ITransformable Members

        public void Transform(Matrix2d matrix)
        {
            // The midpoint is read before the endpoints move because GetDimensionLine depends on
            // From and To. After the matrix maps all three points, UpdateLinePos turns the mapped
            // midpoint back into a LinePosition for the current Style.
            Point2d from = this.From, to = this.To;
            Point2d linePos = GetDimensionLine().MidPoint;

            matrix.Transform(ref from);
            matrix.Transform(ref to);
            matrix.Transform(ref linePos);

            this.From = from;
            this.To = to;
            UpdateLinePos(linePos);
        }

        public void Rotate(Angle angle)
        {
            if (angle.IsValid == false || angle == Angle.Right)
                return;

            // Follows the same capture-then-update order as Transform, rotating the endpoints and
            // the old midpoint with Point2d.Rotate.
            Point2d linePos = GetDimensionLine().MidPoint;

            Point2d from = From;
            Point2d.Rotate(ref from, angle);
            From = from;

            Point2d to = To;
            Point2d.Rotate(ref to, angle);
            To = to;

            Point2d.Rotate(ref linePos, angle);
            UpdateLinePos(linePos);
        }

        public void RotateAt(Point2d center, Angle angle)
        {
            if (angle.IsValid == false || angle == Angle.Right)
                return;

            // Like Rotate, but every point turns about the given center through Point2d.RotateAt.
            Point2d linePos = GetDimensionLine().MidPoint;

            Point2d from = From;
            Point2d.RotateAt(ref from, center, angle);
            From = from;

            Point2d to = To;
            Point2d.RotateAt(ref to, center, angle);
            To = to;

            Point2d.RotateAt(ref linePos, center, angle);
            UpdateLinePos(linePos);
        }

        public void Offset(Vector2d v)
        {
            // The old midpoint shifted by v becomes the new line position, so the dimension line
            // moves along with its endpoints.
            Point2d linePos = GetDimensionLine().MidPoint;

            this.From += v;
            this.To += v;
            UpdateLinePos(linePos + v);
        }

        #endregion //ITransformable Members
    }
    #endregion // Dimensioning

}
