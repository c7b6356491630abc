/*
 * Holds a project model: its worksheets, its estimate areas, and the project copies of products,
 * tile patterns and multi-products. Each of those three lists is kept sorted by FepID so lookups
 * can binary-search it. Shape hooks and finished commands feed UpdateProjectProducts, which
 * rebuilds the lists from what every estimate area reports as assigned and keeps older entries
 * that are still worth holding. Estimation gathers the results linked to the changed ones through
 * parent and addon relations, orders parents first, prepares all of them and then estimates each
 * in turn. Product edits go through the command manager as paired redo and undo actions. FromXml
 * loads with _loadingFromXml set, so shape hooks stay quiet until one final UpdateProjectProducts.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.Compression;
using System.Xml;
using Gartatec.Collections;
using Gartatec.Fep.Model;
using Gartatec.Fep.Model.Shapes;
using Gartatec.GeometryLib;
using Gartatec.Measurement;
using Gartatec.Production;
using Gartatec.Revertible;
using Gartatec.Xmlable;
using MP = Gartatec.Production.IMultiProduct;

namespace Gartatec.Fep.FepModel
{
    /// <summary>
    /// FepModelClass 的摘要说明。
    /// FepModelClass 已经实现了 IProductCollection 接口，其中包含的 Products 和 TilePattern 本质上来自：
    ///    1.Plan中识别的Product
    ///    2.其他外部导入的Product
    /// Project 需要确保的几点：
    ///    1.Plan中某Product属性修改后归类的Product与用户选择的归类可能存在差异（是否使用新属性的计价Product，Addons是否有变化），需要处理。
    ///    2.基于复合Tile的UserDefinedTilePattern可能引起二义性，一方面明确定义，另一方面需要在加载及使用过程中确保没有二义性。
    ///    3.确保Plan上所有Product均属于Products集合或TilePatterns集合中。
    ///    4.确保每个Congruent组中最多只有一个Product被指定为Base状态，即UseProductActualSize为false。
    /// FepModelClass 的此项功能可以通过 UpdateProjectProducts 方法实现, 此方法应该在以下情形先后执行：
    /// 1.读取工程完成后。
    /// 2.调用SetShapeLayerId后。
    /// 3.检测用户修改某个Plan元素的AssignedProduct属性后。
    /// 4.检测用户修改某个复合Tile的任意属性后。
    /// 
    /// 概念说明：
    /// 1.工程中的Products集合和TilePatterns集合作为Assignment的AssignedProduct都是基准（base）的Product，即UseProductActualSize为false。
    /// </summary>
    [Xmlable("FepModel", IsUnique = true)]
    public class FepModel : ShapeModel, IFepModel, ITopShapesContainer
    {
        /// <summary>
        /// Default cap of 0.2 held with precision 2. It is the initial value of
        /// _addonByProdUsageWasteCap, the fallback when the addonByProdUsageWasteCap attribute is
        /// missing on load, and the default handed to SetAttribute on save.
        /// </summary>
        protected static readonly PrecisionDouble _defAddonByProdUsageWasteCap = new PrecisionDouble(0.2, 2);

        #region estimating control
        /// <summary>
        /// Chooses how EstimateAreas partitions the model: one area per layer, one per phase, or a
        /// single area keyed by the model itself. The EstimationMode setter clears every cached
        /// area when this changes.
        /// </summary>
        EstimateMode _estimateMode;
        /// <summary>
        /// Areas are created lazily by GetEstimateArea and pruned by CleanUpEstimateAreas whenever
        /// EstimateAreas is read. Stale keys can therefore linger between reads, but they are never
        /// handed out.
        /// </summary>
        Dictionary<ITopShapesContainer, IEstimateArea> _estimateAreas; // 质量控制使用：key为TopShapes容器对象
        #endregion
        /// <summary>
        /// Consulted by UpdateProjectProducts and IsTilePatternWorthKeep to decide whether an
        /// unassigned project item can be dropped because the database still holds an identical
        /// model. While it is null, nothing is dropped on those grounds.
        /// </summary>
        Gartatec.Production.IProductDatabase _curProductDatabase = null; //当前使用的ProductDatabase
        /// <summary>
        /// Persisted as the lastProductDB attribute and restored by FromXml. Nothing else in this
        /// class reads it.
        /// </summary>
        string _lastProductDB = null;
        /// <summary>
        /// Must stay sorted by ProductFepIDCmper, because GetProduct, TryAdd, AddProductInner and
        /// ExistInListWithAnotherInstance all binary-search it. ModifyProductInner and FromXml
        /// re-sort it after anything that can change an ID.
        /// </summary>
        List<IProduct> _lstProducts = null;
        /// <summary>
        /// Used as a set; the values stay null. A product in it survives UpdateProjectProducts even
        /// when the database holds an identical copy. The value type is IXmlable only so the
        /// dictionary can be written with ToChildElementDict.
        /// </summary>
        Dictionary<IProduct, IXmlable> _dictProductKept = null;
        private ListConverter<IProduct, IProduct> _readonlyPrjProds = null;
        /// <summary>
        /// Sorted by TilePatternFepIDCmper for GetTilePattern and the binary searches in TryAdd. It
        /// is re-sorted after pattern IDs change in ModifyProductInner.
        /// </summary>
        List<ITilePattern> _lstTilePatterns = null;
        private ListConverter<ITilePattern, ITilePattern> _readonlyTilePatterns = null;

        /// <summary>
        /// 用以记录在Plan区域使用的MultiProduct.
        /// </summary>
        List<IMultiProduct> _lstMultiProds = null;
        private ListConverter<IMultiProduct, IMultiProduct> _readonlyMultiProds = null;

        /// <summary>
        /// Runs once for the type and registers four model fixers with ModelFixer before any
        /// instance exists. The -1 is passed through as given.
        /// </summary>
        static FepModel()
        {
            ModelFixer.Register(typeof(BasePerimeterAddonFixer), -1);
            ModelFixer.Register(typeof(DuplicatedProductIDFixer), -1);
            ModelFixer.Register(typeof(PlanRegionOverflowFixer), -1);
            ModelFixer.Register(typeof(TileReplacementFixer), -1);
        }

        #region 构造函数

        /// <summary>
        /// Each read-only wrapper is built over its live list after that list exists. The path and
        /// worksheet lists come from field initializers, which run before this body. The measure
        /// setting is copied from the shared default rather than referenced, so editing one
        /// project's setting leaves the defaults alone.
        /// </summary>
        public FepModel()
            : base()
        {
            _estimateAreas = new Dictionary<ITopShapesContainer, IEstimateArea>();
            _lstProducts = new List<IProduct>();
            _readonlyPrjProds = new ListConverter<IProduct, IProduct>(_lstProducts, true);
            _lstTilePatterns = new List<ITilePattern>();
            _dictProductKept = new Dictionary<IProduct, IXmlable>();
            _readonlyTilePatterns = new ListConverter<ITilePattern, ITilePattern>(_lstTilePatterns, true);
            _lstMultiProds = new List<IMultiProduct>();
            _readonlyMultiProds = new ListConverter<IMultiProduct, IMultiProduct>(_lstMultiProds, true);
            _readOnlyPredefinedPaths = new ListConverter<string, string>(_lstPredefinedPaths, false);
            _readOnlyWorksheets = new ListConverter<IFepWorkSheet, IFepWorkSheet>(_worksheets, false);
            _loadingFromXml = false;
            _prjMeasureSetting.CopyFrom(FepShapeSettings.DefaultMeasureSetting);
        }
        #endregion
        #region 模型新增属性

        #region Modified
        /// <summary>
        /// A model counts as damaged if the base model is, or if the command manager of any
        /// worksheet is. The loop returns at the first damaged worksheet it finds.
        /// </summary>
        public override bool IsDamaged
        {
            get
            {
                if (base.IsDamaged)
                    return true;
                foreach (IWorkSheet ws in WorkSheets)
                {
                    if (ws.CommandMgr.IsDamaged)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Callers must dispose the returned locker. Besides the base model lock, it holds every
        /// worksheet's modification mutex until disposal.
        /// </summary>
        public override IDisposable ModifyLock()
        {
            return new FepModelModifyLocker(this);
        }

        /// <summary>
        /// Records exactly the worksheets whose mutex it entered, so Dispose leaves those same ones
        /// even if the model's worksheet list changes while the lock is held.
        /// </summary>
        protected class FepModelModifyLocker : ModelModifyLocker
        {
            bool _disposed = false;
            protected List<IWorkSheet> _wss = new List<IWorkSheet>();

            public FepModelModifyLocker(IFepModel model)
                : base(model)
            {
                foreach (IWorkSheet ws in model.WorkSheets)
                {
                    ws.CommandMgr.EnterModificationMutex();
                    _wss.Add(ws);
                }
            }

            /// <summary>
            /// The base is released first. The worksheet mutexes are left only on an explicit
            /// Dispose and only once, because _disposed is set after the first call. The finalizer
            /// path (disposing false) leaves no mutex.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                base.Dispose(disposing);
                if (!_disposed)
                {
                    if (disposing)
                    {
                        foreach (IWorkSheet ws in _wss)
                            ws.CommandMgr.LeaveModificationMutex();
                    }
                }
                _disposed = true;
            }
        }

        /// <summary>
        /// Modified is true if any worksheet is modified, even when the base flag is false. Setting
        /// false clears every worksheet as well; setting true touches only the base flag.
        /// </summary>
        public override bool Modified
        {
            get
            {
                for (int i = 0; i < _worksheets.Count; i++)
                {
                    if (_worksheets[i].Modified)
                        return true;
                }
                return base.Modified;
            }
            set
            {
                // Only clearing cascades to the worksheets, so that after Modified = false the
                // getter can return false again; a stale worksheet flag would keep it true.
                if (!value)
                {
                    for (int i = 0; i < _worksheets.Count; i++)
                    {
                        _worksheets[i].Modified = false;
                    }
                }
                base.Modified = value;
            }
        }
        #endregion
        #region IsPlanLocked

        /// <summary>
        /// Persisted as planLock and defaulting to false on load and save. The setter neither marks
        /// the model modified nor raises an event.
        /// </summary>
        private bool _isPlanLocked = false;
        public bool IsPlanLocked
        {
            get { return _isPlanLocked; }
            set { _isPlanLocked = value; }
        }
        #endregion
        #region IsImageLocked

        /// <summary>
        /// Unlike the other two locks, the image lock starts true. FromXml and ToXml use true as
        /// its default too, so an unset attribute keeps the image locked.
        /// </summary>
        private bool _isImageLocked = true;
        public bool IsImageLocked
        {
            get { return _isImageLocked; }
            set { _isImageLocked = value; }
        }
        #endregion
        #region IsSeamLocked

        private bool _isSeamLocked = false;
        public bool IsSeamLocked
        {
            get { return _isSeamLocked; }
            set { _isSeamLocked = value; }
        }
        #endregion
        #region PrjMeasureSetting
        /// <summary>
        /// This instance is never replaced: the constructor and FromXml only CopyFrom into it. A
        /// reference obtained from PrjMeasureSetting therefore stays current.
        /// </summary>
        private MeasureSetting _prjMeasureSetting = new MeasureSetting();
        public MeasureSetting PrjMeasureSetting
        {
            get { return _prjMeasureSetting; }
        }
        #endregion

        #region WorkSheets
        private List<IFepWorkSheet> _worksheets = new List<IFepWorkSheet>();
        private ListConverter<IFepWorkSheet, IFepWorkSheet> _readOnlyWorksheets;

        public IList<IFepWorkSheet> WorkSheets
        {
            get { return _readOnlyWorksheets; }
        }

        /// <summary>
        /// Null and already-present worksheets are ignored. Handlers are removed before being
        /// added, so one worksheet never gets two subscriptions. Adding marks the model modified.
        /// </summary>
        public void AddWorkSheet(IFepWorkSheet ws)
        {
            if (ws == null || _worksheets.Contains(ws))
                return;
            this.Modified = true;
            ws.CommandMgr.CommandDone -= CommandMgr_CommandDone;
            ws.CommandMgr.CommandDone += CommandMgr_CommandDone;
            ws.PropertyChanged -= Ws_PropertyChanged;
            ws.PropertyChanged += Ws_PropertyChanged;
            _worksheets.Add(ws);
        }

        /// <summary>
        /// A worksheet's Modified change is re-raised as the model's own Modified change. A null or
        /// empty property name, meaning all properties changed, is treated the same way.
        /// </summary>
        void Ws_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e != null && (e.PropertyName == "Modified" || String.IsNullOrEmpty(e.PropertyName)))
                this.OnPropertyChanged("Modified");
        }


        /// <summary>
        /// Any command completed inside a worksheet marks the whole model modified, which is why
        /// Modified rarely needs polling.
        /// </summary>
        void CommandMgr_CommandDone(object sender, Gartatec.Revertible.CommandDoneEventArgs e)
        {
            this.Modified = true;
        }

        /// <summary>
        /// Returns false when ws is null or not in the list. Handlers are detached, and the model
        /// marked modified, only after an actual removal.
        /// </summary>
        public bool RemoveWorkSheet(IFepWorkSheet ws)
        {
            if (ws == null || !_worksheets.Remove(ws))
                return false;
            this.Modified = true;
            ws.CommandMgr.CommandDone -= CommandMgr_CommandDone;
            ws.PropertyChanged -= Ws_PropertyChanged;
            return true;
        }

        /// <summary>
        /// An already empty list returns early without touching Modified. Otherwise every handler
        /// is detached before the list is cleared.
        /// </summary>
        public void ClearWorkSheet()
        {
            if (_worksheets.Count == 0)
                return;
            this.Modified = true;
            foreach (IWorkSheet ws in _worksheets)
            {
                ws.CommandMgr.CommandDone -= CommandMgr_CommandDone;
                ws.PropertyChanged -= Ws_PropertyChanged;
            }
            _worksheets.Clear();
        }
        #endregion

        #region Estimate

        #region AutoEstimate
        /// <summary>
        /// Defaults to true and is saved as autoEstimate. EstimateInner switches it off around each
        /// vertical roll estimate and then restores it. The setter marks the model modified but
        /// raises no PropertyChanged.
        /// </summary>
        private bool _autoEstimate = true;
        public bool AutoEstimate
        {
            get { return _autoEstimate; }
            set
            {
                if (_autoEstimate == value)
                    return;
                _autoEstimate = value;
                this.Modified = true;
            }
        }
        #endregion

        #region Estimate
        /// <summary>
        /// Each area is handled on its own. Its dirty results are expanded to their parents and
        /// addon children by GetRelatedResult, then re-estimated; commandEnabled is passed to each
        /// result's ReEstimate. An area with no dirty result gives an empty list, which
        /// EstimateInner ignores.
        /// </summary>
        public void ReEstimate(bool commandEnabled)
        {
            foreach (IEstimateArea ea in this.EstimateAreas)
            {
                List<IEstimateResult> ers = new List<IEstimateResult>();
                foreach (IEstimateResult er in ea.EstimateResults)
                {
                    if (er.Dirty)
                        ers.Add(er);
                }
                var related = this.GetRelatedResult(ers);
                this.EstimateInner(related, true, commandEnabled);
            }
        }

        /// <summary>
        /// Every result in every area is marked dirty and entered as a source, so no graph
        /// expansion is needed. The estimates run in normal (not re-estimate) mode, without command
        /// recording for re-estimates.
        /// </summary>
        public void Estimate()
        {
            foreach (IEstimateArea ea in this.EstimateAreas)
            {
                List<KeyValuePair<IEstimateResult, bool>> related = new List<KeyValuePair<IEstimateResult, bool>>();
                foreach (IEstimateResult er in ea.EstimateResults)
                {
                    er.Dirty = true;
                    related.Add(new KeyValuePair<IEstimateResult, bool>(er, true));
                }
                this.EstimateInner(related, false, false);
            }
        }

        /// <summary>
        /// A null sequence is ignored. The given results are marked dirty before expansion, so
        /// AddRelatedResult sees them as dirty when it decides whether a roll result should pull in
        /// its addon children.
        /// </summary>
        public void Estimate(IEnumerable<IEstimateResult> ers)
        {
            if (ers == null)
                return;
            foreach (IEstimateResult er in ers)
                er.Dirty = true;
            this.EstimateInner(this.GetRelatedResult(ers));
        }

        /// <summary>
        /// dictSrcs remembers which results were asked for, and related doubles as the visited set,
        /// so each result appears once. Nulls in the input are skipped. In each pair, the flag is
        /// true only for a requested result; EstimateInner later sorts the pairs, so their order
        /// here does not matter.
        /// </summary>
        public IList<KeyValuePair<IEstimateResult, bool>> GetRelatedResult(IEnumerable<IEstimateResult> ers)
        {
            Dictionary<IEstimateResult, object> dictSrcs = new Dictionary<IEstimateResult, object>();
            Dictionary<IEstimateResult, object> related = new Dictionary<IEstimateResult, object>();
            foreach (IEstimateResult er in ers)
            {
                if (er == null)
                    continue;
                dictSrcs[er] = null;
                AddRelatedResult(er, related);
            }
            List<KeyValuePair<IEstimateResult, bool>> lst = new List<KeyValuePair<IEstimateResult, bool>>();
            foreach (IEstimateResult er in related.Keys)
            {
                bool bSrc = dictSrcs.ContainsKey(er);
                lst.Add(new KeyValuePair<IEstimateResult, bool>(er, bSrc));
            }
            return lst;
        }

        /// <summary>
        /// Depth-first walk. Results already in related are skipped, which ends the recursion on
        /// shared or cyclic links. Going upward, every parent result joins the set and its addon
        /// result for this product is marked dirty. Going downward, the addon products' results
        /// from the same area join as well.
        /// </summary>
        private void AddRelatedResult(IEstimateResult er, Dictionary<IEstimateResult, object> related)
        {
            if (er == null || related.ContainsKey(er))
                return;
            related[er] = null;
            IList<IEstimateResult> parents = EstimateResult.GetParentResults(er);
            for (int i = 0; i < parents.Count; i++)
            {
                IEstimateResult estParent = parents[i];
                IEstimateResult addonParent = estParent.GetAddonResult(er.Product);
                if (addonParent != null)
                    addonParent.Dirty = true;
                AddRelatedResult(estParent, related);
            }
            IEstimateArea ea = er.EstimateArea;
            // A roll result that is itself clean pulls in only those addon children whose addon
            // result is dirty. Any other result pulls in every addon child. For example, a clean
            // roll with two addons, only one of them dirty, adds just that one.
            bool bUseDownstreamDirty = er is IRollEstimateResult && !er.Dirty;
            for (int i = 0; i < er.Product.Addons.Count; i++)
            {
                IProduct prodChild = er.Product.Addons[i].Product;
                IEstimateResult estAddonChild = er.GetAddonResult(prodChild);
                if (bUseDownstreamDirty && !estAddonChild.Dirty)
                    continue;
                IEstimateResult estChild = ea.GetEstimateResult(prodChild, true, false);
                AddRelatedResult(estChild, related);
            }
        }

        /// <summary>
        /// Single-result form: a null result is ignored. The result is marked dirty and then
        /// expanded exactly as in the sequence overload.
        /// </summary>
        public void Estimate(IEstimateResult er)
        {
            if (er == null)
                return;
            er.Dirty = true;
            this.EstimateInner(this.GetRelatedResult(er));
        }

        /// <summary>
        /// Same walk as the sequence overload, but the source flag is set only for the result equal
        /// to src.
        /// </summary>
        public IList<KeyValuePair<IEstimateResult, bool>> GetRelatedResult(IEstimateResult src)
        {
            Dictionary<IEstimateResult, object> related = new Dictionary<IEstimateResult, object>();
            this.AddRelatedResult(src, related);
            List<KeyValuePair<IEstimateResult, bool>> lst = new List<KeyValuePair<IEstimateResult, bool>>();
            foreach (IEstimateResult er in related.Keys)
            {
                bool bSrc = er == src;
                lst.Add(new KeyValuePair<IEstimateResult, bool>(er, bSrc));
            }
            return lst;
        }
        #endregion // Estimate

        #region Estimation Parameter Control

        #region [LayoutSetting] AddonUsageByParentBox
        /// <summary>
        /// Saved as addonUsageByParentBox. A real change marks the model modified, raises
        /// PropertyChanged, and marks dirty every addon estimated by ProductUsage, since those
        /// amounts depend on this setting.
        /// </summary>
        private bool _addonUsageByParentBox = false;
        public bool AddonUsageByParentBox
        {
            get { return _addonUsageByParentBox; }
            set
            {
                if (_addonUsageByParentBox == value)
                    return;
                _addonUsageByParentBox = value;
                this.Modified = true;
                this.OnPropertyChanged("AddonUsageByParentBox");
                this.SetUsageAddonResultDirty();
            }
        }
        #endregion
        #region [LayoutSetting] CapAddonByProdUsageWaste
        /// <summary>
        /// Saved as capAddonByProdUsageWaste. It works together with AddonByProdUsageWasteCap, and
        /// a change dirties the same ProductUsage addon results.
        /// </summary>
        protected bool _capAddonByProdUsageWaste = false;
        public bool CapAddonByProdUsageWaste
        {
            get { return _capAddonByProdUsageWaste; }
            set
            {
                if (_capAddonByProdUsageWaste == value)
                    return;
                _capAddonByProdUsageWaste = value;
                this.Modified = true;
                this.OnPropertyChanged("CapAddonByProdUsageWaste");
                this.SetUsageAddonResultDirty();
            }
        }
        #endregion
        #region [LayoutSetting] AddonByProdUsageWasteCap

        /// <summary>
        /// Compared with ==, so setting an equal PrecisionDouble is a no-op. Any other value
        /// dirties the ProductUsage addon results just like the two flags above.
        /// </summary>
        protected PrecisionDouble _addonByProdUsageWasteCap = _defAddonByProdUsageWasteCap;
        public PrecisionDouble AddonByProdUsageWasteCap
        {
            get { return _addonByProdUsageWasteCap; }
            set
            {
                if (_addonByProdUsageWasteCap == value)
                    return;
                _addonByProdUsageWasteCap = value;
                this.Modified = true;
                this.OnPropertyChanged("AddonByProdUsageWasteCap");
                this.SetUsageAddonResultDirty();
            }
        }
        #endregion
        #endregion // Parameter Control

        #region public event Estimating
        IEventHandlerMgr<EstimatingEventArgs> _EstimatingMgr = EventHandlerMgr.Create<EstimatingEventArgs>();
        public event EventHandler<EstimatingEventArgs> Estimating
        {
            add { _EstimatingMgr.AddHandler(value); }
            remove { _EstimatingMgr.RemoveHandler(value); }
        }

        /// <summary>
        /// With no handlers the method answers true without building any delivery. Otherwise
        /// handlers see er as the sender, and a cancel by any of them returns false. EstimateInner
        /// then stops the whole pass at that result.
        /// </summary>
        public bool OnEstimating(IEstimateResult er, EstimatingEventArgs args)
        {
            if (_EstimatingMgr.IsEmpty)
                return true;
            _EstimatingMgr.DeliverEvent(er, args);
            return !args.IsCanceled;
        }
        #endregion // Estimating

        #region private method - UpdateChildrenDirty, EstimateInner, GetResultKey
        /// <summary>
        /// Walks every result in every area. For each ProductUsage addon, the parent's addon result
        /// is marked dirty and the addon product's own result in that area is marked too. Pairs
        /// where either result is null are skipped. EstimationDirtyChanged fires only if some addon
        /// product's result went from clean to dirty.
        /// </summary>
        private void SetUsageAddonResultDirty()
        {
            bool bDirty = false;
            foreach (IEstimateArea ea in this.EstimateAreas)
            {
                foreach (IEstimateResult er in ea.EstimateResults)
                {
                    foreach (IProductAddon pa in er.Product.Addons)
                    {
                        if (pa.Method != AddonMethod.ProductUsage)
                            continue;
                        IEstimateResult erAddon = er.GetAddonResult(pa.Product);
                        if (erAddon == null)
                            continue;
                        IEstimateResult erAddonSrc = ea.GetEstimateResult(pa.Product, false, false);
                        if (erAddonSrc == null)
                            continue;
                        erAddon.Dirty = true;
                        if (!erAddonSrc.Dirty)
                        {
                            erAddonSrc.Dirty = true;
                            bDirty = true;
                        }
                    }
                }
            }
            if (bDirty)
                OnEstimationDirtyChanged();
        }

        /// <summary>
        /// The related list is reused when it is already a List, so the caller's list gets
        /// reordered in place; otherwise it is copied. GeoApiTopoSort orders it with
        /// CompareEstimatePriority, so an addon parent or a tile pattern comes before the products
        /// it feeds.
        /// </summary>
        private void EstimateInner(IList<KeyValuePair<IEstimateResult, bool>> related, bool reEstimate = false, bool reEstimateCommandEnable = false)
        {
            if (related == null || related.Count == 0)
                return;
            List<KeyValuePair<IEstimateResult, bool>> lstER = related as List<KeyValuePair<IEstimateResult, bool>>;
            if (lstER == null)
                lstER = new List<KeyValuePair<IEstimateResult, bool>>(related);
            GeoApiTopoSort.SortOnList(lstER, CompareEstimatePriority);

            #region PrepareForEstimate
            // Every result is prepared, and its usage as an addon cleared, before any of them is
            // estimated. This way nothing cleared here can wipe usage that an earlier estimate in
            // the same pass has already pushed into a later result.
            foreach (KeyValuePair<IEstimateResult, bool> kvp in lstER)
            {
                kvp.Key.PrepareForEstimate();
                kvp.Key.ClearShapeUsageAsAddon(null);
            }
            #endregion

            EstimatingEventArgs args = new EstimatingEventArgs();
            // Snapshot of the undo history length. While no command has been added since, a
            // vertical roll estimate opens a normal command; once history has grown, later ones
            // are started invisible.
            int hitoryCount = CommandMgr.HistoryCount;
            foreach (KeyValuePair<IEstimateResult, bool> kvp in lstER)
            {
                if (!OnEstimating(kvp.Key, args))
                    break;
                IRollEstimateResult rollRest = kvp.Key as IRollEstimateResult;
                // In re-estimate mode, a roll result is fully re-estimated only if it is dirty or
                // was requested, and otherwise only its addon products are. Every non-roll result
                // is forced dirty and re-estimated.
                if (reEstimate)
                {
                    if (rollRest != null)
                    {
                        if (kvp.Key.Dirty || kvp.Value)
                        {
                            kvp.Key.Dirty = true;
                            kvp.Key.ReEstimate(reEstimateCommandEnable);
                        }
                        else
                        {
                            rollRest.ReEstimateAddonProducts();
                        }
                    }
                    else
                    {
                        kvp.Key.Dirty = true;
                        kvp.Key.ReEstimate(reEstimateCommandEnable);
                    }
                }
                else
                {
                    // In normal mode, a roll result that is neither requested nor dirty only
                    // refreshes its addon products. Other rolls that are not horizontal are
                    // estimated inside a command; horizontal rolls and all non-roll results are
                    // estimated directly with Estimate(false).
                    if (rollRest != null)
                    {
                        if (!kvp.Value && !kvp.Key.Dirty)
                        {
                            rollRest.ReEstimateAddonProducts();
                        }
                        else if (rollRest.EstDirection != RollEstDirection.Horizontal)
                        {
                            using (var dis = hitoryCount == this.CommandMgr.HistoryCount ? this.CommandMgr.Start(string.Empty, false) : this.CommandMgr.StartInvisible(false))
                            {
                                // AutoEstimate is turned off only for this one estimate and
                                // commit, and the finally block restores the saved value even if
                                // Estimate throws. Because the setter returns early on equal
                                // values, it touches Modified only when the value actually
                                // changes.
                                bool bAutoEstimate = this.AutoEstimate;
                                this.AutoEstimate = false;
                                try
                                {
                                    kvp.Key.Estimate(true);
                                    this.CommandMgr.Commit(false);
                                }
                                finally
                                {
                                    this.AutoEstimate = bAutoEstimate;
                                }
                            }
                        }
                        else
                        {
                            kvp.Key.Estimate(false);
                        }
                    }
                    else
                    {
                        kvp.Key.Estimate(false);
                    }
                }
            }
        }

        static private int CompareEstimatePriority(KeyValuePair<IEstimateResult, bool> lhs, KeyValuePair<IEstimateResult, bool> rhs)
        {
            return CompareEstimatePriority(lhs.Key, rhs.Key);
        }

        /// <summary>
        /// Identical results compare equal. An addon parent or the tile pattern that contains a
        /// tile ranks first. Unrelated results fall back to category rank, for example Roll (0)
        /// against Tile (2) gives -2, so the roll goes first.
        /// </summary>
        static private int CompareEstimatePriority(IEstimateResult lhs, IEstimateResult rhs)
        {
            if (lhs == rhs)
                return 0;
            else if (IsParentProduct(lhs.Product, rhs.Product))
                return -1;
            else if (IsParentProduct(rhs.Product, lhs.Product))
                return 1;
            else
                return GetResultCategoryPriority(lhs) - GetResultCategoryPriority(rhs);
        }

        /// <summary>
        /// Lower numbers are estimated earlier. A missing result, product or type extension counts
        /// as None (100), and a category not listed gets 200, so both sort after every known
        /// category. Tile against Area gives 2 - 3 = -1, so the tile goes first.
        /// </summary>
        static private int GetResultCategoryPriority(IEstimateResult ret)
        {
            // Roll Product is built on TileProduct logically, however, the assignment grouping logic use AreaProduct, and hence we give it highest priority.
            ProductCategory cat = ret != null && ret.Product != null && null != ret.Product.ProdTypeExt ? ret.Product.ProdTypeExt.Category : ProductCategory.None;
            switch (cat)
            {
                case ProductCategory.Roll:
                    return 0;
                case ProductCategory.TilePattern:
                    return 1;
                case ProductCategory.Tile:
                    return 2;
                case ProductCategory.Area:
                    return 3;
                case ProductCategory.Linear:
                    return 4;
                case ProductCategory.Count:
                    return 5;
                case ProductCategory.General:
                    return 6;
                case ProductCategory.Volume:
                    return 7;
                case ProductCategory.None:
                    return 100;
                default:
                    return 200;
            }
        }

        /// <summary>
        /// lhs counts as a parent of rhs when it carries rhs as an addon, or when lhs is a tile
        /// pattern that contains rhs as one of its tiles.
        /// </summary>
        static private bool IsParentProduct(IProduct lhs, IProduct rhs)
        {
            if (lhs.HasAddon(rhs))
                return true;
            return IsTilePatternParent(lhs, rhs);
        }

        /// <summary>
        /// Both casts must succeed. A pattern is a parent only of tile products listed in its own
        /// TileProducts.
        /// </summary>
        static private bool IsTilePatternParent(IProduct lhs, IProduct rhs)
        {
            ITilePattern tp = lhs as ITilePattern;
            if (tp == null)
                return false;
            ITileProduct tile = rhs as ITileProduct;
            if (tile == null)
                return false;
            if (tp.TileProducts.Contains(tile))
                return true;
            return false;
        }
        #endregion
        #endregion // Estimate

        #region Phase

        /// <summary>
        /// A phase that can also key an estimate area. In ByPhase mode, EstimateAreas and
        /// GetEstimateArea cast phases to FepPhase, which is why CreatePhase is overridden to
        /// return this type.
        /// </summary>
        [Xmlable("FepPhase", IsUnique = true)]
        private class FepPhase : Phase, ITopShapesContainer
        {
            protected FepPhase() { }
            public FepPhase(string name) : base(name) { }
            public FepPhase(string name, uint color) : base(name, color) { }

            #region ITopShapesContainer

            /// <summary>
            /// An unnamed phase reports the configured default phase name, so its area still has a
            /// readable name.
            /// </summary>
            public string TopShapesName
            {
                get
                {
                    if (String.IsNullOrEmpty(this.Name))
                        return FepShapeSettings.GeneralSetting.DefPhaseName;
                    return this.Name;
                }
            }

            public IEnumerable<IFepTopLevelShape> FepTopLevelShapes
            {
                get
                {
                    return this.GetTopLeveShape<IFepTopLevelShape>();
                }
            }

            public bool IsTopShapesEmpty
            {
                get
                {
                    return !this.HasTopLeveShape<IFepTopLevelShape>();
                }
            }
            #endregion
        }

        /// <summary>
        /// Makes every phase that the base model creates a FepPhase, so it can serve as an estimate
        /// area container.
        /// </summary>
        protected override IPhase CreatePhase(string name)
        {
            return new FepPhase(name);
        }

        /// <summary>
        /// The name is trimmed, and an empty name maps to the default phase. An existing phase with
        /// that name is returned as is. Otherwise the shapes already tagged with the name are
        /// gathered so their usage can be marked dirty around the insertion.
        /// </summary>
        public override IPhase AddPhase(string name)
        {
            if (name != null)
                name = name.Trim();
            if (String.IsNullOrEmpty(name))
                return DefaultPhase;

            IPhase phase = GetPhase(name, false);
            if (phase != null)
                return phase;

            List<ITopLevelShape> lstShapes = null;
            foreach (ILayer layer in this.Layers)
            {
                foreach (ITopLevelShape s in layer.TopLevelShapes)
                {
                    if (s.IsPhaseable && Shape.ArePhaseEqual(s.Phase, name))
                    {
                        if (lstShapes == null)
                            lstShapes = new List<ITopLevelShape>();
                        lstShapes.Add(s);
                    }
                }
            }
            // Shapes are notified once before and once after the phase joins _phases, because in
            // ByPhase mode the area a shape belongs to depends on whether its phase exists. The
            // first call dirties usage under the old grouping; the second dirties it under the new
            // one.
            if (lstShapes != null)
            {
                foreach (ITopLevelShape s in lstShapes)
                    FepShape.NotifyShapeUsageDirty(s, null, true);
            }
            phase = CreatePhase(name);
            _phases.Add(phase as Phase);
            if (lstShapes != null)
            {
                foreach (ITopLevelShape s in lstShapes)
                    FepShape.NotifyShapeUsageDirty(s, null, true);
            }
            return phase;
        }


        /// <summary>
        /// Refuses null, the default phase, and phases this model does not hold. Each top shape is
        /// moved to the empty (default) phase, with usage dirtied before and after so both areas
        /// see the move. The shape list is copied first because the loop changes each shape's
        /// Phase.
        /// </summary>
        public override bool DeletePhase(IPhase phase)
        {
            if (phase == null || phase == _defPhase)
                return false;

            if (_phases.IndexOf(phase as Phase) == -1)
                return false;

            List<ITopLevelShape> shapes = new List<ITopLevelShape>(phase.TopLevelShapes);
            bool bDidSomething = false;
            foreach (ITopLevelShape child in shapes)
            {
                FepShape.NotifyShapeUsageDirty(child, null, true);
                child.Phase = string.Empty;
                FepShape.NotifyShapeUsageDirty(child, null, true);
                bDidSomething = true;
            }
            // The products are rebuilt only when some shape actually moved. A phase with no shapes
            // is removed without touching the collections.
            if (bDidSomething)
                UpdateProjectProducts();

            return _phases.Remove(phase as Phase);
        }
        #endregion

        #region Shapes Layers

        #region ITopShapesContainer
        /// <summary>
        /// The model itself serves as the container for EstimateMode values other than ByLayer and
        /// ByPhase, under an empty name.
        /// </summary>
        public string TopShapesName
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Lazily yields the top shapes of every layer that is an IFepLayer. Other layers are
        /// skipped, so their shapes are not part of the whole-model area.
        /// </summary>
        public IEnumerable<IFepTopLevelShape> FepTopLevelShapes
        {
            get
            {
                foreach (ILayer layer in this.Layers)
                {
                    IFepLayer fepLyr = layer as IFepLayer;
                    if (fepLyr == null)
                        continue;
                    foreach (IFepTopLevelShape child in fepLyr.FepTopLevelShapes)
                    {
                        yield return child;
                    }
                }
            }
        }

        /// <summary>
        /// Pulls at most one element from the lazy sequence, so emptiness is known without walking
        /// every layer.
        /// </summary>
        public bool IsTopShapesEmpty
        {
            get
            {
                using (IEnumerator<IFepTopLevelShape> itor = FepTopLevelShapes.GetEnumerator())
                {
                    return !itor.MoveNext();
                }
            }
        }
        #endregion

        #endregion

        #region EstimateMode, EstimateAreas
        /// <summary>
        /// Sums each area's cost with PreciseAdd, starting from a default PrecisionDouble. Reading
        /// it goes through EstimateAreas, which may create areas as a side effect.
        /// </summary>
        public PrecisionDouble TotalCostAmount
        {
            get
            {
                PrecisionDouble p = new PrecisionDouble();
                foreach (IEstimateArea ea in EstimateAreas)
                {
                    p = PrecisionDouble.PreciseAdd(p, ea.TotalCostAmount);
                }
                return p;
            }
        }

        /// <summary>
        /// Same pattern as TotalCostAmount, summing each area's sales amount with PreciseAdd.
        /// </summary>
        public PrecisionDouble TotalSalesAmount
        {
            get
            {
                PrecisionDouble p = new PrecisionDouble();
                foreach (IEstimateArea ea in EstimateAreas)
                {
                    p = PrecisionDouble.PreciseAdd(p, ea.TotalSalesAmount);
                }
                return p;
            }
        }

        /// <summary>
        /// Changing the mode discards every cached area and its results, because the keys of the
        /// old mode no longer apply. EstimateModeChanged is then raised, followed by a model-wide
        /// NotifyEstimateResultChanged(null).
        /// </summary>
        public EstimateMode EstimationMode
        {
            get { return _estimateMode; }
            set
            {
                if (_estimateMode == value)
                    return;
                _estimateMode = value;
                this.Modified = true;
                if (_estimateAreas != null)
                    _estimateAreas.Clear();
                OnEstimateModeChanged();
                this.NotifyEstimateResultChanged(null);
            }
        }

        /// <summary>
        /// Each read first prunes areas whose container no longer fits the mode, then creates any
        /// that are missing. It returns a fresh collection, so a caller iterating it is not
        /// disturbed by later additions to _estimateAreas.
        /// </summary>
        public IEnumerable<IEstimateArea> EstimateAreas
        {
            get
            {
                CleanUpEstimateAreas();
                ObservableCollection<IEstimateArea> lst = new ObservableCollection<IEstimateArea>();
                switch (this.EstimationMode)
                {
                    case EstimateMode.ByLayer:
                        foreach (IFepLayer lyr in this.Layers)
                            lst.Add(GetEstimateArea(lyr, true));
                        break;
                    case EstimateMode.ByPhase:
                        foreach (IPhase p in this.Phases)
                            lst.Add(GetEstimateArea(p as FepPhase, true));
                        break;
                    default:
                        lst.Add(GetEstimateArea(this, true));
                        break;
                }
                return lst;
            }
        }

        /// <summary>
        /// A key is stale when it is the wrong kind for the current mode, or no longer belongs to
        /// this model. Removal is done in a second loop, because a Dictionary cannot be changed
        /// while its keys are being enumerated.
        /// </summary>
        void CleanUpEstimateAreas()
        {
            List<ITopShapesContainer> lst = null;
            foreach (ITopShapesContainer ctner in _estimateAreas.Keys)
            {
                switch (EstimationMode)
                {
                    case EstimateMode.ByLayer:
                        ILayer lyr = ctner as ILayer;
                        if (lyr != null && lyr.Parent == this)
                            continue;
                        break;
                    case EstimateMode.ByPhase:
                        IPhase phase = ctner as IPhase;
                        if (phase != null && phase.Model == this)
                            continue;
                        break;
                    default:
                        if (ctner == this)
                            continue;
                        break;
                }
                if (lst == null)
                    lst = new List<ITopShapesContainer>();
                lst.Add(ctner);
            }
            if (lst != null)
            {
                foreach (ITopShapesContainer ctner in lst)
                    _estimateAreas.Remove(ctner);
            }
        }

        /// <summary>
        /// A null container yields null. A missing area is created only when asked. A different
        /// IFepModel used as container throws ArgumentException, so areas keyed by foreign models
        /// never enter the cache.
        /// </summary>
        protected IEstimateArea GetEstimateArea(ITopShapesContainer ctner, bool createIfNoExist)
        {
            if (ctner == null)
                return null;
            IEstimateArea ea;
            _estimateAreas.TryGetValue(ctner, out ea);
            if (ea == null && createIfNoExist)
            {
                if (ctner is IFepModel && ctner != this)
                    throw new ArgumentException();
                ea = new EstimateArea(this, ctner);
                _estimateAreas[ctner] = ea;
            }
            return ea;
        }

        /// <summary>
        /// Resolves the area of an assignment through the shape it is assigned to; a null
        /// assignment yields null.
        /// </summary>
        public IEstimateArea GetEstimateArea(IAssignment ag)
        {
            if (ag == null)
                return null;
            return GetEstimateArea(ag.AssignShape);
        }

        /// <summary>
        /// shape的父对象即为EstimateArea.
        /// 返回的EstimateArea不可能为null，根据GetParentShape的逻辑，顶层Shape的Parent就是ModelClass对象.
        /// 
        /// 质量控制说明：
        /// 如果EstimateArea按照layer或phase方式，则shape的父对象可能为： 1. ILayer  2. IPhase  3. FepProject, shape位于附加层、立体层或Remark区域.
        /// </summary>
        /// <param name="shape"></param>
        /// <returns></returns>
        public IEstimateArea GetEstimateArea(IShape shape)
        {
            if (shape == null)
                return null;
            ITopShapesContainer ctner = null;
            // The container is found per mode. ByLayer uses the enclosing layer, kept only if it
            // is an IFepLayer. ByPhase uses the phase of the shape's top-level ancestor. Any other
            // mode uses the model itself.
            switch (EstimationMode)
            {
                case EstimateMode.ByLayer:
                    ILayer lyr = Shape.GetParentShape(shape, ShapeType.Layer) as ILayer;
                    ctner = lyr as IFepLayer;
                    break;
                case EstimateMode.ByPhase:
                    ITopLevelShape topShp = Shape.GetTopLevelShape(shape);  // 此步已经通过质量控制--将Parent为layer的ITopLevelShape移至ILayer.Children, 添加robust控制逻辑
                    ctner = GetPhase(topShp) as ITopShapesContainer;
                    break;
                default:
                    ctner = this;
                    break;
            }
            return GetEstimateArea(ctner, true);
        }

        /// <summary>
        /// Only a FepPhase can key an area. Any other IPhase casts to null and therefore yields
        /// null.
        /// </summary>
        public IEstimateArea GetEstimateArea(IPhase phase)
        {
            return GetEstimateArea(phase as FepPhase, true);
        }

        public IEstimateArea GetEstimateArea(ITopShapesContainer ctner)
        {
            return GetEstimateArea(ctner, true);
        }

        /// <summary>
        /// Every current area is cast to the concrete EstimateArea and told that results involving
        /// product are dirty. EstimationDirtyChanged is raised afterwards whether or not anything
        /// changed.
        /// </summary>
        public void SetEstimationDirty(IProduct product)
        {
            foreach (EstimateArea ea in EstimateAreas)
                ea.SetEstimationDirty(product);

            OnEstimationDirtyChanged();
        }
        #endregion

        #region EstimationDirtyChanged
        IEventHandlerMgr _EstimationDirtyChangedMgr = EventHandlerMgr.Create();
        public event EventHandler EstimationDirtyChanged
        {
            add { _EstimationDirtyChangedMgr.AddHandler(value); }
            remove { _EstimationDirtyChangedMgr.RemoveHandler(value); }
        }

        /// <summary>
        /// Delivery is skipped entirely when nobody listens. NotifyEstimationDirtyChanged exposes
        /// the same call publicly.
        /// </summary>
        protected void OnEstimationDirtyChanged()
        {
            if (!_EstimationDirtyChangedMgr.IsEmpty)
                _EstimationDirtyChangedMgr.DeliverEvent(this, EventArgs.Empty);
        }

        public void NotifyEstimationDirtyChanged()
        {
            OnEstimationDirtyChanged();
        }
        #endregion

        #region EstimateModeChanged
        IEventHandlerMgr _EstimateModeChangedMgr = EventHandlerMgr.Create();
        public event EventHandler EstimateModeChanged
        {
            add { _EstimateModeChangedMgr.AddHandler(value); }
            remove { _EstimateModeChangedMgr.RemoveHandler(value); }
        }

        /// <summary>
        /// Unlike the dirty event, this one is delivered without an emptiness check. It is raised
        /// only from the EstimationMode setter.
        /// </summary>
        protected void OnEstimateModeChanged()
        {
            _EstimateModeChangedMgr.DeliverEvent(this, EventArgs.Empty);
        }
        #endregion

        #region EstimateResultChanged
        IEventHandlerMgr<EstimateResultChangedEventArgs> _EstimateResultChangedMgr = EventHandlerMgr.Create<EstimateResultChangedEventArgs>();
        EventSuppressor<EstimateResultChangedEventArgs> _EstimateResultChangedSuppressor = null;

        public event EventHandler<EstimateResultChangedEventArgs> EstimateResultChanged
        {
            add { _EstimateResultChangedMgr.AddHandler(value); }
            remove { _EstimateResultChangedMgr.RemoveHandler(value); }
        }

        /// <summary>
        /// 可通过此方法通知整体Model的估价任务发生了更新，如在Project的Estimation任务完成后调用不传参数的函数。
        /// <paramref name="ret"/>非null, 表示某个EstimateResult对象的计价信息发生了更新
        /// </summary>
        /// <param name="ret"></param>
        public void NotifyEstimateResultChanged(IEstimateResult ret)
        {
            // The model is marked modified on every notice. While DeferEstimateResultChanged is
            // active, the args are handed to the suppressor instead of being delivered.
            this.Modified = true;
            if (this.EstimateResultChangedSuppressor.IsSuppressed)
                this.EstimateResultChangedSuppressor.AddArgs(new EstimateResultChangedEventArgs(ret));
            else
                _EstimateResultChangedMgr.DeliverEvent(this, new EstimateResultChangedEventArgs(ret));
        }

        /// <summary>
        /// The suppressor is created on first use and bound to the same handler manager, so
        /// deferred args reach the same subscribers.
        /// </summary>
        EventSuppressor<EstimateResultChangedEventArgs> EstimateResultChangedSuppressor
        {
            get
            {
                if (this._EstimateResultChangedSuppressor == null)
                    this._EstimateResultChangedSuppressor = new EventSuppressor<EstimateResultChangedEventArgs>(this._EstimateResultChangedMgr, this);
                return this._EstimateResultChangedSuppressor;
            }
        }

        /// <summary>
        /// 在Using内期间，抑制并合并EstimateResultChanged事件
        /// </summary>
        /// <returns></returns>
        public IDisposable DeferEstimateResultChanged()
        {
            // Calls Suppress and returns the suppressor itself, so the using block releases
            // through the suppressor's own Dispose.
            this.EstimateResultChangedSuppressor.Suppress();
            return this.EstimateResultChangedSuppressor;
        }
        #endregion

        #region public - Product Operation. Shape Add, Move, 工程Product更新
        /// <summary>
        /// EverInModel is reset, then product references are swapped for project copies unless an
        /// undo or redo is replaying. Only after that does the base handle the addition and the
        /// shape's usage get marked dirty.
        /// </summary>
        public override void OnShapeAdded(IShape shape)
        {
            if (shape == null)
                return;

            shape.EverInModel = false;
            if (!this.CommandMgr.UndoingOrRedoing)
                UpdateProductOnShapeAdded(shape);

            base.OnShapeAdded(shape);
            this.NotifyShapeUsageDirty(shape, null, true);
        }

        /// <summary>
        /// Skipped during XML loading, because FromXml runs one UpdateProjectProducts at the end.
        /// Top-level shapes, plan shapes and the listed shape types get their product references
        /// replaced; other shape types keep theirs.
        /// </summary>
        void UpdateProductOnShapeAdded(IShape shape)
        {
            if (_loadingFromXml || shape == null)
                return;

            bool bDo = false;
            if (shape is IFepTopLevelShape || shape is IPlanShape)
            {
                bDo = true;
            }
            else
            {
                switch (shape.ShapeType)
                {
                    case ShapeType.Layer:
                    case ShapeType.Door:
                    case ShapeType.Window:
                    case ShapeType.Elevation:
                    case ShapeType.PolyLine:
                    case ShapeType.StairUnit:
                        bDo = true;
                        break;
                }
            }
            if (bDo)
                ReplaceWithProjectProducts(shape);
        }

        /// <summary>
        /// Base removal bookkeeping runs first, then the shape's usage is marked dirty so its area
        /// re-estimates without it.
        /// </summary>
        public override void OnShapeRemoving(IShape shape)
        {
            base.OnShapeRemoving(shape);
            this.NotifyShapeUsageDirty(shape, null, true);
        }

        /// <summary>
        /// Only floors are flagged before a change, so their current usage is dirtied while the old
        /// geometry is still in place.
        /// </summary>
        public override void OnShapeChanging(IShape shape)
        {
            if (shape == null)
                return;
            if (shape.ShapeType == ShapeType.Floor)
                this.NotifyShapeUsageDirty(shape, null, true);
            base.OnShapeChanging(shape);
        }

        /// <summary>
        /// Silently ignored while loading from XML, since no estimation state is meaningful until
        /// loading finishes.
        /// </summary>
        protected void NotifyShapeUsageDirty(IShape shape, IProduct prod, bool assignedDirty)
        {
            if (_loadingFromXml)
                return;
            FepShape.NotifyShapeUsageDirty(shape, prod, assignedDirty);
        }
        #endregion

        #region public - OnShapeLabelChanged
        /// <summary>
        /// After the base handling, every result in every area is told about the label change.
        /// </summary>
        public override void OnShapeLabelChanged(IShape shape)
        {
            base.OnShapeLabelChanged(shape);
            foreach (IEstimateArea ea in this.EstimateAreas)
            {
                foreach (IEstimateResult er in ea.EstimateResults)
                {
                    er.OnShapeLabelChanged(shape);
                }
            }
        }

        #endregion // OnShapeLabelChanged

        #region ProductCollection
        /// <summary>
        /// The lists are rebuilt from scratch in sorted scratch lists. Every area first refreshes
        /// its assigned products, and each one is filed by kind; combos also bring their children
        /// and addons. Old entries then survive only under the rules below. The live lists are
        /// swapped only if they differ.
        /// </summary>
        public void UpdateProjectProducts()
        {
            List<IProduct> newProds = new List<IProduct>();
            List<ITilePattern> newPatterns = new List<ITilePattern>();
            List<IMultiProduct> newMultiProds = new List<IMultiProduct>();
            foreach (IEstimateArea ea in this.EstimateAreas)
            {
                ea.UpdateAssignedProducts(false);
                foreach (IProduct prod in ea.AssignedProducts)
                {
                    IMultiProduct mp = prod as IMultiProduct;
                    if (mp != null)
                    {
                        TryAddToMultiProduct(mp, newProds, newMultiProds);
                        continue;
                    }
                    ITilePattern tp = prod as ITilePattern;
                    if (tp != null)
                    {
                        TryAddToTilePattern(tp, newProds, newPatterns);
                        continue;
                    }
                    TryAdd(prod, newProds);
                }
            }
            // Each newly collected pattern is validated after all areas have been read, so its
            // tiles are already present in newProds.
            for (int i = 0; i < newPatterns.Count; i++)
                newPatterns[i].Validate();

            // An old product is dropped when a different instance with its FepID, or with one of
            // its addons' IDs, now sits in the new lists. It is also dropped when the database
            // holds an identical model and it is not kept. For example, an unassigned and unkept
            // "A" that matches the database disappears, while one that differs from the database
            // stays.
            foreach (IProduct oldProd in _lstProducts)
            {
                if (IsSuperseded(oldProd, newProds, newPatterns, newMultiProds))
                    continue;
                IProduct dbRef = _curProductDatabase == null ? null : _curProductDatabase.GetProduct(oldProd.FepID);
                if (dbRef != null && dbRef.IsSameWith(oldProd, ProdCompareType.Model) && !_dictProductKept.ContainsKey(oldProd))
                {
                    continue;
                }
                TryAdd(oldProd, newProds);
            }

            // Old patterns survive unless superseded, or unless IsTilePatternWorthKeep decides the
            // database could rebuild them.
            foreach (ITilePattern oldTp in _lstTilePatterns)
            {
                if (IsSuperseded(oldTp, newProds, newPatterns, newMultiProds))
                    continue;
                if (!IsTilePatternWorthKeep(oldTp))
                {
                    continue;
                }
                TryAddToTilePattern(oldTp, newProds, newPatterns);
            }

            // Changed lists are refilled in place, so the read-only wrappers built in the
            // constructor keep showing the live contents. The event fires once, even if all three
            // lists changed.
            bool bDidSomthing = false;
            if (!AreListSame(_lstProducts, newProds))
            {
                bDidSomthing = true;
                _lstProducts.Clear();
                _lstProducts.AddRange(newProds);
            }
            if (!AreListSame(_lstTilePatterns, newPatterns))
            {
                bDidSomthing = true;
                _lstTilePatterns.Clear();
                _lstTilePatterns.AddRange(newPatterns);
            }
            if (!AreListSame(_lstMultiProds, newMultiProds))
            {
                bDidSomthing = true;
                _lstMultiProds.Clear();
                _lstMultiProds.AddRange(newMultiProds);
            }

            // Layers update their products only after all lists are final.
            foreach (IFepLayer lyr in this.Layers)
                lyr.UpdateProducts();

            // Layers refresh before the event is raised, and only after all three lists hold their
            // final contents.
            if (bDidSomthing)
                OnProductCollectionChanged();
        }

        /// <summary>
        /// Same count and the same instance at each index. Both sides are sorted by FepID, so order
        /// is comparable; [A, B] against [A, B'] differs when B' is another instance with B's ID.
        /// </summary>
        static bool AreListSame<T>(IList<T> lhs, IList<T> rhs) where T : class
        {
            if (lhs.Count != rhs.Count)
                return false;
            for (int i = 0; i < lhs.Count; i++)
            {
                if (lhs[i] != rhs[i])
                    return false;
            }
            return true;
        }

        /// <summary>
        /// A multi-product is superseded by another instance of itself, by a superseded addon, or
        /// by its base product or that product's addons. A pattern is superseded by itself, its
        /// addons, or any of its tiles. A plain product is superseded by itself or by its addons,
        /// checked recursively.
        /// </summary>
        bool IsSuperseded(IProduct p, List<IProduct> newProds, List<ITilePattern> newPatterns, List<IMultiProduct> newMultiProds)
        {
            IMultiProduct mp = p as IMultiProduct;
            if (mp != null)
            {
                if (ExistInListWithAnotherInstance<IMultiProduct>(newMultiProds, mp) || HasSupersededAddon(mp, newProds, newPatterns, newMultiProds))
                    return true;
                return IsProductOrAddonSuperseded(mp.BaseProduct, newProds, newPatterns, newMultiProds);
            }
            ITilePattern tp = p as ITilePattern;
            if (tp != null)
            {
                if (ExistInListWithAnotherInstance<ITilePattern>(newPatterns, tp) || HasSupersededAddon(tp, newProds, newPatterns, newMultiProds))
                    return true;
                foreach (IProduct tile in tp.TileProducts)
                {
                    if (IsProductOrAddonSuperseded(tile, newProds, newPatterns, newMultiProds))
                        return true;
                }
                return false;
            }
            else
                return IsProductOrAddonSuperseded(p, newProds, newPatterns, newMultiProds);
        }

        /// <summary>
        /// Requires lst to be sorted by the FepID comparer. It returns true only when the entry
        /// found under p's FepID is a different instance. When both instances are present, the
        /// result depends on which equal entry BinarySearch lands on.
        /// </summary>
        internal static bool ExistInListWithAnotherInstance<T>(List<T> lst, T p) where T : class, IProduct
        {
            int index = lst.BinarySearch(p, ProductBase.CreateFepIDCmper<T>());
            return index >= 0 && lst[index] != p;
        }

        /// <summary>
        /// True as soon as any addon, or an addon of an addon through IsProductOrAddonSuperseded,
        /// is replaced by another instance in newProds.
        /// </summary>
        static bool HasSupersededAddon(IProduct p, List<IProduct> newProds, List<ITilePattern> newPatterns, List<IMultiProduct> newMultiProds)
        {
            foreach (IProductAddon pa in p.Addons)
            {
                if (IsProductOrAddonSuperseded(pa.Product, newProds, newPatterns, newMultiProds))
                    return true;
            }
            return false;
        }

        static bool IsProductOrAddonSuperseded(IProduct p, List<IProduct> newProds, List<ITilePattern> newPatterns, List<IMultiProduct> newMultiProds)
        {
            if (ExistInListWithAnotherInstance<IProduct>(newProds, p))
                return true;
            return HasSupersededAddon(p, newProds, newPatterns, newMultiProds);
        }

        /// <summary>
        /// A null product is rejected, and the exact instance already present is not added again.
        /// An entry with the same FepID but another instance is inserted at the found index, so
        /// both sit side by side. Otherwise the complement of the search result gives the sorted
        /// slot: adding B to [A, C] returns ~1, so B goes to index 1.
        /// </summary>
        internal static bool TryAdd<T>(List<T> lst, T p) where T : class, IProduct
        {
            if (p == null)
                return false;
            int index = lst.BinarySearch(p, ProductBase.CreateFepIDCmper<T>());
            if (index >= 0)
            {
                if (lst[index] == p)
                    return false;
                else
                {
                    lst.Insert(index, p);   // 重用现有记录中的ProductID, 虽然ObjectID不同, 需要替换Replacer等
                    return true;
                }
            }
            else
            {
                lst.Insert(~index, p);
                return true;
            }
        }

        /// <summary>
        /// Addons are added only when the product itself was new. The addon loop calls back into
        /// this overload, so addons of addons follow. A product already present stops the
        /// recursion, which keeps repeated links from looping.
        /// </summary>
        static bool TryAdd(IProduct p, List<IProduct> newProds)
        {
            if (!TryAdd(newProds, p))
                return false;
            TryAddAddonsToProject(p, newProds);
            return true;
        }

        static void TryAddAddonsToProject(IProduct p, List<IProduct> newProds)
        {
            foreach (IProductAddon pa in p.Addons)
                TryAdd(pa.Product, newProds);
        }

        /// <summary>
        /// The combo goes into its own list, while its addons and base product go into the product
        /// list. Nothing else is added if this instance was already present.
        /// </summary>
        static bool TryAddToMultiProduct(IMultiProduct mp, List<IProduct> newProds, List<IMultiProduct> newMultiProds)
        {
            if (!TryAdd(newMultiProds, mp))
                return false;
            TryAddAddonsToProject(mp, newProds);
            TryAdd(mp.BaseProduct, newProds);
            return true;
        }

        /// <summary>
        /// As with multi-products, the pattern's addons and every tile product are added to the
        /// plain list only when the pattern itself was new.
        /// </summary>
        private static bool TryAddToTilePattern(ITilePattern tp, List<IProduct> newProds, List<ITilePattern> newPatterns)
        {
            if (!TryAdd(newPatterns, tp))
                return false;
            TryAddAddonsToProject(tp, newProds);
            foreach (IProduct tile in tp.TileProducts)
                TryAdd(tile, newProds);
            return true;
        }

        /// <summary>
        /// Decides whether an unassigned pattern is kept. With no database, everything is kept.
        /// Empty or tileless patterns are dropped. Multi-unit patterns are kept. A single-tile
        /// pattern is dropped only when the database holds an identical tile and the pattern
        /// matches the grout the database default would give.
        /// </summary>
        private bool IsTilePatternWorthKeep(ITilePattern pattern)
        {
            if (_curProductDatabase == null)
                return true;
            if (pattern == null || pattern.TileUnits.Count == 0)
            {
                return false;
            }
            ITileProduct baseTile = pattern.TileUnits[0].Tile;
            if (baseTile == null)
            {
                return false;
            }
            if (pattern.TileUnits.Count > 1)
                return true;

            IProduct dbProd = _curProductDatabase.GetProduct(baseTile.FepID);
            // product不在DB中或者内容已改变, 如果DB中该Pattern有grout biasing等信息，则无法还原
            if (dbProd == null || !dbProd.IsSameWith(baseTile, ProdCompareType.Model))
                return true;

            #region Check Pattern
            // Rebuilds the grout and width a fresh pattern for this tile would get. Any difference
            // in grout presence, grout model or grout width means the pattern carries information
            // the database cannot recreate, so it is kept.
            IProduct groutProd = _curProductDatabase.DefaultGrout;
            double groutWidth = FepShape.Settings.GetTileSetting(pattern).GroutWidth;
            groutProd = FepShape.Settings.GetDefGrout(groutProd, groutWidth);
            if (!(pattern.GroutProduct == null == (groutProd == null)))
                return true;
            if (pattern.GroutProduct != null && !pattern.GroutProduct.IsSameWith(groutProd, ProdCompareType.Model))
                return true;
            if (!GeoMath.AreGeoEqual(pattern.GroutWidth, groutWidth))
                return true;
            return false;
            #endregion
        }

        #region CurrentProductDatabase, PredefinedPaths
        /// <summary>
        /// Plain setter with no event. The database only affects what later UpdateProjectProducts
        /// calls drop.
        /// </summary>
        public Gartatec.Production.IProductDatabase CurrentProductDatabase
        {
            get { return _curProductDatabase; }
            set { _curProductDatabase = value; }
        }

        public string LastProductDB
        {
            get { return _lastProductDB; }
            set { _lastProductDB = value; }
        }
        #endregion

        #region GetProductForAssignment, GetProductForReplace
        /// <summary>
        /// Conflicting or null products yield null. A multi-product maps to the project copy of its
        /// base product. A pattern maps through GetTilePatternForAssignment. A non-plank tile maps
        /// to a single-tile pattern using the database's default grout. Anything else maps to a
        /// plain project copy.
        /// </summary>
        public IProduct GetProductForAssignment(IProduct prod, IProductDatabase pdb)
        {
            if (prod == null || IsConflictWithProject(prod))
                return null;

            IMultiProduct mp = prod as IMultiProduct;
            if (mp != null)
                return GetProductForAssignmentInner(mp.BaseProduct, null);

            ITilePattern tp = prod as ITilePattern;
            if (tp != null)
            {
                return GetTilePatternForAssignment(tp);
            }

            ITileProduct tile = prod as ITileProduct;
            if (tile != null && !(tile is IPlankProduct))
            {
                // A grout not sold by length is dropped when the configured width is zero. A zero
                // gap gives no usage to price for that grout, so the pattern is built without one.
                double groutWidth = FepShape.Settings.GetTileSetting(tile).GroutWidth;
                IProduct groutProd = pdb == null ? null : pdb.DefaultGrout;
                if (groutProd != null && groutProd.UnitType != ProductUnitType.Length && GeoMath.AreGeoEqual(groutWidth, 0))
                    groutProd = null;
                return GetTilePatternForAssignment(tile, groutProd, groutWidth, true, true);
            }
            return GetProductForAssignmentInner(prod, null);
        }

        /// <summary>
        /// Eraser products and null come back unchanged. Anything else is resolved with getPrjCopy
        /// set, so conflicts are tolerated and combos are looked up rather than rejected.
        /// </summary>
        public IProduct GetProjectCopy(IProduct prod)
        {
            if (prod == null || FepShape.IsEraserProduct(prod))
                return prod;
            return GetProductForAssignmentInner(prod, null, true);
        }

        public IProduct GetProductForReplace(IProduct prod)
        {
            return GetProjectCopy(prod);
        }

        public ITileProduct GetTileForReplace(ITileProduct tile)
        {
            return GetProjectCopy(tile) as ITileProduct;
        }

        /// <summary>
        /// The project instance is used when one exists; otherwise a clone is made. With getPrjCopy
        /// false, a conflict or a type mismatch with the existing instance yields null. Combos are
        /// accepted only with getPrjCopy set, and are found by pattern content or by multi-product
        /// ID.
        /// </summary>
        IProduct GetProductForAssignmentInner(IProduct prod, List<IProduct> tmpProds, bool getPrjCopy = false)
        {
            if (prod == null || FepShape.IsEraserProduct(prod))
                return prod; // TilePattern不使用该接口，MultiProduct需要特殊处理
            if (String.IsNullOrEmpty(prod.FepID) || (!getPrjCopy && IsConflictWithProject(prod)))
                return null;

            IProduct realProd;
            if (prod is IProductCombo)
            {
                if (getPrjCopy)
                {
                    realProd = this.GetProjectTilePatternByContent(prod as ITilePattern);
                    realProd = realProd ?? this.GetMultiProduct(prod.FepID);
                }
                else
                {
                    throw new FepModelException("Invalid call of GetProductForAssignmentInner");
                }
            }
            else
            {
                realProd = this.GetProduct(prod.FepID);
            }
            if (realProd != null)
            {
                if (!getPrjCopy && realProd.GetType() != prod.GetType())
                    return null;
                return realProd;
            }

            if (tmpProds == null)
                tmpProds = new List<IProduct>();
            // Sorted before searching, because BinarySearch needs FepID order. A clone made
            // earlier in the same operation is found here and reused, so two references to one
            // source product share a single copy.
            tmpProds.Sort(ProductBase.ProductFepIDCmper);
            int index = ProductBase.BinarySearch(prod.FepID, tmpProds);
            if (index >= 0)
                return tmpProds[index];

            // Combo clones get a fresh unique ID, and every clone loses its ProductPath.
            IProduct ret = prod.Clone();
            if (prod is IProductCombo)
                ret.FepID = GetUniqueId(ret.FepID); // important for MultiProduct and Pattern by Tile - Patch - No Room
            ret.ProductPath = string.Empty;
            // The clone is registered in tmpProds before its addons are resolved. If an addon
            // chain leads back to this product, it then finds this clone, and MakeAddonsProject
            // drops the self-reference. If the addons cannot be resolved, the whole result is
            // null.
            ProductBase.BinaryInsert(ret, tmpProds);
            if (!MakeAddonsProject(ret, tmpProds, getPrjCopy))
                return null;

            return ret;
        }

        /// <summary>
        /// The pattern with the same FepID is tried first, then every project pattern in order. A
        /// match requires the same pattern context by model, so an ID match alone is not enough.
        /// </summary>
        private ITilePattern GetProjectTilePatternByContent(ITilePattern tp)
        {
            if (tp == null)
                return null;

            ITilePattern ret = GetTilePattern(tp.FepID);
            if (ProductBase.ArePatternContextSame(ret, tp, ProdCompareType.Model))
                return ret;

            foreach (ITilePattern pattern in this.TilePatterns)
            {
                if (ProductBase.ArePatternContextSame(pattern, tp, ProdCompareType.Model))
                    return pattern;
            }
            return null;
        }

        /// <summary>
        /// tp也可能是临时Pattern，该函数基于该前提设计
        /// </summary>
        /// <param name="tp"></param>
        /// <returns></returns>
        public bool IsValidTilePatternInstanceForAssignment(ITilePattern tp)
        {
            // Templates, non-assignable patterns and patterns without units are rejected before
            // the per-tile checks.
            if (tp == null || tp.IsTemplate)
                return false;
            if (!tp.IsAssignable || tp.TileUnits.Count == 0)
                return false;
            for (int i = 0; i < tp.TileUnits.Count; i++)
            {
                ITileUnit unit = tp.TileUnits[i];
                if (String.IsNullOrEmpty(unit.Tile.FepID)) // 检查tile是否有非法ID
                    return false;
                if (this.IsConflictWithProject(unit.Tile)) // 检查tile与工程中同名者是否有冲突
                    return false;
            }
            return true;
        }

        /// <summary>
        /// A project pattern is returned as is. Otherwise a clone is made and its addons are made
        /// project. If its content, ignoring FepID, equals an existing pattern, that pattern is
        /// reused. Failing that, each tile is swapped for its project copy, and the clone gets a
        /// new unique ID; if any swap fails, the result is null.
        /// </summary>
        public ITilePattern GetTilePatternForAssignment(ITilePattern tp)
        {
            if (tp == null)
                return null;
            if (this.TilePatterns.Contains(tp))
                return tp;
            List<IProduct> tmpProds = new List<IProduct>();
            tp = tp.Clone() as ITilePattern;
            MakeAddonsProject(tp, tmpProds, false);
            for (int i = 0; i < this.TilePatterns.Count; i++)
            {
                ITilePattern existPattern = this.TilePatterns[i];
                if (AreTilePatternContentSame(tp, existPattern))
                    return existPattern;
            }
            // The tile list is copied first, because ReplaceTileReference changes TileProducts
            // during the loop. A shared tmpProds lets repeated tiles reuse one clone.
            foreach (ITileProduct tile in new List<ITileProduct>(tp.TileProducts))
            {
                ITileProduct prjTile = GetProductForAssignmentInner(tile, tmpProds) as ITileProduct;
                if (!tp.ReplaceTileReference(tile, prjTile, true))
                    return null;
            }

            // A new generated ITilePattern should have a new FepID
            tp.FepID = GetUniqueId(tp.FepID);
            return tp;
        }

        private void UniqueTilePatternId(ITilePattern tp)
        {
            string defFepId = tp.FepID;
            if (String.IsNullOrEmpty(defFepId))
                defFepId = "TP";
            defFepId = defFepId.Trim();
            if (defFepId.EndsWith("]") && defFepId.Contains("["))
            {
                int index = defFepId.LastIndexOf('[');
                string restStr = defFepId.Substring(index + 1, defFepId.Length - (index + 1) - 1);
                int id;
                if (Int32.TryParse(restStr, out id))
                    defFepId = defFepId.Substring(0, index);
            }

            int intFind = _lstTilePatterns.BinarySearch(tp, ProductBase.TilePatternFepIDCmper);
            int nCount = 0;
            while (intFind >= 0)
            {
                nCount++;
                tp.FepID = String.Format("{0}[{1}]", defFepId, nCount);
                intFind = _lstProducts.BinarySearch(tp, ProductBase.ProductFepIDCmper);
            }
        }

        /// <summary>
        /// lhs temporarily borrows rhs's FepID, so that IsSameWith compares everything except the
        /// ID; the original ID is then restored. Either side being null counts as different.
        /// </summary>
        private bool AreTilePatternContentSame(ITilePattern lhs, ITilePattern rhs)
        {
            if (lhs == null || rhs == null)
                return false;
            string strFepIDOld = lhs.FepID;
            lhs.FepID = rhs.FepID;
            bool ret = lhs.IsSameWith(rhs, ProdCompareType.Model);
            lhs.FepID = strFepIDOld;
            return ret;
        }

        /// <summary>
        /// Finds or builds a single-tile pattern for tile. The first choice is a one-tile pattern
        /// with the same grout width and the same tile by model. With anyGroutWidth, the next
        /// choice is a one-unit, one-tile pattern with that tile at any width. Only after that, and
        /// only if createIfNoExist, is a new pattern built.
        /// </summary>
        public ITilePattern GetTilePatternForAssignment(ITileProduct tile, IProduct grout, double groutWidth, bool anyGroutWidth, bool createIfNoExist)
        {
            if (tile == null || IsConflictWithProject(tile))
                return null;

            // The grout is resolved for the width up front, but it is used only when a new pattern
            // has to be built.
            grout = FepShape.Settings.GetDefGrout(grout, groutWidth);

            // The first pass accepts a one-tile pattern with the same grout width and the same
            // tile by model.
            for (int i = 0; i < _lstTilePatterns.Count; i++)
            {
                ITilePattern pattern = _lstTilePatterns[i];
                if (pattern.TileProducts.Count != 1)
                    continue;
                if (!GeoMath.AreGeoEqual(pattern.GroutWidth, groutWidth))
                    continue;
                if (!pattern.TileProducts[0].IsSameWith(tile, ProdCompareType.Model))
                    continue;
                return pattern;
            }
            // The second pass ignores grout width, but it requires exactly one unit as well as one
            // tile product.
            if (anyGroutWidth)
            {
                for (int i = 0; i < _lstTilePatterns.Count; i++)
                {
                    ITilePattern pattern = _lstTilePatterns[i];
                    if (pattern.TileUnits.Count != 1 || pattern.TileProducts.Count != 1)
                        continue;
                    if (!pattern.TileUnits[0].Tile.IsSameWith(tile, ProdCompareType.Model))
                        continue;
                    return pattern;
                }
            }
            // The tile and grout share lstPrjProds, so the clone made for the tile is reused if
            // the grout resolves to it too. A tile with no project copy yields null. The new
            // pattern gets a unique ID but is not added to any project list here.
            if (createIfNoExist)
            {
                List<IProduct> lstPrjProds = new List<IProduct>();
                ITileProduct prjTile = GetProductForAssignmentInner(tile, lstPrjProds) as ITileProduct;
                if (prjTile == null)
                    return null;
                IProduct prjGroutProd = GetProductForAssignmentInner(grout, lstPrjProds);
                ITilePattern ret = ProductFactory.Instance.CreateTilePattern(prjTile, groutWidth);
                if (ret == null)
                    return null;
                ret.FepID = GetUniqueId(ret.FepID);
                ret.GroutProduct = prjGroutProd;
                return ret;
            }
            return null;
        }

        #endregion

        #region IsConflictWithProject, IsProjectProduct, AddProjectProduct, GetUniqueId, RemoveProductReference
        /// <summary>
        /// Project instances never conflict. A combo conflicts when a same-ID project combo differs
        /// by model, or when any child product conflicts. A plain product conflicts when it or any
        /// direct addon does. For example, an incoming 40x40 "T1" against a project 30x30 "T1"
        /// conflicts.
        /// </summary>
        public bool IsConflictWithProject(IProduct prod)
        {
            if (prod == null)
                return false;
            if (IsProjectProduct(prod))
                return false;
            if (prod is IProductCombo)
            {
                #region pattern, multiproduct作为模板区域复合产品或clone产品与树形区域不兼容
                MP mp = prod as MP;
                if (mp != null)
                {
                    MP prjMp = GetMultiProduct(mp.FepID);
                    if (prjMp != null && !mp.IsSameWith(prjMp, ProdCompareType.Model))
                        return true;
                }
                ITilePattern tp = prod as ITilePattern;
                if (tp != null)
                {
                    ITilePattern prjTp = GetTilePattern(tp.FepID);
                    if (prjTp != null && !tp.IsSameWith(prjTp, ProdCompareType.Model))
                        return true;
                }
                #endregion

                for (int i = 0; i < ((IProductCombo)prod).ChildProducts.Count; i++)
                {
                    if (IsNormalProductConflict(((IProductCombo)prod).ChildProducts[i]))
                        return true;
                }
                return false;
            }
            else
            {
                if (IsNormalProductConflict(prod))
                {
                    return true;
                }
                for (int i = 0; i < prod.Addons.Count; i++)
                {
                    if (IsNormalProductConflict(prod.Addons[i].Product))
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Only _lstProducts is searched, by FepID. A product the project does not know yet is not
        /// a conflict.
        /// </summary>
        protected bool IsNormalProductConflict(IProduct prod)
        {
            if (prod == null)
                return false;
            IProduct prjCopy = GetProduct(prod.FepID);
            if (prjCopy != null && !prjCopy.IsSameWith(prod, ProdCompareType.Model))
                return true;
            return false;
        }

        /// <summary>
        /// Instance membership in any of the three lists. Two products with equal IDs but different
        /// instances do not count.
        /// </summary>
        public bool IsProjectProduct(IProduct prod)
        {
            if (prod == null)
                return false;
            if (_lstProducts.Contains(prod))
                return true;
            if (_lstMultiProds.Contains(prod as IMultiProduct))
                return true;
            if (_lstTilePatterns.Contains(prod as ITilePattern))
                return true;
            return false;
        }

        /// <summary>
        /// Adds only the item itself, in sorted position. It adds no addons or children, marks
        /// nothing kept and raises no event. A combo that is neither a pattern nor a multi-product
        /// throws NotSupportedException.
        /// </summary>
        public bool AddProjectProduct(IProduct prod) // Cd工程中的ProductAddon可能不在Products中, 当用户删除时会导致不一致
        {
            if (prod == null || IsConflictWithProject(prod))
                return false;
            if (prod is IProductCombo)
            {
                if (prod is ITilePattern)
                    AddProductInner<ITilePattern>(prod as ITilePattern, _lstTilePatterns, ProductBase.TilePatternFepIDCmper);
                else if (prod is IMultiProduct)
                    AddProductInner<IMultiProduct>(prod as IMultiProduct, _lstMultiProds, ProductBase.MultiProdFepIDCmper);
                else
                    throw new NotSupportedException();
            }
            else
            {
                AddProductInner<IProduct>(prod, _lstProducts, ProductBase.ProductFepIDCmper);
            }
            return true;
        }
        #endregion

        #region FepID - LegendString, Assignment, GetUniqueId
        /// <summary>
        /// A trailing numeric "[n]" suffix is stripped, then "[1]", "[2]" and so on are appended
        /// until no product, pattern or multi-product uses the ID. For "Oak[3]", with "Oak" and
        /// "Oak[1]" taken, the result is "Oak[2]". A non-numeric suffix such as "A[x]" is kept as
        /// part of the base. Null or empty input starts from "ID".
        /// </summary>
        public string GetUniqueId(string newId)
        {
            string defFepId = newId;
            if (String.IsNullOrEmpty(defFepId))
                defFepId = "ID";
            defFepId = defFepId.Trim();
            if (defFepId.EndsWith("]") && defFepId.Contains("["))
            {
                int index = defFepId.LastIndexOf('[');
                string restStr = defFepId.Substring(index + 1, defFepId.Length - (index + 1) - 1);
                int id;
                if (Int32.TryParse(restStr, out id))
                    defFepId = defFepId.Substring(0, index);
            }

            string baseStr = defFepId;
            int count = 0;
            // The IsNullOrEmpty test means an input that trims to nothing never returns empty; the
            // first candidate then becomes "[1]".
            while (GetProduct(defFepId) != null ||
                    GetTilePattern(defFepId) != null ||
                    GetMultiProduct(defFepId) != null ||
                    String.IsNullOrEmpty(defFepId))
            {
                count++;
                defFepId = String.Format("{0}[{1}]", baseStr, count);
            }

            return defFepId;
        }
        #endregion

        #region Keep
        /// <summary>
        /// Normalized paths, kept sorted and free of duplicates under PredefinedPathCmper by the
        /// add, remove and validate methods.
        /// </summary>
        List<string> _lstPredefinedPaths = new List<string>();
        private ListConverter<string, string> _readOnlyPredefinedPaths;

        public IList<IProduct> Products
        {
            get { return _readonlyPrjProds; }
        }

        /// <summary>
        /// With checkExist set, only products already in _lstProducts can be flagged. ModifyProduct
        /// clears checkExist in its undo and redo actions, because the product may be out of the
        /// list at that moment. keep=false removes the flag.
        /// </summary>
        public bool KeepProduct(IProduct prod, bool keep, bool checkExist = true)
        {
            if (prod == null)
                return false;
            if (checkExist && !_lstProducts.Contains(prod))
                return false;
            if (keep)
                _dictProductKept[prod] = null;
            else
                _dictProductKept.Remove(prod);
            return true;
        }

        public bool IsProductKept(IProduct prod)
        {
            if (prod == null)
                return false;
            return _dictProductKept.ContainsKey(prod);
        }

        /// <summary>
        /// 清除所有Keep标记，清除后基本上会直接引起被删除操作.
        /// </summary>
        /// <returns></returns>
        public bool ClearKeep()
        {
            // Returns false without rebuilding when nothing was kept. Otherwise it rebuilds at
            // once, so products that only the flag was holding drop out now.
            if (_dictProductKept.Count == 0)
                return false;

            _dictProductKept.Clear();
            UpdateProjectProducts();
            return true;
        }

        #endregion

        /// <summary>
        /// Null, an empty ID and conflicts are rejected. Template patterns are rejected too.
        /// Patterns and multi-products are handled by their own add methods. A plain product is
        /// refused if its FepID is already taken by any instance; otherwise its addons are made
        /// project and added, and the product is marked kept so the next rebuild retains it.
        /// </summary>
        public bool AddProduct(IProduct prod)
        {
            if (prod == null || String.IsNullOrEmpty(prod.FepID))
                return false;
            if (IsConflictWithProject(prod))
                return false;
            if (prod is ITilePattern)
            {
                ITilePattern tp = prod as ITilePattern;
                if (tp.IsTemplate) // 临时对象
                    return false;
                return AddTilePattern(prod as ITilePattern);
            }
            else if (prod is IMultiProduct)
            {
                return AddMultiProduct(prod as IMultiProduct);
            }
            else
            {
                if (!AddProductInner<IProduct>(prod, _lstProducts, ProductBase.ProductFepIDCmper))
                    return false;
                MakeAddonsProject(prod);
                foreach (IProductAddon pa in prod.Addons)
                    AddProductInner<IProduct>(pa.Product, _lstProducts, ProductBase.ProductFepIDCmper);
                KeepProduct(prod, true);
                OnProductCollectionChanged();
                return true;
            }
        }

        /// <summary>
        /// The two types must be aliases, and newProd's addons are made project first. A pattern
        /// pair only swaps the list entry. Otherwise newProd replaces oldProd as an addon of every
        /// pattern and product, in _lstProducts, and as a tile in every pattern. Using |= runs
        /// every step and reports whether any of them changed something.
        /// </summary>
        bool ReplaceProjectReference(IProduct oldProd, IProduct newProd)
        {
            if (oldProd == null || newProd == null || !oldProd.ProdTypeExt.IsAlias(newProd.ProdTypeExt))
                return false;
            if (!MakeAddonsProject(newProd))
                return false;
            bool bRet = false;

            ITilePattern oldTP = oldProd as ITilePattern;
            ITilePattern newTP = newProd as ITilePattern;
            if (oldTP != null && newTP != null)
            {
                bRet |= ReplaceProduct<ITilePattern>(oldTP, newTP, _lstTilePatterns);
            }
            else
            {
                foreach (ITilePattern prod in _lstTilePatterns)
                    bRet |= ReplaceAddonProduct(oldProd, newProd, prod);
                foreach (IProduct prod in _lstProducts)
                    bRet |= ReplaceAddonProduct(oldProd, newProd, prod);
                bRet |= ReplaceProduct<IProduct>(oldProd, newProd, _lstProducts);
                bRet |= ReplaceTile(oldProd as ITileProduct, newProd as ITileProduct, _lstTilePatterns);
            }
            return bRet;
        }

        /// <summary>
        /// A pair that is not two tiles does nothing. Every pattern gets the chance to swap its
        /// references.
        /// </summary>
        static private bool ReplaceTile(ITileProduct oldTile, ITileProduct newTile, List<ITilePattern> tps)
        {
            if (oldTile == null || newTile == null || tps == null)
                return false;
            bool bDoSomething = false;
            foreach (ITilePattern tp in tps)
                bDoSomething |= tp.ReplaceTileReference(oldTile, newTile, false);
            return bDoSomething;
        }

        /// <summary>
        /// Swaps only the first matching slot, in place. When the IDs differ this can break FepID
        /// order, which is why ModifyProductInner re-sorts afterwards.
        /// </summary>
        static private bool ReplaceProduct<T>(T oldProd, T newProd, IList<T> prods) where T : class, IProduct
        {
            for (int i = 0; i < prods.Count; i++)
            {
                if (prods[i] == oldProd)
                {
                    prods[i] = newProd;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The addon method of the old entry is kept for the new product. Parents that do not carry
        /// oldProd are left untouched.
        /// </summary>
        static private bool ReplaceAddonProduct(IProduct oldProd, IProduct newProd, IProduct parent)
        {
            IProductAddon pa = null;
            foreach (IProductAddon child in parent.Addons)
            {
                if (child.Product == oldProd)
                {
                    pa = child;
                    break;
                }
            }
            if (pa == null)
                return false;
            parent.RemoveAddon(oldProd);
            parent.SetAddon(newProd, pa.Method);
            return true;
        }

        /// <summary>
        /// Every addon is swapped for its project copy, resolved with getPrjCopy, and
        /// self-references are dropped. In patterns, each tile is then swapped in its units and its
        /// randomizers are rebuilt. If a unit refuses its tile, the method returns false with the
        /// addons already rewritten. A non-pattern without addons returns true unchanged.
        /// </summary>
        bool MakeAddonsProject(IProduct prod, List<IProduct> tmpProds = null, bool getPrjCopy = false)
        {
            if (prod == null)
                return false;
            if (prod.Addons.Count == 0 && !(prod is ITilePattern))
                return true;

            if (tmpProds == null)
                tmpProds = new List<IProduct>();
            List<IProductAddon> lstPAs = new List<IProductAddon>(prod.Addons);
            prod.ClearAddons();
            foreach (IProductAddon pa in lstPAs)
            {
                IProduct prjAddon = this.GetProductForAssignmentInner(pa.Product, tmpProds, true);
                if (prjAddon == prod)
                    continue;
                prod.SetAddon(prjAddon, pa.Method);
            }

            ITilePattern tp = prod as ITilePattern;
            if (tp != null)
            {
                foreach (ITileProduct tile in new List<ITileProduct>(tp.TileProducts))
                {
                    // IsRandomizer returns a nullable bool. Only tiles known not to be randomizers
                    // (false) are processed; true and null are skipped.
                    if (tp.IsRandomizer(tile) != false)
                        continue;
                    // The randomizers are copied before the tile is swapped, because the tile key
                    // is about to change.
                    List<TileRandomizer> lstRds = new List<TileRandomizer>(tp.GetRandomizers(tile));

                    ITileProduct prjTile = this.GetProductForAssignmentInner(tile, tmpProds) as ITileProduct;
                    if (prjTile != tile)
                    {
                        foreach (ITileUnit unit in tp.TileUnits)
                        {
                            if (unit.Tile != tile)
                                continue;
                            if (!unit.ReplaceTileProduct(prjTile))
                                return false;
                        }
                    }
                    // A randomizer is rebuilt only when its main tile or its randomizer tile
                    // resolved to a different instance. A randomizer tile with no project copy is
                    // removed and not re-added.
                    foreach (TileRandomizer rd in lstRds)
                    {
                        ITileProduct prjRdTile = this.GetProductForAssignmentInner(rd.Tile, tmpProds) as ITileProduct;
                        if (prjRdTile == rd.Tile && prjTile == tile)
                            continue;
                        tp.RemoveRandomizer(tile, rd.Tile);
                        if (prjRdTile != null)
                            tp.AddRandomizer(prjTile, prjRdTile, rd.Percent);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Null or ID-less products are logged and refused. Any existing entry with the same FepID,
        /// whatever the instance, also refuses the add. Otherwise the product goes into its sorted
        /// slot.
        /// </summary>
        bool AddProductInner<T>(T prod, List<T> prods, IComparer<T> cmper) where T : IProduct
        {
            if (prod == null || String.IsNullOrEmpty(prod.FepID))
            {
                LogFepModel.LogWarn("FepModel.AddProductInner invalid argument.");
                return false;
            }

            int index = prods.BinarySearch(prod, cmper);
            if (index >= 0)
                return false;
            prods.Insert(~index, prod);
            return true;
        }

        /// <summary>
        /// Assignments using prod are cleared first. With removeAsAddon, it is also detached from
        /// every addon parent, and the assigned-dirty flag is set so the next command completion
        /// rebuilds. A product still serving as a sub-product, such as a pattern tile or multi
        /// base, stays listed, and the method returns false.
        /// </summary>
        public bool RemoveProduct(IProduct prod, bool removeAsAddon)
        {
            bool bDoSomething = FepShape.ReplaceAssignmentProduct(this, prod, null);
            if (removeAsAddon)
            {
                AssignedDirtyFlag = true;
                foreach (IProduct addonParent in GetAddonParents(prod))
                    addonParent.RemoveAddon(prod);
            }
            if (IsSubProduct(prod))
                return false;
            if (_lstProducts.Remove(prod))
            {
                _dictProductKept.Remove(prod);
                OnProductCollectionChanged();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Binary search by FepID over the sorted list. A missing ID gives null.
        /// </summary>
        public IProduct GetProduct(string fepId)
        {
            int index = ProductBase.BinarySearch<IProduct>(fepId, _lstProducts);
            return index < 0 ? null : _lstProducts[index];
        }

        /// <summary>
        /// Beyond list membership, a plain product also counts when some project product carries it
        /// as an addon. Combos do not count through that route.
        /// </summary>
        public bool IsProductInCollection(IProduct prod)
        {
            if (prod == null)
                return false;
            if (_lstProducts.Contains(prod) || _lstMultiProds.Contains(prod as IMultiProduct) || _lstTilePatterns.Contains(prod as ITilePattern))
                return true;

            if (!(prod is IProductCombo))
            {
                foreach (IProduct p in _lstProducts)
                {
                    if (p.HasAddon(prod))
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Restores FepID order and raises ProductCollectionChanged even if the order was already
        /// correct.
        /// </summary>
        public void SortProducts()
        {
            _lstProducts.Sort(ProductBase.ProductFepIDCmper);
            OnProductCollectionChanged();
        }

        public IList<ITilePattern> TilePatterns
        {
            get { return _readonlyTilePatterns; }
        }

        /// <summary>
        /// The pattern is rejected on conflict, or when any tile's FepID already belongs to a
        /// different project instance. A duplicate pattern ID is rejected too. Its addons and tiles
        /// then go through AddProduct, which also marks them kept.
        /// </summary>
        public bool AddTilePattern(ITilePattern tp)
        {
            #region check
            if (tp == null || IsConflictWithProject(tp))
                return false;

            foreach (ITileProduct tile in tp.TileProducts)
            {
                IProduct p = GetProduct(tile.FepID);
                if (p != null && !ReferenceEquals(p, tile)) // 有相同FepID的Interchanged型Product
                    return false;
            }
            if (!AddProductInner<ITilePattern>(tp, _lstTilePatterns, ProductBase.TilePatternFepIDCmper))
                return false;
            #endregion
            foreach (IProductAddon pa in tp.Addons)
                AddProduct(pa.Product);
            foreach (ITileProduct tile in tp.TileProducts)
                AddProduct(tile);
            OnProductCollectionChanged();
            return true;
        }

        public bool RemoveTilePattern(ITilePattern tp)
        {
            return RemoveProductInner<ITilePattern>(tp, _lstTilePatterns);
        }

        /// <summary>
        /// Assignments are cleared of prod even when it is not in the list; the event fires only
        /// after an actual removal.
        /// </summary>
        private bool RemoveProductInner<T>(T prod, List<T> prods) where T : IProduct
        {
            FepShape.ReplaceAssignmentProduct(this, prod, null);

            if (prods.Remove(prod))
            {
                OnProductCollectionChanged();
                return true;
            }
            return false;
        }

        public ITilePattern GetTilePattern(string fepId)
        {
            int index = ProductBase.BinarySearch<ITilePattern>(fepId, _lstTilePatterns);
            return index < 0 ? null : _lstTilePatterns[index];
        }

        public bool IsTilePatternInCollection(ITilePattern tp)
        {
            if (tp == null)
                return false;
            return _lstTilePatterns.Contains(tp);
        }

        public void SortTilePatterns()
        {
            // A list of zero or one pattern is already sorted, so the call returns without raising
            // the event.
            if (_lstTilePatterns.Count <= 1)
                return;
            _lstTilePatterns.Sort(ProductBase.TilePatternFepIDCmper);
            OnProductCollectionChanged();
        }

        /// <summary>
        /// Multiproducts可能比较适合做成Find模式.
        /// </summary>
        public IList<IMultiProduct> Multiproducts
        {
            get { return _readonlyMultiProds; }
        }

        /// <summary>
        /// Like AddTilePattern, with the base product taking the role of the tiles. A base whose
        /// FepID already belongs to another project instance blocks the add. The addons and the
        /// base are added, and marked kept, through AddProduct.
        /// </summary>
        public bool AddMultiProduct(IMultiProduct mp)
        {
            if (mp == null || IsConflictWithProject(mp))
                return false;
            IProduct prod = this.GetProduct(mp.BaseProduct.FepID); // BaseProduct不能为CTProduct
            if (prod != null && !ReferenceEquals(prod, mp.BaseProduct)) // ReferenceEquals(prod, mp.BaseProduct)是Base Interchanged的多余判断标准
                return false;
            if (!AddProductInner<IMultiProduct>(mp, _lstMultiProds, ProductBase.MultiProdFepIDCmper))
                return false;
            foreach (IProductAddon pa in mp.Addons)
                AddProduct(pa.Product);
            AddProduct(mp.BaseProduct);
            OnProductCollectionChanged();
            return true;
        }

        public bool RemoveMultiProduct(IMultiProduct mp)
        {
            return RemoveProductInner<IMultiProduct>(mp, _lstMultiProds);
        }

        /// <summary>
        /// Binary search by FepID over the sorted multi-product list. A missing ID gives null.
        /// </summary>
        public IMultiProduct GetMultiProduct(string fepId)
        {
            int index = ProductBase.BinarySearch<IMultiProduct>(fepId, _lstMultiProds);
            return index < 0 ? null : _lstMultiProds[index];
        }

        public bool IsMultiProductInCollection(IMultiProduct mp)
        {
            if (mp == null)
                return false;
            return _lstMultiProds.Contains(mp);
        }

        public void SortMultiProducts()
        {
            if (_lstMultiProds.Count <= 1)
                return;
            _lstMultiProds.Sort(ProductBase.MultiProdFepIDCmper);
            OnProductCollectionChanged();
        }

        /// <summary>
        /// 删除tile所对应的ReplacersRefByX(该接口需要重模型管理)
        /// </summary>
        /// <param name="tile"></param>
        /// <returns></returns>
        public bool RemoveTileReplacer(ITileProduct tile)
        {
            // Delegated entirely to FepShape for this model and tile.
            return FepShape.RemoveTileReplacer(this, tile);
        }

        public IList<string> PredefinedPaths
        {
            get { return _readOnlyPredefinedPaths; }
        }

        /// <summary>
        /// The path is normalized before checking. Empty or duplicate paths are refused; new ones
        /// go into sorted position and raise the collection event.
        /// </summary>
        public bool AddPredefinedPath(string path)
        {
            path = ProductBase.NormalizePath(path);
            if (String.IsNullOrEmpty(path))
                return false;
            int index = _lstPredefinedPaths.BinarySearch(path, ProductDatabase.PredefinedPathCmper);
            if (index >= 0)
                return false;
            _lstPredefinedPaths.Insert(~index, path);
            OnProductCollectionChanged();
            return true;
        }

        /// <summary>
        /// Works on the normalized form, so the spelling passed in need not match the stored one.
        /// </summary>
        public bool RemovePredefinedPath(string path)
        {
            path = ProductBase.NormalizePath(path);
            if (String.IsNullOrEmpty(path))
                return false;
            int index = _lstPredefinedPaths.BinarySearch(path, ProductDatabase.PredefinedPathCmper);
            if (index < 0)
                return false;
            _lstPredefinedPaths.RemoveAt(index);
            OnProductCollectionChanged();
            return true;
        }

        /// <summary>
        /// A path is renamed only when oldPath is a case-insensitive prefix that ends at a segment
        /// boundary. With oldPath "Floor", "Floor\Tile" becomes "New\Tile", while "Flooring" is
        /// left alone. Collection events are deferred until the using block ends.
        /// </summary>
        public void RenamePath(string oldPath, string newPathValue)
        {
            if (String.IsNullOrEmpty(oldPath))
                return;
            using (DeferCollectionChanged())
            {
                foreach (IProduct prod in _lstProducts)
                {
                    string path = prod.ProductPath;
                    if (path.IndexOf(oldPath, StringComparison.InvariantCultureIgnoreCase) == 0 &&
                            (path.Length == oldPath.Length || path[oldPath.Length] == '\\' || path[oldPath.Length] == '/'))
                    {
                        path = newPathValue + (oldPath.Length < path.Length ? path.Substring(oldPath.Length, path.Length - oldPath.Length) : string.Empty);
                        prod.ProductPath = path;
                    }
                }
                for (int i = 0; i < _lstPredefinedPaths.Count; i++)
                {
                    string path = _lstPredefinedPaths[i];
                    if (path.IndexOf(oldPath, StringComparison.InvariantCultureIgnoreCase) == 0 &&
                            (path.Length == oldPath.Length || path[oldPath.Length] == '\\' || path[oldPath.Length] == '/'))
                    {
                        path = newPathValue + (oldPath.Length < path.Length ? path.Substring(oldPath.Length, path.Length - oldPath.Length) : string.Empty);
                        _lstPredefinedPaths[i] = path;
                    }
                }
                // The list is re-sorted and deduplicated after renaming. The folder order saved
                // for oldPath is moved to the new name when one was set.
                ValidatePredefinePaths();
                if (RemovePredefinedPath(oldPath))
                    AddPredefinedPath(newPathValue);
                int order = GetOrder(oldPath);
                if (order != 0)
                    SetOrder(newPathValue, order);
                OnProductCollectionChanged();
            }
        }

        /// <summary>
        /// Sorts, then walks backwards removing any entry equal to its predecessor. Going backwards
        /// keeps the indices still to be visited valid.
        /// </summary>
        void ValidatePredefinePaths()
        {
            _lstPredefinedPaths.Sort(Gartatec.Production.ProductDatabase.PredefinedPathCmper);
            for (int i = _lstPredefinedPaths.Count - 1; i > 0; i--)
            {
                if (Gartatec.Production.ProductDatabase.PredefinedPathCmper.Compare(_lstPredefinedPaths[i], _lstPredefinedPaths[i - 1]) == 0)
                    _lstPredefinedPaths.RemoveAt(i);
            }
        }
        #endregion // Keep

        #region event ProductCollectionChanged, ProductChanged

        IEventHandlerMgr _ProductCollectionChangedMgr = EventHandlerMgr.Create();
        public event EventHandler ProductCollectionChanged
        {
            add { _ProductCollectionChangedMgr.AddHandler(value); }
            remove { _ProductCollectionChangedMgr.RemoveHandler(value); }
        }

        /// <summary>
        /// Always marks the model modified. While DeferCollectionChanged is active, it only records
        /// that a change happened, so the deferred event fires once at the end.
        /// </summary>
        public virtual void OnProductCollectionChanged()
        {
            this.Modified = true;
            if (this.PCCSuppressor.IsSuppressed)
            {
                this.PCCSuppressor.CollectionChanged = true;
            }
            else
                _ProductCollectionChangedMgr.DeliverEvent(this, EventArgs.Empty);
        }

        /// <summary>
        /// Created on first use by PCCSuppressor and reused for every later deferral.
        /// </summary>
        Gartatec.Production.ProductCollectionChangedSuppressor _pccSuppressor = null;
        Gartatec.Production.ProductCollectionChangedSuppressor PCCSuppressor
        {
            get
            {
                if (this._pccSuppressor == null)
                    this._pccSuppressor = new Gartatec.Production.ProductCollectionChangedSuppressor(this);
                return this._pccSuppressor;
            }
        }

        /// <summary>
        /// Suppress is called on each call, and the suppressor itself is returned for the using
        /// block.
        /// </summary>
        public IDisposable DeferCollectionChanged()
        {
            this.PCCSuppressor.Suppress();
            return this.PCCSuppressor;
        }

        IEventHandlerMgr<ProductChangedEventArgs> _ProductChangedMgr = EventHandlerMgr.Create<ProductChangedEventArgs>();
        public event EventHandler<ProductChangedEventArgs> ProductChanged
        {
            add { _ProductChangedMgr.AddHandler(value); }
            remove { _ProductChangedMgr.RemoveHandler(value); }
        }
        /// <summary>
        /// Per-product change notice, raised by ModifyProductInner after an edit. Nothing is built
        /// when no one listens.
        /// </summary>
        public void OnProductChanged(IProduct prod)
        {
            if (!_ProductChangedMgr.IsEmpty)
                _ProductChangedMgr.DeliverEvent(this, new ProductChangedEventArgs(prod));
        }
        #endregion

        #region private methods - Usage Detecting
        /// <summary>
        /// A sub-product is always in use. Otherwise some area must hold a result for it that
        /// reports Assigned.
        /// </summary>
        public bool IsInUse(IProduct prod)
        {
            if (IsSubProduct(prod))
                return true;
            foreach (IEstimateArea ea in EstimateAreas)
            {
                IEstimateResult er = ea.GetEstimateResult(prod, false, false);
                if (er != null && er.Assigned)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// True when the product is an addon of a project product or pattern, the base or child of
        /// a multi-product, or a tile of a pattern.
        /// </summary>
        public bool IsSubProduct(IProduct prod)
        {
            return IsChildAddon(prod) || IsMultiProductChild(prod) || IsTilePatternChild(prod);
        }

        /// <summary>
        /// 保留ObservableCollection的Transmit功能，消除Linq表达式的影响，提高效率
        /// </summary>
        public bool IsChildAddon(IProduct prod)
        {
            // Only products flagged as addons are checked. Parents are looked for among plain
            // products, then among patterns, and only the first element of each sequence is
            // pulled.
            if (prod == null || !prod.IsAddon)
                return false;
            IEnumerable<IProduct> prods = ProductBase.GetAddonParents(prod, _lstProducts);
            IEnumerator<IProduct> enumer = prods.GetEnumerator();
            if (enumer.MoveNext())
                return true;
            prods = ProductBase.GetAddonParents(prod, _lstTilePatterns);
            enumer = prods.GetEnumerator();
            if (enumer.MoveNext())
                return true;
            return false;
        }

        /// <summary>
        /// Stops at the first multi-product parent found, without collecting the rest.
        /// </summary>
        public bool IsMultiProductChild(IProduct prod)
        {
            IEnumerable<IMultiProduct> prods = ProductBase.GetComboParents<IMultiProduct>(prod, _lstMultiProds);
            IEnumerator<IMultiProduct> enumer = prods.GetEnumerator();
            return enumer.MoveNext();
        }

        public bool IsTilePatternChild(IProduct prod)
        {
            IEnumerable<ITilePattern> prods = ProductBase.GetComboParents<ITilePattern>(prod, _lstTilePatterns);
            IEnumerator<ITilePattern> enumer = prods.GetEnumerator();
            return enumer.MoveNext();
        }

        /// <summary>
        /// Gathers addon parents, then multi-product parents, then pattern parents, in that order.
        /// </summary>
        public IList<IProduct> GetParentProducts(IProduct prod)
        {
            List<IProduct> lst = new List<IProduct>();
            lst.AddRange(GetAddonParents(prod));
            foreach (IMultiProduct mp in GetMultiProductParents(prod))
                lst.Add(mp);
            foreach (ITilePattern tp in GetTilePatternParents(prod))
                lst.Add(tp);
            return lst;
        }

        public IList<IProduct> GetAddonParents(IProduct addon)
        {
            List<IProduct> lst = new List<IProduct>();
            lst.AddRange(ProductBase.GetAddonParents(addon, _lstProducts));
            lst.AddRange(ProductBase.GetAddonParents(addon, _lstTilePatterns));
            return lst;
        }

        public IList<IMultiProduct> GetMultiProductParents(IProduct prod)
        {
            List<IMultiProduct> lst = new List<IMultiProduct>();
            lst.AddRange(ProductBase.GetComboParents(prod, _lstMultiProds));
            return lst;
        }

        public IList<ITilePattern> GetTilePatternParents(IProduct prod)
        {
            List<ITilePattern> lst = new List<ITilePattern>();
            lst.AddRange(ProductBase.GetComboParents(prod, _lstTilePatterns));
            return lst;
        }

        /// <summary>
        /// Used by CanModify to tell whether an otherwise identical new value would still bring in
        /// unknown addons.
        /// </summary>
        private bool IsAddonAllInProject(IProduct prod)
        {
            if (prod == null)
                return false;
            foreach (IProductAddon pa in prod.Addons)
            {
                if (!IsProductInCollection(pa.Product))
                    return false;
            }
            return true;
        }
        #endregion

        #region 产品修改
        /// <summary>
        /// Refuses when an argument is missing, the new value has no ID, or the product is not in
        /// the collection. It also refuses when nothing would change because the values are
        /// identical and every addon is already in the project. Finally, a new FepID that collides
        /// with another project product is refused.
        /// </summary>
        public bool CanModify(IProduct prod, IProduct newValue)
        {
            if (prod == null || newValue == null || String.IsNullOrEmpty(newValue.FepID) || !IsProductInCollection(prod) ||
                    (prod.IsSameWith(newValue, ProdCompareType.All) && IsAddonAllInProject(newValue)) ||
                    (ProductBase.ProductFepIDCmper.Compare(prod, newValue) != 0 && GetProduct(newValue.FepID) != null))
                return false;
            // The usage check is costly, so it is computed at most once and cached through the ref
            // argument. It matters only when the type family changes, or when a general product
            // changes unit type.
            bool? inUse = null;
            if (((!prod.ProdTypeExt.IsAlias(newValue.ProdTypeExt) || (prod.UnitType != newValue.UnitType && prod is IGeneralProduct)) && IsInUse(prod, ref inUse))
                || (IsChildAddon(prod) && !newValue.IsAddon))
                return false;

            // 仅用于指示对det tile替换执行判断的标志
            if (prod is ITileProduct)
            {
                // A tile may not turn into a non-tile while in use. A shape change that breaks
                // congruence is refused while an assignment uses the tile without a replacer. It
                // is also refused if a parent pattern has several tiles, or if a trial clone of
                // the pattern cannot update to the new shape.
                ITileProduct tile = prod as ITileProduct;
                ITileProduct newTile = newValue as ITileProduct;
                if (newTile == null && IsInUse(tile))
                    return false;
                if (newTile != null && !GeoApiPoly.AreCongruent(tile.TilePolygon, newTile.TilePolygon, true))
                {
                    if (FepShape.DetectAssigned(this, prod, delegate(IAssignment a) { return !a.TileReplacers.Contains(tile) && !a.IsReplacedByOther(tile); }))
                        return false;
                    foreach (ITilePattern parent in GetTilePatternParents(prod))
                    {
                        if (parent.TileProducts.Count > 1)
                            return false;
                        // 参照ExtPolyGroup.Receive
                        ITilePattern newTP = parent.Clone() as ITilePattern;
                        if (newTP == null || newTP.TileProducts.Count != 1)
                            return false;
                        ITileProduct changeTile = newTP.TileProducts[0];
                        changeTile.CopyDataFrom(newTile, ProdCompareType.All, false);
                        if (!newTP.UpdateAfterTileShapeChanged())
                            return false;
                    }
                }
            }

            return true;
        }

        bool IsInUse(IProduct prod, ref bool? val)
        {
            if (val == null)
                val = IsSubProduct(prod) || FepShape.DetectAssigned(this, prod, null);
            return val.Value;
        }


        /// <summary>
        /// Two paths. A model-level change to a product that is not a sub-product swaps the product
        /// inside one visible command. Any other change edits it through ModifyProductInner, in a
        /// visible command when the model is affected and an invisible one otherwise. Either way it
        /// ends by raising ProductCollectionChanged.
        /// </summary>
        public bool ModifyProduct(IProduct product, IProduct newValue)
        {
            if (!CanModify(product, newValue))
                return false;

            string oldId = product.FepID;
            string newId = newValue.FepID;
            Gartatec.Production.ProductChangeAffect change = GetProductChangeAffect(product, newValue);

            if (!this.IsSubProduct(product) && (change & Gartatec.Production.ProductChangeAffect.Model) != 0)
            {
                using (CommandManagerDisposer cmp = CommandMgr.Start(string.Empty, true))
                {
                    // [Pre-Clean] 对于Box替换对RollProduct的替换需要正确建立JH属性
                    Dictionary<IEstimateArea, KeyValuePair<LayoutSetting, LayoutSetting>> dict = null;
                    // For each area where the old product has a roll result and the new one has
                    // none, the old layout is copied. If any repeat or drop count changed,
                    // pattern-match width and length are recomputed from the new roll's default
                    // layout. For example, a default match width of 0.5 with PreHoriRepeat 2 gives
                    // 1.0.
                    foreach (IEstimateArea ea in EstimateAreas)
                    {
                        if (ea.GetEstimateResult(newValue, false, false) != null)
                            continue;
                        IRollEstimateResult rollRet = ea.GetEstimateResult(product, false, false) as IRollEstimateResult;
                        if (rollRet == null)
                            continue;
                        if (dict == null)
                            dict = new Dictionary<IEstimateArea, KeyValuePair<LayoutSetting, LayoutSetting>>();
                        LayoutSetting oldLayout = rollRet.LayoutOptions;
                        LayoutSetting newLayout = new LayoutSetting();
                        newLayout.CopyFrom(oldLayout);
                        Gartatec.Production.IRollProduct oldRoll = product as Gartatec.Production.IRollProduct;
                        Gartatec.Production.IRollProduct newRoll = newValue as Gartatec.Production.IRollProduct;
                        if (oldRoll.PreHoriRepeat != newRoll.PreHoriRepeat || oldRoll.PreVertRepeat != newRoll.PreVertRepeat ||
                                oldRoll.PreHoriDrop != newRoll.PreHoriDrop || oldRoll.PreVertDrop != newRoll.PreVertDrop)
                        {
                            LayoutSetting layoutNew = FepShape.Settings.GetLayoutSetting(newRoll);
                            newLayout.PatternMatchWidth = PrecisionDouble.Multiply(layoutNew.PatternMatchWidth, newRoll.PreHoriRepeat);
                            newLayout.PatternMatchLength = PrecisionDouble.Multiply(layoutNew.PatternMatchLength, newRoll.PreVertRepeat);
                        }
                        dict[ea] = new KeyValuePair<LayoutSetting, LayoutSetting>(oldLayout, newLayout);
                    }

                    // [Post-Prepare] 先建立AddonParents关系
                    MakeAddonsProject(newValue);

                    // 对于多余的Product处理Keep
                    bool oldKept = this.IsProductKept(product);

                    // [Core]
                    if (!FepShape.ReplaceAssignmentProduct(this, product, newValue))
                    {
                        OperationInvoker redo = new OperationInvoker(() =>
                        {
                            RemoveProduct(product, true);
                            AddProduct(newValue);
                        });
                        OperationInvoker undo = new OperationInvoker(() =>
                        {
                            RemoveProduct(newValue, true);
                            AddProduct(product);
                        });
                        redo();
                        CommandMgr.CurrentCommand.AddChange(redo, undo);
                    }
                    // The kept flag follows the product: redo gives newValue the old flag, and
                    // undo gives it back to product.
                    CommandMgr.CurrentCommand.AddChange
                        (new OperationInvoker(() => { this.KeepProduct(newValue, oldKept, false); }),
                        (new OperationInvoker(() => { this.KeepProduct(product, oldKept, false); })));

                    // [Pre-Dirty Result] 使用新的layout替换旧的layout
                    if (dict != null)
                    {
                        // New layouts are applied to the new product's results on redo, and the
                        // saved old layouts are restored on the old product's results on undo.
                        OperationInvoker redoSetLayout = new OperationInvoker(() =>
                        {
                            foreach (var kvp in dict)
                            {
                                IRollEstimateResult newRet = kvp.Key.GetEstimateResult(newValue, true, false) as IRollEstimateResult;
                                if (newRet != null)
                                    newRet.LayoutOptions.CopyFrom(kvp.Value.Value);
                            }
                        });
                        OperationInvoker undoSetLayout = new OperationInvoker(() =>
                        {
                            foreach (var kvp in dict)
                            {
                                IRollEstimateResult oldRet = kvp.Key.GetEstimateResult(product, true, false) as IRollEstimateResult;
                                if (oldRet != null)
                                    oldRet.LayoutOptions.CopyFrom(kvp.Value.Key);
                            }
                        });
                        redoSetLayout();
                        CommandMgr.CurrentCommand.AddChange(redoSetLayout, undoSetLayout);
                    }
                    ReplaceLegendFepID(oldId, newId);
                    CommandMgr.Commit(false);
                }
            }
            else
            {
                bool useCommand = (change & Gartatec.Production.ProductChangeAffect.Model) != 0;
                using (CommandManagerDisposer cmp = useCommand ? CommandMgr.Start(string.Empty, true) : CommandMgr.StartInvisible(true))
                {
                    // The assignments using the product are collected once and reused for all the
                    // dirty notices below.
                    List<IAssignment> assignments = new List<IAssignment>();
                    FepShape.GetShapeAssignment(this, assignments, false, product, null);
                    // When estimation is affected, the assignments are flagged before the edit and
                    // again after it, once with true and then with false.
                    if ((change & Gartatec.Production.ProductChangeAffect.Estimation) != 0)
                    {
                        foreach (IAssignment ag in assignments)
                            ag.NotifyUsageDirty(product, true);
                    }

                    // Snapshots taken before the edit: addons, the sell-by-box flag, the
                    // randomizers and the tile list. They are diffed after the edit to decide
                    // which usage to mark dirty.
                    IList<IProductAddon> oldAddons = new List<IProductAddon>(product.Addons);
                    bool oldBoxRelated = product.SellByBox;
                    Gartatec.Production.ITilePattern oldParentTP = product as Gartatec.Production.ITilePattern;
                    Dictionary<ITileProduct, List<TileRandomizer>> oldRandom = TileRandomizer.GetRandomizers(oldParentTP);
                    List<ITileProduct> oldCacheTile = (oldParentTP == null) ? null : new List<ITileProduct>(oldParentTP.TileProducts);

                    #region 处理由于多边形改变，网格Replace可能受到的影响
                    ITileProduct oldTile = product as ITileProduct;
                    ITileProduct newTile = newValue as TileProduct;

                    IList<ITilePattern> parentTps = null;
                    // A tile whose polygon is no longer congruent drags in its parent patterns.
                    // They are flagged now and updated to the new shape inside both redo and undo.
                    if ((oldTile != null) && (newTile != null) && !GeoApiPoly.AreCongruent(oldTile.TilePolygon, newTile.TilePolygon, true))
                        parentTps = GetTilePatternParents(oldTile);
                    for (int i = 0; (parentTps != null) && (i < parentTps.Count); i++)
                    {
                        foreach (IAssignment ag in assignments)
                            ag.NotifyUsageDirty(parentTps[i], true);
                    }
                    #endregion

                    // The lambdas capture the variable product, which ModifyProductInner may
                    // re-point at newValue. Undo therefore edits whatever instance redo left in
                    // place, back towards the saved prodOld.
                    IProduct prodOld = product;
                    OperationInvoker redo = new OperationInvoker(() =>
                    {
                        ModifyProductInner(ref product, newValue, useCommand);
                        for (int i = 0; (parentTps != null) && (i < parentTps.Count); i++)
                        {
                            ITilePattern pattern = parentTps[i];
                            bool bUpdated = pattern.UpdateAfterTileShapeChanged();
                        }
                    });
                    OperationInvoker undo = new OperationInvoker(() =>
                    {
                        ModifyProductInner(ref product, prodOld, useCommand);
                        for (int i = 0; (parentTps != null) && (i < parentTps.Count); i++)
                        {
                            ITilePattern pattern = parentTps[i];
                            bool bUpdated = pattern.UpdateAfterTileShapeChanged();
                        }
                    });

                    redo();
                    if (useCommand)
                        CommandMgr.CurrentCommand.AddChange(redo, undo);

                    for (int i = 0; (parentTps != null) && (i < parentTps.Count); i++)
                    {
                        ITilePattern pattern = parentTps[i];
                        foreach (IAssignment ag in assignments)
                            ag.NotifyUsageDirty(pattern, true);
                    }

                    // Estimation
                    if ((change & Gartatec.Production.ProductChangeAffect.Estimation) != 0)
                    {
                        foreach (IAssignment ag in assignments)
                            ag.NotifyUsageDirty(product, false);
                    }
                    else
                    {
                        // Without an estimation change, a change of randomizers still flags the
                        // pattern and the tiles it no longer contains.
                        Dictionary<ITileProduct, List<TileRandomizer>> newRandom = TileRandomizer.GetRandomizers(product as ITilePattern);
                        if (!AreRandomizersRefSame(newRandom, oldRandom))
                        {
                            // Tiles still in the pattern are removed from the cached list, leaving
                            // only tiles the edit removed; decrementing i keeps the walk correct
                            // after each removal.
                            for (int i = 0; i < oldCacheTile.Count; i++)
                            {
                                ITileProduct item = oldCacheTile[i];
                                if (oldParentTP.TileProducts.Contains(item))
                                {
                                    oldCacheTile.RemoveAt(i);
                                    i--;
                                }
                            }

                            foreach (IAssignment ag in assignments)
                            {
                                ag.NotifyUsageDirty(product, false);
                                foreach (ITileProduct item in oldCacheTile)
                                    ag.NotifyUsageDirty(item, false);
                            }
                        }

                        // Each addon that was added, removed, or had its method changed is
                        // flagged. When sell-by-box changed, every ProductUsage addon is flagged
                        // as well.
                        foreach (IProductAddon pa in GetDiffProducts(oldAddons, product.Addons, oldBoxRelated != product.SellByBox))
                        {
                            foreach (IAssignment ag in assignments)
                                ag.NotifyAddonUsageDirty(pa.Product);
                        }
                    }
                    ReplaceLegendFepID(oldId, newId);
                    CommandMgr.Commit(true);
                }
            }
            OnProductCollectionChanged();
            return true;
        }


        /// <summary>
        /// Rewrites legend tokens in every note label of every layer. With IDs "A1" to "B2", "#A1#"
        /// becomes "#B2#" and "#A1@" becomes "#B2@". A label is assigned only when its text
        /// actually changed, and identical or empty IDs are ignored.
        /// </summary>
        private void ReplaceLegendFepID(string oldId, string newId)
        {
            if ((oldId == newId) || (string.IsNullOrEmpty(oldId)) || string.IsNullOrEmpty(newId))
                return;
            string oldLegendStr = "#" + oldId + "#";
            string newLegendStr = "#" + newId + "#";
            string oldSeriesStr = "#" + oldId + "@";
            string newSeriesStr = "#" + newId + "@";
            foreach (ILayer lyr in this.Layers)
            {
                foreach (INote textShape in lyr.Notes)
                {
                    string legendText = textShape.Label;
                    if (string.IsNullOrEmpty(legendText))
                        continue;
                    string newString = legendText.Replace(oldLegendStr, newLegendStr).Replace(oldSeriesStr, newSeriesStr);
                    if (legendText == newString)
                        continue;
                    textShape.Label = newString;
                }
            }
        }

        /// <summary>
        /// Compares the per-tile randomizer maps. A tile missing on one side gives a null list,
        /// which counts as empty.
        /// </summary>
        static private bool AreRandomizersRefSame(Dictionary<ITileProduct, List<TileRandomizer>> lhs, Dictionary<ITileProduct, List<TileRandomizer>> rhs)
        {
            int countLhs = lhs == null ? 0 : lhs.Count;
            int countRhs = rhs == null ? 0 : rhs.Count;
            if (countLhs != countRhs)
                return false;
            if (countLhs == 0 && countRhs == 0)
                return true;
            if (countLhs == 0 || countLhs == 0)
                return false;
            foreach (var kvp in lhs)
            {
                List<TileRandomizer> trsRhs;
                rhs.TryGetValue(kvp.Key, out trsRhs);
                if (!AreRandomizersRefSame(kvp.Value, trsRhs))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Both lists are sorted in place by randomizer tile before comparing, so the callers'
        /// lists are reordered. They match when, pair by pair, the tile instance and the percent
        /// are the same.
        /// </summary>
        static private bool AreRandomizersRefSame(List<TileRandomizer> lhs, List<TileRandomizer> rhs)
        {
            int countLhs = lhs == null ? 0 : lhs.Count;
            int countRhs = rhs == null ? 0 : rhs.Count;
            if (countLhs != countRhs)
                return false;
            if (countLhs == 0 && countRhs == 0)
                return true;
            if (countLhs == 0 || countLhs == 0)
                return false;
            lhs.Sort(TileRandomizer.CompareRandomizerFepID);
            rhs.Sort(TileRandomizer.CompareRandomizerFepID);
            for (int i = 0; i < lhs.Count; i++)
            {
                TileRandomizer lhsRd = lhs[i];
                TileRandomizer rhsRd = rhs[i];
                if (lhsRd.Tile != rhsRd.Tile || lhsRd.Percent != rhsRd.Percent)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// When one side is empty the other side is returned whole. Otherwise an old addon is
        /// included if it was removed or its method changed; ProductUsage addons are also included
        /// whenever boxChanged is set. New addons absent before are included as well. For example,
        /// switching B from Area to ProductUsage yields the old B entry.
        /// </summary>
        static private IList<IProductAddon> GetDiffProducts(IList<IProductAddon> oldPAs, IList<IProductAddon> newPAs, bool boxChanged)
        {
            if (oldPAs.Count == 0 && newPAs.Count == 0)
                return oldPAs;
            else if (oldPAs.Count == 0)
                return newPAs;
            else if (newPAs.Count == 0)
                return oldPAs;
            List<IProductAddon> lst = new List<IProductAddon>();
            foreach (IProductAddon oldPa in oldPAs)
            {
                AddonMethod? oldMethod = FindAddonMethod(newPAs, oldPa.Product);
                if (!oldMethod.HasValue || oldMethod.Value != oldPa.Method ||
                        (boxChanged && oldPa.Method == AddonMethod.ProductUsage))
                    lst.Add(oldPa);
            }
            foreach (IProductAddon newPa in newPAs)
            {
                AddonMethod? newMethod = FindAddonMethod(oldPAs, newPa.Product);
                if (!newMethod.HasValue)
                    lst.Add(newPa);
            }
            return lst;
        }

        /// <summary>
        /// The first addon that references prod, by instance, decides the method. An empty nullable
        /// means absent.
        /// </summary>
        static private AddonMethod? FindAddonMethod(IList<IProductAddon> pas, IProduct prod)
        {
            for (int i = 0; i < pas.Count; i++)
            {
                if (pas[i].Product == prod)
                    return pas[i].Method;
            }
            return new AddonMethod?();
        }

        /// <summary>
        /// Combos are edited in place: color, hatch, addons, grout width, randomizers mapped to
        /// project tiles, then ID, description and path. A plain product of the same family under
        /// an invisible command copies the data in place. Otherwise it is replaced everywhere and
        /// product is re-pointed at newValue.
        /// </summary>
        private void ModifyProductInner(ref IProduct product, IProduct newValue, bool useCommand)
        {
            IProduct realProd = product; // is TilePattern
            if (product is IProductCombo)
            {
                realProd.DisplayColor = newValue.DisplayColor;
                realProd.HatchStyle = newValue.HatchStyle;
                realProd.ClearAddons();
                for (int i = 0; i < newValue.Addons.Count; i++)
                {
                    IProductAddon pa = newValue.Addons[i];
                    realProd.SetAddon(pa.Product, pa.Method);
                }
                #region modify combo products
                // 不用担心tile new出来的对象有addons需要处理, 因为原始库中不允许tile存在addon
                List<IProduct> tmpProds = new List<IProduct>();
                ITilePattern oldPat = realProd as ITilePattern;
                ITilePattern newPat = newValue as ITilePattern;
                if (oldPat != null && newPat != null)
                {
                    foreach (ITileProduct tile in oldPat.TileProducts)
                        tmpProds.Add(tile);
                    oldPat.GroutWidth = newPat.GroutWidth;
                    oldPat.ClearRandomizer();
                    foreach (ITileProduct tile in newPat.TileProducts)
                    {
                        if (newPat.IsRandomizer(tile) != false)
                            continue;
                        IList<TileRandomizer> trd = newPat.GetRandomizers(tile);
                        if (trd == null || trd.Count == 0)
                            continue;
                        ITileProduct prjTile = GetProductForAssignmentInner(tile, tmpProds) as ITileProduct;
                        if (prjTile == null)
                            continue;
                        List<TileRandomizer> lstCpTrd = new List<TileRandomizer>();
                        foreach (TileRandomizer rd in trd)
                        {
                            ITileProduct prjRdTile = GetProductForAssignmentInner(rd.Tile, tmpProds) as ITileProduct;
                            if (prjRdTile != null)
                                lstCpTrd.Add(new TileRandomizer(prjRdTile, rd.Percent));
                        }
                        oldPat.SetRandomizers(prjTile, lstCpTrd);
                    }
                }
                #endregion

                // The ID is copied only after the randomizers are rebuilt, and the lists are
                // re-sorted at the end to follow the new ID.
                realProd.FepID = newValue.FepID;
                realProd.FepDesc = newValue.FepDesc;
                realProd.ProductPath = newValue.ProductPath;
            }
            else
            {
                if (!useCommand && product.ProdTypeExt.IsAlias(newValue.ProdTypeExt))
                {
                    // Folder order is saved and restored around CopyDataFrom, so editing data
                    // never moves the product in its folder. Each area's result for it is then
                    // told it changed.
                    int orderOld = product.OrderInFolder;
                    product.CopyDataFrom(newValue, ProdCompareType.All, true);
                    product.OrderInFolder = orderOld;
                    foreach (IEstimateArea ea in EstimateAreas)
                    {
                        IEstimateResult er = ea.GetEstimateResult(product, false, false);
                        if (er != null)
                            er.NotifyEstimateResultChanged();
                    }
                }
                else
                {
                    int orderOld = product.OrderInFolder;
                    bool keepOld = IsProductKept(product);
                    ReplaceProjectReference(product, newValue);
                    FepShape.ReplaceAssignmentProduct(this, product, newValue);
                    KeepProduct(product, false);
                    KeepProduct(newValue, keepOld);
                    product.OrderInFolder = orderOld;
                    product = newValue;
                }
            }
            // All three lists are re-sorted because an ID may have changed. The assigned-dirty
            // flag is set so the command-done hook rebuilds the project products.
            _lstTilePatterns.Sort(ProductBase.TilePatternFepIDCmper);
            _lstMultiProds.Sort(ProductBase.MultiProdFepIDCmper);
            _lstProducts.Sort(ProductBase.ProductFepIDCmper);
            MakeAddonsProject(product);
            AssignedDirtyFlag = true;
            OnProductChanged(product);
        }

        /// <summary>
        /// A pattern edit that adds randomizers or changes grout width counts as Both, when any
        /// assignment using the pattern has no tile replacement. Every other case defers to the
        /// product's own GetAffect.
        /// </summary>
        public Gartatec.Production.ProductChangeAffect GetProductChangeAffect(IProduct product, IProduct newValue)
        {
            ITilePattern oldPat = product as ITilePattern;
            ITilePattern newPat = newValue as ITilePattern;
            if (oldPat != null && newPat != null && (newPat.HasRandomizer || !GeoMath.AreGeoEqual(oldPat.GroutWidth, newPat.GroutWidth)))
            {
                if (FepShape.DetectAssigned(this, oldPat, delegate(IAssignment a) { return !a.HasTileReplacement; }))
                    return Gartatec.Production.ProductChangeAffect.Both; // Both是因为Project中某些产品依赖该Pattern中的Tile；同时Assignment需要特殊处理的原因在于没有TileReplacement的Assignment不能进行受Pattern作用后的正确替换。
            }
            return product.GetAffect(newValue);
        }

        /// <summary>
        /// Reads true if any area is flagged, and writing sets every area. Both directions go
        /// through EstimateAreas, which may create areas.
        /// </summary>
        protected bool AssignedDirtyFlag
        {
            get
            {
                foreach (IEstimateArea ea in EstimateAreas)
                {
                    if (ea.AssignedDirtyFlag)
                        return true;
                }
                return false;
            }
            set
            {
                foreach (IEstimateArea ea in EstimateAreas)
                    ea.AssignedDirtyFlag = value;
            }
        }
        #endregion

        #region OnModelCommandCancelling/OnModelCommandDone/OnModelCommandCommitting
        protected override void OnModelCommandCommitting(Gartatec.Revertible.Command cmd)
        {
            base.OnModelCommandCommitting(cmd);
        }

        /// <summary>
        /// When a cancelled command had flagged assignments dirty, the project products are rebuilt
        /// to match the state it reverted to.
        /// </summary>
        protected override void OnModelCommandCancelling(Gartatec.Revertible.Command cmd)
        {
            base.OnModelCommandCancelling(cmd);
            if (AssignedDirtyFlag)
                UpdateProjectProducts();
        }

        /// <summary>
        /// Same rebuild after a completed command. This is where edits that only set
        /// AssignedDirtyFlag finally reconcile the collections.
        /// </summary>
        protected override void OnModelCommandDone(Gartatec.Revertible.Command cmd, Gartatec.Revertible.CommandDoneEventArgs e)
        {
            base.OnModelCommandDone(cmd, e);
            if (AssignedDirtyFlag)
                UpdateProjectProducts();
        }
        #endregion

        public void ReplaceWithProjectProducts(IShape shape)
        {
            if (shape == null)
                return;
            // 1. list all Product refrence in the shape
            List<IProduct> lst = new List<IProduct>();
            // Every product the shape's assignments reference is gathered, from its assignment
            // list, before any replacement starts.
            FepShape.GetShapeProducts(shape, lst, AssignedProductsType.AssignmentList, true);
            // 2. replace them with model's product
            for (int i = 0; i < lst.Count; i++)
            {
                IProduct prodOld = lst[i]; // case-a. prodOld已经存在于工程 case-b. prodOld不存在工程中(如pickup) case-c. 同FepID的prjProd已经存在于工程为复制自DB.Base的相同产品，需要替换; case-d. 同FepID的prjProd已经存在于工程为不相同的产品(冲突), 从其他工程Paste进来.
                // AddProduct runs only when the shape really switched to the copy. For a copy that
                // is already in the project, AddProduct refuses the duplicate FepID and nothing
                // else changes.
                IProduct prodNew = GetProductForReplace(prodOld);
                if (FepShape.ReplaceAssignmentProduct(shape, prodOld, prodNew))
                    AddProduct(prodNew);
            }
        }

        #region PathOrders, Orders
        /// <summary>
        /// Keyed by normalized path. A missing path reads as order 0, so 0 also means that no order
        /// is set.
        /// </summary>
        Dictionary<string, int> _dictPathOrder = new Dictionary<string, int>();

        public int GetOrder(string path)
        {
            path = ProductBase.NormalizePath(path);
            if (String.IsNullOrEmpty(path))
                return 0;
            int intOrder;
            _dictPathOrder.TryGetValue(path, out intOrder);
            return intOrder;
        }

        public void SetOrder(string path, int order)
        {
            // Empty or unnormalizable paths are ignored. Setting an order raises
            // ProductCollectionChanged, but removing one does not.
            path = ProductBase.NormalizePath(path);
            if (String.IsNullOrEmpty(path))
                return;
            _dictPathOrder[path] = order;
            OnProductCollectionChanged();
        }

        public bool RemoveOrder(string path)
        {
            path = ProductBase.NormalizePath(path);
            return _dictPathOrder.Remove(path);
        }

        /// <summary>
        /// Clears every path order and resets each product's folder order to 0, then raises one
        /// collection event.
        /// </summary>
        public void ResetOrder()
        {
            _dictPathOrder.Clear();
            foreach (IProduct prod in _lstProducts)
                prod.OrderInFolder = 0;
            OnProductCollectionChanged();
        }

        public int Compare(IProduct lhs, IProduct rhs)
        {
            return ProductBase.CompareOrder(this, lhs, rhs);
        }
        #endregion

        #region Xmlable
        /// <summary>
        /// Set for the whole of FromXml. It blocks product replacement on shape additions and
        /// usage-dirty notices, so shapes loaded before the products cannot be rewired against
        /// half-built lists.
        /// </summary>
        bool _loadingFromXml = false;
        public override void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            // Only a serialization cancel skips the final rebuild. Any other exception still
            // rebuilds in finally before propagating.
            bool bAborted = false;
            try
            {
                _loadingFromXml = true;
                base.FromXml(xmlEle, cnt);
                _lastProductDB = XmlToolkit.GetAttribute(xmlEle, "lastProductDB");
                _autoEstimate = xmlEle.GetBoolAttribute("autoEstimate", true);
                _addonUsageByParentBox = xmlEle.GetBoolAttribute("addonUsageByParentBox", false);
                _capAddonByProdUsageWaste = xmlEle.GetBoolAttribute("capAddonByProdUsageWaste", false);
                _addonByProdUsageWasteCap = xmlEle.GetPrecisionDoubleAttribute("addonByProdUsageWasteCap", _defAddonByProdUsageWasteCap);
                _estimateMode = (EstimateMode)xmlEle.GetInt32Attribute("estimateMode", 0);

                #region Roll
                #region EstimateResult
                // Areas are re-keyed by the container each one reports, replacing whatever the
                // constructor or an earlier load left.
                List<IEstimateArea> lstEA = new List<IEstimateArea>();
                xmlEle.FromChildElement<IEstimateArea>(cnt, "estimateAreas", lstEA);
                _estimateAreas.Clear();
                foreach (IEstimateArea ea in lstEA)
                    _estimateAreas[ea.TopShapesCtner] = ea;
                #endregion

                // Products are sorted right after loading, and before the kept dictionary and roll
                // allocations are read, because lookups from then on binary-search the list.
                xmlEle.FromChildElement<IProduct>(cnt, "products", _lstProducts);
                SortProducts(); // 确保加载后_lstProducts有按查找时候依赖的顺序排箱
                xmlEle.FromChildElementDict<IProduct, IXmlable>(cnt, "dictProductKept", _dictProductKept);
                // Roll allocation needs both the areas and the roll products to be loaded already.
                LoadRollAllocation(xmlEle, cnt);
                #endregion

                xmlEle.FromChildElement<ITilePattern>(cnt, "tilePatterns", _lstTilePatterns);
                xmlEle.FromChildElement<IMultiProduct>(cnt, "multiProds", _lstMultiProds);
                xmlEle.FromChildElementString(cnt, "predefinedPaths", _lstPredefinedPaths);
                ValidatePredefinePaths();
                xmlEle.FromChildElementDict<string, int>(cnt, "pathOrders", _dictPathOrder, XmlToolkit.GetAttribute, XmlToolkit.GetAttributeAsInt32);
                LoadWorksheet(xmlEle, cnt);
                _isPlanLocked = xmlEle.GetBoolAttribute("planLock", false);
                _isImageLocked = xmlEle.GetBoolAttribute("imageLock", true);
                _isSeamLocked = xmlEle.GetBoolAttribute("seamLock", false);
                MeasureSetting ms = xmlEle.FromChildElementMeasureSetting(cnt, "prjMeasureSetting");
                _prjMeasureSetting.CopyFrom(ms);
            }
            catch (Exception ex)
            {
                bAborted = SerializationCancelException.GetCancelException(ex) != null;
                // A bare throw rethrows the original exception with its stack trace intact.
                throw;
            }
            finally
            {
                // The rebuild reconciles the loaded lists with what the areas assign. Stale areas
                // are then pruned, and the loading flag is cleared last so the rebuild itself
                // still runs quietly.
                if (!bAborted)
                    UpdateProjectProducts();
                CleanUpEstimateAreas();
                _loadingFromXml = false;
            }
        }

        /// <summary>
        /// Replaces the worksheet list with the children of the worksheets element. A missing
        /// element leaves the list empty. Each sheet is read inside its command manager's Init
        /// scope, then subscribed to the two model handlers.
        /// </summary>
        void LoadWorksheet(XmlElement xmlEle, IXmlContext cnt)
        {
            _worksheets.Clear();
            XmlElement xmlPs = xmlEle["worksheets"];
            if (xmlPs == null)
                return;
            for (XmlElement xmlP = xmlPs.FirstChild as XmlElement; xmlP != null; xmlP = xmlP.NextSibling as XmlElement)
            {
                IFepWorkSheet wrksht = WorkSheetFactory.Instance.CreateFepWorkSheet();
                using (var init = wrksht.CommandMgr.Init())
                {
                    cnt.InitXmlIdObj(xmlP, wrksht);
                    wrksht.FromXml(xmlP, cnt);
                    _worksheets.Add(wrksht);
                    wrksht.CommandMgr.CommandDone += CommandMgr_CommandDone;
                    wrksht.PropertyChanged += Ws_PropertyChanged;
                }
            }
        }

        /// <summary>
        /// 序列化属性
        /// a). 工程中的状态属性 AutoEstimate: 需要保存于工程文件中.
        /// </summary>
        /// <param name="xmlEle"></param>
        /// <param name="cnt"></param>
        public override void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            // Mirrors FromXml attribute by attribute, with the same defaults. Duplicated icon
            // symbols are removed from the products, and unused path orders pruned, before
            // writing. Saving therefore alters the in-memory lists too.
            base.ToXml(xmlEle, cnt);
            XmlToolkit.SetAttribute(xmlEle, "lastProductDB", _lastProductDB);
            xmlEle.SetAttribute("autoEstimate", _autoEstimate, true);
            xmlEle.SetAttribute("addonUsageByParentBox", _addonUsageByParentBox, false);
            xmlEle.SetAttribute("capAddonByProdUsageWaste", _capAddonByProdUsageWaste, false);
            xmlEle.SetAttribute("addonByProdUsageWasteCap", _addonByProdUsageWasteCap, _defAddonByProdUsageWasteCap);
            xmlEle.SetAttribute("estimateMode", (int)_estimateMode);

            #region Roll
            #region EstimateResult
            xmlEle.ToChildElement<IEstimateArea>(cnt, "estimateAreas", _estimateAreas.Values);
            #endregion

            ProductBase.RemoveDuplicatedIconSymbols(this._lstProducts);

            xmlEle.ToChildElement<IProduct>(cnt, "products", _lstProducts);
            xmlEle.ToChildElementDict<IProduct, IXmlable>(cnt, "dictProductKept", _dictProductKept, true, true);
            #endregion
            xmlEle.ToChildElement<ITilePattern>(cnt, "tilePatterns", _lstTilePatterns);
            xmlEle.ToChildElement<IMultiProduct>(cnt, "multiProds", _lstMultiProds);
            xmlEle.ToChildElementString(cnt, "predefinedPaths", _lstPredefinedPaths);
            CleanUpPathOrders();
            xmlEle.ToChildElementDict<string, int>(cnt, "pathOrders", _dictPathOrder, XmlToolkit.SetAttribute, XmlToolkit.SetAttribute);
            xmlEle.ToChildElement<IFepWorkSheet>(cnt, "worksheets", this._worksheets, false);
            xmlEle.SetAttribute("planLock", _isPlanLocked, false);
            xmlEle.SetAttribute("imageLock", _isImageLocked, true);
            xmlEle.SetAttribute("seamLock", _isSeamLocked, false);
            xmlEle.ToChildElement(cnt, "prjMeasureSetting", _prjMeasureSetting);
        }

        /// <summary>
        /// Keeps the order of a path only if it is an ancestor of some product's path or of some
        /// predefined path. For example, with only "Walls\Tile" in use, orders for "Walls" and
        /// "Walls\Tile" survive while one for "Floors" is dropped.
        /// </summary>
        void CleanUpPathOrders()
        {
            Dictionary<string, object> dictPath = new Dictionary<string, object>();
            foreach (IProduct prod in _lstProducts)
            {
                IEnumerable<string> paths = ProductBase.GetAllParentPaths(prod.ProductPath);
                foreach (string s in paths)
                    dictPath[s] = null;
            }
            foreach (string path in _lstPredefinedPaths)
            {
                IEnumerable<string> paths = ProductBase.GetAllParentPaths(path);
                foreach (string s in paths)
                    dictPath[s] = null;
            }
            List<string> removeOrderPath = new List<string>();
            foreach (string path in _dictPathOrder.Keys)
            {
                if (!dictPath.ContainsKey(path))
                    removeOrderPath.Add(path);
            }
            foreach (string path in removeOrderPath)
                _dictPathOrder.Remove(path);
        }

        /// <summary>
        /// Each roll with saved allocation data gets, in every area, its result switched to the
        /// allocation length option, and the data is copied in. Iterating EstimateAreas here may
        /// create areas before FromXml's final cleanup.
        /// </summary>
        void LoadRollAllocation(XmlElement xmlEle, IXmlContext cnt)
        {
            Dictionary<IRollProduct, List<RollAllocationData>> dictRollAlloc = new Dictionary<IRollProduct, List<RollAllocationData>>();
            xmlEle.FromChildElementDict<IRollProduct, List<RollAllocationData>>(cnt, "dictRollAlloc", dictRollAlloc,
                    delegate(XmlElement ele, string n) { return ele.FromChildElement(cnt, n) as IRollProduct; },
                    delegate(XmlElement ele, string n)
                    {
                        List<RollAllocationData> ret = new List<RollAllocationData>();
                        ele.FromChildElement<RollAllocationData>(cnt, n, ret);
                        return ret;
                    });
            foreach (KeyValuePair<IRollProduct, List<RollAllocationData>> kvp in dictRollAlloc)
            {
                if (kvp.Value.Count == 0) // 说明属性是后添加的，需要依赖roll占用的面积比例进行加权计算
                    continue;
                foreach (IEstimateArea ea in EstimateAreas)
                {
                    IRollEstimateResult rollER = ea.GetEstimateResult(kvp.Key, true, false) as IRollEstimateResult;
                    if (rollER == null)
                        continue;
                    rollER.LayoutOptions.RollLengthOption = RollLengthOption.RollAllocation;
                    rollER.LayoutOptions.AllocationInfo.CopyFrom(kvp.Value);
                }
            }
        }
        #endregion
        #endregion
    }
}
