/*
 * Tracks which products are assigned in one container of top-level shapes and keeps one estimate
 * result per product. UpdateAssignedProducts rebuilds the product-to-result map from the current
 * shape assignments, reusing results for products that are still assigned. The dirty-flag methods
 * mark results that need recalculating, and the totals and sorted result list read from the same
 * map. FromXml and ToXml persist the model, the shape container and the results, so after loading,
 * the map is whatever was saved until the next update.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using Gartatec.Xmlable;
using Gartatec.Fep.Model;
using Gartatec.Production;
using Gartatec.Measurement;

namespace Gartatec.Fep.FepModel
{
    [Xmlable("EstimateArea", IsUnique = true)]
    class EstimateArea : IEstimateArea
    {
        protected IFepModel _model;
        protected ITopShapesContainer _topShapes;
        /// <summary>
        /// Maps each product to its result; a product missing from it counts as having no estimate.
        /// </summary>
        protected Dictionary<IProduct, IEstimateResult> _products = new Dictionary<IProduct, IEstimateResult>();
        /// <summary>
        /// Cleared at the end of every UpdateAssignedProducts call; it is set only through the
        /// AssignedDirtyFlag property.
        /// </summary>
        protected bool _assignedDirtyFlag;

        #region Constructor & Initlization functions
        protected EstimateArea() { }

        public EstimateArea(IFepModel model, ITopShapesContainer topShapes)
        {
            _model = model;
            _topShapes = topShapes;

            // Builds the initial map right away; with no earlier results every assigned product
            // gets a new result.
            UpdateAssignedProducts();
        }
        #endregion

        #region Dirty flags control functions
        /// <summary>
        /// Marks the product and each of its addons dirty and, for a product combo, does the same
        /// for every child product and the child's addons; products without a result are skipped.
        /// </summary>
        internal void SetEstimationDirty(IProduct prod)
        {
            SetEstimationDirtyNormalProdWithAddons(prod);

            IProductCombo pc = prod as IProductCombo;
            if (pc != null)
            {
                for (int i = 0; i < pc.ChildProducts.Count; ++i)
                {
                    SetEstimationDirtyNormalProdWithAddons(pc.ChildProducts[i]);
                }
            }
        }

        private void SetEstimationDirtyNormalProdWithAddons(IProduct prod)
        {
            // An addon is marked twice where possible: its own entry in the map and the addon
            // result held by the parent's result. When the parent has no entry, only the addon's
            // own entry can be reached.
            IEstimateResult er = SetEstimationDirtyNormalProd(prod);
            for (int i = 0; i < prod.Addons.Count; ++i)
            {
                IProduct addon = prod.Addons[i].Product;
                SetEstimationDirtyNormalProd(addon);

                IEstimateResult erAddon = er == null ? null : er.GetAddonResult(addon);
                if (erAddon != null)
                    erAddon.Dirty = true;
            }
        }

        private IEstimateResult SetEstimationDirtyNormalProd(IProduct prod)
        {
            IEstimateResult er;
            _products.TryGetValue(prod, out er);
            if (er == null)
                return null;

            // check all normal product and its addon
            if (er != null)
                er.Dirty = true;

            return er;
        }

        /// <summary>
        /// Products without a result report false.
        /// </summary>
        public bool IsEstimationDirty(IProduct prod)
        {
            IEstimateResult er;
            _products.TryGetValue(prod, out er);
 
            return er != null && er.Dirty;
        }

        public bool IsEstimationDirty()
        {
            foreach (var item in _products)
            {
                if (item.Value.Dirty)
                    return true;
            }

            return false;
        }

        public bool AssignedDirtyFlag
        {
            get { return _assignedDirtyFlag; }
            set { _assignedDirtyFlag = value; }
        }

        public IEnumerable<IProduct> DirtyProducts
        {
            
            // Evaluated lazily over the current map, so changing that same dictionary while a
            // caller still enumerates this sequence throws InvalidOperationException.
            get { 
                foreach (var item in _products){
                    if (item.Value.Dirty)
                        yield return item.Key;
                }
            }
        }
        #endregion
        
        #region functions of updating all products and its calc-result objects 
        /// <summary>
        /// Example: with results for A and B and products B and C now assigned, B keeps its old
        /// result, C gets a new one and A is dropped. With clearResult true the map is emptied
        /// first, so every assigned product gets a new result.
        /// </summary>
        public void UpdateAssignedProducts(bool clearResult = false)
        {
            // combine all Assignments from all the top level shapes
            List<IAssignment> assignments = new List<IAssignment>();
            // the fep top level shapes such as row, stair, ... 
            foreach (IFepTopLevelShape tpSp in TopShapesCtner.FepTopLevelShapes)
                FepShape.GetShapeAssignment(tpSp, assignments, true);

            // get the reference of the old results, if they exist
            Dictionary<IProduct, IEstimateResult> oldResults = null;
            // Swapping in a new dictionary keeps the old one readable for reuse while leaving out
            // products that are no longer assigned.
            if (!clearResult)
            {
                oldResults = _products;
                _products = new Dictionary<IProduct, IEstimateResult>();
            }
            else
            {
                _products.Clear();
            }

            // sort all the products
            List<IProduct> allProducts = new List<IProduct>();
            FepShape.GetAssignedProducts(assignments, allProducts, AssignedProductsType.CombinedList);

            for (int i = 0; i < allProducts.Count; i++)
            {
                IProduct prod = allProducts[i];
                IEstimateResult er = null;

                if (oldResults != null)
                    oldResults.TryGetValue(prod, out er);

                if (er != null)
                {
                    // found the old result object, it is originally assigned, reuse it
                    _products[prod] = er;
                }
                else
                {
                    // not found
                    // (1) product is newly added or
                    // (2) clearResult is true
                    // create new one
                    _products[prod] = EstimateResult.CreateResult(this, prod);
                }
            }

            AssignedDirtyFlag = false;
            return;
        }
        #endregion

        #region IEstimateArea interface implementation
        public IFepModel Model
        {
            get { return _model; }
        }

        public string AreaName
        {
            get
            {
                // Only a layer repeated more than once gets the "(xN)" prefix, for example "(x3)"
                // followed by the layer name for three copies; any other container, including a
                // layer with duplication 1, uses its TopShapesName.
                IFepLayer layer = _topShapes as IFepLayer;
                if (layer != null && layer.Duplication > 1)
                    return String.Format("(x{0}){1}", layer.Duplication, layer.Name);
                else 
                    return _topShapes.TopShapesName;
            }
        }

        public ITopShapesContainer TopShapesCtner
        {
            get
            {
                return _topShapes;
            }
        }

        public IEnumerable<IProduct> AssignedProducts
        {
            get { return _products.Keys; }
        }

        public IEnumerable<IEstimateResult> EstimateResults
        {
            get
            {
                // sorted by model
                List<IEstimateResult> erList = new List<IEstimateResult>(_products.Values);
                erList.Sort(EstimateResultOrderByProduct);
                return erList;
            }
        }

        private int EstimateResultOrderByProduct(IEstimateResult lhs, IEstimateResult rhs)
        {
            return _model == null ? 0 : _model.Compare(lhs.Product, rhs.Product);
        }

        /// <summary>
        /// Returns null for a null product, or for an unknown product unless forceCreate is set; a
        /// forced result is stored in the map, so it then also appears in AssignedProducts and in
        /// both totals.
        /// </summary>
        public IEstimateResult GetEstimateResult(IProduct prod, bool forceCreate = false, bool isAddon = false)
        {
            if (prod == null)
                return null;

            // Estimation value only exists when the product in list and result not dirty
            if (!_products.ContainsKey(prod))
            {
                if (!forceCreate)
                    return null;
                
                // no estimation object and create it
                IEstimateResult erNew = EstimateResult.CreateResult(this, prod, isAddon);
                _products[prod] = erNew;
                return erNew;
            }

            IEstimateResult result = _products[prod];
            // A key that maps to null is logged as an error and the null is still returned.
            if (result == null)
                LogFepModel.LogError("EstimateArea.GetEstimateResult ret abnormal.");

            return result;
        }

        public PrecisionDouble TotalCostAmount
        {
            get
            {
                // Starts from a default PrecisionDouble and adds each result with PreciseAdd, so
                // an empty map yields the default value.
                PrecisionDouble ret = new PrecisionDouble();
                foreach (var item in _products.Values)
                {
                    ret = PrecisionDouble.PreciseAdd(ret, item.CostAmount);
                }

                return ret;
            }
        }

        public PrecisionDouble TotalSalesAmount
        {
            get
            {
                // Summed the same way as TotalCostAmount, using each result's SalesAmount.
                PrecisionDouble ret = new PrecisionDouble();
                foreach (var item in _products.Values)
                {
                    ret = PrecisionDouble.PreciseAdd(ret, item.SalesAmount);
                }

                return ret;
            }
        }
        #endregion

        #region Xml Implementation
        public virtual void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            _model = XmlToolkit.FromChildElement(xmlEle, cnt, "model") as IFepModel;
            _topShapes = XmlToolkit.FromChildElement(xmlEle, cnt, "topShapes") as ITopShapesContainer;

            List<IXmlable> polist = new List<IXmlable>();
            XmlToolkit.FromChildElement(xmlEle, cnt, "productUsage", polist);

            _products.Clear();
            // Each loaded item must be an IEstimateResult, since the foreach cast throws
            // otherwise. Because the map is cleared first, the allocation recovery below only
            // fires when the same product appears twice in productUsage: the earlier roll result's
            // allocation data is copied into the later one, which then replaces it in the map.
            foreach (IEstimateResult estRes in polist)
            {
                IRollEstimateResult rollEstRes = estRes as IRollEstimateResult;
                // fix roll-length bug: back up Allocation information
                if (rollEstRes != null)
                {
                    IEstimateResult ero;
                    _products.TryGetValue(estRes.Product, out ero);
                    IRollEstimateResult rollEstResOrg = ero as IRollEstimateResult;

                    // recovery of allocation information
                    if (rollEstResOrg != null && rollEstResOrg != rollEstRes
                        && rollEstResOrg.LayoutOptions.AllocationInfo.Datas.Count > 0)
                    {
                        // roll-length option: RollAllocation, set first as AllocationInfo
                        // gives its stored info only under that option
                        rollEstRes.LayoutOptions.RollLengthOption = RollLengthOption.RollAllocation;
                        rollEstRes.LayoutOptions.AllocationInfo.CopyFrom(rollEstResOrg.LayoutOptions.AllocationInfo);
                    }
                }
                _products[estRes.Product] = estRes;
            }
        }

        public virtual void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            XmlToolkit.ToChildElementLazy(xmlEle, cnt, "model", _model);
            XmlToolkit.ToChildElementLazy(xmlEle, cnt, "topShapes", _topShapes);
            XmlToolkit.ToChildElement(xmlEle, cnt, "productUsage", _products.Values);
        }
        #endregion
    }
}
