/*
 * Turns each unit of a stairway into flat 2D polygons, one or more per step depending on the
 * covering style, and keeps a list of stair plan regions matched to those polygons. During
 * UpdateInner the assignments found on each unit's tread lines and step regions are copied out,
 * the base stairway and the regions are rebuilt, and the copies are written back to every step of
 * that unit. Regions whose geometry is unchanged keep their existing objects; the others are
 * replaced with new ones from the factory. Each polygon's Data links its region back to a step
 * group, a single step, or a rise line. Covering style, description and steps-per-break sit in
 * ShapeValueSt wrappers, and they are read from and written to XML together with the regions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Gartatec.Fep.Model;
using Gartatec.Fep.Model.Shapes;
using Gartatec.GeometryLib;
using Gartatec.Xmlable;

namespace Gartatec.Fep.FepModel
{
    /// <summary>
    /// A stairway that also owns its list of plan regions; the fields hold the per-stairway
    /// settings that choose how those regions are cut.
    /// </summary>
    [Xmlable("FepStairway", IsUnique = true)]
    class FepStairway : Stairway, IFepStairway, IFepTopLevelShape
    {
        // ShapeValues	-------------------------------------------
        protected ShapeValueSt<StairCoveringStyle> _coveringStyle = new ShapeValueSt<StairCoveringStyle>(StairCoveringStyle.Waterfall);

        /// <summary>
        /// The one-argument overload always passes logOwnerWarning as true; the CoveringStyle
        /// property setter goes through it.
        /// </summary>
        protected void SetCoveringStyle(StairCoveringStyle value) { this.SetCoveringStyle(value, true); }
        protected void SetCoveringStyle(StairCoveringStyle value, bool logOwnerWarning)
        {
            // The wrapper receives SetCoveringStyle_ValueInner as the callback that does the
            // actual store.
            _coveringStyle.SetValue(this, SetCoveringStyle_ValueInner, value, logOwnerWarning);
        }
        /// <summary>
        /// Same as SetCoveringStyle but goes through the wrapper's SetLazyValue path with the same
        /// inner callback.
        /// </summary>
        protected void SetCoveringStyleLazy(StairCoveringStyle value, bool logOwnerWarning)
        {
            _coveringStyle.SetLazyValue(this, SetCoveringStyle_ValueInner, value, logOwnerWarning);
        }
        /// <summary>
        /// Writes straight into the wrapper; only reached as the callback passed to SetValue or
        /// SetLazyValue above.
        /// </summary>
        private void SetCoveringStyle_ValueInner(StairCoveringStyle value)
        {
            _coveringStyle.SetValueInner(value);
        }
        // ShapeValues	-------------------------------------------
        protected ShapeValueSt<string> _description = new ShapeValueSt<string>(String.Empty);
        /// <summary>
        /// Used by the Description setter and FromXml; always logs owner warnings.
        /// </summary>
        protected void SetDescription(string value) { this.SetDescription(value, true); }
        protected void SetDescription(string value, bool logOwnerWarning)
        {
            _description.SetValue(this, SetDescription_ValueInner, value, logOwnerWarning);
        }
        protected void SetDescriptionLazy(string value, bool logOwnerWarning)
        {
            _description.SetLazyValue(this, SetDescription_ValueInner, value, logOwnerWarning);
        }
        /// <summary>
        /// Callback handed to SetValue and SetLazyValue for the description wrapper.
        /// </summary>
        private void SetDescription_ValueInner(string value)
        {
            _description.SetValueInner(value);
        }
        // ShapeValues	-------------------------------------------
        protected ShapeValueSt<int> _stepsPerBreak = new ShapeValueSt<int>(3);
        /// <summary>
        /// The field's initial value of 3 is replaced by the settings default in both constructors
        /// through this overload.
        /// </summary>
        protected void SetStepsPerBreak(int value) { this.SetStepsPerBreak(value, true); }
        protected void SetStepsPerBreak(int value, bool logOwnerWarning)
        {
            _stepsPerBreak.SetValue(this, SetStepsPerBreak_ValueInner, value, logOwnerWarning);
        }
        protected void SetStepsPerBreakLazy(int value, bool logOwnerWarning)
        {
            _stepsPerBreak.SetLazyValue(this, SetStepsPerBreak_ValueInner, value, logOwnerWarning);
        }
        /// <summary>
        /// Callback handed to SetValue and SetLazyValue for the steps-per-break wrapper.
        /// </summary>
        private void SetStepsPerBreak_ValueInner(int value)
        {
            _stepsPerBreak.SetValueInner(value);
        }

        // PlanRegions	-------------------------------------------
        protected ShapeChildrenList<IStairPlanRegion> _planRegions;
        /// <summary>
        /// View built over _planRegions in the constructors; StairRegions hands this out instead of
        /// the children list itself.
        /// </summary>
        protected IList<IStairPlanRegion> _readOnlyRegions;

        // -------	-------------------------------------------
        protected FepStairway()
            : base()
        {
            // Both constructors set up the same region list, view and steps-per-break default;
            // only the base call differs.
            this._planRegions = new ShapeChildrenList<IStairPlanRegion>(this);
            this._readOnlyRegions = new ListConverter<IStairPlanRegion, IStairPlanRegion>(_planRegions, true);
            // Replaces the field default of 3 with FepShape.Settings.DefaultStairStepPerBreak.
            this.SetStepsPerBreak(FepShape.Settings.DefaultStairStepPerBreak);
        }
        public FepStairway(IStairUnit unit)
            : base(unit)
        {
            this._planRegions = new ShapeChildrenList<IStairPlanRegion>(this);
            this._readOnlyRegions = new ListConverter<IStairPlanRegion, IStairPlanRegion>(_planRegions, true);
            this.SetStepsPerBreak(FepShape.Settings.DefaultStairStepPerBreak);
        }

        public StairCoveringStyle CoveringStyle
        {
            get { return _coveringStyle.Value; }
            set { this.SetCoveringStyle(value); }
        }
        public string Description
        {
            get { return _description.Value; }
            set { SetDescription(value); }
        }
        /// <summary>
        /// Number of steps that GetWaterfallPolys merges into one region for regular units.
        /// </summary>
        public int StepPerBreak
        {
            get { return _stepsPerBreak.Value; }
            set
            {
                // Zero or negative values are dropped without a change or warning, so a value set
                // through this property is at least one.
                if (value <= 0) return;
                SetStepsPerBreak(value);
            }
        }

        public IList<IStairPlanRegion> StairRegions
        {
            get { return _readOnlyRegions; }
        }

        /// <summary>
        /// Collects the shapes that feed a given region: for each step, its tread line when the
        /// region is the step's RiseRegion, and the step itself when it is the step's PlanRegion.
        /// Shapes are added in unit order, then step order, and a null plan gives an empty list.
        /// </summary>
        public IList<IShape> GetStairRegionSource(IStairPlanRegion plan)
        {
            List<IShape> shapes = new List<IShape>();
            if (plan == null) return shapes;

            foreach (IStairUnit unit in _units)
            {
                for (int i = 0; i < unit.Steps.Count; i++)
                {
                    IFepStairStep step = unit.Steps[i] as IFepStairStep;
                    // Steps that are not IFepStairStep carry no region links and are skipped.
                    if (step == null) continue;
                    if (step.RiseRegion == plan)
                        shapes.Add(step.TreadLine as IShape);
                    if (step.PlanRegion == plan)
                        shapes.Add(step as IShape);
                }
            }

            return shapes;
        }

        /// <summary>
        /// Sets every plan count on every IFepStairUnit to the total step count of the stairway.
        /// Example: units with 5 and 7 steps give a repetition of 12 on every plan count of both
        /// units.
        /// </summary>
        public void UpdatePlanCounts()
        {
            int repetition = 0;
            for (int i = 0; i < _units.Count; i++)
            {
                repetition += _units[i].StepCount;
            }
            // With no units or no steps the sum is 0, so at least 1 is stored.
            repetition = Math.Max(repetition, 1);
            for (int i = 0; i < _units.Count; i++)
            {
                IFepStairUnit fepStairUnit = _units[i] as IFepStairUnit;
                if (fepStairUnit == null) continue;
                for (int c = 0; c < fepStairUnit.PlanCounts.Count; c++)
                {
                    IPlanCount planCount = fepStairUnit.PlanCounts[c];
                    planCount.Repetition = repetition;
                }
            }

        }
        /// <summary>
        /// Visits the base stairway content first and then the plan regions, and stops as soon as
        /// either reports true.
        /// </summary>
        public override bool Traverse(IShapeEnumerator se)
        {
            // A skipped stairway is not entered at all, so OnEnter and OnLeave are both left out.
            if (se.Skip(this)) return false;
            se.OnEnter(this, typeof(IFepStairway));
            try
            {
                if (base.Traverse(se)) return true;
                if (Shape.TraverseShapes(_planRegions, se)) return true;
            }
            finally
            {
                // Runs on every path after OnEnter, including an early return of true or an
                // exception, so enter and leave calls stay paired.
                se.OnLeave(this, typeof(IFepStairway));
            }
            return false;
        }

        public override void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.FromXml(xmlEle, cnt);

            // A missing coveringStyle attribute reads as 0 and a missing stepsPerBreak as 1; these
            // go through the setters, not the StepPerBreak property, so its positive-value check
            // does not apply here.
            this.SetCoveringStyle((StairCoveringStyle)XmlToolkit.GetInt32Attribute(xmlEle, "coveringStyle", 0));
            this.SetDescription(XmlToolkit.GetAttribute(xmlEle, "description"));
            this.SetStepsPerBreak(XmlToolkit.GetInt32Attribute(xmlEle, "stepsPerBreak", 1));
            // Region children are read into _planRegions; the step links to them are set up by
            // UpdateStairRegions, not here.
            XmlToolkit.FromChildElement<IStairPlanRegion>(xmlEle, cnt, "planRegions", _planRegions);
        }
        public override void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.ToXml(xmlEle, cnt);

            XmlToolkit.SetAttribute(xmlEle, "coveringStyle", (Int32)_coveringStyle.Value);
            // The description and steps-per-break wrappers are cast directly, relying on
            // conversions defined on ShapeValueSt.
            XmlToolkit.SetAttribute(xmlEle, "description", (string)_description);
            XmlToolkit.SetAttribute(xmlEle, "stepsPerBreak", (int)_stepsPerBreak);
            XmlToolkit.ToChildElement<IStairPlanRegion>(xmlEle, cnt, "planRegions", _planRegions);
        }

        /// <summary>
        /// Yields the two stringers first, then the plan regions from last to first.
        /// </summary>
        public override IEnumerable<IFoldable> Foldables
        {
            get
            {
                yield return _leftStringer;
                yield return _rightStringer;
                for (int i = _planRegions.Count - 1; i >= 0; i--)
                {
                    yield return _planRegions[i];
                }
            }
        }

        /// <summary>
        /// The order matters: assignments are copied before the base update and the region rebuild,
        /// because those can replace the regions and lines holding them. They are reapplied
        /// afterwards to whatever regions and lines the steps now have.
        /// </summary>
        protected override void UpdateInner(bool delayedUpdate)
        {
            // Both maps are keyed by unit and hold at most one assignment per unit, the first
            // non-empty one found.
            Dictionary<IStairUnit, IAssignment> planAgs = new Dictionary<IStairUnit, IAssignment>();
            Dictionary<IStairUnit, IAssignment> treadAgs = new Dictionary<IStairUnit, IAssignment>();
            this.GetStairUnitAssignments(planAgs, treadAgs);

            base.UpdateInner(delayedUpdate);
            this.UpdateStairRegions();

            this.ApplyStairUnitAssignments(planAgs, treadAgs);
        }

        private void UpdateStairRegions()
        {
            List<Polygon2dObj> stepPolys = new List<Polygon2dObj>();
            for (int i = _units.Count - 1; i >= 0; i--)
            {
                IStairUnit unit = _units[i];
                this.GetStairUnitStepPolys(unit, stepPolys);
                for (int j = 0; j < unit.Steps.Count; j++)
                {
                    IFepStairStep step = unit.Steps[j] as IFepStairStep;
                    // Clears all links before reassigning, so a step that no polygon covers ends
                    // up with no plan or rise region.
                    step.PlanRegion = null;
                    step.RiseRegion = null;
                }
            }

            stepPolys.Reverse();
            List<IStairPlanRegion> regions = new List<IStairPlanRegion>(_planRegions);
            // Reversing both lists pairs them from the far end of the stored order. When the
            // counts differ, regions are added or dropped at the front of _planRegions. Example: 3
            // regions and 4 polygons keep the 3 regions for the last 3 polygons, and a new region
            // is created for the remaining polygon and stored first.
            regions.Reverse();

            int co = Math.Min(stepPolys.Count, regions.Count);
            for (int j = 0; j < co; j++)
            {
                IStairPlanRegion plan = regions[j];
                Polygon2dObj pol = stepPolys[j];
                // A region whose geometry still matches its polygon is kept as the same object,
                // together with its assignments; otherwise a new region is made from the polygon.
                if (!Polygon2dObj.AreGeometoryEqual(plan.GeoRegion, pol))
                {
                    plan = FepShapeFactory.Instance.CreateStairPlanRegion(pol);
                    regions[j] = plan;
                }
                // The polygon's Data tells which steps or rise line the region belongs to; see
                // SetStepPlanRegionData.
                SetStepPlanRegionData(pol.Data, plan);
            }

            for (int j = co; j < stepPolys.Count; j++)
            {
                Polygon2dObj pol = stepPolys[j];
                IStairPlanRegion plan = FepShapeFactory.Instance.CreateStairPlanRegion(pol);
                regions.Add(plan);
                SetStepPlanRegionData(pol.Data, plan);
            }
            if (regions.Count > stepPolys.Count)
                regions.RemoveRange(stepPolys.Count, regions.Count - stepPolys.Count);

            regions.Reverse();

            // Hands the final ordered list to the children list in one call.
            _planRegions.Update(regions);
        }

        /// <summary>
        /// For each unit, copies the first non-empty linear assignment on a tread line, and
        /// separately the first non-empty area assignment on a plan or rise region. The products
        /// are copied into new Assignment objects bound to throwaway shapes, so they survive even
        /// if the original regions and lines are replaced.
        /// </summary>
        private void GetStairUnitAssignments(Dictionary<IStairUnit, IAssignment> planAgs, Dictionary<IStairUnit, IAssignment> treadAgs)
        {
            planAgs.Clear();
            treadAgs.Clear();
            // Placeholder shapes only serve as owners of the copied assignments; they are not
            // added to the model.
            IPlanLine tempLine = FepShapeFactory.Instance.CreatePlanLine(new Point2d(), new Point2d());
            IPlanRegion tempRegion = FepShapeFactory.Instance.CreatePlanRegion();
            for (int i = 0; i < _units.Count; i++)
            {
                IFepStairUnit unit = _units[i] as IFepStairUnit;

                for (int j = 0; j < unit.Steps.Count; j++)
                {
                    IFepStairStep step = unit.Steps[j] as IFepStairStep;
                    IFepStairLine tread = step.TreadLine as IFepStairLine;
                    if (!tread.LinearAssignment.IsEmpty)
                    {
                        Assignment ag2 = new Assignment(tread.LinearAssignment.AssignType, tempLine);
                        ag2.CopyProductsFrom(tread.LinearAssignment);
                        treadAgs[unit] = ag2;
                        break;
                    }
                }

                for (int j = 0; j < unit.Steps.Count; j++)
                {
                    IFepStairStep step = unit.Steps[j] as IFepStairStep;
                    IPlanRegion inReg = step.PlanRegion;
                    // For each step its plan region is checked before its rise region; the first
                    // hit ends the search for that unit.
                    if (inReg != null && !inReg.AreaAssignment.IsEmpty)
                    {
                        Assignment ag2 = new Assignment(inReg.AreaAssignment.AssignType, tempRegion);
                        ag2.CopyProductsFrom(inReg.AreaAssignment);
                        planAgs[unit] = ag2;
                        break;
                    }
                    inReg = step.RiseRegion;
                    if (inReg != null && !inReg.AreaAssignment.IsEmpty)
                    {
                        Assignment ag2 = new Assignment(inReg.AreaAssignment.AssignType, tempRegion);
                        ag2.CopyProductsFrom(inReg.AreaAssignment);
                        planAgs[unit] = ag2;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Writes each unit's saved products into the plan region, rise region and tread line of
        /// every step in that unit. A unit with neither a plan nor a tread assignment saved is left
        /// untouched.
        /// </summary>
        private void ApplyStairUnitAssignments(Dictionary<IStairUnit, IAssignment> planAgs, Dictionary<IStairUnit, IAssignment> treadAgs)
        {
            for (int i = 0; i < _units.Count; i++)
            {
                IFepStairUnit unit = _units[i] as IFepStairUnit;
                IAssignment planAg;
                planAgs.TryGetValue(unit, out planAg);
                IAssignment treadAg;
                treadAgs.TryGetValue(unit, out treadAg);
                if (planAg == null && treadAg == null) continue;

                for (int j = 0; j < unit.Steps.Count; j++)
                {
                    IFepStairStep step = unit.Steps[j] as IFepStairStep;
                    if (step.PlanRegion != null) step.PlanRegion.AreaAssignment.CopyProductsFrom(planAg);
                    // Rise regions receive the plan assignment too, since one area assignment per
                    // unit was collected from either kind of region.
                    if (step.RiseRegion != null) step.RiseRegion.AreaAssignment.CopyProductsFrom(planAg);

                    IFepStairLine tread = step.TreadLine as IFepStairLine;
                    if (tread != null) tread.LinearAssignment.CopyProductsFrom(treadAg);
                }
            }
        }
        /// <summary>
        /// Links a region back to steps according to what the polygon's Data holds. A step list
        /// from a waterfall group links every step's PlanRegion. A single step from the tread or
        /// full-wrap styles links its PlanRegion. A stair line from the rise style links its parent
        /// step's RiseRegion. Anything else only logs a warning.
        /// </summary>
        protected void SetStepPlanRegionData(Object data, IStairPlanRegion plan)
        {
            List<IStairStep> steps = data as List<IStairStep>;
            if (steps != null)
            {
                for (int i = 0; i < steps.Count; i++)
                {
                    IFepStairStep step = steps[i] as IFepStairStep;
                    step.PlanRegion = plan;
                }
            }
            else
            {
                IFepStairStep step = data as IFepStairStep;
                if (step != null)
                {
                    step.PlanRegion = plan;
                }
                else
                {
                    IStairLine line = data as IStairLine;
                    if (line != null)
                    {
                        IFepStairStep pstep = line.Parent as IFepStairStep;
                        pstep.RiseRegion = plan;
                    }
                    else
                        LogFepModel.LogWarn("FepStairway.SetStepPlanRegionData abnormal.");
                }
            }
        }
        /// <summary>
        /// Picks the polygon builder for the current covering style; any value not listed falls to
        /// waterfall, and only waterfall uses the steps-per-break value.
        /// </summary>
        protected void GetStairUnitStepPolys(IStairUnit unit, List<Polygon2dObj> stepPolys)
        {
            StairCoveringStyle coveringStyle = _coveringStyle.Value;
            int stepBreak = _stepsPerBreak.Value;
            switch (coveringStyle)
            {
            case StairCoveringStyle.TreadAndRise:
                this.GetTreadAndRisePolys(unit, stepPolys);
                break;
            case StairCoveringStyle.TreadOnly:
                this.GetTreadOnlyPolys(unit, stepPolys, false);
                break;
            case StairCoveringStyle.RiseOnly:
                this.GetRiseOnlyPolys(unit, stepPolys);
                break;
            case StairCoveringStyle.Fullwrap:
                this.GetFullwrapPolys(unit, stepPolys);
                break;
            case StairCoveringStyle.Waterfall:
            default:
                this.GetWaterfallPolys(unit, stepBreak, stepPolys);
                break;
            }
        }
        /// <summary>
        /// Splits the unit's steps, from last to first, into groups of stepBreak and builds one
        /// polygon per group. Example: 7 steps with a break of 3 give groups {6,5,4}, {3,2,1} and
        /// {0}, so the leftover short group holds the lowest steps.
        /// </summary>
        protected void GetWaterfallPolys(IStairUnit unit, int stepBreak, List<Polygon2dObj> stepPolys)
        {
            // Units that are not Regular get one region per step.
            if (unit.UnitStyle != StairUnitStyle.Regular) stepBreak = 1;

            List<IStairStep> steps = new List<IStairStep>();
            for (int i = unit.Steps.Count - 1; i >= 0; i--)
            {
                steps.Add(unit.Steps[i]);
                if (steps.Count == stepBreak)
                {
                    Polygon2dObj pol = this.GetWaterfallPolys(steps);
                    if (pol != null) stepPolys.Add(pol);
                    steps = new List<IStairStep>();
                }
            }
            if (steps.Count > 0)
            {
                Polygon2dObj pol = this.GetWaterfallPolys(steps);
                if (pol != null) stepPolys.Add(pol);
            }
        }
        /// <summary>
        /// Builds one flattened polygon for a group, using the first listed step, which is the
        /// highest-index step of the group. The step's region is rotated so its tread edge runs
        /// along +x, and it is finally moved so its bounding box starts at the origin. Null is
        /// returned for an empty group, a tread line not found among the region's lines, or a
        /// failed offset.
        /// </summary>
        protected Polygon2dObj GetWaterfallPolys(List<IStairStep> lst)
        {
            if (lst.Count == 0) return null;
            IStairStep firstStep = lst[0];
            IStairUnit unit = firstStep.Parent as IStairUnit;
            double riseHeight = unit.RiseHeight;
            int edgeIndex = firstStep.GeoRegion.Lines.IndexOf(firstStep.TreadLine.GeoLine);
            if (edgeIndex == -1) return null;

            Polygon2d pol2 = GeoApiPoly.ClonePolygon(firstStep.GeoRegion, false);
            pol2.Data = lst;
            Line2dObj edge = pol2.Lines[edgeIndex];
            Vector2d ang2 = edge.To - edge.From;
            pol2.RotateAt(edge.From, -ang2.Angle);
            // A single step keeps its own outline; with a non-zero rise height the tread edge is
            // replaced by three lines that push it out by riseHeight, adding the riser face to the
            // same polygon.
            if (lst.Count == 1)
            {
                if (!GeoMath.AreGeoEqual(riseHeight, 0.0))
                {
                    Line2dObj newLine = GeoApiLine.GetOffsetOnRight(edge, riseHeight);
                    if (newLine == null) return null;

                    pol2.Lines.RemoveAt(edgeIndex);
                    pol2.Lines.Insert(edgeIndex, new Line2d(newLine.To, edge.To));
                    pol2.Lines.Insert(edgeIndex, newLine);
                    pol2.Lines.Insert(edgeIndex, new Line2d(edge.From, newLine.From));
                }
            }
            else
            {
                double treadWidth = unit.TreadWidth;
                // Several steps become a rectangle on the tread edge whose length unrolls every
                // tread and riser. Example: 3 steps with rise 0.18 and tread 0.28 give 1.38, or
                // 1.10 when an extra top rise removes one tread width.
                double length = (riseHeight + treadWidth) * lst.Count;

                bool exTopRise = lst[0].IsExtraTopRise || lst[lst.Count - 1].IsExtraTopRise;
                if (exTopRise)
                    length -= treadWidth;

                // The negative distance places the rear edge on the side opposite a positive right
                // offset.
                Line2dObj rearEdge = GeoApiLine.GetOffsetOnRight(edge, -length);
                if (rearEdge == null) return null;
                // The reversal lets the four lines chain head to tail: edge, side, rear edge, side
                // back to the start.
                rearEdge.ReverseDirection();

                List<Line2dObj> lines = new List<Line2dObj>();
                lines.Add(edge);
                lines.Add(new Line2d(edge.To, rearEdge.From));
                lines.Add(rearEdge);
                lines.Add(new Line2d(rearEdge.To, edge.From));

                pol2 = new Polygon2d();
                pol2.CreateDirect(lines);
                pol2.Data = lst;
            }

            pol2.Offset(-(Vector2d)pol2.BoundingRect.BottomLeft);
            return pol2;
        }
        /// <summary>
        /// Interleaves each step's tread polygon with its rise polygon. Extra top rise steps leave
        /// a null in the tread list so that both lists keep one entry per step and stay aligned by
        /// index. Any polygons left over from the longer list follow the pairs.
        /// </summary>
        protected void GetTreadAndRisePolys(IStairUnit unit, List<Polygon2dObj> stepPolys)
        {
            List<Polygon2dObj> treadPolys = new List<Polygon2dObj>();
            this.GetTreadOnlyPolys(unit, treadPolys, true);

            List<Polygon2dObj> risePolys = new List<Polygon2dObj>();
            this.GetRiseOnlyPolys(unit, risePolys);

            int co = Math.Min(treadPolys.Count, risePolys.Count);

            for (int i = 0; i < co; i++)
            {
                stepPolys.Add(treadPolys[i]);
                stepPolys.Add(risePolys[i]);
            }
            for (int i = co; i < treadPolys.Count; i++)
                stepPolys.Add(treadPolys[i]);
            for (int i = co; i < risePolys.Count; i++)
                stepPolys.Add(risePolys[i]);
            // List.Remove takes out only the first null entry.
            stepPolys.Remove(null);
        }
        /// <summary>
        /// Adds one tread polygon per step, from last step to first; extra top rise steps are
        /// skipped, or held by a null when the caller needs index alignment.
        /// </summary>
        protected void GetTreadOnlyPolys(IStairUnit unit, List<Polygon2dObj> stepPolys, bool addExtraTopRiseAsNull)
        {
            for (int i = unit.Steps.Count - 1; i >= 0; i--)
            {
                IStairStep st = unit.Steps[i];
                if (st.IsExtraTopRise)
                {
                    if (addExtraTopRiseAsNull)
                        stepPolys.Add(null);
                    continue;
                }
                stepPolys.Add(GetStepTreadPoly(st));
            }
        }
        /// <summary>
        /// Copies the step region, rotates it so its tread line runs along +x from its start point,
        /// moves its bounding box to the origin and tags it with the step.
        /// </summary>
        private static Polygon2dObj GetStepTreadPoly(IStairStep step)
        {
            Polygon2dObj pol = GeoApiPoly.ClonePolygonOrRegion(step.GeoRegion, false);

            Line2dObj edge = step.TreadLine.GeoLine;
            Vector2d ang2 = edge.To - edge.From;
            pol.RotateAt(edge.From, -ang2.Angle);
            pol.Offset(-(Vector2d)pol.BoundingRect.BottomLeft);
            pol.Data = step;
            return pol;
        }
        /// <summary>
        /// Adds one rectangle per step, from last step to first, as long as the step's tread line
        /// and riseHeight deep. Data is set to the step's rise line. A zero rise height adds
        /// nothing, and a step whose offset fails is skipped.
        /// </summary>
        protected void GetRiseOnlyPolys(IStairUnit unit, List<Polygon2dObj> stepPolys)
        {
            double riseHeight = unit.RiseHeight;
            if (GeoMath.AreGeoEqual(riseHeight, 0.0))
                return;

            for (int i = unit.Steps.Count - 1; i >= 0; i--)
            {
                IStairStep st = unit.Steps[i];

                List<Line2dObj> lines = new List<Line2dObj>();

                // The tread line may be an arc; it is cloned so rotating it leaves the step
                // geometry unchanged.
                Line2dObj edge = GeoApiLine.CloneAsLine2dArc2d(st.TreadLine.GeoLine);
                Vector2d ang2 = edge.To - edge.From;
                edge.RotateAt(edge.From, -ang2.Angle);

                lines.Add(edge);
                Line2dObj newLine = GeoApiLine.GetOffsetOnRight(edge, -riseHeight);
                if (newLine == null) continue;
                newLine.ReverseDirection();
                lines.Add(new Line2d(edge.To, newLine.From));
                lines.Add(newLine);
                lines.Add(new Line2d(newLine.To, edge.From));

                Polygon2d pol = new Polygon2d();
                pol.CreateDirect(lines);
                pol.Offset(-(Vector2d)pol.BoundingRect.BottomLeft);
                pol.Data = st.RiseLine;
                stepPolys.Add(pol);
            }
        }
        /// <summary>
        /// Landing unit styles use plain tread polygons. Other steps, except extra top rises, are
        /// wrapped: tread, thickness strip, mirrored underside and riser strip are merged into one
        /// outline. If the merge does not give exactly one polygon, the plain tread polygon is used
        /// instead.
        /// </summary>
        protected void GetFullwrapPolys(IStairUnit unit, List<Polygon2dObj> stepPolys)
        {
            if (unit.UnitStyle == StairUnitStyle.StraightLanding ||
                unit.UnitStyle == StairUnitStyle.RightAngleLanding ||
                unit.UnitStyle == StairUnitStyle.StraightLandingArc ||
                unit.UnitStyle == StairUnitStyle.RightAngleLandingArc)
            {
                this.GetTreadOnlyPolys(unit, stepPolys, false);
                return;
            }

            // Fullwrap
            double stepThickness = Math.Abs(unit.StepThickness);

            for (int i = unit.Steps.Count - 1; i >= 0; i--)
            {
                IStairStep stpStep = unit.Steps[i];
                if (stpStep.IsExtraTopRise) continue;

                List<Polygon2dObj> pols = new List<Polygon2dObj>();

                Polygon2dObj polTreadding = GeoApiPoly.ClonePolygonOrRegion(stpStep.GeoRegion, false);

                Line2dObj riserLine = GeoApiLine.CloneAsLine2dArc2d(stpStep.RiseLine.GeoLine);
                Line2dObj treadLine = GeoApiLine.CloneAsLine2dArc2d(stpStep.TreadLine.GeoLine);

                Matrix2d mat = new Matrix2d();
                // Moves the tread line's start to the origin and then rotates the tread direction
                // onto +x; the same matrix is applied to the riser, tread and region so they stay
                // aligned.
                mat.Translate(-(Vector2d)treadLine.From, Matrix2dOrder.Matrix2dOrderAppend);
                mat.Rotate(-(treadLine.To - treadLine.From).Angle, Matrix2dOrder.Matrix2dOrderAppend);
                riserLine.Transform(mat);
                treadLine.Transform(mat);
                polTreadding.Transform(mat);

                pols.Add(polTreadding);

                Matrix2d mat2 = new Matrix2d();
                mat2.Scale(1, -1, Matrix2dOrder.Matrix2dOrderAppend);
                // The thickness strip and riser strip are added only when the thickness is above
                // 0.1; they reach 0.01 past their edges so they overlap the adjacent pieces and
                // merge with them.
                if (stepThickness > 0.1)
                {
                    Polygon2d polThick = new Polygon2d(new Rect2d(0, 0.01, treadLine.Length, -stepThickness - 0.01));
                    pols.Add(polThick);
                    mat2.Translate(0, -stepThickness, Matrix2dOrder.Matrix2dOrderAppend);
                }
                else
                {
                    // With no real thickness the mirrored underside is moved 0.005 up from its
                    // flipped position.
                    mat2.Translate(0, 0.005, Matrix2dOrder.Matrix2dOrderAppend);
                }
                Polygon2dObj polTreadding2 = GeoApiPoly.ClonePolygon(polTreadding, false);
                polTreadding2.Transform(mat2);
                // Mirroring on y flips the winding, so the copy is reversed to match the other
                // pieces before merging.
                polTreadding2.ReverseDirection();
                pols.Add(polTreadding2);

                if (stepThickness > 0.1)
                {
                    Polygon2d polRiser = new Polygon2d(new Rect2d(0, stepThickness + 0.01, riserLine.Length, -0.01));
                    // The riser strip is turned to the riser line's direction and placed at the
                    // riser line's end point.
                    polRiser.Rotate((riserLine.From - riserLine.To).Angle);
                    polRiser.Offset((Vector2d)riserLine.To);
                    pols.Add(polRiser);
                }

                List<Polygon2dObj> lstMerged = GeoApiPoly.MergePolygons<Polygon2dObj>(pols, false, false, true);
                if (lstMerged != null && lstMerged.Count == 1)
                {
                    Polygon2dObj pol2 = lstMerged[0];
                    pol2.Offset(-(Vector2d)pol2.BoundingRect.BottomLeft);
                    pol2.Data = stpStep;
                    stepPolys.Add(pol2);
                }
                else
                {
                    stepPolys.Add(GetStepTreadPoly(stpStep));
                }
            }
        }
    }
}
