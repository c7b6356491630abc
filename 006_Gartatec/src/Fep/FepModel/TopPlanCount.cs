/*
 * Models a top-level counting point whose parent is a layer rather than a plan area, so relative
 * positioning is turned off. RelativePos is always the origin and setting it does nothing,
 * InitRelativePos and UpdateAbsolutePos are no-ops, and IsValid is always true, so only the
 * absolute Position matters. It adds a Phase string and an IsActive flag, stored through the same
 * ShapeValueSt helpers as the base class, and writes both to XML next to the base attributes. The
 * geometric operations all go through the Position setter, while the label and duplication members
 * are fixed values that ignore writes.
 */
using Gartatec.Xmlable;
using Gartatec.Fep.Model;
using Gartatec.Fep.Model.Shapes;
using System.Xml;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.FepModel
{
    /// <summary>
    /// 表示顶层的计数监视点
    /// </summary>
    [Xmlable("TopPlanCount", IsUnique = true)]
    class TopPlanCount : PlanCount, ITopPlanCount
    {
        #region Phase, IsActive

        /// <summary>
        /// 装备发生变化
        /// </summary>
        protected ShapeValueSt<string> _phase = new ShapeValueSt<string>(string.Empty);
        //曝光时机指示代号

        /// <summary>
        /// 是否曝光
        /// </summary>
        protected ShapeValueSt<bool> _isActive = new ShapeValueSt<bool>(true);
        
        protected void SetPhase(string value)
        {
            SetPhase(value, true);
        }

        protected void SetPhase(string value, bool logOwnerWarning)
        {
            _phase.SetValue(this, SetPhase_ValueInner, value, logOwnerWarning);
        }

        protected void SetPhaseLazy(string value, bool logOwnerWarning)
        {
            _phase.SetLazyValue(this, SetPhase_ValueInner, value, logOwnerWarning);
        }

        private void SetPhase_ValueInner(string value)
        {
            _phase.SetValueInner(value);
        }

        protected void SetIsActive(bool value)
        {
            SetIsActive(value, true);
        }

        protected void SetIsActive(bool value, bool logOwnerWarning)
        {
            _isActive.SetValue(this, SetIsActive_ValueInner, value, logOwnerWarning);
        }

        protected void SetIsActiveLazy(bool value, bool logOwnerWarning)
        {
            _isActive.SetLazyValue(this, SetIsActive_ValueInner, value, logOwnerWarning);
        }

        private void SetIsActive_ValueInner(bool value)
        {
            _isActive.SetValueInner(value);
        }

        #endregion  //Phase, IsActive

        #region 常量字段和构造
 
        public TopPlanCount()
        {
        }

        #endregion  //常量字段和构造

        #region 内部逻辑
        
        public override Point2d RelativePos
        {
            // Always returns the origin and ignores writes, because a top-level count has no
            // enclosing area to be relative to.
            get { return new Point2d(); }
            set {}
        }

        protected override void InitRelativePos()
        {
        }

        public override bool IsValid
        {
            // Always valid, so the (-1,-1) marker logic of the base class never applies.
            get { return true; }
        }

        public override void UpdateAbsolutePos()
        {
        }

        protected override void UpdateInner(bool delayedUpdate)
        {
            // The base check handles a plan-area parent; the lines below do the same removal when
            // the parent is a layer that has never been in a model.
            base.UpdateInner(delayedUpdate);
            if (!CountAssignment.IsEmpty)
                return;
            var pa = Parent as IFepLayer;
            if (pa != null && !Shape.IsEverInModel(pa))
                pa.PlanCounts.Remove(this);
        }

        #endregion  //内部逻辑

        #region 实现 IShape 和 ITrackPoint 的相关成员

        public void Transform(Matrix2d matrix)
        {
            Point2d t = Position;
            matrix.Transform(ref t);
            // The Position setter is used so the change is recorded; its relative-position step
            // does nothing here.
            Position = t;
            // A mirroring matrix flips the symbol's reflected flag, so two reflections cancel out.
            if (matrix.IsReflected)
                SymbolReflected = !SymbolReflected;
        }

        public void Rotate(Angle angle)
        {
            var p = Position;
            Point2d.Rotate(ref p, angle);
            Position = p;
        }

        public void RotateAt(Point2d center, Angle angle)
        {
            var p = Position;
            Point2d.RotateAt(ref p, center, angle);
            Position = p;
        }

        public void Offset(Vector2d v)
        {
            // Goes through the Position setter, so a zero vector changes nothing.
            Position += v;
        }

        #endregion  //实现 IShape 和 ITrackPoint 的相关成员

        ////////////////////////////////////////////////////////
        #region 实现 IPhaseable 的相关成员

        public bool IsPhaseable
        {
            get { return true; }
        }

        /// <summary>
        /// 装备发生变化
        /// </summary>
        public string Phase
        {
            get { return _phase; }
            set
            {
                // Null is stored as an empty string, so null and "" count as the same phase and
                // raise no change notification.
                if (value == null) value = string.Empty;
                if (_phase.Value == value) return;
                SetPhase(value);
                OnPropertyChanged("Phase");
            }
        }

        #endregion  //实现 IPhaseable 的相关成员
        /////////////////////////////////////////////////////////
        #region 实现 ITopPlanCount 的相关成员

        /// <summary>
        /// 多产品分布
        /// </summary>
        public int Duplication
        {
            // Always 1; writes are ignored.
            get { return 1; }
            set { }
        }

        /// <summary>
        /// 是否曝光
        /// </summary>
        public bool IsActive
        {
            get { return _isActive.Value; }
            // Unlike Phase, this setter has no equality check and raises no PropertyChanged.
            set { SetIsActive(value); }
        }

        #endregion  //实现 ITopPlanCount 的相关成员
        ////////////////////////////////////////////////////////
        #region 实现 ILabelShape 的相关成员

        public Point2d LabelPosition
        {
            // The label members are fixed, empty and read-only; writes are ignored and
            // UpdateLabelPos does nothing.
            get { return new Point2d(); }
            set { }
        }

        public string Label
        {
            get { return string.Empty; }
            set { }
        }

        public bool IsLabelEditable
        {
            get { return false; }
        }

        public void UpdateLabelPos()
        {
        }

        #endregion  //实现 ILabelShape 的相关成员
        ////////////////////////////////////////////////////////
        #region 实现 IXmlable 的相关成员

        public override void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            // Phase and IsActive are read before the base call, so the base FromXml's closing
            // PropertyChanged(null) also covers them. A missing isActive attribute defaults to
            // true.
            SetPhase(XmlToolkit.GetAttribute(xmlEle, "phase"));
            SetIsActive(XmlToolkit.GetBoolAttribute(xmlEle, "isActive", true));
            base.FromXml(xmlEle, cnt);
        }

        public override void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            // The base attributes are written first, then phase and isActive, with true passed as
            // the default for isActive.
            base.ToXml(xmlEle, cnt);
            XmlToolkit.SetAttribute(xmlEle, "phase", _phase);
            XmlToolkit.SetAttribute(xmlEle, "isActive", _isActive, true);
        }

        #endregion  //实现 IXmlable 的相关成员
        ////////////////////////////////////////////////////////
    }
}
