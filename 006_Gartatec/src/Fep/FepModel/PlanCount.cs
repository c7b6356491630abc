/*
 * Models a counting point that sits inside a parent plan area and is assigned products. Its values
 * live in ShapeValueSt wrappers that change only through the SetX/SetXLazy helpers. It stores an
 * absolute Position and a RelativePos inside the parent IPlanArea, and keeps the two in step
 * through FepShape: setting Position or Parent recomputes RelativePos, and UpdateAbsolutePos goes
 * the other way. A single Count Assignment supplies the products that decide the symbol size and
 * the repetition. The symbol's shown length follows the first product unless an explicit size is
 * stored. Persistence goes through FromXml/ToXml, and cleanup runs through the delayed Update
 * path.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Xml;
using Gartatec.Fep.Model;
using Gartatec.Fep.Model.Shapes;
using Gartatec.GeometryLib;
using Gartatec.Production;
using Gartatec.Xmlable;


namespace Gartatec.Fep.FepModel
{
    /// <summary>
    /// 表示布计数监视器
    /// </summary>
    [Xmlable("PlanCount", IsUnique = true)]
    class PlanCount : IPlanCount, IPhotoShape, IDelayUpdate
    {
        /// <summary>
        /// 无效曝光区域标记。
        /// </summary>
        static readonly Point2d _errRelativePos = new Point2d(-1, -1);
        /// <summary>
        /// Symbol length used when no explicit size is stored and the assignment has no first
        /// product.
        /// </summary>
        static public readonly double SymbolSizeDef = 812.8;

        public PlanCount()
        {
            // Every instance starts with an empty Count assignment, so _assignment is never null;
            // FromXml replaces it with the one it loads.
            _assignment = new Assignment(AssignType.Count, this);
        }
  
        #region LayoutShape 公共成员
        
        public string ShapeId { get; set; } //在布局元素数据库中的标识串

        #region Repetition
        private ShapeValueSt<int> _repetition = new ShapeValueSt<int>(1);

        protected void SetRepetition(int value)
        {
            SetRepetition(value, true);
        }

        protected void SetRepetition(int value, bool logOwnerWarning)
        {
            _repetition.SetValue(this, SetRepetition_ValueInner, value, logOwnerWarning);
        }

        protected void SetRepetitionLazy(int value, bool logOwnerWarning)
        {
            _repetition.SetLazyValue(this, SetRepetition_ValueInner, value, logOwnerWarning);
        }

        private void SetRepetition_ValueInner(int value)
        {
            _repetition.SetValueInner(value);
        }
        #endregion  //Repetition
        ////////////////////////////////////////

        /// <summary>公版写入位置</summary>
        private ShapeValueSt<Point2d> _position = new ShapeValueSt<Point2d>();
        //公版写入位置

        /// <summary>exposureArea 监视区域</summary>
        private ShapeValueSt<Point2d> _relativePos = new ShapeValueSt<Point2d>(_errRelativePos);
        //exposureArea 监视区域

        private ShapeValueSt<double?> _symbolSize = new ShapeValueSt<double?>();
        //符号尺寸
    
        private ShapeValueSt<Angle> _symbolAngle = new ShapeValueSt<Angle>(Angle.Right);
        //符号角度
 
        protected ShapeValueSt<bool> _symbolReflected = new ShapeValueSt<bool>(false);
        //符号是否镜像
    
        public Point2d PointPos
        {
            get { return _position.Value; }
        }

        protected void SetPosition(Point2d value)
        {
            SetPosition(value, true);
        }

        protected void SetPosition(Point2d value, bool logOwnerWarning)
        {
            _position.SetValue(this, SetPosition_ValueInner, value, logOwnerWarning);
        }

        protected void SetPositionLazy(Point2d value, bool logOwnerWarning)
        {
            _position.SetLazyValue(this, SetPosition_ValueInner, value, logOwnerWarning);
        }

        private void SetPosition_ValueInner(Point2d value)
        {
            _position.SetValueInner(value);
        }

        public Point2d Position
        {
            get { return _position.Value; }
            set
            {
                // An unchanged value returns early, so equal assignments do not record a change or
                // recompute the relative position.
                if (_position.Value == value)
                    return;
                SetPosition(value);
                // RelativePos is derived from the new absolute point and the current parent, so
                // the two stay consistent after a move.
                InitRelativePos();
            }
        }

        protected void SetRelativePos(Point2d value)
        {
            SetRelativePos(value, true);
        }

        protected void SetRelativePos(Point2d value, bool logOwnerWarning)
        {
            _relativePos.SetValue(this, SetRelativePos_ValueInner, value, logOwnerWarning);
        }

        protected void SetRelativePosLazy(Point2d value, bool logOwnerWarning)
        {
            _relativePos.SetLazyValue(this, SetRelativePos_ValueInner, value, logOwnerWarning);
        }

        private void SetRelativePos_ValueInner(Point2d value)
        {
            _relativePos.SetValueInner(value);
        }
        
        public virtual Point2d RelativePos
        {
            get { return _relativePos.Value; }
            set { SetRelativePos(value); }
        }

        /// <summary>
        /// When FepShape cannot map the point into the parent area (it returns null), the (-1,-1)
        /// marker is stored; that lies outside [0,1], so IsValid turns false and UpdateAbsolutePos
        /// stops moving the shape.
        /// </summary>
        protected virtual void InitRelativePos()
        {
            var rp = FepShape.GetRelativePos(Parent as IPlanArea, _position.Value);
            if (rp == null)
                SetRelativePos(_errRelativePos);
            else
                SetRelativePos(rp.Value);
        }
        
        protected void SetSymbolSize(double? value)
        {
            SetSymbolSize(value, true);
        }

        protected void SetSymbolSize(double? value, bool logOwnerWarning)
        {
            _symbolSize.SetValue(this, SetSymbolSize_ValueInner, value, logOwnerWarning);
        }

        protected void SetSymbolSizeLazy(double? value, bool logOwnerWarning)
        {
            _symbolSize.SetLazyValue(this, SetSymbolSize_ValueInner, value, logOwnerWarning);
        }

        private void SetSymbolSize_ValueInner(double? value)
        {
            _symbolSize.SetValueInner(value);
        }

        protected void SetSymbolAngle(Angle value)
        {
            SetSymbolAngle(value, true);
        }

        protected void SetSymbolAngle(Angle value, bool logOwnerWarning)
        {
            _symbolAngle.SetValue(this, SetSymbolAngle_ValueInner, value, logOwnerWarning);
        }

        protected void SetSymbolAngleLazy(Angle value, bool logOwnerWarning)
        {
            _symbolAngle.SetLazyValue(this, SetSymbolAngle_ValueInner, value, logOwnerWarning);
        }

        private void SetSymbolAngle_ValueInner(Angle value)
        {
            _symbolAngle.SetValueInner(value);
        }

        public Vector2d SymbolVector
        {
            get
            {
                // The length comes from the explicit size if one is stored, else from the first
                // product's SymbolSize, else from SymbolSizeDef. With no stored size and no
                // product, the vector is 812.8 long at the stored angle, which defaults to
                // Angle.Right.
                var p = _assignment.FirstProduct;
                double len =_symbolSize.Value ??
                            ((p != null) ? p.SymbolSize : SymbolSizeDef);
                return new Vector2d(len, _symbolAngle);
            }
            set
            {
                // Unchanged vectors and vectors shorter than Markup.Symbol_MinSize are ignored, so
                // a symbol cannot be shrunk below the minimum.
                if (SymbolVector == value || value.Length < Markup.Symbol_MinSize)
                    return;
                var p = _assignment.FirstProduct;
                double? symbolSize = value.Length;
                // A length equal to the product's size is stored as null, so the symbol keeps
                // following the product. With a product size of 500, setting length 500 stores
                // null; if the first product later has size 600, the getter returns 600.
                if (p != null && p.SymbolSize.AreGeoEqual(value.Length))
                    symbolSize = null;
                SetSymbolSize(symbolSize);
                SetSymbolAngle(value.Angle);
                OnPropertyChanged("SymbolVector");
            }
        }

        //Shape.transform() 会用到它
        protected void SetSymbolReflected(bool value)
        {
            SetSymbolReflected(value, true);
        }

        //Shape.transform() 会用到它
        protected void SetSymbolReflectedLazy(bool value, bool logOwnerWarning)
        {
            _symbolReflected.SetLazyValue(this, SetSymbolReflected_ValueInner, value, logOwnerWarning);
        }

        //Shape.transform() 会用到它
        protected void SetSymbolReflected(bool value, bool logOwnerWarning)
        {
            _symbolReflected.SetValue(this, SetSymbolReflected_ValueInner, value, logOwnerWarning);
        }

        //Shape.transform() 会用到它
        private void SetSymbolReflected_ValueInner(bool value)
        {
            _symbolReflected.SetValueInner(value);
        }

        public bool SymbolReflected
        {
            get { return _symbolReflected.Value; }
            set
            {
                if (_symbolReflected.Value == value)
                    return;
                SetSymbolReflected(value);
                OnPropertyChanged("SymbolReflected");
            }
        }

        /// <summary>
        /// True only when both relative coordinates lie in [0,1], inclusive within geometric
        /// tolerance; the (-1,-1) marker always fails.
        /// </summary>
        public virtual bool IsValid
        {
            get
            {
                return _relativePos.Value.X.AreGeoGreaterOrEqual(0) &&
                        _relativePos.Value.X.AreGeoLessOrEqual(1) &&
                        _relativePos.Value.Y.AreGeoGreaterOrEqual(0) &&
                        _relativePos.Value.Y.AreGeoLessOrEqual(1);
            }
        }

        public virtual void UpdateAbsolutePos()
        {
            // Invalid shapes keep their current absolute position instead of being moved to a
            // point computed from the marker.
            if (!IsValid) return;
            var p = FepShape.GetAbsolutePos(Parent as IPlanArea, _relativePos.Value);
            // If the parent can no longer map the relative point, the shape is marked invalid
            // rather than moved.
            if (p == null)
                SetRelativePos(_errRelativePos);
            else
                SetPosition(p.Value);
        }

        #endregion  //LayoutShape 公共成员

        #region 实现 INotifyPropertyChanged
        /// <summary>
        /// 属性值发生改变时发生。
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
        #endregion  //实现 INotifyPropertyChanged

        #region 实现 IShape 的相关接口和成员

        public virtual ShapeType ShapeType
        {
            get { return ShapeType.Extended; }
        }

        public GeoType GeoType
        {
            get { return GeoType.PointAndText; }
        }

        public virtual bool Traverse(IShapeEnumerator se)
        {
            // A skipped shape returns false without OnEnter/OnLeave being called.
            if (se.Skip(this))
                return false;

            se.OnEnter(this, typeof(IPlanCount));
            // The finally block pairs OnLeave with OnEnter even when EnumrateShape throws or
            // returns early; the result of EnumrateShape is passed back to the caller.
            try
            {
                if (se.EnumrateShape(this))
                    return true;
            }
            finally
            {
                se.OnLeave(this, typeof(IPlanCount));
            }
            return false;
        }

        #region Parent/Model/EverInModel
        private IShape _parent;

        public IShape Parent
        {
            get { return Shape.GetParent(ref _parent); }
            set 
            { 
                Shape.SetParent(this, ref _parent, value);
                // Only a non-null parent triggers recomputation; clearing the parent leaves the
                // last relative position as it was.
                if (value != null)
                    InitRelativePos();
            }
        }

        public IModel Model
        {
            get { return Shape.GetModel(this); }
        }

        private bool _everInModel = false;

        public bool EverInModel
        {
            get { return _everInModel; }
            set { _everInModel = value; }
        }

        #endregion  //Parent/Model/EverInModel

        #region 实现 IXmlable 的相关成员

        public virtual void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            ShapeId = XmlToolkit.GetAttribute(xmlEle, "shapeId");
            SetRepetition(XmlToolkit.GetInt32Attribute(xmlEle, "repetition", 1));
            XmlModellToolkit.LoadPhotos(this, xmlEle, cnt, "photos");
            // The loaded assignment replaces the one made in the constructor; a missing or
            // non-Assignment child falls back to a fresh empty Count assignment.
            _assignment = XmlToolkit.FromChildElement(xmlEle, cnt, "assignment") as Assignment;
            if (_assignment == null)
                _assignment = new Assignment(AssignType.Count, this);
            // Missing position attributes keep the current values. SetPosition is used instead of
            // the Position setter, so the stored relative position is read as saved and not
            // recomputed.
            SetPosition(xmlEle.GetPoint2dAttribute("position", _position.Value));
            SetRelativePos(xmlEle.GetPoint2dAttribute("relativePos", _relativePos.Value));
            SetSymbolSize(XmlToolkit.GetAttributeAsDouble(xmlEle, "symbolSize"));
            SetSymbolAngle(xmlEle.GetAngleAttribute("symbolAngle", Angle.Right));
            SetSymbolReflected(XmlToolkit.GetBoolAttribute(xmlEle, "symbolReflected", false));
            // A null property name tells listeners that every property may have changed.
            OnPropertyChanged(null);
        }

        public virtual void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            XmlToolkit.SetAttribute(xmlEle, "shapeId", ShapeId); //在布局元素数据库中的标识串
            XmlToolkit.SetAttribute(xmlEle, "repetition", _repetition, 1);
            XmlModellToolkit.SavePhotos(this, xmlEle, cnt, "photos");
            // An empty assignment is not written; on reload FromXml recreates an empty one.
            if (!_assignment.IsEmpty)
                XmlToolkit.ToChildElement(xmlEle, cnt, "assignment", _assignment);
            xmlEle.SetAttribute("position", _position.Value);
            xmlEle.SetAttribute("relativePos", _relativePos.Value);
            // Only an explicit size is saved; a null size, meaning "follow the product", is left
            // out, and reading it back gives null again.
            if (_symbolSize.Value != null)
                XmlToolkit.SetAttribute(xmlEle, "symbolSize", _symbolSize.Value.Value);
            xmlEle.SetAttribute("symbolAngle", _symbolAngle, Angle.Right);
            XmlToolkit.SetAttribute(xmlEle, "symbolReflected", _symbolReflected, false);
        }

        #endregion  //实现 IXmlable 的相关成员

        #endregion  //实现 IShape 的相关接口和成员

        #region 实现 IPhotoShape 的相关成员

        readonly ObservableCollection<IPhotoData> _photos = new ObservableCollection<IPhotoData>();

        public IList<IPhotoData> Photos
        {
            get { return _photos; }
        }
        #endregion //实现 IPhotoShape 的相关成员

        #region 实现 IDelayUpdate 的相关成员

        public bool Delayed { get; set; }

        public void Update(bool delay)
        {
            // Shape.UpdateDelayShape decides whether to run now or defer; UpdateInner does the
            // actual work.
            Shape.UpdateDelayShape(this, delay, UpdateInner);
        }

        /// <summary>
        /// A count that still has products is kept. Otherwise it removes itself from its parent
        /// area's PlanCounts, but only when that area has never been in a model.
        /// </summary>
        protected virtual void UpdateInner(bool delayedUpdate)
        {
            if (!_assignment.IsEmpty) return;
            var pa = Parent as IPlanArea;
            if (pa != null && !Shape.IsEverInModel(pa))
                pa.PlanCounts.Remove(this);
        }
        #endregion  //实现 IDelayUpdate 的相关成员

        #region 实现 IPlanCount 的相关成员

        public int Repetition
        {
            get
            {
                // A stored value above 1 wins; otherwise the Times of the first legacy
                // IMultiProduct is used, or 1. For example, stored 1 with a multi-product of Times
                // 3 reports 3.
                return (_repetition > 1) ? _repetition : TimesFromLegacyMultiProduct;
            }
            set
            {
                // Values below 1 are clamped, so 0 or -5 become 1 before the equality check.
                value = Math.Max(1, value);
                if (value == _repetition.Value) return;
                SetRepetition(value);
                // Once an explicit repetition is set, legacy multi-products are replaced by their
                // base products, so their Times no longer feeds the getter.
                ConvertLegacyMultiProduct();
                // Marks the assignment's usage as needing recalculation, because the repetition
                // changes the count.
                _assignment.NotifyUsageDirty(false);
            }
        }

        /// <summary>
        /// Returns the Times of the first IMultiProduct among the products, or 1 when there is
        /// none.
        /// </summary>
        int TimesFromLegacyMultiProduct
        {
            get
            {
                foreach (var p in _assignment.Products)
                {
                    var mp = p as IMultiProduct;
                    if (mp != null)
                        return mp.Times;
                }
                return 1;
            }
        }

        /// <summary>
        /// Multi-products are collected first and replaced afterwards, so the product collection is
        /// not changed while it is being enumerated.
        /// </summary>
        void ConvertLegacyMultiProduct()
        {
            List<IMultiProduct> tmpL = null;
            foreach (var p in _assignment.Products)
            {
                var mp = p as IMultiProduct;
                if (mp == null)
                    continue;
                if (tmpL == null)
                    tmpL = new List<IMultiProduct>();
                tmpL.Add(mp);
            }
            if (tmpL == null)
                return;
            foreach (var p in tmpL)
            {
                _assignment.RemoveProduct(p);
                // Each multi-product is swapped for its BaseProduct inside the same assignment.
                _assignment.Assign(p.BaseProduct, true);
            }
        }

        /// <summary>
        /// 该计数器的时序集合。
        /// </summary>
        public IEnumerable<IAssignment> Assignments
        {
            // Yields exactly one item: the Count assignment.
            get { yield return _assignment; }
        }

        //从时序集合里找方法
        public IAssignment GetAssignment(AssignType at)
        {
            // Only AssignType.Count has an assignment; every other type returns null.
            switch (at)
            {
                case AssignType.Count:
                    return _assignment;
            }
            return null;
        }

        public Point2d? CountAssignmentPos
        {
            get { return PointPos; }
        }

        public bool HasProduct
        {
            get
            {
                return !_assignment.IsEmpty;
            }
        }

        /// <summary>
        /// 布局元素生成的预计产品部分发生变化。
        /// </summary>
        /// <param name="ag">锁定布局元素生成的产量</param>
        /// <param name="oldFirst"></param>
        /// <param name="surface">产量变化是由曝光面引发的(为 false)，还是直接改变引发 </param>
        public void OnAssignmentChanged(IAssignment ag, IProduct oldFirst, bool surface)
        {
            // A foreign assignment is logged but processed anyway, using its first product.
            if (ag != _assignment)
                LogFepModel.LogWarn("PlanCount.OnAssignmentChanged abnormal argument.");
            var p = ag.FirstProduct;
            // The symbol is rescaled only when the first product changed by model and has a
            // symbol. The direction is kept, and the length becomes the product's size, which the
            // SymbolVector setter stores as null so it keeps following that product.
            if (p != null
                && !p.IsSameWith(oldFirst, ProdCompareType.Model)
                && p.Symbol != null
                )
                SymbolVector = SymbolVector.Normalized * ag.FirstProduct.SymbolSize;
            // A delayed update lets UpdateInner remove the count later if the assignment became
            // empty.
            Update(true);
        }

        private Assignment _assignment;

        public IAssignment CountAssignment
        {
            get { return _assignment; }
        }

        #endregion  //实现 IPlanCount 的相关成员
    }
}
