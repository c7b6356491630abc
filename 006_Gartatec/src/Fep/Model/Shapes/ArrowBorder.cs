/*
 * An abstract shape keeps a label position and an arrow (note) position, plus arrow visibility,
 * border style, line colour and background, each held in a ShapeValueSt wrapper. Every write goes
 * through a SetXxx helper, which hands the wrapper this shape and a private callback that stores
 * the raw value. XML loading, the public properties and the geometric transforms all reach the
 * stored state through these helpers or through the position setters. MakeArrowInArea moves the
 * arrow tip when it lies too close to the label or outside the parent annotation area.
 */
using System;
using System.ComponentModel;
using System.Xml;

using Gartatec.Xmlable;
using Gartatec.GeometryLib;
using Gartatec.Fep.Model;

namespace Gartatec.Fep.Model.Shapes
{
    //带箭头的边框类形状
    public abstract class ArrowBorder : IArrowBorder
    {
        #region ShapeValueSt<T> _xxx

        protected ShapeValueSt<Point2d> _labelPos = default(ShapeValueSt<Point2d>);
        protected ShapeValueSt<Point2d> _notePos = default(ShapeValueSt<Point2d>);
        /// <summary>
        /// The arrow starts visible, so a new shape is treated as having an arrow until told
        /// otherwise.
        /// </summary>
        protected ShapeValueSt<bool> _isArrowVisible = new ShapeValueSt<bool>(true);
        protected ShapeValueSt<NoteBorderStyle> _borderStyle = new ShapeValueSt<NoteBorderStyle>(NoteBorderStyle.Underline);
        protected ShapeValueSt<uint> _lineColor = new ShapeValueSt<uint>(0xFFFF0000u);
        protected ShapeValueSt<uint> _background = new ShapeValueSt<uint>(0x00FFFFFFu);

        #endregion
        #region construct

        protected ArrowBorder()
        {
        }
        /// <summary>
        /// The label position is stored before the note position. Both go through the helpers, so
        /// the equality checks in the property setters are bypassed here.
        /// </summary>
        public ArrowBorder(Point2d notePos, Point2d labelPos) : this()
        {
            SetLabelPos(labelPos);
            SetNotePos(notePos);
        }

        #endregion
        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            // Raising the event with no subscribers is a no-op rather than a null call.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        #endregion
        #region FromXml/ToXml

        /// <summary>
        /// Each attribute is read with the current stored value as its default, so an attribute
        /// absent from the element leaves that property unchanged. The Set helpers are called
        /// directly, so loading visibility does not trigger MakeArrowInArea.
        /// </summary>
        public virtual void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            SetLabelPos(xmlEle.GetPoint2dAttribute("labelPos", _labelPos));
            SetNotePos(xmlEle.GetPoint2dAttribute("notePos", _notePos));
            SetIsArrowVisible(xmlEle.GetBoolAttribute("arrowVisible", _isArrowVisible));

            // The border style is read as an integer and cast to the enum without a range check,
            // matching the integer form written by ToXml.
            SetBorderStyle((NoteBorderStyle)(xmlEle.GetInt32Attribute("borderStyle", (int)_borderStyle.Value)));
            SetLineColor(xmlEle.GetUInt32Attribute("lineColor", _lineColor));
            SetBackground(xmlEle.GetUInt32Attribute("background", _background));
        }
        public virtual void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            xmlEle.SetAttribute("labelPos", _labelPos);
            xmlEle.SetAttribute("notePos", _notePos);
            xmlEle.SetAttribute("arrowVisible", _isArrowVisible);

            xmlEle.SetAttribute("borderStyle", (int)_borderStyle.Value);
            xmlEle.SetAttribute("lineColor", _lineColor);
            xmlEle.SetAttribute("background", _background);
        }

        #endregion

        #region ILabelShape Members

        public Point2d LabelPosition
        {
            get { return _labelPos; }
            set
            {
                // Assigning the current value returns early, so no helper call is made for an
                // unchanged point.
                if (_labelPos.Value == value)
                    return;
                SetLabelPos(value);
            }
        }
        public virtual void UpdateLabelPos() { }

        #endregion
        #region ITextShape Members

        public abstract string Label { get; set; }
        public abstract bool IsLabelEditable { get; }

        #endregion
        #region IArrowBorder Members

        public Point2d ArrowPosition
        {
            get { return _notePos; }
            set
            {
                if (_notePos.Value == value)
                    return;
                SetNotePos(value);
            }
        }
        public bool IsArrowVisible
        {
            get { return _isArrowVisible; }
            set
            {
                // Only a real change of visibility stores the value and then re-places the arrow.
                // When the arrow is hidden, MakeArrowInArea returns at once.
                if (_isArrowVisible.Value == value)
                    return;
                SetIsArrowVisible(value);
                MakeArrowInArea();
            }
        }

        //将箭头移动到容器内
        public void MakeArrowInArea()
        {
            if (!IsArrowVisible)
                return;
            IAnnotationArea owner = this.Parent as IAnnotationArea;
            // Without an annotation-area parent, the only rule is a minimum arrow length of 100. A
            // shorter arrow is stretched along its own direction to 1500; for example, label (0,0)
            // and arrow (30,40) give length 50, so the arrow moves to (900,1200).
            if (owner == null)
            {
                Vector2d v = ArrowPosition - LabelPosition;
                if (v.Length < 100)
                {
                    // When SetLength fails, the negated default vector is used instead.
                    if (!v.SetLength(1500))
                        v = -Shape.DefaultArrorBorderVector;
                    ArrowPosition = LabelPosition + v;
                }
                return;
            }
            Polygon2dObj geoRgn = owner.GeoRegion;
            // An arrow at least 100 long whose whole segment from the label lies in the region is
            // left as it is.
            if ((ArrowPosition - LabelPosition).Length >= 100
                && geoRgn.ContainsWhole(new Line2d(LabelPosition, ArrowPosition)) >= 0)
                return;

            Poly2dInfo polyInfo = owner.GeoRegion.PolyInfo;

            Vector2d vAD = ArrowPosition - LabelPosition;
            // The direction is shrunk to length 0.01 only to build a ray from the label. If
            // scaling fails, the break-out search is skipped and the relative-position fallback is
            // tried.
            if (vAD.SetLength(.01))
            {
                Line2d lineAD = new Line2d(LabelPosition, vAD);
                Intersection2d cAA;
                Intersection2d cDD;
                if (GeoApiPoly.GetBreakOutPoints(polyInfo, new Line2dObj[] { lineAD }, out cAA, out cDD))
                {
                    // The first choice is the break-out point cDD, provided it is at least 100
                    // from the label.
                    if (cDD.cross.point.Distance(LabelPosition) >= 100)
                    {
                        ArrowPosition = cDD.cross.point;
                        return;
                    }

                    // The second choice is halfway from the label to cAA, capped at 1500, and it
                    // must also be at least 100 away.
                    Vector2d vADD = (cAA.cross.point - LabelPosition) / 2;
                    if (vADD.Length > 1500)
                        vADD.SetLength(1500);
                    Point2d p2 = LabelPosition + vADD;
                    if (p2.Distance(LabelPosition) >= 100)
                    {
                        ArrowPosition = p2;
                        return;
                    }
                }
            }

            Point2d? relPos = GeoApiPoly.GetRelativePos(polyInfo, LabelPosition);
            if (relPos.HasValue)
            {
                // The fallback works in coordinates relative to the region's bounding box. It
                // steps back toward the relative origin by half the label's relative coordinate or
                // by 1500 units expressed relatively, whichever is smaller. With a width of 6000
                // and a relative X of 0.8, x = min(0.4, 0.25) = 0.25, giving a relative X of 0.55.
                double x = System.Math.Min(.5 * relPos.Value.X, 1500 / polyInfo.BoundingRect.Width);
                double y = System.Math.Min(.5 * relPos.Value.Y, 1500 / polyInfo.BoundingRect.Height);
                Point2d relPos2 = new Point2d(relPos.Value.X - x, relPos.Value.Y - y);
                Point2d? bkPos = GeoApiPoly.GetAbsolutePos(polyInfo, relPos2);
                if (bkPos.HasValue
                    && geoRgn.ContainsWhole(new Line2d(LabelPosition, bkPos.Value))
                    >= 0)
                {
                    ArrowPosition = bkPos.Value;
                    return;
                }
            }
            // When every placement fails, the arrow collapses onto the label.
            ArrowPosition = LabelPosition;
        }

        /// <summary>
        /// Unlike the position setters, these three setters do not compare with the current value
        /// before calling their helper.
        /// </summary>
        public NoteBorderStyle BorderStyle
        {
            get { return _borderStyle; }
            set
            {
                SetBorderStyle(value);
            }
        }
        public uint LineColor
        {
            get { return _lineColor; }
            set
            {
                SetLineColor(value);
            }
        }
        public uint Background
        {
            get { return _background; }
            set
            {
                SetBackground(value);
            }
        }

        #endregion

        #region IAnnotation Members

        /// <summary>
        /// A null region never fits. A visible arrow needs its whole label-to-arrow segment inside
        /// the region; a hidden arrow needs only the label point inside.
        /// </summary>
        public bool CanFitInto(Polygon2dObj rgn)
        {
            if (rgn == null)
                return false;
            if (IsArrowVisible)
                return rgn.ContainsWhole(new Line2d(LabelPosition, ArrowPosition)) >= 0;
            else
                return rgn.Contains(LabelPosition) >= 0;
        }
        /// <summary>
        /// The point that counts for fitting follows visibility in the same way as CanFitInto: the
        /// arrow tip when visible, the label otherwise.
        /// </summary>
        public Point2d FitPoint
        {
            get
            {
                if (IsArrowVisible)
                    return _notePos;
                else
                    return _labelPos;
            }
        }

        #endregion
        #region IShape Members

        public abstract ShapeType ShapeType { get; }
        public GeoType GeoType
        {
            get { return GeoType.PointAndText; }
        }

        public virtual bool Traverse(IShapeEnumerator se)
        {
            // A skipped shape reports false without calling OnEnter or OnLeave.
            if (se.Skip(this))
                return false;

            se.OnEnter(this, typeof(IArrowBorder));
            // The finally block pairs every OnEnter with an OnLeave, even if EnumrateShape throws.
            // The method returns true only when EnumrateShape returns true.
            try
            {
                if (se.EnumrateShape(this))
                    return true;
            }
            finally
            {
                se.OnLeave(this, typeof(IArrowBorder));
            }
            return false;
        }
        public IShape Parent
        {
            // The parent reference is read and written only through the Shape helpers, which
            // receive the backing field by reference.
            get { return Shape.GetParent(ref _parent); }
            set { Shape.SetParent(this, ref _parent, value); }
        }
        public IModel Model
        {
            get { return Shape.GetModel(this); }
        }
        bool _everInModel = false;
        public bool EverInModel
        {
            get { return _everInModel; }
            set { _everInModel = value; }
        }
        private IShape _parent;

        #endregion
        #region IShapeTransform Members

        public void Transform(Matrix2d matrix)
        {
            // The arrow is moved before the label, and each point goes through its property
            // setter, so a point left unchanged by the matrix is not stored again.
            Point2d pt = ArrowPosition;
            matrix.Transform(ref pt);
            ArrowPosition = pt;

            pt = LabelPosition;
            matrix.Transform(ref pt);
            LabelPosition = pt;
        }
        public void Rotate(Angle angle)
        {
            // An invalid angle, or Angle.Right, leaves both points unchanged.
            if (!angle.IsValid || angle == Angle.Right)
                return;

            Point2d pt = ArrowPosition;
            Point2d.Rotate(ref pt, angle);
            ArrowPosition = pt;

            pt = LabelPosition;
            Point2d.Rotate(ref pt, angle);
            LabelPosition = pt;
        }
        public void RotateAt(Point2d center, Angle angle)
        {
            // The same early return applies as in Rotate; the only difference is that the rotation
            // is about the given centre.
            if (!angle.IsValid || angle == Angle.Right)
                return;

            Point2d pt = ArrowPosition;
            Point2d.RotateAt(ref pt, center, angle);
            ArrowPosition = pt;

            pt = LabelPosition;
            Point2d.RotateAt(ref pt, center, angle);
            LabelPosition = pt;
        }
        public void Offset(Vector2d v)
        {
            // Both points shift by the same vector, so the arrow keeps its length and direction.
            // As with the other transforms, MakeArrowInArea is not called.
            ArrowPosition += v;
            LabelPosition += v;
        }

        #endregion
        #region SetXxxxxx

        /// <summary>
        /// Every property has the same four members: a one-argument setter that passes true for
        /// logOwnerWarning, a setter that calls ShapeValueSt.SetValue, a Lazy variant that calls
        /// SetLazyValue, and a private callback that writes the raw value with SetValueInner. New
        /// properties should follow this pattern so that all writes go through the wrapper.
        /// </summary>
        protected void SetLabelPos(Point2d value)
        {
            SetLabelPos(value, true);
        }
        protected void SetLabelPos(Point2d value, bool logOwnerWarning)
        {
            _labelPos.SetValue(this, SetLabelPos_ValueInner, value, logOwnerWarning);
        }
        protected void SetLabelPosLazy(Point2d value, bool logOwnerWarning)
        {
            _labelPos.SetLazyValue(this, SetLabelPos_ValueInner, value, logOwnerWarning);
        }
        private void SetLabelPos_ValueInner(Point2d value)
        {
            _labelPos.SetValueInner(value);
        }

        /// <summary>
        /// Same pattern as the label position, for the arrow tip that ArrowPosition exposes.
        /// </summary>
        protected void SetNotePos(Point2d value)
        {
            SetNotePos(value, true);
        }
        protected void SetNotePos(Point2d value, bool logOwnerWarning)
        {
            _notePos.SetValue(this, SetNotePos_ValueInner, value, logOwnerWarning);
        }
        protected void SetNotePosLazy(Point2d value, bool logOwnerWarning)
        {
            _notePos.SetLazyValue(this, SetNotePos_ValueInner, value, logOwnerWarning);
        }
        private void SetNotePos_ValueInner(Point2d value)
        {
            _notePos.SetValueInner(value);
        }

        /// <summary>
        /// Same pattern for visibility. Changing it through these helpers does not call
        /// MakeArrowInArea; only the IsArrowVisible setter does.
        /// </summary>
        protected void SetIsArrowVisible(bool value)
        {
            SetIsArrowVisible(value, true);
        }
        protected void SetIsArrowVisible(bool value, bool logOwnerWarning)
        {
            _isArrowVisible.SetValue(this, SetIsArrowVisible_ValueInner, value, logOwnerWarning);
        }
        protected void SetIsArrowVisibleLazy(bool value, bool logOwnerWarning)
        {
            _isArrowVisible.SetLazyValue(this, SetIsArrowVisible_ValueInner, value, logOwnerWarning);
        }
        private void SetIsArrowVisible_ValueInner(bool value)
        {
            _isArrowVisible.SetValueInner(value);
        }

        /// <summary>
        /// Same pattern for the border style, which ToXml saves as its integer value.
        /// </summary>
        protected void SetBorderStyle(NoteBorderStyle value)
        {
            SetBorderStyle(value, true);
        }
        protected void SetBorderStyle(NoteBorderStyle value, bool logOwnerWarning)
        {
            _borderStyle.SetValue(this, SetBorderStyle_ValueInner, value, logOwnerWarning);
        }
        protected void SetBorderStyleLazy(NoteBorderStyle value, bool logOwnerWarning)
        {
            _borderStyle.SetLazyValue(this, SetBorderStyle_ValueInner, value, logOwnerWarning);
        }
        private void SetBorderStyle_ValueInner(NoteBorderStyle value)
        {
            _borderStyle.SetValueInner(value);
        }

        /// <summary>
        /// Same pattern for the line colour, stored as a raw uint.
        /// </summary>
        protected void SetLineColor(uint value)
        {
            SetLineColor(value, true);
        }
        protected void SetLineColor(uint value, bool logOwnerWarning)
        {
            _lineColor.SetValue(this, SetLineColor_ValueInner, value, logOwnerWarning);
        }
        protected void SetLineColorLazy(uint value, bool logOwnerWarning)
        {
            _lineColor.SetLazyValue(this, SetLineColor_ValueInner, value, logOwnerWarning);
        }
        private void SetLineColor_ValueInner(uint value)
        {
            _lineColor.SetValueInner(value);
        }

        /// <summary>
        /// Same pattern for the background colour, stored as a raw uint.
        /// </summary>
        protected void SetBackground(uint value)
        {
            SetBackground(value, true);
        }
        protected void SetBackground(uint value, bool logOwnerWarning)
        {
            _background.SetValue(this, SetBackground_ValueInner, value, logOwnerWarning);
        }
        protected void SetBackgroundLazy(uint value, bool logOwnerWarning)
        {
            _background.SetLazyValue(this, SetBackground_ValueInner, value, logOwnerWarning);
        }
        private void SetBackground_ValueInner(uint value)
        {
            _background.SetValueInner(value);
        }

        #endregion
    }
}
