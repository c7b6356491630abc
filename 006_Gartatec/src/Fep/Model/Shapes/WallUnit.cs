/*
 * Models a unit set into a wall: it sits on a floor line at a Position and Width and is held as a
 * polygon section. Update drives the geometry. It clamps Position and Width to the floor line and
 * turns them into an interval on it. It then looks for another floor line lying at wall-thickness
 * distance to dock onto, and rebuilds the section from that depth. When a step fails,
 * SetAsNoFloorLine puts in a placeholder rectangle instead. Every stored value lives in a
 * ShapeValueSt field written only through the paired Set methods; the public setters add tolerance
 * checks and wall and floor refreshes on top.
 */
using Gartatec.Fep.Tools;
using Gartatec.GeometryLib;
using Gartatec.Xmlable;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Xml;

namespace Gartatec.Fep.Model.Shapes {
    /// <summary>
    /// Base for concrete wall unit shapes, which supply Clone and ShapeType; everything about
    /// placement on a floor line, docking and persistence is shared here.
    /// </summary>
    public abstract class WallUnit : Polygon2dObjWrapper, IWallUnit {
        public abstract IWallUnit Clone();

        public abstract ShapeType ShapeType { get; }

        /// <summary>
        /// Each backing field is a ShapeValueSt written only through the matching SetX, SetX(value,
        /// flag) or SetXLazy methods at the end of the class; only the label starts from an
        /// explicit value (an empty string).
        /// </summary>
        protected ShapeValueSt<string> _label = new ShapeValueSt<string>(string.Empty);
        protected ShapeValueSt<Point2d> _labelPos = default(ShapeValueSt<Point2d>);
        protected ShapeValueSt<double> _width = default(ShapeValueSt<double>);
        protected ShapeValueSt<double> _height = default(ShapeValueSt<double>);
        protected ShapeValueSt<bool> _ignoreFloorArea = default(ShapeValueSt<bool>);
        protected ShapeValueSt<IFloorLine> _floorLine = default(ShapeValueSt<IFloorLine>);
        protected ShapeValueSt<double> _pos = default(ShapeValueSt<double>);
        protected ShapeValueSt<bool> _fromLeft = default(ShapeValueSt<bool>);
        protected ShapeValueSt<Interval> _floorInterval = default(ShapeValueSt<Interval>);
        /// <summary>
        /// The polygon the unit occupies; GeoRegion and WrappedPoly both return it, so replacing it
        /// changes the geometry every consumer sees.
        /// </summary>
        protected ShapeValueSt<ShapePolygon2d> _section = default(ShapeValueSt<ShapePolygon2d>);
        /// <summary>
        /// The other floor line this unit docks onto, found by GetDockLine; _dockInterval is the
        /// unit's span measured along that line.
        /// </summary>
        protected ShapeValueSt<IFloorLine> _dockLine = default(ShapeValueSt<IFloorLine>);
        protected ShapeValueSt<Interval> _dockInterval = default(ShapeValueSt<Interval>);

        /// <summary>
        /// Starts every unit with the placeholder section and no dock line. Because
        /// SetAsNoFloorLine calls the virtual UpdateLabelPos, an override runs here before any
        /// derived constructor body.
        /// </summary>
        protected WallUnit() {
            SetAsNoFloorLine();
        }

        #region Logic Implement

        public string ShapeId { get; set; }

        /// <summary>
        /// Copies only the values through the raw Set methods. Walls and floors are not refreshed,
        /// and FloorLine, DockLine, their dock interval, ShapeId and Photos are not copied. The
        /// section is rewrapped as a new ShapePolygon2d owned by this unit around rhs.GeoRegion.
        /// </summary>
        public virtual void CopyFrom(IWallUnit rhs) {
            if (this == rhs) return;
            SetLabel(rhs.Label);
            SetLabelPos(rhs.LabelPosition);
            SetWidth(rhs.Width);
            SetHeight(rhs.Height);
            SetIgnoreFloorArea(rhs.IgnoreFloorArea);
            SetPos(rhs.Position);
            SetFromLeft(rhs.FromLeft);
            SetFloorInterval(rhs.IntervalOnFloorLine);
            SetSection(new ShapePolygon2d(this, rhs.GeoRegion));
        }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// A null name (as FromXml sends) tells listeners that all properties may have changed.
        /// </summary>
        protected void OnPropertyChanged(string name) {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        #endregion

        #region IShape

        public GeoType GeoType {
            get { return GeoType.Area; }
        }

        /// <summary>
        /// Returns false without entering when the enumerator skips this unit. OnLeave is paired
        /// with OnEnter in a finally block, so it runs even if EnumrateShape throws. The result is
        /// true only when EnumrateShape returns true.
        /// </summary>
        public virtual bool Traverse(IShapeEnumerator se) {
            if (se.Skip(this)) return false;
            se.OnEnter(this, typeof(IWallUnit));
            try {
                if (se.EnumrateShape(this))
                    return true;
            } finally {
                se.OnLeave(this, typeof(IWallUnit));
            }
            return false;
        }

        IShape _parent;
        /// <summary>
        /// Storage and ownership rules for the parent link are delegated to the shared Shape
        /// helpers, which receive the backing field by reference.
        /// </summary>
        public IShape Parent {
            get { return Shape.GetParent(ref _parent); }
            set { Shape.SetParent(this, ref _parent, value); }
        }

        public IModel Model {
            get { return Shape.GetModel(this); }
        }

        private bool _everInModel = false;
        /// <summary>
        /// A plain flag with no side effects; nothing in this class reads it.
        /// </summary>
        public bool EverInModel {
            get {
                return _everInModel;
            }
            set {
                _everInModel = value;
            }
        }

        #endregion

        #region IXmlable

        /// <summary>
        /// Field order matters here. Width and fromLeft must be loaded before the position because
        /// the older "pos" attribute depends on both. Attributes that are missing fall back to the
        /// unit's current values, except ignoreFloorArea and fromLeft, which fall back to false.
        /// </summary>
        public virtual void FromXml(XmlElement xmlEle, IXmlContext cnt) {
            ShapeId = XmlToolkit.GetAttribute(xmlEle, "shapeId");
            XmlModellToolkit.LoadPhotos(this, xmlEle, cnt, "photos");
            SetLabel(XmlToolkit.GetAttribute(xmlEle, "label"));
            SetLabelPos(xmlEle.GetPoint2dAttribute("labelPos", _labelPos.Value));
            SetWidth(xmlEle.GetDoubleAttribute("width", _width.Value));
            SetHeight(xmlEle.GetDoubleAttribute("height", _height.Value));
            SetIgnoreFloorArea(xmlEle.GetBoolAttribute("ignoreFloorArea", false));
            // A child element that is missing or is not an IFloorLine yields null through the as
            // cast, leaving the unit without a floor line. No own-list registration happens here.
            SetFloorLine(xmlEle.FromChildElement(cnt, "floorLine") as IFloorLine);
            SetFromLeft(xmlEle.GetBoolAttribute("fromLeft", false));
            // "posV1" holds Position as is. When it is missing, "pos" is read instead. For a unit
            // not measured from the left, "pos" holds Position + Width, as ToXml writes it: a pos
            // of 300 with Width 90 gives Position 210. If neither attribute is present, Position
            // is 0.
            double? pos = xmlEle.GetAttributeAsDouble("posV1");
            if (pos.HasValue) {
                SetPos(pos.Value);
            } else {
                pos = xmlEle.GetAttributeAsDouble("pos");
                if (pos.HasValue) {
                    if (!_fromLeft.Value)
                        SetPos(pos.Value - _width.Value);
                    else
                        SetPos(pos.Value);
                } else {
                    SetPos(0);
                }
            }
            SetFloorInterval(xmlEle.GetIntervalAttribute("floorInterv", _floorInterval.Value));

            SetSection(xmlEle.FromChildElement(cnt, "section") as ShapePolygon2d);
            SetDockLine(xmlEle.FromChildElement(cnt, "dockLine") as IFloorLine);
            SetDockInterval(xmlEle.GetIntervalAttribute("dockInterv", _dockInterval.Value));
            // The raw setters above do not notify, so a single all-properties notification is
            // raised once loading is done.
            OnPropertyChanged(null);
        }

        /// <summary>
        /// Writes the same fields FromXml reads. "posV1" is always written; "pos" is written only
        /// for units not measured from the left, as Position + Width, which is the form FromXml
        /// converts back.
        /// </summary>
        public virtual void ToXml(XmlElement xmlEle, IXmlContext cnt) {
            XmlToolkit.SetAttribute(xmlEle, "shapeId", ShapeId);
            XmlModellToolkit.SavePhotos(this, xmlEle, cnt, "photos");
            XmlToolkit.SetAttribute(xmlEle, "label", _label.Value);
            xmlEle.SetAttribute("labelPos", _labelPos.Value);
            xmlEle.SetAttribute("width", _width.Value);
            xmlEle.SetAttribute("height", _height.Value);
            xmlEle.SetAttribute("ignoreFloorArea", _ignoreFloorArea.Value, false);
            xmlEle.ToChildElementLazy(cnt, "floorLine", _floorLine.Value);
            xmlEle.SetAttribute("fromLeft", _fromLeft.Value, false);
            if (!_fromLeft.Value)
                xmlEle.SetAttribute("pos", _pos.Value + _width.Value);
            xmlEle.SetAttribute("posV1", _pos.Value);
            xmlEle.SetAttribute("floorInterv", _floorInterval.Value);
            xmlEle.ToChildElement(cnt, "section", _section.Value);
            xmlEle.ToChildElementLazy(cnt, "dockLine", _dockLine.Value);
            xmlEle.SetAttribute("dockInterv", _dockInterval.Value);
        }

        #endregion

        #region IPhotoableLabelableTextable

        /// <summary>
        /// Exposed directly through Photos, so callers add and remove photos on this collection
        /// itself.
        /// </summary>
        private readonly ObservableCollection<IPhotoData> _photos =
            new ObservableCollection<IPhotoData>();

        public IList<IPhotoData> Photos {
            get { return _photos; }
        }

        public string Label {
            get { return _label.Value; }
            set { this.SetLabel(_label, SetLabel, value); }
        }

        public bool IsLabelEditable {
            get { return true; }
        }

        /// <summary>
        /// Setting an equal point is ignored; any other value goes through SetLabelPos, which does
        /// not raise PropertyChanged itself.
        /// </summary>
        public Point2d LabelPosition {
            get { return _labelPos; }
            set {
                if (_labelPos.Value == value) return;
                SetLabelPos(value);
            }
        }

        /// <summary>
        /// Puts the label at the middle of the unit. Without a floor line it uses the centre of the
        /// section's bounding box, so a section must exist. With a floor line, the middle lies
        /// Position + Width / 2 along the line from p0, the end Position is measured from (To when
        /// FromLeft, else From).
        /// </summary>
        public virtual void UpdateLabelPos() {
            if (FloorLine == null) {
                LabelPosition = _section.Value.BoundingRect.Center;
            } else {
                Line2dObj line = FloorLine.GeoLine;
                Point2d p0 = FromLeft ? line.To : line.From;
                Point2d p1 = FromLeft ? line.From : line.To;
                Point2d center;
                // On an arc the distance becomes an angle, distance divided by radius, swept
                // around the arc centre from p0. The sign of the rotation flips when the arc's
                // winding and FromLeft differ.
                if (line.IsValidArc) {
                    Arc2dAbs arc = line as Arc2dAbs;
                    Vector2d vec = p0 - arc.Center;
                    Angle an = new Angle((Position + Width / 2) / arc.Radius);
                    if (arc.IsClockwise != FromLeft) vec.Rotate(-an);
                    else vec.Rotate(an);
                    center = arc.Center + vec;
                } else {
                    Vector2d v = p1 - p0;
                    v.SetLength(Position + Width / 2);
                    center = p0 + v;
                }
                LabelPosition = center;
            }
        }

        #endregion

        #region IWallUnit

        /// <summary>
        /// Negative input is stored as its absolute value, and changes within geometric tolerance
        /// are ignored. A real change marks both the floor line's wall and the dock line's wall for
        /// a hole refresh. The section is not rebuilt here; Update does that.
        /// </summary>
        public double Width {
            get { return _width; }
            set {
                value = Math.Abs(value);
                if (GeoMath.AreGeoEqual(value, _width.Value)) return;
                SetWidth(value);
                UpdateFloorLineWall();
                UpdateDockLineWall();
            }
        }

        public double Height {
            get { return _height; }
            set {
                value = Math.Abs(value);
                if (GeoMath.AreGeoEqual(value, _height.Value)) return;
                SetHeight(value);
                UpdateFloorLineWall();
                UpdateDockLineWall();
            }
        }

        /// <summary>
        /// Unlike Width and Height, this setter has no equality check and refreshes nothing.
        /// </summary>
        public virtual bool IgnoreFloorArea {
            get { return _ignoreFloorArea.Value; }
            set {
                SetIgnoreFloorArea(value);
            }
        }

        /// <summary>
        /// Changing the line removes this unit from the old line's OwnWallUnits. Registration on
        /// the new line is not done here; AddOwnWallUnit handles that separately, and it requires
        /// FloorLine to be set first.
        /// </summary>
        public IFloorLine FloorLine {
            get { return _floorLine.Value; }
            set {
                if (_floorLine.Value == value) return;
                if (_floorLine.Value != null)
                    RemoveOwnWallUnit(_floorLine.Value, this);
                SetFloorLine(value);
            }
        }

        /// <summary>
        /// The interval is compared end by end with Shape.AreEqual tolerance. Only a real change
        /// refreshes the floor line's wall and then its floor.
        /// </summary>
        protected Interval FloorLineInterval {
            get { return _floorInterval; }
            set {
                if (Shape.AreEqual(_floorInterval.Value.Min, value.Min) && Shape.AreEqual(_floorInterval.Value.Max, value.Max)) return;
                SetFloorInterval(value);
                UpdateFloorLineWall();
                UpdateFloorLineFloor();
            }
        }

        /// <summary>
        /// Order matters. OnDockLineDetaching runs while the old line is still stored, so the old
        /// wall and floor get refreshed and the unit leaves the old dock list. Only then is the new
        /// line stored and attached.
        /// </summary>
        public IFloorLine DockLine {
            get { return _dockLine.Value; }
            set {
                if (_dockLine.Value == value) return;
                OnDockLineDetaching();
                SetDockLine(value);
                OnDockLineAttached();
            }
        }

        /// <summary>
        /// Does nothing while the unit is outside a model. The floor refresh is skipped for units
        /// flagged IgnoreFloorArea.
        /// </summary>
        protected virtual void OnDockLineDetaching() {
            if (Model == null) return;
            if (!IgnoreFloorArea)
                UpdateDockLineFloor();
            UpdateDockLineWall();
            if (_dockLine.Value != null)
                RemoveDockWallUnit(_dockLine.Value, this);
        }

        /// <summary>
        /// Mirrors OnDockLineDetaching for the newly stored line: it registers the unit in that
        /// line's DockWallUnits, then refreshes that floor and wall.
        /// </summary>
        protected virtual void OnDockLineAttached() {
            if (Model == null) return;
            if (_dockLine.Value != null)
                AddDockWallUnit(_dockLine.Value, this);
            if (!IgnoreFloorArea)
                UpdateDockLineFloor();
            UpdateDockLineWall();
        }

        /// <summary>
        /// Returns false for null arguments or when the unit is already listed, so duplicates never
        /// enter. It throws when the unit's FloorLine is some other line. It relies on OwnWallUnits
        /// being an IList.
        /// </summary>
        internal static bool AddOwnWallUnit(IFloorLine fl, IWallUnit wallUnit) {
            if (fl == null || wallUnit == null) return false;
            if (wallUnit.FloorLine != fl)
                throw new ShapeException("Try to add door to other floor line's own door list.");
            IList<IWallUnit> list = fl.OwnWallUnits as IList<IWallUnit>;
            if (list.Contains(wallUnit)) return false;
            list.Add(wallUnit);
            return true;
        }

        /// <summary>
        /// Expects a non-null line; the FloorLine setter checks this before calling.
        /// </summary>
        internal static bool RemoveOwnWallUnit(IFloorLine fl, IWallUnit wallUnit) {
            IList<IWallUnit> list = fl.OwnWallUnits as IList<IWallUnit>;
            return list.Remove(wallUnit);
        }

        /// <summary>
        /// The reverse rule of AddOwnWallUnit: a unit may not dock onto its own floor line, so this
        /// throws in that case. Duplicates are rejected with false.
        /// </summary>
        internal static bool AddDockWallUnit(IFloorLine fl, IWallUnit wallUnit) {
            if (fl == null || wallUnit == null) return false;
            if (wallUnit.FloorLine == fl)
                throw new ShapeException("Try to add wall unit to self floor line's dock door list.");
            IList<IWallUnit> list = fl.DockWallUnits as IList<IWallUnit>;
            if (list.Contains(wallUnit)) return false;
            list.Add(wallUnit);
            return true;
        }

        /// <summary>
        /// Returns false without removing anything when the line is null or when IsEverInModel() is
        /// true for it.
        /// </summary>
        internal static bool RemoveDockWallUnit(IFloorLine fl, IWallUnit wallUnit) {
            if (fl == null || fl.IsEverInModel()) return false;
            IList<IWallUnit> list = fl.DockWallUnits as IList<IWallUnit>;
            return list.Remove(wallUnit);
        }

        public Interval IntervalOnDockLine {
            get { return _dockInterval.Value; }
        }

        /// <summary>
        /// Stores the dock interval directly, with no tolerance check and no wall or floor refresh,
        /// unlike DockLineInterval.
        /// </summary>
        public void SetIntervalOnDockLine(Interval val) {
            SetDockInterval(val);
        }

        protected Interval DockLineInterval {
            get { return _dockInterval; }
            set {
                if (Shape.AreEqual(_dockInterval.Value.Min, value.Min) && Shape.AreEqual(_dockInterval.Value.Max, value.Max)) return;
                SetDockInterval(value);
                UpdateDockLineWall();
                UpdateDockLineFloor();
            }
        }

        /// <summary>
        /// Acts only when the floor line belongs to a model. It expects a Floor ancestor above the
        /// line and rebuilds that floor.
        /// </summary>
        protected void UpdateFloorLineFloor() {
            if (_floorLine.Value != null && _floorLine.Value.Model != null) {
                IFloor floor = _floorLine.Value.GetParentShape(ShapeType.Floor) as IFloor;
                floor.Update(true);
            }
        }

        /// <summary>
        /// Marks the wall so its holes are recomputed before updating it; this is how a change in
        /// this unit reaches the wall geometry.
        /// </summary>
        protected virtual void UpdateFloorLineWall() {
            if (_floorLine.Value != null) {
                _floorLine.Value.Wall.NeedUpdateHole = true;
                _floorLine.Value.Wall.Update(true);
            }
        }

        protected virtual void UpdateDockLineFloor() {
            if (_dockLine.Value != null && _dockLine.Value.Model != null) {
                IFloor floor = _dockLine.Value.GetParentShape(ShapeType.Floor) as IFloor;
                floor.Update(true);
            }
        }

        internal void UpdateFloors() {
            UpdateFloorLineFloor();
            UpdateDockLineFloor();
        }

        /// <summary>
        /// Skipped when there is no dock line, when that line has no wall, or when IsEverInModel()
        /// is true for the wall.
        /// </summary>
        protected virtual void UpdateDockLineWall() {
            if (_dockLine.Value == null) return;
            IWall wall = _dockLine.Value.Wall;
            if (wall == null || wall.IsEverInModel()) return;
            wall.NeedUpdateHole = true;
            wall.Update(true);
        }

        /// <summary>
        /// Negative values are clamped to 0. There is no upper clamp and no refresh here; Update
        /// clamps the value against the floor line's length.
        /// </summary>
        public double Position {
            get { return _pos; }
            set {
                value = Math.Max(0, value);
                SetPos(value);
            }
        }

        public bool FromLeft {
            get { return _fromLeft; }
            set {
                SetFromLeft(value);
            }
        }

        public Interval IntervalOnFloorLine {
            get { return _floorInterval.Value; }
        }

        public void SetIntervalOnFloorLine(Interval val) {
            SetFloorInterval(val);
        }

        /// <summary>
        /// Searches the layer containing this floor line's room for a floor line to dock onto. It
        /// samples the unit's two end points on the base line, plus its centre when either line is
        /// an arc. A target floor line matches when every sample lies at the larger of the two wall
        /// thicknesses from it, within the settings tolerance, and falls between its ends. The
        /// first match is returned, with its interval and the greatest sampled distance as the
        /// depth.
        /// </summary>
        public static IFloorLine GetDockLine(IFloorLine floorLine, Interval interv, out double dockedDepth, out Interval dockInterv) {
            Line2dObj baseLine = floorLine.GeoLine;
            double srcThickness = floorLine.WallSection.Thickness;
            double distTolerance = Shape.Settings.DockLineDistanceTolerance;

            // Converts the interval into positions measured from the line's other end, as
            // GetMiddleLine does with length - Max and length - Min: on a 500-long line, [100,180]
            // becomes [320,400].
            interv = -interv;
            interv.Offset(floorLine.GeoLine.Length);
            Point2d pt0 = GeoApiLine.GetPointOnPosition(baseLine, interv.Min);
            Point2d pt1 = GeoApiLine.GetPointOnPosition(baseLine, interv.Max);
            Point2d center = GeoApiLine.GetPointOnPosition(baseLine, interv.Center);

            IRoom room = floorLine.GetParentShape(ShapeType.Room) as IRoom;
            ILayer layer = room == null ? null : room.GetParentShape(ShapeType.Layer) as ILayer;
            // Without a room and layer there is nothing to search; this returns null with depth 0,
            // unlike the thickness returned when the search finds nothing.
            if (layer == null) {
                dockedDepth = 0;
                dockInterv = default(Interval);
                return null;
            }
            GeoApiLine.Point2dOnLine2dObjOrderCompare comp =
                new GeoApiLine.Point2dOnLine2dObjOrderCompare(true);
            List<Point2d> ptSeq = new List<Point2d>();
            foreach (IRoom r in layer.Rooms) {
                foreach (IFloorLine fl in r.Floor.FloorLines) {
                    // Skips the base line itself and lines whose wall is missing; lines in the
                    // source room are still candidates.
                    if (fl == floorLine || fl.MissingWall) continue;
                    Line2dObj tarLine = fl.GeoLine;
                    if (GeoApiLine.AreCollidedLineSameDirection(baseLine, tarLine)) {
                        continue;
                    }
                    double tarThickness = fl.WallSection.Thickness;
                    // With a source thickness of 24 and a target of 12, each sample must lie 24
                    // from the target line; with a tolerance of 0.5, a point at 24.3 passes and
                    // one at 25 fails.
                    double distance = Math.Max(srcThickness, tarThickness);
                    ptSeq.Clear();
                    ptSeq.Add(pt0);
                    ptSeq.Add(pt1);
                    if (tarLine.IsValidArc || baseLine.IsValidArc)
                        ptSeq.Add(center);
                    bool intersect = true;
                    double dep = 0;
                    for (int i = 0; i < ptSeq.Count; ++i) {
                        Point2d pt = ptSeq[i];
                        double pd = Math.Sqrt(tarLine.DistanceSqr(ref pt));
                        if (Math.Abs(pd - distance) > distTolerance) {
                            intersect = false;
                            break;
                        }
                        // DistanceSqr takes the point by reference; whatever value it leaves is
                        // written back, and the interval below is computed from it.
                        ptSeq[i] = pt;
                        dep = Math.Max(dep, pd);
                        comp.LineObj = tarLine;
                        // Rejects the target when a sample orders before its From or after its To,
                        // meaning the unit reaches past that line's ends.
                        if (comp.Compare(pt, tarLine.From) < 0 || comp.Compare(pt, tarLine.To) > 0) {
                            intersect = false;
                            break;
                        }
                    }
                    // Both ends of the dock interval are lengths of the sub-line between a sample
                    // point and the target's To end. The two arguments are ordered with the
                    // comparer so GetSubLine always receives them along the line's direction.
                    if (intersect) {
                        double start;
                        Point2d p1 = tarLine.To;
                        Point2d p0 = ptSeq[0];
                        if (comp.Compare(p1, p0) < 0)
                            start = GeoApiLine.GetSubLine(tarLine, p1, p0).Length;
                        else
                            start = GeoApiLine.GetSubLine(tarLine, p0, p1).Length;
                        p1 = tarLine.To;
                        p0 = ptSeq[1];
                        double end;
                        if (comp.Compare(p1, p0) < 0)
                            end = GeoApiLine.GetSubLine(tarLine, p1, p0).Length;
                        else
                            end = GeoApiLine.GetSubLine(tarLine, p0, p1).Length;
                        dockInterv = new Interval(start, end);
                        dockedDepth = dep;
                        return fl;
                    }
                }
            }
            // No match: returns null, and the depth falls back to this floor line's own wall
            // thickness, so Update builds a section exactly one wall deep.
            dockInterv = default(Interval);
            dockedDepth = floorLine.WallSection.Thickness;
            return null;
        }

        /// <summary>
        /// Recomputes placement and section. Returns true only when the section polygon changed,
        /// including a switch to the placeholder. Position and Width are written back first, so the
        /// interval and later callers agree with the clamped values. Lines not longer than 100 fall
        /// back to the placeholder.
        /// </summary>
        public virtual bool Update() {
            if (_floorLine.Value == null)
                return SetAsNoFloorLine();
            double doorPos = Position;
            double doorWidth = Width;
            Interval doorInv;
            if (!GetWallUnitInterval(FloorLine.GeoLine, FromLeft, ref doorPos, ref doorWidth, out doorInv))
                return SetAsNoFloorLine();
            Position = doorPos;
            // Going through the public setters means a clamped Width refreshes walls and the new
            // interval refreshes the floor.
            Width = doorWidth;
            FloorLineInterval = doorInv;
            double doorDep;
            Interval dockInv;
            IFloorLine dockLine = GetDockLine(FloorLine, doorInv, out doorDep, out dockInv);
            // When the dock target's room comes earlier in the layer's room list, that room's own
            // units keep priority. Any of them overlapping the dock interval puts this unit back
            // to the placeholder.
            if (dockLine != null) {
                IRoom roomSrc = FloorLine.GetParentShape(ShapeType.Room) as IRoom;
                IRoom roomDst = dockLine.GetParentShape(ShapeType.Room) as IRoom;
                ILayer layer = roomSrc.GetParentShape(ShapeType.Layer) as ILayer;
                int si = layer.Rooms.IndexOf(roomSrc);
                int ti = layer.Rooms.IndexOf(roomDst);
                if (ti < si) {
                    // The target room was before source room.
                    foreach (IWallUnit wallUnitDst in dockLine.OwnWallUnits) {
                        if (wallUnitDst.IntervalOnFloorLine.IsIntersect(dockInv))
                            return SetAsNoFloorLine();
                    }
                }
            }
            // DockLine must be set before DockLineInterval, so the interval refreshes reach the
            // new dock line's wall and floor.
            DockLine = dockLine;
            DockLineInterval = dockInv;

            Polygon2d poly =
                GetWallUnitSection(FloorLine.GeoLine, doorDep, doorInv);
            if (poly == null)
                return SetAsNoFloorLine();
            // An unchanged polygon keeps the existing section object and label position.
            if (Polygon2dObj.AreGeometoryEqual(_section.Value, poly)) return false;
            SetSection(new ShapePolygon2d(this, poly));
            UpdateLabelPos();
            return true;
        }

        /// <summary>
        /// Clears docking and both intervals but keeps FloorLine. It installs a fixed rectangle
        /// built from Width. The result is true only when this rectangle differs from the current
        /// section.
        /// </summary>
        protected bool SetAsNoFloorLine() {
            DockLine = null;
            DockLineInterval = default(Interval);
            FloorLineInterval = default(Interval);
            Polygon2d poly = new Polygon2d(new Rect2d(0, 150, Width, 0));
            if (Polygon2dObj.AreGeometoryEqual(poly, _section.Value)) return false;
            ShapePolygon2d rect = new ShapePolygon2d(this, poly);
            SetSection(rect);
            UpdateLabelPos();
            return true;
        }

        /// <summary>
        /// A unit counts as placed only with a floor line and an interval whose length is greater
        /// than 0 within tolerance.
        /// </summary>
        public bool IsValidOnFloorLine {
            get {
                if (_floorLine.Value == null) return false;
                if (GeoMath.AreGeoLessOrEqual(_floorInterval.Value.Length, 0)) return false;
                return true;
            }
        }

        /// <summary>
        /// Checks overlap only against other units owned by the same floor line, excluding this
        /// unit and the optional ignoreRhs.
        /// </summary>
        public bool IsCollidingOnFloorLine(IWallUnit ignoreRhs = null) {
            if (_floorLine.Value == null) return false;
            foreach (IWallUnit wallUnit in FloorLine.OwnWallUnits) {
                if (wallUnit == this || wallUnit == ignoreRhs) continue;
                if (wallUnit.IntervalOnFloorLine.IsIntersect(IntervalOnFloorLine)) return true;
            }
            return false;
        }

        public double MiddleLinePos {
            get {
                if (_floorLine.Value == null ||
                    _floorLine.Value.WallSection == null) return 0;
                return _floorLine.Value.WallSection.Thickness / 2;
            }
        }

        /// <summary>
        /// Without a floor line this is a line across the bounding box at mid height. Otherwise it
        /// is the unit's stretch of the floor line, mirrored as in GetDockLine and shifted right by
        /// half the wall thickness.
        /// </summary>
        public Line2dObj GetMiddleLine() {
            if (FloorLine == null) {
                Rect2d rc = _section.Value.BoundingRect;
                return new Line2d(
                    new Point2d(rc.Left, rc.Bottom + rc.Height / 2),
                    new Point2d(rc.Right, rc.Bottom + rc.Height / 2));
            }
            double thickness = MiddleLinePos;
            Line2dObj line = FloorLine.GeoLine;
            double length = line.Length;
            Interval interv = this.IntervalOnFloorLine;
            interv = new Interval(length - interv.Max, length - interv.Min);
            Point2d p0 = GeoApiLine.GetPointOnPosition(line, interv.Min);
            Point2d p1 = GeoApiLine.GetPointOnPosition(line, interv.Max);
            Line2dObj subLine = GeoApiLine.GetSubLine(line, p0, p1);
            subLine = GeoApiLine.GetOffsetOnRight(subLine, MiddleLinePos);
            return subLine;
        }

        /// <summary>
        /// With limit on, width is capped at the line length and pos is clamped to [0, length -
        /// width]. On a 500-long line with width 90 and pos 450, pos becomes 410. That gives
        /// (410,500) from the left, or (90,0) from the right. The interval is filled either way;
        /// the result is true only for lines longer than 100.
        /// </summary>
        protected static bool GetWallUnitInterval(Line2dObj floorLine, bool fromLeft, ref double pos, ref  double width, out Interval interv, bool limit = true) {
            double baseLength = floorLine.Length;
            if (limit) {
                width = Math.Min(baseLength, width);
                pos = Math.Min(baseLength - width, pos);
                pos = Math.Max(pos, 0);
            }
            double start = fromLeft ? pos : baseLength - pos;
            double end = fromLeft ? start + width : start - width;
            interv = new Interval(start, end);
            return GeoMath.AreGeoGreater(baseLength, 100);
        }

        /// <summary>
        /// Ignores the length check from GetWallUnitInterval, so short lines still get a section.
        /// </summary>
        public static Polygon2d GetWallUnitSection(Line2dObj floorLine,
                double doorDepth, double pos, bool fromLeft, double width, bool limit) {
            Interval interv;
            GetWallUnitInterval(floorLine, fromLeft, ref pos, ref width, out interv, limit);
            return GetWallUnitSection(floorLine, doorDepth, interv);
        }

        /// <summary>
        /// Builds a closed quadrilateral. It takes the unit's stretch of the line as l, and r is
        /// that stretch offset by doorDepth to the side opposite GetOffsetOnRight's right. The
        /// edges l, d1, r, d0 are added in order, each starting where the previous ends. Returns
        /// null if the offset cannot be made.
        /// </summary>
        public static Polygon2d GetWallUnitSection(Line2dObj floorLine,
                double doorDepth, Interval interv) {
            interv = -interv;
            interv.Offset(floorLine.Length);
            Point2d start = GeoApiLine.GetPointOnPosition(floorLine, interv.Min);
            Point2d end = GeoApiLine.GetPointOnPosition(floorLine, interv.Max);
            Line2dObj l = GeoApiLine.GetSubLine(floorLine, start, end);
            l.ReverseDirection();
            Line2dObj r = GeoApiLine.GetOffsetOnRight(l, -doorDepth);
            if (r == null) return null;
            r.ReverseDirection();
            Line2d d0 = new Line2d(r.To, l.From);
            Line2d d1 = new Line2d(l.To, r.From);
            List<Line2dObj> file = new List<Line2dObj>();
            file.Add(l);
            file.Add(d1);
            file.Add(r);
            file.Add(d0);
            Polygon2d poly = new Polygon2d();
            poly.CreateDirect(file);
            return poly;
        }

        public virtual Polygon2dObj GeoRegion {
            get { return _section.Value; }
        }

        #endregion

        #region Polygon2dObjWrapper

        public override Polygon2dObj WrappedPoly {
            get { return _section.Value; }
        }

        #endregion

        #region Shape management members

        /// <summary>
        /// Each field has the same trio of writers. SetX passes logOwnerWarning true, SetX(value,
        /// flag) uses ShapeValueSt.SetValue, and SetXLazy uses SetLazyValue. Every one routes to a
        /// private _ValueInner method that stores the value, with no refreshes or notifications.
        /// </summary>
        protected void SetLabel(string value) {
            SetLabel(value, true);
        }

        protected void SetLabel(string value, bool logOwnerWarning) {
            _label.SetValue(this, SetLabel_ValueInner, value, logOwnerWarning);
        }

        protected void SetLabelLazy(string value, bool logOwnerWarning) {
            _label.SetLazyValue(this, SetLabel_ValueInner, value, logOwnerWarning);
        }

        /// <summary>
        /// Normalizes null to an empty string, so Label never returns null through this path.
        /// </summary>
        private void SetLabel_ValueInner(string value) {
            value = value == null ? string.Empty : value;
            _label.SetValueInner(value);
        }

        protected void SetLabelPos(Point2d value) {
            SetLabelPos(value, true);
        }

        protected void SetLabelPos(Point2d value, bool logOwnerWarning) {
            _labelPos.SetValue(this, SetLabelPos_ValueInner, value, logOwnerWarning);
        }

        protected void SetLabelPosLazy(Point2d value, bool logOwnerWarning) {
            _labelPos.SetLazyValue(this, SetLabelPos_ValueInner, value, logOwnerWarning);
        }

        private void SetLabelPos_ValueInner(Point2d value) {
            _labelPos.SetValueInner(value);
        }

        protected void SetWidth(double value) {
            SetWidth(value, true);
        }

        protected void SetWidth(double value, bool logOwnerWarning) {
            _width.SetValue(this, SetWidth_ValueInner, value, logOwnerWarning);
        }

        protected void SetWidthLazy(double value, bool logOwnerWarning) {
            _width.SetLazyValue(this, SetWidth_ValueInner, value, logOwnerWarning);
        }

        private void SetWidth_ValueInner(double value) {
            _width.SetValueInner(value);
        }

        protected void SetHeight(double value) {
            SetHeight(value, true);
        }

        protected void SetHeight(double value, bool logOwnerWarning) {
            _height.SetValue(this, SetHeight_ValueInner, value, logOwnerWarning);
        }

        protected void SetHeightLazy(double value, bool logOwnerWarning) {
            _height.SetLazyValue(this, SetHeight_ValueInner, value, logOwnerWarning);
        }

        private void SetHeight_ValueInner(double value) {
            _height.SetValueInner(value);
        }

        protected void SetIgnoreFloorArea(bool value) {
            SetIgnoreFloorArea(value, true);
        }

        protected void SetIgnoreFloorArea(bool value, bool logOwnerWarning) {
            _ignoreFloorArea.SetValue(this, SetIgnoreFloorArea_ValueInner, value, logOwnerWarning);
        }

        protected void SetIgnoreFloorAreaLazy(bool value, bool logOwnerWarning) {
            _ignoreFloorArea.SetLazyValue(this, SetIgnoreFloorArea_ValueInner, value, logOwnerWarning);
        }

        private void SetIgnoreFloorArea_ValueInner(bool value) {
            _ignoreFloorArea.SetValueInner(value);
        }

        /// <summary>
        /// Stores the line only; the OwnWallUnits bookkeeping is done by the FloorLine property and
        /// the static helpers.
        /// </summary>
        protected void SetFloorLine(IFloorLine value) {
            SetFloorLine(value, true);
        }

        protected void SetFloorLine(IFloorLine value, bool logOwnerWarning) {
            _floorLine.SetValue(this, SetFloorLine_ValueInner, value, logOwnerWarning);
        }

        protected void SetFloorLineLazy(IFloorLine value, bool logOwnerWarning) {
            _floorLine.SetLazyValue(this, SetFloorLine_ValueInner, value, logOwnerWarning);
        }

        private void SetFloorLine_ValueInner(IFloorLine value) {
            _floorLine.SetValueInner(value);
        }

        protected void SetPos(double value) {
            SetPos(value, true);
        }

        protected void SetPos(double value, bool logOwnerWarning) {
            _pos.SetValue(this, SetPos_ValueInner, value, logOwnerWarning);
        }

        protected void SetPosLazy(double value, bool logOwnerWarning) {
            _pos.SetLazyValue(this, SetPos_ValueInner, value, logOwnerWarning);
        }

        private void SetPos_ValueInner(double value) {
            _pos.SetValueInner(value);
        }

        protected void SetFromLeft(bool value) {
            SetFromLeft(value, true);
        }

        protected void SetFromLeft(bool value, bool logOwnerWarning) {
            _fromLeft.SetValue(this, SetFromLeft_ValueInner, value, logOwnerWarning);
        }

        protected void SetFromLeftLazy(bool value, bool logOwnerWarning) {
            _fromLeft.SetLazyValue(this, SetFromLeft_ValueInner, value, logOwnerWarning);
        }

        private void SetFromLeft_ValueInner(bool value) {
            _fromLeft.SetValueInner(value);
        }

        protected void SetFloorInterval(Interval value) {
            SetFloorInterval(value, true);
        }

        protected void SetFloorInterval(Interval value, bool logOwnerWarning) {
            _floorInterval.SetValue(this, SetFloorInterval_ValueInner, value, logOwnerWarning);
        }

        protected void SetFloorIntervalLazy(Interval value, bool logOwnerWarning) {
            _floorInterval.SetLazyValue(this, SetFloorInterval_ValueInner, value, logOwnerWarning);
        }

        private void SetFloorInterval_ValueInner(Interval value) {
            _floorInterval.SetValueInner(value);
        }

        /// <summary>
        /// Replacing the section does not update the label; callers such as Update call
        /// UpdateLabelPos afterwards.
        /// </summary>
        protected void SetSection(ShapePolygon2d value) {
            SetSection(value, true);
        }

        protected void SetSection(ShapePolygon2d value, bool logOwnerWarning) {
            _section.SetValue(this, SetSection_ValueInner, value, logOwnerWarning);
        }

        protected void SetSectionLazy(ShapePolygon2d value, bool logOwnerWarning) {
            _section.SetLazyValue(this, SetSection_ValueInner, value, logOwnerWarning);
        }

        private void SetSection_ValueInner(ShapePolygon2d value) {
            _section.SetValueInner(value);
        }

        /// <summary>
        /// Stores the line without the detach and attach steps the DockLine property performs, so
        /// DockWallUnits lists are not touched.
        /// </summary>
        protected void SetDockLine(IFloorLine value) {
            SetDockLine(value, true);
        }

        protected void SetDockLine(IFloorLine value, bool logOwnerWarning) {
            _dockLine.SetValue(this, SetDockLine_ValueInner, value, logOwnerWarning);
        }

        protected void SetDockLineLazy(IFloorLine value, bool logOwnerWarning) {
            _dockLine.SetLazyValue(this, SetDockLine_ValueInner, value, logOwnerWarning);
        }

        private void SetDockLine_ValueInner(IFloorLine value) {
            _dockLine.SetValueInner(value);
        }

        protected void SetDockInterval(Interval value) {
            SetDockInterval(value, true);
        }

        protected void SetDockInterval(Interval value, bool logOwnerWarning) {
            _dockInterval.SetValue(this, SetDockInterval_ValueInner, value, logOwnerWarning);
        }

        protected void SetDockIntervalLazy(Interval value, bool logOwnerWarning) {
            _dockInterval.SetLazyValue(this, SetDockInterval_ValueInner, value, logOwnerWarning);
        }

        /// <summary>
        /// As with the other inner writers, this store happens without tolerance checks or wall
        /// updates.
        /// </summary>
        private void SetDockInterval_ValueInner(Interval value) {
            _dockInterval.SetValueInner(value);
        }

        #endregion
    }
}
