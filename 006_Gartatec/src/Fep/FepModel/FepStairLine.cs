/*
 * Extends a stair line with one linear product assignment, which each constructor creates and
 * FromXml may replace. The line reports itself as always assignable, so Assignments, GetAssignment
 * and LinearAssignment all return that single linear assignment. The count-related members return
 * null or a fixed true, or do nothing. The linear assignment is written as a "linearAssign" child
 * only when it holds products, and FromXml falls back to a new empty one when that child is
 * absent.
 */
using System.Collections.Generic;
using Gartatec.Fep.Model;
using Gartatec.Fep.Model.Shapes;
using Gartatec.GeometryLib;
using Gartatec.Production;
using Gartatec.Xmlable;

namespace Gartatec.Fep.FepModel
{
	[Xmlable("FepStairLine", IsUnique = true)]
	class FepStairLine : StairLine, IFepStairLine
	{
		/// <summary>
		/// Owned by this line, which is passed as owner to the Assignment constructor; Init and
		/// FromXml keep it non-null, and HasProduct and ToXml rely on that.
		/// </summary>
		protected IAssignment _linearAssignment;

		public FepStairLine()
		{
			Init();
		}

		public FepStairLine(Point2d ptFrom, Point2d ptTo) : base(ptFrom, ptTo)
		{
			Init();
		}

		public FepStairLine(Line2dAbs rhs) : base(rhs)
		{
			Init();
		}

		private void Init()
		{
			_linearAssignment = new Assignment(AssignType.Linear, this);
		}

		public int Repetition
		{
			// Repetition is fixed at one; the setter discards any value.
			get { return 1; }
			set { }
		}

		public IEnumerable<IAssignment> Assignments
		{
			get
			{
				// IsAssignable always returns true, so this iterator yields the linear assignment
				// exactly once.
				if (IsAssignable)
					yield return _linearAssignment;
			}
		}

		public IAssignment GetAssignment(AssignType at)
		{
			if (!IsAssignable)
				return null;

			// Only AssignType.Linear maps to an assignment; every other type, Count included,
			// gives null.
			switch (at)
			{
				case AssignType.Linear:
					return _linearAssignment;
				default:
					return null;
			}
		}

		public Point2d? CountAssignmentPos
		{
			get
			{
				return null;
			}
		}

		public bool HasProduct
		{
			get { return IsAssignable && !_linearAssignment.IsEmpty; }
		}

		public void OnAssignmentChanged(IAssignment ag, IProduct oldFirst, bool surface)
		{
			// A foreign assignment only logs a warning; no update follows in either case.
			if (ag != _linearAssignment)
				LogFepModel.LogWarn("FepStairLine.OnAssignmentChanged abnormal.");
		}

		public IAssignment CountAssignment
		{
			get { return null; }
		}

		public bool CountAssignmentOnFrom
		{
			get { return true; }
		}

		public void ReverseAssignmentOnFrom()
		{
		}

		public IAssignment LinearAssignment
		{
			get { return IsAssignable ? _linearAssignment : null; }
		}

		public bool IsAssignable
		{
			get { return true; }
			set { /* always assignable*/ }
		}

		public IFrameLine SourceLine
		{
			get { return null; }
			set { }
		}

		/// <see cref="Shape.FromXml"/>
		public override void FromXml(System.Xml.XmlElement xmlEle, IXmlContext cnt)
		{
			base.FromXml(xmlEle, cnt);
			// Base state is read first; if no linearAssign child exists (ToXml skips empty
			// assignments), the cast yields null and a new empty linear assignment owned by this
			// line is created.
			this._linearAssignment = XmlToolkit.FromChildElement(xmlEle, cnt, "linearAssign") as IAssignment;
			if (this._linearAssignment == null)
				this._linearAssignment = new Assignment(AssignType.Linear, this);
		}

		/// <see cref="Shape.ToXml"/>
		public override void ToXml(System.Xml.XmlElement xmlEle, IXmlContext cnt)
		{
			base.ToXml(xmlEle, cnt);
			if (!_linearAssignment.IsEmpty)
				XmlToolkit.ToChildElement(xmlEle, cnt, "linearAssign", _linearAssignment);
		}
	}

}
