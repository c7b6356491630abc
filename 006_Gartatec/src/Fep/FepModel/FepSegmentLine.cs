/*
 * A straight segment of the plan model with a count assignment and a linear assignment. It is
 * built like the arc segment: Init creates both, FromXml replaces them, and ToXml writes only the
 * non-empty ones. The From and To setters mark linear usage dirty on a real change. Offset and
 * Transform write the ends through the base setters, which skips those per-end notices. Transform
 * then checks the length once, and Offset sends nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Gartatec.GeometryLib;

using Gartatec.Fep.Model.Shapes;
using Gartatec.Production;
using Gartatec.Xmlable;

namespace Gartatec.Fep.FepModel
{
    [Xmlable("FepSegmentLine", IsUnique = true)]
    class FepSegmentLine : SegmentLine, IFepSegmentLine
    {
        #region Constructors

        public FepSegmentLine()
        {
            Init();
        }


        public FepSegmentLine(Point2d from, Point2d to)
            : base(from, to)
        {
            Init();
        }

        public FepSegmentLine(Line2dAbs rhs)
            : base(rhs)
        {
            Init();
        }

        /// <summary>
        /// Gives every new segment both assignments with itself as owner, so later code can use the
        /// fields without null checks.
        /// </summary>
        private void Init()
        {
            _countAssignment = new Assignment(AssignType.Count, this);
            _linearAssignment = new Assignment(AssignType.Linear, this);
        }
        #endregion

        #region ISegmentLine/IFrameLine implementation
        /// <summary>
        /// The inherited getter supplies the old point before the base setter replaces it; an
        /// unchanged point sends no dirty notice.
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
        /// Mirrors From for the end point.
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
        /// Uses the base setters so the overrides above are not reached; a pure shift keeps the
        /// length, so linear usage is never marked dirty.
        /// </summary>
        public override void Offset(Vector2d vt)
        {
            base.From += vt;
            base.To += vt;
        }

        /// <summary>
        /// Each end is transformed on a local copy and stored through the base setter, so neither
        /// override fires. The single length comparison then decides whether to notify. For
        /// example, mirroring (0,0)-(3,4) keeps length 5 and sends nothing, while scaling it by 2
        /// gives length 10 and marks the linear assignment dirty.
        /// </summary>
        public override void Transform(Matrix2d matrix)
        {
            double len = Length;
            Point2d pt = From;
            matrix.Transform(ref pt);
            base.From = pt;
            pt = To;
            matrix.Transform(ref pt);
            base.To = pt;
            if (!Fep.Model.Shape.AreEqual(len, Length))
                _linearAssignment.NotifyUsageDirty();
        }
        #endregion

        #region IPlanShape implementation

        /// <summary>
        /// Fixed at one; the setter discards its value.
        /// </summary>
        public int Repetition
        {
            get { return 1; }
            set { }
        }

        /// <summary>
        /// Count assignment first, then linear; with IsAssignable always true, both are always
        /// produced.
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
        /// The count assignment sits at the start point of GeoLine.
        /// </summary>
        public Point2d? CountAssignmentPos
        {
            get { return GeoLine.From; }
        }

        /// <summary>
        /// Unknown assignment types fall through to null.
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
        /// True when either assignment holds something.
        /// </summary>
        public bool HasProduct
        {
            get { return IsAssignable && (!_countAssignment.IsEmpty || !_linearAssignment.IsEmpty); }
        }

        /// <summary>
        /// Notices from its own assignments are accepted silently; a foreign assignment is only
        /// logged.
        /// </summary>
        public void OnAssignmentChanged(IAssignment ag, IProduct oldFirst, bool surface)
        {
            if (ag == _countAssignment || ag == _linearAssignment)
            {            }
            else
            {
                LogFepModel.LogWarn("FepSegmentLine.OnAssignmentChanged abnormal argument.");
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
        /// Hard-wired to true, and values set are ignored.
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
        /// Geometry is loaded by the base class first. Absent or wrongly typed children become null
        /// through the cast and are replaced with fresh empty assignments.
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
        /// Only non-empty assignments are written; FromXml recreates missing ones as empty.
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
