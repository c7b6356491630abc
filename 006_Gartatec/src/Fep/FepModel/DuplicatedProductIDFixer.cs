/*
 * Finds products and tile patterns that share a FepID and lists those IDs in the fault
 * description. When fixing, it gives distinct models fresh IDs and merges same-model copies into
 * one. DetectFault fills two dictionaries, one for products and one for tile patterns, each
 * mapping an ID to groups of items that IsSameWith judges equal by ProdCompareType.Model. FixImpl
 * depends on those dictionaries, so DetectFault must run first. For each ID, FixImpl first renames
 * every group after the first, then replaces each later member of a group by that group's first
 * member, both in assignments and in addons.
 */
using System.Collections.Generic;
using System.Text;
using Gartatec.Fep.Model;
using Gartatec.Production;

namespace Gartatec.Fep.FepModel
{
    /// <summary>
    /// Description: Fixer for duplicated product ID.
    /// </summary>
    public sealed class DuplicatedProductIDFixer : ModelFixer
    {
        // key: product id, value: list of product list with same id.
        private Dictionary<string, List<List<IProduct>>> _dictProd = new Dictionary<string, List<List<IProduct>>>();
        /// <summary>
        /// Same layout as the product dictionary, kept separately for tile patterns.
        /// </summary>
        private Dictionary<string, List<List<ITilePattern>>> _dictTp = new Dictionary<string, List<List<ITilePattern>>>();

        #region Constructor
        /// <summary/>       
        public DuplicatedProductIDFixer(IModel model) : base(model) { }
        #endregion // Constructor

        protected override bool DetectFault(ref string title, ref string desc)
        {
            title = ModelLocalization.GetLocalization("MF_DuplicatedProductID", "Product SKU duplicated");
            desc = ModelLocalization.GetLocalization("MF_DuplicatedProductID_Desc", "Duplicated SKU#s is listed below:");
            
            IFepModel model = this.Model as IFepModel;
            if (model == null)
                return false;

            StringBuilder sb = new StringBuilder();
            // Used as a set, so an ID that clashes many times, or in both products and tile
            // patterns, is listed only once.
            Dictionary<string, object> exist = new Dictionary<string, object>();
            
            // Starts the ID list on a new line after the localized description.
            sb.AppendLine();

            bool dirty = false;
            foreach (IProduct prod in model.Products)
            {
                string id = AddProduct<IProduct>(_dictProd, prod);
                if (id != null)
                {
                    dirty = true;
                    if (!exist.ContainsKey(id))
                    {
                        exist[id] = null;
                        sb.AppendLine(id);
                    }
                }
            }
            
            foreach (ITilePattern tp in model.TilePatterns)
            {
                string id = AddProduct<ITilePattern>(_dictTp, tp);
                if (id != null)
                {
                    dirty = true;
                    if (!exist.ContainsKey(id))
                    {
                        exist[id] = null;
                        sb.AppendLine(id);
                    }
                }
            }
            if (dirty)
                desc = desc + sb.ToString();

            return dirty;
        }

        /// <summary>
        /// Files prod under its FepID and returns that ID when a clash exists. Example: A1 and A2
        /// share a model and B has another, all with ID X. A1 makes [[A1]] and returns null; A2
        /// joins that group and returns X; B opens a second group, giving [[A1,A2],[B]], and
        /// returns X. Items without a FepID are ignored.
        /// </summary>
        private static string AddProduct<T>(Dictionary<string, List<List<T>>> dict, T prod) where T : IProduct
        {
            if (prod.FepID == null)
                return null;
            
            List<List<T>> lst;
            dict.TryGetValue(prod.FepID, out lst);
            if (lst == null)
            {
                lst = new List<List<T>>();
                dict[prod.FepID] = lst;
            }

            bool added = false;
            foreach (List<T> l in lst)
            {
                // Each group is compared only through its first member.
                if (l[0].IsSameWith(prod, ProdCompareType.Model))
                {
                    l.Add(prod);
                    added = true;
                    break;
                }
            }
            if (!added)
            {
                List<T> l = new List<T>();
                l.Add(prod);
                lst.Add(l);
            }
            // A clash is either a same-model copy or a second model under the same ID.
            if (added || lst.Count > 1)
                return lst[0][0].FepID;

            return null;
        }

        /// <summary>
        /// Group 0 keeps the shared ID. Each later group gets one new ID from GetUniqueId, based on
        /// the current ID and applied to all its members, and both lists are resorted after each
        /// rename.
        /// </summary>
        private static void ProcessID<T>(IFepModel model, List<List<T>> lst) where T : IProduct
        {
            for (int i = 1; i < lst.Count; i++)
            {
                string id = model.GetUniqueId(lst[i][0].FepID);
                foreach (T prod in lst[i])
                    prod.FepID = id;

                model.SortProducts();
                model.SortTilePatterns();
            }
        }

        /// <summary>
        /// Within each group the first item is kept as the target, and every other item has its
        /// shape assignments and addon references moved to that target.
        /// </summary>
        private static void Replace<T>(IFepModel model, List<List<T>> lst) where T : IProduct
        {
            foreach (List<T> l in lst)
            {
                IProduct target = l[0];
                for (int i = 1; i < l.Count; i++)
                {
                    IProduct del = l[i];
                    // ReplaceShapeProduct(Area across region)
                    FepShape.ReplaceAssignmentProduct(model, del, target);
                    // ReplaceAddon
                    ReplaceAsAddon(model, del, target);
                }
            }
        }

        /// <summary>
        /// Scans every product and tile pattern for addons that point to del. If any was rewritten,
        /// AssignedDirtyFlag is set on every estimate area.
        /// </summary>
        private static void ReplaceAsAddon(IFepModel model, IProduct del, IProduct tar)
        {
            bool touched = false;
            // A single list collects addon methods for all items; ReplaceAsAddonInner clears it
            // before each item.
            List<AddonMethod> methods = new List<AddonMethod>();
            for (int i = 0; i < model.Products.Count; i++)
            {
                if (ReplaceAsAddonInner(methods, model.Products[i], del, tar))
                    touched = true;
            }
            for (int i = 0; i < model.TilePatterns.Count; i++)
            {
                if (ReplaceAsAddonInner(methods, model.TilePatterns[i], del, tar))
                    touched = true;
            }
            if (touched)
            {
                foreach (IEstimateArea area in model.EstimateAreas)
                    area.AssignedDirtyFlag = true;
            }
        }

        private static bool ReplaceAsAddonInner(List<AddonMethod> methods, IProduct prd, IProduct del, IProduct tar)
        {
            // The item being removed and the item being kept are themselves left alone.
            if (prd == del || prd == tar)
                return false;

            methods.Clear();
            foreach (IProductAddon addon in prd.Addons)
            {
                if (addon.Product == del)
                    methods.Add(addon.Method);
            }
            if (methods.Count == 0)
                return false;

            // All addons referencing del are removed at once. Then one addon to tar is set for
            // each collected method, so every method survives.
            prd.RemoveAddon(del);
            foreach (AddonMethod method in methods)
                prd.SetAddon(tar, method);
            return true;
        }

        protected override bool FixImpl()
        {
            IFepModel model = this.Model as IFepModel;
            if (model == null)
                return false;
            // For each ID, renaming runs before replacement; the groups stay exactly as
            // DetectFault built them.
            foreach (List<List<IProduct>> lst in _dictProd.Values)
            {
                ProcessID<IProduct>(model, lst);
                Replace<IProduct>(model, lst);
            }

            foreach (List<List<ITilePattern>> lst in _dictTp.Values)
            {
                ProcessID<ITilePattern>(model, lst);
                Replace<ITilePattern>(model, lst);
            }

            return true; 
        }

        public override IEnumerable<IShape> Shapes
        {
            get
            {
                // This fixer points at no shapes.
                yield break;
            }
        }
    }
}
