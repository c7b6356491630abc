/*
 * Holds a priced worksheet of work items built from an estimation model and derives its money
 * totals. Import methods first set aside stuck items and clear the list when asked. They then wrap
 * the caller's processor with item-type and work-order processors and fill the list either per
 * estimate result or per labelled shape. Optionally they fold addon lines into their base product
 * line through MergeItems, GetAmounts and SetAmounts. Tax settings are copied into each item at
 * creation and pushed to existing items on change, and the sales, cost, tax, discount, freight and
 * deposit figures combine in TotalAmount. FromXml and ToXml persist the sheet-level fields beside
 * the base class data.
 */
using System;
using System.Xml;
using System.ComponentModel;
using System.Collections.Generic;

using Gartatec.GeometryLib;
using Gartatec.Measurement;
using Gartatec.Production;
using Gartatec.Xmlable;
using Gartatec.Revertible;

using Gartatec.Fep.Model;

namespace Gartatec.Fep.FepModel.WorkSheet {
    /// <summary>
    /// Work items are reachable two ways: Items from the base class, and FepItems, a typed list
    /// built over the same base _items list; the totals below read both.
    /// </summary>
    [Xmlable("WorkSheet", IsUnique = true)]
    public class FepWorkSheet : WorkSheetImpl, IFepWorkSheet {
        /// <summary>
        /// Seeds tax name, rate and use flag from the general default tax data and the currency
        /// display from general settings, so a new sheet starts with the application defaults; the
        /// default rate is copied as given, without the TaxRate setter's range check.
        /// </summary>
        public FepWorkSheet(string name, List<string> groupProperties, List<string> hiddenProperties) :
            base(name, groupProperties, hiddenProperties) {
            _fepItems = new ListConverter<IFepWorkItem, IWorkItem>(this._items);
            _discount.PropertyChanged += _discount_PropertyChanged;

            // 使用默認的稅金設定
            var td = FepShapeSettings.GeneralSetting.DefaultTaxData;
            _taxName = td.TaxName;
            _taxRate = td.TaxRate;
            _isUseTax = td.IsUseTax;

            _currencySymbol = FepShapeSettings.GeneralSetting.CurrencySymbol;
            _currencySymbolOnLeft = FepShapeSettings.GeneralSetting.CurrencySymbolOnLeft;
        }

        /// <summary>
        /// Takes the currency display from general settings but leaves the tax fields at their
        /// initial values: rate 0.1 with precision 3, tax not used and an empty name.
        /// </summary>
        public FepWorkSheet() {
            _fepItems = new ListConverter<IFepWorkItem, IWorkItem>(this._items);
            _discount.PropertyChanged += _discount_PropertyChanged;

            _currencySymbol = FepShapeSettings.GeneralSetting.CurrencySymbol;
            _currencySymbolOnLeft = FepShapeSettings.GeneralSetting.CurrencySymbolOnLeft;
        }

        /// <summary>
        /// Any change inside the discount data affects DiscountAmount and TotalAmount, so it raises
        /// a change with a null name, the usual INotifyPropertyChanged signal that all properties
        /// may have changed.
        /// </summary>
        void _discount_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            this.NotifyPropertyChanged(null);
        }


        public override Type WorkItemType {
            get {
                return typeof(IFepWorkItem);
            }
        }


        /// <summary>
        /// Builds an item from a product or an estimate result and falls back to an empty item for
        /// anything else, including null. The sheet's IsUseTax and TaxRate are copied into it;
        /// items made with the FepWorkItem constructor directly elsewhere in this class set these
        /// two by hand for the same reason.
        /// </summary>
        public override IWorkItem CreateItem(Object obj = null) {
            FepWorkItem item;
            if (obj is IProduct) item = new FepWorkItem(obj as IProduct);
            else if (obj is IEstimateResult) item = new FepWorkItem(obj as IEstimateResult);
            else item = new FepWorkItem();

            item.IsUseTax = this.IsUseTax;
            item.TaxRate = this.TaxRate;
            return item;
        }



        #region Project info
        /// <summary>
        /// Stored wish to merge addons; the getter also requires CanMergeAddons, so a stored true
        /// reads as false while ItemType is not All.
        /// </summary>
        bool _mergeAddons = false;
        public bool MergeAddons {
            get {
                return CanMergeAddons && _mergeAddons;
            }
            // A request made while merging is not allowed is stored as false. Example: with
            // ItemType other than All, setting true stores false and raises no change if it was
            // already false.
            set {
                if (!CanMergeAddons) value = false;
                if (_mergeAddons == value) return;
                _mergeAddons = value;
                NotifyPropertyChanged("MergeAddons");
            }
        }

        /// <summary>
        /// Merging is offered only when every item type is imported; the ItemType setter raises
        /// CanMergeAddons along with its own change.
        /// </summary>
        public bool CanMergeAddons {
            get {
                return _itemType == WorkSheetItemType.All;
            }
        }

        /// <summary>
        /// Filled by ImportProjectInfo with the project owner, but only for invoices, purchase
        /// orders and proposals.
        /// </summary>
        string _contact1;
        public string Contact1 {
            get { return _contact1; }
            set {
                if (_contact1 == value) return;
                Modified = true;
                _contact1 = value;
                NotifyPropertyChanged("Contact1");
            }
        }

        /// <summary>
        /// Filled by ImportProjectInfo with the project address whenever project info exists.
        /// </summary>
        string _contact2;
        public string Contact2 {
            get { return _contact2; }
            set {
                if (_contact2 == value) return;
                Modified = true;
                _contact2 = value;
                NotifyPropertyChanged("Contact2");
            }
        }

        string _currencySymbol = String.Empty;
        public string CurrencySymbol {
            get {
                return _currencySymbol;
            }
            set {
                // Null is normalized to an empty string, so the symbol is never null after a set.
                value = value == null ? String.Empty : value;
                if (_currencySymbol == value) return;
                Modified = true;
                _currencySymbol = value;
                NotifyPropertyChanged("CurrencySymbol");
            }
        }

        /// <summary>
        /// Defaults to true; FromXml uses the same default when the attribute is missing.
        /// </summary>
        bool _currencySymbolOnLeft = true;
        public bool CurrencySymbolOnLeft {
            get {
                return _currencySymbolOnLeft;
            }
            set {
                if (_currencySymbolOnLeft == value) return;
                Modified = true;
                _currencySymbolOnLeft = value;
                NotifyPropertyChanged("CurrencySymbolOnLeft");
            }
        }

        #endregion

        #region Work items
        /// <summary>
        /// Typed list built in both constructors from the base _items list; MergeItems removes
        /// entries through it and most totals iterate it.
        /// </summary>
        IList<IFepWorkItem> _fepItems;
        public IList<IFepWorkItem> FepItems {
            get {
                return _fepItems;
            }
        }

        #endregion



        #region WorkSheet configuration
        /// <summary>
        /// Sheet kind; it selects the processors used on import, which amount DiscountAmount and
        /// TotalAmount start from, and whether UseCostPrice and NonlaborPriceZero accept changes.
        /// </summary>
        FepWorkSheetType _type;
        public FepWorkSheetType Type {
            get {
                return _type;
            }
            set {
                if (_type == value) return;
                Modified = true;
                _type = value;
                NotifyPropertyChanged("Type");
            }
        }

        /// <summary>
        /// Rate is a fraction with three decimals, 0.1 meaning ten percent; null means no tax rate,
        /// which makes TotalTaxAmount null.
        /// </summary>
        Nullable<PrecisionDouble> _taxRate = new Nullable<PrecisionDouble>(new PrecisionDouble(0.1, 3));
        public Nullable<PrecisionDouble> TaxRate {
            get { return _taxRate; }
            set {
                // A value is first brought to precision 3, then ignored without notice if it falls
                // below 0 or above 1. Example: setting 1.2 or -0.05 leaves the rate unchanged and
                // raises nothing.
                if (value.HasValue) {
                    value = value.Value.EnsurePrecise(3);
                    if (GeoMath.AreGeoLess(value.Value.Value, 0) || GeoMath.AreGeoGreater(value.Value.Value, 1)) return;
                }

                if (_taxRate == value) return;
                Modified = true;
                _taxRate = value;
                NotifyPropertyChanged(null);
                // Items derive their tax figures from the rate, so each one is told to refresh;
                // every item must implement IFirePropertyChanged or the cast throws.
                foreach (var wi in this.Items) ((IFirePropertyChanged)wi).NotifyPropertyChanged(null);
            }
        }

        bool _isUseTax = false;
        public bool IsUseTax {
            get {
                return _isUseTax;
            }
            // As with TaxRate, a change notifies the sheet with a null name and then every item.
            // Unlike most setters here it does not set Modified.
            set {
                if (_isUseTax == value) return;
                _isUseTax = value;
                NotifyPropertyChanged(null);
                foreach (var wi in this.Items) ((IFirePropertyChanged)wi).NotifyPropertyChanged(null);
            }
        }

        string _taxName = String.Empty;
        public string TaxName {
            get {
                return _taxName;
            }
            set {
                // String.Compare ranks null below an empty string, so switching between them
                // counts as a change and sets Modified.
                if (String.Compare(_taxName, value) == 0) return;
                Modified = true;
                _taxName = value;
                NotifyPropertyChanged("TaxName");
            }
        }

        /// <summary>
        /// Owned by the sheet and never replaced; FromXml copies values into it, so the handler
        /// attached in the constructors stays connected.
        /// </summary>
        DiscountData _discount = new DiscountData();
        public IDiscountData Discount {
            get { return _discount; }
        }

        /// <summary>
        /// Grouping by the RoomName property makes import use ImportByShape instead of
        /// ImportByProduct.
        /// </summary>
        public bool IsGroupByShape {
            get {
                var prop = GetProperty("RoomName");
                return prop.Grouped;
            }
        }


        /// <summary>
        /// True only when the first group-by entry is IsLabor; an empty group-by list gives false.
        /// </summary>
        public bool IsLaborSeparated {
            get {
                var groupBy = GetGroupBy();
                if (groupBy.Count == 0) return false;
                return groupBy[0].Name == "IsLabor";
            }
        }

        
        /// <summary>
        /// Passed to the work-order processor on import. The setter ignores writes unless Type is
        /// WorkOrder, and it raises no change and does not set Modified.
        /// </summary>
        bool _useCostPrice = false;
        public bool UseCostPrice {
            get {
                return _useCostPrice;
            }
            set {
                if (_type != FepWorkSheetType.WorkOrder) return;
                _useCostPrice = value;
            }
        }

        /// <summary>
        /// Same gate as UseCostPrice: only a WorkOrder sheet accepts a new value, and FromXml
        /// defaults it to true for work orders.
        /// </summary>
        bool _nonlaborPriceZero = false;
        public bool NonlaborPriceZero {
            get {
                return _nonlaborPriceZero;
            }
            set {
                if (_type != FepWorkSheetType.WorkOrder) return;
                _nonlaborPriceZero = value;
            }
        }

        /// <summary>
        /// When not All, imported items pass through FepWorksheetItemTypeProcessor; the value also
        /// decides CanMergeAddons.
        /// </summary>
        WorkSheetItemType _itemType = WorkSheetItemType.All;
        public WorkSheetItemType ItemType {
            get { return _itemType; }
            set {
                if (_itemType == value) return;
                _itemType = value;
                NotifyPropertyChanged("ItemType");
                NotifyPropertyChanged("CanMergeAddons");
            }
        }

        #endregion

        #region Import estimation values

        /// <summary>
        /// Imports the estimate areas of the model into this sheet. When clear is true, items
        /// marked Sticked are set aside, the list is emptied, and they are re-added after the
        /// import, so they end up after the new items. skipEA returns true for an area to leave
        /// out; null imports every area.
        /// </summary>
        public void ImportEstimation(IFepModel model, SkipEstimateArea skipEA, bool clear, IFepWorkItemImportProcessor proc = null) {
            // 獲取需要 skip 的 WorkItem
            var skipItems = new List<IWorkItem>();
            // 處理 clear
            if (clear) {
                foreach (var i in this.Items) {
                    if (i.Sticked) skipItems.Add(i);
                }

                this.Items.Clear();
            }

            // Every area except those skipped is imported with clear=false, so results accumulate.
            // With the whole plan as one area (EstimateMode.None) only the first area is imported and skipEA is not consulted.
            if (model.EstimationMode != EstimateMode.None) {
                foreach (var ea in model.EstimateAreas) {
                    if (skipEA != null && skipEA(ea)) continue;
                    this.ImportEstimation(ea, false, proc);
                }
            } else {
                var iter = model.EstimateAreas.GetEnumerator();
                // An empty area collection imports nothing.
                if (iter.MoveNext()) this.ImportEstimation(iter.Current, false, proc);
            }

            // 重新放入已有的項目
            foreach (var i in skipItems) {
                this.Items.Add(i);
            }
        }


        /// <summary>
        /// Convenience overload whose skip delegate rejects no area.
        /// </summary>
        public void ImportEstimation(IFepModel model, bool clear, IFepWorkItemImportProcessor proc = null) {
            this.ImportEstimation(model, (ea) => { return false; }, clear, proc);
        }

        /// <summary>
        /// Returns without changes when the model is null or holds no project info. Contact2 is
        /// overwritten with the address for every sheet type, while Contact1 is overwritten with
        /// the owner only for invoices, purchase orders and proposals; other types keep their
        /// Contact1.
        /// </summary>
        public void ImportProjectInfo(IFepModel model) {
            if (model == null) return;
            var pi = ModelStore.GetProjectInfo(model.SubContents, false);
            if (pi == null) return;

            Contact2 = pi.ProjectAddress.FormatedString;
            switch (this.Type) {
                case FepWorkSheetType.Invoice:
                case FepWorkSheetType.PurchaseOrder:
                case FepWorkSheetType.Proposal:
                    Contact1 = pi.ProjectOwner.FormatedString;
                    break;
            }
        }

        /// <summary>
        /// Imports one area. Stuck items are set aside before clearing and appended afterwards, and
        /// the caller's processor is wrapped so each candidate item passes the filters this sheet
        /// needs before it is added.
        /// </summary>
        public void ImportEstimation(IEstimateArea ea, bool clear, IFepWorkItemImportProcessor proc = null) {
            // 獲取需要 skip 的 WorkItem
            var skipItems = new List<IWorkItem>();

            // 處理 clear
            if (clear) {
                foreach (var i in this.Items) {
                    if (i.Sticked) skipItems.Add(i);
                }

                this.Items.Clear();
            }

            // 處理 ItemType filter
            if (_itemType != WorkSheetItemType.All) proc = new FepWorksheetItemTypeProcessor(_itemType, proc);

            // 處理 Work Order 列印
            if (_type == FepWorkSheetType.WorkOrder)
                proc = new FepWorkOrderProcessor(this.UseCostPrice, this.NonlaborPriceZero, proc);

            // The caller's processor is wrapped first by the item-type filter when ItemType is not
            // All, and that result by the work-order processor for WorkOrder sheets, so the
            // work-order processor is outermost. Grouping by room name picks the importer; both
            // importers also clear the list when clear is true.
            if (this.IsGroupByShape) this.ImportByShape(ea, clear, proc);
            else this.ImportByProduct(ea, clear, proc);

            // 重新放入已有的項目
            foreach (var i in skipItems) {
                this.Items.Add(i);
            }
        }

        /// <summary>
        /// Builds items per estimate result. Without merging, each view result becomes one item
        /// through CreateItem and the processor, and a null from the processor drops it. With
        /// merging, addon results become items split across the base products that carry them. Each
        /// product's own line loses the usage recorded for it as an addon, and the addon items are
        /// folded into the base line by MergeItems.
        /// </summary>
        void ImportByProduct(IEstimateArea ea, bool clear, IFepWorkItemImportProcessor proc) {
            if (clear) this.Items.Clear();


            if (!this.MergeAddons) {
                foreach (var res in FepShape.GetViewEstimateResults(ea)) {
                    var wi = CreateItem(res) as IFepWorkItem;
                    if (proc != null) wi = proc.Process(wi);
                    if (wi == null) continue;
                    this.Items.Add(wi);
                }

            } else {
                // mergedAddons maps an addon product to its addon results; mergedAddonWis maps a
                // base product to the addon items to fold into its line.
                Dictionary<IProduct, List<IEstimateResult>> mergedAddons = new Dictionary<IProduct, List<IEstimateResult>>();
                Dictionary<IProduct, List<IFepWorkItem>> mergedAddonWis = new Dictionary<IProduct, List<IFepWorkItem>>();

                // First pass: only results that carry addons are read. A combo contributes its
                // child products as base products, anything else contributes itself, and each one
                // gets an entry in mergedAddonWis.
                foreach (var res in ea.EstimateResults) {
                    if (res.AddonResultsCount == 0) continue;
                    var products = new List<IProduct>();
                    var combo = res.Product as IProductCombo;
                    if (combo != null) products.AddRange(combo.ChildProducts);
                    else products.Add(res.Product);
                    foreach (var p in products) {
                        List<IFepWorkItem> addonItems;
                        mergedAddonWis.TryGetValue(p, out addonItems);
                        if (addonItems == null) {
                            addonItems = new List<IFepWorkItem>();
                            mergedAddonWis[p] = addonItems;
                        }
                    }

                    foreach (var ares in res.AddonResults) {
                        // 記錄各項目統計需要的資料
                        List<IEstimateResult> list;
                        mergedAddons.TryGetValue(ares.Product, out list);
                        if (list == null) {
                            list = new List<IEstimateResult>();
                            mergedAddons[ares.Product] = list;
                        }
                        list.Add(ares);

                        // One addon item is made per base product and its quantities are divided
                        // evenly. Example: an addon result of Qty 9 on a combo with three children
                        // gives three items of Qty 3 each, keeping the original precision;
                        // AssignQty is divided the same way.
                        for (int i = 0; i < products.Count; i++) {
                            var wi2 = CreateItem(ares) as IFepWorkItem;
                            if (proc != null) wi2 = proc.Process(wi2);
                            if (wi2 == null) continue;

                            wi2.Qty = new PrecisionDouble(wi2.Qty.Value / products.Count, wi2.Qty.Precision);
                            wi2.AssignQty /= products.Count;
                            mergedAddonWis[products[i]].Add(wi2);
                        }
                    }
                }

                // Second pass makes one line per non-combo result; combos themselves get no line,
                // their children hold the addon items.
                foreach (var res in ea.EstimateResults) {
                    if (res.Product is IProductCombo) continue;
                    var prod = res.Product;
                    var shapes = res.SourceShapes;
                    var tempUsage = res.Usage;
                    var tempQty = res.OriginalQuantity;
                    var baseQty = res.BasePerimeter;

                    // 統計合併的 Addons
                    List<IEstimateResult> list;
                    mergedAddons.TryGetValue(res.Product, out list);
                    // Usage recorded for this product as an addon of other products is subtracted
                    // from its own result. Example: usage 30 with addon usages 6 and 4 leaves 20;
                    // the quantity is reduced the same way from OriginalQuantity.
                    if (list != null && list.Count > 0) {
                        foreach (var r in list) {
                            tempUsage -= r.Usage;
                            tempQty -= r.OriginalQuantity;
                        }
                    }

                    // Built directly rather than through CreateItem, so the sheet's tax settings
                    // are copied by hand before the processor sees it.
                    IFepWorkItem nwi = new FepWorkItem(res.Product, FepWorkItem.GetName(res), shapes,
                            res.GetBoxedUsage(tempUsage), tempQty, baseQty, null);
                    nwi.IsUseTax = this.IsUseTax;
                    nwi.TaxRate = this.TaxRate;

                    if (proc != null) nwi = proc.Process(nwi);
                    if (nwi == null) continue;
                    this.Items.Add(nwi);

                    // 統計合併的 Addons
                    List<IFepWorkItem> addonItems;
                    mergedAddonWis.TryGetValue(res.Product, out addonItems);

                    // The base item goes first so MergeItems keeps it and sums the addon items'
                    // cost, tax and sales into it.
                    if (addonItems != null && addonItems.Count > 0) {
                        addonItems.Insert(0, nwi);

                        this.MergeItems(addonItems);
                    }

                    // A base line with zero or negative quantity after the subtraction is removed.
                    // If addons were merged in, SetAmounts has already raised a quantity near zero
                    // to 1, so that line stays.
                    if (GeoMath.AreGeoLessOrEqual(nwi.Qty.PreciseValue, 0)) this.Items.Remove(nwi);
                }
            }
        }


        /// <summary>
        /// Builds items per labelled shape. Shapes are keyed by layer, label and duplication, the
        /// keys are sorted, and the assignments of each key's shapes are read. Each non-combo
        /// product gets one item per key that accumulates usage, base perimeter and assigned
        /// quantity. With merging, addon usage is split among the products carrying the addon and
        /// merged into each product's item. Items with positive quantity are added at the end.
        /// </summary>
        void ImportByShape(IEstimateArea ea, bool clear, IFepWorkItemImportProcessor proc) {
            // 準備要放在裡面的東西
            var tempItems = new List<IFepWorkItem>();

            var model = ea.Model;
            var assns = new List<IAssignment>();

            // 臨時的 Dictionary，用於記錄每個 product 的 WorkItem
            var tempWorkItems = new Dictionary<IProduct, IFepWorkItem>();
            // addonsOfShape maps a product's item to the addon items to merge into it; it and the
            // product cache above are cleared for every shape key, so one product yields one item
            // per key.
            var addonsOfShape = new Dictionary<IFepWorkItem, List<IFepWorkItem>>();

            // Scratch collections reused for each assignment: assigned products, per-addon
            // reference counts, addons per base product, and the base products of one product.
            var assignedProducts = new List<IProduct>();
            var addonReferences = new Dictionary<IProduct, int>(); // 合併記數
            var addonsByProduct = new Dictionary<IProduct, List<IProduct>>();
            var baseProducts = new List<IProduct>();
            #region Step 1: 依 ShapeLabel 分離
            // 先依 shapeName 分離 IShape / ITopLevelShape
            var shapes = new Dictionary<ShapeItemKey, object>();
            // Shapes sharing a key are collected: the first is stored alone and a second turns the
            // entry into a list, so each value is either one ITopLevelShape or a List of them.
            // Every top-level shape must be an ITextShape to supply its label.
            foreach (var s in ea.TopShapesCtner.FepTopLevelShapes) {
                var layer = Shape.GetParentShape<ILayer>(s);
                var key = new ShapeItemKey(layer, ((ITextShape)s).Label, Shape.GetDuplication(s));

                object value;
                if (!shapes.TryGetValue(key, out value)) {
                    shapes[key] = s; //若還沒有該名子的 key，直接存入

                } else if (value is ITopLevelShape) {
                    //將原本該 key 的 value 轉型成 List 對象，在把後續 s 用 Add() 去加入
                    var lst = new List<ITopLevelShape>();
                    lst.Add(value as ITopLevelShape);
                    lst.Add(s);
                    shapes[key] = lst;
                } else {
                    //若是轉型成功，直接用 Add() 在後面追加 s 對象 
                    var lst = value as List<ITopLevelShape>;
                    lst.Add(s);
                }
            }

            // 按 shapeName 排序
            var sortedKeys = new List<ShapeItemKey>(shapes.Keys);
            // Sorting uses ShapeItemKey.CompareTo: layer name, then label, then duplication.
            sortedKeys.Sort();
            #endregion

            #region Step 2: 依 ShapeLabel 統計 Addons + 特殊數量
            // 依排序後結果去計算 Addons
            foreach (var key in sortedKeys) {
                var layer = key.Layer;
                // A duplicated layer is prefixed with its count. Example: layer Level 1 with
                // Duplication 3 gives the floor name (x3)Level 1.
                string floorName = layer.Duplication > 1 ? "(x" + layer.Duplication.ToString() + ")" + layer.Name : layer.Name;

                // 清空數據
                tempWorkItems.Clear();
                addonsOfShape.Clear();
                assns.Clear();

                // Collects the assignments of every shape under the key into assns.
                var list = shapes[key];
                if (list is ITopLevelShape) {
                    FepShape.GetShapeAssignment(list as ITopLevelShape, assns);
                } else {
                    foreach (var s in list as List<ITopLevelShape>) FepShape.GetShapeAssignment(s, assns);
                }

                foreach (var assn in assns) {
                    assignedProducts.Clear();
                    addonReferences.Clear();
                    addonsByProduct.Clear();
                    FepShape.GetAssignedProducts(assn, assignedProducts, AssignedProductsType.CombinedList);
                    if (assignedProducts.Count == 0) continue;

                    // 先取得不同的產品的 addons，如果有設定合併才做這件事情
                    if (this.MergeAddons) {
                        // Records, for each base product, the distinct addons of the assigned
                        // product, and counts in addonReferences how many base products list each
                        // addon. A combo's addons are registered under each of its child products,
                        // so a combo of two children counts each of its addons twice.
                        foreach (var product in assignedProducts) {
                            // 準備資料
                            baseProducts.Clear();
                            var combo = product as IProductCombo;
                            if (combo != null) baseProducts.AddRange(combo.ChildProducts);
                            else baseProducts.Add(product);

                            foreach (var p in baseProducts) {
                                List<IProduct> productAddons;
                                addonsByProduct.TryGetValue(p, out productAddons);
                                if (productAddons == null) {
                                    productAddons = new List<IProduct>();
                                    addonsByProduct[p] = productAddons;
                                }

                                foreach (var add in product.Addons) {
                                    if (!productAddons.Contains(add.Product)) {
                                        productAddons.Add(add.Product);
                                        int references;
                                        addonReferences.TryGetValue(add.Product, out references);
                                        addonReferences[add.Product] = references + 1;
                                    }
                                }
                            }
                        }
                    }

                    // Combo entries are skipped here; only non-combo products produce items.
                    foreach (var product in assignedProducts) {
                        // 合併的項目不需會被加入
                        if (product is IProductCombo) continue;

                        IFepWorkItem wi;
                        // The first assignment of a product under this key creates its item
                        // through CreateItem and the processor; a dropped item is not cached, so
                        // that product is created and processed again on its next assignment.
                        if (!tempWorkItems.TryGetValue(product, out wi)) {
                            wi = CreateItem(product) as IFepWorkItem;
                            wi.SaleByBox = false;
                            wi.FloorName = floorName;
                            // A duplicated shape is prefixed the same way: label Kitchen with
                            // duplication 2 gives the room name (x2)Kitchen.
                            if (key.Duplication > 1) wi.RoomName = "(x" + key.Duplication.ToString() + ")" + key.ShapeName;
                            else wi.RoomName = key.ShapeName;

                            // 加入 WorkItem 列表之前，先經由 Processor
                            if (proc != null) wi = proc.Process(wi);
                            if (wi == null) continue;

                            tempWorkItems[product] = wi;
                        }


                        // Each assignment adds to the cached item. With merging, addon usage
                        // becomes separate items below and the product's usage comes from
                        // GetUsage; without merging it comes from GetTotalUsage.
                        var usage = MergeAddons ? assn.GetUsage(product) : assn.GetTotalUsage(product);
                        if (usage.HasValue) wi.LogicalQty += usage.Value;
                        wi.BasePerimeter += FepShape.GetBasePerimeter(assn);
                        // AssignQty prefers the tile area, then for area products the shape
                        // quantity times the key's duplication, otherwise usage divided by
                        // QtyToUsageFactor. Example: usage 12 with a factor of 4 adds 3; no usage
                        // adds 0.
                        var tileArea = assn.GetTileArea(product as ITileProduct);
                        if (tileArea.HasValue) wi.AssignQty += tileArea.Value;
                        else if (product.AssignType == AssignType.Area) wi.AssignQty += assn.ShapeQuantity * key.Duplication;
                        else wi.AssignQty += !usage.HasValue ? 0 : usage.Value / product.QtyToUsageFactor;



                        // 如果要考慮合併 addons，這邊會需要去掃描每個 product 的 addons
                        if (this.MergeAddons) {
                            List<IProduct> addons;
                            addonsByProduct.TryGetValue(product, out addons);
                            // Each addon of the product becomes its own item holding a share of
                            // the assignment's addon usage, collected under this product's item in
                            // addonsOfShape. Addons without usage in this assignment are skipped.
                            if (addons != null) {
                                List<IFepWorkItem> membersOfShape;
                                addonsOfShape.TryGetValue(wi, out membersOfShape);

                                if (membersOfShape == null) {
                                    membersOfShape = new List<IFepWorkItem>();
                                    addonsOfShape[wi] = membersOfShape;
                                }

                                foreach (var add in addons) {
                                    var usage2 = assn.GetUsageAsAddon(add);

                                    if (!usage2.HasValue) continue;

                                    int totalReferences;
                                    // addonReferences counts how many distinct base products in this
                                    // assignment carry this addon, and the addon usage is divided
                                    // by that count. Example: two products sharing an addon with
                                    // usage 8 get 4 each. A count of zero means no product listed
                                    // it, so it is skipped.
                                    addonReferences.TryGetValue(add, out totalReferences);
                                    if (totalReferences == 0) continue;

                                    // Built directly with the divided usage, so the sheet's tax
                                    // settings are copied by hand below.
                                    IFepWorkItem wi2 = new FepWorkItem(add, string.Empty, string.Empty,
                                        usage2.Value / totalReferences, 0, 0, false);

                                    if (proc != null) wi2 = proc.Process(wi2);
                                    if (wi2 == null) continue;

                                    // Addon 的單位若為 Each 則改為 None
                                    if (wi2.Unit == ProductUnit.Each) wi2.Unit = ProductUnit.None;

                                    wi2.IsUseTax = this.IsUseTax;
                                    wi2.TaxRate = this.TaxRate;
                                    membersOfShape.Add(wi2);
                                }
                            }
                        }
                    }
                }

                // Items of this key are ordered by the model's product comparison, so output
                // follows the model's product order within each shape.
                var sortedItems = new List<KeyValuePair<IProduct, IFepWorkItem>>(tempWorkItems);
                sortedItems.Sort((l, r) => { return model.Compare(l.Key, r.Key); });

                // 將原本的 product 替換成 IFepWorkItem
                foreach (var pair in sortedItems) {
                    // Only items with positive quantity that are not yet attached to a worksheet
                    // are collected for adding.
                    var wipTemp = pair.Value;

                    // 將 addon 的材料合併到主 WorkItem 裡面
                    List<IFepWorkItem> addonList;
                    addonsOfShape.TryGetValue(wipTemp, out addonList);
                    if (addonList != null && addonList.Count > 0) {
                        // The product item goes first so MergeItems keeps it and folds the addon
                        // items' amounts into it.
                        addonList.Insert(0, wipTemp);
                        this.MergeItems(addonList);
                    }

                    // 如果有 Qty，判斷是否已有被加入至 WorkItem，若無再放入該 WorkItem
                    if (GeoMath.AreGeoGreater(wipTemp.Qty.PreciseValue, 0) && wipTemp.Worksheet == null) tempItems.Add(wipTemp);
                }
            }
            #endregion

            // 處理 clear
            if (clear) this.Items.Clear();
            // Clearing happens only after every item is built, and the new items are appended in
            // sorted key order.
            foreach (var wip in tempItems) this.Items.Add(wip);
        }


        /// <summary>
        /// Folds all items into the first. GetAmounts sums the cost, tax and sales of every item,
        /// the first included, Remove is called for each item after the first, and SetAmounts
        /// writes the sums into the first. Null or empty input does nothing; a single item is
        /// rewritten with its own totals at one more digit of precision.
        /// </summary>
        public void MergeItems(IList<IFepWorkItem> items) {
            if (items == null || items.Count == 0) return;
            var wi = items[0];

            double cost, tax, sales;
            Nullable<bool> taxable;

            GetAmounts(items, out cost, out tax, out sales, out taxable);
            for (var i = 1; i < items.Count; ++i) {
                var twi = items[i];
                this._fepItems.Remove(twi);
            }

            SetAmounts(wi, cost, tax, sales, taxable);
        }


        #endregion

        string _note = String.Empty;
        public string Note {
            get {
                return _note;
            }
            set {
                if (String.Compare(_note, value) == 0) return;
                Modified = true;
                _note = value;
                NotifyPropertyChanged("Note");
            }
        }

        /// <summary>
        /// Sums SalesAmount over Items, casting each to IFepWorkItem, starting from a default
        /// PrecisionDouble.
        /// </summary>
        public PrecisionDouble TotalSalesAmount {
            get {
                var total = new PrecisionDouble();
                foreach (IFepWorkItem i in this.Items) {
                    total = PrecisionDouble.PreciseAdd(total, i.SalesAmount);
                }
                return total;
            }
        }

        /// <summary>
        /// Labor and non-labor sums split items by IsLabor; the sales and cost variants share this
        /// loop shape over FepItems.
        /// </summary>
        public PrecisionDouble NonLaborSalesAmount {
            get {
                var total = new PrecisionDouble();
                foreach (var i in this.FepItems) {
                    if (i.IsLabor == false) total = PrecisionDouble.PreciseAdd(total, i.SalesAmount);
                }
                return total;
            }
        }

        public PrecisionDouble LaborSalesAmount {
            get {
                var total = new PrecisionDouble();
                foreach (var i in this.FepItems) {
                    if (i.IsLabor == true) total = PrecisionDouble.PreciseAdd(total, i.SalesAmount);
                }
                return total;
            }
        }

        public PrecisionDouble TotalCostAmount {
            get {
                var total = new PrecisionDouble();
                foreach (var i in this.FepItems) {
                    total = PrecisionDouble.PreciseAdd(total, i.CostAmount);
                }
                return total;
            }
        }

        public PrecisionDouble NonLaborCostAmount {
            get {
                var total = new PrecisionDouble();
                foreach (var i in this.FepItems) {
                    if (i.IsLabor == false) total = PrecisionDouble.PreciseAdd(total, i.CostAmount);
                }
                return total;
            }
        }

        public PrecisionDouble LaborCostAmount {
            get {
                var total = new PrecisionDouble();
                foreach (var i in this.FepItems) {
                    if (i.IsLabor == true) total = PrecisionDouble.PreciseAdd(total, i.CostAmount);
                }
                return total;
            }
        }

        /// <summary>
        /// Each profit is sales minus cost for the same group of items.
        /// </summary>
        public PrecisionDouble TotalProfit {
            get {
                return PrecisionDouble.PreciseSub(TotalSalesAmount, TotalCostAmount);
            }
        }

        public PrecisionDouble NonLaborProfit {
            get {
                return PrecisionDouble.PreciseSub(NonLaborSalesAmount, NonLaborCostAmount);
            }
        }

        public PrecisionDouble LaborProfit {
            get {
                return PrecisionDouble.PreciseSub(LaborSalesAmount, LaborCostAmount);
            }
        }

        public PrecisionDouble TotalMargin {
            get {
                return GetMargin(TotalSalesAmount, TotalCostAmount);
            }
        }

        /// <summary>
        /// Margin is profit over sales at precision 3. Example: sales 200 and cost 150 give 0.25.
        /// With zero sales the quotient is not finite and 0 is returned.
        /// </summary>
        public static PrecisionDouble GetMargin(PrecisionDouble sales, PrecisionDouble cost) {
            var margin = (sales.PreciseValue - cost.PreciseValue) / sales.PreciseValue;
            margin = GeoMath.IsFinite(margin) ? margin : 0;

            return new PrecisionDouble(margin, 3);
        }

        public PrecisionDouble NonLaborMargin {
            get {
                return GetMargin(NonLaborSalesAmount, NonLaborCostAmount);
            }
        }

        public PrecisionDouble LaborMargin {
            get {
                return GetMargin(LaborSalesAmount, LaborCostAmount);
            }
        }


        public PrecisionDouble TotalMarkup {
            get {
                return GetMarkup(TotalSalesAmount, TotalCostAmount);
            }
        }

        /// <summary>
        /// Markup is profit over cost at precision 3. Example: sales 200 and cost 150 give 50/150,
        /// about 0.333. Zero cost yields 0 through the same finiteness check.
        /// </summary>
        public static PrecisionDouble GetMarkup(PrecisionDouble sales, PrecisionDouble cost) {
            var markup = (sales.PreciseValue - cost.PreciseValue) / cost.PreciseValue;
            markup = GeoMath.IsFinite(markup) ? markup : 0;

            return new PrecisionDouble(markup, 3);
        }

        public PrecisionDouble NonLaborMarkup {
            get {
                return GetMarkup(NonLaborSalesAmount, NonLaborCostAmount);
            }
        }

        public PrecisionDouble LaborMarkup {
            get {
                return GetMarkup(LaborSalesAmount, LaborCostAmount);
            }
        }


        /// <summary>
        /// Null when the sheet has no tax rate; otherwise the sum of item tax amounts, which
        /// TotalAmount adds through TaxAmount.
        /// </summary>
        public Nullable<PrecisionDouble> TotalTaxAmount {
            get {
                if (this.TaxRate == null) return null;
                var total = new PrecisionDouble();
                foreach (var i in this.FepItems) {
                    total = PrecisionDouble.PreciseAdd(total, i.TaxAmount);
                }
                return total;
            }
        }

        /// <summary>
        /// Sums sales plus tax of every item whether or not a tax rate is set; percentage discounts
        /// on non-purchase sheets are taken from it.
        /// </summary>
        public PrecisionDouble TotalSalesTaxAmount {
            get {
                var total = new PrecisionDouble();
                foreach (var i in this.FepItems) {
                    total = PrecisionDouble.PreciseAdd(total, i.SalesAmount);
                    total = PrecisionDouble.PreciseAdd(total, i.TaxAmount);
                }
                return total;
            }
        }

        public Nullable<PrecisionDouble> TaxAmount {
            get {
                return TotalTaxAmount;
            }
        }

        /// <summary>
        /// Optional freight added to TotalAmount; a change notifies all properties because totals
        /// depend on it.
        /// </summary>
        Nullable<PrecisionDouble> _freight;
        public Nullable<PrecisionDouble> FreightAmount {
            get {
                return _freight;
            }
            set {
                if (_freight == value) return;
                _freight = value;
                NotifyPropertyChanged(null);
            }
        }


        /// <summary>
        /// A percentage discount applies to total cost on purchase orders and to sales plus tax
        /// otherwise, keeping that amount's precision; with no percentage set it is null. Example:
        /// sales plus tax 1000 and percentage 0.05 give 50. A constant discount returns its stored
        /// value.
        /// </summary>
        public Nullable<PrecisionDouble> DiscountAmount {
            get {
                if (this._discount.IsPercentage) {
                    PrecisionDouble amount;
                    if (!_discount.Percentage.HasValue) return null;
                    amount = _type == FepWorkSheetType.PurchaseOrder ? TotalCostAmount : TotalSalesTaxAmount;
                    return new PrecisionDouble(amount.Value * _discount.Percentage.Value.Value, amount.Precision);
                } else {
                    return _discount.ConstantValue;
                }
            }
            // Unless the value equals the current amount, setting it switches the discount to a
            // constant value, even when it was a percentage.
            set {
                if (value == DiscountAmount) return;
                this._discount.IsPercentage = false;
                this._discount.ConstantValue = value;
                NotifyPropertyChanged(null);
            }
        }


        /// <summary>
        /// Optional deposit, subtracted last in TotalAmount.
        /// </summary>
        Nullable<PrecisionDouble> _deposit;
        public Nullable<PrecisionDouble> DepositAmount {
            get {
                return _deposit;
            }
            set {
                if (_deposit == value) return;
                _deposit = value;
                NotifyPropertyChanged(null);
            }
        }



        /// <summary>
        /// Purchase orders start from total cost without tax; other sheets start from sales plus
        /// tax when a tax rate exists. Freight is added, then discount and deposit are subtracted.
        /// Example: sales 1000, tax 100, freight 20, discount 50 and deposit 200 give 870.
        /// </summary>
        public PrecisionDouble TotalAmount {
            get {
                PrecisionDouble total;
                if (_type == FepWorkSheetType.PurchaseOrder) {
                    // 訂貨單的金額直接是成本，沒有稅金
                    total = this.TotalCostAmount;
                } else {
                    // 合計金額包含稅金
                    total = this.TotalSalesAmount;
                    if (this.TaxAmount.HasValue) total = PrecisionDouble.PreciseAdd(total, this.TaxAmount.Value);
                }

                if (_freight.HasValue) total = PrecisionDouble.PreciseAdd(total, _freight.Value);
                var discount = DiscountAmount;
                if (discount.HasValue) total = PrecisionDouble.PreciseSub(total, discount.Value);
                if (_deposit.HasValue) total = PrecisionDouble.PreciseSub(total, _deposit.Value);

                return total;
            }
        }


        #region IXmlable Members

        /// <summary>
        /// Reads straight into the backing fields, so no setter runs: nothing is marked modified,
        /// no change is raised, and neither the TaxRate range check nor the WorkOrder gate on
        /// UseCostPrice and NonlaborPriceZero applies.
        /// </summary>
        public override void FromXml(XmlElement xmlEle, IXmlContext cnt) {
            base.FromXml(xmlEle, cnt);
            _mergeAddons = xmlEle.GetBoolAttribute("mergeAddons", false);
            _contact1 = xmlEle.GetAttribute("contact1");
            _contact2 = xmlEle.GetAttribute("contact2");

            _currencySymbol = xmlEle.GetAttribute("currencySymbol");
            _currencySymbolOnLeft = xmlEle.GetBoolAttribute("currencySymbolOnLeft", true);

            // A missing type, or a stored type outside the range Proposal through Undefined,
            // becomes Proposal.
            _type = (FepWorkSheetType)xmlEle.GetInt32Attribute("type", (int)FepWorkSheetType.Proposal);
            if (_type < FepWorkSheetType.Proposal || _type > FepWorkSheetType.Undefined) _type = FepWorkSheetType.Proposal;

            _taxName = xmlEle.GetAttribute("taxName");
            _taxRate = xmlEle.GetAttributeAsPrecisionDouble("taxRate");
            _isUseTax = xmlEle.GetBoolAttribute("isUseTax", false);

            // Missing flags default to true on work orders and false otherwise.
            _useCostPrice = xmlEle.GetBoolAttribute("useCostPrice", _type == FepWorkSheetType.WorkOrder);
            _nonlaborPriceZero = xmlEle.GetBoolAttribute("nonlaborPriceZero", _type == FepWorkSheetType.WorkOrder);

            _itemType = xmlEle.GetEnumAttribute("itemType", WorkSheetItemType.All);

            _note = xmlEle.GetAttribute("note");
            _freight = xmlEle.GetAttributeAsPrecisionDouble("freight");
            // Discount values are copied into the existing object rather than replacing it,
            // keeping its change handler.
            var value = xmlEle.FromChildElement(cnt, "discount") as IDiscountData;
            if (value != null) {
                _discount.ConstantValue = value.ConstantValue;
                _discount.Percentage = value.Percentage;
                _discount.IsPercentage = value.IsPercentage;
            }
            _deposit = xmlEle.GetAttributeAsPrecisionDouble("deposit");
        }

        /// <summary>
        /// Writes the attributes FromXml reads; tax rate, freight and deposit are written only when
        /// they have a value.
        /// </summary>
        public override void ToXml(XmlElement xmlEle, IXmlContext cnt) {
            base.ToXml(xmlEle, cnt);
            xmlEle.SetAttribute("mergeAddons", _mergeAddons, false);
            xmlEle.SetAttribute("contact1", _contact1);
            xmlEle.SetAttribute("contact2", _contact2);
            xmlEle.SetAttribute("currencySymbol", _currencySymbol);
            xmlEle.SetAttribute("currencySymbolOnLeft", _currencySymbolOnLeft, true);

            xmlEle.SetAttribute("type", (int)_type);
            xmlEle.SetAttribute("taxName", _taxName);
            if (_taxRate.HasValue) xmlEle.SetAttribute("taxRate", _taxRate.Value);
            xmlEle.SetAttribute("isUseTax", _isUseTax, false);

            xmlEle.SetAttribute("useCostPrice", _useCostPrice);
            xmlEle.SetAttribute("nonlaborPriceZero", _nonlaborPriceZero);

            xmlEle.SetEnumAttribute("itemType", _itemType, WorkSheetItemType.All);

            xmlEle.SetAttribute("note", _note);
            if (_freight.HasValue) xmlEle.SetAttribute("freight", _freight.Value);
            xmlEle.ToChildElement(cnt, "discount", this._discount);
            if (_deposit.HasValue) xmlEle.SetAttribute("deposit", _deposit.Value);
        }

        #endregion
        #region Utilities

        /// <summary>
        /// Sums the sales, tax and cost values over the items. taxable ends true if any item is
        /// taxable, false if items exist and none is, and null when there are no items.
        /// </summary>
        static public void GetAmounts(IEnumerable<IFepWorkItem> items, out double cost, out double tax, out double sales, out Nullable<bool> taxable) {
            sales = 0;
            tax = 0;
            cost = 0;
            taxable = null;
            foreach (var wi in items) {
                sales += wi.SalesAmount.Value;
                tax += wi.TaxAmount.Value;
                cost += wi.CostAmount.Value;
                if (wi.Taxable) taxable = true;
                else if (taxable == null) taxable = false;
            }
        }

        /// <summary>
        /// Writes summed amounts into an item, each with one more digit of precision than it had.
        /// Example: a CostAmount at precision 2 is written back at precision 3. A quantity close to
        /// zero becomes 1 with precision 1; a null taxable leaves the item's flag alone, and a null
        /// item does nothing.
        /// </summary>
        static public void SetAmounts(IFepWorkItem wi, double cost, double tax, double sales, Nullable<bool> taxable) {
            if (wi == null) return;
            if (GeoMath.AreClose(wi.Qty.PreciseValue, 0)) wi.Qty = new PrecisionDouble(1, 1);
            wi.CostAmount = new PrecisionDouble(cost, wi.CostAmount.Precision + 1);
            wi.SalesAmount = new PrecisionDouble(sales, wi.SalesAmount.Precision + 1);
            wi.TaxAmount = new PrecisionDouble(tax, wi.TaxAmount.Precision + 1);
            if (taxable.HasValue) wi.Taxable = taxable.Value;
        }

        /// <summary>
        /// Dictionary key for ImportByShape that groups shapes by layer, label and duplication and
        /// orders them for output.
        /// </summary>
        private sealed class ShapeItemKey : IComparable<ShapeItemKey> {
            private readonly ILayer _layer;
            private readonly String _shape;
            private readonly int _duplication;

            public ILayer Layer {
                get { return this._layer; }
            }
            public String ShapeName {
                get { return this._shape; }
            }
            public int Duplication {
                get { return this._duplication; }
            }

            public ShapeItemKey(ILayer layer, string shapeName, int duplication) {
                this._layer = layer;
                // Blank or null labels become empty, so unlabeled shapes of one layer and
                // duplication share a key.
                this._shape = string.IsNullOrWhiteSpace(shapeName) ? String.Empty : shapeName;
                this._duplication = duplication;
            }


            /// <summary>
            /// Orders by layer name, then label, then duplication ascending. Example: on the same
            /// layer, label Bath sorts before Kitchen, and equal labels with duplication 1 sort
            /// before 2. Layers are compared by name here while Equals compares the layer
            /// reference; both need a non-null layer.
            /// </summary>
            public int CompareTo(ShapeItemKey other) {
                var p1 = this._layer.Name;
                var p2 = other._layer.Name;
                int layerOrder = String.Compare(p1, p2);

                if (layerOrder != 0) return layerOrder;

                int labelOrder = String.Compare(_shape, other._shape);

                if (labelOrder != 0) return labelOrder;

                return _duplication - other._duplication;
            }

            /// <summary>
            /// Equality needs the same layer reference, since interface operands of == compare by
            /// reference, plus the same normalized label and the same duplication.
            /// </summary>
            public override bool Equals(Object obj) {
                var other = obj as ShapeItemKey;
                return other != null && (this._layer == other._layer &&
                       this._shape == other._shape &&
                       this._duplication == other._duplication);
            }

            /// <summary>
            /// Starts at 17 and adds each part's hash times 31; keys equal under Equals share
            /// layer, label and duplication, so they get the same hash. A null layer makes this
            /// call throw.
            /// </summary>
            public override int GetHashCode() {
                int hash = 17;
                hash = hash + (_layer).GetHashCode() * 31;
                hash = hash + (_shape).GetHashCode() * 31;
                hash = hash + _duplication * 31;

                return hash;
            }
        }
        #endregion
    }
}
