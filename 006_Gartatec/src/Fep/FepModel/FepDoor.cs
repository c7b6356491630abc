/*
 * A door wall unit that carries one linear product assignment, owned and created by the door
 * itself. Clone and CopyFrom copy that assignment's products from another IFepDoor. Update marks
 * its usage dirty only when the base reports a change. The assignment is written to XML only when
 * it is non-empty. On reading, a missing or unreadable element is replaced by a new empty linear
 * assignment, so it is never null after construction or FromXml.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Gartatec.Fep.Model;
using Gartatec.Fep.Model.Shapes;
using Gartatec.GeometryLib;
using Gartatec.Production;
using Gartatec.Xmlable;

namespace Gartatec.Fep.FepModel {
    [Xmlable("FepDoor", IsUnique = true)]
    class FepDoor : Door, IFepDoor {

        /// <summary>
        /// TransAssignment, Assignments and GetAssignment(Linear) all hand out this same instance.
        /// </summary>
        IAssignment _transAssignment;

        public FepDoor() {
            _transAssignment = new Assignment(AssignType.Linear, this);
        }

        public override IWallUnit Clone() {
            FepDoor ret = new FepDoor();
            ret.CopyFrom(this);
            return ret;
        }

        public override void CopyFrom(IWallUnit rhsAs) {
            // Copying a door onto itself returns at once, before the base copy.
            if (this == rhsAs) return;
            base.CopyFrom(rhsAs);

            IFepDoor rhs = rhsAs as IFepDoor;
            // If the source is a plain Door, only the base data is copied, and this door keeps its
            // current products.
            if (rhs == null) return;

            _transAssignment.CopyProductsFrom(rhs.TransAssignment);
        }

        public IAssignment TransAssignment {
            get { return _transAssignment; }
        }

        public int Repetition {
            get { return 1; }
            // Any assigned value is discarded, so Repetition always reads 1.
            set { }
        }

        public IEnumerable<IAssignment> Assignments {
            get {
                yield return _transAssignment;
            }
        }

        public IAssignment GetAssignment(AssignType at) {
            switch (at) {
            case AssignType.Linear:
                return _transAssignment;
            }
            // Every assignment type other than Linear gets null.
            return null;
        }

        public Nullable<Point2d> CountAssignmentPos {
            get { return null; }
        }

        public bool HasProduct {
            get { return !_transAssignment.IsEmpty; }
        }

        public void OnAssignmentChanged(IAssignment ag, IProduct oldFirst, bool surface) {
            // The door owns only one assignment, so a change from any other one is just logged.
            if (ag != _transAssignment) LogFepModel.LogWarn("FepDoor.OnAssignmentChanged abnormal.");
        }

        public override bool Update() {
            bool ret = base.Update();

            // Usage is marked dirty only when the base update reports a change.
            if (ret) _transAssignment.NotifyUsageDirty(false);

            return ret;
        }


        #region IXmlable 成员

        public override void FromXml(XmlElement xmlEle, IXmlContext cnt) {
            base.FromXml(xmlEle, cnt);
            _transAssignment = XmlToolkit.FromChildElement(xmlEle, cnt, "transAssignment") as Assignment;
            // Keeps the field non-null, so HasProduct, ToXml and Update need no null check.
            if (_transAssignment == null) _transAssignment = new Assignment(AssignType.Linear, this);
        }

        public override void ToXml(XmlElement xmlEle, IXmlContext cnt) {
            base.ToXml(xmlEle, cnt);
            // An empty assignment writes no child, and FromXml then recreates an empty one, so
            // emptiness survives a round trip.
            if (!_transAssignment.IsEmpty) XmlToolkit.ToChildElement(xmlEle, cnt, "transAssignment", _transAssignment);
        }

        #endregion
    }

} // Gartatec.Fep.FepModel
