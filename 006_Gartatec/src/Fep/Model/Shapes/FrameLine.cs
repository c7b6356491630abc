/*
 * Stores a straight segment's two endpoints in ShapeValueSt wrappers and exposes them through
 * Line2dAbs's From and To. The same code also handles XML persistence, an active flag, shape-tree
 * traversal and parent links. Writes pass through SetPtFrom, SetPtTo and SetIsActive, which hand
 * the wrapper the owner, a callback that stores the raw value, and the logOwnerWarning flag. Every
 * constructor chains to the parameterless one, so IsActive is true before any endpoint is set.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Xml;
using Gartatec.GeometryLib;
using Gartatec.Xmlable;

namespace Gartatec.Fep.Model.Shapes
{
    #region Partial class FrameLine
    public abstract partial class FrameLine : Line2dAbs
    {
        #region
        /// <summary>
        /// Private here, so subclasses change endpoints only through the protected setters or the
        /// From and To properties.
        /// </summary>
        private ShapeValueSt<Point2d> _ptFrom, _ptTo;

        // Use property instead of field to reflect custom processing requirements
        protected void SetPtFrom(Point2d value) { SetPtFrom(value, true); }
        /// <summary>
        /// SetPtFrom(value) passes true for logOwnerWarning. The Lazy variant calls SetLazyValue
        /// instead of SetValue, and both use SetPtFrom_ValueInner as the callback that writes the
        /// stored point. SetPtTo and its variants below mirror this.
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
        #endregion
    }
    #endregion
}

namespace Gartatec.Fep.Model.Shapes
{
    #region
    public abstract partial class FrameLine : IXmlable
    {
        #region IXmlable
        /// <summary>
        /// Attribute names here are From and To, capitalised, unlike the lowercase names FrameArc
        /// uses, so the two element formats are not interchangeable. A missing point attribute
        /// falls back to the current endpoint; a missing isActived falls back to false, making the
        /// line inactive.
        /// </summary>
        public virtual void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            SetPtFrom(XmlGeoToolkit.GetPoint2dAttribute(xmlEle, "From", _ptFrom.Value));
            SetPtTo(XmlGeoToolkit.GetPoint2dAttribute(xmlEle, "To", _ptTo.Value));
            SetIsActive(xmlEle.GetBoolAttribute("isActived", false));
            OnPropertyChanged(null);
        }
        /// <summary>
        /// Must keep the same attribute names and spelling as FromXml for the data to load back.
        /// </summary>
        public virtual void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            XmlGeoToolkit.SetAttribute(xmlEle, "From", _ptFrom.Value);
            XmlGeoToolkit.SetAttribute(xmlEle, "To", _ptTo.Value);
            xmlEle.SetAttribute("isActived", _isActive.Value);
        }
        #endregion

        #region Construct
        public FrameLine()
        {
            SetIsActive(true);
        }
        public FrameLine(Point2d from, Point2d to)
            : this()
        {
            SetPtFrom(from);
            SetPtTo(to);
        }
        /// <summary>
        /// The end point is from plus the vector: from (1, 2) and vt (3, 0) give to (4, 2).
        /// </summary>
        public FrameLine(Point2d from, Vector2d vt)
            : this(from, from + vt)
        { }

        /// <summary>
        /// Copies only the endpoints of another line.
        /// </summary>
        public FrameLine(Line2dAbs rhs)
            : this(rhs.From, rhs.To)
        { }
        #endregion
    }
    #endregion

    #region
    public abstract partial class FrameLine :  INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// A null name, as sent by FromXml, signals that all properties may have changed.
        /// </summary>
        protected void OnPropertyChanged(string name)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
    #endregion

    #region ISelectable implementation
    public abstract partial class FrameLine : IFrameLine
    {
        public GeoType GeoType
        {
            get { return GeoType.Line; }
        }
        /// <summary>
        /// A skipped shape returns false without entering. Otherwise the finally block makes
        /// OnLeave always follow OnEnter, and the result is true only when EnumrateShape returns
        /// true.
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
    public abstract partial class FrameLine : IFrameLine
    {
        #region Field
        IShape _parent;
        #endregion

        #region IShape
        /// <summary>
        /// Storage is delegated to the Shape helpers, which take the backing field by reference.
        /// </summary>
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

        public bool EverInModel
        {
            get; set;
        }
        #endregion
    }
    #endregion

    #region ILine2dObj implementation
    // _isActive, ture: 线段为活动的，可访问，操作并受影响; false: inactive
    public abstract partial class FrameLine : ILineShape
    {
        public Line2dObj GeoLine { get { return this; } }
        #region Fields
        /// <summary>
        /// Default wrapper until a constructor sets it to true.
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
            // Unlike in FrameArc, these setters store the endpoint with no SetDirty or Validate
            // call.
            set
            {
                SetPtFrom(value);
            }
        }

        public override Point2d To
        {
            get
            {
                return this._ptTo;
            }
            set
            {
                SetPtTo(value);
            }
        }
        #endregion
    }
    #endregion
}
