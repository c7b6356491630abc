/*
 * Gathers what a printed report of an IFepModel needs and offers it through properties and methods
 * that a print template can call. That covers chosen layers, worksheets and phase, estimate areas
 * and their combined total, per-shape product usages, roll cut lists and per-entry HTML metadata,
 * plus string and visibility converters. The constructor fixes the source and selected lists once.
 * The phase and all-phases setters raise PrintDataChanged through NotifyPrintSettingChanged.
 * SelectedPhase feeds Title, SelectedEstimateAreas and the room and stairway filters, while
 * PrintSetting feeds worksheet view creation. Nested classes wrap work view items, roll cuts and
 * metadata for display, and a private comparer orders cuts by room label, roll and position in the
 * roll.
 */
using System.Collections.Generic;
using System.Xml;
using System.Collections;
using System.Text;
using System;

using Gartatec.Measurement;
using Gartatec.Production;
using Gartatec.Print;

using Gartatec.Fep;
using Gartatec.Fep.Model;
using Gartatec.Fep.FepModel;

namespace Gartatec.Fep.FepPrint
{
    /// <summary>
    /// The model reference is kept for the engine's whole life. The layer and worksheet lists are
    /// new List instances made in the constructor, so adding or removing through SelectedLayers or
    /// SelectedWorksheets changes only this engine's lists, not the model's own collections.
    /// </summary>
    public class FepPrintEngine
    {
        /// <summary>
        /// With preSelectedLayers given, source and selection start as two separate copies of it.
        /// Otherwise the source holds every model layer and the selection holds only layers that
        /// have at least one top-level shape. Worksheets follow the same pattern without any
        /// filter. The model must be non-null whenever either preselection list is null, because
        /// its Layers or WorkSheets are then read.
        /// </summary>
        public FepPrintEngine(IFepModel model, string title = null, IList<ILayer> preSelectedLayers = null, IList<IFepWorkSheet> preSelectedWorkSheets = null)
        {
            _model = model;
            _title = title;

            if (preSelectedLayers != null)
            {
                // Two distinct lists are built, so later edits to the selection leave the source
                // list as it was.
                _sourceLayers = new List<ILayer>(preSelectedLayers);
                _selectedLayers = new List<ILayer>(preSelectedLayers);
            }
            else
            {
                _sourceLayers = new List<ILayer>(model.Layers);
                _selectedLayers = new List<ILayer>();
                foreach (var layer in model.Layers)
                {
                    // Empty layers are left out of the default selection; for example, layers with
                    // 3, 0 and 5 top-level shapes give a selection of the first and third.
                    if (layer.TopLevelShapesCount > 0)
                        _selectedLayers.Add(layer);
                }
            }

            if (preSelectedWorkSheets != null)
            {
                _sourceWorksheets = new List<IFepWorkSheet>(preSelectedWorkSheets);
                _selectedWorksheets = new List<IFepWorkSheet>(preSelectedWorkSheets);
            }
            else
            {
                _sourceWorksheets = new List<IFepWorkSheet>(model.WorkSheets);
                _selectedWorksheets = new List<IFepWorkSheet>(model.WorkSheets);
            }

            // The metadata cache is bound to the model here but loads nothing until an entry is
            // first indexed.
            _metaDatas = new HtmlMetaDatas(model);
        }

        IFepModel _model;
        string _title;

        List<ILayer> _sourceLayers;
        List<ILayer> _selectedLayers;
        /// <summary>
        /// A null phase means no phase suffix in Title, no phase filter for rooms and stairways,
        /// and, in ByPhase mode, all estimate areas instead of one.
        /// </summary>
        IPhase _selectedPhase;
        bool _allPhases = false;
        List<IFepWorkSheet> _sourceWorksheets;
        List<IFepWorkSheet> _selectedWorksheets;
        HtmlMetaDatas _metaDatas;
        /// <summary>
        /// May stay null; WorkSheetsToWorkSheetViews then uses no subtotal or sales-tax grouping
        /// and empty group names.
        /// </summary>
        IFepPrintSetting _printSetting;
        string _webViewerUrl;
        string _webViewerUrlQRFile;

        public IFepModel Model
        {
            get { return _model; }
        }

        public string Title
        {
            get
            {
                // The suffix is added only when the selected phase belongs to this engine's model.
                // A blank phase name falls back to the default phase name from the general shape
                // settings. Example: title "Plan" with phase "Stage 1" gives "Plan-Stage 1", but a
                // phase from another model leaves "Plan". A null _title with a phase gives "-"
                // plus the phase name, since concatenation treats null as empty.
                if (SelectedPhase != null && SelectedPhase.Model == _model)
                {
                    string sphase = SelectedPhase.Name;
                    if (string.IsNullOrEmpty(sphase))
                        sphase = FepShapeSettings.GeneralSetting.DefPhaseName;
                    return _title + "-" + sphase;
                }

                return _title;
            }
        }

        /// <summary>
        /// Read afresh from the model's sub contents on every access; nothing is cached here.
        /// </summary>
        public IProjectInfo ProjectInfo
        {
            get { return Gartatec.Fep.Model.ModelStore.GetProjectInfo(_model.SubContents, false); }
        }

        public string WebViewerUrl
        {
            get { return _webViewerUrl; }
            set { _webViewerUrl = value; }
        }

        public string WebViewerUrlQRImgFile
        {
            get { return _webViewerUrlQRFile; }
            set { _webViewerUrlQRFile = value; }
        }

        /// <summary>
        /// Formats the current moment with the culture's general short date and time pattern "g" on
        /// each read, so two reads during one print can differ.
        /// </summary>
        public string DateShort
        {
            get { return DateTime.Now.ToString("g"); }
        }

        public IList<ILayer> SourceLayers
        {
            get { return _sourceLayers; }
        }

        /// <summary>
        /// Returns the live list, so callers that add or remove layers change what the summaries
        /// and the ByLayer estimate areas use afterwards.
        /// </summary>
        public IList<ILayer> SelectedLayers
        {
            get { return _selectedLayers; }
        }

        /// <summary>
        /// Lazy: a new LayerSummary is built for each layer on every enumeration, reflecting the
        /// selection at that moment.
        /// </summary>
        public IEnumerable<LayerSummary> SelectedLayerSummaries
        {
            get
            {
                foreach (var layer in _selectedLayers)
                {
                    yield return new LayerSummary(layer);
                }
            }
        }

        public LayerSummary SelectedLayersAddupSummary
        {
            get
            {
                // Zero or one selected layer gives null. Two or more give a single summary built
                // over the whole list.
                if (_selectedLayers.Count <= 1)
                    return null;
                return new LayerSummary(_selectedLayers);
            }
        }

        public IPhase SelectedPhase
        {
            get { return _selectedPhase; }
            set
            {
                // The equality guard keeps PrintDataChanged quiet when the same phase is assigned
                // again; any real change, including to null, raises it.
                if (_selectedPhase == value)
                    return;
                _selectedPhase = value;
                NotifyPrintSettingChanged();
            }
        }

        public bool AllPhases
        {
            get { return _allPhases; }
            set
            {
                if (_allPhases == value)
                    return;
                _allPhases = value;
                NotifyPrintSettingChanged();
            }
        }

        public IList<IFepWorkSheet> SourceWorksheets
        {
            get { return _sourceWorksheets; }
        }

        public IList<IFepWorkSheet> SelectedWorksheets
        {
            get { return _selectedWorksheets; }
        }

        public HtmlMetaDatas HtmlMetas
        {
            get { return _metaDatas; }
        }

        public IFepPrintSetting PrintSetting
        {
            get { return _printSetting; }
            set { _printSetting = value; }
        }

        public IEnumerable<IEstimateArea> SelectedEstimateAreas
        {
            get
            {
                // The source depends on the model's estimation mode. ByLayer yields the area of
                // each selected layer that has one, and ByPhase yields the selected phase's area
                // if it exists. Every other case, including ByPhase with no phase selected, yields
                // all model estimate areas. Evaluation is lazy, so mode and selection are read
                // when enumeration runs.
                if (_model.EstimationMode == EstimateMode.ByLayer)
                {
                    // Each selected ILayer is cast to IFepLayer and then to ITopShapesContainer; a
                    // layer that implements neither throws InvalidCastException during
                    // enumeration.
                    foreach (IFepLayer l in _selectedLayers)
                    {
                        var ea = _model.GetEstimateArea((ITopShapesContainer)l);
                        if (ea != null)
                            yield return ea;
                    }
                }
                else if (_model.EstimationMode == EstimateMode.ByPhase && SelectedPhase != null)
                {
                    IEstimateArea ea = _model.GetEstimateArea(SelectedPhase);
                    if (ea != null)
                        yield return ea;
                }
                else
                {
                    foreach (IEstimateArea ea in _model.EstimateAreas)
                    {
                        yield return ea;
                    }
                }
            }
        }

        public IEstimateArea AddedupEstimateArea
        {
            get
            {
                // Recomputed on every read by adding up whatever SelectedEstimateAreas yields at
                // that time.
                return FepShape.AddUpEstimateResults(this.Model, this.SelectedEstimateAreas, true);
            }
        }

        #region event handling
        /// <summary>
        /// Handlers are kept in an IEventHandlerMgr instead of a plain delegate field; add and
        /// remove pass straight to it.
        /// </summary>
        IEventHandlerMgr _PrintDataChangedMgr = EventHandlerMgr.Create();
        public event EventHandler PrintDataChanged
        {
            add { _PrintDataChangedMgr.AddHandler(value); }
            remove { _PrintDataChangedMgr.RemoveHandler(value); }
        }
        /// <summary>
        /// The sender is always this engine and the arguments are always EventArgs.Empty.
        /// </summary>
        protected virtual void OnPrintDataChanged()
        {
            _PrintDataChangedMgr.DeliverEvent(this, EventArgs.Empty);
        }

        /// <summary>
        /// The PrintSetting setter and the selected layer and worksheet lists raise nothing
        /// themselves, so outside code that changes them must call this to raise PrintDataChanged.
        /// </summary>
        public void NotifyPrintSettingChanged()
        {
            OnPrintDataChanged();
        }
        #endregion

        #region Helper methods
        /// <summary>
        /// The converters below take object so any bound value can be passed, and a null value
        /// becomes an empty string instead of an exception.
        /// </summary>
        public string ToStr(object obj)
        {
            if (obj == null)
                return string.Empty;

            return obj.ToString();
        }

        public string AreaToString(object area)
        {
            if (area == null)
                return string.Empty;
            // Only a boxed double is formatted as an area. Other numeric types such as int or
            // float are not unboxed here and fall through to ToString, so a boxed 12f prints as a
            // plain number without area units.
            if (area is double)
                return Measure.AreaToString((double)area);
            else
                return area.ToString();
        }

        public string PreAreaToString(object area)
        {
            if (area == null)
                return string.Empty;
            // Same pattern for PrecisionDouble; a plain double passed here is not area-formatted
            // and goes through ToString.
            if (area is PrecisionDouble)
                return Measure.AreaToString((PrecisionDouble)area);
            else
                return area.ToString();
        }

        public string LengthToString(object len)
        {
            if (len == null)
                return string.Empty;
            // Boxed doubles get the current length format; anything else uses its own ToString.
            if (len is double)
                return Measure.LengthToString((double)len);
            else
                return len.ToString();
        }

        public string PreLengthToString(object len)
        {
            if (len == null)
                return string.Empty;
            // PrecisionDouble counterpart of LengthToString; other types fall back to ToString.
            if (len is PrecisionDouble)
                return Measure.LengthToString((PrecisionDouble)len);
            else
                return len.ToString();
        }


        public string PrecisionDoubleToString(object dbl)
        {
            if (dbl == null)
                return string.Empty;
            // PrecisionDouble values use Measure's own formatting; anything else uses ToString.
            if (dbl is PrecisionDouble)
                return Measure.PrecisionDoubleToString((PrecisionDouble)dbl);
            else
                return dbl.ToString();
        }

        public string PrecisionPercentToString(object dbl)
        {
            if (dbl == null)
                return string.Empty;
            // Formats a PrecisionDouble as a percentage through Measure; anything else uses
            // ToString.
            if (dbl is PrecisionDouble)
                return Measure.PercentToString((PrecisionDouble)dbl);
            else
                return dbl.ToString();
        }

        public object WorkSheetsToWorkSheetViews(object obj)
        {
            // Grouping flags and names are read from PrintSetting at call time. With no setting,
            // subtotal and sales-tax grouping are off and both names are empty. Each worksheet
            // becomes a new view built with every currency symbol type.
            bool subtotalGroup = _printSetting != null && _printSetting.SubtotalGroup;
            string subtotalPrefix = _printSetting == null ? string.Empty : _printSetting.SubtotalName;
            bool salesTaxGroup = _printSetting != null && _printSetting.SalesTaxGroup;
            string salesTaxPrefix = _printSetting == null ? string.Empty : _printSetting.SalesTaxName;
            return ItemsConvert<IFepWorkSheet, IFepWorkSheetView>(obj,
                i => WorkSheetFactory.Instance.CreateFepWorkSheetView(i, false, subtotalGroup, subtotalPrefix, salesTaxGroup, salesTaxPrefix, CurrencySymbolType.All));
        }

        public object WorkItemsToViewItems(object obj)
        {
            // Builds one view data item per work item through the factory; the conversion rules
            // for non-enumerable or mixed input are those of ItemsConvert.
            return ItemsConvert<IFepWorkItem, IFepWorkViewItem>(obj,
                i => WorkSheetFactory.Instance.CreateFepViewDataItem(i, false));
        }

        public object WorkViewItemsToPrintItems(object obj)
        {
            // Wraps view items for printing with an indent taken from their nesting depth. The
            // labor-separated variant below passes -1, so each of its rows prints one level
            // shallower: a row that would get 2 tabs gets 1.
            return ItemsConvert<IFepWorkViewItem, WorkPrintItem>(obj,
                i => new WorkPrintItem(i));
        }

        public object LaborSeparatedWorkViewItemsToPrintItems(object obj)
        {
            return ItemsConvert<IFepWorkViewItem, WorkPrintItem>(obj,
                i => new WorkPrintItem(i, -1));
        }

        /// <summary>
        /// Returns obj itself when it is not enumerable, or when it had elements but none were of
        /// type T. Otherwise it returns a new List&lt;Ot&gt; of converted T elements, skipping the
        /// rest. An empty input gives an empty list, not obj. Example: [sheetA, "x", sheetB] gives
        /// two views, while ["x"] returns the input unchanged. A string is enumerable over its
        /// chars, so a non-empty string comes back as is.
        /// </summary>
        private object ItemsConvert<T, Ot>(object obj, ItemConvertDelegate<T, Ot> ic)
        {
            IEnumerable ienum = obj as IEnumerable;
            if (ienum == null)
                return obj;

            int itemCount = 0;
            List<Ot> items = new List<Ot>();
            foreach (var o in ienum)
            {
                // Every element is counted, not just the matches, to tell an empty input apart
                // from one with nothing convertible.
                itemCount++;
                if (!(o is T))
                {
                    continue;
                }
                items.Add(ic((T)o));
            }

            if (itemCount > 0 && items.Count == 0)
                return obj;
            return items;
        }

        public string ProductUnitToString(ProductUnit pu)
        {
            return ProductBase.GetUnitSymbol(pu);
        }

        public IEnumerable<IRoom> RoomHasWallProductOrPhoto(IEnumerable<IRoom> rooms)
        {
            foreach (var room in rooms)
            {
                // The phase is read on each iteration, so changing SelectedPhase during
                // enumeration affects the remaining rooms.
                IPhase phase = this.SelectedPhase;

                if (phase != null && _model.GetPhase(room) != phase)
                    continue;

                // The wall-product check runs only when the room has no photos, because of the
                // short-circuiting OR.
                if (room.Photos.Count != 0 || this.RoomHasWallProduct(room))
                    yield return room;
            }
        }

        /// <summary>
        /// A null room gives false. Wallbase layers are skipped, so a room whose products sit only
        /// on wallbase layers counts as having none. The method returns at the first layer that
        /// yields a product, so the shared prods list is still empty each time a further layer is
        /// queried.
        /// </summary>
        private bool RoomHasWallProduct(IRoom room)
        {
            if (room == null)
                return false;

            var prods = new List<IProduct>();
            foreach (var wall in room.Walls)
            {
                foreach (var wl in wall.WallLayers)
                {
                    if (wl.IsWallbaseLayer)
                        continue;
                    FepShape.GetShapeProducts(wl, prods, AssignedProductsType.AssignmentList, true);
                    if (prods.Count != 0)
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Uses the same lazy phase filter as rooms, but any product assigned to the stairway
        /// counts, not only products on wall layers.
        /// </summary>
        public IEnumerable<IStairway> StairwayHasProductOrPhoto(IEnumerable<IStairway> stairs)
        {
            foreach (var stair in stairs)
            {
                IPhase phase = this.SelectedPhase;

                if (phase != null && _model.GetPhase(stair) != phase)
                    continue;

                if (stair.Photos.Count != 0 || FepShape.DetectAssignedAnyProduct(stair, null))
                    yield return stair;
            }
        }

        /// <summary>
        /// Turns the single-room wall check into a sequence of zero or one rooms; a null room gives
        /// an empty list.
        /// </summary>
        public IEnumerable<IRoom> RoomToHasWallProductRooms(IRoom room)
        {
            List<IRoom> wallProductRooms = new List<IRoom>();
            if (this.RoomHasWallProduct(room))
                wallProductRooms.Add(room);
            return wallProductRooms;
        }

        /// <summary>
        /// Uses the current culture's short date pattern; no value gives an empty string.
        /// </summary>
        public string DateTimeNullToShortDate(DateTime? dt)
        {
            if (!dt.HasValue)
                return string.Empty;
            return dt.Value.ToShortDateString();
        }

        public bool IsStringNullOrEmpty(string str)
        {
            return string.IsNullOrEmpty(str);
        }

        public bool Negate(bool value)
        {
            return !(value);
        }

        /// <summary>
        /// True maps to Visible. False maps to Collapsed here and to Hidden in
        /// BoolToVisibilityHidden.
        /// </summary>
        public Visibility BoolToVisibilityCollapsed(bool value)
        {
            return value ? Visibility.Visible : Visibility.Collapsed;
        }

        public Visibility BoolToVisibilityHidden(bool value)
        {
            return value ? Visibility.Visible : Visibility.Hidden;
        }

        /// <summary>
        /// Base class for a product's usage and quantity lines. Subclasses choose where the product
        /// comes from, and both strings are empty when there is none.
        /// </summary>
        public abstract class ProductUsage
        {
            protected abstract IProduct InnerProduct { get; }

            public double Usage { get; set; }
            public double Quantity { get; set; }
            public string UsageString
            {
                get
                {
                    if (InnerProduct == null)
                        return string.Empty;

                    // Roll products print as width x length, with the length being Usage divided
                    // by the roll's Width. For example, Usage 24 with Width 4 prints as 4 x 6 in
                    // the current length format. Roll products not measured by length get a second
                    // line with the usage in the product's own unit. A zero Width gives an
                    // infinite or NaN length, since double division does not throw.
                    if (InnerProduct is IRollProduct)
                    {
                        IRollProduct rollprod = InnerProduct as IRollProduct;
                        StringBuilder sb = new StringBuilder();
                        sb.Append(Measure.LengthToString(rollprod.PreWidth));
                        sb.Append("x");
                        sb.Append(Measure.LengthToString(Usage / rollprod.Width));
                        if (InnerProduct.UnitType != ProductUnitType.Length)
                        {
                            sb.AppendLine();
                            sb.Append(ProductBase.UsageToUnitString(Usage, InnerProduct, false, false));
                        }
                        return sb.ToString();
                    }
                    else
                        return ProductBase.UsageToUnitString(Usage, InnerProduct, false, false);
                }
            }
            public string QuantityString
            {
                get
                {
                    if (InnerProduct == null)
                        return string.Empty;

                    return ProductBase.QuantityToUnitString(Quantity, InnerProduct, false, false);
                }
            }
        }
        /// <summary>
        /// One shape's share of one product. IsGroupFirst marks the first shape row of that
        /// product's group.
        /// </summary>
        public class ShapeProductUsage : ProductUsage
        {
            public bool IsGroupFirst { get; set; }
            public ITopLevelShape Shape { get; set; }
            public IProduct Product { get; set; }
            protected override IProduct InnerProduct
            {
                get { return Product; }
            }

            /// <summary>
            /// Collects the shape's assignments of prod and totals their usage and quantity. It
            /// returns null if either total has no value, and the caller then leaves that shape
            /// out.
            /// </summary>
            public static ShapeProductUsage Create(ITopLevelShape shape, IProduct prod)
            {
                var assignments = new List<IAssignment>();
                FepShape.GetShapeAssignment(shape, assignments, false, prod, null);
                double? usage = FepShape.GetTotalUsage(assignments, prod);
                if (!usage.HasValue)
                    return null;
                double? quantity = FepShape.GetTotalQuantity(assignments);
                if (!quantity.HasValue)
                    return null;
                return new ShapeProductUsage()
                {
                    Shape = shape,
                    Product = prod,
                    Usage = usage.Value,
                    Quantity = quantity.Value
                };
            }
        }
        /// <summary>
        /// One per-product row for a layer. The estimate result supplies the product, while Usage
        /// and Quantity are set by the caller to the sums of the per-shape usages.
        /// </summary>
        public class ShapeProductResult : ProductUsage
        {
            public IEstimateResult Result { get; set; }
            public List<ShapeProductUsage> ShapeProductUsages { get; set; }

            protected override IProduct InnerProduct
            {
                get { return Result == null ? null : Result.Product; }
            }
        }

        /// <summary>
        /// Returns an empty list, never null, for a null layer, a layer whose model is not an
        /// IFepModel, or one without an estimate area. Each product in the layer's estimation list
        /// that has an estimate result gets a row, with per-shape usages in TopLevelShapes order
        /// and their sums. Example: shapes with usages 10 and 15 give a total of 25. A product with
        /// no usable shape still gets a row with zero totals and an empty list.
        /// </summary>
        public List<ShapeProductResult> GetProductUsagesByShape(IFepLayer layer)
        {
            List<ShapeProductResult> ret = new List<ShapeProductResult>();
            if (layer == null)
                return ret;

            IFepModel model = layer.Model as IFepModel;
            if (model == null)
                return ret;

            IEstimateArea ea = model.GetEstimateArea((ITopShapesContainer)layer);
            if (ea == null)
                return ret;

            List<IProduct> prods = new List<IProduct>();
            FepShape.GetShapeProducts(layer, prods, AssignedProductsType.EstimationList, false);

            foreach (var prod in prods)
            {
                var ret1 = ea.GetEstimateResult(prod, false, false);
                if (ret1 == null)
                    continue;

                double usage = 0;
                double quantity = 0;
                List<ShapeProductUsage> pusages = new List<ShapeProductUsage>();
                foreach (var s in layer.TopLevelShapes)
                {
                    var pu = ShapeProductUsage.Create(s, prod);
                    if (pu != null)
                    {
                        // Only the first shape actually added is flagged, even when earlier shapes
                        // were skipped because Create returned null.
                        if (pusages.Count == 0)
                            pu.IsGroupFirst = true;
                        pusages.Add(pu);
                        usage += pu.Usage;
                        quantity += pu.Quantity;
                    }
                }

                ShapeProductResult pr = new ShapeProductResult();
                pr.Result = ret1;
                pr.ShapeProductUsages = pusages;
                pr.Usage = usage;
                pr.Quantity = quantity;
                ret.Add(pr);
            }

            return ret;
        }


        /// <summary>
        /// Returns null unless obj is an IRollEstimateResult. It builds one entry per layout cut
        /// across all rolls, with every roll, dyelot and roll-cut field shown. It then sorts the
        /// entries by room label, then roll index, then roll-cut index across all rolls and
        /// position inside the roll cut.
        /// </summary>
        public IList<PieceCutInfo> GetRoomCutList(object obj)
        {
            IRollEstimateResult ret = obj as IRollEstimateResult;
            if (ret == null)
                return null;

            List<PieceCutInfo> cutinfos = new List<PieceCutInfo>();
            PieceCutRoomCmper rmcmper = new PieceCutRoomCmper();
            // Used as a set, so each top-level shape is registered in the comparer once, in
            // first-seen order until SortTops runs.
            var tops = new Dictionary<ITopLevelShape, object>();

            for (int i = 0; i < ret.Rolls.Count; ++i)
            {
                IRoll roll = ret.Rolls[i];

                foreach (var cut in roll.LayoutCuts)
                {
                    ITopLevelShape top = Shape.GetTopLevelShape(cut.Cut);
                    // Cuts without a top-level shape are not registered. IndexOf then gives -1 for
                    // them in the comparer, so they sort before every registered room.
                    if (top != null && !tops.ContainsKey(top))
                    {
                        tops[top] = null;
                        rmcmper.Tops.Add(top);
                    }

                    PieceCutInfo info = new PieceCutInfo(cut, roll, ret);
                    info.RollInd = i;
                    info.ShowRollDyelot = true;
                    info.ShowRollInfo = true;
                    info.ShowRollCutInfo = true;
                    cutinfos.Add(info);
                }
            }

            // Tops must be sorted before the cut sort, because Compare ranks rooms by their
            // position in this list.
            rmcmper.SortTops();
            cutinfos.Sort(rmcmper);

            // After sorting, the room label shows only on the first cut of each run of the same
            // room; for example, rooms A, A, B show labels on the first and third entries.
            ITopLevelShape prevtop = null;
            foreach (PieceCutInfo info in cutinfos)
            {
                info.ShowRoomLabel = info.TopShape != prevtop;
                prevtop = info.TopShape;
            }

            return cutinfos;
        }

        /// <summary>
        /// Returns null unless obj is an IRollEstimateResult. Keeps roll order and roll-cut order
        /// without sorting, and every piece shows its room label. Roll info shows only on a roll's
        /// first piece and roll-cut info only on each roll cut's first piece. Example: a roll with
        /// roll cuts of 2 and 1 pieces gives three rows, with roll info on row one and roll-cut
        /// info on rows one and three.
        /// </summary>
        public IList<PieceCutInfo> GetRollCutList(object obj)
        {
            IRollEstimateResult ret = obj as IRollEstimateResult;
            if (ret == null)
                return null;

            List<PieceCutInfo> cutinfos = new List<PieceCutInfo>();

            for (int i = 0; i < ret.Rolls.Count; ++i)
            {
                IRoll roll = ret.Rolls[i];

                // Declared inside the roll loop, so it resets for each roll, while showFirstPiece
                // resets for each roll cut. ShowRollDyelot stays false here, so RollNum carries no
                // dyelot.
                bool showRollInfo = true;

                foreach (var rollcut in roll.RollCuts)
                {
                    bool showFirstPiece = true;
                    foreach (var cut in rollcut.LayoutCuts)
                    {
                        PieceCutInfo info = new PieceCutInfo(cut, roll, ret);
                        info.RollInd = i;
                        info.ShowRollInfo = showRollInfo;
                        showRollInfo = false;
                        info.ShowRoomLabel = true;
                        info.ShowRollCutInfo = showFirstPiece;
                        showFirstPiece = false;
                        cutinfos.Add(info);
                    }
                }
            }

            return cutinfos;
        }

        #endregion

        #region class HtmlMetaData
        /// <summary>
        /// The two attributes of one metadata element. A missing attribute reads as an empty
        /// string, since XmlElement.GetAttribute returns empty for absent attributes.
        /// </summary>
        public class HtmlMetaData
        {
            public string M2Name { get; set; }
            public string M2Value { get; set; }
        }
        #endregion

        #region class HtmlMetaDatas
        public class HtmlMetaDatas
        {
            public HtmlMetaDatas(IFepModel model)
            {
                _model = model;
            }

            IFepModel _model;
            /// <summary>
            /// Keyed first by entry name, then by element name. An entry is parsed once and its
            /// dictionary reused, even when it came back empty.
            /// </summary>
            Dictionary<string, Dictionary<string, HtmlMetaData>> _dictEntry = new Dictionary<string, Dictionary<string, HtmlMetaData>>();

            /// <summary>
            /// On the first request for an entry, loads its XML from the model store and maps each
            /// child element of the root, by element name, to its m2Name and m2Value attributes. A
            /// later element with the same name replaces an earlier one. Missing metadata gives an
            /// empty dictionary. Any exception stops parsing and keeps what was read so far, for
            /// example a comment child that fails the XmlElement cast. The result is cached either
            /// way.
            /// </summary>
            public Dictionary<string, HtmlMetaData> this[string entry]
            {
                get
                {
                    Dictionary<string, HtmlMetaData> ret;
                    _dictEntry.TryGetValue(entry, out ret);
                    if (ret != null)
                        return ret;

                    ret = new Dictionary<string, HtmlMetaData>();
                    XmlDocument xmldoc = new XmlDocument();
                    // Setting XmlResolver to null stops LoadXml from resolving external resources
                    // such as DTD references.
                    xmldoc.XmlResolver = null;
                    string metadata = Gartatec.Fep.Model.ModelStore.GetMetadata(_model.SubContents, entry);
                    if (!string.IsNullOrEmpty(metadata))
                    {
                        try
                        {
                            xmldoc.LoadXml(metadata);
                            foreach (XmlElement elem in xmldoc.DocumentElement)
                            {
                                ret[elem.Name] = new HtmlMetaData()
                                {
                                    M2Name = elem.GetAttribute("m2Name"),
                                    M2Value = elem.GetAttribute("m2Value")
                                };
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                    _dictEntry[entry] = ret;
                    return ret;
                }
            }
        }
        #endregion

        #region class WorkPrintItem
        /// <summary>
        /// Print row for one work view item. Its indent level is the number of ancestors minus one
        /// (floored at zero), plus levelModify.
        /// </summary>
        public class WorkPrintItem
        {
            private IFepWorkViewItem _vi;
            private int _level;

            public WorkPrintItem(IFepWorkViewItem wvi, int levelModify = 0)
            {
                _vi = wvi;
                // Counts ancestors by following Parent links until null.
                for (IWorkViewItemContainer pai = _vi.Parent; pai != null; pai = pai.Parent)
                {
                    ++_level;
                }

                // The topmost container adds no indent. For example, 1 ancestor gives level 0 and
                // 3 ancestors give 2, while none gives 0; adding levelModify -1 to that last case
                // gives -1.
                if (_level > 0)
                    _level--;

                _level += levelModify;
            }

            /// <summary>
            /// Prefixes one tab per level, and an empty entry (no work item, no children) is one
            /// level shallower. Work items print their name. Group rows print the value of the
            /// GroupBy property, read by reflection from the view item, using TradeString for a
            /// FepTrade. A missing property or value leaves only the tabs.
            /// </summary>
            public string ItemName
            {
                get
                {
                    StringBuilder sb = new StringBuilder();
                    int lvl = _level;
                    if (_vi.WorkItem == null && _vi.Children.Count == 0)
                        --lvl;
                    // The guard is needed because StringBuilder.Append(char, int) rejects a
                    // negative repeat count.
                    if (lvl >= 0)
                        sb.Append('\t', lvl);
                    if (_vi.WorkItem != null)
                    {
                        sb.Append(_vi.ItemName);
                    }
                    else
                    {
                        System.Reflection.PropertyInfo propInfo = _vi.WorkSheetView.GetPropertyInfo(_vi.GroupBy);
                        if (null != propInfo)
                        {
                            var grbyVal = propInfo.GetValue(_vi, null);
                            if (grbyVal != null)
                            {
                                if (grbyVal is FepTrade)
                                {
                                    FepTrade temp = grbyVal as FepTrade;
                                    sb.Append(temp.TradeString);
                                }
                                else
                                {
                                    sb.Append(grbyVal.ToString());
                                }
                            }
                        }
                    }

                    return sb.ToString();
                }
            }

            /// <summary>
            /// A group row has no work item but does have children. An empty childless entry counts
            /// as a normal row, so its columns still come from the view item.
            /// </summary>
            private bool IsGroupItem
            {
                get
                {
                    if (_vi.WorkItem != null)
                        return false;
                    if (_vi.Children.Count == 0)
                        return false;
                    return true;
                }
            }

            /// <summary>
            /// Each column below is blank, or false for the flags, on group rows, leaving only
            /// ItemName to print there.
            /// </summary>
            public string FloorName
            {
                get { return IsGroupItem ? string.Empty : _vi.FloorName; }
            }
            public string RoomName
            {
                get { return IsGroupItem ? string.Empty : _vi.RoomName; }
            }
            public string Trade
            {
                // _vi.Trade is dereferenced on non-group rows, so it must be non-null for them.
                get { return IsGroupItem ? string.Empty : _vi.Trade.TradeString; }
            }
            public string Description
            {
                get { return IsGroupItem ? string.Empty : _vi.Description; }
            }
            public string SourceShapes
            {
                get { return IsGroupItem ? string.Empty : _vi.SourceShapes; }
            }
            public string Unit
            {
                get { return IsGroupItem ? string.Empty : _vi.Unit; }
            }
            public string Qty
            {
                get { return IsGroupItem ? string.Empty : _vi.Qty; }
            }
            public string CostPrice
            {
                get { return IsGroupItem ? string.Empty : _vi.CostPrice; }
            }
            public string SalesPrice
            {
                get { return IsGroupItem ? string.Empty : _vi.SalesPrice; }
            }
            public string Markup
            {
                get { return IsGroupItem ? string.Empty : _vi.Markup; }
            }
            public string ProfitMargin
            {
                get { return IsGroupItem ? string.Empty : _vi.ProfitMargin; }
            }
            public string CostAmount
            {
                get { return IsGroupItem ? string.Empty : _vi.CostAmount; }
            }
            public string SalesAmount
            {
                get { return IsGroupItem ? string.Empty : _vi.SalesAmount; }
            }
            public bool IsLabor
            {
                get { return IsGroupItem ? false : _vi.IsLabor; }
            }
            public bool Taxable
            {
                get { return IsGroupItem ? false : _vi.Taxable; }
            }
            public string TaxAmount
            {
                get { return IsGroupItem ? string.Empty : _vi.TaxAmount; }
            }
            public string SalesTaxAmount
            {
                get { return IsGroupItem ? string.Empty : _vi.SalesTaxAmount; }
            }
            public string AssignUnitQty
            {
                get { return IsGroupItem ? string.Empty : _vi.AssignUnitQty; }
            }
            public string WasteRatio
            {
                get { return IsGroupItem ? string.Empty : _vi.WasteRatio; }
            }
        }
        #endregion

        #region class PieceCutInfo
        /// <summary>
        /// Display wrapper for one layout cut in a roll. The Show flags, set by the list builders,
        /// blank out repeated room, roll and roll-cut columns.
        /// </summary>
        public class PieceCutInfo
        {
            ILayoutCut _cut;
            IRoll _roll;
            int _rollCutIndex;
            IRollEstimateResult _ret;

            public PieceCutInfo(ILayoutCut cut, IRoll roll, IRollEstimateResult ret)
            {
                _cut = cut;
                _roll = roll;
                // Position of the cut's roll cut within this roll, used only to add half the
                // margin to the first roll cut's length; it is -1 when the roll cut is not found.
                _rollCutIndex = roll.RollCuts.IndexOf(cut.RollCut);
                _ret = ret;
            }

            public ILayoutCut Cut
            {
                get { return _cut; }
            }

            public string PieceNum
            {
                get { return CutLabeling.GetLayoutCutLabel(_cut, CutLabelStyle.RollCutLabel); }
            }

            public string PieceSize
            {
                get { return CutLabeling.GetCutSize(_cut); }
            }

            public string PieceInfo
            {
                // Piece number and size joined by a single space.
                get { return this.PieceNum + " " + this.PieceSize; }
            }

            public bool ShowRoomLabel { get; set; }

            /// <summary>
            /// Recomputed on each read, and the room comparer reads it on every comparison.
            /// </summary>
            public ITopLevelShape TopShape
            {
                get { return Shape.GetTopLevelShape(_cut.Cut); }
            }

            public string RoomLabel
            {
                get
                {
                    if (!this.ShowRoomLabel)
                        return string.Empty;
                    var top = this.TopShape;
                    return top == null ? string.Empty : top.Label;
                }
            }

            public string CutGroup
            {
                get
                {
                    if (_cut.Cut == null)
                        return string.Empty;
                    // A non-empty group is shown in parentheses, so group A becomes "(A)"; no cut
                    // or no group gives an empty string.
                    if (!string.IsNullOrEmpty(_cut.Cut.Group))
                        return "(" + _cut.Cut.Group + ")";
                    return string.Empty;
                }
            }

            public bool ShowRollInfo { get; set; }
            public int RollInd { get; set; }

            public bool ShowRollDyelot { get; set; }
            public string RollNum
            {
                get
                {
                    if (!this.ShowRollInfo)
                        return string.Empty;

                    // One-based roll number from RollInd, so index 0 gives "#1". The dyelot
                    // follows after a space when ShowRollDyelot is set and the roll has one.
                    string resnum = "#" + (this.RollInd + 1);
                    if (this.ShowRollDyelot && !string.IsNullOrEmpty(_roll.Dyelot))
                        resnum += " " + _roll.Dyelot;
                    return resnum;
                }
            }

            public string RollUsedLength
            {
                get
                {
                    if (!this.ShowRollInfo)
                        return string.Empty;
                    // Uses the cut's own Roll rather than the roll passed to the constructor, and
                    // asks it for the linear length used within this estimate result.
                    var roll = _cut.Roll;
                    return roll == null ? string.Empty : Measure.LengthToString(roll.GetUsedLinearLength(_ret));
                }
            }

            public string RollInfo
            {
                get
                {
                    if (!this.ShowRollInfo)
                        return string.Empty;

                    // Joins the roll number, the dyelot if the roll has one, and the used length
                    // with single spaces.
                    var sb = new StringBuilder();
                    sb.Append(this.RollNum);
                    if (!string.IsNullOrEmpty(_roll.Dyelot))
                    {
                        sb.Append(' ');
                        sb.Append(_roll.Dyelot);
                    }
                    sb.Append(' ');
                    sb.Append(this.RollUsedLength);
                    return sb.ToString();
                }
            }

            public bool ShowRollCutInfo { get; set; }
            public string RollCutNum
            {
                get
                {
                    if (!this.ShowRollCutInfo)
                        return string.Empty;
                    var rollcut = _cut.RollCut;
                    return rollcut == null ? string.Empty : rollcut.RollCutLabel;
                }
            }

            public string RollCutLength
            {
                get
                {
                    if (!this.ShowRollCutInfo)
                        return string.Empty;

                    var rollcut = _cut.RollCut;
                    if (rollcut == null)
                        return string.Empty;

                    double len = rollcut.RollCutLength;
                    // The first roll cut of a roll also gets half the roll margin width. For
                    // example, a length of 300 with margin width 10 prints 305 in the current
                    // length format, while later roll cuts print 300.
                    if (_rollCutIndex == 0)
                        len += _roll.Margin.Width / 2;
                    return Measure.LengthToString(len);
                }
            }

            public string RollCutInfo
            {
                get
                {
                    if (!this.ShowRollCutInfo)
                        return string.Empty;

                    return this.RollCutNum + " " + this.RollCutLength;
                }
            }
        }
        #endregion

        #region class PieceCutRoomCmper
        /// <summary>
        /// Orders cuts by their top shape's index in Tops, then by roll index, then by CompareCut.
        /// Tops must be filled and sorted before sorting; a shape missing from Tops gets -1 and
        /// sorts first.
        /// </summary>
        private class PieceCutRoomCmper : IComparer<PieceCutInfo>
        {
            List<ITopLevelShape> _tops = new List<ITopLevelShape>();

            public List<ITopLevelShape> Tops { get { return _tops; } }

            public int Compare(PieceCutInfo lhs, PieceCutInfo rhs)
            {
                int lind = _tops.IndexOf(lhs.TopShape);
                int rind = _tops.IndexOf(rhs.TopShape);

                if (lind < rind)
                    return -1;
                if (lind > rind)
                    return 1;

                if (lhs.RollInd < rhs.RollInd)
                    return -1;
                if (lhs.RollInd > rhs.RollInd)
                    return 1;

                return CompareCut(lhs.Cut, rhs.Cut);
            }

            /// <summary>
            /// Null cuts go last. Otherwise cuts compare by their roll cut's index across all
            /// rolls, where a missing roll cut counts as 0, and then by their index within the roll
            /// cut.
            /// </summary>
            private int CompareCut(ILayoutCut lhs, ILayoutCut rhs)
            {
                if (lhs == null && rhs == null)
                    return 0;

                if (lhs == null)
                    return 1;

                if (rhs == null)
                    return -1;

                int rollcut_lhs = lhs.RollCut == null ? 0 : lhs.RollCut.IndexInAllRolls;
                int rollcut_rhs = rhs.RollCut == null ? 0 : rhs.RollCut.IndexInAllRolls;
                if (rollcut_lhs < rollcut_rhs)
                    return -1;
                if (rollcut_lhs > rollcut_rhs)
                    return 1;

                if (lhs.IndexInRollCut < rhs.IndexInRollCut)
                    return -1;
                if (lhs.IndexInRollCut > rhs.IndexInRollCut)
                    return 1;

                return 0;
            }

            public void SortTops()
            {
                _tops.Sort(CompareTopShape);
            }

            /// <summary>
            /// Null shapes go last. Labels compare with the culture-sensitive string.Compare, where
            /// a null label sorts before any non-null one.
            /// </summary>
            private static int CompareTopShape(ITopLevelShape lhs, ITopLevelShape rhs)
            {
                if (lhs == null && rhs == null)
                    return 0;

                if (lhs == null)
                    return 1;

                if (rhs == null)
                    return -1;

                return string.Compare(lhs.Label, rhs.Label);
            }
        }
        #endregion

        #region private delegate helpers
        /// <summary>
        /// Conversion function used by ItemsConvert, with the same shape as Func&lt;T, Ot&gt;.
        /// </summary>
        private delegate Ot ItemConvertDelegate<T, Ot>(T obj);
        #endregion
    }
}
