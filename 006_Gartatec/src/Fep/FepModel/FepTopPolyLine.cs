/*
 * Extends TopPolyLine with a single count assignment that products attach to, anchored at the end
 * of the last segment. Both constructors create that assignment, and Assignments, GetAssignment
 * and EndCountAssignment all expose only it. In XML it round-trips as a countAssign child that is
 * written only when non-empty and recreated empty when absent.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Linq;
using Gartatec.Xmlable;
using Gartatec.GeometryLib;
using Gartatec.Production;
using Gartatec.Fep;
using Gartatec.Fep.Model;
using Gartatec.Fep.Model.Shapes;

namespace Gartatec.Fep.FepModel
{
	[Xmlable("FepTopPolyLine", IsUnique = true)]
	internal class FepTopPolyLine : TopPolyLine, IFepTopPolyLine
	{
		protected IAssignment _countAssignment;

		public FepTopPolyLine() { _countAssignment = new Assignment(AssignType.Count, this); }

		public FepTopPolyLine(IList<Line2dObj> lines)
			: base(lines) { _countAssignment = new Assignment(AssignType.Count, this); }

		#region IPlanShape interface

		public int Repetition { get { return 1; } set { } }

		public IEnumerable<IAssignment> Assignments { get { yield return _countAssignment; } }

		public IAssignment GetAssignment(AssignType at)
		{
			switch (at)
			{
				case AssignType.Count:
					return _countAssignment;
			}

			return null;
		}

		public Point2d? CountAssignmentPos
		{
			// Null when there are no segments; otherwise the To point of the last segment, so the
			// count marker sits at the polyline's end.
			get { return Segments.Count == 0 ? (Point2d?)null : Segments[Segments.Count - 1].GeoLine.To; }
		}

		public bool HasProduct { get { return !_countAssignment.IsEmpty; } }

		public void OnAssignmentChanged(IAssignment ag, IProduct oldFirst, bool surface)
		{
			if (!ReferenceEquals(ag, _countAssignment))
			{
				LogFepModel.LogWarn("FepTopPolyLine.OnAssignmentChanged abnormal argument.");
				return;
			}
		}

		#endregion

		public IAssignment EndCountAssignment { get { return _countAssignment; } }

		#region Xmlable methods

		public override void FromXml(XmlElement xmlEle, IXmlContext cnt)
		{
			base.FromXml(xmlEle, cnt);
			_countAssignment = XmlToolkit.FromChildElement(xmlEle, cnt, "countAssign") as IAssignment;
			// A missing countAssign child, or one that is not an IAssignment, falls back to a new
			// empty assignment, so the field is not null after loading.
			if (_countAssignment == null) _countAssignment = new Assignment(AssignType.Count, this);
		}

		public override void ToXml(XmlElement xmlEle, IXmlContext cnt)
		{
			base.ToXml(xmlEle, cnt);
			if (!_countAssignment.IsEmpty) XmlToolkit.ToChildElement(xmlEle, cnt, "countAssign", _countAssignment);
		}

		#endregion
	}
}
