/*
 * A stair arc shape that acts as a stair line carrying a single linear product assignment. It is
 * always assignable, has a fixed repetition of 1, and has no count assignment, so the setters and
 * the reverse operation for those members do nothing. Every constructor calls Init, so
 * _linearAssignment is never null. FromXml restores a saved assignment or creates a new empty one,
 * and ToXml writes the assignment only when it is not empty.
 */
using System.Collections.Generic;
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;
using Gartatec.Production;
using Gartatec.Xmlable;

namespace Gartatec.Fep.FepModel {
    //! %Shape class defining a curve for stair, only for deserialization and not work well now.
    [Xmlable("FepStairArc", IsUnique=true)]
    class FepStairArc : Gartatec.Fep.Model.Shapes.StairArc, IFepStairLine {
        #region Constructor/Destructor...
        public FepStairArc() {
            Init();
        }
        //! Ctor from two end points and a middle vertex.
        public FepStairArc(Point2d ptFrom, Point2d ptTo, Point2d ptOn)
            : base(ptFrom, ptTo, ptOn) {
            Init();
        }
        //! Copy-ctor. Make deep copy of other.
        public FepStairArc(Arc2dAbs rhs)
            : base(rhs) {
            Init();
        }

        void Init() {
            // Creates an empty linear assignment owned by this shape; all assignment members below
            // return this one object.
            _linearAssignment = new Assignment(AssignType.Linear, this);
        }
        #endregion

        #region Properties...
        /// <summary>
        /// Fixed at 1; assigned values are ignored.
        /// </summary>
        public int Repetition {
            get {
                return 1;
            }
            set {
                //NOP
            }
        }

        public IEnumerable<IAssignment> Assignments {
            get {
                // Yields the single linear assignment, because IsAssignable always returns true.
                if (IsAssignable)
                    yield return _linearAssignment;
            }
        }

        /// <summary>
        /// Only AssignType.Linear maps to an assignment; every other type returns null.
        /// </summary>
        public IAssignment GetAssignment(AssignType at) {
            if (!IsAssignable)
                return null;

            switch (at) {
                case AssignType.Linear:
                    return _linearAssignment;
            }
            return null;
        }

        public Point2d? CountAssignmentPos {
            get {
                return null;
            }
        }

        public bool HasProduct {
            get {
                // Reports a product once the linear assignment is no longer empty.
                return IsAssignable && !_linearAssignment.IsEmpty;
            }
        }

        public void OnAssignmentChanged(IAssignment ag, IProduct oldFirst, bool surface) {
          // Only an assignment other than this shape's own linear one triggers a logged warning;
          // changes to its own assignment cause no further action.
          if (ag != _linearAssignment)
            LogFepModel.LogWarn("FepStairArc.OnAssignmentChanged abnormal.");
        }
        public IAssignment CountAssignment {
            get {
                return null;
            }
        }
        public bool CountAssignmentOnFrom {
            get {
                return true;
            }
        }
        public void ReverseAssignmentOnFrom() {
            //NOP
        }

        public IAssignment LinearAssignment {
            get {
                return IsAssignable ? _linearAssignment : null;
            }
        }

        public bool IsAssignable {
            get {
                return true;
            }
            set {
                //NOP, always assignable
            }
        }
        public IFrameLine SourceLine {
            get {
                return null;
            }
            set {
                //NOP
            }
        }
        #endregion

        #region IXmlable Members...

        public override void FromXml(System.Xml.XmlElement xmlEle, IXmlContext cnt) {
            base.FromXml(xmlEle, cnt);
            // Reads the saved assignment element, replacing the one Init created.
            _linearAssignment = XmlToolkit.FromChildElement(xmlEle, cnt, "linearAssign") as IAssignment;
            // Falls back to a new empty linear assignment when nothing was saved, keeping
            // _linearAssignment non-null.
            if (_linearAssignment == null)
                _linearAssignment = new Assignment(AssignType.Linear, this);
        }

        public override void ToXml(System.Xml.XmlElement xmlEle, IXmlContext cnt) {
            base.ToXml(xmlEle, cnt);
            // An empty assignment is not written; on load its absence leads to the fallback above.
            if(!_linearAssignment.IsEmpty)
                XmlToolkit.ToChildElement(xmlEle, cnt, "linearAssign", _linearAssignment);
        }

        #endregion//IXmlable Members

        #region Protected Data
        protected IAssignment _linearAssignment;
        #endregion
    }
}
