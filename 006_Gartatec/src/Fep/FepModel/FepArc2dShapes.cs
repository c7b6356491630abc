/*
 * Gives floor and ceiling arcs in the Fep model two assignment slots each and keeps them in step
 * with geometry and XML: a count slot placed at one end of the arc, and a linear slot. Geometry
 * setters and Transform mark the linear slot's usage dirty only when a point or the length really
 * changes. On the floor arc the linear slot is exposed only while MissingWall is true. Its count
 * end can be overridden by the parent floor's Mirrored value. The ceiling arc takes its count end
 * from its floor line instead.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Gartatec.Fep.Model;
using Gartatec.Fep.Model.Shapes;
using Gartatec.GeometryLib;
using Gartatec.Production;
using Gartatec.Xmlable;

namespace Gartatec.Fep.FepModel
{
    #region FepFloorArc

    /// <summary>
    /// Floor arc that always exposes its count slot and exposes its linear slot only while
    /// MissingWall is true; the linear slot is emptied whenever it becomes hidden.
    /// </summary>
    [Xmlable("FepFloorArc", IsUnique = true)]
    class FepFloorArc : FloorArc, IFepFloorLine
    {
        /// <summary>
        /// Init, which every constructor calls, creates both slots, and FromXml replaces them with
        /// a loaded or fresh slot, so they are never null and the other members use them without
        /// null checks.
        /// </summary>
        protected IAssignment _countAssignment;
        protected IAssignment _linearAssignment;

        /// <summary>
        /// Shorthand that stores the count-end flag with owner-warning logging turned on.
        /// </summary>
        protected void SetCountAssignmentOnFrom(bool value)
        { SetCountAssignmentOnFrom(value, true); }

        /// <summary>
        /// Passes this shape and the inner setter to the ShapeValueSt, which decides when the
        /// setter commits the raw flag; the lazy variant differs only in calling SetLazyValue.
        /// </summary>
        protected void SetCountAssignmentOnFrom(bool value, bool logOwnerWarning)
        { _countAssignmentOnFrom.SetValue(this, SetCountAssignmentOnFrom_ValueInner, value, logOwnerWarning); }

        protected void SetCountAssignmentOnFromLazy(bool value, bool logOwnerWarning)
        { _countAssignmentOnFrom.SetLazyValue(this, SetCountAssignmentOnFrom_ValueInner, value, logOwnerWarning); }

        private void SetCountAssignmentOnFrom_ValueInner(bool value)
        { _countAssignmentOnFrom.SetValueInner(value); }

        /// <summary>
        /// Stored count-end flag, where true means the From end; it starts as true and is what
        /// ToXml writes, while CountAssignmentOnFrom may report a different effective value.
        /// </summary>
        protected ShapeValueSt<bool> _countAssignmentOnFrom = new ShapeValueSt<bool>(true);

        public FepFloorArc()
        { Init(); }

        public FepFloorArc(Point2d ptFrom, Point2d ptTo, Point2d ptOn)
            : base(ptFrom, ptTo, ptOn)
        { Init(); }

        public FepFloorArc(Arc2dAbs rhs)
            : base(rhs)
        { Init(); }

        /// <summary>
        /// Both slots are created with this arc as their owner, before any other member can run.
        /// </summary>
        private void Init()
        {
            _countAssignment = new Assignment(AssignType.Count, this);
            _linearAssignment = new Assignment(AssignType.Linear, this);
        }
        #region IFepLine Members

        /// <summary>
        /// Arcs always report one repetition, and writes are discarded.
        /// </summary>
        public int Repetition
        { get { return 1; } set { } }

        /// <summary>
        /// Yields the count slot, then the linear slot only when the wall is missing; with
        /// MissingWall false the sequence has one item.
        /// </summary>
        public IEnumerable<IAssignment> Assignments
        {
            get
            {
                if (IsAssignable)
                    yield return _countAssignment;
                if (IsAssignable && MissingWall)
                    yield return _linearAssignment;
            }
        }

        /// <summary>
        /// Returns null for any type other than Count or Linear, and for Linear while the wall is
        /// present.
        /// </summary>
        public IAssignment GetAssignment(AssignType at)
        {
            if (!IsAssignable)
                return null;
            switch (at)
            {
                case AssignType.Count:
                    return _countAssignment;

                case AssignType.Linear:
                    return MissingWall ? _linearAssignment : null;
            }
            return null;
        }

        public Point2d? CountAssignmentPos
        {
            get
            {
                if (!IsAssignable)
                    return null;
                // Uses the effective flag, so a mirrored floor can move the count position to the
                // other end without changing the stored flag.
                return CountAssignmentOnFrom ? GeoLine.From : GeoLine.To;
            }
        }

        public bool HasProduct
        {
            get
            {
                // A non-empty linear slot counts only while the wall is missing.
                return IsAssignable && (!_countAssignment.IsEmpty
                    || (MissingWall && !_linearAssignment.IsEmpty));
            }
        }

        public void OnAssignmentChanged(IAssignment ag, IProduct oldFirst, bool surface)
        {
            // Only checks that the changed slot is one of this arc's two and logs a warning
            // otherwise; nothing else reacts here.
            if (ag != _countAssignment && ag != _linearAssignment)
                LogFepModel.LogWarn("FepFloorArc.OnAssignmentChanged abnormal.");
        }
        #endregion

        #region IFepFloorLine Members

        /// <summary>返回加工面积段类型</summary>
        public IAssignment CountAssignment
        { get { return IsAssignable ? _countAssignment : null; } }

        public bool CountAssignmentOnFrom
        {
            get
            {
                // A floor parent with a non-null Mirrored value overrides the stored flag
                // entirely; a null Mirrored or a non-floor parent falls back to the stored value.
                var floor = Parent as IFloor;
                if (floor != null)
                {
                    var mirrored = floor.Mirrored;
                    if (mirrored != null)
                        return mirrored.Value;
                }
                return _countAssignmentOnFrom.Value;
            }
        }

        public void ReverseAssignmentOnFrom()
        {
            // Negates the effective value and stores it. On a floor mirrored to true, the stored
            // flag therefore becomes false whatever it held before.
            SetCountAssignmentOnFrom(!CountAssignmentOnFrom);
        }

        public override void ReverseDirection()
        {
            base.ReverseDirection();
            // Negates the raw stored flag and ignores any Mirrored override, so reversing twice
            // restores the original flag.
            SetCountAssignmentOnFrom(!_countAssignmentOnFrom.Value);
        }

        /// <summary>返回腰线药水线类型</summary>
        public IAssignment LinearAssignment
        { get { return IsAssignable && MissingWall ? _linearAssignment : null; } }

        /// <summary>
        /// Always true, and writes are discarded, so the IsAssignable guards in this class never
        /// take their null branch.
        /// </summary>
        public bool IsAssignable
        { get { return true; } set { } }
        #endregion

        #region IFepFloorLine & IFepWall Members

        /// <summary>
        /// No source line is kept; reads give null and writes are discarded.
        /// </summary>
        public IFrameLine SourceLine
        { get { return null; } set { } }
        #endregion

        public override bool MissingWall
        {
            get { return base.MissingWall; }
            set
            {
                // An unchanged value returns early, so no products are cleared and no update is
                // scheduled.
                if (base.MissingWall == value)
                    return;

                // Reached only when switching from true to false, so the linear slot is emptied
                // just as it becomes hidden.
                if (base.MissingWall)
                    _linearAssignment.ClearProducts();

                base.MissingWall = value;

                var floor = Parent as IFepFloor;
                var wall = Wall as IFepWall;
                // A delayed plan-area update of the floor is queued only when the floor has a
                // self-coving size and the wall is self-covable; otherwise nothing is scheduled.
                if (floor != null && floor.SelfCovingSize != null && wall != null && wall.SelfCovable)
                    PlanAreaDelayUpdater.DelayUpdate(floor);
            }
        }

        public override bool CopyContentsFromSource(IModel model, IFloorLine src)
        {
            // A null or self source returns false without copying. Otherwise base contents are
            // copied first, then the assignments, and the result is true whatever the base call
            // returned.
            if (src == null || src == this)
                return false;


            base.CopyContentsFromSource(model, src);

            FepFloorLine.CopyAssignmentsFrom(model as IFepModel, this, src as IFepFloorLine);

            return true;
        }

        #region Properties and Methods for dirty update notification

        public override Point2d From
        {
            set
            {
                var oldValue = From;
                base.From = value;

                // Compares the old point with the requested value; only a real change marks the
                // linear slot's usage dirty.
                if (oldValue != value)
                    _linearAssignment.NotifyUsageDirty();
            }
        }

        public override Point2d To
        {
            set
            {
                var oldValue = To;
                base.To = value;

                if (oldValue != value)
                    _linearAssignment.NotifyUsageDirty();
            }
        }

        public override Point2d OnArc
        {
            set
            {
                var oldValue = OnArc;
                base.OnArc = value;

                // Compares with OnArc read back after the base setter rather than with the
                // requested value, so the check follows what was actually stored.
                if (oldValue != OnArc)
                    _linearAssignment.NotifyUsageDirty();
            }
        }

        public override void Transform(Matrix2d matrix)
        {
            var oldLength = Length;
            base.Transform(matrix);

            // Compares lengths with Shape.AreEqual tolerance, so moves and rotations, which keep
            // the length, leave the linear slot clean, while scaling dirties it.
            if (!Shape.AreEqual(oldLength, Length))
                _linearAssignment.NotifyUsageDirty();
        }
        #endregion

        #region Xml Serialization Members
        public override void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.FromXml(xmlEle, cnt);

            // A missing countAssign child yields a fresh empty slot, matching ToXml, which writes
            // the child only when the slot is non-empty.
            _countAssignment = XmlToolkit.FromChildElement(xmlEle, cnt, "countAssign") as IAssignment;
            if (_countAssignment == null)
                _countAssignment = new Assignment(AssignType.Count, this);

            // Defaults to the From end when the attribute is absent, and stores it through the
            // owner-warning setter.
            SetCountAssignmentOnFrom(XmlToolkit.GetBoolAttribute(xmlEle, "countAssignmentOnFrom", true));

            _linearAssignment = XmlToolkit.FromChildElement(xmlEle, cnt, "linearAssign") as IAssignment;
            if (_linearAssignment == null)
                _linearAssignment = new Assignment(AssignType.Linear, this);
        }

        public override void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.ToXml(xmlEle, cnt);

            if (!_countAssignment.IsEmpty)
                XmlToolkit.ToChildElement(xmlEle, cnt, "countAssign", _countAssignment);
            XmlToolkit.SetAttribute(xmlEle, "countAssignmentOnFrom", _countAssignmentOnFrom, true/*对计数分配的首尾方向取缺省值一定依据互连井 Line&Wall 的方向*/);

            if (!_linearAssignment.IsEmpty)
                XmlToolkit.ToChildElement(xmlEle, cnt, "linearAssign", _linearAssignment);
        }
        #endregion
    }
    #endregion FepFloorArc

    #region FepCeilingArc

    /// <summary>
    /// Ceiling arc whose linear slot is always exposed and whose count end follows the linked floor
    /// line rather than a flag of its own.
    /// </summary>
    [Xmlable("FepCeilingArc", IsUnique = true)]
    class FepCeilingArc : CeilingArc, IFepCeilingLine
    {
        protected IAssignment _countAssignment;
        protected IAssignment _linearAssignment;


        /// <summary>
        /// Never changed in this class and not consulted by CountAssignmentOnFrom; only ToXml reads
        /// it.
        /// </summary>
        protected ShapeValueSt<bool> _countAssignmentOnFrom = new ShapeValueSt<bool>(true);

        public FepCeilingArc()
        { Init(); }

        public FepCeilingArc(Point2d ptFrom, Point2d ptTo, Point2d ptOn)
            : base(ptFrom, ptTo, ptOn)
        { Init(); }

        private void Init()
        {
            _countAssignment = new Assignment(AssignType.Count, this);
            _linearAssignment = new Assignment(AssignType.Linear, this);
        }
        #region IFepLine Members

        public int Repetition
        { get { return 1; } set { } }

        /// <summary>
        /// Yields both slots whenever the arc is assignable, which is always the case here.
        /// </summary>
        public IEnumerable<IAssignment> Assignments
        {
            get
            {
                if (IsAssignable)
                    yield return _countAssignment;
                if (IsAssignable)
                    yield return _linearAssignment;
            }
        }

        public IAssignment GetAssignment(AssignType at)
        {
            if (!IsAssignable)
                return null;
            switch (at)
            {
                case AssignType.Count:
                    return _countAssignment;

                case AssignType.Linear:
                    return _linearAssignment;
            }
            return null;
        }

        public Point2d? CountAssignmentPos
        {
            get
            {
                if (!IsAssignable)
                    return null;
                return CountAssignmentOnFrom ? GeoLine.From : GeoLine.To;
            }
        }

        public bool HasProduct
        {
            get
            {
                return IsAssignable && (!_countAssignment.IsEmpty
                    || !_linearAssignment.IsEmpty);
            }
        }

        public void OnAssignmentChanged(IAssignment ag, IProduct oldFirst, bool surface)
        {
            if (ag != _countAssignment && ag != _linearAssignment)
                LogFepModel.LogWarn("FepCeilingArc.OnAssignmentChanged abnormal.");
        }
        #endregion

        #region IFepCeilingLine Members

        /// <summary>返回加工面积段类型</summary>
        public IAssignment CountAssignment
        { get { return IsAssignable ? _countAssignment : null; } }

        public bool CountAssignmentOnFrom
        {
            get
            {
                // Uses the floor line's effective flag, so a mirrored floor also moves the
                // ceiling's count end; without a Fep floor line it defaults to the From end.
                var floorLine = FloorLine as IFepFloorLine;
                if (floorLine != null)
                    return floorLine.CountAssignmentOnFrom;
                return true; // 缺省值
            }
        }

        /// <summary>
        /// Does nothing, since this arc's count end can only change through its floor line.
        /// </summary>
        public void ReverseAssignmentOnFrom()
        {
            // NOTE: 充当接口实现, 不可删除
        }

        /// <summary>返回腰线药水线类型</summary>
        public IAssignment LinearAssignment
        { get { return IsAssignable ? _linearAssignment : null; } }

        public bool IsAssignable
        { get { return true; } set { } }
        #endregion

        public IFrameLine SourceLine
        { get { return null; } set { } }

        #region Properties and Methods for dirty update notification

        public override Point2d From
        {
            set
            {
                var oldValue = From;
                base.From = value;

                if (oldValue != value)
                    _linearAssignment.NotifyUsageDirty();
            }
        }

        public override Point2d To
        {
            set
            {
                var oldValue = To;
                base.To = value;

                if (oldValue != value)
                    _linearAssignment.NotifyUsageDirty();
            }
        }

        public override Point2d OnArc
        {
            set
            {
                var oldValue = OnArc;
                base.OnArc = value;

                // Same read-back comparison as the floor arc's OnArc setter.
                if (oldValue != OnArc)
                    _linearAssignment.NotifyUsageDirty();
            }
        }

        public override void Transform(Matrix2d matrix)
        {
            var oldLength = Length;
            base.Transform(matrix);

            if (!Shape.AreEqual(oldLength, Length))
                _linearAssignment.NotifyUsageDirty();
        }

        #endregion

        #region Xml Serialization Members
        public override void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.FromXml(xmlEle, cnt);

            // Loads both slots with the same fresh-slot fallback as the floor arc, but does not
            // read the countAssignmentOnFrom attribute back.
            _countAssignment = XmlToolkit.FromChildElement(xmlEle, cnt, "countAssign") as IAssignment;
            if (_countAssignment == null)
                _countAssignment = new Assignment(AssignType.Count, this);

            _linearAssignment = XmlToolkit.FromChildElement(xmlEle, cnt, "linearAssign") as IAssignment;
            if (_linearAssignment == null)
                _linearAssignment = new Assignment(AssignType.Linear, this);

        }

        public override void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.ToXml(xmlEle, cnt);

            if (!_countAssignment.IsEmpty)
                XmlToolkit.ToChildElement(xmlEle, cnt, "countAssign", _countAssignment);
            XmlToolkit.SetAttribute(xmlEle, "countAssignmentOnFrom", _countAssignmentOnFrom, true/*对计数分配的首尾方向取缺省值一定依据互连井 Line&Wall 的方向*/);

            if (!_linearAssignment.IsEmpty)
                XmlToolkit.ToChildElement(xmlEle, cnt, "linearAssign", _linearAssignment);
        }
        #endregion
    }

    #endregion FepCeilingArc
}
