/*
 * Arc in the plan that can carry production data through a count assignment and a linear
 * assignment, both present only while IsAssignable is set. Init creates missing assignments when
 * the flag is on and drops them when off; the IsAssignable setter first clears products from
 * existing assignments, then stores the flag and calls Init. The geometry setters and Transform
 * mark linear usage dirty when the arc changes, and ReverseDirection flips which end carries the
 * count marker. FromXml rebuilds the assignments only for assignable arcs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Gartatec.GeometryLib;
using Gartatec.Production;
using Gartatec.Xmlable;
using Gartatec.Fep;
using Gartatec.Fep.Model;
using Gartatec.Fep.Model.Shapes;

namespace Gartatec.Fep.FepModel
{
	/// <summary>
	/// 平面上的弧线，包含生产信息。
	/// 生产线也是平面线所以被归入本类
	/// </summary>
	[Xmlable("PlanArc", IsUnique = true)]
	internal class PlanArc : FrameArc, IPlanLine
	{
		#region Properties

		/// <summary>
		/// 是否把长度计数定位在生产环节方向
		/// </summary>
		public bool CountAssignmentOnFrom { get { return _countAssignmentOnFrom.Value; } }

		/// <summary>
		/// Returns null while the arc is not assignable, as LinearAssignment does.
		/// </summary>
		public IAssignment CountAssignment { get { return IsAssignable ? _countAssignment : null; } }

		/// <summary>
		/// 是否允许定义生产环节
		/// </summary>
		public bool IsAssignable { get { return _isAssignable.Value; } set { if (_isAssignable.Value == value) return; if (IsAssignable) { if (_countAssignment != null) _countAssignment.ClearProducts(); if (_linearAssignment != null) _linearAssignment.ClearProducts(); } SetIsAssignable(value); Init(); } }

		public IAssignment LinearAssignment { get { return IsAssignable ? _linearAssignment : null; } }

		/// <summary>
		///用于结构计算的构件来源线
		/// </summary>
		public IFrameLine SourceLine { get { return _sourceLine.Value; } set { SetSourceLineLazy(value); } }
		#endregion

		protected IAssignment _countAssignment;
		protected IAssignment _linearAssignment;
		/// <summary>
		/// Built with true, so by default the count marker sits at GeoLine.From (see
		/// CountAssignmentPos).
		/// </summary>
		protected ShapeValueSt<bool> _countAssignmentOnFrom = new ShapeValueSt<bool>(true);
		protected void SetCountAssignmentOnFrom(bool value) { SetCountAssignmentOnFrom(value, true); }
		protected void SetCountAssignmentOnFrom(bool value, bool logOwnerWarning) { _countAssignmentOnFrom.SetValue(this, SetCountAssignmentOnFrom_ValueInner, value, logOwnerWarning); }
		protected void SetCountAssignmentOnFromLazy(bool value, bool logOwnerWarning) { _countAssignmentOnFrom.SetLazyValue(this, SetCountAssignmentOnFrom_ValueInner, value, logOwnerWarning); }
		private void SetCountAssignmentOnFrom_ValueInner(bool value) { _countAssignmentOnFrom.SetValueInner(value); }
		protected ShapeValueSt<bool> _isAssignable = default(ShapeValueSt<bool>);
		protected void SetIsAssignable(bool value) { SetIsAssignable(value, true); }
		protected void SetIsAssignable(bool value, bool logOwnerWarning) { _isAssignable.SetValue(this, SetIsAssignable_ValueInner, value, logOwnerWarning); }
		protected void SetIsAssignableLazy(bool value, bool logOwnerWarning) { _isAssignable.SetLazyValue(this, SetIsAssignable_ValueInner, value, logOwnerWarning); }
		private void SetIsAssignable_ValueInner(bool value) { _isAssignable.SetValueInner(value); }
		protected ShapeValueSt<IFrameLine> _sourceLine = default(ShapeValueSt<IFrameLine>);
		protected void SetSourceLine(IFrameLine value) { SetSourceLine(value, true); }
		protected void SetSourceLine(IFrameLine value, bool logOwnerWarning) { _sourceLine.SetValue(this, SetSourceLine_ValueInner, value, logOwnerWarning); }
		protected void SetSourceLineLazy(IFrameLine value) { SetSourceLineLazy(value, true); }
		protected void SetSourceLineLazy(IFrameLine value, bool logOwnerWarning) { _sourceLine.SetLazyValue(this, SetSourceLine_ValueInner, value, logOwnerWarning); }
		private void SetSourceLine_ValueInner(IFrameLine value) { _sourceLine.SetValueInner(value); }

		public PlanArc()
		{
			Init();
		}

		public PlanArc(Point2d ptFrom, Point2d ptTo, Point2d ptOn)
			: base(ptFrom, ptTo, ptOn)
		{
			Init();
		}

		public PlanArc(Arc2dAbs rhs)
			: base(rhs)
		{
			Init();
		}

		/// <summary>
		/// Keeps both assignment fields non-null exactly when IsAssignable is true; existing
		/// assignments are kept rather than replaced, so repeated calls keep their products.
		/// </summary>
		private void Init()
		{
			if (IsAssignable)
			{
				if (_countAssignment == null) _countAssignment = new Assignment(AssignType.Count, this);
				if (_linearAssignment == null) _linearAssignment = new Assignment(AssignType.Linear, this);
			}
			else
			{
				_countAssignment = null;
				_linearAssignment = null;
			}
		}

		#region Line2SegShape

		public override Point2d From
		{
			set
			{
				var oldFrom = From;
				base.From = value;
				// Compared with the old value so that setting the same point does not mark linear
				// usage dirty; To and OnArc follow the same pattern.
				if (oldFrom != value && _linearAssignment != null) _linearAssignment.NotifyUsageDirty(false);
			}
		}

		public override Point2d To
		{
			set
			{
				var to = To;
				base.To = value;
				if (to != value && _linearAssignment != null) _linearAssignment.NotifyUsageDirty(false);
			}
		}

		public override Point2d OnArc
		{
			set
			{
				var old = OnArc;
				base.OnArc = value;
				if (old != value && _linearAssignment != null) _linearAssignment.NotifyUsageDirty(false);
			}
		}

		public override void Transform(Matrix2d matrix)
		{
			var len = Length;
			base.Transform(matrix);
			// Length is read before and after the transform, and only a change beyond
			// Shape.AreEqual marks linear usage dirty, so a pure move or rotation does not.
			if (!Shape.AreEqual(len, Length) && _linearAssignment != null) _linearAssignment.NotifyUsageDirty(false);
		}

		public override ShapeType ShapeType { get { return ShapeType.Extended; } }

		#endregion

		#region IPlanShape interface

		/// <summary>
		/// Fixed at 1; the setter ignores its value.
		/// </summary>
		public int Repetition { get { return 1; } set { } }

		/// <summary>
		/// Yields nothing for a non-assignable arc, otherwise the count assignment then the linear
		/// one.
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

		public IAssignment GetAssignment(AssignType at)
		{
			if (!IsAssignable) return null;

			switch (at)
			{
				case AssignType.Linear:
					return _linearAssignment;
				case AssignType.Count:
					return _countAssignment;
			}

			return null;
		}

		/// <summary>
		/// Null when not assignable; otherwise GeoLine.From if CountAssignmentOnFrom is true, else
		/// GeoLine.To.
		/// </summary>
		public Point2d? CountAssignmentPos { get { return IsAssignable ? CountAssignmentOnFrom ? GeoLine.From : GeoLine.To : (Point2d?)null; } }

		/// <summary>
		/// IsAssignable is checked first, so the assignment fields are dereferenced only when Init
		/// has made them non-null.
		/// </summary>
		public bool HasProduct { get { return IsAssignable && (!_countAssignment.IsEmpty || !_linearAssignment.IsEmpty); } }

		public void OnAssignmentChanged(IAssignment ag, IProduct oldFirst, bool surface)
		{
			// Only logs a warning for an assignment this arc does not own; nothing else changes.
			if (!ReferenceEquals(ag, _countAssignment) && !ReferenceEquals(ag, _linearAssignment)) LogFepModel.LogWarn("PlanArc.OnAssignmentChanged abnormal.");
		}

		public void ReverseAssignmentOnFrom() { SetCountAssignmentOnFrom(!CountAssignmentOnFrom); }

		#endregion

		public override void ReverseDirection()
		{
			// The flag is toggled along with the base reversal so the count marker follows the end
			// it was on when From and To swap.
			base.ReverseDirection();
			ReverseAssignmentOnFrom();
		}

		#region Xmlable methods

		public override void FromXml(XmlElement xmlEle, IXmlContext cnt)
		{
			base.FromXml(xmlEle, cnt);
			// Read first because it decides whether assignment children are loaded; a missing
			// attribute means not assignable.
			SetIsAssignable(XmlToolkit.GetBoolAttribute(xmlEle, "assignable", false));
			if (IsAssignable)
			{
				_countAssignment = XmlToolkit.FromChildElement(xmlEle, cnt, "countAssign") as IAssignment;
				// Missing children fall back to new empty assignments, so an assignable arc ends
				// up with both.
				if (_countAssignment == null) _countAssignment = new Assignment(AssignType.Count, this);
				_linearAssignment = XmlToolkit.FromChildElement(xmlEle, cnt, "linearAssign") as IAssignment;
				if (_linearAssignment == null) _linearAssignment = new Assignment(AssignType.Linear, this);
			}
			else
			{
				_countAssignment = null;
				_linearAssignment = null;
			}

			SetCountAssignmentOnFrom(XmlToolkit.GetBoolAttribute(xmlEle, "countAssignmentOnFrom", true));
			// A sourceLine child that is missing or not an IFepFloorLine stores null.
			SetSourceLine(XmlToolkit.FromChildElement(xmlEle, cnt, "sourceLine") as IFepFloorLine);
		}

		public override void ToXml(XmlElement xmlEle, IXmlContext cnt)
		{
			base.ToXml(xmlEle, cnt);

			if (IsAssignable)
			{
				// Empty assignments are not written; FromXml recreates them empty when the child
				// is absent.
				if (!_countAssignment.IsEmpty) XmlToolkit.ToChildElement(xmlEle, cnt, "countAssign", _countAssignment);
				if (!_linearAssignment.IsEmpty) XmlToolkit.ToChildElement(xmlEle, cnt, "linearAssign", _linearAssignment);
			}

			XmlToolkit.SetAttribute(xmlEle, "countAssignmentOnFrom", _countAssignmentOnFrom, true);
			// These defaults (true, false) match those FromXml reads with.
			XmlToolkit.SetAttribute(xmlEle, "assignable", _isAssignable.Value, false);
			XmlToolkit.ToChildElementLazy(xmlEle, cnt, "sourceLine", _sourceLine.Value);
		}

		#endregion
	}
}
