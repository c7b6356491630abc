/*
 * Models a frame line that can carry product assignments: a Count assignment anchored at one
 * endpoint and a Linear assignment tied to the line's geometry. Both assignments exist only while
 * IsAssignable is set; Init and FromXml create or drop them to match that flag. Geometry overrides
 * tell the Linear assignment when its usage goes stale. XML reading and writing persist the flag,
 * the non-empty assignments, the Count anchor side and an optional source line.
 */
using Gartatec.Fep.Model;
using Gartatec.Fep.Model.Shapes;
using System;
using System.Collections.Generic;
using System.Xml;
using Gartatec.Xmlable;
using Gartatec.Production;
using Point2d = Gartatec.GeometryLib.Point2d;

namespace Gartatec.Fep.FepModel
{
    /// <summary>
    /// Serialized under the element name PlanLine; exposes the assignment API of IPlanLine on top
    /// of FrameLine geometry.
    /// </summary>
    [Xmlable("PlanLine", IsUnique = true)]
    internal class PlanLine : FrameLine, IPlanLine
	{
        /// <summary>
        /// Both stay null while the line is not assignable; the public getters also return null in
        /// that case.
        /// </summary>
        protected IAssignment _countAssignment;
        protected IAssignment _linearAssignment;

        /// <summary>
        /// Starts true, so a new line anchors its Count assignment at From.
        /// </summary>
        protected ShapeValueSt<bool> _countAssignmentOnFrom = new ShapeValueSt<bool>(true);
        /// <summary>
        /// Each ShapeValueSt field below gets the same setter pattern: an overload that logs owner
        /// warnings by default, an explicit overload, a lazy variant via SetLazyValue, and a
        /// private inner setter passed as the callback.
        /// </summary>
        protected void SetCountAssignmentOnFrom(bool value) { SetCountAssignmentOnFrom(value, true); }
        protected void SetCountAssignmentOnFrom(bool value, bool logOwnerWarning)
        { _countAssignmentOnFrom.SetValue(this, SetCountAssignmentOnFrom_ValueInner, value, logOwnerWarning); }
        protected void SetCountAssignmentOnFromLazy(bool value, bool logOwnerWarning)
        { _countAssignmentOnFrom.SetLazyValue(this, SetCountAssignmentOnFrom_ValueInner, value, logOwnerWarning); }
        private void SetCountAssignmentOnFrom_ValueInner(bool value) { _countAssignmentOnFrom.SetValueInner( value); }

        protected ShapeValueSt<bool> _isAssignable = default(ShapeValueSt<bool>);
        protected void SetIsAssignable(bool value) { SetIsAssignable(value, true); }
        protected void SetIsAssignable(bool value, bool logOwnerWarning)
        { _isAssignable.SetValue(this, SetIsAssignable_ValueInner, value, logOwnerWarning); }
        protected void SetIsAssignableLazy(bool value, bool logOwnerWarning)
        { _isAssignable.SetLazyValue(this, SetIsAssignable_ValueInner, value, logOwnerWarning); }
        private void SetIsAssignable_ValueInner(bool value) { _isAssignable.SetValueInner(value); }

        protected ShapeValueSt<IFrameLine> _sourceLine = default(ShapeValueSt<IFrameLine>);
        protected void SetSourceLine(IFrameLine value) { SetSourceLine(value, true); }
        protected void SetSourceLine(IFrameLine value, bool logOwnerWarning)
        { _sourceLine.SetValue(this, SetSourceLine_ValueInner, value, logOwnerWarning); }
        protected void SetSourceLineLazy(IFrameLine value) { SetSourceLineLazy(value, true); }
        protected void SetSourceLineLazy(IFrameLine value, bool logOwnerWarning)
        { _sourceLine.SetLazyValue(this, SetSourceLine_ValueInner, value, logOwnerWarning); }
        private void SetSourceLine_ValueInner(IFrameLine value) { _sourceLine.SetValueInner(value); }

        /// <summary>
        /// All constructors end in Init so the assignment objects match the current IsAssignable
        /// state.
        /// </summary>
        public PlanLine()
        {
            Init();
        }
        public PlanLine(Point2d from, Point2d to) : base(from, to )
        {
            Init();
        }
        public PlanLine(GeometryLib.Line2dAbs rhs) : base(rhs)
        {
            Init();
        }
        /// <summary>
        /// Creates only the missing assignments when assignable, so existing ones and their
        /// products survive repeated calls; otherwise drops both.
        /// </summary>
        private void Init()
        {
            if (IsAssignable)
            {
                if (_countAssignment == null)
                    _countAssignment = new Assignment(AssignType.Count, this);

                if (_linearAssignment == null)
                    _linearAssignment = new Assignment(AssignType.Linear, this);
            }
            else
            {
                _countAssignment = null;
                _linearAssignment = null;
            }
        }
        /// <summary>
        /// The old endpoint is read before the base setter runs, so an unchanged value causes no
        /// notification.
        /// </summary>
        public override Point2d From
        {
            set
            {
				Point2d oldFrom = From;
                base.From = value;
                if( oldFrom != value && _linearAssignment != null)
					_linearAssignment.NotifyUsageDirty(false);
            }
        } // From
        public override Point2d To
        {
            set
            {
				Point2d oldTo = To;
                base.To = value;
                if (oldTo != value && _linearAssignment != null)
					_linearAssignment.NotifyUsageDirty(false);
            }
        } // To
		/// <summary>
		/// Only a change in length notifies the Linear assignment: a move or rotation keeps the
		/// length, but scaling by 2 doubles it and triggers the notification.
		/// </summary>
		public override void Transform(GeometryLib.Matrix2d matrix)
        {
			double oldLength = Length;
            base.Transform(matrix);
            if( !Shape.AreEqual(oldLength, Length) && _linearAssignment != null)
                _linearAssignment.NotifyUsageDirty(false);
        }
        public override ShapeType ShapeType => ShapeType.Extended;
        /// <summary>
        /// Fixed at 1; values passed to the setter are discarded.
        /// </summary>
        public int Repetition { get { return 1; } set { } }

        /// <summary>
        /// Yields Count first, then Linear, and nothing at all when the line is not assignable.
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

            switch ( at)
            {
            case AssignType.Linear:
                return _linearAssignment;
            case AssignType.Count:
                return _countAssignment;
            default:
                return null;
            }
        }
        /// <summary>
        /// Null when not assignable; otherwise the GeoLine endpoint chosen by
        /// CountAssignmentOnFrom.
        /// </summary>
        public Point2d? CountAssignmentPos
        {
            get
            {
                return IsAssignable
                ? (Point2d?)(CountAssignmentOnFrom ? GeoLine.From : GeoLine.To)
                : (Point2d?)null;
            }
        } // CountAssignmentPos
        /// <summary>
        /// Dereferences both assignments without null checks, relying on Init and FromXml to create
        /// both whenever IsAssignable is true.
        /// </summary>
        public bool HasProduct => IsAssignable && ( !_countAssignment.IsEmpty || !_linearAssignment.IsEmpty);

        public void OnAssignmentChanged(IAssignment ag, IProduct oldFirst, bool surface)
        {
            // nothing to do
        }

        public IAssignment CountAssignment
        {
            get
            {
                return IsAssignable ? _countAssignment : null;
            }
        }

        public bool CountAssignmentOnFrom => _countAssignmentOnFrom.Value;
        public void ReverseAssignmentOnFrom()
        {
            SetCountAssignmentOnFrom(! CountAssignmentOnFrom);
        }
        /// <summary>
        /// Flipping the anchor keeps the Count assignment at the same physical point: a line from A
        /// to B anchored on From (A) becomes B to A anchored on To, which is still A.
        /// </summary>
        public override void ReverseDirection()
        {
            base.ReverseDirection();
            ReverseAssignmentOnFrom();
        }


        public IAssignment LinearAssignment
        {
            get
            {
                return IsAssignable ? _linearAssignment : null;
            }
        }

        public bool IsAssignable
        {
            get
            {
                return _isAssignable.Value;
            }
            set
            {
                // Returning early here skips the product clearing and the Init call when nothing
                // changes.
                if (_isAssignable.Value == value)
                    return;
                // Runs only when switching off, because the value differs from the current one;
                // products are cleared before Init discards the assignment objects.
                if (IsAssignable)
                {
                    if (_countAssignment != null)
                        _countAssignment.ClearProducts();
                    if (_linearAssignment != null)
                        _linearAssignment.ClearProducts();
                }

                SetIsAssignable(value);
                Init();
            }
        }
        public IFrameLine SourceLine
        {
            get { return _sourceLine.Value; }
            // Unlike the other properties, the setter stores through the lazy path.
            set { SetSourceLineLazy(value); }
        }
        //=================================== Xmlable ================

        public override void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.FromXml(xmlEle, cnt);

            // A missing attribute reads as not assignable.
            SetIsAssignable(XmlToolkit.GetBoolAttribute(xmlEle, "assignable", false));
            if (IsAssignable)
            {
                // Missing child elements fall back to new empty assignments, which matches ToXml
                // omitting empty ones.
                _countAssignment = XmlToolkit.FromChildElement(xmlEle, cnt, "countAssign") as IAssignment;
                if (_countAssignment == null)
                    _countAssignment = new Assignment(AssignType.Count, this);
                _linearAssignment = XmlToolkit.FromChildElement(xmlEle, cnt, "linearAssign") as IAssignment;
                if (_linearAssignment == null)
                    _linearAssignment = new Assignment(AssignType.Linear, this);
            }
            else
            {
                _countAssignment = null;
                _linearAssignment = null;
            }
            SetCountAssignmentOnFrom(XmlToolkit.GetBoolAttribute(xmlEle, "countAssignmentOnFrom", true));
            // A child that does not deserialize as IFepFloorLine yields null.
            SetSourceLine((IFrameLine)(XmlToolkit.FromChildElement(xmlEle, cnt, "sourceLine") as IFepFloorLine));
        } // FromXml

        public override void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.ToXml(xmlEle, cnt);

            if (IsAssignable)
            {
                // Empty assignments are not written; FromXml recreates them as empty ones.
                if (!_countAssignment.IsEmpty)
                    XmlToolkit.ToChildElement(xmlEle, cnt, "countAssign", _countAssignment);
                if (!_linearAssignment.IsEmpty)
                    XmlToolkit.ToChildElement(xmlEle, cnt, "linearAssign", _linearAssignment);
            }
            // Both attributes are written with the same defaults FromXml reads with: true for the
            // anchor and false for assignable.
            XmlToolkit.SetAttribute(xmlEle, "countAssignmentOnFrom", (bool)_countAssignmentOnFrom, true);

            XmlToolkit.SetAttribute(xmlEle, "assignable", _isAssignable.Value, false);

            XmlToolkit.ToChildElementLazy(xmlEle, cnt, "sourceLine", _sourceLine.Value);
        } // ToXml
	}
}
