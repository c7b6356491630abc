/*
 * Plans how a shape's layout cuts are laid along rolls of material, and later merges several such
 * plans into one roll list. EstimateLayoutCuts runs one trial per cut ordering on copies of this
 * object. Each trial places cuts roll by roll and may try splitting end cuts with automatic
 * T-seams; the trial with the shortest total used roll length is kept and its seams are written
 * into the model. All trials move the same layout cut objects, so each trial's positions and roll
 * cuts are snapshotted and the winner's are restored. CompactRolls then packs the roll cuts of
 * several plans onto existing, allocated or new rolls, honouring dye lots, duplication and length
 * round-up.
 */
using System;
using System.Collections.Generic;

using Gartatec.GeometryLib;
using Gartatec.Production;
using Gartatec.Revertible;

#pragma warning disable 0219
namespace Gartatec.Fep.FepModel {
    internal class RollsData {
        #region members

        /// <summary>
        /// How many times CompactRolls places this plan's roll cuts; each value above 1 adds one
        /// cloned placement before the original one.
        /// </summary>
        private int _duplication = 1;
        /// <summary>
        /// Stagger-cut plans skip the alternative sort orders, butt cuts end to end on the last
        /// roll, and are never rounded up while compacting.
        /// </summary>
        private bool _isStaggerCut = false;

        /// <summary>
        /// Stagger properties read this as a plan region; merging clears it when the merged plans
        /// do not all share it.
        /// </summary>
        private Model.IShape _relatedShape;
        /// <summary>
        /// This object owns the list, but the layout cut objects in it are shared with the copies
        /// made for trials.
        /// </summary>
        private List<ILayoutCut> _layoutCuts;

        private RollEstimateResult _rollRet;

        /// <summary>
        /// When false, stagger cuts are not regenerated and no automatic T-seam attempt is made.
        /// </summary>
        private bool _commandEnabled;

        /// <summary>
        /// Rolls in creation order; the flat roll-cut indices used by GetRollCut follow this order.
        /// </summary>
        private List<IRoll> _rolls = new List<IRoll>();

        /// <summary>
        /// Snapshot of one layout cut's bottom-left position and roll cut, taken at construction,
        /// so that moves made by a later trial can be undone.
        /// </summary>
        private struct LayoutCutPosRollCutInfo {
            public ILayoutCut _lc;
            public IRollCut _rollCut;
            public Point2d _pos;

            public LayoutCutPosRollCutInfo(ILayoutCut lc) {
                _lc = lc;
                _rollCut = _lc.RollCut;
                _pos = lc.GeoInfo.BoundingRect.BottomLeft;
            }
        }

        /// <summary>
        /// Filled by SaveLayoutCutPosRollCutInfo and emptied by RestoreLayoutCutPosRollCutInfo.
        /// </summary>
        private List<LayoutCutPosRollCutInfo> _lstCutPosRollCutInfo = new List<LayoutCutPosRollCutInfo>();

        /// <summary>
        /// Placement ordering; null selects the staggerable and auto-seam ordering in
        /// EstimateLayoutCutsInner.
        /// </summary>
        private Comparison<ILayoutCut> _sorter;

        /// <summary>
        /// Maps each original layout cut chosen for splitting to the new root seam that will
        /// replace its cut in the seam tree.
        /// </summary>
        private Dictionary<ILayoutCut, ISeam> _dictAutoTSeam = new Dictionary<ILayoutCut, ISeam>();

        #endregion members

        /// <summary>
        /// A null list gives an empty one; otherwise the list is copied, so later sorting and
        /// removal leave the caller's list alone.
        /// </summary>
        public RollsData(Model.IShape relativedShape, RollEstimateResult rollRet, bool commandEnabled, List<ILayoutCut> lst) {
            _relatedShape = relativedShape;
            _rollRet = rollRet;
            _commandEnabled = commandEnabled;
            if (lst != null)
                _layoutCuts = new List<ILayoutCut>(lst);
            else
                _layoutCuts = new List<ILayoutCut>();
        }

        /// <summary>
        /// Copies the settings and the layout cut list, but not the rolls, the snapshot or the
        /// T-seam map, so each trial copy starts with no rolls.
        /// </summary>
        private RollsData(RollsData rhs) {
            _relatedShape = rhs._relatedShape;
            _rollRet = rhs._rollRet;
            _commandEnabled = rhs._commandEnabled;
            _layoutCuts = new List<ILayoutCut>(rhs._layoutCuts);
            _sorter = rhs._sorter;
            _duplication = rhs._duplication;
            _isStaggerCut = rhs._isStaggerCut;
        }

        /// <summary>
        /// Settings come from the first plan and layout cuts are concatenated in plan order. The
        /// related shape survives only if every plan shares it, and rolls are copied only when
        /// copyRolls is set. At least one plan is required.
        /// </summary>
        private RollsData(List<RollsData> datas, bool copyRolls)
            : this(datas[0]) {
            for (int i = 1; i < datas.Count; ++i) {
                RollsData rd = datas[i];
                _layoutCuts.AddRange(rd._layoutCuts);
                if (_relatedShape != null && _relatedShape != datas[i].RelatedShape)
                    _relatedShape = null;
            }
            if (copyRolls) {
                for (int i = 0; i < datas.Count; ++i)
                    _rolls.AddRange(datas[i].Rolls);
            }
        }

        /// <summary>
        /// When true, every non-full roll of a dye lot is offered as space for new roll cuts;
        /// otherwise only the last such roll is offered.
        /// </summary>
        private bool CompactAllowMixing { get; set; }

        private RollsData(RollsData rhs, Comparison<ILayoutCut> sorter)
            : this(rhs) {
            _sorter = sorter;
        }

        /// <summary>
        /// Keeps only the layout cuts whose cut is a key of existingCuts, and modifies the given
        /// rolls. Other layout cuts are removed while iterating over a copy, so removal does not
        /// disturb the loop. Rolls left with no roll cuts are left out of the result.
        /// </summary>
        public static RollsData FromExistingCuts(RollEstimateResult ret, IList<IRoll> rolls, IDictionary<ICut, int> existingCuts) {
            RollsData data = new RollsData(null, ret, false, null);
            foreach (IRoll roll in rolls) {
                foreach (ILayoutCut lc in new List<ILayoutCut>(roll.LayoutCuts)) {
                    if (!existingCuts.ContainsKey(lc.Cut))
                        roll.RemoveLayoutCut(lc);
                }

                if (roll.RollCuts.Count == 0)
                    continue;

                data.Rolls.Add(roll);
                data._layoutCuts.AddRange(roll.LayoutCuts);
            }

            return data;
        }

        /// <summary>
        /// Walks backwards so that RemoveAt leaves the indices still to be visited valid. Each
        /// matched key is removed from the dictionary, so when two layout cuts share a cut only the
        /// one with the higher index is removed.
        /// </summary>
        public bool RemoveExistingCuts(IDictionary<ICut, int> existingCuts) {
            bool removed = false;
            for (int i = _layoutCuts.Count - 1; i >= 0; --i) {
                ILayoutCut lc = _layoutCuts[i];
                if (existingCuts.ContainsKey(lc.Cut)) {
                    _layoutCuts.RemoveAt(i);
                    existingCuts.Remove(lc.Cut);
                    removed = true;
                }
            }
            return removed;
        }
        /// <summary>
        /// The lists are refilled rather than replaced, while the map is replaced by a copy.
        /// Copying from itself is skipped, because clearing first would empty the source.
        /// </summary>
        private void CopyResultForm(RollsData rhs) {
            if (this == rhs)
                return;
            _layoutCuts.Clear();
            _layoutCuts.AddRange(rhs._layoutCuts);
            _rolls.Clear();
            _rolls.AddRange(rhs._rolls);
            _dictAutoTSeam.Clear();
            if (rhs._dictAutoTSeam.Count != 0)
                _dictAutoTSeam = new Dictionary<ILayoutCut, ISeam>(rhs._dictAutoTSeam);
        }

        public bool NoAutoTSeam { get; set; }

        public Model.IShape RelatedShape {
            get { return _relatedShape; }
            set { _relatedShape = value; }
        }

        public RollEstimateResult Result { get { return _rollRet; } }

        public List<IRoll> Rolls { get { return _rolls; } }

        public int Duplication {
            get { return _duplication; }
            set { _duplication = value; }
        }

        public bool IsStaggerCut {
            get { return _isStaggerCut; }
            set { _isStaggerCut = value; }
        }

        /// <summary>
        /// Null unless this is a stagger cut whose related shape is a plan region; it picks the
        /// allocated length for new rolls.
        /// </summary>
        public string StaggerDyeLot {
            get {
                if (!IsStaggerCut)
                    return null;
                IPlanRegion region = _relatedShape as IPlanRegion;
                if (region == null)
                    return null;
                return region.StaggerDyeLot;
            }
        }
        public bool StaggerUsingDyeLot {
            get {
                if (!IsStaggerCut) return false;
                IPlanRegion region = _relatedShape as IPlanRegion;
                if (region == null) return false;
                return region.StaggerUsingDyeLot;
            }
        }

        /// <summary>
        /// Returns null rather than an empty list when no roll has the dye lot, so callers must
        /// check for null.
        /// </summary>
        public List<IRoll> GetDyelotRolls(string dyelot) {
            List<IRoll> ret = null;
            for (int i = 0; i < _rolls.Count; ++i) {
                IRoll roll = _rolls[i];
                if (roll.Dyelot == dyelot) {
                    if (ret == null)
                        ret = new List<IRoll>();
                    ret.Add(roll);
                }
            }
            return ret;
        }


        /// <summary>
        /// Sum of each roll's used linear length; this is the score that trials are compared by.
        /// </summary>
        public double GetTotalRollCutLength(IRollEstimateResult ret) {
            double total = 0.0;
            for (int i = 0; i < _rolls.Count; ++i) {
                total += _rolls[i].GetUsedLinearLength(ret);
            }
            return total;
        }

        public int RollCutCount {
            get { int roKount = 0; for (int i = 0; i < _rolls.Count; i++) roKount += _rolls[i].RollCuts.Count; return roKount; }
        }

        public int LayoutCutsCount { get { return _layoutCuts.Count; } }

        /// <summary>
        /// Maps a flat index onto the rolls in order by subtracting each roll's roll-cut count.
        /// Example: with rolls holding 2 and 3 roll cuts, index 3 becomes index 1 of the second
        /// roll. An index past the end gives null.
        /// </summary>
        public IRollCut GetRollCut(int indRc) {
            for (int i = 0; i < _rolls.Count; ++i) {
                IRoll roll = _rolls[i];
                if (indRc < roll.RollCuts.Count)
                    return roll.RollCuts[indRc];

                indRc -= roll.RollCuts.Count;
            }
            return null;
        }

        /// <summary>
        /// Trial zero uses the default ordering. Non-stagger plans add area order, then height
        /// order unless speed is Fastest, then width order when speed is above Balanced. Example:
        /// 4000 cuts with a speed above Balanced is capped to Balanced, which gives three trials.
        /// </summary>
        public void EstimateLayoutCuts(EstimatingEventArgs args) {
            List<RollsData> datas = new List<RollsData>();
            datas.Add(new RollsData(this, null));

            RollEstSpeedOption speed = _rollRet.LayoutOptions.SpeedOption;

            // This relies on the speed enum's numeric order. Above 6000 cuts only the fastest mode
            // runs; above 3000 the speed is capped at Balanced.
            if (datas[0].LayoutCutsCount > 6000)
                speed = RollEstSpeedOption.Fastest;
            else if (datas[0].LayoutCutsCount > 3000)
                speed = (RollEstSpeedOption)Math.Min((int)speed, (int)RollEstSpeedOption.Balanced);

            if (!IsStaggerCut) {
                datas.Add(new RollsData(this, new Comparison<ILayoutCut>(LayoutCut.CompareCutsByAreaDesc)));
                if (speed > RollEstSpeedOption.Fastest)
                    datas.Add(new RollsData(this, new Comparison<ILayoutCut>(LayoutCut.CompareCutsByHeightDesc)));
                if (speed > RollEstSpeedOption.Balanced)
                    datas.Add(new RollsData(this, new Comparison<ILayoutCut>(LayoutCut.CompareCutsByWidthDesc)));
            }

            // Above 6000 cuts, every trial also skips the automatic T-seam attempt.
            if (datas[0].LayoutCutsCount > 6000) {
                foreach (RollsData data in datas)
                    data.NoAutoTSeam = true;
            }

            LayoutSetting minSetting = null;
            RollsData minRet = null;
            // Each trial's positions are snapshotted right after it runs, because the next trial
            // moves the same layout cut objects. The options are copied at that point as well,
            // since trials change them. The comparison is strict, so on a tie the earlier trial
            // wins. A cancel returns before any result is adopted.
            for (int i = 0; i < datas.Count; ++i) {
                RollsData data = datas[i];
                data.EstimateLayoutCutsAutoSeam(args);
                if (args.IsCanceled)
                    return;
                data.SaveLayoutCutPosRollCutInfo();
                if (minRet == null || GeoMath.AreGeoLess(data.GetTotalRollCutLength(_rollRet), minRet.GetTotalRollCutLength(_rollRet))) {
                    minRet = data;
                    minSetting = new LayoutSetting(_rollRet.LayoutOptions);
                }
            }

            // Restoring the winner's snapshot must come before copying its result, so that the
            // shared layout cuts sit again where the winner placed them.
            minRet.RestoreLayoutCutPosRollCutInfo();
            CopyResultForm(minRet);
            _rollRet.LayoutOptions.CopyFrom(minSetting);

            // Only the T-seams recorded by the chosen plan reach the model.
            ApplyAutoTSeamOnModel();
        }

        /// <summary>
        /// For an enabled stagger cut, the region's stagger split is updated first, and the layout
        /// cut list is rebuilt from the region's cuts. A normal placement follows. If enabled, a
        /// second placement with T-seam splits is then tried from the same starting options.
        /// </summary>
        void EstimateLayoutCutsAutoSeam(EstimatingEventArgs args) {

            if (_commandEnabled && IsStaggerCut) {
                IPlanRegion region = RelatedShape as IPlanRegion;
                region.UpdateStaggerCut(new LayoutSetting(_rollRet.LayoutOptions));
                _layoutCuts.Clear();
                foreach (ICut cut in region.Cuts) {
                    ILayoutCut lc = _rollRet.GenerateLayoutCut(cut);
                    _layoutCuts.Add(lc);
                }
            }

            // curSetting holds the options before placement and autoSetting the options after it.
            // The T-seam run starts from curSetting, and rejecting that run puts back autoSetting.
            LayoutSetting curSetting = new LayoutSetting(_rollRet.LayoutOptions);
            EstimateLayoutCutsInner(args);
            LayoutSetting autoSetting = new LayoutSetting(_rollRet.LayoutOptions);

            if (args.IsCanceled)
                return;
            // This snapshot is needed because the T-seam run reuses the unsplit layout cut objects
            // and moves them.
            SaveLayoutCutPosRollCutInfo();
            if (_commandEnabled && !NoAutoTSeam) {
                RollsData autoData = new RollsData(this);
                double minCutWidth;
                if (ApplyAutoTSeamInner(autoData, out minCutWidth)) {
                    _rollRet.LayoutOptions.CopyFrom(curSetting);
                    autoData.EstimateLayoutCutsInner(args);
                    // The split plan is kept only if it saves more than half the narrowest new
                    // cut's width. Example: normal 1000, split 980, narrowest cut 50. Since 980 +
                    // 25 is not below 1000, the normal positions and options are restored.
                    if (autoData.GetTotalRollCutLength(null) + minCutWidth / 2 < GetTotalRollCutLength(null)) {
                        CopyResultForm(autoData);
                    } else {
                        RestoreLayoutCutPosRollCutInfo();
                        _rollRet.LayoutOptions.CopyFrom(autoSetting);
                    }
                }
            }
        }

        private void SaveLayoutCutPosRollCutInfo() {
            _lstCutPosRollCutInfo.Clear();
            for (int i = 0; i < _layoutCuts.Count; ++i) {
                ILayoutCut lc = _layoutCuts[i];
                _lstCutPosRollCutInfo.Add(new LayoutCutPosRollCutInfo(lc));
            }
        }
        /// <summary>
        /// Moves each snapshotted layout cut back by the difference between its saved and current
        /// bottom-left, and reassigns its saved roll cut. The snapshot is then dropped so it cannot
        /// be applied twice.
        /// </summary>
        private void RestoreLayoutCutPosRollCutInfo() {
            for (int i = 0; i < _lstCutPosRollCutInfo.Count; ++i) {
                LayoutCutPosRollCutInfo info = _lstCutPosRollCutInfo[i];
                info._lc.GeoInfo.Offset(info._pos - info._lc.GeoInfo.BoundingRect.BottomLeft);
                info._lc.RollCut = info._rollCut;
            }
            _lstCutPosRollCutInfo.Clear();
        }

        /// <summary>
        /// Progress is reported for each cut. A false return from OnEstimating stops placement and
        /// leaves the remaining cuts unplaced.
        /// </summary>
        private void EstimateLayoutCutsInner(EstimatingEventArgs args) {
            if (_sorter != null)
                _layoutCuts.Sort(_sorter);
            else
                _layoutCuts.Sort(new StableComparer<ILayoutCut>(_layoutCuts, LayoutCutStaggerableTSeamCmper));

            args.Description = string.Format("{0} {1} cuts", args.ProductInfo, _layoutCuts.Count);
            args.TotalStep = _layoutCuts.Count;
            for (int i = 0; i < _layoutCuts.Count; ++i) {
                args.CurrentStep = i;
                if (!_rollRet.OnEstimating(args)) // no cancel
                    return;

                ILayoutCut lc = _layoutCuts[i];
                // In non-stagger plans, any of the last three cuts that is lower than half the
                // roll height is placed by a search across all rolls at once. Example: with 10
                // cuts, indices 7, 8 and 9 qualify.
                bool derection = !IsStaggerCut && i >= _layoutCuts.Count - 3 && GeoMath.AreGeoLess(lc.GeoInfo.BoundingRect.Height, _rollRet.RollHeight / 2.0);
                this.PlaceLayoutCut(lc, derection);
            }
        }

        /// <summary>
        /// Staggerable cuts come first. Among equals, cuts whose parent seam is not automatic come
        /// before those whose parent seam is. A null layout cut or cut counts as not staggerable
        /// and as having no seam.
        /// </summary>
        static int LayoutCutStaggerableTSeamCmper(ILayoutCut lhs, ILayoutCut rhs) {
            ICut lhsC = lhs == null ? null : lhs.Cut, rhsC = rhs == null ? null : rhs.Cut;
            bool staggerableLhs = lhsC != null && lhsC.IsStaggerable;
            bool staggerableRhs = rhsC != null && rhsC.IsStaggerable;
            int ret = (staggerableLhs ? 0 : 1) - (staggerableRhs ? 0 : 1);
            if (ret != 0)
                return ret;

            ISeam tSeamLhs = lhsC == null ? null : lhsC.ParentSeam;
            ISeam tSeamRhs = rhsC == null ? null : rhsC.ParentSeam;
            bool autoTSeamLhs = tSeamLhs != null && tSeamLhs.IsAutoSeam;
            bool autoTSeamRhs = tSeamRhs != null && tSeamRhs.IsAutoSeam;
            return (autoTSeamLhs ? 1 : 0) - (autoTSeamRhs ? 1 : 0);
        }

        /// <summary>
        /// A negative value or double.MaxValue means no limit and is passed on as null.
        /// </summary>
        double? MaxCutDistance {
            get {
                double maxCutDist = _rollRet.LayoutOptions.MaxRollCutDistance;
                if (maxCutDist < 0 || maxCutDist == double.MaxValue)
                    return null;
                return maxCutDist;
            }
        }

        /// <summary>
        /// Non-stagger cuts go to the first existing roll that accepts them; with rollsOpt, the
        /// roll is chosen by one search across all rolls. A non-head stagger cut is placed at y = 0
        /// against the right edge of the last roll's last roll cut, if the remaining length fits. A
        /// stagger head always starts a new roll.
        /// </summary>
        private IRoll PlaceLayoutCut(ILayoutCut lc, bool rollsOpt) {
            if (!rollsOpt) {
                if (!IsStaggerCut) {
                    for (int j = 0; j < _rolls.Count; ++j) {
                        IRoll roll = _rolls[j];
                        if (RollLayoutObj.PlaceCut(roll, lc, false, MaxCutDistance))
                            return roll;
                    }
                } else if (!lc.Cut.IsStaggerHead) {
                    if (_rolls.Count > 0) {
                        IRoll roll = _rolls[_rolls.Count - 1];
                        double lastRight = 0;
                        if (roll.RollCuts.Count > 0) lastRight = roll.RollCuts[roll.RollCuts.Count - 1].BoundingRect.Right;
                        if (GeoMath.AreGeoGreaterOrEqual(roll.Width - lastRight, lc.GeoInfo.BoundingRect.Width)) {
                            Point2d pos = new Point2d(lastRight, 0);
                            lc.GeoInfo.Offset(pos - lc.GeoInfo.BoundingRect.BottomLeft);
                            roll.AddLayoutCut(lc);
                            return roll;
                        }
                    }
                }
            } else {
                IRoll roll = RollLayoutObj.PlaceCut(_rolls, lc, MaxCutDistance);
                if (roll != null)
                    return roll;
            }

            // A new roll takes an allocated dye-lot length when staggering by dye lot, otherwise
            // the default length. With no allocation entry (index below 0), a non-stagger roll is
            // capped at MaxRollCutLength but made one unit longer than a wider cut. Example:
            // default 3000, cap 2000, cut width 2500 gives 2501.
            RollDyeLotLenInd ssRollLen;
            if (StaggerUsingDyeLot)
                ssRollLen = _rollRet.LayoutOptions.AllocationInfo.GetRollDyeLotLenInd(StaggerDyeLot, _rollRet.RollProduct.LengthMargin, _rollRet.DefaultRollLength);
            else
                ssRollLen = new RollDyeLotLenInd(null, _rollRet.DefaultRollLength, -1);

            if (ssRollLen.Index < 0) {
                double value = _rollRet.DefaultRollLength;
                if (!IsStaggerCut) {
                    value = Math.Min(_rollRet.LayoutOptions.MaxRollCutLength, value);
                    if (GeoMath.AreGeoGreater(lc.GeoInfo.BoundingRect.Width, value))
                        value = lc.GeoInfo.BoundingRect.Width + 1;
                }
                ssRollLen = new RollDyeLotLenInd(null, value, -1);
            }
            IRoll newRoll = new Roll(ssRollLen.Length, _rollRet.RollHeight, _rollRet.RollProduct.LengthMargin, _rollRet.RollProduct.WidthMargin);
            newRoll.Dyelot = ssRollLen.DyeLot;
            // The chosen allocation entry is consumed, so the next new roll takes a different one.
            _rollRet.LayoutOptions.AllocationInfo.RemoveDyeLot(ssRollLen);
            newRoll.PlaceLayoutCut(lc, true, MaxCutDistance);
            _rolls.Add(newRoll);
            return newRoll;
        }

        /// <summary>
        /// Only the three rightmost layout cuts of each roll, ordered by right edge, may be split.
        /// A split cut is replaced by layout cuts for its sub cuts; every other cut is carried over
        /// unchanged. minTCutWith ends as the narrowest sub cut width. Returns false when nothing
        /// was split.
        /// </summary>
        private bool ApplyAutoTSeamInner(RollsData autoTSeamData, out double minTCutWith) {
            minTCutWith = double.MaxValue;
            autoTSeamData._layoutCuts.Clear();
            autoTSeamData._dictAutoTSeam.Clear();

            List<ILayoutCut> lcCandidates = new List<ILayoutCut>();
            List<ICut> cuts = new List<ICut>();
            List<ISeam> seams = new List<ISeam>();
            for (int j = 0; j < _rolls.Count; ++j) {
                IRoll roll = _rolls[j];
                List<ILayoutCut> lst = new List<ILayoutCut>(roll.LayoutCuts);
                lst.Sort(LayoutCut.CompareCutsByRightAsc);
                if (lst.Count > 3)
                    lst.RemoveRange(0, lst.Count - 3);
                lcCandidates.AddRange(lst);
            }
            foreach (ILayoutCut lc in _layoutCuts) {
                if (lcCandidates.Contains(lc)) {
                    ISeam newRootSeam;
                    if (AutoTSeam(lc, out newRootSeam, seams, cuts) && newRootSeam != null) {
                        autoTSeamData._dictAutoTSeam.Add(lc, newRootSeam);
                        for (int j = 0; j < cuts.Count; ++j) {
                            ICut cut = cuts[j];
                            ((Model.IShape)cut).Parent = lc.Cut.PlanRegion;
                            ILayoutCut lcSub = _rollRet.GenerateLayoutCut(cut);
                            lcSub.Failed = lc.Failed;
                            autoTSeamData._layoutCuts.Add(lcSub);
                            minTCutWith = Math.Min(lcSub.GeoInfo.BoundingRect.Width, minTCutWith);
                            ((Model.IShape)cut).Parent = null;
                        }
                        continue;
                    }
                }

                autoTSeamData._layoutCuts.Add(lc);
            }
            if (autoTSeamData._dictAutoTSeam.Count == 0)
                return false;

            return true;
        }

        /// <summary>
        /// Rejects duplicated cuts, regions without seam optimisation or T-seam allowance, stair
        /// regions, pattern-matched products, cuts already under a T-seam that is not a length-rule
        /// seam, and cuts narrower than twice the minimum cut length.
        /// </summary>
        private bool IsNeedTSeam(ILayoutCut lc) {
            if (lc.DuplicationIndex >= 0 || !lc.Cut.PlanRegion.AutoOptimizeSeam || _rollRet.LayoutOptions.MaxTSeamCount <= 0
                || lc.Cut.PlanRegion is IStairPlanRegion || _rollRet.RollProduct.HasPattern && _rollRet.LayoutOptions.PatternMatchRoundup != RollPatternRoundUp.None)
                return false;

            ISeam ps = lc.Cut.ParentSeam;
            for (; ps != null; ps = ps.ParentSeam) {
                if (ps.SeamType == SeamType.TSeam && !ps.IsLengthRuleSeam)
                    return false;
            }

            Rect2d rect = lc.GeoInfo.BoundingRect;
            double minCutLength = FepShape.Settings.GetSeamSetting(_rollRet.RollProduct).MinCutLength;

            if (rect.Width < minCutLength * 2.0)
                return false;

            // This column spans the cut's x-range over the full roll height; a cut filling more
            // than half of it is not split.
            Rect2d rectRoll = new Rect2d(lc.GeoInfo.BoundingRect.XInterval, new Interval(0, _rollRet.RollHeight));
            double area = rectRoll.Width * rectRoll.Height;
            if (lc.GeoInfo.SignedArea > area / 2.0)
                return false;

            rectRoll.Inflate(GeoMath.GEO_LEN_TOLERANCE * 10.0);
            Polygon2d polygon2d = new Polygon2d(rectRoll);
            Poly2dInfo polyInfo = polygon2d.PolyInfo;
            Rect2d rectLc = rectRoll;
            rectLc.Inflate(-GeoMath.GEO_LEN_TOLERANCE);
            double lcArea = lc.GeoInfo.SignedArea;
            // lcArea starts at the cut's own area. It adds the signed areas that GetBoolean
            // returns for every other layout cut of the same roll cut whose bounding box overlaps
            // the column.
            for (int i = 0; i < lc.RollCut.LayoutCuts.Count; i++) {
                ILayoutCut lc1 = lc.RollCut.LayoutCuts[i];
                if (lc1 == lc)
                    continue;

                if (!lc1.GeoInfo.BoundingRect.Overlaps(rectLc))
                    continue;

                List<Polygon2dObj> union = new List<Polygon2dObj>();
                List<Polygon2dObj> Intersection = new List<Polygon2dObj>();
                GeoApiPoly.GetBoolean(polyInfo, lc1.GeoInfo, union, Intersection, true, true, false, false, true);
                foreach (Polygon2dObj p in union) {
                    lcArea += p.SignedArea;
                }
                foreach (Polygon2dObj p in Intersection) {
                    lcArea += p.SignedArea;
                }
            }
            // The split needs at least 1.1 times the cut's area left free. Example: column 40000,
            // cut 10000, lcArea 25000. The free 15000 is not below 11000, so a T-seam is wanted.
            if (area - lcArea < lc.GeoInfo.SignedArea * 1.1)
                return false;

            return true;
        }

        /// <summary>
        /// The piece count is how many cut heights fit in the roll height, at most MaxTSeamCount +
        /// 1. With a positive minimum cut length, it is also at most how many minimum lengths fit
        /// in the width less the margin. Example: height 400 and cut height 120 give 3;
        /// MaxTSeamCount 1 caps it at 2; width 500, margin 20 and minimum 300 give 1, so no split.
        /// </summary>
        private bool AutoTSeam(ILayoutCut lc, out ISeam newRootSeam, IList<ISeam> seams, IList<ICut> cuts) {
            newRootSeam = null;
            if (!IsNeedTSeam(lc))
                return false;

            int maxSplitCount = (int)Math.Floor(_rollRet.RollHeight / lc.GeoInfo.BoundingRect.Height);
            maxSplitCount = Math.Min(_rollRet.LayoutOptions.MaxTSeamCount + 1, maxSplitCount);
            if (maxSplitCount <= 1)
                return false;

            double minCutLength = FepShape.Settings.GetSeamSetting(_rollRet.RollProduct).MinCutLength;
            if (GeoMath.AreGeoGreater(minCutLength, 0)) {
                double seamMargin = _rollRet.LayoutOptions.CutLengthMargin;
                maxSplitCount = Math.Min((int)Math.Floor((lc.GeoInfo.BoundingRect.Width - seamMargin) / minCutLength), maxSplitCount);
            }

            if (maxSplitCount <= 1)
                return false;

            // On success, the new seams are flagged automatic.
            if (SeamTree.CalcEventTSeam(lc.Cut, maxSplitCount, out newRootSeam, seams, cuts)) {
                for (int i = 0; i < seams.Count; ++i) {
                    seams[i].IsAutoSeam = true;
                }
                for (int i = 0; i < cuts.Count; ++i) {
                    cuts[i].IsStaggerable = false; ////防止新生成的Cut再变化.
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// For each recorded split, the cut's node is replaced by the new root seam. The plan
        /// region, read before the replacement, then rebuilds its seams and cuts from the seam tree
        /// root.
        /// </summary>
        public void ApplyAutoTSeamOnModel() {
            foreach (KeyValuePair<ILayoutCut, ISeam> kv in _dictAutoTSeam) {
                ICut cut = kv.Key.Cut;
                IPlanRegion pRegion = cut.PlanRegion;
                SeamTree.ReplaceChildNode(cut, kv.Value);
                if (pRegion != null)
                    pRegion.UpdateSeamsCutsBySeamTreeRoot();
            }
        }

        /// <summary>
        /// Returns null for no plans or a single empty plan. A single plan is returned as it is
        /// when nothing would change it: no duplication, length option, length or distance limit,
        /// length mismatch, round-up or allocation. Otherwise stagger plans are sorted first, a
        /// merged plan with no rolls is built, and each plan's roll cuts are placed onto it in
        /// turn.
        /// </summary>
        public static RollsData CompactRolls(List<RollsData> datas, LayoutSetting setting, IRollProduct product) {
            if (datas == null || datas.Count == 0 || datas.Count == 1 && datas[0].RollCutCount == 0)
                return null;
            if (datas.Count == 1 && datas[0].Duplication == 1 && setting.RollLengthOption == RollLengthOption.None && (setting == null || GeoMath.AreGeoGreaterOrEqual(setting.MaxRollCutLength, datas[0].Result.DefaultRollLength)) && (setting == null || setting.MaxRollCutDistance == double.MaxValue) && GeoMath.AreGeoEqual(datas[0].Result.RollProduct.Length, datas[0].Result.RollProduct.EstimatingLength) && (setting == null || GeoMath.AreGeoEqual(setting.RollCutRoundUp, 0.0)) && (setting.RollLengthOption != RollLengthOption.RollAllocation || setting.AllocationInfo.Datas.Count == 0))
                return datas[0];

            datas.Sort(new StableComparer<RollsData>(datas, (RollsData l, RollsData r) => { return (r.IsStaggerCut ? 1 : 0) - (l.IsStaggerCut ? 1 : 0); }));

            RollsData ret = new RollsData(datas, false);
            ret.CompactAllowMixing = setting.RollCutOption == RollEstRollCutOption.None;

            // Allocation entries are copied so that decrementing RollCount leaves the setting
            // unchanged. Dye lot numbers are trimmed and kept once each; empty ones are dropped.
            List<RollAllocationData> lstAlloc = new List<RollAllocationData>();
            List<string> dyelots = new List<string>();
            DyeLotMixOption mixOpt = DyeLotMixOption.None;
            if (setting.RollLengthOption == RollLengthOption.RollAllocation) {
                mixOpt = setting.AllocationInfo.DyeLotMixOption;
                for (int j = 0; j < setting.AllocationInfo.Datas.Count; ++j) {
                    RollAllocationData data = setting.AllocationInfo.Datas[j];
                    string dl = data.DyeLotNum.Trim();
                    if (!string.IsNullOrEmpty(dl) && !dyelots.Contains(dl))
                        dyelots.Add(dl);
                    lstAlloc.Add(new RollAllocationData(data));
                }
            }

            // A roll's first cut also counts half the length margin. Example: step 100, margin 20,
            // first cut 235. (235 + 10) / 100 = 2.45, rounded up to 3, gives 300 - 10 = 290. A
            // later cut of 235 gives 300.
            Func<double, bool, double> rollCutRoundUp = null;
            if (GeoMath.AreGeoGreater(setting.RollCutRoundUp, 0.0)) {
                rollCutRoundUp = (double orgLen, bool isFirst) => {
                    double roundLen = setting.RollCutRoundUp;
                    if (GeoMath.AreGeoLessOrEqual(roundLen, 0))
                        return orgLen;

                    double lenMargin = isFirst ? product.LengthMargin / 2.0 : 0.0;
                    double newLen = GeoMath.RoundUpInt((orgLen + lenMargin) / roundLen) * roundLen - lenMargin;
                    return newLen;
                };
            }

            // A plan with Duplication n is placed n - 1 times as clones, then once with its own
            // layout cuts.
            for (int i = 0; i < datas.Count; ++i) {
                RollsData data = datas[i];
                for (int j = 1; j < data.Duplication; ++j)
                    PlaceRollCut(ret, datas[i], rollCutRoundUp, mixOpt, dyelots, lstAlloc, true);
                PlaceRollCut(ret, datas[i], rollCutRoundUp, mixOpt, dyelots, lstAlloc, false);
            }

            if (setting.RollLengthOption == RollLengthOption.HalfLength)
                UseHalfLengthIfPossbile(ret);

            return ret;

        }

        static void UseHalfLengthIfPossbile(RollsData ret) {
            foreach (IRoll roll in ret.Rolls)
                roll.MakeHalfLength(ret._rollRet.RollProduct.LengthMargin);
        }

        /// <summary>
        /// When dye lots are kept apart, each lot is tried in turn. Then the undivided case is
        /// tried, which may add default-length rolls. If that also fails, every source roll is
        /// copied as a new roll of the same size, with its roll cuts appended.
        /// </summary>
        private static void PlaceRollCut(RollsData data, RollsData src, Func<double, bool, double> rollCutRoundUp, DyeLotMixOption mixOpt, List<string> dyelots, List<RollAllocationData> lstAlloc, bool duplicated) {
            if (src.RollCutCount == 0)
                return;
            List<double> srcLens = new List<double>();
            for (int j = 0; j < src.RollCutCount; ++j)
                srcLens.Add(src.GetRollCut(j).RollCutLength);
            if (mixOpt == DyeLotMixOption.None || (mixOpt == DyeLotMixOption.Sequential && !src.IsStaggerCut)) {
                for (int i = 0; i < dyelots.Count; ++i)
                    if (PlaceRollCut(data, src, srcLens, rollCutRoundUp, DyeLotMixOption.None, dyelots[i], lstAlloc, duplicated)) return;
            }

            if (PlaceRollCut(data, src, srcLens, rollCutRoundUp, mixOpt, string.Empty, lstAlloc, duplicated))
                return;

            for (int i = 0; i < src.Rolls.Count; ++i) {
                IRoll roll = src.Rolls[i];
                Roll rNew = new Roll(roll.Width, roll.Height, roll.Margin.Width, roll.Margin.Height);
                for (int j = 0; j < roll.RollCuts.Count; ++j)
                    PlaceRollCutOnEnd(roll.RollCuts[j], rNew, rollCutRoundUp, duplicated);
                data.Rolls.Add(rNew);
            }
        }

        /// <summary>
        /// totalLen is the length the plan needs: each roll cut rounded up to the plan's step when
        /// not staggering, otherwise the used length. Stagger plans are never rounded, so their
        /// cuts keep their relative positions. If a single candidate roll has room for all of it,
        /// the whole plan goes onto that roll.
        /// </summary>
        private static bool PlaceRollCut(RollsData data, RollsData src, List<double> srcLens, Func<double, bool, double> rollCutRoundUp, DyeLotMixOption mixOpt, string dyelot, List<RollAllocationData> lstAlloc, bool duplicated) {
            double totalLen = 0.0;
            double roundLen = src.Result.LayoutOptions.RollCutRoundUp;
            if (!src.IsStaggerCut && GeoMath.AreGeoGreater(roundLen, 0.0)) {
                foreach (IRoll roll in src.Rolls) {
                    foreach (IRollCut rc in roll.RollCuts)
                        totalLen += (GeoMath.RoundUpInt(rc.RollCutLength / roundLen)) * roundLen;
                }
            } else {
                totalLen = src.GetTotalRollCutLength(null);
            }

            if (src.IsStaggerCut)
                rollCutRoundUp = null;

            List<IRoll> dyelotRolls = null;
            switch (mixOpt) {
                case DyeLotMixOption.None:
                case DyeLotMixOption.Sequential:
                    dyelotRolls = data.GetDyelotRolls(dyelot);
                    break;
                default:
                    dyelotRolls = new List<IRoll>(data.Rolls);
                    break;
            }

            for (int i = 0; dyelotRolls != null && i < dyelotRolls.Count; ++i) {
                IRoll roll = dyelotRolls[i];
                if (GeoMath.AreGeoGreaterOrEqual(roll.RemainedSpace, totalLen)) {
                    PlaceCutsOnRollEnd(src, roll, rollCutRoundUp, duplicated);
                    return true;
                }
            }

            // Otherwise the roll cuts are spread over spaces. These are the remaining lengths of
            // candidate rolls (all of them with mixing, only the last without, none for stagger
            // plans), then each allocated roll of the dye lot as its length less one margin,
            // skipping rolls under two margins. For an empty dye lot, one default-length space per
            // roll cut follows, treated as unlimited.
            List<double> items = new List<double>();
            List<object> rollLenInfos = new List<object>();

            if (!src.IsStaggerCut && dyelotRolls != null && dyelotRolls.Count > 0) {
                for (int i = data.CompactAllowMixing ? 0 : dyelotRolls.Count - 1; i < dyelotRolls.Count; ++i) {
                    IRoll roll = dyelotRolls[i];
                    if (GeoMath.AreGeoLessOrEqual(roll.RemainedSpace, 0))
                        continue;
                    items.Add(roll.RemainedSpace);
                    rollLenInfos.Add(roll);
                }
            }

            double rollMarginLen = data._rollRet.RollProduct.LengthMargin;
            for (int k = 0; lstAlloc != null && k < lstAlloc.Count; ++k) {
                RollAllocationData alloc = lstAlloc[k];
                if ((mixOpt == DyeLotMixOption.None || (mixOpt == DyeLotMixOption.Sequential && !src.IsStaggerCut)) && dyelot != alloc.DyeLotNum.Trim())
                    continue;
                for (int i = 0; i < alloc.RollCount; ++i) {
                    if (alloc.RollLength.Value < rollMarginLen * 2)
                        continue;
                    items.Add(alloc.RollLength.Value - rollMarginLen);
                    rollLenInfos.Add(alloc);
                }
            }

            int infinitBegin = items.Count;
            if (string.IsNullOrEmpty(dyelot)) {
                double infDyeLot = src.Result.DefaultRollLength;
                for (int i = 0, len = srcLens.Count; i < len; ++i) {
                    items.Add(infDyeLot);
                    rollLenInfos.Add(null);
                }
            }

            // orgLens keeps the full space lengths for building new rolls, because LinearLayout
            // subtracts from items.
            List<double> orgLens = new List<double>(items);
            List<List<int>> placeInfo = LinearLayout(items, srcLens, rollCutRoundUp, infinitBegin);
            if (placeInfo == null || placeInfo.Count != items.Count)
                return false;

            // New rolls go right after the first candidate roll if that roll received cuts,
            // otherwise at the end; later new rolls follow in order.
            int dstIndRoll = data.Rolls.Count;
            if (rollLenInfos[0] is IRoll && placeInfo.Count > 0 && placeInfo[0] != null && placeInfo[0].Count != 0)
                dstIndRoll = data.Rolls.IndexOf(rollLenInfos[0] as IRoll) + 1;

            for (int i = 0; i < placeInfo.Count; ++i) {
                List<int> indItems = placeInfo[i];

                if (indItems == null || indItems.Count == 0)
                    continue;

                object rlInfo = rollLenInfos[i];

                RollAllocationData alloc = rlInfo as RollAllocationData;
                if (alloc != null)
                    alloc.RollCount--;

                IRoll targetRoll = rlInfo as IRoll;
                if (targetRoll == null) {
                    targetRoll = new Roll(orgLens[i], src.Result.RollHeight, src.Result.RollProduct.LengthMargin, src.Result.RollProduct.WidthMargin);
                    if (alloc != null)
                        targetRoll.Dyelot = alloc.DyeLotNum.Trim();
                    data.Rolls.Insert(dstIndRoll, targetRoll);
                    dstIndRoll++;
                }

                for (int j = 0; j < indItems.Count; ++j) {
                    PlaceRollCutOnEnd(src.GetRollCut(indItems[j]), targetRoll, rollCutRoundUp, duplicated);
                }
            }
            return true;
        }


        /// <summary>
        /// First-fit packing. It returns the indices of the items placed in each space (null for
        /// none), or null when the total space is short or an item finds no space. The round-up
        /// callback learns whether the space is still empty, so the first item gets the margin
        /// share.
        /// </summary>
        private static List<List<int>> LinearLayout(List<double> spaces, List<double> items, Func<double, bool, double> itemRoundUp, int infinitBegin) {
            double sufSum = 0.0;
            for (int i = 0; i < spaces.Count; ++i)
                sufSum += spaces[i];

            double itemSum = 0.0;
            for (int i = 0; i < items.Count; ++i)
                itemSum += items[i];

            if (GeoMath.AreGeoLess(sufSum, itemSum))
                return null;

            List<List<int>> ret = new List<List<int>>(spaces.Count);
            for (int i = 0; i < spaces.Count; ++i)
                ret.Add(null);

            for (int i = 0; i < items.Count; ++i) {
                double item = items[i];
                Func<double, int, double> fRoundTp = null;
                if (itemRoundUp != null)
                    fRoundTp = (double orgLen, int indPlc) =>
                        itemRoundUp(orgLen, ret[indPlc] == null);
                int ind = PlaceItem(spaces, item, fRoundTp, infinitBegin);
                if (ind < 0)
                    return null;
                List<int> mp = ret[ind];
                if (mp == null) {
                    mp = new List<int>();
                    ret[ind] = mp;
                }
                mp.Add(i);
            }
            return ret;
        }

        /// <summary>
        /// Takes the first space at least as long as the item. Failing that, it takes the largest
        /// positive space from infinitBegin on, keeping the first on ties. The fit test uses the
        /// unrounded length but subtracts the rounded one, so a space can go negative. Example:
        /// spaces [50, 300, 300], infinitBegin 1, item 400: index 1 is chosen and left at -100.
        /// </summary>
        private static int PlaceItem(List<double> spaces, double item, Func<double, int, double> itemRoundUp, int infinitBegin) {
            int ind = -1;
            for (int i = 0; i < spaces.Count; ++i) {
                double sp = spaces[i];
                if (GeoMath.AreGeoGreaterOrEqual(sp, item)) {
                    ind = i;
                    break;
                }
            }

            if (ind < 0 && infinitBegin >= 0 && infinitBegin < spaces.Count) {
                double max = 0.0;
                for (int i = infinitBegin; i < spaces.Count; ++i) {
                    if (GeoMath.AreGeoGreater(spaces[i], max)) {
                        ind = i;
                        max = spaces[i];
                    }
                }
            }

            if (ind >= 0) {
                if (itemRoundUp != null)
                    spaces[ind] -= itemRoundUp(item, ind);
                else
                    spaces[ind] -= item;
            }

            return ind;
        }

        private static void PlaceCutsOnRollEnd(RollsData src, IRoll roll, Func<double, bool, double> rollCutRoundUp, bool duplicated) {
            for (int i = 0; i < src.RollCutCount; ++i)
                PlaceRollCutOnEnd(src.GetRollCut(i), roll, rollCutRoundUp, duplicated);
        }

        /// <summary>
        /// Skips null or empty roll cuts and ones already on the roll. The roll cut is shifted so
        /// its left edge meets the last roll cut's right edge, or 0 on an empty roll. With
        /// round-up, the extra length, capped by the remaining space, goes before the cut. Example:
        /// last right 500, left 100, width 235 rounded to 300: shift 400 + 65 = 465. Duplicated
        /// placements clone each layout cut so the source keeps its own.
        /// </summary>
        private static void PlaceRollCutOnEnd(IRollCut rc, IRoll roll, Func<double, bool, double> rollCutRoundUp, bool duplicated) {
            if (rc == null || rc.LayoutCuts.Count == 0 || rc.Roll == roll)
                return;

            double lastRight = roll.RollCuts.Count == 0 ? 0 : roll.RollCuts[roll.RollCuts.Count - 1].BoundingRect.Right;
            double moveLen = lastRight - rc.BoundingRect.Left;
            if (rollCutRoundUp != null) {
                double orgLen = rc.BoundingRect.Width;
                double roundTp = rollCutRoundUp(orgLen, roll.RollCuts.Count == 0);
                roundTp = Math.Min(roundTp, roll.RemainedSpace);
                moveLen += roundTp - orgLen;
            }

            Vector2d mv = new Vector2d(moveLen, 0.0);
            for (int i = 0; i < rc.LayoutCuts.Count; ++i) {
                ILayoutCut lc = rc.LayoutCuts[i];
                if (duplicated)
                    lc = lc.Clone();
                lc.GeoInfo.Offset(mv);
                roll.AddLayoutCut(lc);
            }
        }
    }
}
#pragma warning restore 0219
