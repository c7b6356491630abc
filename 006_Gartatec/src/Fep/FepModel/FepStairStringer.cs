/*
 * A stair stringer line that also acts as a plan line carrying exactly one linear assignment,
 * created in every constructor through Init. It is always assignable, has no count assignment, and
 * reports a fixed repetition of 1 whose setter is ignored. Moving either end point flags the
 * linear assignment's usage as dirty, and XML keeps the assignment only when it is not empty.
 */
using System.Collections.Generic;
using System.Xml;

using Gartatec.Production;
using Gartatec.Fep.Model;
using Gartatec.Fep.Model.Shapes;
using Gartatec.Xmlable;

namespace Gartatec.Fep.FepModel
{
    [Xmlable("FepStairStringer", IsUnique = true)]
    class FepStairStringer : StairStringer, IFepStairStringer, IPlanLine
    {
        protected IAssignment _linearAssignment; 

        #region Initialization
        public FepStairStringer()
        {
            Init();
        }

        public FepStairStringer(GeometryLib.Point2d ptFrom, GeometryLib.Point2d ptTo)
            : base(ptFrom, ptTo)
        {
            Init();
        }

        public FepStairStringer(GeometryLib.Line2dAbs rhs)
            : base(rhs)
        {
            Init();
        }

        /// <summary>
        /// Every constructor calls this after the base constructor, so _linearAssignment is
        /// non-null once construction ends.
        /// </summary>
        private void Init()
        {
            _linearAssignment = new Assignment(AssignType.Linear, this);
        }
        #endregion

        #region IFepRow methods
        public int Repetition
        {
            get { return 1; }
            set { /* nothing */ }
        }
        #endregion

        #region IPlanShape methods
        public IEnumerable<IAssignment> Assignments
        {
            get
            {
                if (IsAssignable)
                    yield return _linearAssignment;
            }
        }

        /// <summary>
        /// Only the linear type is served; every other AssignType yields null.
        /// </summary>
        public IAssignment GetAssignment(AssignType at)
        {
            if (!IsAssignable)
                return null;

            switch (at)
            {
                case AssignType.Linear:
                    return _linearAssignment;
            }

            return null;
        }

        public GeometryLib.Point2d? CountAssignmentPos
        {
            get { return null; }
        }

        /// <summary>
        /// Since IsAssignable is always true, this reduces to whether the linear assignment is
        /// non-empty.
        /// </summary>
        public bool HasProduct
        {
            get { return IsAssignable ? !_linearAssignment.IsEmpty : false; }
        }

        public void OnAssignmentChanged(IAssignment ag, IProduct oldFirst, bool surface)
        {
            // do nothing
        }
        #endregion

        #region methods override from PlanLine
        public override GeometryLib.Point2d From 
        {
            get { return base.From; }
            set
            {
                base.From = value;

                // The null check covers the time before Init, in case a base constructor assigns
                // From or To before the field is set.
                if (_linearAssignment != null)
                    _linearAssignment.NotifyUsageDirty(false);
            }
        }

        public override GeometryLib.Point2d To
        {
            get { return base.To; }
            set
            {
                base.To = value;
                
                if (_linearAssignment != null)
                    _linearAssignment.NotifyUsageDirty(false);
            }
        }
        #endregion

        #region IFepLineShape methods
        public IAssignment CountAssignment
        {
            get { return null;  }
        }

        public bool CountAssignmentOnFrom
        {
            get { return true; }
        }

        /// <summary>
        /// Has no effect, as this line has no count assignment to move.
        /// </summary>
        public void ReverseAssignmentOnFrom()
        {

        }

        public IAssignment LinearAssignment
        {
            get { return IsAssignable ? _linearAssignment : null; }
        }
        #endregion

        #region IFepStairStringer members
        public bool IsAssignable
        {
            get { return true; }
            set { /* nothing */ }
        }

        /// <summary>
        /// No source frame line is kept; the getter returns null and the setter ignores the value.
        /// </summary>
        public IFrameLine SourceLine
        {
            get { return null; }
            set { /* do nothing */ }
        }
        #endregion

        #region Xml implementation
        public override void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.FromXml(xmlEle, cnt);
            
            // A stringer saved with an empty assignment has no linearAssign child, so a fresh
            // empty linear assignment is created instead; after loading the field is never null.
            _linearAssignment = XmlToolkit.FromChildElement(xmlEle, cnt, "linearAssign") as IAssignment;
            if (_linearAssignment == null)
                _linearAssignment = new Assignment(AssignType.Linear, this);
        }

        public override void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.ToXml(xmlEle, cnt);

            if (!_linearAssignment.IsEmpty)
                XmlToolkit.ToChildElement(xmlEle, cnt, "linearAssign", _linearAssignment);
        }
        #endregion
  
    }
}
