/*
 * Gives a straight ceiling line in the Fep model a count slot and a linear slot, both always
 * exposed, and keeps them consistent with geometry and XML. The end that carries the count slot is
 * taken from the linked floor line, defaulting to the From end, so the class stores no end flag of
 * its own. Endpoint setters and Transform mark the linear slot's usage dirty only on an actual
 * change. Serialization writes each slot only when it holds something, and loading recreates any
 * absent slot as a fresh one.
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
    #region FepCeilingLine

    [Xmlable("FepCeilingLine", IsUnique = true)]
    class FepCeilingLine : CeilingLine, IFepCeilingLine
    {
        /// <summary>
        /// Created by Init in every constructor and replaced in FromXml, so neither slot is ever
        /// null.
        /// </summary>
        protected IAssignment _countAssignment;
        protected IAssignment _linearAssignment;

        public FepCeilingLine()
        { Init(); }

        public FepCeilingLine(Point2d ptFrom, Point2d ptTo)
            : base(ptFrom, ptTo)
        { Init(); }

        public FepCeilingLine(Line2dAbs rhs)
            : base(rhs)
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
        /// Yields both slots, since IsAssignable is always true here.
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
                // Follows CountAssignmentOnFrom, so a mirrored floor line moves this position to
                // the To end as well.
                return CountAssignmentOnFrom ? GeoLine.From : GeoLine.To;
            }
        }

        public bool HasProduct
        {
            get
            {
                // Either slot holding a product is enough, because this line has no MissingWall
                // condition.
                return IsAssignable && (!_countAssignment.IsEmpty
                    || !_linearAssignment.IsEmpty);
            }
        }

        public void OnAssignmentChanged(IAssignment ag, IProduct oldFirst, bool surface)
        {
            if (ag != _countAssignment && ag != _linearAssignment)
                LogFepModel.LogWarn("FepCeilingLine.OnAssignmentChanged abnormal.");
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
                // Falls back to true, the From end, when FloorLine is null or not a Fep floor
                // line.
                var floorLine = FloorLine as IFepFloorLine;
                if (floorLine != null)
                    return floorLine.CountAssignmentOnFrom;
                return true; // 缺省值
            }
        }

        /// <summary>
        /// Does nothing, since the count end can only change through the floor line.
        /// </summary>
        public void ReverseAssignmentOnFrom()
        {
            // NOTE: 充当接口实现, 不可删除
        }

        /// <summary>返回腰线药水线类型</summary>
        public IAssignment LinearAssignment
        { get { return IsAssignable ? _linearAssignment : null; } }

        /// <summary>
        /// Always true, and writes are discarded, so the IsAssignable guards never return null.
        /// </summary>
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

                // Only a requested point that differs from the old one marks the linear slot's
                // usage dirty.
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

        public override void Transform(Matrix2d matrix)
        {
            var oldLength = Length;
            base.Transform(matrix);

            // Uses tolerance-based length comparison, so a pure move or rotation does not dirty
            // the linear slot.
            if (!Shape.AreEqual(oldLength, Length))
                _linearAssignment.NotifyUsageDirty();
        }

        #endregion

        #region Xml Serialization Members
        public override void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.FromXml(xmlEle, cnt);

            // A missing child gives a fresh empty slot, matching ToXml, which skips empty slots.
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

            // Unlike the arcs, this line writes no countAssignmentOnFrom attribute, because its
            // count end comes only from the floor line.
            if (!_countAssignment.IsEmpty)
                XmlToolkit.ToChildElement(xmlEle, cnt, "countAssign", _countAssignment);

            if (!_linearAssignment.IsEmpty)
                XmlToolkit.ToChildElement(xmlEle, cnt, "linearAssign", _linearAssignment);
        }
        #endregion
    }
    #endregion FepCeilingLine
}
