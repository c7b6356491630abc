/*
 * Models a room as a prism whose floor polygon drives its wall sections, wall units, an optional
 * ceiling and three elevation lists grouped by the kind of deck each elevation sits on. Phase,
 * duplication, active flag, ceiling and wall-section frame are held in ShapeValueSt holders. They
 * are written through SetX/SetXLazy pairs that pass a private _ValueInner callback, while the
 * child lists are ShapeChildrenList instances owned by this room. OnFloorUpdated is the main
 * update path: it reconciles wall units, lets the base class update, rebuilds wall sections and
 * the frame from a skeleton of the floor, prunes elevations and refreshes the ceiling. FromXml and
 * ToXml read and write the same attribute and child-element names.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Xml;

using Gartatec.GeometryLib;
using Gartatec.GeometryLib.Skeleton;
using Gartatec.Xmlable;
using static Gartatec.Fep.Model.Shape;

namespace Gartatec.Fep.Model.Shapes
{
    /// <summary>
    /// A room is a prism that is also an IRoom; the floor and the _walls list it traverses come
    /// from the Prism base.
    /// </summary>
    public abstract class Room : Prism, IRoom
    {
        /// <summary>
        /// Sections parented to this room; UpdateWallSection rebuilds them from the floor lines
        /// that have a wall.
        /// </summary>
        protected readonly ShapeChildrenList<IWallSection> _wallSections;
        protected readonly ShapeChildrenList<IWallUnit> _wallUnits;
        /// <summary>
        /// Wraps _wallUnits and is what OwnWallUnits hands out, so callers see the same units
        /// without holding the child list itself.
        /// </summary>
        protected readonly ListConverter<IWallUnit, IWallUnit> _readOnlyWallUnits;
        /// <summary>
        /// The three elevation lists are chosen by the deck's ShapeType in AddElevation and
        /// RemoveElevation, and pruned per deck in UpdateElevations.
        /// </summary>
        protected readonly ShapeChildrenList<IElevation> _floorElevations;
        protected readonly ShapeChildrenList<IElevation> _wallElevations;
        protected readonly ShapeChildrenList<IElevation> _ceilingElevations;

        /// <summary>
        /// These defaults (empty phase, duplication 1, active) match the fallbacks FromXml uses
        /// when the attributes are absent.
        /// </summary>
        protected ShapeValueSt<string> _phase = new ShapeValueSt<string>(string.Empty);
        protected ShapeValueSt<int> _duplication = new ShapeValueSt<int>(1);
        protected ShapeValueSt<bool> _isActive = new ShapeValueSt<bool>(true);
        /// <summary>
        /// Ceiling and frame start without a value; FoldBaseRect, Foldables, Traverse and the
        /// ceiling methods check for null before using them.
        /// </summary>
        protected ShapeValueSt<ICeiling> _ceiling = new ShapeValueSt<ICeiling>();
        protected ShapeValueSt<ShapeRegion2d> _wallSectionFrame = new ShapeValueSt<ShapeRegion2d>();


        #region SetValue

        /// <summary>
        /// Each stored value has the same setter set: the one-argument form passes true for
        /// logOwnerWarning, and SetValue or SetLazyValue receive the private _ValueInner callback
        /// that performs the actual store.
        /// </summary>
        protected void SetPhase(string value) { this.SetPhase(value, true); }
        protected void SetPhase(string value, bool logOwnerWarning) { _phase.SetValue(this, SetPhase_ValueInner, value, logOwnerWarning); }
        protected void SetPhaseLazy(string value, bool logOwnerWarning) { _phase.SetLazyValue(this, SetPhase_ValueInner, value, logOwnerWarning); }
        private void SetPhase_ValueInner(string value) { _phase.SetValueInner(value); }

        protected void SetDuplication(int value) { this.SetDuplication(value, true); }
        protected void SetDuplication(int value, bool logOwnerWarning) { _duplication.SetValue(this, SetDuplication_ValueInner, value, logOwnerWarning); }
        protected void SetDuplicationLazy(int value, bool logOwnerWarning) { _duplication.SetLazyValue(this, SetDuplication_ValueInner, value, logOwnerWarning); }
        private void SetDuplication_ValueInner(int value) { _duplication.SetValueInner(value); }

        protected void SetIsActive(bool value) { this.SetIsActive(value, true); }
        protected void SetIsActive(bool value, bool logOwnerWarning) { _isActive.SetValue(this, SetIsActive_ValueInner, value, logOwnerWarning); }
        protected void SetIsActiveLazy(bool value, bool logOwnerWarning) { _isActive.SetLazyValue(this, SetIsActive_ValueInner, value, logOwnerWarning); }
        private void SetIsActive_ValueInner(bool value) { _isActive.SetValueInner(value); }

        protected void SetWallSectionFrame(ShapeRegion2d value) { this.SetWallSectionFrame(value, true); }
        protected void SetWallSectionFrame(ShapeRegion2d value, bool logOwnerWarning) { _wallSectionFrame.SetValue(this, SetWallSectionFrame_ValueInner, value, logOwnerWarning); }
        protected void SetWallSectionFrameLazy(ShapeRegion2d value, bool logOwnerWarning) { _wallSectionFrame.SetLazyValue(this, SetWallSectionFrame_ValueInner, value, logOwnerWarning); }
        private void SetWallSectionFrame_ValueInner(ShapeRegion2d value) { _wallSectionFrame.SetValueInner(value); }

        protected void SetCeiling(ICeiling value) { this.SetCeiling(value, true); }
        protected void SetCeiling(ICeiling value, bool logOwnerWarning) { _ceiling.SetValue(this, SetCeiling_ValueInner, value, logOwnerWarning); }
        protected void SetCeilingLazy(ICeiling value, bool logOwnerWarning) { _ceiling.SetLazyValue(this, SetCeiling_ValueInner, value, logOwnerWarning); }
        /// <summary>
        /// Keeps parent links consistent: the old ceiling is detached before the new one is stored
        /// and attached. Setting the same reference returns early so it is not detached and
        /// reattached; null only detaches.
        /// </summary>
        private void SetCeiling_ValueInner(ICeiling value)
        {
            ICeiling curInn = _ceiling.Value;
            if (object.ReferenceEquals(curInn, value)) return;
            if (curInn != null) curInn.Parent = null;
            _ceiling.SetValueInner(value);
            if (value != null) value.Parent = this;
        }

        #endregion

        /// <summary>
        /// Creates empty child lists owned by this room; unlike the polygon constructor it does not
        /// update the floor.
        /// </summary>
        protected Room()
        {
            _wallSections = new ShapeChildrenList<IWallSection>(this);
            _wallUnits = new ShapeChildrenList<IWallUnit>(this);
            _readOnlyWallUnits = new ListConverter<IWallUnit, IWallUnit>(_wallUnits, true);
            _floorElevations = new ShapeChildrenList<IElevation>(this);
            _wallElevations = new ShapeChildrenList<IElevation>(this);
            _ceilingElevations = new ShapeChildrenList<IElevation>(this);
        }

        #region construct

        /// <summary>
        /// Copies the polygon through the base, creates the child lists, then updates the floor at
        /// once (delayed false) so derived state exists as soon as the room is built.
        /// </summary>
        public Room(Polygon2dObj rhs, bool copyLineData) : base(rhs, copyLineData)
        {
            _wallSections = new ShapeChildrenList<IWallSection>(this);
            _wallUnits = new ShapeChildrenList<IWallUnit>(this);
            _readOnlyWallUnits = new ListConverter<IWallUnit, IWallUnit>(_wallUnits, true);
            _floorElevations = new ShapeChildrenList<IElevation>(this);
            _wallElevations = new ShapeChildrenList<IElevation>(this);
            _ceilingElevations = new ShapeChildrenList<IElevation>(this);
            ((IDelayUpdate)this.Floor).Update(false);
        }

        #endregion

        #region Fold

        public override UnfoldType UnflodType { get { return UnfoldType.Both; } }
        /// <summary>
        /// Wall sections widen the room beyond the floor, so the frame's bounds are used when it
        /// has content; with no frame or an empty one the floor region's bounds are used.
        /// </summary>
        public override Rect2d FoldBaseRect 
        { 
            get 
            {
                if (_wallSectionFrame.Value == null || _wallSectionFrame.Value.IsEmpty)
                    return this.Floor.GeoRegion.BoundingRect;
                else
                    return _wallSectionFrame.Value.BoundingRect;
            } 
        }

        /// <summary>
        /// Yields the base foldables first and the ceiling last, only when one exists.
        /// </summary>
        public override IEnumerable<IFoldable> Foldables
        {
            get
            {
                foreach (IFoldable f in base.Foldables) yield return f;
                if (_ceiling.Value != null) yield return _ceiling.Value;
            }
        }

        /// <summary>
        /// A room is the top of the fold hierarchy, so there is nothing above it.
        /// </summary>
        public override IFoldable UpLevelFoldable { get { return null; } }

        #endregion

        #region IShape Members

        public override GeoType GeoType { get { return GeoType.PointAndText; } }

        public override ShapeType ShapeType { get { return Gartatec.Fep.Model.ShapeType.Room; } }

        /// <summary>
        /// Skip returns false without entering. Otherwise OnEnter and OnLeave bracket the walk in
        /// try/finally, so OnLeave runs even on an early return or an exception. The first child
        /// that returns true stops the walk and true propagates. Order: the room itself, wall
        /// sections, floor, wall units, floor elevations, walls, ceiling, wall elevations, ceiling
        /// elevations.
        /// </summary>
        public override bool Traverse(IShapeEnumerator se)
        {
            if (se.Skip(this)) return false;

            se.OnEnter(this, typeof(IRoom));
            try
            {
                if (se.EnumrateShape(this)) return true;

                if (TraverseShapes(_wallSections, se)) return true;

                if (((IShape)Floor).Traverse(se)) return true;

                if (TraverseShapes(_wallUnits, se)) return true;

                if (TraverseShapes(_floorElevations, se)) return true;
                if (TraverseShapes(_walls, se)) return true;
                if (_ceiling.Value != null && ((IShape)_ceiling.Value).Traverse(se)) return true;
                if (TraverseShapes(_wallElevations, se)) return true;

                if (TraverseShapes(_ceilingElevations, se)) return true;
            }
            finally { se.OnLeave(this, typeof(IRoom)); }

            return false;
        }

        #endregion

        #region IXmlable Members

        /// <summary>
        /// The base is read first, then the scalar attributes with fallbacks: duplication 1,
        /// isActive true, and phase as whatever GetAttribute returns, an empty string when missing.
        /// The setters are used rather than the properties, so a single OnPropertyChanged(null) at
        /// the end stands in for per-property notifications. Duplication read here does not pass
        /// through ValidateDuplication.
        /// </summary>
        public override void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.FromXml(xmlEle, cnt);

            this.SetPhase(xmlEle.GetAttribute("phase"));
            this.SetDuplication(xmlEle.GetInt32Attribute("duplication", 1));
            this.SetIsActive(xmlEle.GetBoolAttribute("isActive", true));

            // SetCeiling both stores the loaded ceiling and makes this room its parent; a missing
            // or non-ceiling element yields null and detaches any current ceiling.
            this.SetCeiling(xmlEle.FromChildElement(cnt, "ceiling") as ICeiling);

            xmlEle.FromChildElement<IWallSection>(cnt, "wallSections", _wallSections);
            xmlEle.FromChildElement<IWallUnit>(cnt, "wallUnits", _wallUnits);
            this.SetWallSectionFrame(xmlEle.FromChildElement(cnt, "wallSectFrame") as ShapeRegion2d);

            xmlEle.FromChildElement<IElevation>(cnt, "floorElevations", _floorElevations);
            xmlEle.FromChildElement<IElevation>(cnt, "wallElevations", _wallElevations);
            xmlEle.FromChildElement<IElevation>(cnt, "ceilingElevations", _ceilingElevations);

            this.OnPropertyChanged(null);
        }

        /// <summary>
        /// Element names mirror FromXml exactly, including "wallSectFrame" for the frame; the extra
        /// argument on duplication and isActive is the same default FromXml falls back to.
        /// </summary>
        public override void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.ToXml(xmlEle, cnt);

            xmlEle.SetAttribute("phase", (string)_phase);
            xmlEle.SetAttribute("duplication", (int)_duplication, 1);
            xmlEle.SetAttribute("isActive", _isActive.Value, true);

            xmlEle.ToChildElement(cnt, "ceiling", (IXmlable)_ceiling.Value);

            xmlEle.ToChildElement(cnt, "wallSections", _wallSections);
            xmlEle.ToChildElement(cnt, "wallUnits", _wallUnits);
            xmlEle.ToChildElement(cnt, "wallSectFrame", (IXmlable)_wallSectionFrame.Value);

            xmlEle.ToChildElement(cnt, "floorElevations", _floorElevations);
            xmlEle.ToChildElement(cnt, "wallElevations", _wallElevations);
            xmlEle.ToChildElement(cnt, "ceilingElevations", _ceilingElevations);
        }

        #endregion

        #region IPhotoElement Members

        public bool IsPhaseable { get { return true; } }
        /// <summary>
        /// Null is normalised to an empty string, so null and "" count as the same phase; an
        /// unchanged value returns before any setter call or notification.
        /// </summary>
        public string Phase { get { return (string)_phase; } set { if (value == null) value = string.Empty; if (_phase.Value == value) return; SetPhase(value); OnPropertyChanged("Phase"); } }

        /// <summary>
        /// The value passes through Shape.ValidateDuplication before storing, and the notification
        /// is raised on every set, even when the value is unchanged.
        /// </summary>
        public int Duplication { get { return _duplication.Value; } set { SetDuplication(Shape.ValidateDuplication(value)); OnPropertyChanged("Duplication"); } }

        /// <summary>
        /// Unlike Phase and Duplication, changing IsActive raises no property notification here.
        /// </summary>
        public bool IsActive { get { return _isActive.Value; } set { SetIsActive(value); } }

        #endregion

        #region Transform

        /// <summary>
        /// Each wall unit's floor line is cloned, and reversed when FromLeft so Position is
        /// measured from the unit's own end. The points at Position and Position+Width are taken on
        /// the untransformed line, then both points and the line are transformed and the line is
        /// split at them. With exactly three pieces, the first length becomes the new Position and
        /// the middle one the new Width. For example, scaling by 2 turns Position 1 and Width 0.9
        /// into 2 and 1.8. Any other piece count leaves both unchanged.
        /// </summary>
        public virtual void Transform(Matrix2d matrix)
        {
            foreach (IWallUnit wu in this.OwnWallUnits)
            {
                Line2dObj wl = wu.FloorLine.GeoLine.CloneAsLine2dArc2d();
                if (wu.FromLeft) wl.ReverseDirection();

                Point2d pS = wl.GetPointOnPosition(wu.Position);
                Point2d pE = wl.GetPointOnPosition(wu.Position + wu.Width);

                matrix.Transform(ref pS);
                matrix.Transform(ref pE);
                wl.Transform(matrix);
                List<Point2d> prjs = new List<Point2d>(); prjs.Add(pS); prjs.Add(pE);
                List<Line2dObj> wuls = new List<Line2dObj>();
                wl.GetSubLines(prjs, wuls, false, true);
                if (wuls.Count == 3)
                {
                    wu.Position = wuls[0].Length;
                    wu.Width = wuls[1].Length;
                }
                Point2d lp = ((ILabelShape)wu).LabelPosition;
                matrix.Transform(ref lp);
                ((ILabelShape)wu).LabelPosition = lp;
            }

            // After the ceiling and floor region are transformed, wall sections are rebuilt from
            // the new floor rather than transformed directly.
            this.TransfromCeiling(matrix);

            this.Floor.GeoRegion.Transform(matrix);

            this.UpdateWallSection();
        }

        /// <summary>
        /// The ceiling region is mirrored across the vertical line at half its width. The mirror is
        /// undone, the caller's matrix is applied, the result is shifted so its bounding box's
        /// bottom-left lands on the origin, and it is mirrored again across the new width's
        /// midline. Any translation in the matrix is therefore cancelled; only rotation, scale and
        /// reflection reach the ceiling, and it stays anchored at the origin.
        /// </summary>
        private void TransfromCeiling(Matrix2d matrix)
        {
            if (_ceiling.Value == null) return;

            Rect2d rc = _ceiling.Value.GeoRegion.BoundingRect;
            Matrix2d matrixC = Matrix2d.GetReflect(new Point2d(rc.Width / 2.0, 0), Angle.Up);
            matrixC.Invert();
            matrixC.Multiply(matrix, Matrix2dOrder.Matrix2dOrderAppend);
            Polygon2dObj pg = GeoApiPoly.ClonePolygonOrRegion(_ceiling.Value.GeoRegion, false);
            pg.Transform(matrixC);
            Rect2d brc = pg.BoundingRect;
            matrixC.Translate(-(Vector2d)brc.BottomLeft, Matrix2dOrder.Matrix2dOrderAppend);
            matrixC.Multiply(Matrix2d.GetReflect(new Point2d(brc.Width / 2.0, 0), Angle.Up), Matrix2dOrder.Matrix2dOrderAppend);
            _ceiling.Value.GeoRegion.Transform(matrixC);
        }

        /// <summary>
        /// Does nothing for an invalid angle or Angle.Right. Floor, wall sections, wall units,
        /// their labels and the frame rotate about the origin. Unlike Transform, sections are
        /// rotated in place rather than rebuilt. The ceiling goes through TransfromCeiling so it
        /// keeps its origin-anchored layout.
        /// </summary>
        public virtual void Rotate(Angle angle)
        {
            if (!angle.IsValid || angle == Angle.Right) return;

            ((IAreaShape)this.Floor).GeoRegion.Rotate(angle);
            foreach (IWallSection wallSect in this.WallSections) ((IAreaShape)wallSect).GeoRegion.Rotate(angle);
            foreach (IWallUnit wallUnit in this.OwnWallUnits)
            {
                ((IAreaShape)wallUnit).GeoRegion.Rotate(angle);
                Point2d lp = ((ILabelShape)wallUnit).LabelPosition;
                Point2d.Rotate(ref lp, angle);
                ((ILabelShape)wallUnit).LabelPosition = lp;
            }
            this.WallSectionFrame.Rotate(angle);

            if (_ceiling.Value != null)
            {
                Matrix2d matrix = new Matrix2d();
                matrix.Rotate(angle, Matrix2dOrder.Matrix2dOrderAppend);
                this.TransfromCeiling(matrix);
            }
        }
        /// <summary>
        /// Same steps as Rotate but about center. Because TransfromCeiling cancels translation, the
        /// ceiling ends up exactly as Rotate would leave it.
        /// </summary>
        public virtual void RotateAt(Point2d center, Angle angle)
        {
            if (!angle.IsValid || angle == Angle.Right) return;

            ((IAreaShape)this.Floor).GeoRegion.RotateAt(center, angle);
            foreach (IWallSection wallSect in this.WallSections) ((IAreaShape)wallSect).GeoRegion.RotateAt(center, angle);
            foreach (IWallUnit wallUnit in this.OwnWallUnits)
            {
                ((IAreaShape)wallUnit).GeoRegion.RotateAt(center, angle);
                Point2d lp = ((ILabelShape)wallUnit).LabelPosition;
                Point2d.RotateAt(ref lp, center, angle);
                ((ILabelShape)wallUnit).LabelPosition = lp;
            }
            this.WallSectionFrame.RotateAt(center, angle);

            if (_ceiling.Value != null)
            {
                Matrix2d matrix = new Matrix2d();
                matrix.RotateAt(center, angle, Matrix2dOrder.Matrix2dOrderAppend);
                this.TransfromCeiling(matrix);
            }
        }

        /// <summary>
        /// The ceiling is left as is, since TransfromCeiling would cancel a pure translation
        /// anyway.
        /// </summary>
        public virtual void Offset(Vector2d vt)
        {
            ((IAreaShape)this.Floor).GeoRegion.Offset(vt);
            foreach (IWallSection wallSect in this.WallSections)
                ((IAreaShape)wallSect).GeoRegion.Offset(vt);
            foreach (IWallUnit wallUnit in this.OwnWallUnits)
            {
                ((IAreaShape)wallUnit).GeoRegion.Offset(vt);
                Point2d p = ((ILabelShape)wallUnit).LabelPosition;
                p += vt;
                ((ILabelShape)wallUnit).LabelPosition = p;
            }
            this.WallSectionFrame.Offset(vt);
        }

        #endregion

        #region ICeiling

        public ICeiling Ceiling { get { return _ceiling.Value; } }

        /// <summary>
        /// Does nothing if a ceiling exists; the factory's ceiling is attached through SetCeiling
        /// and then updated immediately rather than delayed.
        /// </summary>
        public void CreateCeiling()
        {
            if (_ceiling.Value != null) return;

            this.SetCeiling(Shape.Factory.CreateCeiling(this));
            this.UpdateCeiling(false);
        }

        /// <summary>
        /// Ceiling elevations are cleared with the ceiling because every one of them sits on the
        /// ceiling deck.
        /// </summary>
        public void RemoveCeiling()
        {
            if (_ceiling.Value == null) return;

            this.SetCeiling(null);
            _ceilingElevations.Clear();
        }

        public void UpdateCeiling(bool delayed)
        {
            if (_ceiling.Value == null) return;

            ((IDelayUpdate)_ceiling.Value).Update(delayed);
        }

        #endregion

        #region Wall thickness 

        /// <summary>
        /// The getter returns the thickness shared by every walled floor line's section, compared
        /// with Shape.AreEqual. It returns null when they differ or no line has a wall; for example
        /// 0.1, 0.1, 0.12 gives null. The setter ignores null and values below 0 or above 1000 by
        /// geometric tolerance, and otherwise writes every walled line's section.
        /// </summary>
        public double? WallThickness
        {
            get
            {
                double? thickness = null;
                foreach (IFloorLine fl in Floor.FloorLines)
                {
                    if (fl.MissingWall)
                        continue;
                    double ft = fl.WallSection.Thickness;
                    if (thickness == null)
                    {
                        thickness = ft;
                    }
                    if (!Shape.AreEqual(thickness.Value, ft))
                    {
                        return null;
                    }
                }
                return thickness;
            }
            set
            {
                if (value == null || GeoMath.AreGeoLess(value.Value, 0, null) || GeoMath.AreGeoGreater(value.Value, 1000, null)) return;

                foreach (IFloorLine fl in Floor.FloorLines)
                {
                    if (fl.MissingWall) continue;
                    fl.WallSection.Thickness = value.Value;
                }
            }
        }

        #endregion

        #region WallSections

        public IEnumerable<IWallSection> WallSections { get { return _wallSections; } }

        /// <summary>
        /// A section that already has a parent is ignored, so it is never taken from another owner.
        /// </summary>
        internal void AddWallSection(WallSection ws)
        {
            if (ws.Parent != null) return;

            _wallSections.Add(ws);
        }

        /// <summary>
        /// 更新垣間
        /// </summary>
        public virtual void UpdateWallSection()
        {
            // The object returned by StoreAndClearLinesData is disposed at the end of the using
            // block, whether or not the skeleton work throws.
            Polygon2dObj floor = this.Floor as Polygon2dObj;

            using (floor.StoreAndClearLinesData(false))
            {
                /// 算出skeleton
                WallSectionGetOffsetWeight getOffsetWeight = new WallSectionGetOffsetWeight(Floor);

                // The offset-weight object is attached before Process, and Process is given the
                // thickness that same object reports.
                Skeleton sk = new Skeleton(floor, false, 45.0);
                sk.GetOffsetWeightObj = getOffsetWeight;
                sk.Process(getOffsetWeight.Thickness);


                /// 取出垣間
                List<Polygon2dObj> outs = new List<Polygon2dObj>();
                // Each outline's Data carries the floor line it was built from, which is how
                // outlines are matched to sections below.
                sk.GetBrokenBorder(outs);

                /// 垣間合法性確認
                bool hasBreak = false;
                // Invalid outlines are cleared but kept in the list, so their section later
                // receives an empty shape. hasBreak then suppresses the frame computation.
                for (int i = outs.Count - 1; i >= 0; i--)
                {
                    Polygon2dObj wsOut = outs[i];
                    IFloorLine fl = wsOut.Data as IFloorLine;
                    if (fl != null && !Shape.IsPossibleWallsection(fl, wsOut))
                    {
                        hasBreak = true;
                        wsOut.Clear();  // 違法  
                    }
                }

                /// 更新wallsection
                if (outs.Count == 0)
                {
                    _wallSections.Clear();
                }
                else
                {
                    // The section list is rebuilt from floor lines that still have a wall, and
                    // Update reconciles the child list with it. Afterwards only sections still
                    // parented here take the geometry of their matching outline.
                    List<IWallSection> wsList = new List<IWallSection>();
                    foreach (IFloorLine fl in ((IRoom)this).Floor.FloorLines)
                    {
                        if (!fl.MissingWall) wsList.Add(fl.WallSection as WallSection);
                    }
                    _wallSections.Update(wsList);
                    for (int i = 0; i < outs.Count; i++)
                    {
                        Polygon2dObj wsOut = outs[i];
                        IFloorLine fl = wsOut.Data as IFloorLine;
                        if (fl == null) continue;
                        IWallSection ws = fl.WallSection;

                        //如果是应该Remove的,Parent会是null,就会Update不成功.
                        if (ws.Parent != this)
                            continue;

                        ws.Update(wsOut);
                    }
                }

                /// 計算 thickness frame
                List<Polygon2dObj> wallFrames = null;
                // A frame is computed only when every outline was valid. With none, or after a
                // break, the frame becomes an empty ShapeRegion2d. With several, a warning is
                // logged and the first is used.
                if (!hasBreak)
                {
                    wallFrames = new List<Polygon2dObj>();
                    sk.GetOffset(wallFrames);
                }
                if (wallFrames != null && wallFrames.Count > 0)
                {
                    if (wallFrames.Count > 1) LogModel.LogWarn("Room.UpdateWallSection wall frame count > 1");
                    this.SetWallSectionFrame(ShapeRegion2d.FromRegion(this, wallFrames[0]));
                }
                else
                {
                    this.SetWallSectionFrame(new ShapeRegion2d(this));
                }

            }
        }

        #endregion

        #region WallUnits

        /// <summary>
        /// For each floor line without a wall, its own unit list is emptied. Otherwise, units not
        /// reported by IsEverInModel are updated first. A backward pass then keeps units that are
        /// valid, not colliding, not reported by IsEverInModel, and whose FloorLine is this line;
        /// the rest are removed from the line's list. Kept units collect in removeList, which
        /// becomes the content of _wallUnits.
        /// </summary>
        internal virtual void UpdateOwnWallUnit()
        {
            List<IWallUnit> removeList = new List<IWallUnit>();
            foreach (IFloorLine fl in this.Floor.FloorLines)
            {
                IList<IWallUnit> ownWallUnits = fl.OwnWallUnits as IList<IWallUnit>;
                if (fl.MissingWall)
                {
                    ownWallUnits.Clear();
                    continue;
                }
                for (int i = 0; i < ownWallUnits.Count; i++)
                {
                    IWallUnit wu = ownWallUnits[i];
                    if (!Shape.IsEverInModel(wu)) wu.Update();
                }
                for (int i = ownWallUnits.Count - 1; i >= 0; i--)
                {
                    IWallUnit wu = ownWallUnits[i];
                    if (wu.IsValidOnFloorLine && !wu.IsCollidingOnFloorLine(null) && !Shape.IsEverInModel(wu) && object.ReferenceEquals(wu.FloorLine, fl))
                        removeList.Add(wu);
                    else
                        ownWallUnits.RemoveAt(i);
                }
            }

            // updated holds the units that were added or dropped, and each is passed to
            // UpdateByWallUnit. For example, old {A,B} and kept {B,C} give updated {C,A}.
            List<IWallUnit> updated = new List<IWallUnit>();
            foreach (IWallUnit wu in removeList)
            {
                if (!_wallUnits.Contains(wu)) updated.Add(wu);
            }
            foreach (IWallUnit wu in this._wallUnits)
            {
                if (!removeList.Contains(wu)) updated.Add(wu);
            }
            _wallUnits.Update(removeList);
            foreach (IWallUnit wu in updated) this.UpdateByWallUnit(wu, true);
        }

        /// <summary>
        /// Removes from each floor line's dock list any unit that is in another model, invalid,
        /// colliding, without a floor line, or whose floor line has no model, then refreshes what
        /// it touched. A null FloorLine makes the left side true, so the right side is never
        /// evaluated on null.
        /// </summary>
        internal virtual void UpdateDockWallUnit()
        {
            foreach (IFloorLine fl in this.Floor.FloorLines)
            {
                IList<IWallUnit> updated = fl.DockWallUnits as IList<IWallUnit>;
                for (int i = updated.Count - 1; i >= 0; i--)
                {
                    IWallUnit wu = updated[i];
                    if (!(wu.Model == this.Model && wu.IsValidOnFloorLine && !wu.IsCollidingOnFloorLine(null) && wu.FloorLine != null)
                        || wu.FloorLine.Model == null)
                    {
                        updated.RemoveAt(i);
                        this.UpdateByWallUnit(wu, true);
                    }
                }
            }
        }

        public Region2dObj WallSectionFrame { get { return (ShapeRegion2d)this._wallSectionFrame; } }


        /// <summary>
        /// Null is ignored and a unit whose floor line belongs to another room throws. The unit is
        /// added once, registered on its floor line and, when present, its dock line, then a
        /// delayed update follows.
        /// </summary>
        public void AddWallUnit(IWallUnit wallUnit)
        {
            if (wallUnit == null) return;

            if (Shape.GetParentShape(wallUnit.FloorLine, ShapeType.Room) != this)
                throw new ShapeException("Wall Unit's floor line does not belong to this room.");
            if (!_wallUnits.Contains(wallUnit))
                _wallUnits.Add(wallUnit);

            WallUnit.AddOwnWallUnit(wallUnit.FloorLine, wallUnit);
            if (wallUnit.DockLine != null)
                WallUnit.AddDockWallUnit(wallUnit.DockLine, wallUnit);
            this.UpdateByWallUnit(wallUnit, true);
        }

        /// <summary>
        /// Branches on whether the unit still has a parent: without one, it is unregistered from
        /// its own and dock lines per the IsEverInModel checks; with one, DockLine is cleared when
        /// IsEverInModel reports it. Both lines' walls and this floor are then updated, the floor
        /// always delayed, and the dock floor follows the delay argument.
        /// </summary>
        private void UpdateByWallUnit(IWallUnit wallUnit, bool delay)
        {
            if (wallUnit == null) return;

            if (wallUnit.Parent == null)
            {
                if (wallUnit.FloorLine != null && !Shape.IsEverInModel(wallUnit.FloorLine))
                    WallUnit.RemoveOwnWallUnit(wallUnit.FloorLine, wallUnit);
                if (wallUnit.DockLine != null && !Shape.IsEverInModel(wallUnit.DockLine))
                    WallUnit.RemoveDockWallUnit(wallUnit.DockLine, wallUnit);
            }
            else
            {
                if (Shape.IsEverInModel(wallUnit.DockLine)) wallUnit.DockLine = null;
            }

            this.UpdateWall(wallUnit.FloorLine, delay);
            this.UpdateWall(wallUnit.DockLine, delay);
            ((IDelayUpdate)this.Floor).Update(true);

            IFloor dockFloor = Shape.GetParentShape(wallUnit.DockLine, ShapeType.Floor) as IFloor;
            if (dockFloor != null && !Shape.IsEverInModel(dockFloor))
                ((IDelayUpdate)dockFloor).Update(delay);
        }

        /// <summary>
        /// Skips a null line, a missing wall or a wall reported by IsEverInModel; otherwise sets
        /// NeedUpdateHole before asking the wall to update.
        /// </summary>
        private void UpdateWall(IFloorLine fl, bool delay)
        {
            if (fl == null) return;
            IWall w = fl.Wall;
            if (w == null || Shape.IsEverInModel(w)) return;
            w.NeedUpdateHole = true;
            ((IDelayUpdate)w).Update(delay);

        }

        /// <summary>
        /// The unit leaves _wallUnits before UpdateByWallUnit runs, since that method branches on
        /// whether the unit still has a parent.
        /// </summary>
        public void RemoveWallUnit(IWallUnit wallUnit)
        {
            if (wallUnit == null ) return;

            _wallUnits.Remove(wallUnit);
            WallUnit.RemoveOwnWallUnit(wallUnit.FloorLine, wallUnit);
            WallUnit.RemoveDockWallUnit(wallUnit.DockLine, wallUnit);
            this.UpdateByWallUnit(wallUnit, true);
        }

        public IList<IWallUnit> OwnWallUnits { get { return this._readOnlyWallUnits; } }

        /// <summary>
        /// Lazily concatenates every floor line's dock list, so it reflects the lists at
        /// enumeration time.
        /// </summary>
        public IEnumerable<IWallUnit> DockWallUnits
        {
            get
            {
                foreach (IFloorLine fl in this.Floor.FloorLines)
                {
                    IList<IWallUnit> updated = fl.DockWallUnits as IList<IWallUnit>;
                    foreach (IWallUnit wu in updated) yield return wu;
                }
            }
        }

        #endregion

        #region Elevations


        /// <summary>
        /// checkDeck false skips the ownership check. The list is chosen by the deck's ShapeType,
        /// duplicates are ignored, and any other deck type throws before the line activation update
        /// runs.
        /// </summary>
        public override void AddElevation(IElevation elevation, bool checkDeck = true)
        {
            if(checkDeck == true && Shape.GetParentShape(elevation.Deck, ShapeType.Room) != this) 
                throw new ShapeException("elevation's deck do not belong to this room.");

            switch (elevation.Deck.ShapeType)
            {
                case ShapeType.Floor:
                    if (!_floorElevations.Contains(elevation)) _floorElevations.Add(elevation); break;
                case ShapeType.Wall:
                    if (!_wallElevations.Contains(elevation)) _wallElevations.Add(elevation); break;
                case ShapeType.Ceiling:
                    if (!_ceilingElevations.Contains(elevation)) _ceilingElevations.Add(elevation); break;
                default: throw new ShapeException("Invalid elevation deck.");
            }

            ElevationUpdater.UpdateElevationLinesActived(elevation);
        }

        /// <summary>
        /// There is no ownership check here; an unknown deck type throws, and removing an absent
        /// elevation leaves the list as it is.
        /// </summary>
        public override void RemoveElevation(IElevation elevation)
        {
            switch (((IShape)elevation.Deck).ShapeType)
            {
                case ShapeType.Floor: _floorElevations.Remove(elevation); break;
                case ShapeType.Wall: _wallElevations.Remove(elevation); break;
                case ShapeType.Ceiling: _ceilingElevations.Remove(elevation); break;
                default: throw new ShapeException("Invalid elevation deck.");
            }
        }

        public override IList<IElevation> FloorElevations { get { return _floorElevations; } }
        public IList<IElevation> WallElevations { get { return _wallElevations; } }
        public IList<IElevation> CeilingElevations { get { return _ceilingElevations; } }

        /// <summary>
        /// Floor elevations are kept only when their deck is this exact Floor. Wall and ceiling
        /// elevations are kept only when their deck is a wall or ceiling whose parent room is this
        /// one. Update then replaces each list with its survivors.
        /// </summary>
        internal virtual void UpdateElevations()
        {
            List<IElevation> floorES = new List<IElevation>();
            List<IElevation> wallES = new List<IElevation>();
            List<IElevation> ceilingES = new List<IElevation>();

            foreach (IElevation ele in _floorElevations) if (object.ReferenceEquals(ele.Deck, this.Floor)) floorES.Add(ele);
            foreach (IElevation ele in _wallElevations) if (ele.Deck != null && ele.Deck is IWall && Shape.GetParentShape<IRoom>(ele.Deck) == this) wallES.Add(ele);
            foreach (IElevation ele in _ceilingElevations) if (ele.Deck != null && ele.Deck is ICeiling && Shape.GetParentShape<IRoom>(ele.Deck) == this) ceilingES.Add(ele);

            _floorElevations.Update(floorES);
            _wallElevations.Update(wallES);
            _ceilingElevations.Update(ceilingES);
        }


        #endregion

        #region Updaters

        /// <summary>
        /// Wall units are reconciled first, then the base update runs. Sections are rebuilt from
        /// the updated floor, elevations are pruned, and the ceiling is updated with the same delay
        /// flag.
        /// </summary>
        public override void OnFloorUpdated(bool delayedUpdate)
        {
            this.UpdateOwnWallUnit();

            base.OnFloorUpdated(delayedUpdate);

            this.UpdateWallSection();

            this.UpdateElevations();

            this.UpdateCeiling(delayedUpdate);
        }

        /// <summary>
        /// After the base handles the wall, the factory's updater runs over all wall elevations for
        /// that wall.
        /// </summary>
        public override void OnWallUpdated(IWall wall, bool delayedUpdate)
        {
            base.OnWallUpdated(wall, delayedUpdate);

            ElevationUpdater wu = Shape.Factory.CreateElevationUpdater(wall, this.WallElevations, delayedUpdate);
            wu.Update();
        }

        /// <summary>
        /// Mirrors OnWallUpdated for the ceiling, using the ceiling elevations; there is no base
        /// call here.
        /// </summary>
        public virtual void OnCeilingUpdated(ICeiling ceiling, bool delayedUpdate)
        {
            ElevationUpdater wu = Shape.Factory.CreateElevationUpdater(ceiling, this.CeilingElevations, delayedUpdate);
            wu.Update();
        }

        #endregion

    }
}
