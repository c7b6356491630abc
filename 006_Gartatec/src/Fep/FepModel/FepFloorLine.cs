/*
 * A floor line that carries two product assignments: a count assignment pinned to one end of the
 * line, and a linear assignment exposed only while MissingWall is set. Which end holds the count
 * assignment comes from the parent floor's Mirrored value when that is non-null, otherwise from a
 * stored flag that flips whenever the line is reversed. Endpoint or length changes mark the linear
 * assignment's usage dirty, and turning MissingWall off empties it. CopyAssignmentsFrom copies
 * both assignments from another line, matching the count end by position, then lets the model
 * substitute project products. XML stores both assignments and the end flag, and empty assignments
 * are recreated when absent.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using Gartatec.GeometryLib;
using Gartatec.Xmlable;
using Gartatec.Fep.Model;
using Gartatec.Fep.Model.Shapes;
using Gartatec.Production;

namespace Gartatec.Fep.FepModel
{
    [Xmlable("FepFloorLine", IsUnique=true)]
    internal class FepFloorLine : FloorLine, IFepFloorLine
    {
        public FepFloorLine()
        {
            // Every constructor must call Init so both assignment fields are non-null; most
            // members below dereference them without a check.
            Init();
        }

        public FepFloorLine(Point2d ptFrom, Point2d ptTo)
            : base(ptFrom, ptTo)
        {
            Init();
        }

        public FepFloorLine(Line2dAbs rhs)
            : base(rhs)
        {
            Init();
        }

        private void Init()
        {
            // Both assignments take this line as owner; FromXml may later replace them with
            // deserialized instances.
            _countAssignment = new Assignment(AssignType.Count, this);
            _linearAssignment = new Assignment(AssignType.Linear, this);
        }

        /// <summary>地脚线显然不重复</summary>
        public int Repetition
        {
            // Fixed at one, and the setter discards its value, so interface callers cannot change
            // it.
            get { return 1; }
            set { }
        }

        public IEnumerable<IAssignment> Assignments
        {
            get
            {
                // IsAssignable is constant true here, so the count assignment is always yielded;
                // with MissingWall false the sequence has just that one item.
                if (IsAssignable)
                    yield return _countAssignment;
                if (MissingWall)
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
                // Mirrors Assignments: the linear assignment is reachable only while MissingWall
                // is true, and any other AssignType gives null.
                return MissingWall ? _linearAssignment : null;
            default:
                return null;
            }
        }

        /// <summary>
        /// 个数指派符的位置，指在墙体一侧，用于编辑界面显示指派符。
        /// </summary>
        public Point2d? CountAssignmentPos
        {
            get
            {
                if (!IsAssignable)
                    return null;
                // Picks the end holding the count assignment, which may come from the floor's
                // mirror setting rather than the stored flag.
                return CountAssignmentOnFrom ? GeoLine.From : GeoLine.To;
            }
        }

        public bool HasProduct
        {
            get
            {
                // Linear products count only while MissingWall is true; when it is false they have
                // already been cleared by the MissingWall setter.
                return IsAssignable &&
                    (!_countAssignment.IsEmpty ||
                    MissingWall && !_linearAssignment.IsEmpty);
            }
        }

        public void OnAssignmentChanged(IAssignment ag, IProduct oldFirst,
            bool surface)
        {
            // Only a foreign assignment is acted on, and then just by logging a warning; changes
            // to this line's own assignments need no work here.
            if (ag != _countAssignment && ag != _linearAssignment)
                LogFepModel.LogWarn("FepFloorLine.OnAssignmentChanged abnormal.");
        }

        /// <summary>个数指派是常规墙体指派</summary>
        public IAssignment CountAssignment
        {
            get { return IsAssignable ? _countAssignment : null; }
        }

        public bool CountAssignmentOnFrom
        {
            get
            {
                var floor = this.Parent as IFloor;
                if (floor != null)
                {
                    // A non-null Mirrored on the parent floor overrides the stored flag
                    // completely, so reversing the stored flag has no visible effect while it is
                    // set.
                    var thr = floor.Mirrored;
                    if (thr != null)
                        return (bool)thr;
                }
                return _countAssignmentOnFrom.Value;
            }
        }

        public void ReverseAssignmentOnFrom()
        {
            // Negates the effective value, so under a mirrored floor the stored flag ends up as
            // the opposite of the floor's value.
            SetCountAssignmentOnFrom(!CountAssignmentOnFrom);
        }

        public override void ReverseDirection()
        {
            base.ReverseDirection();
            // Flips the stored flag, not the floor-derived value, each time the base reversal
            // runs.
            SetCountAssignmentOnFrom(!_countAssignmentOnFrom.Value);
        }

        /// <summary>
        /// 线性指派：对踢脚板或卫生间错台等的指派
        /// </summary>
        public IAssignment LinearAssignment
        {
            get { return IsAssignable && MissingWall ? _linearAssignment : null; }
        }

        /// <summary>
        /// Both are fixed: the line is always assignable and never has a source line; the setters
        /// ignore their values.
        /// </summary>
        public bool IsAssignable { get { return true; } set { } }
        public IFrameLine SourceLine { get { return null; } set { } }

        public override bool MissingWall
        {
            get { return base.MissingWall; }
            set
            {
                // Unchanged values return early, skipping both the product clearing and the plan
                // area update.
                if (base.MissingWall == value)
                    return;
                // Products are cleared before the base value changes and only on a true-to-false
                // change, since the linear assignment disappears with MissingWall false.
                if (base.MissingWall)
                    _linearAssignment.ClearProducts();
                base.MissingWall = value;
                var floor = Parent as IFepFloor;
                var awall = Wall as IFepWall;
                // The delayed plan area update runs only when the floor has a SelfCovingSize and
                // the attached wall is an IFepWall that is SelfCovable.
                if (floor != null && floor.SelfCovingSize != null && awall != null &&
                    awall.SelfCovable)
                    PlanAreaDelayUpdater.DelayUpdate(floor);
            }
        }

        public override bool CopyContentsFromSource(IModel model, IFloorLine src)
        {
            // Null or self as source copies nothing and returns false.
            if (src == null || src == this)
                return false;
            base.CopyContentsFromSource(model, src);
            // If src is not an IFepFloorLine the cast gives null, the assignment copy does
            // nothing, yet true is still returned after the base copy.
            CopyAssignmentsFrom(model as IFepModel, this, src as IFepFloorLine);
            return true;
        }

        /// <summary>复制产品指派</summary>
        internal static bool CopyAssignmentsFrom(IFepModel fepModel,
            IFepFloorLine tar, IFepFloorLine rhs)
        {
            if (rhs == null)
                return false;
            bool copied = false;
            // The linear copy depends only on the target exposing a linear assignment, that is on
            // its MissingWall.
            if (tar.LinearAssignment != null) {
                tar.LinearAssignment.CopyProductsFrom(rhs.LinearAssignment);
                copied = true;
            }
            //  同一墙体进行复制，正面拷贝正面，反面拷贝反面，跨墙体复制认为是同一方向
            var p = rhs.CountAssignmentOnFrom ? rhs.GeoLine.From : rhs.GeoLine.To;
            // Example: source (0,0)-(10,0) with count on From gives p=(0,0); a target (10,0)-(0,0)
            // finds p at its To, so its count assignment is moved to To before copying.
            var where = GeoApiLine.CheckOnLinePart(tar.GeoLine, p,
                LinePart.OnFrom | LinePart.OnTo);
            if (where == LinePart.OnFrom) {
                if (!tar.CountAssignmentOnFrom)
                    tar.ReverseAssignmentOnFrom();
                tar.CountAssignment.CopyProductsFrom(rhs.CountAssignment);
                copied = true;
            } else if (where == LinePart.OnTo) {
                if (tar.CountAssignmentOnFrom)
                    tar.ReverseAssignmentOnFrom();
                tar.CountAssignment.CopyProductsFrom(rhs.CountAssignment);
                copied = true;
            } else
                tar.CountAssignment.ClearProducts(); // 不知原本是否为空，最好不要将结果置于不确定状态
            // Project product substitution runs only if something was copied and a model of the
            // right type was given.
            if (copied && fepModel != null)
                fepModel.ReplaceWithProjectProducts(tar);
            return copied;
        }

        public override Point2d From
        {
            set
            {
                // The old endpoint is read before the base setter so the dirty notice is sent only
                // on a real change.
                Point2d pt = From;
                base.From = value;
                if (pt != value)
                    _linearAssignment.NotifyUsageDirty(false);
            }
        }

        public override Point2d To
        {
            set
            {
                Point2d pt = To;
                base.To = value;
                if (pt != value)
                    _linearAssignment.NotifyUsageDirty(false);
            }
        }

        public override void Transform(Matrix2d matrix)
        {
            // Length is compared with Shape.AreEqual's tolerance, so a pure move or rotation
            // leaves the linear usage untouched.
            double length = Length;
            base.Transform(matrix);
            if (!Shape.AreEqual(length, Length))
                _linearAssignment.NotifyUsageDirty(false);
        }

        #region Interface IXmlable Implementation
        public override void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.FromXml(xmlEle, cnt);
            // A missing child element yields a fresh empty assignment, matching ToXml, which omits
            // empty ones.
            _countAssignment = XmlToolkit.FromChildElement(xmlEle, cnt, "countAssign") as IAssignment;
            if (_countAssignment == null)
                _countAssignment = new Assignment(AssignType.Count, this);
            // The attribute defaults to true, the same default as the field.
            SetCountAssignmentOnFrom(XmlToolkit.GetBoolAttribute(xmlEle, "countAssignmentOnFrom", true));
            _linearAssignment = XmlToolkit.FromChildElement(xmlEle, cnt, "linearAssign") as IAssignment;
            if (_linearAssignment == null)
                _linearAssignment = new Assignment(AssignType.Linear, this);
        }

        public override void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.ToXml(xmlEle, cnt);
            if (!_countAssignment.IsEmpty) XmlToolkit.ToChildElement(xmlEle, cnt, "countAssign", _countAssignment);
            // The stored flag is written, not the floor-derived value, so mirroring does not leak
            // into the saved line.
            XmlToolkit.SetAttribute(xmlEle, "countAssignmentOnFrom", (bool)_countAssignmentOnFrom, true);
            if (!_linearAssignment.IsEmpty) XmlToolkit.ToChildElement(xmlEle, cnt, "linearAssign", _linearAssignment);
        }
        #endregion

        /// <summary>
        /// Never null after construction or FromXml; replaced only by deserialization.
        /// </summary>
        protected IAssignment _countAssignment;
        protected IAssignment _linearAssignment;

        #region  特性变更通知
        protected void SetCountAssignmentOnFrom(bool value)
        {
            // Defaults to logging owner warnings.
            SetCountAssignmentOnFrom(value, true);
        }

        protected void SetCountAssignmentOnFrom(bool value, bool logOwnerWarning)
        {
            _countAssignmentOnFrom.SetValue(this,
                SetCountAssignmentOnFrom_ValueInner, value, logOwnerWarning);
        }
        protected void SetCountAssignmentOnFromLazy(bool value, bool logOwnerWarning)
        {
            // Same as the eager setter but through ShapeValueSt's lazy path, with the same inner
            // callback.
            _countAssignmentOnFrom.SetLazyValue(this,
                SetCountAssignmentOnFrom_ValueInner, value, logOwnerWarning);
        }
        void SetCountAssignmentOnFrom_ValueInner(bool value)
        {
            _countAssignmentOnFrom.SetValueInner(value);
        }
        /// <summary>
        /// Starts true, so a new line keeps its count assignment on the From end.
        /// </summary>
        protected ShapeValueSt<bool> _countAssignmentOnFrom = new ShapeValueSt<bool>(true);
        #endregion
    }
}
