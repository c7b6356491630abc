/*
 * Stores an arc's endpoints, on-arc point, center and radius in ShapeValueSt wrappers and exposes
 * them through the Arc2dAbs geometry overrides. The same code also handles XML persistence, an
 * active flag, shape-tree traversal and parent links. Every write goes through a SetX method that
 * hands the wrapper the owner, a callback that stores the raw value, and the logOwnerWarning flag.
 * The public From, To and OnArc setters then call Revalidate, so the arc is marked dirty and
 * validated again. Constructors set IsActive to true before any geometry, and FromXml reads back
 * the attributes that ToXml writes.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Xml;
using Gartatec.GeometryLib;
using Gartatec.Xmlable;

namespace Gartatec.Fep.Model.Shapes
{
    #region Partial class FrameArc
    public abstract partial class FrameArc
    {
        #region
        /// <summary>
        /// Raw storage for the three defining points and the center. Read the center through Center
        /// when validity matters, because that getter masks the stored point while the arc is
        /// invalid.
        /// </summary>
        protected ShapeValueSt<Point2d> _ptFrom, _ptTo, _ptMid, _ptCenter;
        /// <summary>
        /// Radius storage, converted implicitly to double wherever it is returned; Radius reports 0
        /// instead of this value while the arc is invalid.
        /// </summary>
        protected ShapeValueSt<double> _radius;

        // Use property instead of field to reflect custom processing requirements
        protected void SetPtFrom(Point2d value) { SetPtFrom(value, true); }
        /// <summary>
        /// Each point and the radius follow one pattern. SetX(value) passes true for
        /// logOwnerWarning, SetX(value, flag) calls SetValue, and SetXLazy calls SetLazyValue. The
        /// private _ValueInner method is the callback both use to write the stored value, and none
        /// of them revalidates the arc.
        /// </summary>
        protected void SetPtFrom(Point2d value, bool logOwnerWarning)
        {
            _ptFrom.SetValue(this, SetPtFrom_ValueInner, value, logOwnerWarning);
        }
        protected void SetPtFromLazy(Point2d value, bool logOwnerWarning)
        {
            _ptFrom.SetLazyValue(this, SetPtFrom_ValueInner, value, logOwnerWarning);
        }
        void SetPtFrom_ValueInner(Point2d value)
        {
            _ptFrom.SetValueInner(value);
        }

        // Use property instead of field to reflect custom processing requirements
        protected void SetPtTo(Point2d value) { SetPtTo(value, true); }
        protected void SetPtTo(Point2d value, bool logOwnerWarning)
        {
            _ptTo.SetValue(this, SetPtTo_ValueInner, value, logOwnerWarning);
        }
        protected void SetPtToLazy(Point2d value, bool logOwnerWarning)
        {
            _ptTo.SetLazyValue(this, SetPtTo_ValueInner, value, logOwnerWarning);
        }
        void SetPtTo_ValueInner(Point2d value)
        {
            _ptTo.SetValueInner(value);
        }

        // Use property instead of field to reflect custom processing requirements
        protected void SetPtMid(Point2d value) { SetPtMid(value, true); }
        protected void SetPtMid(Point2d value, bool logOwnerWarning)
        {
            _ptMid.SetValue(this, SetPtMid_ValueInner, value, logOwnerWarning);
        }
        protected void SetPtMidLazy(Point2d value, bool logOwnerWarning)
        {
            _ptMid.SetLazyValue(this, SetPtMid_ValueInner, value, logOwnerWarning);
        }
        void SetPtMid_ValueInner(Point2d value)
        {
            _ptMid.SetValueInner(value);
        }

        // Use property instead of field to reflect custom processing requirements
        protected void SetPtCenter(Point2d value) { SetPtCenter(value, true); }
        protected void SetPtCenter(Point2d value, bool logOwnerWarning)
        {
            _ptCenter.SetValue(this, SetPtCenter_ValueInner, value, logOwnerWarning);
        }
        protected void SetPtCenterLazy(Point2d value, bool logOwnerWarning)
        {
            _ptCenter.SetLazyValue(this, SetPtCenter_ValueInner, value, logOwnerWarning);
        }
        void SetPtCenter_ValueInner(Point2d value)
        {
            _ptCenter.SetValueInner(value);
        }

        // Use property instead of field to reflect custom processing requirements
        protected void SetRadius(double value) { SetRadius(value, true); }
        protected void SetRadius(double value, bool logOwnerWarning)
        {
            _radius.SetValue(this, SetRadius_ValueInner, value, logOwnerWarning);
        }
        protected void SetRadiusLazy(double value, bool logOwnerWarning)
        {
            _radius.SetLazyValue(this, SetRadius_ValueInner, value, logOwnerWarning);
        }
        void SetRadius_ValueInner(double value)
        {
            _radius.SetValueInner(value);
        }
        #endregion
    }
    #endregion
}

namespace Gartatec.Fep.Model.Shapes
{
    #region FrameArc
    public abstract partial class FrameArc :  IXmlable
    {
        #region Construct
        #endregion

        #region Override
        /// <summary>
        /// Every dirty mark is followed by Validate in the same call, so code that calls SetDirty
        /// never leaves the arc dirty without a validation pass.
        /// </summary>
        protected override void SetDirty()
        {
            base.SetDirty();
            Validate();
        }
        /// <summary>
        /// Same steps as SetDirty, but it calls the base version directly. An override of SetDirty
        /// in a subclass is therefore not run when the setters and the three-point constructor
        /// revalidate.
        /// </summary>
        protected void Revalidate()
        {
            base.SetDirty();
            Validate();
        }
        #endregion
    }
    #endregion

    #region IProperty
    abstract partial class FrameArc : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raising with a null name, as FromXml does, tells INotifyPropertyChanged listeners that
        /// all properties may have changed.
        /// </summary>
        protected void OnPropertyChanged(string name)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
    #endregion

    #region ISelectable implementation
    partial class FrameArc : IFrameLine
    {
        /// <summary>
        /// Arcs report GeoType.Line, the same value FrameLine returns.
        /// </summary>
        public GeoType GeoType
        {
            get { return GeoType.Line; }
        }
        /// <summary>
        /// A skipped shape returns false without OnEnter. Otherwise OnEnter and OnLeave bracket
        /// EnumrateShape, and the finally block makes OnLeave run even when EnumrateShape returns
        /// true or throws. The method returns true only when EnumrateShape does.
        /// </summary>
        public virtual bool Traverse(IShapeEnumerator se)
        {
            Debug.Assert(typeof(IFrameLine).IsAssignableFrom(this.GetType()));
            if (se.Skip(this))
                return false;

            se.OnEnter(this, typeof(IFrameLine));
            try
            {
                if (se.EnumrateShape(this))
                    return true;
            }
            finally
            {
                se.OnLeave(this, typeof(IFrameLine));
            }
            return false;
        }
    }
    #endregion

    #region IShape implementation
    partial class FrameArc : IFrameLine
    {
        #region Field
        /// <summary>
        /// Backing field for Parent, passed by reference so the Shape helpers can read and replace
        /// it.
        /// </summary>
        IShape _parent;
        #endregion

        #region IShape
        public IShape Parent
        {
            get
            {
                return Shape.GetParent(ref _parent);
            }
            set
            {
                Shape.SetParent(this, ref _parent, value);
            }
        }

        public IModel Model
        {
            get
            {
                return Shape.GetModel(this);
            }
        }

        /// <summary>
        /// Plain flag with no logic here; it starts false.
        /// </summary>
        public bool EverInModel
        {
            get; set;
        }
        #endregion
    }
    #endregion

    #region IXmlable implementation
    partial class FrameArc : IFrameLine
    {
        #region IXmlable
        /// <summary>
        /// Each point and radius lookup passes the current stored value as its fallback, so an
        /// attribute missing from the element leaves that value unchanged. isActived falls back to
        /// false instead, so an element without it loads as inactive even though the constructors
        /// default to true.
        /// </summary>
        public virtual void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            SetPtFrom(XmlGeoToolkit.GetPoint2dAttribute(xmlEle, "from", _ptFrom));
            SetPtTo(XmlGeoToolkit.GetPoint2dAttribute(xmlEle, "to", _ptTo));
            SetPtMid(XmlGeoToolkit.GetPoint2dAttribute(xmlEle, "mid", _ptMid));
            SetPtCenter(XmlGeoToolkit.GetPoint2dAttribute(xmlEle, "center", _ptCenter));
            SetRadius(XmlToolkit.GetDoubleAttribute(xmlEle, "radius", _radius));
            SetIsActive(xmlEle.GetBoolAttribute("isActived", false));
            // One null-named notification covers all the loaded values.
            OnPropertyChanged(null);
        }

        /// <summary>
        /// Writes the same attribute names that FromXml reads, including the spelling isActived;
        /// renaming either side breaks round-tripping.
        /// </summary>
        public virtual void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            XmlGeoToolkit.SetAttribute(xmlEle, "from", _ptFrom);
            XmlGeoToolkit.SetAttribute(xmlEle, "to", _ptTo);
            XmlGeoToolkit.SetAttribute(xmlEle, "mid", _ptMid);
            XmlGeoToolkit.SetAttribute(xmlEle, "center", _ptCenter);
            xmlEle.SetAttribute("radius", _radius);
            xmlEle.SetAttribute("isActived", _isActive.Value);
        }
        #endregion
    }
    #endregion

    #region ILine2dObj implementation
    // _isActive, ture: 线段为活动的，可访问，操作并受影响; false: inactive
    partial class FrameArc : IFrameLine
    {
        /// <summary>
        /// Returns the arc itself as a Line2dObj.
        /// </summary>
        public Line2dObj GeoLine { get { return this; } }
        #region Fields
        /// <summary>
        /// Starts as the default wrapper; every constructor then sets it to true.
        /// </summary>
        ShapeValueSt<bool> _isActive = default(ShapeValueSt<bool>);
        #endregion

        #region Properties
        // _isActive, ture: 线段为活动的，可访问，操作并受影响; false: inactive
        public virtual bool IsActive
        {
            get { return _isActive.Value; }
            set { SetIsActive(value); }
        }

        // Use property instead of field to reflect custom processing requirements
        protected void SetIsActive(bool value) { SetIsActive(value, true); }
        protected void SetIsActive(bool value, bool logOwnerWarning)
        {
            _isActive.SetValue(this, SetIsActive_ValueInner, value, logOwnerWarning);
        }
        protected void SetIsActiveLazy(bool value, bool logOwnerWarning)
        {
            _isActive.SetLazyValue(this, SetIsActive_ValueInner, value, logOwnerWarning);
        }
        void SetIsActive_ValueInner(bool value)
        {
            _isActive.SetValueInner(value);
        }
        #endregion

        #region Construct
        public FrameArc()
        {
            SetIsActive(true);
        }
        /// <summary>
        /// Only the endpoints and the on-arc point are set here; this constructor does not assign
        /// the center or radius. Revalidate runs at the end because the setters called before it do
        /// not validate.
        /// </summary>
        public FrameArc(Point2d ptFrom, Point2d ptTo, Point2d ptOn)
        {
            SetIsActive(true);
            SetPtFrom(ptFrom);
            SetPtTo(ptTo);
            SetPtMid(ptOn);
            Revalidate();
        }
        /// <summary>
        /// Copies all five values from another arc, including its radius and center, and then calls
        /// Validate alone without marking the arc dirty first.
        /// </summary>
        public FrameArc(Arc2dAbs rhs)
        {
            SetIsActive(true);
            SetPtFrom(rhs.From);
            SetPtTo(rhs.To);
            SetPtMid(rhs.MidPoint);
            SetRadius(rhs.Radius);
            SetPtCenter(rhs.Center);
            Validate();
        }
        #endregion

        #region Abstract
        public abstract ShapeType ShapeType { get; }
        #endregion

        #region Override
        // Geometry misc.----------------------------------------
        public override Point2d From
        {
            get
            {
                return this._ptFrom;
            }
            // Public setters store the point through SetFromInner and then Revalidate. The
            // SetXInner overrides below only store the value and do no validation.
            set
            {
                SetFromInner(value);
                Revalidate();
            }
        }

        protected override void SetFromInner(Point2d ptFrom)
        {
            SetPtFrom(ptFrom);
        }

        public override Point2d To
        {
            get
            {
                return this._ptTo;
            }
            set
            {
                SetToInner(value);
                Revalidate();
            }
        }

        protected override void SetToInner(Point2d ptTo)
        {
            SetPtTo(ptTo);
        }

        public override Point2d OnArc
        {
            get { return this._ptMid; }
            set
            {
                SetOnArcInner(value);
                Revalidate();
            }
        }

        protected override void SetOnArcInner(Point2d ptOnArc)
        {
            SetPtMid(ptOnArc);
        }
        /// <summary>
        /// Validate runs after the base transform has changed the geometry; SetDirty is not called
        /// here.
        /// </summary>
        public override void Transform(Matrix2d matrix)
        {
            base.Transform(matrix);
            Validate();
        }
        #endregion
    }
    #endregion

    #region Arc implementation
    partial class FrameArc : Arc2dAbs
    {
        // Radius
        #region Override
        public override double Radius
        {
            // An invalid arc reports radius 0, while RadiusInner below still returns the stored
            // value.
            get
            {
                if (!IsValid)
                    return 0;
                return _radius;
            }
        }
        protected override double RadiusInner
        {
            get { return _radius; }
        }
        protected override void SetRadiusInner(double radius)
        {
            SetRadius(radius);
        }
        #endregion

        // Center
        #region Protected
        #endregion

        #region Override
        public override Point2d Center
        {
            // An invalid arc reports a default Point2d as its center; CenterInner returns the
            // stored point either way.
            get
            {
                if (!IsValid)
                    return new Point2d();
                return _ptCenter;
            }
        }

        protected override Point2d CenterInner
        {
            get { return _ptCenter; }
        }
        protected override void SetCenterInner(Point2d pt)
        {
            SetPtCenter(pt);
        }
        #endregion
    }
    #endregion
}
