/*
 * Polyline shape that carries exactly one count assignment. Each constructor creates it, FromXml
 * restores it or recreates it empty, and Assignments, GetAssignment and EndCountAssignment expose
 * it. Repetition is fixed at 1, and the count assignment sits at the end point of the last
 * segment.
 */
using System;
using System.Collections.Generic;
using Gartatec.Fep.Model.Shapes;
using Gartatec.Xmlable;
using Gartatec.Fep.Model;
using System.Xml;

namespace Gartatec.Fep.FepModel
{
    [XmlableAttribute("FepPolyLine", IsUnique = true)]
    internal class FepPolyLine : PolyLine, IFepPolyLine
    {
        /// <summary>
        /// The only assignment; it is never null after construction or after FromXml.
        /// </summary>
        protected IAssignment _countAssignment;
        public FepPolyLine()
        {
            _countAssignment = new Assignment(Gartatec.Production.AssignType.Count, this);
        }
        public FepPolyLine(IList<Gartatec.GeometryLib.Line2dObj> lines)
            : base(lines)
        {
            _countAssignment = new Assignment(Gartatec.Production.AssignType.Count, this);
        }
        #region IPlanShape Members

        public int Repetition
        {
            get { return 1; }
            // Writes are ignored, so Repetition always reads 1.
            set { }
        }

        public IEnumerable<IAssignment> Assignments
        {
            get
            {
                yield return _countAssignment;
            }
        }

        public IAssignment GetAssignment(Gartatec.Production.AssignType at)
        {
            switch (at)
            {
                case Gartatec.Production.AssignType.Count:
                    return _countAssignment;
            }
            // Any type other than Count has no assignment here.
            return null;
        }

        #endregion

        #region IPlanLine Members
        public System.Nullable<Gartatec.GeometryLib.Point2d> CountAssignmentPos
        {
            // Null when there are no segments; otherwise the To point of the last segment's line.
            get { return Segments.Count == 0 ? new System.Nullable<Gartatec.GeometryLib.Point2d>() : new System.Nullable<Gartatec.GeometryLib.Point2d>
                (Segments[Segments.Count - 1].GeoLine.To); }
        }

        public bool HasProduct
        {
            get { return !_countAssignment.IsEmpty; }
        }

        public void OnAssignmentChanged(IAssignment ag, Gartatec.Production.IProduct oldFirst, bool surface)
        {
            // Only this shape's own count assignment is expected; any other is logged and
            // otherwise ignored.
            if (ag != _countAssignment)
            {
                LogFepModel.LogWarn("FepPolyLine.OnAssignmentChanged abnormal argument.");
            }
        }

        public IAssignment EndCountAssignment
        {
            get { return _countAssignment; }
        }
        #endregion
        #region IXmlable
        public override void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.FromXml(xmlEle, cnt);
            _countAssignment = XmlToolkit.FromChildElement(xmlEle, cnt, "countAssign") as IAssignment;
            // A missing child element, which is what ToXml writes for an empty assignment, yields
            // a new empty Count assignment.
            if (_countAssignment == null)
                _countAssignment = new Assignment(Gartatec.Production.AssignType.Count, this);
        }

        public override void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.ToXml(xmlEle, cnt);
            // Empty assignments are not written; FromXml recreates them on load.
            if (!_countAssignment.IsEmpty)
                XmlToolkit.ToChildElement(xmlEle, cnt, "countAssign", _countAssignment);
        }

        #endregion
    }

}
