/*
 * Models a stairway as an ordered list of stair units, each holding step polygons, plus a left and
 * a right stringer. Unit and step geometry is derived rather than stored: Update hands UpdateInner
 * to the delay helper, which lays out each unit in order, then sizes the stringers, then places
 * the label. Each unit after the first starts from the previous unit's rise line, so transforms
 * move only the first unit's tread line and then rebuild. Scalar properties live in ShapeValueSt
 * wrappers and are changed through matching Set, SetLazy and _ValueInner methods. FromXml and
 * ToXml write and read the same attributes and child elements in the same order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml;
using Gartatec.GeometryLib;
using System.ComponentModel;

namespace Gartatec.Fep.Model.Shapes
{
    /// <summary>
    /// 一路楼梯
    /// </summary>
    public abstract class Stairway : IStairway
    {
        #region "fields & properties & delegate"

        /// <summary>
        /// 楼梯分组数据
        /// </summary>
        protected readonly ShapeChildrenList<IStairUnit> _units = null;

        /// <summary>
        /// 相位属性
        /// </summary>
        protected ShapeValueSt<string> _phase = new ShapeValueSt<string>(string.Empty);

        /// <summary>
        /// 实体道数
        /// </summary>
        protected ShapeValueSt<int> _duplication = new ShapeValueSt<int>(1);

        /// <summary>
        /// 是否激活
        /// </summary>
        protected ShapeValueSt<bool> _isActive = new ShapeValueSt<bool>(true);

        /// <summary>
        /// 标注
        /// </summary>
        protected ShapeValueSt<string> _label = new ShapeValueSt<string>(string.Empty);

        /// <summary>
        /// 标注位置
        /// </summary>
        protected ShapeValueSt<Point2d> _labelPos;

        /// <summary>
        /// 左侧边绳
        /// </summary>
        protected IStairStringer _leftStringer = null;

        /// <summary>
        /// 右侧边绳
        /// </summary>
        protected IStairStringer _rightStringer = null;

        /// <summary>
        /// 是否要求进入上层楼梯的提升高度要补偿一个踢面高+20mm
        /// </summary>
        protected ShapeValueSt<bool> _hasExtraTopRise = new ShapeValueSt<bool>(false);

        /// <summary>
        /// 左侧边绳长度
        /// </summary>
        protected ShapeValueSt<double?> _leftStringerLen;

        /// <summary>
        /// 右侧边绳长度
        /// </summary>
        protected ShapeValueSt<double?> _rightStringerLen;

        /// <summary>
        /// 每步最小深度
        /// </summary>
        protected readonly double _minStepRun = 50;

        #endregion

        #region "constructors and initializers"

        /// <summary>
        /// 构造函数
        /// </summary>
        protected Stairway()
        {
            // Both stringers stay null here. FromXml assigns them, and Traverse, Foldables and
            // UpdateStringers read them, so a derived class using this constructor must set them
            // before those run.
            _units = new ShapeChildrenList<IStairUnit>(this);
        }

        /// <summary>
        /// 构造函数
        /// 按楼梯单元实例化对象
        /// </summary>
        /// <param name="unit">楼梯单元</param>
        public Stairway(IStairUnit unit)
        {
            // Creates two zero-length stringers owned by this stairway, adds the single unit, and
            // lays it out with no previous rise line, so the unit's own tread line is the starting
            // edge.
            _units = new ShapeChildrenList<IStairUnit>(this);
            _leftStringer = Shape.Factory.CreateStairStringer(new Point2d(), new Point2d());
            // Parent is set so the stringer reports this stairway as its owner.
            _leftStringer.Parent = this;
            _rightStringer = Shape.Factory.CreateStairStringer(new Point2d(), new Point2d());
            _rightStringer.Parent = this;

            // The unit must be in _units before layout, because UpdateRegular compares it with the
            // last unit when deciding on the extra top rise step.
            _units.Add(unit);

            // Only this unit is laid out here; stringer lengths and label position are not
            // computed until Update runs. The result of UpdateUnit is not checked, so the unit
            // stays in the list either way.
            UpdateUnit(unit, null);
        }

        #endregion

        #region "public properties & methods"

        /// <summary>
        /// Persisted as the "shapeId" attribute by ToXml and read back by FromXml.
        /// </summary>
        public string ShapeId { get; set; }

        #region IStairway 成员

        /// <summary>
        /// 是否要求进入上层楼梯的提升高度要补偿一个踢面高+20mm
        /// </summary>
        public bool HasExtraTopRise
        {
            get
            {
                // The stored flag only counts when the last unit is Regular; an empty stairway, or
                // one ending in a landing or turn, always reports false.
                if (_units.Count == 0 || _units[_units.Count - 1].UnitStyle != StairUnitStyle.Regular)
                    return false;

                return _hasExtraTopRise.Value;
            }
            set
            {
                // The setter stores the flag even when the getter would report false. Nothing here
                // re-lays out the steps; UpdateRegular reads the getter on the next update.
                SetHasExtraTopRise(value);
            }
        }

        /// <summary>
        /// 楼梯分组数据
        /// </summary>
        public IList<IStairUnit> Units
        {
            get
            {
                // This is the live child list, not a copy. Adding or removing units does not
                // rebuild geometry until Update is called.
                return _units;
            }
        }

        /// <summary>
        /// 获得某个踏步在整个楼梯的序号
        /// </summary>
        /// <param name="step">踏步对象</param>
        /// <returns>如果没有找到返回-1，否则返回序号</returns>
        public int GetStepIndex(IStairStep step)
        {
            // Returns -1 if the step is null, its parent is not a unit, that unit is not in this
            // stairway, or the step is not in the unit's Steps.
            if (step == null) return -1;

            IStairUnit u = step.Parent as IStairUnit;
            if (u == null) return -1;
            int uindex = this._units.IndexOf(u);
            if (-1 == uindex) return -1;

            int index = u.Steps.IndexOf(step);
            if (-1 == index) return -1;

            // The global index is the step's index within its unit plus the step counts of all
            // earlier units. With units of 5 and 3 steps, index 1 in the second unit gives 5 + 1 =
            // 6.
            for (int i = 0; i < uindex; i++)
            {
                index += _units[i].Steps.Count;
            }

            return index;
        }

        /// <summary>
        /// Stringer geometry is sized by UpdateStringers; it is not read from the units.
        /// </summary>
        public IStairStringer LeftStringer
        {
            get { return _leftStringer; }
        }

        /// <summary>
        /// A null length means UpdateStringers computes it from the units; any value is used as
        /// given.
        /// </summary>
        public double? LeftStringerLength
        {
            get
            {
                // Returns only the stored value, never the length UpdateStringers computed, so it
                // can be null even when the stringer has a length.
                return _leftStringerLen.Value;
            }
            set
            {
                SetLeftStringerLen(value);
            }
        }

        public IStairStringer RightStringer
        {
            get { return _rightStringer; }
        }

        public double? RightStringerLength
        {
            get
            {
                return _rightStringerLen.Value;
            }
            set
            {
                SetRightStringerLen(value);
            }
        }

        #endregion

        #region IFoldBase 成员

        /// <summary>
        /// 基础图形类型
        /// </summary>
        public virtual UnfoldType UnflodType
        {
            // A derived class can override this; the base always reports RowColumn.
            get
            {
                return UnfoldType.RowColumn;
            }
        }

        /// <summary>
        /// 组成图元列表
        /// </summary>
        public virtual IEnumerable<IFoldable> Foldables
        {
            get
            {
                // Only the two stringers are yielded; units and steps are not foldables here.
                yield return _leftStringer;
                yield return _rightStringer;
            }
        }

        /// <summary>
        /// 基础图形包容区范围
        /// </summary>
        public virtual Rect2d FoldBaseRect
        {
            get
            {
                // An empty stairway gives a default Rect2d. Otherwise the result is the union of
                // every unit region's bounding rectangle.
                if (_units.Count == 0) return new Rect2d();
                Rect2d re = _units[0].GeoRegion.BoundingRect;
                for (int i = 1; i < _units.Count; i++)
                    re.ExpandToInclude(_units[i].GeoRegion.BoundingRect);

                return re;
            }
        }

        /// <summary>
        /// 包容的上级图形（子节对象）
        /// </summary>
        public virtual IFoldable UpLevelFoldable
        {
            // The stairway has no enclosing foldable.
            get { return null; }
        }

        #endregion

        #region INotifyPropertyChanged 成员

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// FromXml passes null, which by the INotifyPropertyChanged convention tells listeners that
        /// all properties may have changed.
        /// </summary>
        protected void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        #endregion

        #region IShape 成员

        /// <summary>
        /// Fixed for every stairway, so shape-type checks need no instance data.
        /// </summary>
        public ShapeType ShapeType
        {
            get { return ShapeType.Stairway; }
        }

        /// <summary>
        /// The stairway reports no geometry of its own; its regions are held by the units, steps
        /// and stringers.
        /// </summary>
        public GeoType GeoType
        {
            get { return GeoType.None; }
        }

        /// <summary>
        /// A skipped stairway returns false at once, so its children are not visited either.
        /// </summary>
        public virtual bool Traverse(IShapeEnumerator se)
        {
            if (se.Skip(this)) return false;

            // OnEnter is paired with OnLeave in the finally block, so the enumerator sees a
            // matching leave even when a child ends the walk early.
            se.OnEnter(this, typeof(IStairway));
            try
            {
                // The visit order is the stairway itself, then every unit, then the left stringer,
                // then the right. A true result from any stage stops the walk and is passed up.
                if (se.EnumrateShape(this)) return true;
                if (Shape.TraverseShapes(_units, se)) return true;
                if (_leftStringer.Traverse(se)) return true;
                if (_rightStringer.Traverse(se)) return true;
            }
            finally
            {
                se.OnLeave(this, typeof(IStairway));
            }

            return false;
        }

        /// <summary>
        /// Backing field read and written only through the Shape.GetParent and Shape.SetParent
        /// helpers.
        /// </summary>
        IShape _parent;
        public IShape Parent
        {
            get
            {
                return Shape.GetParent(ref _parent);
            }
            set
            {
                Shape.SetParent(this, ref _parent, value);
            }
        }

        /// <summary>
        /// The owning model is resolved on each call through Shape.GetModel.
        /// </summary>
        public IModel Model
        {
            get { return Shape.GetModel(this); }
        }

        /// <summary>
        /// A plain flag with no notification; whatever sets it keeps it current.
        /// </summary>
        bool _everInModel = false;
        /// <summary>
        /// 是否曾经在Model中
        /// </summary>
        public bool EverInModel
        {
            get
            {
                return _everInModel;
            }
            set
            {
                _everInModel = value;
            }
        }
        #endregion

        #region IXmlable 成员

        /// <summary>
        /// Attributes missing from the XML fall back to the defaults given here: duplication 1,
        /// isActive true, labelPos at the origin, hasExtraTopRise false.
        /// </summary>
        public virtual void FromXml(XmlElement xmlEle, Gartatec.Xmlable.IXmlContext cnt)
        {
            this.ShapeId = Gartatec.Xmlable.XmlToolkit.GetAttribute(xmlEle, "shapeId");
            XmlModellToolkit.LoadPhotos(this, xmlEle, cnt, "photos");
            SetPhase(Gartatec.Xmlable.XmlToolkit.GetAttribute(xmlEle, "phase"));
            SetDuplication(Gartatec.Xmlable.XmlToolkit.GetInt32Attribute(xmlEle, "duplication", 1));
            SetIsActive(Gartatec.Xmlable.XmlToolkit.GetBoolAttribute(xmlEle, "isActive", true));
            SetLabel(Gartatec.Xmlable.XmlToolkit.GetAttribute(xmlEle, "label"));
            SetLabelPos(XmlGeoToolkit.GetPoint2dAttribute(xmlEle, "labelPos", new Point2d()));
            SetHasExtraTopRise(Gartatec.Xmlable.XmlToolkit.GetBoolAttribute(xmlEle, "hasExtraTopRise", false));

            // Units are read into the existing _units list, so the units keep this stairway as
            // their list owner.
            Gartatec.Xmlable.XmlToolkit.FromChildElement(xmlEle, cnt, "units", _units);

            // When no stringer element is present, a zero-length stringer is created so later code
            // always has both stringers.
            _leftStringer = Gartatec.Xmlable.XmlToolkit.FromChildElement(xmlEle, cnt, "leftStringer") as IStairStringer;
            if (_leftStringer == null) _leftStringer = Shape.Factory.CreateStairStringer(new Point2d(), new Point2d());
            _leftStringer.Parent = this;
            // The length is read after its stringer is set up, in the same order ToXml writes
            // them.
            SetLeftStringerLen(Gartatec.Xmlable.XmlToolkit.GetAttributeAsDouble(xmlEle, "leftStringerLen"));
            _rightStringer = Gartatec.Xmlable.XmlToolkit.FromChildElement(xmlEle, cnt, "rightStringer") as IStairStringer;
            if (_rightStringer == null) _rightStringer = Shape.Factory.CreateStairStringer(new Point2d(), new Point2d());
            _rightStringer.Parent = this;
            SetRightStringerLen(Gartatec.Xmlable.XmlToolkit.GetAttributeAsDouble(xmlEle, "rightStringerLen"));

            // Geometry is not rebuilt after loading. Listeners get one change notification with a
            // null name after every value is set.
            OnPropertyChanged(null);
        }

        /// <summary>
        /// Writes attributes and children in the same order FromXml reads them. Duplication,
        /// isActive and hasExtraTopRise are passed with the same defaults FromXml uses.
        /// </summary>
        public virtual void ToXml(XmlElement xmlEle, Gartatec.Xmlable.IXmlContext cnt)
        {
            Gartatec.Xmlable.XmlToolkit.SetAttribute(xmlEle, "shapeId", this.ShapeId);
            XmlModellToolkit.SavePhotos(this, xmlEle, cnt, "photos");
            Gartatec.Xmlable.XmlToolkit.SetAttribute(xmlEle, "phase", _phase);
            Gartatec.Xmlable.XmlToolkit.SetAttribute(xmlEle, "duplication", _duplication, 1);
            Gartatec.Xmlable.XmlToolkit.SetAttribute(xmlEle, "isActive", _isActive.Value, true);
            Gartatec.Xmlable.XmlToolkit.SetAttribute(xmlEle, "label", _label.Value);
            XmlGeoToolkit.SetAttribute(xmlEle, "labelPos", _labelPos.Value);
            Gartatec.Xmlable.XmlToolkit.SetAttribute(xmlEle, "hasExtraTopRise", _hasExtraTopRise.Value, false);

            Gartatec.Xmlable.XmlToolkit.ToChildElement(xmlEle, cnt, "units", _units);
            Gartatec.Xmlable.XmlToolkit.ToChildElement(xmlEle, cnt, "leftStringer", _leftStringer);
            // A stringer length is written only when it is set, so a null value comes back as
            // absent and stays computed after a load.
            if (_leftStringerLen.Value.HasValue) Gartatec.Xmlable.XmlToolkit.SetAttribute(xmlEle, "leftStringerLen", _leftStringerLen.Value.Value);
            Gartatec.Xmlable.XmlToolkit.ToChildElement(xmlEle, cnt, "rightStringer", _rightStringer);
            if (_rightStringerLen.Value.HasValue) Gartatec.Xmlable.XmlToolkit.SetAttribute(xmlEle, "rightStringerLen", _rightStringerLen.Value.Value);
        }

        #endregion

        #region IPhotoShape 成员

        /// <summary>
        /// Returned as-is by Photos, so callers edit this collection directly; FromXml and ToXml
        /// fill and save it through the "photos" helpers.
        /// </summary>
        readonly ObservableCollection<IPhotoData> _photos = new ObservableCollection<IPhotoData>();
        public IList<IPhotoData> Photos
        {
            get
            {
                return _photos;
            }
        }

        #endregion

        #region ILabelShape 成员

        public string Label
        {
            get
            {
                return _label.Value;
            }
            set
            {
                // Shape.SetLabel receives both the wrapper and the SetLabel delegate and decides
                // how the new text is applied.
                Shape.SetLabel(this, _label, new Shape.SetLabelFun(SetLabel), value);
            }
        }

        public bool IsLabelEditable
        {
            get
            {
                // Labels of a stairway can always be edited.
                return true;
            }
        }

        public Point2d LabelPosition
        {
            get
            {
                // Returns the wrapper's value through its conversion to Point2d.
                return _labelPos;
            }
            set
            {
                // An unchanged position returns early, so UpdateLabelPos can assign it on every
                // update without a SetValue call each time.
                if (_labelPos.Value == value) return;
                SetLabelPos(value);
            }
        }

        /// <summary>
        /// 标注与图形更新位置的协调函数，在Update和Transform中被调用
        /// </summary>
        public virtual void UpdateLabelPos()
        {
            // With no units the label keeps its old position.
            if (_units.Count == 0) return;
            // The middle unit is used: 3 units give index 1, 4 units give index 2.
            int index = _units.Count / 2;
            Point2d pt = GeoApiPoly.GetPointInPoly(_units[index].GeoRegion, 2);
            // Assigned through the property so an unchanged point makes no call.
            LabelPosition = pt;
        }

        #endregion

        #region ITopLevelShape 成员

        public bool IsPhaseable
        {
            // Stairways always take part in phasing.
            get { return true; }
        }

        public string Phase
        {
            get
            {
                return _phase;
            }
            set
            {
                // Null is stored as an empty string, the same value a new stairway starts with.
                if (value == null)
                    value = string.Empty;

                // An unchanged phase returns early, so Phase is raised only for a real change.
                if (_phase.Value == value)
                    return;

                SetPhase(value);
                OnPropertyChanged("Phase");
            }
        }

        public int Duplication
        {
            get
            {
                return _duplication;
            }
            set
            {
                // The value goes through Shape.ValidateDuplication before storing. Duplication is
                // raised on every set, even when the value does not change.
                SetDuplication(Shape.ValidateDuplication(value));
                OnPropertyChanged("Duplication");
            }
        }

        public bool IsActive
        {
            get
            {
                return _isActive;
            }
            set
            {
                // Unlike Phase and Duplication, this setter raises no PropertyChanged itself.
                SetIsActive(value);
            }
        }

        #endregion

        public virtual void Transform(Matrix2d matrix)
        {
            // Only the first unit's tread line is transformed. Update then rebuilds the rest,
            // because every later unit is chained to the rise line before it. The stringers' From
            // points are not moved here.
            if (_units.Count == 0) return;
            _units[0].TreadLine.GeoLine.Transform(matrix);

            // A reflection swaps left and right. The first tread line is reversed and every unit's
            // TurnsLeft is flipped so the rebuilt units keep the mirrored handedness.
            if (matrix.IsReflected)
            {
                _units[0].TreadLine.GeoLine.ReverseDirection();
                foreach (var u in Units)
                    u.TurnsLeft = !u.TurnsLeft;
            }

            // A delayed update; when the rebuild runs depends on Shape.UpdateDelayShape.
            Update(true);
        }

        public virtual void Rotate(Angle angle)
        {
            // An invalid angle, or one equal to Angle.Right, leaves the stairway unchanged.
            if (!angle.IsValid) return;
            if (angle == Angle.Right) return;
            if (_units.Count == 0) return;
            // As in Transform, only the first tread line is rotated and the others follow on
            // rebuild.
            _units[0].TreadLine.GeoLine.Rotate(angle);

            Update(true);
        }

        public virtual void RotateAt(Point2d center, Angle angle)
        {
            // Same guards as Rotate. The pivot is the given center, not the tread line's own
            // origin.
            if (!angle.IsValid) return;
            if (angle == Angle.Right) return;
            if (_units.Count == 0) return;
            // Rotates only the first tread line about the given center; Update then rebuilds the
            // other units from it.
            _units[0].TreadLine.GeoLine.RotateAt(center, angle);

            Update(true);
        }

        public virtual void Offset(Vector2d vt)
        {
            // Unlike the other transforms, Offset moves each unit and step region directly and
            // runs no rebuild.
            for (int i = 0; i < _units.Count; i++)
            {
                var unit = _units[i];
                OffsetUnit(unit, vt);
            }

            // The label moves by the same vector. Stringers are not moved here.
            LabelPosition += vt;
        }

        /// <summary>
        /// Moves the unit's region and each step's region by the same vector. InitTreadLine also
        /// uses this to snap a unit onto the previous unit's rise line.
        /// </summary>
        protected void OffsetUnit(IStairUnit unit, Vector2d vt)
        {
            unit.GeoRegion.Offset(vt);
            for (int i = 0; i < unit.Steps.Count; i++)
            {
                var s = unit.Steps[i];
                s.GeoRegion.Offset(vt);
            }
        }

        #region IDelayUpdate 成员

        public bool Delayed { get; set; }

        /// <summary>
        /// 数据更新函数
        /// </summary>
        /// <param name="delay">是否延迟更新</param>
        public void Update(bool delay)
        {
            // Shape.UpdateDelayShape receives UpdateInner as the work and decides, from the delay
            // argument, whether to run it now.
            Shape.UpdateDelayShape(this, delay, UpdateInner);
        }

        protected virtual void UpdateInner(bool delayedUpdate)
        {
            // Units come first because the stringer lengths read the rebuilt steps. The label
            // comes last because it reads the rebuilt unit regions.
            UpdateStairUnits();
            UpdateStringers();
            UpdateLabelPos();
        }

        #endregion

        /// <summary>
        /// 更新楼梯单元
        /// </summary>
        protected virtual void UpdateStairUnits()
        {
            // Units are laid out first to last. Each gets the previous unit's rise line, and the
            // first gets null so it keeps its own tread line.
            for (int i = 0; i < _units.Count; i++)
            {
                var unit = _units[i];
                if (!UpdateUnit(unit, i > 0 ? _units[i - 1].RiseLine.GeoLine : null))
                {
                    // A unit that cannot be laid out is removed, and i is stepped back. The next
                    // unit then chains to the unit before the removed one: if B fails in A, B, C,
                    // then C gets A's rise line.
                    _units.RemoveAt(i);
                    i--;
                    continue;
                }
            }
        }

        /// <summary>
        /// 更新左右边绳
        /// 如果边绳长度属性为空，就补上默认值
        /// </summary>
        protected virtual void UpdateStringers()
        {
            // A side with a stored length keeps it. Lengths are computed only for sides whose
            // value is null.
            double? llen = _leftStringerLen.Value;
            double? rlen = _rightStringerLen.Value;
            if (!llen.HasValue || !rlen.HasValue)
            {
                double ldLen = 0;
                double rdLen = 0;
                for (int i = 0; i < _units.Count; i++)
                {
                    IStairUnit u = _units[i];
                    if (u.UnitStyle == StairUnitStyle.Regular)
                    {
                        // A Regular unit counts one slope per step, sqrt(rise² + tread²), times
                        // StepCount, the same on both sides. Rise 175 and tread 280 give about
                        // 330.2 per step, or 3302 for 10 steps. TreadWidth is used here, not the
                        // nosing-reduced run, and the extra top rise step is not counted.
                        double len = u.RiseHeight * u.RiseHeight;
                        len += u.TreadWidth * u.TreadWidth;
                        len = Math.Sqrt(len);
                        len *= u.StepCount;
                        if (!llen.HasValue)
                            ldLen += len;
                        if (!rlen.HasValue)
                            rdLen += len;
                    }
                    else
                    {
                        // Other units add each step's left or right edge lengths, plus one
                        // RiseHeight per step, to the matching side.
                        for (int s = 0; s < u.Steps.Count; s++)
                        {
                            IStairStep step = u.Steps[s];
                            if (!llen.HasValue)
                            {
                                foreach (var item in step.LeftLines)
                                    ldLen += item.GeoLine.Length;
                                ldLen += u.RiseHeight;
                            }

                            if (!rlen.HasValue)
                            {
                                foreach (var item in step.RightLines)
                                    rdLen += item.GeoLine.Length;
                                rdLen += u.RiseHeight;
                            }
                        }
                    }
                }
                if (!llen.HasValue)
                    llen = ldLen;

                if (!rlen.HasValue)
                    rlen = rdLen;
            }

            // Each stringer is drawn straight up in +y from its own From point, with the stored or
            // computed length.
            Vector2d lvt = new Vector2d(0, llen.Value);
            _leftStringer.GeoLine.To = _leftStringer.GeoLine.From + lvt;
            Vector2d rvt = new Vector2d(0, rlen.Value);
            _rightStringer.GeoLine.To = _rightStringer.GeoLine.From + rvt;
        }

        /// <summary>
        /// 更新楼梯单元所有属性
        /// </summary>
        /// <param name="unit">楼梯单元</param>
        /// <param name="prevRiseLine">该楼梯单元前一个单元的提升线</param>
        /// <returns>false: 无法更新</returns>
        protected virtual bool UpdateUnit(IStairUnit unit, Line2dObj prevRiseLine)
        {
            //到踏步平面细化
            switch (unit.UnitStyle)
            {
                // Each arc style shares the method of its straight style, with arc set to true.
                case StairUnitStyle.RightAngleLanding:
                    if (!UpdateRightAngleLanding(unit, prevRiseLine, false))
                        return false;
                    break;
                case StairUnitStyle.StraightLanding:
                    if (!UpdateStraightLanding(unit, prevRiseLine, false))
                        return false;
                    break;
                case StairUnitStyle.RightAngleTurn:
                    if (!UpdateRightAngleTurn(unit, prevRiseLine, false))
                        return false;
                    break;
                case StairUnitStyle.RightAngleLandingArc:
                    if (!UpdateRightAngleLanding(unit, prevRiseLine, true))
                        return false;
                    break;
                case StairUnitStyle.StraightLandingArc:
                    if (!UpdateStraightLanding(unit, prevRiseLine, true))
                        return false;
                    break;
                case StairUnitStyle.RightAngleTurnArc:
                    if (!UpdateRightAngleTurn(unit, prevRiseLine, true))
                        return false;
                    break;
                default:
                    // Regular units, and any style not listed, return here directly, so they are
                    // never mirrored and TurnsLeft does not affect them.
                    return UpdateRegular(unit, prevRiseLine);
            }

            //在楼梯单元是右旋的情况下，要水平镜像
            if (unit.TurnsLeft)
                return true;
            else
                return MirrorUnit(unit);
        }

        /// <summary>
        /// Mirrors the unit across the line through the midpoint of its tread line at right angles
        /// to it. Returns false when the unit or its tread line is null, or the tread line has no
        /// direction.
        /// </summary>
        protected bool MirrorUnit(IStairUnit unit)
        {
            if (unit == null || unit.TreadLine == null) return false;
            Line2dObj line = unit.TreadLine.GeoLine;

            Vector2d vt = line.To - line.From;
            Angle rotAngle = vt.Angle;
            if (!rotAngle.IsValid)
                return false;

            Point2d center = line.From + vt / 2.0;

            Matrix2d matrix = new Matrix2d();
            // Moves the midpoint to the origin, turns the tread line onto the x-axis, negates x,
            // then undoes both steps. For a tread from (0,0) to (2,0), the point (0,1) maps to
            // (2,1).
            matrix.Translate(-(Vector2d)center, Matrix2dOrder.Matrix2dOrderAppend);
            matrix.Rotate(-rotAngle, Matrix2dOrder.Matrix2dOrderAppend);
            matrix.Scale(-1, 1, Matrix2dOrder.Matrix2dOrderAppend);
            matrix.Rotate(rotAngle, Matrix2dOrder.Matrix2dOrderAppend);
            matrix.Translate((Vector2d)center, Matrix2dOrder.Matrix2dOrderAppend);

            unit.GeoRegion.Transform(matrix);
            // A reflection reverses vertex order, so the region is made anticlockwise again. The
            // left and right edge sets are swapped because the sides have exchanged.
            unit.GeoRegion.MakeAntiClockwise();
            (unit as StairPoly).MirrorLeftRightLines();
            foreach (var step in unit.Steps)
            {
                // Steps get the same matrix and the same fix-ups, so they stay inside the mirrored
                // unit.
                step.GeoRegion.Transform(matrix);
                step.GeoRegion.MakeAntiClockwise();
                (step as StairPoly).MirrorLeftRightLines();
            }

            return true;
        }

        /// <summary>
        /// 更新直角休止平台楼梯单元
        /// </summary>
        /// <param name="unit">楼梯单元</param>
        /// <param name="prevRiseLine">上一个单元的提升线</param>
        /// <param name="arc">是否为弧形</param>
        /// <returns>false：无法更新</returns>
        protected bool UpdateRightAngleLanding(IStairUnit unit, Line2dObj prevRiseLine, bool arc)
        {
            // A landing needs a straight tread line. InitTreadLine returns null when the previous
            // rise line is an arc, and then the unit cannot be laid out.
            Line2dObj treadLine = InitTreadLine(unit, prevRiseLine, true);
            if (treadLine == null) return false;

            Line2dObj riseLine;
            // The arc variant expects the tread line as a Line2dAbs. Either builder returns the
            // landing polygon and gives the outgoing rise line through riseLine.
            Polygon2dObj poly = arc ? StairPoly.CreateRightAngleLandingPolyArc(treadLine as Line2dAbs, out riseLine) : StairPoly.CreateRightAngleLandingPoly(treadLine, out riseLine);
            return UpdateLanding(unit, poly, treadLine, riseLine);
        }

        private static bool UpdateLanding(IStairUnit unit, Polygon2dObj poly, Line2dObj treadLine, Line2dObj riseLine)
        {
            // When the unit's UpdatePoly returns false and there is exactly one step whose tread
            // line equals the new one, the landing is taken as current and nothing changes.
            if (!((IStairPoly)unit).UpdatePoly(poly, treadLine, riseLine) && unit.Steps.Count == 1
                && Line2dObj.AreGeometoryEqual(unit.Steps[0].TreadLine.GeoLine, treadLine))
                return true;
            //处理Steps ,这里不再需要Steps有多个对象的
            if (unit.Steps.Count != 0)
            {
                ((IStairPoly)unit.Steps[0]).UpdatePoly(poly, treadLine, riseLine);
                // A landing keeps exactly one step, which gets the same polygon, tread line and
                // rise line as the unit; any extra steps are removed.
                while (unit.Steps.Count > 1)
                    unit.Steps.RemoveAt(unit.Steps.Count - 1);
            }
            else
            {
                // With no step yet, one is created from the landing polygon.
                IStairStep step = Shape.Factory.CreateStairStep(poly, treadLine, riseLine);
                unit.Steps.Add(step);
            }

            return true;
        }

        /// <summary>
        /// 更新直线休止平台楼梯单元
        /// </summary>
        /// <param name="unit">楼梯单元</param>
        /// <param name="prevRiseLine">上一个单元的提升线</param>
        /// <param name="arc">是否为弧形</param>
        /// <returns>false：无法更新</returns>
        protected bool UpdateStraightLanding(IStairUnit unit, Line2dObj prevRiseLine, bool arc)
        {
            Line2dObj treadLine = InitTreadLine(unit, prevRiseLine, true);
            if (treadLine == null) return false;

            Line2dObj riseLine;
            Polygon2dObj poly = arc ? StairPoly.CreateStraightLandingPolyArc(treadLine as Line2dAbs, out riseLine) : StairPoly.CreateStraightLandingPoly(treadLine, unit.TreadWidth, out riseLine);
            return UpdateLanding(unit, poly, treadLine, riseLine);
        }

        /// <summary>
        /// 更新直角转向楼梯单元
        /// </summary>
        /// <param name="unit">楼梯单元</param>
        /// <param name="prevRiseLine">上一个单元的提升线</param>
        /// <param name="arc">是否为弧形</param>
        /// <returns>false：无法更新</returns>
        protected bool UpdateRightAngleTurn(IStairUnit unit, Line2dObj prevRiseLine, bool arc)
        {
            // Like a landing, a right-angle turn needs a straight tread line and fails after an
            // arc rise line.
            Line2dObj treadLine = InitTreadLine(unit, prevRiseLine, true);
            if (treadLine == null) return false;

            Line2dObj riseLine;
            // The arc variant takes the tread line as a Line2dAbs; both builders give the unit
            // outline and the outgoing rise line.
            Polygon2dObj polyM = arc ? StairPoly.CreateRightAngleTurnPolyArc(treadLine as Line2dAbs, out riseLine) : StairPoly.CreateRightAngleTurnPoly(treadLine, out riseLine);

            //先更新Unit的多段线
            if (!((IStairPoly)unit).UpdatePoly(polyM, treadLine, riseLine) &&
                unit.Steps.Count == unit.StepCount &&
                (unit.Steps.Count == 0 || Line2dObj.AreGeometoryEqual(unit.Steps[0].TreadLine.GeoLine, treadLine)))
                return true;

            //再更新Steps段线

            //获得旋转的角度
            double unitAngle = Math.PI / 2 / unit.StepCount;
            // The quarter turn is split evenly: 3 steps give π/2 / 3, which is 30° per step.
            Angle stepAngle = new Angle(unitAngle);
            // len2 ends as the squared distance from the pivot, the tread line's start, to the
            // farthest start point of the polygon's lines.
            Point2d currPt = treadLine.From;
            double len2 = 0;
            for (int i = 0; i < polyM.Lines.Count; i++)
            {
                var line = polyM.Lines[i];
                double len3 = line.From.DistanceSqr(currPt);
                if (len3 > len2)
                    len2 = len3;
            }

            // The wedge sides are √3 times the farthest distance. With a wedge angle of at most
            // 90°, the far edge stays at least len1·cos45° from the pivot, about 1.22 times that
            // distance, so the wedge spans the whole unit within its angle.
            double len1 = Math.Sqrt(len2 * 3);

            Vector2d vt = treadLine.To - treadLine.From;
            vt.SetLength(len1);
            // The triangle runs from the pivot along the tread direction, across to the same
            // length turned by one step angle, and back to the pivot.
            Line2d line1 = new Line2d(treadLine.From, vt);
            vt.Rotate(stepAngle);
            Line2d line2 = new Line2d(line1.To, line1.From + vt);
            Line2d line3 = new Line2d(line2.To, line1.From);

            List<Line2dObj> lines = new List<Line2dObj>();
            lines.Add(line1);
            lines.Add(line2);
            lines.Add(line3);
            // The first and last sides tag themselves in Data, so the edges they leave in the
            // result polygon can be recognized after the boolean step.
            line1.Data = line1;
            line3.Data = line3;
            Polygon2d poly = new Polygon2d();
            poly.CreateDirect(lines);
            var polyInfo = unit.GeoRegion.PolyInfo;
            List<Polygon2dObj> outPolys = new List<Polygon2dObj>();
            List<Polygon2dObj> innerPolys = new List<Polygon2dObj>();
            for (int i = 0; i < unit.StepCount; i++)
            {
                outPolys.Clear();
                innerPolys.Clear();
                // Each pass takes the first polygon of innerPolys as the current step's outline.
                GeoApiPoly.GetBoolean(poly.PolyInfo, polyInfo, outPolys, innerPolys, true, true, true, false, true);
                if (innerPolys.Count > 0)
                {
                    Polygon2dObj p = innerPolys[0];
                    Line2dObj lineT = null;
                    Line2dObj lineR = null;
                    bool isBad = false;
                    for (int j = 0; j < p.Lines.Count; j++)
                    {
                        var l = p.Lines[j];
                        // The edge from line1 becomes the step's tread line and the edge from
                        // line3 its rise line. A polygon with either edge missing or repeated is
                        // not used.
                        if (l.Data == line1)
                        {
                            if (lineT != null)
                                isBad = true;
                            lineT = l;
                        }
                        else if (l.Data == line3)
                        {
                            if (lineR != null)
                                isBad = true;
                            lineR = l;
                        }
                    }

                    if (!isBad && lineT != null && lineR != null)
                    {
                        // Existing steps are updated in place by index; new steps are appended.
                        if (i < unit.Steps.Count)
                        {
                            unit.Steps[i].UpdatePoly(p, lineT, lineR);
                        }
                        else
                        {
                            IStairStep step = Shape.Factory.CreateStairStep(p, lineT, lineR);
                            unit.Steps.Add(step);
                        }
                    }
                }

                // The wedge turns one step angle about the pivot for the next step.
                poly.RotateAt(treadLine.From, stepAngle);
            }

            //把未用于的删除掉
            while (unit.Steps.Count > unit.StepCount)
                unit.Steps.RemoveAt(unit.Steps.Count - 1);
            // Steps beyond StepCount are removed before returning.
            return true;
        }

        /// <summary>
        /// 更新普通楼梯单元
        /// </summary>
        /// <param name="unit">楼梯单元</param>
        /// <param name="prevRiseLine">上一个单元的提升线</param>
        /// <returns>false：无法更新</returns>
        protected bool UpdateRegular(IStairUnit unit, Line2dObj prevRiseLine)
        {
            // Arcs are allowed here, so the tread line may be a curve.
            Line2dObj treadLine = InitTreadLine(unit, prevRiseLine, false);

            // The run per step is tread width minus nosing, raised to at least _minStepRun. 280 −
            // 30 gives 250, while 60 − 20 gives 40, which becomes 50.
            double runDepth = unit.TreadWidth - unit.Nosing;
            runDepth = Math.Max(runDepth, _minStepRun);
            // The unit outline is one run times StepCount deep, for example 250 × 12 = 3000.
            double step0RunDepth = runDepth * unit.StepCount;
            int stepCount = unit.StepCount;
            // The last unit gets one more step when HasExtraTopRise is true. That getter also
            // requires this last unit to be Regular.
            if (HasExtraTopRise && (_units.Count > 0 && _units[_units.Count - 1] == unit))
            {
                stepCount++;
            }
            Line2dObj riseLine;
            Polygon2dObj poly = StairPoly.CreateRegularPoly(treadLine, step0RunDepth, out riseLine);
            // Nothing more is done when the unit's UpdatePoly returns false, the step count
            // already matches, and the first step's tread line is unchanged.
            if (!unit.UpdatePoly(poly, treadLine, riseLine)
                && unit.Steps.Count == stepCount && (unit.Steps.Count == 0 || Line2dObj.AreGeometoryEqual(unit.Steps[0].TreadLine.GeoLine, treadLine)))
                return true;

            //更新Steps段线
            //获得各阶梯的关系
            Vector2d vt = treadLine.To - treadLine.From;
            // vt points from the tread line to its left with length runDepth; each step polygon is
            // shifted by it from the previous one.
            vt.TurnLeft();
            vt.SetLength(runDepth);
            Polygon2dObj stepPoly = StairPoly.CreateRegularPoly(treadLine, runDepth, out riseLine);

            for (int i = 0; i < Math.Min(unit.Steps.Count, stepCount); i++)
            {
                // The step at index StepCount is the extra top rise step. Its polygon is built
                // from the unit's tread line with depth 1 and is flagged IsExtraTopRise; all other
                // steps are unflagged.
                if (i == unit.StepCount)
                {
                    Line2dObj rise2;
                    Polygon2dObj poly2 = StairPoly.CreateRegularPoly(treadLine, 1, out rise2);
                    unit.Steps[i].UpdatePoly(poly2, treadLine, rise2);
                    unit.Steps[i].IsExtraTopRise = true;
                }
                else
                {
                    unit.Steps[i].UpdatePoly(stepPoly, treadLine, riseLine);
                    unit.Steps[i].IsExtraTopRise = false;
                }

                stepPoly.Offset(vt);
            }

            //把未用于的删除掉
            while (unit.Steps.Count > stepCount)
                unit.Steps.RemoveAt(unit.Steps.Count - 1);
            //判断，形成补充的踏道
            for (int i = unit.Steps.Count; i < stepCount; i++)
            {
                IStairStep step;
                if (i == unit.StepCount)
                {
                    Line2dObj rise2;
                    Polygon2dObj poly2 = StairPoly.CreateRegularPoly(treadLine, 1, out rise2);
                    step = Shape.Factory.CreateStairStep(poly2, treadLine, rise2);
                    step.IsExtraTopRise = true;
                }
                else
                {
                    step = Shape.Factory.CreateStairStep(stepPoly, treadLine, riseLine);
                }
                unit.Steps.Add(step);

                stepPoly.Offset(vt);
            }

            return true;
        }

        /// <summary>
        /// 初始化踏步线，当笠一个相邻的同类型单元存在时，将使用它的特征信息
        /// </summary>
        /// <param name="unit">当前的楼梯单元</param>
        /// <param name="prevRiseLine">前一个楼梯单元的提升线</param>
        /// <param name="needStraightLine">该实例是否需要直线</param>
        /// <returns>如果是罗旋或是无法生成，就返回null</returns>
        Line2dObj InitTreadLine(IStairUnit unit, Line2dObj prevRiseLine, bool needStraightLine)
        {
            // Returns a copy, so the layout code can reverse or reshape the tread line without
            // changing the one held by the unit.
            Line2dObj re = null;
            if (prevRiseLine != null)
            {
                // With needStraightLine set, an arc rise line before the unit gives null, which
                // the landing and turn methods treat as a failed layout.
                if (needStraightLine && prevRiseLine.IsValidArc) return null;
                // The whole unit is shifted so its tread line starts at the end of the previous
                // rise line.
                Vector2d vt = prevRiseLine.To - unit.TreadLine.GeoLine.From;
                if (vt != new Vector2d(0, 0))
                    OffsetUnit(unit, vt);
                // The new tread line is the previous rise line reversed, so it starts at that
                // line's end point, where the unit was just moved.
                re = GeoApiLine.CloneAsLine2dArc2d(prevRiseLine);
                re.ReverseDirection();
            }
            else
            {
                // The first unit keeps a copy of its own tread line as the start of the chain.
                re = GeoApiLine.CloneAsLine2dArc2d(unit.TreadLine.GeoLine);
            }

            return re;
        }

        /// <summary>
        /// 改变相位
        /// 如果值不一致，将自动写日志
        /// </summary>
        /// <param name="value">相位</param>
        protected void SetPhase(string value)
        {
            // The one-argument setters always pass logOwnerWarning as true.
            SetPhase(value, true);
        }

        /// <summary>
        /// 改变相位
        /// </summary>
        /// <param name="value">相位</param>
        /// <param name="logOwnerWarning">如果值不一致，是否自动写日志</param>
        protected void SetPhase(string value, bool logOwnerWarning)
        {
            // SetValue gets this stairway and the inner setter as a callback; every change to the
            // phase value goes through SetPhase_ValueInner.
            _phase.SetValue(this, SetPhase_ValueInner, value, logOwnerWarning);
        }

        /// <summary>
        /// 延迟改变相位
        /// 如果值不一致，将自动写日志
        /// </summary>
        /// <param name="value">相位</param>
        /// <param name="logOwnerWarning">如果值不一致，是否自动写日志</param>
        protected void SetPhaseLazy(string value, bool logOwnerWarning)
        {
            // The lazy variant hands the same callback to SetLazyValue; when it runs is up to
            // ShapeValueSt.
            _phase.SetLazyValue(this, SetPhase_ValueInner, value, logOwnerWarning);
        }

        void SetPhase_ValueInner(string value)
        {
            // The only place the phase wrapper is written directly; the Set and SetLazy paths both
            // end here.
            _phase.SetValueInner(value);
        }

        /// <summary>
        /// 改变实体道数
        /// 如果值不一致，将自动写日志
        /// </summary>
        /// <param name="value">实体道数</param>
        protected void SetDuplication(int value)
        {
            SetDuplication(value, true);
        }

        /// <summary>
        /// 改变实体道数
        /// </summary>
        /// <param name="value">实体道数</param>
        /// <param name="logOwnerWarning">如果值不一致，是否自动写日志</param>
        protected void SetDuplication(int value, bool logOwnerWarning)
        {
            // Stores the value without checking it; the Duplication property runs
            // Shape.ValidateDuplication before calling this.
            _duplication.SetValue(this, SetDuplication_ValueInner, value, logOwnerWarning);
        }

        /// <summary>
        /// 延迟改变实体道数
        /// 如果值不一致，将自动写日志
        /// </summary>
        /// <param name="value">实体道数</param>
        /// <param name="logOwnerWarning">如果值不一致，是否自动写日志</param>
        protected void SetDuplicationLazy(int value, bool logOwnerWarning)
        {
            _duplication.SetLazyValue(this, SetDuplication_ValueInner, value, logOwnerWarning);
        }

        void SetDuplication_ValueInner(int value)
        {
            _duplication.SetValueInner(value);
        }

        /// <summary>
        /// 改变激活状态
        /// 如果值不一致，将自动写日志
        /// </summary>
        /// <param name="value">激活状态</param>
        protected void SetIsActive(bool value)
        {
            SetIsActive(value, true);
        }

        /// <summary>
        /// 改变激活状态
        /// </summary>
        /// <param name="value">激活状态</param>
        /// <param name="logOwnerWarning">如果值不一致，是否自动写日志</param>
        protected void SetIsActive(bool value, bool logOwnerWarning)
        {
            // Same SetValue and callback pattern as the phase setters.
            _isActive.SetValue(this, SetIsActive_ValueInner, value, logOwnerWarning);
        }

        /// <summary>
        /// 延迟改变激活状态
        /// 如果值不一致，将自动写日志
        /// </summary>
        /// <param name="value">激活状态</param>
        /// <param name="logOwnerWarning">如果值不一致，是否自动写日志</param>
        protected void SetIsActiveLazy(bool value, bool logOwnerWarning)
        {
            _isActive.SetLazyValue(this, SetIsActive_ValueInner, value, logOwnerWarning);
        }

        void SetIsActive_ValueInner(bool value)
        {
            _isActive.SetValueInner(value);
        }

        /// <summary>
        /// 改变标注
        /// 如果值不一致，将自动写日志
        /// </summary>
        /// <param name="value">标注</param>
        protected void SetLabel(string value)
        {
            SetLabel(value, true);
        }

        /// <summary>
        /// 改变标注
        /// </summary>
        /// <param name="value">标注</param>
        /// <param name="logOwnerWarning">如果值不一致，是否自动写日志</param>
        protected void SetLabel(string value, bool logOwnerWarning)
        {
            // Same SetValue and callback pattern as the phase setters.
            _label.SetValue(this, SetLabel_ValueInner, value, logOwnerWarning);
        }

        /// <summary>
        /// 延迟改变标注
        /// 如果值不一致，将自动写日志
        /// </summary>
        /// <param name="value">标注</param>
        protected void SetLabelLazy(string value, bool logOwnerWarning)
        {
            _label.SetLazyValue(this, SetLabel_ValueInner, value, logOwnerWarning);
        }

        void SetLabel_ValueInner(string value)
        {
            // The label alone turns null into an empty string here, so a null from any path is
            // stored as empty.
            value = value == null ? string.Empty : value;
            _label.SetValueInner(value);
        }

        /// <summary>
        /// 改变标注位置
        /// 如果值不一致，将自动写日志
        /// </summary>
        /// <param name="value">标注位置</param>
        protected void SetLabelPos(Point2d value)
        {
            SetLabelPos(value, true);
        }

        /// <summary>
        /// 改变标注位置
        /// </summary>
        /// <param name="value">标注位置</param>
        /// <param name="logOwnerWarning">如果值不一致，是否自动写日志</param>
        protected void SetLabelPos(Point2d value, bool logOwnerWarning)
        {
            // Used by FromXml and by the LabelPosition setter after its equality check.
            _labelPos.SetValue(this, SetLabelPos_ValueInner, value, logOwnerWarning);
        }

        /// <summary>
        /// 延迟改变标注位置
        /// 如果值不一致，将自动写日志
        /// </summary>
        /// <param name="value">标注位置</param>
        protected void SetLabelPosLazy(Point2d value, bool logOwnerWarning)
        {
            _labelPos.SetLazyValue(this, SetLabelPos_ValueInner, value, logOwnerWarning);
        }

        void SetLabelPos_ValueInner(Point2d value)
        {
            _labelPos.SetValueInner(value);
        }

        /// <summary>
        /// 改变改变是否要求进入上层楼梯的提升高度要补偿一个踢面高+20mm
        /// 如果值不一致，将自动写日志
        /// </summary>
        /// <param name="value">是否要求进入上层楼梯的提升高度要补偿一个踢面高+20mm</param>
        protected void SetHasExtraTopRise(bool value)
        {
            SetHasExtraTopRise(value, true);
        }

        /// <summary>
        /// 改变改变是否要求进入上层楼梯的提升高度要补偿一个踢面高+20mm
        /// </summary>
        /// <param name="value">是否要求进入上层楼梯的提升高度要补偿一个踢面高+20mm</param>
        /// <param name="logOwnerWarning">如果值不一致，是否自动写日志</param>
        protected void SetHasExtraTopRise(bool value, bool logOwnerWarning)
        {
            // Only stores the flag. The extra step appears or goes the next time UpdateRegular
            // runs.
            _hasExtraTopRise.SetValue(this, SetHasExtraTopRise_ValueInner, value, logOwnerWarning);
        }

        /// <summary>
        /// 延迟改变改变是否要求进入上层楼梯的提升高度要补偿一个踢面高+20mm
        /// 如果值不一致，将自动写日志
        /// </summary>
        /// <param name="value">是否要求进入上层楼梯的提升高度要补偿一个踢面高+20mm</param>
        protected void SetHasExtraTopRiseLazy(bool value, bool logOwnerWarning)
        {
            _hasExtraTopRise.SetLazyValue(this, SetHasExtraTopRise_ValueInner, value, logOwnerWarning);
        }

        void SetHasExtraTopRise_ValueInner(bool value)
        {
            _hasExtraTopRise.SetValueInner(value);
        }

        /// <summary>
        /// 改变左侧边绳长度
        /// 如果值不一致，将自动写日志
        /// </summary>
        /// <param name="value">长度，如果没有指定，将根据踏步深度+提升高度来计算</param>
        protected void SetLeftStringerLen(double? value)
        {
            SetLeftStringerLen(value, true);
        }

        /// <summary>
        /// 改变左侧边绳长度
        /// </summary>
        /// <param name="value">长度，如果没有指定，将根据踏步深度+提升高度来计算</param>
        /// <param name="logOwnerWarning">如果值不一致，是否自动写日志</param>
        protected void SetLeftStringerLen(double? value, bool logOwnerWarning)
        {
            // Null clears the stored length so UpdateStringers computes it again; any other value
            // is used as the stringer length as given.
            _leftStringerLen.SetValue(this, SetLeftStringerLen_ValueInner, value, logOwnerWarning);
        }

        /// <summary>
        /// 延迟改变左侧边绳长度
        /// </summary>
        /// <param name="value">长度，如果没有指定，将根据踏步深度+提升高度来计算</param>
        protected void SetLeftStringerLenLazy(double? value, bool logOwnerWarning)
        {
            _leftStringerLen.SetLazyValue(this, SetLeftStringerLen_ValueInner, value, logOwnerWarning);
        }

        void SetLeftStringerLen_ValueInner(double? value)
        {
            _leftStringerLen.SetValueInner(value);
        }

        /// <summary>
        /// 改变右侧边绳长度
        /// 如果值不一致，将自动写日志
        /// </summary>
        /// <param name="value">长度，如果没有指定，将根据踏步深度+提升高度来计算</param>
        protected void SetRightStringerLen(double? value)
        {
            SetRightStringerLen(value, true);
        }

        /// <summary>
        /// Right-hand version of SetLeftStringerLen: a null value returns the right stringer to its
        /// computed length.
        /// </summary>
        protected void SetRightStringerLen(double? value, bool logOwnerWarning)
        {
            _rightStringerLen.SetValue(this, SetRightStringerLen_ValueInner, value, logOwnerWarning);
        }

        /// <summary>
        /// 延迟改变右侧边绳长度
        /// 如果值不一致，将自动写日志
        /// </summary>
        /// <param name="value">长度，如果没有指定，将根据踏步深度+提升高度来计算</param>
        protected void SetRightStringerLenLazy(double? value, bool logOwnerWarning)
        {
            _rightStringerLen.SetLazyValue(this, SetRightStringerLen_ValueInner, value, logOwnerWarning);
        }

        void SetRightStringerLen_ValueInner(double? value)
        {
            // The only direct write to the right length wrapper; the Set and SetLazy paths both
            // end here.
            _rightStringerLen.SetValueInner(value);
        }

        #endregion
    }
}
