/*
 * An arc segment of the plan model that carries two product assignments, a count assignment and a
 * linear assignment, both owned by the arc. Every constructor runs Init so both exist from the
 * start. FromXml replaces them with stored assignments or fresh empty ones. The point setters and
 * Transform call NotifyUsageDirty on the linear assignment only when the geometry really changes;
 * the count assignment is never notified. ToXml writes an assignment only when it is not empty,
 * and loading then recreates it empty, so the content survives a round trip.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Gartatec.GeometryLib;
using Gartatec.Xmlable;

using Gartatec.Fep.Model.Shapes;
using Gartatec.Production;

namespace Gartatec.Fep.FepModel
{
    [Xmlable("FepSegmentArc", IsUnique = true)]
    class FepSegmenArc : SegmentArc, IFepSegmentLine
    {
        #region Constructors

        public FepSegmenArc()
        {
            Init();
        }

        public FepSegmenArc(Point2d ptFrom, Point2d ptTo, Point2d ptOn)
            : base(ptFrom, ptTo, ptOn)
        {
            Init();
        }

        public FepSegmenArc(Arc2dAbs rhs)
            : base(rhs)
        {
            Init();
        }

        /// <summary>
        /// Creates both assignments with this arc as owner; because every constructor calls it,
        /// neither field is null after construction.
        /// </summary>
        private void Init()
        {
            _countAssignment = new Assignment(AssignType.Count, this);
            _linearAssignment = new Assignment(AssignType.Linear, this);
        }
        #endregion

        #region ISegmentLine/IFrameLine implementation

        /// <summary>
        /// Only the setter is overridden and the getter comes from the base class. The old point is
        /// read before the base setter runs so the comparison sees the previous value; assigning
        /// the same point again sends no dirty notice.
        /// </summary>
        public override Point2d From
        {
            set
            {
                Point2d oldPt = From;
                base.From = value;
                if (oldPt != value)
                    _linearAssignment.NotifyUsageDirty();
            }
        }
        /// <summary>
        /// Same pattern as From: linear usage is marked dirty only when the end point really moves.
        /// </summary>
        public override Point2d To
        {
            set
            {
                Point2d oldPt = To;
                base.To = value;
                if (oldPt != value)
                    _linearAssignment.NotifyUsageDirty();
            }
        }
        /// <summary>
        /// Moving the point the arc passes through can change its length, so a real change marks
        /// linear usage dirty just as the ends do.
        /// </summary>
        public override Point2d OnArc
        {
            set
            {
                Point2d oldPt = OnArc;
                base.OnArc = value;
                if (oldPt != value)
                    _linearAssignment.NotifyUsageDirty();
            }
        }
        /// <summary>
        /// Only a change in Length counts: a rotation or a shift keeps the length and notifies
        /// nothing, while scaling by 2 doubles it and marks the linear assignment dirty.
        /// </summary>
        public override void Transform(Matrix2d matrix)
        {
            double len = Length;
            base.Transform(matrix);
            if (!Fep.Model.Shape.AreEqual(len, Length))
                _linearAssignment.NotifyUsageDirty();
        }
        #endregion

        #region IPlanShape implementation

        /// <summary>
        /// Always one; any value set is discarded.
        /// </summary>
        public int Repetition
        {
            get { return 1; }
            set { }
        }

        /// <summary>
        /// Yields the count assignment, then the linear one; IsAssignable is always true here, so
        /// both are always yielded.
        /// </summary>
        public IEnumerable<IAssignment> Assignments
        {
            get
            {
                if (IsAssignable)
                {
                    yield return _countAssignment;
                    yield return _linearAssignment;
                }
            }
        }
        /// <summary>
        /// The count assignment is placed at the start point of GeoLine.
        /// </summary>
        public Point2d? CountAssignmentPos
        {
            get { return GeoLine.From; }
        }

        /// <summary>
        /// Any AssignType other than Linear or Count gives null.
        /// </summary>
        public IAssignment GetAssignment(AssignType at)
        {
            if (!IsAssignable)
                return null;
            switch (at)
            {
                case AssignType.Linear: return _linearAssignment;
                case AssignType.Count: return _countAssignment;
            }
            return null;
        }

        /// <summary>
        /// True when at least one of the two assignments is not empty.
        /// </summary>
        public bool HasProduct
        {
            get { return IsAssignable && (!_countAssignment.IsEmpty || !_linearAssignment.IsEmpty); }
        }

        /// <summary>
        /// Changes from its own assignments need no handling; any other assignment passed in is
        /// only logged as a warning.
        /// </summary>
        public void OnAssignmentChanged(IAssignment ag, IProduct oldFirst, bool surface)
        {
            if (ag == _countAssignment || ag == _linearAssignment)
            {            }
            else
            {
                LogFepModel.LogWarn("FepSegmentArc.OnAssignmentChanged abnormal argument.");
            }
        }

        protected IAssignment _countAssignment;
        public IAssignment CountAssignment
        {
            get { return IsAssignable ? _countAssignment : null; }
        }

        protected IAssignment _linearAssignment;

        public IAssignment LinearAssignment
        {
            get { return IsAssignable ? _linearAssignment : null; }
        }

        /// <summary>
        /// Always true, and the setter ignores its value, so every IsAssignable guard in this class
        /// passes.
        /// </summary>
        public bool IsAssignable
        {
            get { return true; }
            set { }
        }

        #endregion

        #region IFepSegmentLine implementation

        #endregion

        #region Xmlable implementation
        /// <summary>
        /// Base geometry is read first. A missing child, or one that is not an IAssignment, gives
        /// null from the cast, and a new empty assignment is created so both fields stay non-null.
        /// </summary>
        override public void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.FromXml(xmlEle, cnt);

            _countAssignment = XmlToolkit.FromChildElement(xmlEle, cnt, "countAssign") as IAssignment;
            if (_countAssignment == null)
                _countAssignment = new Assignment(AssignType.Count, this);

            _linearAssignment = XmlToolkit.FromChildElement(xmlEle, cnt, "linearAssign") as IAssignment;
            if (_linearAssignment == null)
                _linearAssignment = new Assignment(AssignType.Linear, this);
        }

        /// <summary>
        /// Empty assignments are skipped; FromXml rebuilds them as empty, so nothing is lost.
        /// </summary>
        override public void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.ToXml(xmlEle, cnt);

            if (!_countAssignment.IsEmpty)
                XmlToolkit.ToChildElement(xmlEle, cnt, "countAssign", _countAssignment);

            if (!_linearAssignment.IsEmpty)
                XmlToolkit.ToChildElement(xmlEle, cnt, "linearAssign", _linearAssignment);
        }
        #endregion

    }
}
