using System;
using System.Collections.Generic;
using System.Linq;
using Gartatec.Production;
using Gartatec.GeometryLib;
using Gartatec.Fep.Model;

namespace Gartatec.Fep.FepModel
{
    /// <summary>
    /// Support for Fep Model
    /// </summary>
    public static class FepShape
    {
        /// <summary>
        /// Shape setting's cached value
        /// </summary>
        private static FepShapeSettingCache _globalCache = 
            new FepShapeSettingCache();

        /// <summary>
        /// Initializes the cached values
        /// </summary>
        public static void Initialize(FepShapeSettingCache cacheObj = null)
        {
            // Without an argument, the shared cache is applied.
            if (cacheObj == null) cacheObj = _globalCache;
            cacheObj.Apply();
        }

        /// <summary>
        /// Gets or sets the Settings value.
        /// </summary>
        public static FepShapeSettings Settings
        {
            get { return Shape.Settings as FepShapeSettings; }
            set { Shape.Settings = value; }
        }

        private static FepShapeProfiles _profiles = null;

        /// <summary>
        /// Holds a user profile for product color hints
        /// </summary>
        public static FepShapeProfiles Profiles
        {
            get
            {
                if (_profiles != null) return _profiles;
                _profiles = new FepShapeProfiles();
                return _profiles;
            }
        }

        private static IProductDatabase _tilePatterns = null;
        private static IProductDatabase _plankPatterns = null;

        /// <summary>
        /// Gets the database of tile patterns.
        /// </summary>
        public static IProductDatabase TilePatterns
        {
            get
            {
                if (_tilePatterns != null) return _tilePatterns;
                _tilePatterns = ProductFactory.Instance.CreateProductDatabase();
                return _tilePatterns;
            }
        }

        /// <summary>
        /// Gets the database of plank patterns.
        /// </summary>
        public static IProductDatabase PlankPatterns
        {
            get
            {
                if (_plankPatterns != null) return _plankPatterns;
                _plankPatterns = ProductFactory.Instance.CreateProductDatabase();
                return _plankPatterns;
            }
        }

        /// <summary>
        /// Delegate to filter out estimate results.
        /// </summary>
        /// <param name="er">the estimate result.</param>
        /// <returns>true to filter out the specified result.</returns>
        public delegate bool IsFilterOut(IEstimateResult er);

        /// <summary>
        /// Delegate to check found out product for some constraints.
        /// </summary>
        /// <param name="prod">the specified product.</param>
        /// <returns>true to indicate something is found</returns>
        public delegate bool IsProductFoundFun(IProduct prod);

        /// <summary>
        /// Delegate to determine whether a tile can be accepted.
        /// </summary>
        /// <param name="kvp">the tile position and its replacement.</param>
        /// <returns>true if can be accepted.</returns>
        public delegate bool PreValidTileReplacement(KeyValuePair<TilePosition, TileSymRotationInd> kvp);

        #region Assignment Dirty

        /// <summary>
        /// Gets the top-level shapes that being set assignment dirty in the specified command.
        /// </summary>
        /// <param name="cmd">The command.</param>
        /// <returns>The shape collection.</returns>
        public static IEnumerable<ITopLevelShape> GetCommandAssignDirtyShapes(Revertible.Command cmd)
        {
            // A null command gets a shared empty array rather than a new collection.
            if (cmd == null) return _emptyCmdDirtyShapes;
            var dic = GetAssignDirtyDict(cmd);
            return dic.Keys;
        }

        private static Dictionary<ITopLevelShape, object> GetAssignDirtyDict(
            Revertible.Command cmd)
        {
            // The set is stored on the command under a fixed key and created on first access, so
            // even a read attaches an empty set to the command.
            var dic = cmd.GetData(_keyCmdDirtyShapes) as Dictionary<ITopLevelShape, object>;
            if (dic == null)
            {
                dic = new Dictionary<ITopLevelShape, object>();
                cmd.SetData(_keyCmdDirtyShapes, dic);
            }
            return dic;
        }

        /// <summary>
        /// Add the shape in the specified assignment into the command's being dirty
        /// top-level shape list.
        /// </summary>
        /// <param name="cmd">The command.</param>
        /// <param name="ag">The assignment.</param>
        public static void AddCommandAssignDirtyShape(Revertible.Command cmd, IAssignment ag)
        {
            if (cmd == null || ag == null) return;
            var dic = GetAssignDirtyDict(cmd);
            // Keyed by the top-level shape, so several assignments on the same shape collapse to
            // one entry.
            dic[Shape.GetTopLevelShape(ag.AssignShape)] = null;
        }

        private static readonly string _keyCmdDirtyShapes = "CMD_ASSIGNMENT_DIRTY_SHAPES";

        private static IList<ITopLevelShape> _emptyCmdDirtyShapes = new ITopLevelShape[0];

        #endregion

        #region Shape Assignment

        /// <summary>
        /// Gets assignments from one shape.
        /// </summary>
        /// <param name="shape">The shape to get assignments.</param>
        /// <param name="ags"> The assignment collection to add resulting assignments.</param>
        /// <param name="includeDeactived">
        /// to include deactived shapes, when false, deactived shape will be skipped.
        /// </param>
        /// <param name="filter">The product to filter assignment.</param>
        /// <param name="fun">The handler to remove assignment.</param>
        /// <returns>The number of added assignments.</returns>
        public static int GetShapeAssignment(this IShape shape, IList<IAssignment> ags,
            bool includeDeactived = false, IProduct filter = null, AssignmentFilterOut fun = null)
        {
            if (shape == null) return 0;
            // Activity is judged at the top-level shape; when that shape is inactive, nothing
            // under it is collected.
            if (!includeDeactived && !Shape.IsTopLevelActive(shape)) return 0;
            // ags is appended to, not cleared. The return value counts only the entries this call
            // added.
            int count0 = ags.Count;
            var enum1 = new AssignmentEnumObj(ags, filter, fun);
            shape.Traverse(enum1);
            return ags.Count - count0;
        }

        /// <summary>
        /// Gets assignments directly from one shape.
        /// </summary>
        /// <param name="shape">The shape to get assignments.</param>
        /// <param name="ags"> The assignment collection to add resulting assignments.</param>
        /// <param name="filter">The product to filter assignment.</param>
        /// <param name="fun">The handler to remove assignment.</param>
        /// <returns>The number of added assignments.</returns>
        public static int GetShapeDirectAssignment(IShape shape, IList<IAssignment> ags,
            IProduct filter = null, AssignmentFilterOut fun = null)
        {
            if (shape == null) return 0;
            int count0 = ags.Count;
            var enum1 = new DirectAssignmentEnumObj(ags, filter, fun);
            shape.Traverse(enum1);
            return ags.Count - count0;
        }

        /// <summary>
        /// Detects if the specified shape has been assigned by the specified product.
        /// </summary>
        /// <param name="shape">the shape to be examined.</param>
        /// <param name="prod">the product to filter out irrelevant products.</param>
        /// <param name="fun">The callback to filter out irrelevant assignments.</param>
        /// <returns>true if has been assigned.</returns>
        public static bool DetectAssigned(IShape shape, IProduct prod,
            AssignmentFilterOut fun = null)
        {
            if (shape == null) return false;
            var model = shape as IFepModel;
            // A model with no filter callback is answered from its estimate areas instead of a
            // shape traversal. Tile replacers are not checked on that path.
            if (model != null && fun == null)
            {
                foreach (var ea in model.EstimateAreas)
                {
                    if (ea.GetEstimateResult(prod, false/*checkTileReplacer*/, false /*no-deafult-create*/) != null)
                        return true;
                }
                return false;
            }
            var ags = new List<IAssignment>();
            var enum1 = new DetectProductAssignedEnumObj(ags, prod, fun);
            shape.Traverse(enum1);
            return ags.Count > 0;
        }

        /// <summary>
        /// Detects if the specified shape has been assigned by any product.
        /// </summary>
        /// <param name="shape">the shape to be examined.</param>
        /// <param name="type">the specified assignment type of products</param>
        /// <returns>true if has been assigned.</returns>
        public static bool DetectAssignedAnyProduct(IShape shape, AssignType type)
        {
            if (type == AssignType.None)
                return DetectAssignedAnyProduct(shape, IsProductFound: null);
            else
                return DetectAssignedAnyProduct(shape, IsProductFound: p=>p != null && p.AssignType == type);
        }

        /// <summary>
        /// Detects if the specified shape has been assigned by any product.
        /// </summary>
        /// <param name="shape">the shape to be examined.</param>
        /// <param name="IsProductFound">a callback function to filter out products to be examined</param>
        /// <returns>true if has been assigned.</returns>
        public static bool DetectAssignedAnyProduct(IShape shape,
            IsProductFoundFun IsProductFound = null)
        {
            if (shape == null) return false;
            var enum1 = new AnyProductAssignedEnumObj();
            enum1.IsProductFound = IsProductFound;
            shape.Traverse(enum1);
            return enum1.AnyProductAssigned;
        }

        /// <summary>
        /// Detects if the specified shape has been assigned directly 
        /// by the specified product.
        /// </summary>
        /// <param name="shape">the shape to be examined.</param>
        /// <param name="prod">the product to filter out irrelevant products.</param>
        /// <param name="fun">the callback to filter out irrelevant assignments.</param>
        /// <returns>true if has been assigned.</returns>
        public static bool DetectAssignedDirectly(IShape shape, IProduct prod,
            AssignmentFilterOut fun = null)
        {
            if (shape == null) return false;
            var ags = new List<IAssignment>();
            var enum1 = new DetectProductAssignedDirectlyEnumObj(ags, prod, fun);
            shape.Traverse(enum1);
            return ags.Count > 0;
        }

        /// <summary>
        /// Collects assigned products from the specified assignments.
        /// </summary>
        /// <param name="ags">the assignment collection</param>
        /// <param name="prods">to receive resulting products</param>
        /// <param name="type">the product set type</param>
        /// <returns>the number of added products</returns>
        public static int GetAssignedProducts(IList<IAssignment> ags, List<IProduct> prods,
            AssignedProductsType type)
        {
            if (ags.Count == 0) return 0;
            IFepModel model = null;
            var prodSet = new Dictionary<IProduct, object>();
            for (int i = 0; i < ags.Count; ++i)
            {
                var ag = ags[i];
                // The first assignment whose shape belongs to an IFepModel supplies the sort
                // order. Without one, the products are not sorted.
                if (model == null && ag.AssignShape != null
                    && ag.AssignShape.Model is IFepModel)
                    model = ag.AssignShape.Model as IFepModel;

                GetAssignedProducts(ags[i], prodSet, type);
            }
            foreach (var prod in prodSet.Keys) prods.Add(prod);
            if (model != null) prods.Sort(model);
            // The count is of distinct products from these assignments; prods may already hold
            // other entries.
            return prodSet.Count;
        }

        /// <summary>
        /// Collects assigned products from the specified assignment.
        /// </summary>
        /// <param name="ag">the assignment to be examined.</param>
        /// <param name="prods">to receive resulting products</param>
        /// <param name="type">the product set type</param>
        /// <returns>the number of added products</returns>
        public static int GetAssignedProducts(IAssignment ag, List<IProduct> prods,
            AssignedProductsType type)
        {
            if (ag == null) return 0;
            var prodSet = new Dictionary<IProduct, object>();
            GetAssignedProducts(ag, prodSet, type);
            foreach (var prod in prodSet.Keys) prods.Add(prod);
            if (ag.AssignShape != null && ag.AssignShape.Model is IFepModel)
                prods.Sort(ag.AssignShape.Model as IFepModel);
            return prodSet.Count;
        }

        private static void GetAssignedProducts(IAssignment ag, Dictionary<IProduct, object> prodSet,
            AssignedProductsType type)
        {
            for (int i = 0; i < ag.Products.Count; ++i)
            {
                IProduct prod = ag.Products[i];
                AddAssignedProduct(prodSet, type, prod);
            }
            var trs = ag.TileReplacers;
            for (int i = 0; i < trs.Count; ++i)
            {
                IProduct prod = trs[i];
                AddAssignedProduct(prodSet, type, prod);
            }
        }

        private static void AddAssignedProduct(Dictionary<IProduct, object> prodSet,
            AssignedProductsType type, IProduct prod)
        {
            if (prod == null) return;
            switch (type)
            {
                // The assignment list holds the assigned products and tile replacers themselves.
                // The estimation list expands combos into their children and addons and leaves the
                // combo out. Any other type expands the same way but keeps the combos.
                case AssignedProductsType.AssignmentList:
                    prodSet[prod] = null;
                    break;
                case AssignedProductsType.EstimationList:
                    AddProductWithChildAddons(prodSet, prod, false);
                    break;
                default:
                    AddProductWithChildAddons(prodSet, prod, true);
                    break;
            }
        }

        private static void AddProductWithChildAddons(Dictionary<IProduct, object> prodSet,
            IProduct prod, bool addCombo)
        {
            if (prod == null) return;
            // The dictionary acts as a set, so a product reached through several combos or addons
            // is listed once.
            if (addCombo || !(prod is IProductCombo))
                prodSet[prod] = null;

            var combo = prod as IProductCombo;
            if (combo != null)
            {
                foreach (var c in combo.ChildProducts)
                    AddProductWithChildAddons(prodSet, c, addCombo);
            }
            foreach (var addon in prod.Addons)
                AddProductWithChildAddons(prodSet, addon.Product, addCombo);
        }

        /// <summary>
        /// Gets the repetition of a product that assigned to 'ag'.
        /// </summary>
        /// <param name="ag">The assignment.</param>
        /// <param name="prod">The product being repeated.</param>
        /// <returns>The repetition, equals to zero when the product is not assigned.</returns>
        public static int GetRepetition(IAssignment ag, IProduct prod)
        {
            bool found = false;
            // ag must be non-null, and when a repeatable product matches it must have an
            // AssignShape.
            for (int i = 0; !found && i < ag.Products.Count; ++i)
            {
                IProduct p = ag.Products[i];
                if (p == prod)
                {
                    found = true;
                    break;
                }
                IProductCombo c = p as IProductCombo;
                if (c != null && c.ChildProducts.Contains(prod))
                {
                    found = true;
                    break;
                }
            }
            // The result is 0 when the product is not found and 1 when it is found but not
            // repeatable; otherwise it is the shape's Repetition. Products inside combos are
            // matched one level deep only.
            if (!found) return 0;
            if (!ProductBase.IsRepeatable(prod)) return 1;
            return ag.AssignShape.Repetition;
        }

        /// <summary>
        /// Gets the duplication of the product used by an assignment.
        /// </summary>
        /// <param name="ag">the assignment to be examined.</param>
        /// <returns>the duplication.</returns>
        public static int GetDuplication(IAssignment ag)
        {
            // A missing assignment or shape counts as a duplication of 1.
            if (ag == null || ag.AssignShape == null) return 1;
            var ts = Shape.GetTopLevelShape(ag.AssignShape);
            return Shape.GetDuplication(ts);
        }

        /// <summary>
        /// Gets assigned products for the specified shape.
        /// </summary>
        /// <param name="shape">the shape to be examined.</param>
        /// <param name="prods">the product collection to store result.</param>
        /// <param name="type">the product set type</param>
        /// <param name="includeDeactived">is to include deactived children.</param>
        public static void GetShapeProducts(IShape shape, List<IProduct> prods,
            AssignedProductsType type, bool includeDeactived)
        {
            List<IAssignment> ags = new List<IAssignment>();
            GetShapeAssignment(shape, ags, includeDeactived, null, null);
            GetAssignedProducts(ags, prods, type);
        }

        /// <summary>
        /// Gets assigned products for all shapes in the container.
        /// </summary>
        /// <param name="ctner">the container to be examined.</param>
        /// <param name="prods">the product collection to store result.</param>
        /// <param name="type">the product set type</param>
        /// <param name="includeDeactived">is to include deactived children.</param>
        public static void GetContainerProducts(ITopShapesContainer ctner, List<IProduct> prods,
            AssignedProductsType type, bool includeDeactived)
        {
            List<IAssignment> ags = new List<IAssignment>();
            foreach (var ts in ctner.FepTopLevelShapes)
                GetShapeAssignment(ts, ags, includeDeactived, null, null);
            GetAssignedProducts(ags, prods, type);
        }

        /// <summary>
        /// Gets the total usage of the specified product of the assignments.
        /// </summary>
        /// <param name="ags">the assignment collection.</param>
        /// <param name="prod">the specified product.</param>
        /// <returns>the total usage, null when the specified product is not assigned.</returns>
        public static double? GetTotalUsage(IList<IAssignment> ags,
            IProduct prod)
        {
            // null means no assignment reported usage for prod, which keeps "not assigned" apart
            // from a usage of 0. Usages of 2.5, none and 1.5 give 4.0.
            if(ags == null || prod == null || ags.Count == 0) return null;
            double totalUsage = 0;
            bool foundValid = false;
            foreach (IAssignment ag in ags)
            {
                double? usage = ag.GetTotalUsage(prod);
                if (usage != null)
                {
                    totalUsage += usage.Value;
                    foundValid = true;
                }
            }
            if (foundValid) return totalUsage;
            return null;
        }

        /// <summary>
        /// Gets the total shape quantity of the assignments.
        /// </summary>
        /// <param name="ags">the assignment collection.</param>
        /// <returns>the total quantity, null when the collection is empty.</returns>
        public static double? GetTotalQuantity(IList<IAssignment> ags)
        {
            // For a non-empty list the result is the plain sum of ShapeQuantity; null comes only
            // from a null or empty list.
            if (ags == null || ags.Count == 0) return null;
            double quantity = 0;
            bool foundValid = false;
            foreach (IAssignment ag in ags)
            {
                double? quan = new double?(ag.ShapeQuantity);
                if (quan != null)
                {
                    quantity += quan.Value;
                    foundValid = true;
                }
            }
            if (foundValid) return quantity;
            return null;
        }

        /// <summary>
        /// Gets assignments that belong to the specified prism but not to any other bottom-level 
        /// structure.
        /// </summary>
        /// <param name="prism">the prism.</param>
        /// <param name="ags">the assignment collection to store resulting assignment</param>
        /// <param name="filter">the product collection to filter assignment.</param>
        /// <param name="fun">the assignment filter function.</param>
        public static void GetPrismSelfAssignment(IPrism prism, IList<IAssignment> ags,
            IProduct filter = null, AssignmentFilterOut fun = null)
        {
            if (prism == null) return;
            var enum1 = new PrismSelfAssignmentEnumObj(prism, ags, filter, fun);
            prism.Traverse(enum1);
        }

        private class AssignmentEnumObj : IShapeEnumerator
        {
            protected IList<IAssignment> _ags;
            protected IProduct _filter;
            protected AssignmentFilterOut _filterOut;
            public AssignmentEnumObj(IList<IAssignment> ags, IProduct filter,
                AssignmentFilterOut fun)
            {
                _ags = ags;
                _filter = filter;
                _filterOut = fun;
            }

            public virtual bool EnumrateShape(IShape shape)
            {
                IPlanShape ps = shape as IPlanShape;
                if (ps == null) return false;
                foreach (var ag in ps.Assignments)
                {
                    AddAssignment(ag);
                }
                return false;
            }

            public virtual bool Skip(IShape shape)
            {
                return false;
            }

            public virtual bool SkipLines { get { return false; } }

            public void OnEnter(IShape shape, System.Type type)
            {
            }

            public void OnLeave(IShape Shape, System.Type type)
            {
            }

            protected virtual void AddAssignment(IAssignment ag)
            {
                if (ag == null) return;
                // With a product filter, empty assignments are skipped. With no filter, every
                // non-null assignment is collected, including empty ones.
                if (_filter != null && ag.IsEmpty) return;
                if (_filter != null && !ag.Contains(_filter)) return;
                if (_filterOut != null && _filterOut(ag)) return;
                _ags.Add(ag);
            }
        }

        private class DirectAssignmentEnumObj : IShapeEnumerator
        {
            protected IList<IAssignment> _ags;
            protected IProduct _filter;
            protected AssignmentFilterOut _filterOut;
            public DirectAssignmentEnumObj(IList<IAssignment> ags, IProduct filter,
                AssignmentFilterOut fun)
            {
                _ags = ags;
                _filter = filter;
                _filterOut = fun;
            }

            public virtual bool EnumrateShape(IShape shape)
            {
                IPlanShape ps = shape as IPlanShape;
                if (ps == null) return false;
                foreach (var ag in ps.Assignments)
                {
                    AddAssignment(ag);
                }
                return false;
            }

            public virtual bool Skip(IShape shape)
            {
                return false;
            }

            public virtual bool SkipLines { get { return false; } }

            public void OnEnter(IShape shape, System.Type type)
            {
            }

            public void OnLeave(IShape Shape, System.Type type)
            {
            }

            private void AddAssignment(IAssignment ag)
            {
                // Unlike the non-direct enumerator, empty assignments are always skipped here, and
                // the filter is matched with ContainsDirectly.
                if (ag == null || ag.IsEmpty) return;
                if (_filter != null && !ag.ContainsDirectly(_filter)) return;
                if (_filterOut != null && _filterOut(ag)) return;
                _ags.Add(ag);
            }
        }

        private class DetectProductAssignedEnumObj : AssignmentEnumObj
        {
            public DetectProductAssignedEnumObj(IList<IAssignment> ags, IProduct filter,
                AssignmentFilterOut fun)
                : base(ags, filter, fun)
            {
            }

            public override bool EnumrateShape(IShape shape)
            {
                bool b = base.EnumrateShape(shape);
                // Reports true as soon as the shared list holds any assignment, so detection can
                // stop at the first match.
                if (_ags.Count > 0) return true;
                return b;
            }
        }

        private class DetectProductAssignedDirectlyEnumObj : DirectAssignmentEnumObj
        {
            public DetectProductAssignedDirectlyEnumObj(IList<IAssignment> ags, IProduct filter,
                AssignmentFilterOut fun)
                : base(ags, filter, fun)
            {
            }

            public override bool EnumrateShape(IShape shape)
            {
                bool b = base.EnumrateShape(shape);
                if (_ags.Count > 0) return true;
                return b;
            }
        }

        private class AnyProductAssignedEnumObj : IShapeEnumerator
        {
            public IsProductFoundFun IsProductFound { get; set; }
            public bool AnyProductAssigned { get; set; }

            public bool EnumrateShape(IShape shape)
            {
                IPlanShape ps = shape as IPlanShape;
                if (ps == null) return false;
                foreach (var ag in ps.Assignments)
                {
                    // Only Products are examined; tile replacers alone never make a shape count as
                    // assigned here.
                    if (ag.Products.Count == 0) continue;
                    if (IsProductFound == null)
                    {
                        AnyProductAssigned = true;
                        return true;
                    }

                    foreach (var prod in ag.Products)
                    {
                        if (IsProductFound(prod))
                        {
                            AnyProductAssigned = true;
                            return true;
                        }
                    }
                }
                return false;
            }

            public bool Skip(IShape shape)
            {
                return false;
            }

            public virtual bool SkipLines { get { return false; } }

            public void OnEnter(IShape shape, System.Type type)
            {
            }

            public void OnLeave(IShape Shape, System.Type type)
            {
            }
        }

        private class PrismSelfAssignmentEnumObj : AssignmentEnumObj
        {
            private IPrism _prism;

            public PrismSelfAssignmentEnumObj(IPrism prism, IList<IAssignment> ags,
                IProduct filter, AssignmentFilterOut fun)
                : base(ags, filter, fun)
            {
                _prism = prism;
            }

            public override bool EnumrateShape(IShape shape)
            {
                // Doors are left out, and so is any shape whose parent prism is a different prism,
                // so only this prism's own assignments are gathered.
                if (shape.ShapeType == ShapeType.Door) return false;
                if (Shape.GetParentShape<IPrism>(shape) != _prism) return false;
                return base.EnumrateShape(shape);
            }
        }

        #endregion

        #region Assignment

        /// <summary>
        /// Determines whether a tile can replaced as result of manipulation
        /// of surface pattern.
        /// </summary>
        /// <param name="tp">the surface pattern.</param>
        /// <param name="pos">the position of the tile.</param>
        /// <param name="tile">the tile to be replaced.</param>
        /// <returns>true if can be replaced.</returns>
        public static bool CanTileBeReplaced(ITilePattern tp,  TilePosition pos,
            ITileProduct tile)
        {
            if (tp == null) return false;
            // Patterns with a randomizer never accept per-tile replacement.
            if (tp.HasRandomizer) return false;

            var tu = tp.GetTileUnit(pos.UnitIndex);
            if (tu == null) return false;

            // A null tile, the unit's own tile instance, or a tile with the same FepID is always
            // accepted. Only a different tile must pass the unit tile's CanReplace check.
            if (tile != null && tu.Tile != tile // is replacing
                && tu.Tile.FepID != tile.FepID) // and not same tile
            { 
                if (!tu.Tile.CanReplace(tile)) return false;
            }
            return true;
        }

        /// <summary>
        /// Handles a tile replacement.
        /// </summary>
        /// <param name="tp">the tile pattern.</param>
        /// <param name="dict">the replacement map to receive new replacement.</param>
        /// <param name="pos">the position of the tile.</param>
        /// <param name="tile">the replaced tile</param>
        /// <param name="checkReplaceable">
        /// whether to check whether the tile pattern allows replacement.
        /// </param>
        /// <returns>true if can be replaced, false if cannot</returns>
        public static bool ReplaceTile(ITilePattern tp, IDictionary<TilePosition, 
            TileSymRotationInd> dict, TilePosition pos, TileSymRotationInd tile, bool checkReplaceable)
        {
            // With checkReplaceable set, the call can refuse and leave dict untouched. In every
            // other case it returns true.
            if (checkReplaceable && !CanTileBeReplaced(tp, pos, tile.Tile)) return false;

            // When checkReplaceable is false, tp and pos.UnitIndex are used without checks, so
            // callers must then pass a non-null pattern and a valid unit index.
            var tu = tp.TileUnits[pos.UnitIndex];
            var oldTile = tu.Tile;
            // The chosen tile is the one the unit already has. An absent entry gets a no-change
            // marker, while an existing entry is dropped, which reverts the position to the
            // pattern tile.
            if (tile.IsSameTileNoRotation(oldTile))
            {
                TileSymRotationInd trep;
                if (!dict.TryGetValue(pos, out trep)) // no replacement yet
                {
                    // add this no-change entry to make valid result according
                    // to pattern's replacement count
                    dict[pos] = new TileSymRotationInd();
                }
                else
                {
                    dict.Remove(pos);
                }
            }
            else
            {
                // A different tile toggles. The first choice is stored, choosing the same
                // replacement again removes it, and any other tile overwrites it.
                TileSymRotationInd trep;
                if (!dict.TryGetValue(pos, out trep)) // no replacement yet
                {
                    dict[pos] = tile;
                }
                else 
                {
                    if (trep == tile) dict.Remove(pos);
                    else dict[pos] = tile;
                }
            }

            return true;
        }

        /// <summary>
        /// Get invalid tiles that replaced based on the info contained
        /// in the plan region.
        /// </summary>
        /// <param name="pr">the plan region</param>
        /// <param name="replacements">the replacements to be examined</param>
        /// <param name="preValid">the delegate to pre-valide replacements</param>
        /// <returns>the enumeration of invalid tiles</returns>
        public static IEnumerable<TilePosition> GetInvalidReplacePosesEnum(IPlanRegion pr,
            IEnumerable<KeyValuePair<TilePosition, TileSymRotationInd>> replacements,
            PreValidTileReplacement preValid = null)
        {
            // Iterator body: nothing runs until the result is enumerated, and a caller that stops
            // early skips the remaining checks.
            if (replacements == null) yield break;
            ITilePattern tp = (pr == null) ? null : pr.SurfaceProduct as ITilePattern;

            // not validation for no rotation, thus random replacer, and random pattern
            if (tp == null || tp.HasRandomizer || tp.IsRandomPlank)
            {
                foreach (var kvp in replacements)
                    yield return kvp.Key;
                yield break;
            }

            // Without a pattern polygon there is nothing to test against, so no position is
            // reported at all. This is the reverse of the randomised case above.
            if (tp.PatternPolygon == null) yield break;

            Dictionary<int, Poly2dInfo> unitPoly = new Dictionary<int, Poly2dInfo>();
            Poly2dInfo rgnInfo = pr.GeoRegion.PolyInfo;

            List<Polygon2dObj> remained = new List<Polygon2dObj>();
            List<Polygon2dObj> newPolys = new List<Polygon2dObj>();

            // Negated corner, so adding it brings the pattern bounding box's bottom-left to the
            // origin. A corner at (-50,20) gives (50,-20).
            Vector2d vtBL = -(Vector2d)tp.PatternPolygon.BoundingRect.BottomLeft;

            foreach (var kvp in replacements)
            {
                // A replacement rejected by preValid is reported invalid without any geometric
                // test.
                if (preValid != null && !preValid(kvp))
                {
                    yield return kvp.Key;
                    continue;
                }
                TilePosition pos = kvp.Key;
                Poly2dInfo info;
                // Each tile unit polygon is moved into plan space only once. Its pattern's
                // bottom-left corner goes to the origin, then it is rotated by the layout
                // direction, then placed at the pattern position. Later positions of the same unit
                // reuse this result.
                if (!unitPoly.TryGetValue(pos.UnitIndex, out info))
                {
                    Polygon2dObj poly = tp.TileUnits[pos.UnitIndex].TileUnitPolygon;
                    poly.Offset(vtBL);
                    poly.Rotate(pr.LayoutDirection);
                    poly.Offset((Vector2d)pr.PatternPos);
                    info = poly.PolyInfo;
                    unitPoly[pos.UnitIndex] = info;
                }
                // Lattice offset of this tile from the pattern origin, turned into plan space by
                // the same layout angle as the unit polygon. With Vector1 (300,0), Vector2 (0,300)
                // and a position of (2,1), the offset is (600,300) before rotation.
                Vector2d vt = tp.Vector1 * pos.Position1 + tp.Vector2 * pos.Position2;
                vt.Rotate(pr.LayoutDirection);
                info.Offset(vt);

                remained.Clear();
                newPolys.Clear();
                GeoApiPoly.GetBoolean(rgnInfo, info, remained, newPolys,
                    true, true, false, false, true);
                // A replaced tile counts as valid only when the part of it inside the region has a
                // total area above 100. Edge slivers at or below that are reported invalid.
                if (!GeoApiPoly.IsTotalAreaGreater(newPolys, 100.0))
                    yield return pos; 

                // The unit polygon info is cached per unit index and shared by every position of
                // that unit, so the lattice offset must be taken off again before the next
                // position reuses it; otherwise offsets would build up from tile to tile.
                info.Offset(-vt);
                info = null;
            }
        }

        /// <summary>
        /// Get invalid tiles that replaced based on the info contained
        /// in the plan region.
        /// </summary>
        /// <param name="pr">the plan region</param>
        /// <param name="replacements">the replacements to be examined</param>
        /// <param name="preValid">the delegate to pre-valide replacements</param>
        /// <returns>the enumeration of invalid tiles</returns>
        public static IDictionary<TilePosition, object> GetInvalidReplacePoses(IPlanRegion pr,
            IEnumerable<KeyValuePair<TilePosition, TileSymRotationInd>> replacements,
            PreValidTileReplacement preValid = null)
        {
            Dictionary<TilePosition, object> dict = new Dictionary<TilePosition, object>();
            foreach (var pos in GetInvalidReplacePosesEnum(pr, replacements, preValid))
                dict[pos] = null;
            return dict;
        }

        /// <summary>
        /// Determines whether it is a valid replace position.
        /// </summary>
        /// <param name="pr">the plan region.</param>
        /// <param name="pos">the tile position.</param>
        /// <returns>true if is valid.</returns>
        public static bool IsValidReplacePos(IPlanRegion pr, TilePosition pos)
        {
            if (pr == null) return false;
            var list = new List<KeyValuePair<TilePosition, TileSymRotationInd>>();
            list.Add(new KeyValuePair<TilePosition, TileSymRotationInd>(pos, new TileSymRotationInd()));
            // The empty TileSymRotationInd only fills the pair. Under a randomised pattern every
            // position is reported invalid, so this returns false.
            var dict = GetInvalidReplacePoses(pr, list);
            return dict == null || !dict.ContainsKey(pos);
        }

        /// <summary>
        /// Notifies the assignments of a shape usage be dirty.
        /// </summary>
        /// <param name="shape">to shape to be notified.</param>
        /// <param name="prod">to product to be notified.</param>
        /// <param name="assignedDirty">
        /// true to be aware of assignment change, false to be aware of area change only.
        /// </param>
        public static void NotifyShapeUsageDirty(IShape shape, IProduct prod = null,
            bool assignedDirty = true)
        {
            if (shape == null) return;
            List<IAssignment> ags = new List<IAssignment>();
            // Deactivated shapes are included so their assignments are notified too.
            GetShapeAssignment(shape, ags, true/*include deactived*/, prod, null);
            foreach (var ag in ags)
                ag.NotifyUsageDirty(assignedDirty);
        }
        #endregion

        #region EstimateArea

        /// <summary>
        /// Gets the base peremeter of floor lines assigned by the specified assignment.
        /// </summary>
        /// <param name="ag">the assignment to be examined.</param>
        /// <returns>the base perimeter</returns>
        public static double GetBasePerimeter(IAssignment ag)
        {
            var pr = ag.AssignShape as IPlanRegion;
            if (pr == null) return 0;
            var floor = pr.Parent as IFepFloor;
            if (floor == null) return 0;
            
            double len = 0;
            // There are two ways to measure. With a self-covering size, floor lines are clipped to
            // this region through GetFloorBaseLine. Otherwise only the region's own plan lines on
            // walls of this floor count.
            if (floor.SelfCovingSize != null)
            {
                // method to get base perimeter for self covering wall
                foreach (IFloorLine fl in floor.FloorLines)
                {
                    // Floor lines marked MissingWall add nothing to the base perimeter in either
                    // mode.
                    if (fl.MissingWall) continue;
                    var baseLns = GetFloorBaseLine(fl, pr);
                    if (baseLns == null) continue;
                    foreach (var ln in baseLns)
                        len += ln.Length;
                }
            }
            else
            {
                foreach (var pl in pr.PlanLines)
                {
                    if (IsWallBasePlanline(pl, floor))
                        len += pl.GeoLine.Length;
                }
            }
            return len;
        }

        private static bool IsWallBasePlanline(IPlanLine pl, IFloor floor)
        {
            var fl = pl.SourceLine as IFepFloorLine;
            // Only plan lines taken from a floor line of this same floor, with a wall and no
            // MissingWall flag, count.
            if (fl != null && fl.Parent == floor
                && fl.Wall != null && !fl.MissingWall) return true;
            return false;
        }

        /// <summary>
        /// Detects whether any assignment on given wall at base layer, 
        /// not on top border lines of SIP.
        /// </summary>
        /// <param name="wall">the wall.</param>
        /// <returns>true or false.</returns>
        public static bool DetectNonBaseAssignment(IWall wall)
        {
            if (wall == null) return false;
            Dictionary<IWallLayerBorder, object> wbs = null;
            if (wall.WallBaseLayer != null)
            {
                wbs = new Dictionary<IWallLayerBorder, object>();
                foreach (var wb in wall.WallBaseLayer.TopBorderLines)
                    wbs[wb] = null;
            }
            bool b = Shape.TraverseShape(wall, (s) => 
                {
                    var ps = s as IPlanShape;
                    // Top border lines of the base layer are excluded. Any non-empty assignment
                    // elsewhere on the wall makes the result true.
                    if (ps == null || (wbs != null
                        && s is IWallLayerBorder && wbs.ContainsKey(s as IWallLayerBorder)))
                        return false;
                    foreach (var ag in ps.Assignments)
                    {
                        if (!ag.IsEmpty) return true;
                    }
                    return false;
                });
            return b;
        }
        #endregion

        #region PlanArea

        /// <summary>
        /// Gets relative position in a PlanArea
        /// </summary>
        /// <param name="pa">The PlanArea.</param>
        /// <param name="absPos">The source absolute position.</param>
        /// <returns>null when no Decks, else the relative position</returns>
        public static Point2d? GetRelativePos(IPlanArea pa, Point2d absPos)
        {
            if (pa == null) return null;
            var polys = pa.GetPlanDecks();
            if (polys.Count == 0) return null;
            var info = Poly2dInfo.GetPolyInfo(polys);
            return GeoApiPoly.GetRelativePos(info, absPos);
        }

        /// <summary>
        /// Gets absolute position in a PlanArea
        /// </summary>
        /// <param name="pa">The PlanArea.</param>
        /// <param name="relPos">The source relative position.</param>
        /// <returns>null when no Decks, else the absolute position</returns>
        public static Point2d? GetAbsolutePos(IPlanArea pa, Point2d relPos)
        {
            if (pa == null) return null;
            var polys = pa.GetPlanDecks();
            if (polys.Count == 0) return null;
            var info = Poly2dInfo.GetPolyInfo(polys);
            return GeoApiPoly.GetAbsolutePos(info, relPos);
        }

        /// <summary>
        /// Updates plan counters before entering editing UI
        /// </summary>
        /// <param name="pa">the PlanArea object.</param>
        public static void UpdatePlanCounts(IPlanArea pa)
        {
            if (pa == null || Shape.IsEverInModel(pa)) return;
            var counts = pa.PlanCounts;
            if (counts == null) return;
            // Walks backwards so RemoveAt does not shift entries still to be visited.
            for (int i = counts.Count - 1; i >= 0; i--)
            {
                IPlanCount pc = counts[i];
                pc.UpdateAbsolutePos();
                if (!pc.IsValid) counts.RemoveAt(i);
            }
        }

        #region Copy

        /// <summary>
        /// Copies the the plan area and add to the data model pool.
        /// </summary>
        /// <param name="src">the source plan area</param>
        /// <param name="dest">the destination plan area</param>
        /// <param name="vt">an optional vector to move the copy.</param>
        /// <returns>whether succeed</returns>
        public static bool CopyPlanCounts(IPlanArea src, IPlanArea dest, Vector2d? vt = null)
        {
            if (src == null || dest == null || src == dest) return false;
            // dest loses its counts even when src has none to copy.
            dest.PlanCounts.Clear();
            var formatter = Xmlable.XmlableFactory.CreateXmlFormatter();
            bool success = false;
            foreach (IPlanCount pcSrc in src.PlanCounts)
            {
                var pcDest = formatter.Clone(pcSrc) as IPlanCount;
                if (pcDest != null)
                {
                    if (vt != null) pcDest.Position += vt.Value;
                    // Validity is read only after the copy is added to dest, and an invalid copy
                    // is taken out again. Success needs at least one valid copy.
                    dest.PlanCounts.Add(pcDest);
                    if (!pcDest.IsValid)
                        dest.PlanCounts.Remove(pcDest);
                    else success = true;
                }
            }
            return success;
        }

        #endregion

        /// <summary>
        /// Adds the specified plan region into the plan area, placing it
        /// before the lowest plan region it overlaps.
        /// </summary>
        /// <param name="pa">the PlanArea that to add new plan region.</param>
        /// <param name="pr">the new plan region added.</param>
        /// <returns>true if the plan region was added</returns>
        public static bool AddPlanRegion(IPlanArea pa, IPlanRegion pr)
        {
            if (pa == null || pr == null) return false;
            // 1-based insert position. The default of Count + 1 appends after every existing
            // region.
            int index = pa.PlanRegions.Count + 1;
            // index 1-based
            Poly2dInfo info1 = pr.GeoRegion.PolyInfo;
            // The walk runs from the last region down, and each overlap overwrites index, so the
            // lowest overlapping region wins. With four regions where the new one overlaps regions
            // 1 and 3, index ends at 2 and the region goes in at list position 1, ahead of both.
            for (int i = pa.PlanRegions.Count - 1; i >= 0; --i)
            {
                Poly2dInfo info0 = pa.PlanRegions[i].GeoRegion.PolyInfo;
                if (GeoApiPoly.IsOverlapping(info0, info1))
                {
                    index = i + 1; // again, 1 based
                }
            }
            pa.PlanRegions.Insert(index - 1, pr);
            PlanAreaUpdater.UpdateActivePlanLines(pr);
            return true;
        }

        /// <summary>
        /// Divides the PlanRegion(s) of a PlanArea based on a division polygon.
        /// </summary>
        /// <param name="pa">the PlanArea to be divided.</param>
        /// <param name="poly">the division polygon.</param>
        /// <returns>True if something changed.</returns>
        public static bool DividePlanRegions(IPlanArea pa, Polygon2d poly)
        {
            if (pa == null || poly == null) return false;
            Poly2dInfo divInfo = poly.PolyInfo;

            List<Polygon2dObj> remained = new List<Polygon2dObj>();
            List<Polygon2dObj> newPolys = new List<Polygon2dObj>();
            // Whole-area test first. If the division polygon yields no pieces against the plan
            // area, the method returns before touching any region.
            GeoApiPoly.GetBoolean(pa.GeoRegion.PolyInfo, divInfo, remained, newPolys,
                false, // bound-clip
                true, false, false, true);
            if (newPolys.Count == 0) return false; // no intermediate result, means no actual change

            Dictionary<IPlanRegion, List<Polygon2dObj>> diffs =
                new Dictionary<IPlanRegion, List<Polygon2dObj>>();
            
            foreach (var pr in pa.PlanRegions)
            {
                Poly2dInfo area = pr.GeoRegion.PolyInfo;
                // a trick to brake line at intersection point
                using (ObjDataStore.StoreAndClearListData<Line2dObj>(area.PolyLines, true))
                {
                    remained.Clear();
                    newPolys.Clear();

                    List<Polygon2dObj> newList = new List<Polygon2dObj>();
                    bool firstRemained;
                    
                    GeoApiPoly.GetBoolean(out firstRemained, area, divInfo, remained, newList, true, true, true, false, true);
                    if (newList.Count == 0) continue; // this pr of same color is not within the div polygon

                    GeoApiPoly.GetBoolean(area, divInfo, remained, newPolys,
                        false, // bound-clip
                        true, true, false, true);
                    if (newPolys.Count == 0) continue;
                    // When firstRemained is set, the division pieces are appended after the pieces
                    // from the first boolean. Otherwise each one is inserted at the front, so they
                    // lead the list in reverse order of newPolys.
                    if (firstRemained)
                        newList.AddRange(newPolys);
                    else
                    {
                        foreach (var divPoly in newPolys)
                            newList.Insert(0, divPoly);
                    }
                    // Only regions that were actually cut are recorded; the replacement loop below
                    // leaves every other region in place.
                    diffs[pr] = newList;
                }
            }

            // replace the plan region containing the div polygons with the diff polygons
            for (int index = 0; index < pa.PlanRegions.Count; ++index)
            {
                var pr = pa.PlanRegions[index];
                List<Polygon2dObj> newPolys1;
                if (!diffs.TryGetValue(pr, out newPolys1))
                    continue; // not affected region, the common case
                // Remove the source region and step index back, so each ++index below puts the
                // pieces in its place, in order. A region at 2 split into three pieces ends up at
                // 2, 3 and 4, and the loop resumes at 5. The new regions are not keys in diffs, so
                // they would be skipped anyway.
                pa.PlanRegions.RemoveAt(index--);

                foreach (var poly1 in newPolys1)
                {
                    var newPr = FepShapeFactory.Instance.CreatePlanRegion(poly1, true/*init plan lines*/);
                    // Each piece inherits the assignment profile of the region it was cut from.
                    newPr.CopyAssignProfile(pr);
                    pa.PlanRegions.Insert(++index, newPr);

                    bool allPlanLineOk = true; // all plan lines are part of the source line
                    foreach (var npl in newPr.PlanLines)
                    {
                        // Each new plan line's geometry carries, in Data, the plan line it came
                        // from. Its flags and linear products are copied from that line, and Data
                        // is cleared so the new region keeps no link to the old plan line. Lines
                        // with no source keep their defaults.
                        var spl = npl.GeoLine.Data as IPlanLine;
                        npl.GeoLine.Data = null;
                        if (spl == null) continue;
                        npl.IsActive = spl.IsActive;
                        npl.IsAssignable = spl.IsAssignable;
                        if (npl.IsAssignable) npl.LinearAssignment.CopyProductsFrom(spl.LinearAssignment);
                    }
                    foreach (var npl in newPr.PlanLines)
                    {
                        if (!npl.IsActive)
                        {
                            allPlanLineOk = false;
                            break;
                        }
                    }
                    // Active plan lines are refreshed only when every plan line of the new region
                    // is active; a single inactive line leaves the region as created.
                    if (allPlanLineOk) PlanAreaUpdater.UpdateActivePlanLines(newPr);
                }
            }
            pa.UpdatePlanRegions();
            return true;
        }
        #endregion

        #region Floor

        /// <summary>
        /// Gets base perimeter for plan regions on specified floor.
        /// </summary>
        /// <param name="floor">the floor object.</param>
        /// <returns>the value of the base perimeter, zero when floor is null.</returns>
        public static double GetBasePerimeter(IFepFloor floor)
        {
            if (floor == null) return 0;
            double len = 0;
            foreach (var pr in floor.PlanRegions)
            {
                // Only each region's area assignment is measured.
                len += GetBasePerimeter(pr.AreaAssignment);
            }
            return len;
        }

        /// <summary>
        /// Gets the absolute base line from SourceLine of a plan region on base floor.
        /// </summary>
        /// <param name="fl">the source line, either from PlanLine or Floor.</param>
        /// <param name="pr">the PlanRegion object.</param>
        /// <returns>the absolute line.</returns>
        public static List<Line2dObj> GetFloorBaseLine(IFloorLine fl, IPlanRegion pr)
        {
            if (fl == null || pr == null) return null;
            var floor = fl.Parent as IFepFloor;
            if (floor == null) return null;

            // Result is a possibly empty list in self-covering mode. Otherwise it is null when no
            // plan line matches, so callers must handle both.
            List<Line2dObj> lns = null;
            if (floor.SelfCovingSize != null)
            {
                lns = new List<Line2dObj>();
                List<Polygon2dObj> doors = null;
                foreach (var wu in fl.OwnWallUnits)
                    AddWallUnitThickPolygon(wu, false, ref doors);
                foreach (var wu in fl.DockWallUnits)
                    AddWallUnitThickPolygon(wu, true, ref doors);

                doors = GeoApiPoly.MergePolygons(doors, false, false, true);

                Poly2dInfo floorInfo = pr.GeoRegion.PolyInfo;
                if (doors != null && doors.Count > 0)
                {
                    var remainedDoors = new List<Polygon2dObj>();
                    var retainedDoors = new List<Polygon2dObj>();
                    var doorInfo = Poly2dInfo.GetPolyInfo(doors);
                    GeoApiPoly.GetBoolean(floorInfo, doorInfo, remainedDoors, retainedDoors,
                        false, // bound-clip
                        true, true, false/*no holes*/, true);
                    // When the boolean against the merged wall unit strips retains any pieces,
                    // line routes are taken against those pieces instead of the whole region.
                    if (retainedDoors.Count > 0)
                        floorInfo = Poly2dInfo.GetPolyInfo(retainedDoors);
                }
                GeoApiPoly.GetLineRoutes(fl.GeoLine, floorInfo, true, lns);
            }
            else
            {
                // find the corresponding line
                foreach (var planLine in pr.PlanLines)
                {
                    // Without a self-covering size, the plan lines whose source is this floor line
                    // are returned as they are.
                    if (planLine.SourceLine == fl)
                    {
                        if (lns == null) lns = new List<Line2dObj>();
                        lns.Add(planLine.GeoLine);
                    }
                }
            }
            return lns;
        }

        private static void AddWallUnitThickPolygon(IWallUnit wu, bool dock, 
            ref List<Polygon2dObj> doors)
        {
            IWindow window = wu as IWindow;
            // Windows raised above the floor do not cut the base line; windows at floor level are
            // handled like doors.
            if (window != null && GeoMath.AreGeoGreater(window.Altitude, 0))
                return;

            var poly = GetThickPolygon(GetBaseLine(wu, dock), 1);
            if (poly == null) return;
            if (doors == null) doors = new List<Polygon2dObj>();
            doors.Add(poly);
        }

        private static Line2dObj GetBaseLine(IWallUnit wu, bool dock)
        {
            Line2dObj lnRoute = dock ? wu.DockLine.GeoLine : wu.FloorLine.GeoLine;
            double lenRoute = lnRoute.Length;
            var intv = dock ? wu.IntervalOnDockLine : wu.IntervalOnFloorLine;

            var start1 = GeoApiLine.GetPointOnPosition(lnRoute, lenRoute - intv.Max);
            var end1 = GeoApiLine.GetPointOnPosition(lnRoute, lenRoute - intv.Min);
            return GeoApiLine.GetSubLine(lnRoute, start1, end1);
        }

        private static Polygon2d GetThickPolygon(Line2dObj ln, double thick)
        {
            // Zero thickness gives no polygon; a negative thickness is treated as its absolute
            // value.
            if (ln == null || GeoMath.AreGeoEqual(thick, 0)) return null;
            thick = Math.Abs(thick);

            // Offsets of half the thickness to each side. The thickness of 1 used by callers gives
            // a strip 0.5 on either side of the base line.
            Line2dObj lnR = GeoApiLine.GetOffsetOnRight(ln, thick / 2);
            if (lnR == null) return null;

            Line2dObj lnL = GeoApiLine.GetOffsetOnRight(ln, -thick / 2);
            if (lnL == null) return null;
            // The left offset is reversed so the four edges run right, across, left, across and
            // close into one loop.
            lnL.ReverseDirection();

            List<Line2dObj> lns = new List<Line2dObj>();
            lns.Add(lnR);
            lns.Add(new Line2d(lnR.To, lnL.From));
            lns.Add(lnL);
            lns.Add(new Line2d(lnL.To, lnR.From));

            Polygon2d poly = new Polygon2d();
            poly.CreateDirect(lns);
            poly.MakeAntiClockwise();
            return poly;

        }

        #endregion

        #region PlanRegion

        /// <summary>
        /// Set layout direction with validation.
        /// </summary>
        /// <param name="pr">the plan region.</param>
        /// <param name="tarAng">the target templet layout direction.</param>
        public static void SetLayoutDir(IPlanRegion pr, Angle tarAng)
        {
            if (pr == null || !tarAng.IsValid) return;

            var tp = pr.SurfaceProduct as ITilePattern;
            // Fixed tile patterns take the RightAngle form of the target; random planks and other
            // surfaces keep the angle as given.
            if (tp != null && !tp.IsRandomPlank)
                pr.LayoutDirection = tarAng.RightAngle;
            else
                pr.LayoutDirection = tarAng;
        }

        /// <summary>
        /// Gets the current first cut option for the specific plan region.
        /// </summary>
        /// <param name="pr">the plan region.</param>
        /// <returns>the first cut option, null when the surface is not a patterned roll.</returns>
        public static FirstCutOption? GetFirstCutOption(IPlanRegion pr)
        {
            var prod = pr?.SurfaceProduct as IRollProduct;
            if (prod == null || !prod.HasPattern) return null;
            var m = pr?.Model as IFepModel;
            var ea = m?.GetEstimateArea(pr as IShape);
            var er = ea?.GetEstimateResult(prod, false, false) as IRollEstimateResult;
            // Before any estimate result exists, the option comes from the layout settings for the
            // product, and it may still be null.
            if (er == null)
                return Settings?.GetLayoutSetting(prod)?.FirstCutOption;
            return er.LayoutOptions.FirstCutOption;
        }

        /// <summary>
        /// Set the pattern pos of a pattern region to surface center.
        /// </summary>
        /// <param name="pr">the plan region.</param>
        /// <param name="byTile">whether to adjust by one tile.</param>
        public static void SetPatternPosCenter(IPlanRegion pr, bool byTile)
        {
            var vt = pr.GeoRegion.BoundingRect.Center;
            var tp = pr.SurfaceProduct as ITilePattern;
            if (byTile && tp != null && tp.PatternPolygon != null)
            {
                Poly2dInfo info = tp.PatternPolygon.PolyInfo;
                Angle a = pr.LayoutDirection;
                // Shifts the centre by the vector from the pattern's centroid to its bounding-box
                // corner, turned by the layout direction. A pattern with bottom-left (0,0) and
                // centroid (150,100) moves the position by (-150,-100) before rotation.
                Vector2d vt1 = info.BoundingRect.BottomLeft - info.Centroid;
                vt1.Rotate(a);
                vt += vt1;
            }
            pr.SetPatternPos(vt, true);
        }

        /// <summary>
        /// Replaces the random tile pattern of a plan region with a fixed one
        /// that keeps the current random tiles as replacements.
        /// </summary>
        /// <param name="pr">the plan region.</param>
        /// <returns>true if something changed.</returns>
        public static bool FinalizeRandomPattern(IPlanRegion pr)
        {
            if (pr == null) return false;
            var tp = pr.SurfaceProduct as ITilePattern;
            if (tp == null || !tp.HasRandomizer) return false;
            var model = pr.Model as IFepModel;
            if (model == null) return false;

            var tmp = tp.Clone() as ITilePattern;
            tmp.ClearRandomizer();
            var newTp = tmp;
            foreach (ITilePattern e in model.TilePatterns)
            {
                // The clone takes each candidate's FepID before comparing, so a differing ID is
                // never what keeps it from matching an existing pattern.
                tmp.FepID = e.FepID;
                if (tmp.IsSameWith(e, ProdCompareType.Model))
                {
                    newTp = e;
                    break;
                }
            }
            // When no existing pattern matched, the clone becomes a new product with a unique ID
            // built from the old one. An old ID of "T1" starts from "T1(F)".
            bool newTpIsNew = newTp == tmp;
            if (newTpIsNew)
                newTp.FepID = model.GetUniqueId(tp.FepID + "(F)");

            var ag = pr.AreaAssignment;
            // The random tiles are read from the assignment before Assign puts in the fixed
            // pattern, then added back as replacements.
            var tileRep = TilePatternEstimate.GetRandomTileAsRep(ag);
            ag.Assign(newTp, false);
            ag.AddTileReplacement(tileRep);

            // Project products are refreshed only for a new pattern; a matched one already comes
            // from model.TilePatterns.
            if (newTpIsNew)
            {
                model.ReplaceWithProjectProducts(pr);
                model.UpdateProjectProducts();
            }
            return true;
        }

        /// <summary>
        /// Finalizes the specified random tile pattern instead of deleting it by free.
        /// </summary>
        /// <param name="model">the model.</param>
        /// <param name="tp">the random pattern to be cleared.</param>
        /// <returns>true if something changed.</returns>
        public static bool FinalizeRandomPattern(IFepModel model, ITilePattern tp)
        {
            if (model == null || tp == null || !tp.HasRandomizer) return false;
            bool modified = false;
            Shape.TraverseShape(model, (s) =>
            {
                var pr = s as IPlanRegion;
                if (pr == null) return false;
                if (pr.SurfaceProduct == tp)
                    if (FinalizeRandomPattern(pr)) modified = true;
                return false;
            }, (s) => s.Parent is IPlanRegion);

            return modified;
        }
        #endregion

        #region EstimateArea

        /// <summary>
        /// Gets the decks of an area region by removing overlapping part
        /// with elevation floors.
        /// </summary>
        /// <param name="area">the area as whole.</param>
        /// <param name="eles">elevations that can overlap the area.</param>
        /// <returns>the list of divided sub-areas</returns>
        public static IList<Polygon2dObj> GetPlanDecks(
            Polygon2dObj area, IList<IElevation> eles)
        {
            List<Poly2dInfo> elePolys = null;
            if (eles != null && eles.Count > 0)
            {
                foreach (var ele in eles)
                {
                    if (elePolys == null)
                        elePolys = new List<Poly2dInfo>();
                    // Every elevation must be an IPrism, or the cast throws. Its floor region is
                    // what gets cut out of the area.
                    elePolys.Add(((IPrism)ele).Floor.GeoRegion.PolyInfo);
                }
            }

            List<Polygon2dObj> list = new List<Polygon2dObj>();
            if (elePolys == null || elePolys.Count == 0)
            {
                list.Add(area);
            }
            else
            {
                var info = Poly2dInfo.GetPolyInfo(elePolys);
                var retained = new List<Polygon2dObj>();
                var remained = new List<Polygon2dObj>();
                using (ObjDataStore.StoreAndClearListData<Line2dObj>(info.PolyLines, true))
                {
                    // Elevation floors are merged without holes first, so overlapping elevations
                    // are removed only once.
                    var info1 = GeoApiPoly.MergePoly2dInfos(elePolys, true /*no holes*/, false, true);
                    GeoApiPoly.GetBoolean(area.PolyInfo, info1,
                        retained, remained, false, true, true, false, true);
                }
                // Both output lists of the boolean are kept, retained pieces first.
                list.AddRange(retained);
                list.AddRange(remained);
            }

            // splits self-touching/intersecting polygons
            var polys = new List<Polygon2dObj>();
            var subPolys = new List<Polygon2dObj>();
            foreach (var poly in list)
            {
                subPolys.Clear();
                // Pieces that touch or cross themselves are split into simple polygons; others
                // pass through unchanged.
                bool divided = GeoApiPoly.DivideSelfIntersection(poly.PolyInfo,
                    subPolys, true, true, true, false);
                if (divided)
                    polys.AddRange(subPolys);
                else
                    polys.Add(poly);
            }
            return polys;
        }

        #endregion

        #region Copy/Rough sketching

        /// <summary>
        /// Copies the the plan region and add to the data model pool.
        /// </summary>
        /// <param name="src">the source plan area</param>
        /// <param name="tar">the destination plan area</param>
        /// <param name="vt">an optional vector to move the copy.</param>
        /// <param name="update">whether update floor surfaces</param>
        /// <returns>whether succeed</returns>
        public static bool CopyPlanRegions(IPlanArea src, IPlanArea tar, Vector2d? vt,
            bool update = false)
        {
            if (src == null || tar == null || src == tar) return false;
            var formatter = Xmlable.XmlableFactory.CreateXmlFormatter();
            // Target regions are cleared first, and each clone must come back as an IPlanRegion.
            tar.PlanRegions.Clear();
            foreach (var s in src.PlanRegions)
            {
                var pr = formatter.Clone(s) as IPlanRegion;
                if (vt != null) pr.GeoRegion.Offset(vt.Value);
                tar.PlanRegions.Add(pr);
            }
            if (update)
            {
                // Targets that support IDelayUpdate refresh through Update(true) instead of
                // UpdatePlanRegions.
                var delay = tar as IDelayUpdate;
                if (delay != null) delay.Update(true);
                else tar.UpdatePlanRegions();
            }
            return true;
        }
        #endregion

        #region Phase

        /// <summary>
        /// Set the phase for a shape.
        /// </summary>
        /// <param name="ts">the top-level shape.</param>
        /// <param name="phase">the phase string.</param>
        public static void SetPhase(ITopLevelShape ts, string phase)
        {
            // A null phase is stored as the empty string, so null and empty compare equal and the
            // early return applies.
            if (phase == null) phase = String.Empty;
            if (ts == null || !ts.IsPhaseable || ts.Phase == phase) return;
            var model = ts.Model as IFepModel;
            if (model == null) return;

            NotifyShapeUsageDirty(ts); // 1st, notify product/assignment present to queue for current result

            var estPhase = model.GetPhase(phase, false);
            // A phase name the model does not yet know is added before the shape moves into it.
            if (estPhase == null) model.AddPhase(phase);
            ts.Phase = phase;

            NotifyShapeUsageDirty(ts); // 2nd, there might be new product/assignment added

            model.UpdateProjectProducts();
        }

        /// <summary>
        /// Adds up common one-to-one phase estimate results between collections with 
        /// the same product and tile replacers.
        /// </summary>
        /// <param name="model">the Model being estimated </param>
        /// <param name="eas">the estimate area collection.</param>
        /// <param name="nullIfLessThanTwo">true to return null
        /// when lass than two phase projects.</param>
        /// <returns>an estimate project that collects one-to-one phase
        /// common usage.</returns>
        public static IEstimateArea AddUpEstimateResults(IFepModel model,
            IEnumerable<IEstimateArea> eas, bool nullIfLessThanTwo)
        {
            if (nullIfLessThanTwo)
            {
                // Counting uses a separate enumerator, so eas is enumerated twice when
                // nullIfLessThanTwo is set and must be re-enumerable.
                var ee = eas.GetEnumerator();
                if (!ee.MoveNext() || !ee.MoveNext()) return null;
            }
            var ea = new EstimateArea(model, model);
            foreach (var one in eas)
            {
                foreach (IEstimateResult er in one.EstimateResults)
                {
                    // Results are merged per product into one entry, and er0 is used without a
                    // null check. The combined Usage is the sum of each source's BoxedUsage.
                    var er0 = ea.GetEstimateResult(er.Product, true, false);
                    er0.OriginalQuantity += er.OriginalQuantity;
                    er0.Usage += er.BoxedUsage;
                    er0.BasePerimeter += er.BasePerimeter;
                    er0.SeamLength += er.SeamLength;
                    er0.GroutVolume += er.GroutVolume;
                }
            }
            return ea;
        }

        /// <summary>
        /// Gets the estimate result to be viewed a in data model.
        /// </summary>
        /// <param name="model">the data model.</param>
        /// <param name="filterOut">the optional filter delegate.</param>
        /// <returns>the filtered value, sorted.</returns>
        public static IList<IEstimateResult> GetViewEstimateResults(IFepModel model,
            IsFilterOut filterOut = null)
        {
            var list = new List<IEstimateResult>();
            if (model == null) return list;
            foreach (var ea in model.EstimateAreas)
            {
                foreach (var er in ea.EstimateResults)
                {
                    if (er.Product is IProductCombo) continue;
                    if (filterOut != null && filterOut(er)) continue;
                    list.Add(er);
                }
            }
            list.Sort((l, r) => model.Compare(l.Product, r.Product));
            return list;
        }

        /// <summary>
        /// Gets the estimate result to be viewed a in data model.
        /// </summary>
        /// <param name="ea">the estimate area.</param>
        /// <param name="filterOut">the optional filter delegate.</param>
        /// <returns>the filtered value, sorted.</returns>
        public static IList<IEstimateResult> GetViewEstimateResults(IEstimateArea ea,
            IsFilterOut filterOut = null)
        {
            var list = new List<IEstimateResult>();
            if (ea == null) return list;
            foreach (var er in ea.EstimateResults)
            {
                if (er.Product is IProductCombo) continue;
                if (filterOut != null && filterOut(er)) continue;
                list.Add(er);
            }
            list.Sort((l, r) => ea.Model.Compare(l.Product, r.Product));
            return list;
        }
        #endregion

        #region Product

        internal class AreaEraserProductImpl : AreaProduct
        {
            public AreaEraserProductImpl() : base(ProductDatabase.GetSystemTypeExt(ProductType.AreaSurface))
            {
                DisplayColor = 0xFFFF0000;
            }

            public override string Caption { get { return FepShape.AreaEraserProductCaption; } }
        }

        internal class LinearEraserProductImpl : LinearProduct
        {
            public LinearEraserProductImpl()
                : base(ProductDatabase.GetSystemTypeExt(ProductType.LinearRegular))
            {
                DisplayColor = 0xFF008000;
            }

            public override string Caption { get { return FepShape.LinearEraserProductCaption; } }
        }

        internal class CountEraserProductImpl : CountProduct
        {
            public CountEraserProductImpl() : base(ProductDatabase.GetSystemTypeExt(ProductType.Count))
            {
                DisplayColor = 0xFF0000FF;
            }

            public override string Caption { get { return FepShape.CountEraserProductCaption; } }
        }

        internal class ShapeEraserProductImpl : GeneralProduct
        {
            public ShapeEraserProductImpl()
            {
                _typeExt = new ProductTypeExt(ProductType.None);
                DisplayColor = 0xFF00FFFF;
            }

            public override string Caption { get { return FepShape.ShapeEraserProductCaption; } }
        }

        private static readonly object _productInit = new object();
        private static IAreaProduct _areaEraser = null;
        private static ILinearProduct _linearEraser = null;
        private static ICountProduct _countEraser = null;
        private static IGeneralProduct _shapeEraser = null;

        public static IAreaProduct AreaEraserProduct
        {
            get
            {
                // The lock ensures each eraser product is created once and the same instance is
                // always returned. IsEraserProduct relies on that identity.
                lock (_productInit)
                {
                    if (_areaEraser != null) return _areaEraser;
                    _areaEraser = new AreaEraserProductImpl();
                    return _areaEraser;
                }
            }
        }

        public static string AreaEraserProductCaption { get; set; }

        public static ILinearProduct LinearEraserProduct
        {
            get
            {
                lock (_productInit)
                {
                    if (_linearEraser != null) return _linearEraser;
                    _linearEraser = new LinearEraserProductImpl();
                    return _linearEraser;
                }
            }
        }

        public static string LinearEraserProductCaption { get; set; }

        public static ICountProduct CountEraserProduct
        {
            get
            {
                lock (_productInit)
                {
                    if (_countEraser != null) return _countEraser;
                    _countEraser = new CountEraserProductImpl();
                    return _countEraser;
                }
            }
        }

        public static string CountEraserProductCaption { get; set; }

        public static IGeneralProduct ShapeEraserProduct
        {
            get
            {
                lock (_productInit)
                {
                    if (_shapeEraser != null) return _shapeEraser;
                    _shapeEraser = new ShapeEraserProductImpl();
                    return _shapeEraser;
                }
            }
        }

        public static string ShapeEraserProductCaption { get; set; }

        public static bool IsEraserProduct(IProduct prod)
        {
            if (prod == null) return false;
            // Reference comparison. Calling this creates all four eraser products if they do not
            // exist yet.
            return prod == AreaEraserProduct || prod == LinearEraserProduct 
                || prod == CountEraserProduct || prod == ShapeEraserProduct;
        }

        class InnerEraserProductCollection : IProductCollection, IComparer<IProduct>
        {
            private IList<IProduct> _prods;
            private IList<string> _pathes;

            public InnerEraserProductCollection()
            {
                var prods = new List<IProduct>();
                prods.Add(AreaEraserProduct);
                prods.Add(LinearEraserProduct);
                prods.Add(CountEraserProduct);
                prods.Add(ShapeEraserProduct);
                // A fixed, read-only list of the four erasers; the collection methods below refuse
                // changes and report nothing.
                _prods = prods.AsReadOnly();
                _pathes = new List<string>().AsReadOnly();
            }

            public bool AddProduct(IProduct prod)
            {
                return false;
            }

            public string GetUniqueId(string newId)
            {
                return string.Empty;
            }

            public IList<IProduct> Products
            {
                get { return _prods; }
            }

            public bool RemoveProduct(IProduct prod, bool removeAsAddon)
            {
                return false;
            }

            public IProduct GetProduct(string fepId)
            {
                return null;
            }

            public bool IsProductInCollection(IProduct prod)
            {
                return false;
            }

            public void SortProducts()
            {
            }

            public IList<string> PredefinedPaths
            {
                get { return _pathes; }
            }

            public bool AddPredefinedPath(string path)
            {
                return false;
            }

            public bool RemovePredefinedPath(string path)
            {
                return false;
            }

            public void RenamePath(string oldPath, string newPathValue)
            {
            }

            public event EventHandler ProductCollectionChanged;

            public IDisposable DeferCollectionChanged()
            {
                return null;
            }

            public void OnProductCollectionChanged()
            {
            }

            public event EventHandler<Production.ProductChangedEventArgs> ProductChanged;

            public void OnProductChanged(IProduct prod)
            {
            }

            public bool IsInUse(IProduct prod)
            {
                return false;
            }

            public bool IsSubProduct(IProduct prod)
            {
                return false;
            }

            public bool IsChildAddon(IProduct prod)
            {
                return false;
            }

            public IList<IProduct> GetParentProducts(IProduct prod)
            {
                return new List<IProduct>();
            }

            public IList<IProduct> GetAddonParents(IProduct addon)
            {
                return new List<IProduct>();
            }

            public bool CanModify(IProduct prod, IProduct newValue)
            {
                return false;
            }

            public bool ModifyProduct(IProduct product, IProduct newValue)
            {
                return false;
            }

            public int GetOrder(string path)
            {
                return 0;
            }

            public void SetOrder(string path, int order)
            {
            }

            public bool RemoveOrder(string path)
            {
                return false;
            }

            public void ResetOrder()
            {
            }

            /// <summary>
            /// Every pair compares equal.
            /// </summary>
            public int Compare(IProduct lhs, IProduct rhs)
            {
                return 0;
            }
        }

        private static IProductCollection _eraserProducts;

        public static IProductCollection EraserProductCollection
        {
            get
            {
                if (_eraserProducts == null) _eraserProducts = new InnerEraserProductCollection();
                return _eraserProducts;
            }
        }
        #endregion

        /// <summary>
        /// Replaces the assignment product
        /// </summary>
        /// <param name="shape">the shape to search for assignment</param>
        /// <param name="oldProd">the product to be replaced</param>
        /// <param name="newProd">the product to replace the other</param>
        /// <returns>whether something changed.</returns>
        public static bool ReplaceAssignmentProduct(IShape shape, IProduct oldProd, IProduct newProd)
        {
            // The same product on both sides, including two nulls, counts as success without
            // touching any assignment.
            if (oldProd == newProd) return true;
            if (oldProd == null || shape == null) return false;

            var ags = new List<IAssignment>();
            GetShapeDirectAssignment(shape, ags, oldProd, null);
            for (int i = 0; i < ags.Count; ++i)
            {
                var ag = ags[i];

                var tileRep = oldProd as ITileProduct;
                var newTile = newProd as ITileProduct;
                // A non-plank tile in oldProd is handled as a tile replacer. It is moved to
                // newProd when that tile can replace it, and removed otherwise.
                if (tileRep != null && !(tileRep is IPlankProduct))
                {
                    if (newTile == null || !newTile.CanReplace(tileRep))
                        ag.RemoveTileReplacer(tileRep);
                    else
                        ag.ReplaceTileReplacer(tileRep, newTile);
                }
                else
                {
                    // The new product is assigned before the old one is removed; a null newProd
                    // just removes the old one.
                    if (newProd != null) ag.Assign(newProd, true);
                    ag.RemoveProduct(oldProd);
                }
                // An extended plan count left with an empty assignment is removed from its plan
                // area or, failing that, from its layer's plan counts.
                if (ag.IsEmpty && ag.AssignShape.ShapeType == ShapeType.Extended
                    && ag.AssignShape is IPlanCount)
                {
                    // remove the plan count that has become empty
                    var pc = ag.AssignShape as IPlanCount;
                    var pa = pc.Parent as IPlanArea;

                    // the plan count on top level object
                    if (pa != null && pc != null)
                    {
                        pa.PlanCounts.Remove(pc);
                    }
                    else
                    {
                        var tpc = ag.AssignShape as ITopPlanCount;
                        // the plan count may be on layer strips
                        var layer = pc.Parent as IFepLayer;
                        if (tpc != null && layer != null)
                            layer.PlanCounts.Remove(tpc);
                    }
                }
            }
            // True when any assignment directly held oldProd.
            return ags.Count != 0;
        }

        /// <summary>
        /// Removes the tile replacer.
        /// </summary>
        /// <param name="shape">the shape.</param>
        /// <param name="tileReplacer">the tile replacer.</param>
        /// <returns>true is something changed</returns>
        public static bool RemoveTileReplacer(IShape shape, ITileProduct tileReplacer)
        {
            if (tileReplacer == null) return false;
            var ags = new List<IAssignment>();
            // A null shape adds nothing here, so false is returned.
            GetShapeDirectAssignment(shape, ags, tileReplacer, null);
            for (int i = 0; i < ags.Count; ++i)
            {
                var ag = ags[i];
                ag.RemoveTileReplacer(tileReplacer);
            }
            return ags.Count != 0;
        }

        /// <summary>
        /// Gets all tiles collected by all models in project.
        /// </summary>
        /// <param name="pdb">the source product database.</param>
        /// <param name="model">the source model.</param>
        /// <param name="isPlank">the source type .</param>
        public static IDictionary<ITileProduct, object> GetAllTiles(
            IProductDatabase pdb, IFepModel model, bool isPlank)
        {
            var dic = new Dictionary<ITileProduct, object>();
            if (model != null)
            {
                foreach (var prod in model.Products)
                {
                    var tile = prod as ITileProduct;
                    if (tile == null) continue;
                    // isPlank true picks plank tiles only; false picks every other tile.
                    if (isPlank != (tile is IPlankProduct)) continue;
                    dic[tile] = null;
                }
            }
            if (pdb != null)
            {
                foreach (var tile_ in pdb.Products)
                {
                    var tile = tile_ as ITileProduct;
                    if (tile == null) continue;
                    if (isPlank != (tile is IPlankProduct)) continue;
                    // Database tiles are skipped when the model already has a product with the
                    // same FepID, so the model's copy wins.
                    if (model != null && model.GetProduct(tile.FepID) != null) continue;
                    dic[tile] = null;
                }
            }
            return dic;
        }



    }
}
