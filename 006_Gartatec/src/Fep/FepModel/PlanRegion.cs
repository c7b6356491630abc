/*
 * Models a floor-plan region, an outer frame polygon with hole polygons, that carries one area
 * assignment of a product and derives the layout that product needs. For roll products it keeps a
 * seam tree, flat seam and cut lists built from that tree, first-cut flags and stagger settings.
 * For tile patterns it keeps a pattern origin and a layout direction, and maps plan points to tile
 * lattice indices. Persisted values are held in ShapeValueSt wrappers and written through paired
 * setter methods. Geometry edits (offset, rotate, transform, reverse) also move the dependent
 * seams, cuts, pattern position and direction, or rebuild them. XML load and save cover every
 * field.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Xml;
using System.Xml.Serialization;

using System.ComponentModel;
using System.Runtime.CompilerServices;

using Gartatec.GeometryLib;
using Gartatec.Xmlable;
using Gartatec.Fep.Model;
using Gartatec.Fep.Model.Shapes;
using Gartatec.Revertible;
using Gartatec.Production;

namespace Gartatec.Fep.FepModel
{
    [Xmlable("PlanRegion", IsUnique = true)]
    class PlanRegion : ShapeRegion2dObj, IPlanRegion, INotifyPropertyChanged, IAreaShape, IDelayUpdate,ITrackableShape
    {
        /// <summary>
        /// Builds an empty region whose frame polygon has no lines yet.
        /// </summary>
        public PlanRegion()
        {
            // Init must run before anything else, because the hole list, its converter, the
            // assignment and the seam and cut lists are all created there.
            Init();

            _frame = new PlanPolygon(this);
        }

        /// <summary>
        /// Builds the region from an existing polygon. If that polygon is a Region2dObj, its holes
        /// are copied as well.
        /// </summary>
        public PlanRegion(Polygon2dObj rhs, bool copyLineData)
            : this()
        {
            Init();

            // Replaces the empty frame created by the chained parameterless constructor with a
            // copy of rhs, owned by this region.
            _frame = new PlanPolygon(this, rhs, copyLineData);

            Region2dObj r = rhs as Region2dObj;
            if (r != null)
            {
                for (int i = 0; i < r.HoleCount; i++)
                {
                    PlanPolygon h = new PlanPolygon(this, r.GetHole(i), copyLineData);
                    _holes.Add(h);
                }
            }

            // The pattern origin starts at the first frame vertex. An empty source polygon leaves
            // it at its default value.
            if (_frame.Lines.Count > 0)
                SetPatternPosition(_frame.Lines[0].From);
        }

        /// <summary>
        /// Creates the containers that hold child data. Each is given this region as owner, and the
        /// single assignment is of type Area.
        /// </summary>
        private void Init()
        {
            _holes = new ShapeDataList<PlanPolygon>(this);
            // Exposes _holes to the base class as a list of Polygon2dObj without building a second
            // list; the Holes override returns it.
            _polygon2dObjHoles = new ListConverter<Polygon2dObj, PlanPolygon>(_holes, false);

            _assignment = new Assignment(Production.AssignType.Area, this);

            _seams = new ShapeChildrenList<ISeam>(this);
            _cuts = new ShapeChildrenList<ICut>(this);
        }

        #region Fields

        /// <summary>
        /// Outer boundary. The constructors and FromXml replace it, and Clear empties it in place.
        /// </summary>
        private PlanPolygon _frame;
        private ShapeDataList<PlanPolygon> _holes;
        private ListConverter<Polygon2dObj, PlanPolygon> _polygon2dObjHoles;

        private IAssignment _assignment;

        /// <summary>
        /// Number of repetitions. It starts at 1, and the Repetition setter never lets it drop
        /// below 1.
        /// </summary>
        private ShapeValueSt<int> _repetition = new ShapeValueSt<int>(1);

        /// <summary>
        /// Root of the seam tree that UpdateCut builds. A null value means no seams or cuts have
        /// been computed.
        /// </summary>
        private ShapeValueSt<ISeamTreeNode> _seamTreeRoot = default(ShapeValueSt<ISeamTreeNode>);
        /// <summary>
        /// Flat lists of the tree's seams and cuts. They are refilled from the tree by
        /// UpdateSeamsCutsBySeamTreeRoot, and otherwise only cleared.
        /// </summary>
        private ShapeChildrenList<ISeam> _seams;
        private ShapeChildrenList<ICut> _cuts;

        private ShapeValueSt<bool> _autoOptimizeSeam = new ShapeValueSt<bool>(true);
        private ShapeValueSt<bool> _isStaggerCut = new ShapeValueSt<bool>(false);
        /// <summary>
        /// Defaults to the default double (0). The IsStaggerCut and LayoutDirection setters reset
        /// it to 0.
        /// </summary>
        private ShapeValueSt<double> _staggerOffset = default(ShapeValueSt<double>);
        private ShapeValueSt<string> _staggerDyeLot = new ShapeValueSt<string>(string.Empty);
        private ShapeValueSt<bool> _staggerUsingDyeLot = new ShapeValueSt<bool>(false);

        private ShapeValueSt<bool> _isDegeneratedSelfCoving = new ShapeValueSt<bool>(false);

        private ShapeValueSt<Angle> _layoutDirection = new ShapeValueSt<Angle>(Angle.Right);
        private ShapeValueSt<bool> _autoLayoutDir = new ShapeValueSt<bool>(true);
        /// <summary>
        /// Pattern origin in plan coordinates. GetTilePosition and
        /// SetPatternPosKeepTileReplacementPos measure tile lattice offsets from this point.
        /// </summary>
        private ShapeValueSt<Point2d> _patternPosition = default(ShapeValueSt<Point2d>);

        private IShape _parent;

        private bool _everInModel = false;

        /// <summary>
        /// Side preference passed to SeamTree.Update. ResetCutAndUpdate sets it; null leaves the
        /// choice to SeamTree.
        /// </summary>
        private bool? _cutFromLeft = null;

        #endregion

        #region Shape value setters

        /// <summary>
        /// Every persisted value has the same four setters. The plain overload passes
        /// logOwnerWarning as true. The second calls ShapeValueSt.SetValue, and the Lazy one calls
        /// SetLazyValue. Both pass this region as owner and the private _ValueInner delegate, which
        /// writes the raw value. The sections below repeat this pattern for each field.
        /// </summary>
        protected void SetRepetition(int value) { SetRepetition(value, true); }
        protected void SetRepetition(int value, bool logOwnerWarning)
        {
            // The inner delegate is handed to the wrapper rather than called here, so the wrapper
            // decides when the raw write happens.
            _repetition.SetValue(this, new SetShapeValue<int>(SetRepetition_ValueInner), value, logOwnerWarning);
        }
        protected void SetRepetitionLazy(int value, bool logOwnerWarning)
        {
            _repetition.SetLazyValue(this, new SetShapeValue<int>(SetRepetition_ValueInner), value, logOwnerWarning);
        }
        private void SetRepetition_ValueInner(int value) { _repetition.SetValueInner(value); }

        protected void SetSeamTreeRoot(ISeamTreeNode value) { SetSeamTreeRoot(value, true); }
        protected void SetSeamTreeRoot(ISeamTreeNode value, bool logOwnerWarning)
        {
            _seamTreeRoot.SetValue(this, new SetShapeValue<ISeamTreeNode>(SetSeamTreeRoot_ValueInner), value, logOwnerWarning);
        }
        protected void SetSeamTreeRootLazy(ISeamTreeNode value, bool logOwnerWarning)
        {
            _seamTreeRoot.SetLazyValue(this, new SetShapeValue<ISeamTreeNode>(SetSeamTreeRoot_ValueInner), value, logOwnerWarning);
        }
        private void SetSeamTreeRoot_ValueInner(ISeamTreeNode value) { _seamTreeRoot.SetValueInner(value); }

        protected void SetAutoOptimizeSeam(bool value) { SetAutoOptimizeSeam(value, true); }
        protected void SetAutoOptimizeSeam(bool value, bool logOwnerWarning)
        {
            _autoOptimizeSeam.SetValue(this, new SetShapeValue<bool>(SetAutoOptimizeSeam_ValueInner), value, logOwnerWarning);
        }
        protected void SetAutoOptimizeSeamLazy(bool value, bool logOwnerWarning)
        {
            _autoOptimizeSeam.SetLazyValue(this, new SetShapeValue<bool>(SetAutoOptimizeSeam_ValueInner), value, logOwnerWarning);
        }
        private void SetAutoOptimizeSeam_ValueInner(bool value) { _autoOptimizeSeam.SetValueInner(value); }

        protected void SetIsStaggerCut(bool value) { SetIsStaggerCut(value, true); }
        protected void SetIsStaggerCut(bool value, bool logOwnerWarning)
        {
            _isStaggerCut.SetValue(this, new SetShapeValue<bool>(SetIsStaggerCut_ValueInner), value, logOwnerWarning);
        }
        protected void SetIsStaggerCutLazy(bool value, bool logOwnerWarning)
        {
            _isStaggerCut.SetLazyValue(this, new SetShapeValue<bool>(SetIsStaggerCut_ValueInner), value, logOwnerWarning);
        }
        private void SetIsStaggerCut_ValueInner(bool value) { _isStaggerCut.SetValueInner(value); }

        protected void SetStaggerOffset(double value) { SetStaggerOffset(value, true); }
        protected void SetStaggerOffset(double value, bool logOwnerWarning)
        {
            _staggerOffset.SetValue(this, new SetShapeValue<double>(SetStaggerOffset_ValueInner), value, logOwnerWarning);
        }
        protected void SetStaggerOffsetLazy(double value, bool logOwnerWarning)
        {
            _staggerOffset.SetLazyValue(this, new SetShapeValue<double>(SetStaggerOffset_ValueInner), value, logOwnerWarning);
        }
        private void SetStaggerOffset_ValueInner(double value) { _staggerOffset.SetValueInner(value); }

        protected void SetStaggerDyeLot(string value) { SetStaggerDyeLot(value, true); }
        protected void SetStaggerDyeLot(string value, bool logOwnerWarning)
        {
            _staggerDyeLot.SetValue(this, new SetShapeValue<string>(SetStaggerDyeLot_ValueInner), value, logOwnerWarning);
        }
        protected void SetStaggerDyeLotLazy(string value, bool logOwnerWarning)
        {
            _staggerDyeLot.SetLazyValue(this, new SetShapeValue<string>(SetStaggerDyeLot_ValueInner), value, logOwnerWarning);
        }
        private void SetStaggerDyeLot_ValueInner(string value) { _staggerDyeLot.SetValueInner(value); }

        protected void SetStaggerUsingDyeLot(bool value) { SetStaggerUsingDyeLot(value, true); }
        protected void SetStaggerUsingDyeLot(bool value, bool logOwnerWarning)
        {
            _staggerUsingDyeLot.SetValue(this, new SetShapeValue<bool>(SetStaggerUsingDyeLot_ValueInner), value, logOwnerWarning);
        }
        protected void SetStaggerUsingDyeLotLazy(bool value, bool logOwnerWarning)
        {
            _staggerUsingDyeLot.SetLazyValue(this, new SetShapeValue<bool>(SetStaggerUsingDyeLot_ValueInner), value, logOwnerWarning);
        }
        private void SetStaggerUsingDyeLot_ValueInner(bool value) { _staggerUsingDyeLot.SetValueInner(value); }

        protected void SetIsDegeneratedSelfCoving(bool value) { SetIsDegeneratedSelfCoving(value, true); }
        protected void SetIsDegeneratedSelfCoving(bool value, bool logOwnerWarning)
        {
            _isDegeneratedSelfCoving.SetValue(this, new SetShapeValue<bool>(SetIsDegeneratedSelfCoving_ValueInner), value, logOwnerWarning);
        }
        protected void SetIsDegeneratedSelfCovingLazy(bool value, bool logOwnerWarning)
        {
            _isDegeneratedSelfCoving.SetLazyValue(this, new SetShapeValue<bool>(SetIsDegeneratedSelfCoving_ValueInner), value, logOwnerWarning);
        }
        private void SetIsDegeneratedSelfCoving_ValueInner(bool value) { _isDegeneratedSelfCoving.SetValueInner(value); }

        protected void SetLayoutDirection(Angle value) { SetLayoutDirection(value, true); }
        protected void SetLayoutDirection(Angle value, bool logOwnerWarning)
        {
            _layoutDirection.SetValue(this, new SetShapeValue<Angle>(SetLayoutDirection_ValueInner), value, logOwnerWarning);
        }
        protected void SetLayoutDirectionLazy(Angle value, bool logOwnerWarning)
        {
            _layoutDirection.SetLazyValue(this, new SetShapeValue<Angle>(SetLayoutDirection_ValueInner), value, logOwnerWarning);
        }
        private void SetLayoutDirection_ValueInner(Angle value) { _layoutDirection.SetValueInner(value); }

        protected void SetAutoLayoutDir(bool value) { SetAutoLayoutDir(value, true); }
        protected void SetAutoLayoutDir(bool value, bool logOwnerWarning)
        {
            _autoLayoutDir.SetValue(this, new SetShapeValue<bool>(SetAutoLayoutDir_ValueInner), value, logOwnerWarning);
        }
        protected void SetAutoLayoutDirLazy(bool value, bool logOwnerWarning)
        {
            _autoLayoutDir.SetLazyValue(this, new SetShapeValue<bool>(SetAutoLayoutDir_ValueInner), value, logOwnerWarning);
        }
        private void SetAutoLayoutDir_ValueInner(bool value) { _autoLayoutDir.SetValueInner(value); }

        protected void SetPatternPosition(Point2d value) { SetPatternPosition(value, true); }
        protected void SetPatternPosition(Point2d value, bool logOwnerWarning)
        {
            _patternPosition.SetValue(this, new SetShapeValue<Point2d>(SetPatternPosition_ValueInner), value, logOwnerWarning);
        }
        protected void SetPatternPositionLazy(Point2d value, bool logOwnerWarning)
        {
            _patternPosition.SetLazyValue(this, new SetShapeValue<Point2d>(SetPatternPosition_ValueInner), value, logOwnerWarning);
        }
        private void SetPatternPosition_ValueInner(Point2d value) { _patternPosition.SetValueInner(value); }

        #endregion

        #region ShapeRegion2dObj

        public string ShapeId { get; set; }

        /// <summary>
        /// Obj attribute
        /// </summary>
        public override Polygon2dObj Frame { get { return _frame; } }
        /// <summary>
        /// Obj attribute
        /// </summary>
        protected override IList<Polygon2dObj> Holes { get { return _polygon2dObjHoles; } }

        /// <summary>
        /// Empties the frame and removes every hole. Seams, cuts and the assignment are kept.
        /// </summary>
        public override void Clear()
        {
            _frame.Clear();
            _holes.Clear();
        }
        /// <summary>
        /// Only the frame's lines are listed here. Hole lines are reached through Holes, and
        /// PlanLines walks both.
        /// </summary>
        public override IList<Line2dObj> Lines { get { return _frame.Lines; } }
        public override Poly2dInfo PolyInfo
        {
            get
            {
                return new Region2dObjInfo(this);
            }
        }

        /// <summary>
        /// Copies hole into a new PlanPolygon owned by this region. The model, if there is one, is
        /// told before and after the change, so listeners see a complete edit.
        /// </summary>
        public override void AddHole(Polygon2dObj hole, bool checkClockwise)
        {
            IModel model = ModelShape.Model;
            if (model != null) model.OnShapeChanging(ModelShape);

            PlanPolygon p = new PlanPolygon(this, hole, false);
            // When checkClockwise is set, the hole is made clockwise before it is stored.
            if (checkClockwise) p.MakeClockwise();
            _holes.Add(p);

            if (model != null) model.OnShapeChanged(ModelShape);
        }
        /// <summary>
        /// Unlike AddHole, this adopts the caller's PlanPolygon itself: it re-parents the polygon
        /// to this region instead of copying it.
        /// </summary>
        public void AddPlanHole(PlanPolygon hole, bool checkClockwise)
        {
            IModel model = ModelShape.Model;
            if (model != null) model.OnShapeChanging(ModelShape);

            hole.PlanRegion = this;
            if (checkClockwise) hole.MakeClockwise();
            _holes.Add(hole);

            if (model != null) model.OnShapeChanged(ModelShape);
        }

        #endregion

        #region ISurfaceShape Members

        public override IShape ModelShape { get { return this; } }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Reads the handler into a local first, so a subscriber removed between the null check and
        /// the call cannot cause a null invocation.
        /// </summary>
        protected void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler pc = PropertyChanged;
            if (pc != null) pc(this, new PropertyChangedEventArgs(name));
        }

        #endregion

        #region IShape Members

        public virtual ShapeType ShapeType { get { return ShapeType.Extended; } }
        public GeoType GeoType { get { return GeoType.Area; } }
        /// <summary>
        /// Visits the region, then its hole lines, frame lines, cuts and seams, in that order. A
        /// true result from any visit stops the walk and is returned. False from Skip means the
        /// region was skipped.
        /// </summary>
        public virtual bool Traverse(IShapeEnumerator se)
        {
            if (se.Skip(this)) return false;

            se.OnEnter(this, typeof(IPlanRegion));
            try
            {
                // If the enumerator reports it handled the region itself, its children are not
                // visited.
                if (se.EnumrateShape(this)) return true;

                // SkipLines suppresses only the hole and frame lines. Cuts and seams are still
                // visited.
                if (!se.SkipLines)
                {
                    for (int i = 0; i < _holes.Count; i++)
                    {
                        if (Gartatec.Fep.Model.Shape.TraverseShapes(_holes[i].PlanLines, se))
                            return true;
                    }

                    if (Gartatec.Fep.Model.Shape.TraverseShapes(_frame.PlanLines, se))
                        return true;
                }

                if (Gartatec.Fep.Model.Shape.TraverseShapes(_cuts, se))
                    return true;

                if (Gartatec.Fep.Model.Shape.TraverseShapes(_seams, se))
                    return true;
            }
            finally
            {
                // OnLeave runs in finally, so it pairs with OnEnter even when the walk returns
                // early or throws.
                se.OnLeave(this, typeof(IPlanRegion));
            }
            return false;
        }

        public IShape Parent
        {
            get { return Shape.GetParent(ref _parent); }
            set { Shape.SetParent(this, ref _parent, value); }
        }
        public IModel Model { get { return Shape.GetModel(this); } }

        public bool EverInModel { get { return _everInModel; } set { _everInModel = value; } }

        #endregion

        #region IXmlable Members

        /// <summary>
        /// Restores every field from xmlEle. A missing attribute falls back to the same default the
        /// field is created with. layoutDir and patternPos fall back to the current values.
        /// </summary>
        public virtual void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            ShapeId = XmlToolkit.GetAttribute(xmlEle, "shapeId");

            // The frame is replaced by the deserialized object. If the child is missing or is not
            // a PlanPolygon, the cast yields null.
            _frame = XmlToolkit.FromChildElement(xmlEle, cnt, "frame") as PlanPolygon;
            XmlToolkit.FromChildElement(xmlEle, cnt, "holes", _holes);

            // atts

            SetRepetition(xmlEle.GetInt32Attribute("repetition", 1));

            // A missing or foreign assignment element is replaced by a fresh Area assignment, so
            // _assignment is non-null after loading.
            _assignment = XmlToolkit.FromChildElement(xmlEle, cnt, "assignment") as Assignment;
            if (_assignment == null)
                _assignment = new Assignment(Production.AssignType.Area, this);

            XmlToolkit.FromChildElement(xmlEle, cnt, "seams", _seams);
            XmlToolkit.FromChildElement(xmlEle, cnt, "cuts", _cuts);
            SetSeamTreeRoot(XmlToolkit.FromChildElement(xmlEle, cnt, "seamTreeRoot") as ISeamTreeNode);


            SetAutoOptimizeSeam(xmlEle.GetBoolAttribute("autoOptimizeSeam", true));
            SetIsStaggerCut(xmlEle.GetBoolAttribute("isStaggerCut", false));
            SetStaggerOffset(xmlEle.GetDoubleAttribute("staggerOffset", 0));
            // An absent attribute restores null rather than an empty string. ToXml writes the
            // attribute only for a non-null value, so null and empty both survive a round trip.
            SetStaggerDyeLot(xmlEle.HasAttribute("staggerDyeLot") ? XmlToolkit.GetAttribute(xmlEle, "staggerDyeLot") : null);
            SetStaggerUsingDyeLot(xmlEle.GetBoolAttribute("staggerUsingDyeLot", false));

            SetIsDegeneratedSelfCoving(xmlEle.GetBoolAttribute("isDegeneratedSelfCoving", false));

            SetLayoutDirection(xmlEle.GetAngleAttribute("layoutDir", _layoutDirection.Value));
            SetAutoLayoutDir(xmlEle.GetBoolAttribute("autoLayoutDir", true));
            SetPatternPosition(xmlEle.GetPoint2dAttribute("patternPos", _patternPosition.Value));

            // A null property name in PropertyChangedEventArgs tells listeners that all properties
            // may have changed.
            OnPropertyChanged(null);
        }
        /// <summary>
        /// Writes the same names FromXml reads. The assignment element is written only when the
        /// assignment is not empty. A missing element makes FromXml create a fresh one.
        /// </summary>
        public virtual void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            XmlToolkit.SetAttribute(xmlEle, "shapeId", ShapeId);
            
            XmlToolkit.ToChildElement(xmlEle, cnt, "frame", _frame);
            XmlToolkit.ToChildElement(xmlEle, cnt, "holes", _holes);

            // atts
            xmlEle.SetAttribute("repetition", _repetition.Value, 1);

            if (!_assignment.IsEmpty)
                XmlToolkit.ToChildElement(xmlEle, cnt, "assignment", _assignment);

            XmlToolkit.ToChildElement(xmlEle, cnt, "seams", _seams);
            XmlToolkit.ToChildElement(xmlEle, cnt, "cuts", _cuts);
            // The seam tree root is cast to IXmlable and passed to the lazy child writer.
            XmlToolkit.ToChildElementLazy(xmlEle, cnt, "seamTreeRoot", (IXmlable)_seamTreeRoot.Value);

            xmlEle.SetAttribute("autoOptimizeSeam", _autoOptimizeSeam.Value, true);
            xmlEle.SetAttribute("isStaggerCut", _isStaggerCut.Value, false);
            xmlEle.SetAttribute("staggerOffset", _staggerOffset.Value, 0.0);
            if (_staggerDyeLot.Value != null)
                XmlToolkit.SetAttribute(xmlEle, "staggerDyeLot", _staggerDyeLot.Value);
            xmlEle.SetAttribute("staggerUsingDyeLot", _staggerUsingDyeLot.Value, false);

            xmlEle.SetAttribute("isDegeneratedSelfCoving", _isDegeneratedSelfCoving.Value, false);

            xmlEle.SetAttribute("layoutDir", _layoutDirection.Value);
            xmlEle.SetAttribute("autoLayoutDir", _autoLayoutDir.Value, true);
            xmlEle.SetAttribute("patternPos", _patternPosition.Value);
        }

        #endregion

        #region IPlanRegion Members

        public PlanPolygon PlanFrame { get { return _frame; } }
        public IEnumerable<PlanPolygon> PlanHoles { get { return _holes; } }

        /// <summary>
        /// Values below 1 are raised to 1 (0 or -3 both become 1). Setting the stored value again
        /// changes nothing. A real change marks the assignment's usage dirty.
        /// </summary>
        public int Repetition
        {
            get { return _repetition.Value; }
            set
            {
                value = Math.Max(1, value);
                if (value == _repetition.Value) return;

                SetRepetition(value);
                _assignment.NotifyUsageDirty(false);
            }
        }

        /// <summary>
        /// The region has exactly one assignment, so the sequence always yields _assignment once.
        /// </summary>
        public IEnumerable<IAssignment> Assignments
        {
            get
            {
                yield return _assignment;
            }
        }
        /// <summary>
        /// Only AssignType.Area maps to the assignment. Any other type returns null.
        /// </summary>
        public IAssignment GetAssignment(Production.AssignType at)
        {
            switch (at)
            {
                case Gartatec.Production.AssignType.Area: return _assignment;
            }
            return null;
        }

        /// <summary>
        /// Always null: this region gives no position for an assignment count.
        /// </summary>
        public Point2d? CountAssignmentPos
        {
            get
            {
                return null;
            }
        }

        public bool HasProduct
        {
            get { return !_assignment.IsEmpty; }
        }

        /// <summary>
        /// Reacts to a change in the assignment's first product. It does nothing unless the change
        /// is a surface change on this region's own assignment and the first product actually
        /// differs.
        /// </summary>
        public virtual void OnAssignmentChanged(IAssignment ag, IProduct oldFirst, bool surface)
        {
            if (!surface || ag != _assignment || oldFirst == ag.FirstProduct) return;

            // Tile replacement is revalidated before deciding whether the cut layout must be
            // rebuilt.
            UpdateTileReplacement();

            IProduct p = ag.FirstProduct;
            // When both the old and new products exist, have the same product type and do not
            // affect estimation, the current cuts and tile cut data are kept.
            if (oldFirst != null && p != null)
            {
                if ((oldFirst.GetAffect(p) & ProductChangeAffect.Estimation) == 0
                    && oldFirst.ProdTypeExt?.ProdType == p.ProdTypeExt?.ProdType)
                    return;
            }

            // Otherwise the seams and cuts are discarded and a delayed rebuild is requested, and
            // the tile cut data is cleared.
            ResetCutAndUpdate(null, true);

            ResetTileCut();
        }

        public IAssignment AreaAssignment { get { return _assignment; } }

        #endregion

        /// <summary>
        /// Yields the frame's lines first, then each hole's lines in list order.
        /// </summary>
        public IEnumerable<IPlanLine> PlanLines
        {
            get
            {
                foreach (IPlanLine l in _frame.PlanLines) yield return l;
                foreach (PlanPolygon h in _holes)
                {
                    foreach (IPlanLine l in h.PlanLines) yield return l;
                }
            }
        }
        public Polygon2dObj GeoRegion { get { return this; } }

        #region IDelayUpdate Members

        public bool Delayed
        {
            get;
            set;
        }

        /// <summary>
        /// Passes UpdateInner to Shape.UpdateDelayShape along with the delay flag.
        /// </summary>
        public void Update(bool delay) { Shape.UpdateDelayShape(this, delay, UpdateInner); }

        #endregion

        #region Computation

        /// <summary>
        /// Rebuilds the seam layout. Products that need no seam (not a roll product) get an empty
        /// tree, no seams and no cuts. Otherwise SeamTree.Update builds a new tree from the region
        /// shape, the previous root, _cutFromLeft, the optional dye lot and the layout settings.
        /// The flat lists and first-cut flags are then derived from that tree.
        /// </summary>
        protected void UpdateCut(string dyelot, LayoutSetting ls)
        {
            if (!NeedSeam)
            {
                SetSeamTreeRoot(null);
                _seams.Clear();
                _cuts.Clear();
            }
            else
            {
                // The previous root is passed only when it is an ISeam. Any other node type
                // becomes null.
                ISeamTreeNode treeRoot = SeamTree.Update(this, GeoRegion, _seamTreeRoot.Value as ISeam, _cutFromLeft, true, dyelot, ls);
                SetSeamTreeRoot(treeRoot);
                UpdateSeamsCutsBySeamTreeRoot();

                AutoSetFirstCut();
            }
        }

        /// <summary>
        /// Marks which cut is the first cut. This only applies to a roll product with a pattern and
        /// a FirstCutOption other than None; otherwise every flag is cleared. Passing firstCut pins
        /// the caller's choice. Returns whether any IsFirstCut flag changed.
        /// </summary>
        public bool AutoSetFirstCut(ICut firstCut = null)
        {
            IRollProduct rollProd = SurfaceProduct as IRollProduct;
            if (rollProd == null || !rollProd.HasPattern)
            {
                return ClearFirstCut();
            }

            FirstCutOption? fco = FepShape.GetFirstCutOption(this);
            if (fco == null || fco.Value == FirstCutOption.None)
            {
                return ClearFirstCut();
            }

            if (fco == FirstCutOption.Alternating)
            {
                return SetFirstCutAlternating(firstCut);
            }
            else
            {
                return SetFirstCutSingle(firstCut);
            }
        }

        /// <summary>
        /// Clears every first-cut flag. Returns true only if at least one cut had been marked.
        /// </summary>
        private bool ClearFirstCut()
        {
            bool changed = false;
            foreach (ICut cut in _cuts)
            {
                if (cut.IsFirstCut) changed = true;
                cut.IsFirstCut = false;
            }
            return changed;
        }

        /// <summary>
        /// Splits the cuts into two alternating groups and marks one whole group as first cuts. It
        /// falls back to single-cut marking when: there are fewer than two cuts, any seam is not
        /// automatic, some cut touches no seam, or the cuts cannot be split into two groups that
        /// together cover every cut.
        /// </summary>
        private bool SetFirstCutAlternating(ICut firstCut)
        {
            if (_cuts.Count < 2 || _seams.Any(s => !s.IsAutoSeam))
            {
                return SetFirstCutSingle(firstCut);
            }

            Dictionary<ICut, HashSet<ISeam>> connection = new Dictionary<ICut, HashSet<ISeam>>();
            if (!GetConnection(connection))
            {
                return SetFirstCutSingle(firstCut);
            }

            HashSet<ICut> group1 = new HashSet<ICut>();
            HashSet<ICut> group2 = new HashSet<ICut>();

            if (!SeperateGroups(connection, group1, group2))
            {
                return SetFirstCutSingle(firstCut);
            }

            HashSet<ICut> selected;
            if (firstCut == null)
            {
                // With no caller choice, the group with the larger total signed area is selected.
                // A tie in geometric tolerance picks group1.
                double g1Area = group1.Sum(c => c.GeoRegion.SignedArea);
                double g2Area = group2.Sum(c => c.GeoRegion.SignedArea);
                selected = g1Area.AreGeoGreaterOrEqual(g2Area) ? group1 : group2;
            }
            else
            {
                // A caller's cut selects the group containing it, and that disables automatic seam
                // optimization so the choice is kept.
                selected = group2.Contains(firstCut) ? group2 : group1;
                AutoOptimizeSeam = false;
            }

            bool changed = false;
            foreach (ICut cut in _cuts)
            {
                bool is1st = selected.Contains(cut);
                if (cut.IsFirstCut != is1st) changed = true;
                cut.IsFirstCut = is1st;
            }

            return changed;
        }

        /// <summary>
        /// For each cut, walks up its chain of ancestor seams and records every seam whose lines
        /// intersect the cut's boundary with a collided crossing. Returns true only when every cut
        /// in _cuts touches at least one seam.
        /// </summary>
        private bool GetConnection(Dictionary<ICut, HashSet<ISeam>> connection)
        {
            foreach (ICut cut in Cuts)
            {
                ISeam seam = cut.ParentSeam;
                while (seam != null)
                {
                    List<Line2dObj> l1 = new List<Line2dObj>();
                    // r1 is the bounding rectangle of all the seam's lines. The first line sets it
                    // and later lines expand it. The intersection routine receives it together
                    // with the cut's bounding rectangle.
                    Rect2d r1 = new Rect2d();
                    bool f1 = false;
                    foreach (ISeamLine l in seam.Lines)
                    {
                        l1.Add(l.GeoLine);
                        if (f1) r1.ExpandToInclude(l.GeoLine.BoundingRect);
                        else r1 = l.GeoLine.BoundingRect;
                        f1 = true;
                    }

                    List<Intersection2d> intersections = new List<Intersection2d>();
                    GeoApiLineSet.GetIntersectionsWithLineSet(l1, cut.GeoRegion.Lines, intersections, r1, cut.GeoRegion.BoundingRect, LinePart.InLine, LinePart.InLine, true, false, false, true);
                    if (intersections.Any(i => i.cross.IsCollided))
                    {
                        HashSet<ISeam> seams;
                        if (!connection.TryGetValue(cut, out seams))
                        {
                            seams = new HashSet<ISeam>();
                            connection[cut] = seams;
                        }
                        seams.Add(seam);
                    }
                    seam = seam.ParentSeam;
                }
            }
            return connection.Count == _cuts.Count;
        }

        /// <summary>
        /// Performs a breadth-first walk from the first cut, using shared seams as links. Each wave
        /// of newly reached cuts goes to the group opposite the previous wave. For a chain A-B-C, A
        /// goes to group1, B to group2 and C to group1. Succeeds only if both groups are non-empty
        /// and every cut was reached.
        /// </summary>
        private bool SeperateGroups(Dictionary<ICut, HashSet<ISeam>> connection, HashSet<ICut> group1, HashSet<ICut> group2)
        {
            HashSet<ICut> fringe = new HashSet<ICut>();
            fringe.Add(_cuts[0]);

            bool parity = true;
            while (fringe.Count > 0)
            {
                HashSet<ICut> group = parity ? group1 : group2;
                group.UnionWith(fringe);
                parity = !parity;

                fringe = GetNewNeighbors(fringe, group1, group2, connection);
            }

            return group1.Count != 0 && group2.Count != 0 && group1.Count + group2.Count == _cuts.Count;
        }

        /// <summary>
        /// Returns the cuts that are not in either group and share a seam with any cut in set. Each
        /// candidate is added once, even if several cuts in set reach it.
        /// </summary>
        private HashSet<ICut> GetNewNeighbors(HashSet<ICut> set, HashSet<ICut> group1, HashSet<ICut> group2, Dictionary<ICut, HashSet<ISeam>> conn)
        {
            HashSet<ICut> ret = new HashSet<ICut>();
            foreach (ICut c1 in set)
            {
                foreach (ICut c2 in _cuts)
                {
                    if (c1 == c2) continue;

                    if (group1.Contains(c2) || group2.Contains(c2) || ret.Contains(c2))
                        continue;

                    if (IsConnected(c1, c2, conn)) ret.Add(c2);
                }
            }
            return ret;
        }

        /// <summary>
        /// Two cuts are connected when their recorded seam sets overlap. A null argument or a cut
        /// with no entry gives false.
        /// </summary>
        private bool IsConnected(ICut lhs, ICut rhs, Dictionary<ICut, HashSet<ISeam>> conn)
        {
            if (lhs == null || rhs == null || conn == null) return false;
            HashSet<ISeam> lf, rf;
            conn.TryGetValue(lhs, out lf);
            conn.TryGetValue(rhs, out rf);
            if (lf == null || rf == null) return false;
            return lf.Overlaps(rf);
        }

        /// <summary>
        /// Marks exactly the chosen cut as first cut. With no caller choice, a single cut is chosen
        /// directly. Among several cuts, the one with the greatest signed area is chosen, compared
        /// by AreGeoGreater with 1 as the extra argument against a running maximum that starts at
        /// 0. If no area passes, firstCut stays null and all flags are cleared.
        /// </summary>
        private bool SetFirstCutSingle(ICut firstCut)
        {
            if (firstCut == null)
            {
                if (_cuts.Count == 1)
                {
                    firstCut = _cuts[0];
                }
                else
                {
                    double maxArea = 0;
                    foreach (ICut c in Cuts)
                    {
                        double a = c.GeoRegion.SignedArea;
                        if (a.AreGeoGreater(maxArea, 1))
                        {
                            maxArea = a;
                            firstCut = c;
                        }
                    }
                }
            }
            else
            {
                // A caller's choice disables automatic seam optimization, so the manual first cut
                // is not overwritten.
                AutoOptimizeSeam = false;
            }

            bool changed = false;
            foreach (ICut cut in _cuts)
            {
                bool is1st = cut == firstCut;
                if (cut.IsFirstCut != is1st) changed = true;
                cut.IsFirstCut = is1st;
            }

            return changed;
        }

        protected void UpdateTileReplacement()
        {
            IAssignment ag = AreaAssignment;
            ag.ValidateTileReplacement();
        }

        /// <summary>
        /// Clears the assignment's tile cut data. With no model or no modify command it clears
        /// directly. Otherwise it clears inside a wrapped command and registers an undo/redo pair
        /// with that command; both actions clear the data.
        /// </summary>
        protected void ClearTileCutDataCmd()
        {
            IModel model = Model;
            Command cmd = model == null ? null : model.ModifyCommand;

            IAssignment ag = AreaAssignment;

            if (cmd == null)
            {
                ag.ClearTileCutData();
                return;
            }

            using (var wrapper = model.CommandMgr.WrapCommand())
            {
                cmd.AddChange(() =>
                {
                    ag.ClearTileCutData();
                },
                () =>
                {
                    ag.ClearTileCutData();
                });
                ag.ClearTileCutData();
            }
        }

        /// <summary>
        /// Runs the delayed update: rebuild the cuts with no dye lot or layout settings, clear the
        /// tile cut data, then revalidate tile replacement.
        /// </summary>
        protected virtual void UpdateInner(bool delayedUpdate)
        {
            UpdateCut(null, null);
            ClearTileCutDataCmd();
            UpdateTileReplacement();
        }

        #endregion

        #region Assignment

        /// <summary>
        /// The assignment's first product, but only if it is a surface product. Otherwise null.
        /// NeedSeam, NeedDirection and NeedPatternPos all build on this.
        /// </summary>
        public IProduct SurfaceProduct
        {
            get
            {
                IProduct p = _assignment.FirstProduct;
                return (p != null && p.IsSurface) ? p : null;
            }
        }

        public bool NeedSeam
        {
            get { IProduct p = SurfaceProduct; return p is IRollProduct; }
        }
        public bool NeedDirection
        {
            get
            {
                IProduct p = SurfaceProduct;
                if (p == null) return false;

                // True only for a surface product whose type extension is direction sensitive.
                return p.ProdTypeExt.IsDirectionSensitive;
            }
        }
        /// <summary>
        /// A pattern position matters for tile patterns, plank products and roll products with a
        /// pattern. It does not matter for other products or when there is no surface product.
        /// </summary>
        public bool NeedPatternPos
        {
            get
            {
                IProduct p = SurfaceProduct;
                if (p == null) return false;

                if (p is ITilePattern || p is IPlankProduct)
                    return true;

                IRollProduct rp = p as IRollProduct;
                if (rp != null && rp.HasPattern)
                    return true;

                return false;
            }
        }

        public ISeamTreeNode SeamTreeRoot { get { return _seamTreeRoot.Value; } set { SetSeamTreeRoot(value); } }

        public IEnumerable<ISeam> Seams { get { return _seams; } }

        public IEnumerable<ICut> Cuts { get { return _cuts; } }

        /// <summary>
        /// Rebuilds the flat seam and cut lists from the seam tree. A null root yields empty lists.
        /// Both lists are always updated, even if the first one reports a change.
        /// </summary>
        public void UpdateSeamsCutsBySeamTreeRoot()
        {
            List<ISeam> seams = new List<ISeam>();
            List<ICut> cuts = new List<ICut>();

            if (_seamTreeRoot.Value != null)
                SeamTree.GetSeamCuts(_seamTreeRoot.Value, seams, cuts);

            bool changed = false;
            if (_seams.Update(seams)) changed = true;
            if (_cuts.Update(cuts)) changed = true;

            // Stagger heads are recomputed from scratch. The flags are cleared first so cuts that
            // no longer qualify lose them.
            foreach (ICut c in _cuts) c.IsStaggerHead = false;
            if (IsStaggerCut)
            {
                List<ISeamTreeNode> lstTreeNode = new List<ISeamTreeNode>();
                // In an in-order listing of the tree, a cut that directly follows a seam with
                // IsLengthRuleSeam becomes a stagger head. For the listing cut1, seamA, cut2,
                // where seamA is a length-rule seam, only cut2 is marked.
                GetInOrder(SeamTreeRoot, lstTreeNode);
                for (int i = 0; i < lstTreeNode.Count - 1; i++)
                {
                    ISeam stickySeam = lstTreeNode[i] as ISeam;
                    if (stickySeam == null || !stickySeam.IsLengthRuleSeam) continue;

                    ICut cutHead = lstTreeNode[i + 1] as ICut;
                    if (cutHead != null)
                        cutHead.IsStaggerHead = true;
                }
            }

            // Usage is marked dirty only when the seam or cut membership changed. The pattern
            // position is always recomputed.
            if (changed) _assignment.NotifyUsageDirty(SurfaceProduct, false);

            UpdatePatternPositionBySeam();
        }

        /// <summary>
        /// Appends nodes in in-order sequence: left subtree, node, right subtree. A null node adds
        /// nothing.
        /// </summary>
        private static void GetInOrder(ISeamTreeNode root, List<ISeamTreeNode> lst)
        {
            if (root == null) return;
            GetInOrder(root.LeftChild, lst);
            lst.Add(root);
            GetInOrder(root.RightChild, lst);
        }

        /// <summary>
        /// For a roll product with a pattern, anchors the pattern at the seams. The default anchor
        /// is the start of the first seam's first line. If the last seam's first line is a
        /// different line of a different seam type, the crossing of the two lines is used instead,
        /// but only when it lies inside or on the region's bounding rectangle.
        /// </summary>
        private void UpdatePatternPositionBySeam()
        {
            if (_seamTreeRoot.Value == null || _seams.Count == 0) return;

            IRollProduct rollProd = SurfaceProduct as IRollProduct;
            if (rollProd == null || !rollProd.HasPattern) return;

            ISeam sm = _seams[0];
            if (sm == null || sm.Lines.Count == 0) return;

            Line2dObj ln = sm.Lines[0].GeoLine;
            if (ln == null) return;

            ISeam sm2 = _seams[_seams.Count - 1];
            Line2dObj ln2 = null;
            if (sm2 != null && sm2.Lines.Count > 0)
                ln2 = sm2.Lines[0].GeoLine;

            if (ln2 != null && ln2 != ln 
                && sm.SeamType != sm2.SeamType)
            {
                List<CrossPoint2d> crosses = new List<CrossPoint2d>();
                // LinePart.All is passed for both lines.
                ln.Crosses(ln2, crosses, LinePart.All, LinePart.All);

                if (crosses.Count > 0 && BoundingRect.Contains(crosses[0].point) >= 0)
                    PatternPos = crosses[0].point;
                else PatternPos = ln.From;
            }
            else PatternPos = ln.From;
        }

        public bool AutoOptimizeSeam 
        { 
            get { return _autoOptimizeSeam.Value; } 
            set { SetAutoOptimizeSeam(value); } 
        }
        /// <summary>
        /// Changing the flag resets the stagger offset to 0, marks usage dirty and requests a
        /// delayed update. Setting the current value again does nothing.
        /// </summary>
        public bool IsStaggerCut
        {
            get { return _isStaggerCut.Value; }
            set
            {
                if (value == _isStaggerCut.Value) return;

                SetStaggerOffset(0);
                SetIsStaggerCut(value);
                _assignment.NotifyUsageDirty(SurfaceProduct, false);

                Update(true);
            }
        }
        /// <summary>
        /// Negative offsets are raised to 0. A value within geometric tolerance of the current one
        /// is ignored. A real change marks usage dirty and schedules a delayed update.
        /// </summary>
        public double StaggerOffset
        {
            get { return _staggerOffset.Value; }
            set
            {
                value = Math.Max(0, value);
                if (value.AreGeoEqual(_staggerOffset.Value)) return;

                SetStaggerOffset(value);
                _assignment.NotifyUsageDirty(SurfaceProduct, false);

                Update(true);
            }
        }

        /// <summary>
        /// Rebuilds the cuts for staggered layout. A specific dye lot is looked up only when dye
        /// lot mixing is prohibited and the assignment's duplication is 1. In that case cuts are
        /// first built without settings to measure their total length along the layout direction.
        /// That length and the roll's length margin choose the target dye lot. If a lot is found,
        /// the tree is dropped and rebuilt with it.
        /// </summary>
        public void UpdateStaggerCut(LayoutSetting ls)
        {
            long prodDup = FepShape.GetDuplication(AreaAssignment);

            bool needGetDyelot = ls.AllocationInfo.DyeLotMixOption == DyeLotMixOption.Prohibited
                && prodDup == 1;

            if (needGetDyelot)
            {
                UpdateCut(null, null);

                double lenCovered = 0;
                foreach (ICut c in _cuts)
                    lenCovered += c.GeoRegion.Project(LayoutDirection).Length;
                IRollProduct rollProd = SurfaceProduct as IRollProduct;
                string dye = ls.AllocationInfo.GetTargetDyeLot(lenCovered, rollProd.LengthMargin);
                if (dye != null)
                {
                    SeamTreeRoot = null;
                    UpdateCut(dye, ls);
                }
                SetStaggerDyeLot(dye);
                SetStaggerUsingDyeLot(dye != null);
            }
            else
            {
                // Without a dye lot lookup, the stored lot is cleared. The region still counts as
                // using dye lots if any generated seam carries a length-rule dye lot.
                UpdateCut(null, ls);

                SetStaggerDyeLot((string)null);
                bool anySeamDyeLot = false;
                foreach (ISeam s in _seams)
                {
                    if (s.LengthRuleDyeLot != null)
                    {
                        anySeamDyeLot = true;
                        break;
                    }
                }
                SetStaggerUsingDyeLot(anySeamDyeLot);
            }
        }

        public string StaggerDyeLot { get { return _staggerDyeLot.Value; } }
        /// <summary>
        /// True when a region dye lot is stored, or when the stored flag says seams use dye lots.
        /// </summary>
        public bool StaggerUsingDyeLot { get { return StaggerDyeLot != null || _staggerUsingDyeLot.Value; } }

        #region LayoutDirection

        public bool IsDegeneratedSelfCoving
        {
            get { return _isDegeneratedSelfCoving.Value; }
            set
            {
                SetIsDegeneratedSelfCoving(value);
            }
        }

        /// <summary>
        /// Any real direction change also resets the stagger offset to 0. Through the AutoLayoutDir
        /// getter, this re-enables the automatic direction when its flag is set.
        /// </summary>
        public Angle LayoutDirection
        {
            get { return _layoutDirection.Value; }
            set
            {
                if (value == _layoutDirection.Value) return;
                SetLayoutDirection(value);

                SetStaggerOffset(0);
            }
        }
        /// <summary>
        /// Reports true only when the stored flag is set and the stagger offset is 0 within
        /// tolerance. A nonzero offset therefore shows the direction as manual without changing the
        /// stored flag.
        /// </summary>
        public virtual bool AutoLayoutDir 
        { 
            get 
            { 
                return _autoLayoutDir.Value && _staggerOffset.Value.AreGeoEqual(0); 
            } 
            set 
            { 
                SetAutoLayoutDir(value); 
            } 
        }

        /// <summary>
        /// Discards the seam tree, seams and cuts and re-enables automatic seam optimization. It
        /// stores the side preference for the next SeamTree.Update, then schedules or runs the
        /// rebuild, depending on delay.
        /// </summary>
        public void ResetCutAndUpdate(bool? cutFromLeft, bool delay)
        {
            _cutFromLeft = cutFromLeft;

            SetSeamTreeRoot(null);
            SetAutoOptimizeSeam(true);
            _seams.Clear();
            _cuts.Clear();
            Update(delay);
        }
        public void ResetTileCut()
        {
            _assignment.ClearTileCutData();
        }

        /// <summary>
        /// Only acts while AutoOptimizeSeam is on. Each automatic seam is removed from the tree. If
        /// the root itself is automatic, the whole tree is dropped and the loop stops. _seams is
        /// not changed during the loop; the following Update rebuilds it. Returns whether any seam
        /// was removed.
        /// </summary>
        public bool RemoveAutoSeams(bool delayUpdate)
        {
            if (!AutoOptimizeSeam) return false;

            bool seamRemoved = false;
            for (int i = 0; i < _seams.Count; i++)
            {
                ISeam sm = _seams[i];
                if (!sm.IsAutoSeam) continue;

                seamRemoved = true;

                if (sm == SeamTreeRoot)
                {
                    SeamTreeRoot = null;
                    break;
                }

                SeamTree.RemoveFromTree(sm);
            }
            if (seamRemoved) Update(delayUpdate);

            return seamRemoved;
        }

        #endregion

        #region PatternPos

        public Point2d PatternPos
        {
            get { return _patternPosition.Value; }
            protected set { SetPatternPosition(value); }
        }

        #endregion

        /// <summary>
        /// Returns the point that is equivalent to patternPos on the product's pattern lattice and
        /// nearest the center of the region's bounding rectangle. The offset to the center is
        /// expressed along the rotated lattice directions. Each component is rounded to a whole
        /// multiple of its repeat length and then mapped back to the plan. With a repeat length of
        /// 10 and a component of 23, the shift is 20. Without lattice vectors, patternPos is
        /// returned unchanged.
        /// </summary>
        public Point2d GetEquivalentPatternPos(Point2d patternPos)
        {
            Vector2d vt1, vt2;
            if (!GetPatternVector(out vt1, out vt2))
                return patternPos;

            Angle angle = LayoutDirection;
            vt1.Rotate(angle);
            vt2.Rotate(angle);

            Angle angle1 = vt1.Angle;
            Angle angle2 = vt2.Angle;

            Point2d posCenter = GeoRegion.BoundingRect.Center;
            Vector2d vtDiff = posCenter - patternPos;

            // The columns of this matrix are unit vectors along the two lattice directions, so its
            // inverse gives coordinates measured along those directions.
            Matrix2d mt = new Matrix2d(angle1.Cos, angle1.Sin, angle2.Cos, angle2.Sin, 0, 0);
            mt.Invert();
            mt.Transform(ref vtDiff);

            // apply
            double len1 = vt1.Length;
            vtDiff.I = Math.Round(vtDiff.I / len1) * len1;

            double len2 = vt2.Length;
            vtDiff.J = Math.Round(vtDiff.J / len2) * len2;

            // restore
            mt.Invert();
            mt.Transform(ref vtDiff);
            return patternPos + vtDiff;
        }
        /// <summary>
        /// Fills the two lattice vectors. A valid tile pattern supplies its own vectors. A roll
        /// product with a pattern uses NormalUp scaled by HoriRepeat and NormalRight scaled by
        /// VertRepeat. Otherwise it returns false with unit defaults.
        /// </summary>
        private bool GetPatternVector(out Vector2d vt1, out Vector2d vt2)
        {
            vt1 = Vector2d.NormalUp;
            vt2 = Vector2d.NormalRight;

            ITilePattern t = SurfaceProduct as ITilePattern;
            if (t != null && t.IsValid)
            {
                vt1 = t.Vector1;
                vt2 = t.Vector2;

                return true;
            }

            IRollProduct r = SurfaceProduct as IRollProduct;
            if (r != null && r.HasPattern)
            {
                vt1 = Vector2d.NormalUp * r.HoriRepeat;
                vt2 = Vector2d.NormalRight * r.VertRepeat;

                return true;
            }
            return false;
        }

        /// <summary>
        /// Moves the pattern origin and returns whether it changed. For products that are not tile
        /// patterns, it sets the origin and clears tile cut data without scheduling an update. For
        /// tile patterns, it can keep replaced tiles at the same plan spots, then clears tile cut
        /// data and schedules a delayed update.
        /// </summary>
        public bool SetPatternPos(Point2d value, bool keepTileReplacePos)
        {
            if (_patternPosition.Value == value) return false;

            ITilePattern tp = _assignment.FirstProduct as ITilePattern;
            if (tp == null)
            {
                SetPatternPosition(value);
                ResetTileCut(); // 偏移引起Cut不对。
                return true;
            }


            if (keepTileReplacePos && _assignment.HasTileReplacement)
            {
                SetPatternPosKeepTileReplacementPos(value, tp);
            }
            else
            {
                SetPatternPosition(value);
            }

            ResetTileCut(); // 偏移引起Cut不对。
            Update(true);
            return true;
        }
        /// <summary>
        /// Keeps replaced tiles in place when the origin moves. The move is rotated into
        /// layout-local space and split along the two tile vectors. Each part is rounded to a whole
        /// number of tiles (n1, n2). Every replacement key is then shifted by -n1 and -n2. A move
        /// of 23 along a vector of length 10 gives n1 = 2.
        /// </summary>
        private void SetPatternPosKeepTileReplacementPos(Point2d value, ITilePattern tp)
        {
            Vector2d vt = value - _patternPosition.Value;
            vt.Rotate(-_layoutDirection.Value);
            SetPatternPosition(value);

            Vector2d vt1 = tp.Vector1;
            Vector2d vt2 = tp.Vector2;

            Angle angle1 = vt1.Angle;
            Angle angle2 = vt2.Angle;

            Matrix2d mt = new Matrix2d(angle1.Cos, angle1.Sin, angle2.Cos, angle2.Sin, 0, 0);

            Matrix2d mtInvert = new Matrix2d(mt);
            mtInvert.Invert();
            mtInvert.Transform(ref vt);

            // apply
            int n1 = (int)(Math.Round(vt.I / vt1.Length));
            int n2 = (int)(Math.Round(vt.J / vt2.Length));

            if (n1 != 0 || n2 != 0)
            {
                // The replacements are copied before clearing. Shifted entries are appended after
                // the originals, and the first count entries (the originals) are removed, so the
                // list holds only shifted keys.
                List<KeyValuePair<TilePosition, TileSymRotationInd>> pairs 
                    = new List<KeyValuePair<TilePosition, TileSymRotationInd>>(_assignment.TileReplacement);

                _assignment.ClearTileReplacement();
                int count = pairs.Count;
                for (int i = 0; i < count; i++)
                {
                    KeyValuePair<TilePosition, TileSymRotationInd> pair = pairs[i];
                    TilePosition tpos = new TilePosition(pair.Key.Position1 - n1, pair.Key.Position2 - n2, pair.Key.UnitIndex);
                    pairs.Add(new KeyValuePair<TilePosition, TileSymRotationInd>(tpos, pair.Value));
                }
                pairs.RemoveRange(0, count);

                _assignment.AddTileReplacement(pairs);
            }

            SetPatternPosition(value);
        }

        /// <summary>
        /// Maps a plan point to the tile it falls in. The point is moved relative to the pattern
        /// origin, rotated into layout-local space and converted to lattice coordinates. It is
        /// floored to cell indices and reduced to its remainder inside the cell, then tested
        /// against each primary tile polygon. Returns null outside the region, when there is no
        /// valid tile pattern, or when no primary tile contains the point.
        /// </summary>
        public TilePosition? GetTilePosition(Point2d ptPos)
        {
            ITilePattern tp = SurfaceProduct as ITilePattern;
            if (tp == null || !tp.IsValid) return null;

            if (GeoRegion.Contains(ptPos) < 0) return null;

            // 得到Pattern相关信息:
            IDictionary<TilePosition, Poly2dInfo> info = tp.PrimaryTilePositions;
            if (info == null || info.Count == 0) return null;

            // 平面坐标点转为Local坐标点:
            Point2d pt = ptPos;
            pt -= (Vector2d)_patternPosition.Value;
            Point2d.Rotate(ref pt, -_layoutDirection.Value);

            // 将点旋转至Pattern坐标系:
            Vector2d vt1 = tp.Vector1;
            Vector2d vt2 = tp.Vector2;

            Angle angle1 = vt1.Angle;
            Angle angle2 = vt2.Angle;

            Matrix2d mt = new Matrix2d(angle1.Cos, angle1.Sin, angle2.Cos, angle2.Sin, 0, 0);

            Matrix2d mtInvert = new Matrix2d(mt);
            mtInvert.Invert();
            mtInvert.Transform(ref pt);

            // 计算坐标索引位置:
            double l1 = vt1.Length;
            double l2 = vt2.Length;

            // Floor, not truncation, so negative coordinates land in the correct cell. With l1 =
            // 10 and X = -3, i1 is -1 and the local x is 7.
            int i1 = (int)Math.Floor(pt.X / l1);
            int i2 = (int)Math.Floor(pt.Y / l2);

            // 转回Local坐标系:
            double x = pt.X - i1 * l1;
            double y = pt.Y - i2 * l2;
            Point2d ptNew = new Point2d(x, y);
            mt.Transform(ref ptNew);

            // 计算对应的TilePosition
            foreach (KeyValuePair<TilePosition, Poly2dInfo> p in info)
            {
                if (p.Value.Contains(ptNew) >= 0)
                {
                    // The cell indices are added to the matched primary tile's own position, and
                    // the matched tile's unit index is kept.
                    return new TilePosition(i1 + p.Key.Position1, i2 + p.Key.Position2, p.Key.UnitIndex);
                }
            }
            return null;
        }
        #endregion

        /// <summary>
        /// Copies another region's layout profile: direction, automatic-direction flag and pattern
        /// position, then its products and tile replacements. The pattern position is first moved
        /// to its lattice equivalent nearest this region's center. This is done with the current
        /// surface product's vectors, before the products are copied.
        /// </summary>
        public void CopyAssignProfile(IPlanRegion rhs)
        {
            if (rhs == null || rhs == this) return;

            LayoutDirection = rhs.LayoutDirection;
            AutoLayoutDir = rhs.AutoLayoutDir;
            SetPatternPos(GetEquivalentPatternPos(rhs.PatternPos), true);

            AreaAssignment.CopyProductsFrom(rhs.AreaAssignment);
            AreaAssignment.AddTileReplacement(rhs.AreaAssignment.TileReplacement);
        }
        /// <summary>
        /// Moves the pattern origin, cut regions, cut labels and seam lines by the same vector as
        /// the outline, so the existing seam layout stays valid.
        /// </summary>
        public override void Offset(Vector2d vt)
        {
            base.Offset(vt);
            SetPatternPosition(_patternPosition.Value + vt);

            // cut
            foreach (ICut c in Cuts)
            {
                c.GeoRegion.Offset(vt);
                c.LabelPos += vt;
            }

            // seam
            foreach (ISeam s in Seams)
            {
                foreach (ISeamLine l in s.Lines)
                {
                    l.GeoLine.Offset(vt);
                }
            }
        }
        /// <summary>
        /// Returns early for an invalid angle or an angle equal to Angle.Right. Otherwise it
        /// rotates the outline and passes the same rotation as a matrix to ApplyUniformMatrix.
        /// </summary>
        public override void Rotate(Angle angle)
        {
            if (!angle.IsValid || angle == Angle.Right) return;

            base.Rotate(angle);

            Matrix2d mt = new Matrix2d();
            mt.Rotate(angle, Matrix2dOrder.Matrix2dOrderAppend);
            ApplyUniformMatrix(mt);
        }

        public override void RotateAt(Point2d center, Angle angle)
        {
            if (!angle.IsValid || angle == Angle.Right) return;

            base.RotateAt(center, angle);

            Matrix2d mt = new Matrix2d();
            mt.RotateAt(center, angle, Matrix2dOrder.Matrix2dOrderAppend);
            ApplyUniformMatrix(mt);
        }

        /// <summary>
        /// A matrix with a uniform scale of 1 moves dependent data in place. Any other matrix also
        /// transforms the pattern origin and layout direction, but then discards and rebuilds the
        /// cuts and revalidates tile replacement. A null matrix does nothing.
        /// </summary>
        public override void Transform(Matrix2d matrix)
        {
            if (matrix == null) return;

            base.Transform(matrix);
            double? scale = matrix.GetUniformScale();
            if (scale.HasValue && scale.Value.AreGeoEqual(1))
            {
                // uniform
                ApplyUniformMatrix(matrix);
            }
            else
            {
                Point2d pt = PatternPos;
                matrix.Transform(ref pt);
                PatternPos = pt;

                Vector2d vt = (Vector2d)LayoutDirection;
                matrix.Transform(ref vt);
                LayoutDirection = vt.Angle;

                ResetCutAndUpdate(null, true);
                UpdateTileReplacement();
            }
        }

        /// <summary>
        /// Carries the pattern origin and layout direction through mt. For a roll product, cuts are
        /// rebuilt when both seam optimization and automatic direction are on; otherwise the cuts,
        /// labels and seam lines are transformed in place. For a tile pattern, it tries to mirror
        /// the pattern and revalidates replacement if that fails. Tile cut data is cleared for any
        /// reflecting matrix.
        /// </summary>
        private void ApplyUniformMatrix(Matrix2d mt)
        {
            Point2d pt = PatternPos;
            mt.Transform(ref pt);
            PatternPos = pt;

            Angle oldDir = LayoutDirection; // 还有pattern旋转，镜射的情况

            Vector2d vt = (Vector2d)oldDir;
            mt.Transform(ref vt);
            LayoutDirection = vt.Angle;

            IProduct p = SurfaceProduct;
            if (p is IRollProduct)
            {
                if (AutoOptimizeSeam && AutoLayoutDir)
                {
                    ResetCutAndUpdate(null, true);
                }
                else
                {

                    foreach (ICut c in Cuts)
                    {
                        Point2d po = c.LabelPos;
                        mt.Transform(ref po);
                        c.LabelPos = po;

                        c.GeoRegion.Transform(mt);
                    }

                    foreach (ISeam s in Seams)
                    {
                        foreach (ISeamLine l in s.Lines)
                        {
                            l.GeoLine.Transform(mt);
                        }
                    }
                }
            }
            else if (p is ITilePattern)
            {
                if (!ReflectAssignedTilePatten(mt, oldDir))
                    UpdateTileReplacement();

                if(mt.IsReflected)
                   AreaAssignment.ClearTileCutData();
            }
        }

        /// <summary>
        /// Handles reflections of tile-pattern regions and returns false for other matrices or
        /// products. The composite of the inverted mt, the old direction's rotation and mt is
        /// applied to NormalRight to give the new layout direction. That direction is set even if
        /// mirrored patterns are disabled in the general settings, in which case false is returned.
        /// </summary>
        private bool ReflectAssignedTilePatten(Matrix2d mt, Angle oldDir)
        {// D * P = C where D is destination matrix, P is original, C is commanded 
        // D = C * P inverse => C(-1)*D*P = I

        // 如果 mt.IsTransform, 则  D = mt * P
            if (mt == null || !mt.IsReflected) return false;

            ITilePattern tp = SurfaceProduct as ITilePattern;
            if (tp == null) return false;

            // transform P to D.
            Matrix2d mt1 = new Matrix2d(mt);
            mt1.Invert();

            // P -> PatLocal
            Matrix2d mt2 = new Matrix2d();
            mt2.Rotate(oldDir, Matrix2dOrder.Matrix2dOrderAppend);

            // D = Commanded * PatLocal * P where Commanded is normally a reflection
            mt1.Multiply(mt2, Matrix2dOrder.Matrix2dOrderAppend);
            mt1.Multiply(mt, Matrix2dOrder.Matrix2dOrderAppend);

            // 找到Pattern的向量方向。
            Vector2d vt = Vector2d.NormalRight;
            mt1.Transform(ref vt);
            LayoutDirection = vt.Angle;

            if (!FepShapeSettings.GeneralSetting.MirrorTilePattern)
                return false;

            Vector2d vt1 = tp.Vector1;
            Vector2d vt2 = tp.Vector2;

            // The tile vectors are transformed by the raw mt.
            mt.Transform(ref vt1);   // 不能对旋转后的Pattern做镜射
            mt.Transform(ref vt2);

            // 做镜射后的Pattern
            ITilePattern p = tp.Clone() as ITilePattern;
            p.FepID = p.FepID + "(M)";

            foreach (ITileUnit tu in p.TileUnits)
                tu.Transform(mt);

            // 保持位置
            Polygon2d gr1 = p.PatternPolygon;
            Polygon2d gr2 = tp.PatternPolygon;
            // needed if the unit itself is not symmetric
            Vector2d vtDiff = new Vector2d();
            // When both pattern polygons exist, the mirrored units are moved so the two bounding
            // centers line up. vtDiff then records how far the origin must move so the mirrored
            // pattern's corner offset matches the transformed original. Without both polygons,
            // vtDiff stays zero.
            if (gr1 != null && gr2 != null)
            {
                Vector2d vt3 = gr2.BoundingRect.Center - gr1.BoundingRect.Center;
                vt3.Rotate(oldDir); // 换位置前恢复到Local坐标系
                foreach (ITileUnit tu in p.TileUnits)
                    tu.Offset(vt3);

                Vector2d vt4 = gr2.BoundingRect.Center - gr2.BoundingRect.BottomLeft;
                vt4.Rotate(oldDir);
                mt.Transform(ref vt4);
                Vector2d vt5 = gr1.BoundingRect.Center - gr1.BoundingRect.BottomLeft;
                vt5.Rotate(LayoutDirection);
                vtDiff = vt4 - vt5;
            }
            p.SetVectors(vt1, vt2);

            // The replacements are copied before Assign, because they are cleared and re-added
            // once the mirrored pattern is accepted.
            var pairs = new List<KeyValuePair<TilePosition, TileSymRotationInd>>(AreaAssignment.TileReplacement);

            // 有些情况产品没有改变，比如范围外镜射；范围和WorkingSize都不足以确保镜射后的仍合法
            if (p.IsValid && AreaAssignment.Assign(p, false))
            {
                PatternPos += vtDiff;

                IFepModel mdl = Model as IFepModel;
                if (mdl != null) mdl.ReplaceWithProjectProducts(this);

                AreaAssignment.ClearTileReplacement();
                AreaAssignment.AddTileReplacement(pairs);
                return true;
            }
            return false;
        }

        /// <summary>
        /// directions between segments are not maintained
        /// </summary>
        /// <returns></returns>
        public override Polygon2dObj ReverseDirection()
        {
            // After the base reversal, each plan line of the frame and holes reverses its
            // assignment on the From end.
            base.ReverseDirection();
            foreach (IPlanLine l in PlanLines)
                l.ReverseAssignmentOnFrom();

            return this;
        }
    }
}
