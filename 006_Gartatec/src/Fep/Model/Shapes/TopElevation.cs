/*
 * Abstract top-level building body built on Prism that owns a list of floor elevations alongside
 * phase, duplication and active state. AddElevation and RemoveElevation accept only elevations
 * whose deck is a Floor. Traverse walks the shape itself, then its floor, those elevations and its
 * walls, in that order. Phase, Duplication and IsActive live in ShapeValueSt fields written
 * through Set* chains that pass ShapeValueSt a callback into private ValueInner methods. XML
 * round-trips the three attributes plus a floorElevations child element, and Transform, Rotate,
 * RotateAt and Offset move only the floor's region.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Gartatec.GeometryLib;
using Gartatec.Xmlable;

namespace Gartatec.Fep.Model.Shapes
{
	/// <summary>
	/// 顶层建筑之基类
	/// </summary>
	public abstract class TopElevation : Prism, ITopElevation
    {
		#region 字段

		/// <summary>
		/// Created in both constructors with this shape as owner; being readonly, the list that
		/// FloorElevations hands out is always the same instance.
		/// </summary>
		protected readonly ShapeChildrenList<IElevation> _floorElevations;

        protected ShapeValueSt<string> _phase = new ShapeValueSt<string>(string.Empty);
        protected ShapeValueSt<int> _duplication = new ShapeValueSt<int>(1);
        protected ShapeValueSt<bool> _isActive = new ShapeValueSt<bool>(true);
		#endregion 字段

		#region 构造函数

		/// <summary>
		/// 构造函数
		/// </summary>
		protected TopElevation()
		{
			_floorElevations = new ShapeChildrenList<IElevation>(this);
		}

        /// <summary>
        /// 构造函数。
        /// </summary>
        /// <param name="rhs"></param>
        /// <param name="height"></param>
        public TopElevation(Polygon2dObj rhs, double height, bool copyLineData) : base(rhs, copyLineData)
        {
            _floorElevations = new ShapeChildrenList<IElevation>(this);

            WallHeight = height;
            Floor.Update(false);
        }

        #endregion 构造函数

        #region IPartOfBuilding 成员

        public override UnfoldType UnflodType
        {
            get { return UnfoldType.Both; }
        }

        public override IFoldable UpLevelFoldable
        {
            get { return null; }
        }

        #endregion

        #region IBuildingBody 成员

        public override void AddElevation(IElevation elevation, bool checkDeck = true)
        {
            // When checkDeck is set, the TopElevation that Shape.GetParentShape finds for the
            // elevation's deck must be this shape; otherwise a ShapeException is thrown.
            if (checkDeck && Shape.GetParentShape(elevation.Deck, ShapeType.TopElevation) != this)
                throw new ShapeException("elevation's deck do not belong to this elevation.");

            switch (elevation.Deck.ShapeType)
            {
                case ShapeType.Floor:
                    // Only floor decks are accepted, and adding the same elevation again leaves
                    // the list unchanged.
                    if (!_floorElevations.Contains(elevation)) _floorElevations.Add(elevation);
                    break;
                default:
                    throw new ShapeException("Invalid elevation deck.");
            }

            // Runs even when the elevation was already in the list.
            ElevationUpdater.UpdateElevationLinesActived(elevation);
        }

        public override void RemoveElevation(IElevation elevation)
        {
            // Removal does no ownership check, but any deck that is not a Floor still throws.
            switch (elevation.Deck.ShapeType)
            {
                case ShapeType.Floor:
                    _floorElevations.Remove(elevation);
                    break;
                default:
                    throw new ShapeException("Invalid elevation deck.");
            }
        }

        /// <summary>
        /// 可参与地板升降的对象枚举
        /// </summary>
        public override IList<IElevation> FloorElevations
        {
            get { return _floorElevations; }
        }

		#endregion IBuildingBody 成员

        #region IShape 成员

        public override GeoType GeoType
        {
            get { return Gartatec.Fep.Model.GeoType.PointAndText; }
        }

        public override ShapeType ShapeType
        {
            get { return ShapeType.TopElevation; }
        }

        public override bool Traverse(IShapeEnumerator se)
        {
            if (se.Skip(this))
                return false;

            // OnEnter is paired with OnLeave in the finally block, so the enumerator sees the
            // leave call even when a step returns early or throws.
            se.OnEnter(this, typeof(IElevation));

            try
            {
                // A true result from any step stops the walk and is passed upward.
                if (se.EnumrateShape(this))
                    return true;

                if ((_floor as IShape).Traverse(se))
                    return true;

                if (Shape.TraverseShapes(_floorElevations, se))
                    return true;

                if (Shape.TraverseShapes(_walls, se))
                    return true;
            }
            finally { se.OnLeave(this, typeof(IElevation)); }

            return false;
        }

        #endregion IShape 成员

		#region IXmlable 成员

        public override void FromXml(XmlElement xmlEle, IXmlContext cnt)
		{
			// Base state loads first, then the attributes, then the floor elevation children.
			base.FromXml(xmlEle, cnt);

            SetPhase(XmlToolkit.GetAttribute(xmlEle, "phase"));
            // Missing duplication and isActive attributes fall back to 1 and true; the duplication
            // value is not passed through ValidateDuplication here.
            SetDuplication(XmlToolkit.GetInt32Attribute(xmlEle, "duplication", 1));
            SetIsActive(XmlToolkit.GetBoolAttribute(xmlEle, "isActive", true));

			// Fills _floorElevations from the floorElevations child element, the same element name
			// that ToXml writes.
			XmlToolkit.FromChildElement<IElevation>(
				xmlEle, cnt, "floorElevations", _floorElevations);
		}

        public override void ToXml(XmlElement xmlEle, IXmlContext cnt)
		{
			base.ToXml(xmlEle, cnt);

            XmlToolkit.SetAttribute(xmlEle, "phase", (string)_phase);
            XmlToolkit.SetAttribute(xmlEle, "duplication", (int)_duplication, 1);
            XmlToolkit.SetAttribute(xmlEle, "isActive", _isActive.Value, true);

			XmlToolkit.ToChildElement<IElevation>(
				xmlEle, cnt, "floorElevations", _floorElevations);
		}

		#endregion IXmlable 成员

        #region ITopLevelShape 成员，ILabelShape 成员

        /// <summary>
        /// 参与分相建立
        /// </summary>
        public bool IsPhaseable
        {
            get { return true; }
        }

        public string Phase
        {
            get { return (string)_phase; }
            set
            {
                // Null is stored as an empty string, and an unchanged value returns before any
                // write or event.
                if (value == null) value = string.Empty;
                if (_phase.Value == value)
                    return;

                SetPhase(value);
                OnPropertyChanged("Phase");
            }
        }

        public int Duplication
        {
            get { return _duplication.Value; }
            set
            {
                // The value passes through Shape.ValidateDuplication first, and PropertyChanged is
                // raised on every assignment, even an unchanged one.
                SetDuplication(Shape.ValidateDuplication(value));
                OnPropertyChanged("Duplication");
            }
        }

        public bool IsActive
        {
            get { return _isActive.Value; }
            // No equality check and no PropertyChanged event here.
            set { SetIsActive(value); }
        }

        #endregion

        #region Method 方法

        /// <summary>
        /// 变换实地面区域
        /// </summary>
        public virtual void Transform(Matrix2d matrix)
        {
            // Acts on Floor.GeoRegion only.
            Floor.GeoRegion.Transform(matrix);
        }

        /// <summary>
        /// 旋转实地面区域
        /// </summary>
        public virtual void Rotate(Angle angle)
        {
            // An invalid angle, or one equal to Angle.Right, returns without rotating.
            if (!angle.IsValid || angle == Angle.Right)
                return;

            Floor.GeoRegion.Rotate(angle);
        }
        /// <summary>
        /// 以指定点为中心旋转实地面区域
        /// </summary>
        public virtual void RotateAt(Point2d center, Angle angle)
        {
            if (!angle.IsValid || angle == Angle.Right)
                return;

            Floor.GeoRegion.RotateAt(center, angle);
        }

        /// <summary>
        /// 平移实地面区域
        /// </summary>
        public virtual void Offset(Vector2d vt)
        {
            Floor.GeoRegion.Offset(vt);
        }

        protected void SetPhase(string value)
        {
            // Passes logOwnerWarning as true; the Duplication and IsActive chains below follow the
            // same pattern.
            this.SetPhase(value, true);
        }

        protected void SetPhase(string value, bool logOwnerWarning)
        {
            _phase.SetValue(this, new SetShapeValue<string>(SetPhase_ValueInner), value, logOwnerWarning);
        }

        protected void SetPhaseLazy(string value, bool logOwnerWarning)
        {
            // Same callback, routed through ShapeValueSt.SetLazyValue.
            _phase.SetLazyValue(this, new SetShapeValue<string>(SetPhase_ValueInner), value, logOwnerWarning);
        }

        private void SetPhase_ValueInner(string value)
        {
            _phase.SetValueInner(value);
        }

        protected void SetDuplication(int value)
        {
            this.SetDuplication(value, true);
        }

        protected void SetDuplication(int value, bool logOwnerWarning)
        {
            _duplication.SetValue(this, new SetShapeValue<int>(SetDuplication_ValueInner), value, logOwnerWarning);
        }

        protected void SetDuplicationLazy(int value, bool logOwnerWarning)
        {
            _duplication.SetLazyValue(this, new SetShapeValue<int>(SetDuplication_ValueInner), value, logOwnerWarning);
        }

        private void SetDuplication_ValueInner(int value)
        {
            _duplication.SetValueInner(value);
        }

        protected void SetIsActive(bool value)
        {
            this.SetIsActive(value, true);
        }

        protected void SetIsActive(bool value, bool logOwnerWarning)
        {
            _isActive.SetValue(this, new SetShapeValue<bool>(SetIsActive_ValueInner), value, logOwnerWarning);
        }

        protected void SetIsActiveLazy(bool value, bool logOwnerWarning)
        {
            _isActive.SetLazyValue(this, new SetShapeValue<bool>(SetIsActive_ValueInner), value, logOwnerWarning);
        }

        private void SetIsActive_ValueInner(bool value)
        {
            _isActive.SetValueInner(value);
        }

        #endregion Method 方法
	}
}
