/*
 * Holds an in-memory product catalog with XML load and save. Products are kept in FepID order so
 * that lookups and inserts can use binary search. Predefined folder paths are kept sorted
 * case-insensitively, and each normalized folder can carry an order number. Methods that change
 * the catalog raise ProductCollectionChanged; inside a DeferCollectionChanged block they only
 * record that a change happened. Addons are reconciled so that they point at the database's own
 * stored instances, and missing ones are added. The static part builds one type extension per
 * ProductType value, localizes enum names and fixes a list of tile colors.
 */
using System;
using System.IO;
using System.Xml;

using System.Collections.Generic;

using Gartatec.Xmlable;
using Gartatec.GeometryLib;

namespace Gartatec.Production
{
    /// <summary>
    /// Stored in a .pdb file.
    /// It contains extended product types list and a list of products in the collection 
    /// Can be saved as readable xml or compressed zip archive.
    /// </summary>
    [Xmlable("ProductDatabase", IsUnique = true)]
    public class ProductDatabase : IProductDatabase, IComparer<IProduct>
    {
        /// <summary>
        /// System product type extensios, same name to product types.
        /// This list of ProductTypeExt is readonly, any change will not commit to this list.
        /// There can be new implemented types introduced in new software release which are not 
        /// contained in previous .pdb files. If there are no Products of a implemented type then it
        /// can be ignored, but IconSymbol must be as set in applicationContext.IconDatabase, otherwise
        /// icon symbol will be all fail(represent by nothing).
        /// </summary>
        private static List<ProductTypeExt> _sysProductTypeExt;
        /// <summary>
        /// Shared comparer that keeps _lstPredefinedPaths sorted and finds paths in it by binary
        /// search. Any list searched with it must first have been sorted with it.
        /// </summary>
        public static IComparer<string> PredefinedPathCmper
        {
            get { return _pathCmper; }
        }
        
        /// <summary>
        /// Runs once before first use. It builds one ProductTypeExt for each ProductType value in
        /// enum order and wraps that list read-only for SystemTypeExts. It also fixes
        /// TileUnitColors to six constant values in insertion order.
        /// </summary>
        static ProductDatabase()
        {
            _sysProductTypeExt = new List<ProductTypeExt>();
            _pathCmper = new InnerPathCmper();

            ProductType[] prodTypes = (ProductType[])Enum.GetValues(typeof(ProductType));
            foreach (ProductType prodType in prodTypes)
            {
                _sysProductTypeExt.Add(new ProductTypeExt(prodType));
            }
            _readonlySysProdTypeExt = _sysProductTypeExt.AsReadOnly();

            List<uint> lstColors = new List<uint>();
            lstColors.Add(0xff00bfff);
            lstColors.Add(0xffffa500);
            lstColors.Add(0xffff69b4);
            lstColors.Add(0xff008080);
            lstColors.Add(0xff00ffff);
            lstColors.Add(0xffff6347);
            _tileUnitColors = lstColors.AsReadOnly();
        }

        /// <summary>
        /// Looks up the key "&lt;enum type name&gt;_&lt;value name&gt;", so ProductType.Grout gives
        /// "ProductType_Grout". For ProductType only, a null result is retried as "PT_Grout". If
        /// that is also null, the plain value name is returned. A value that has no enum name
        /// yields String.Empty, not null.
        /// </summary>
        public static string GetEnumValueLocalization<T>(T enumValue)
            where T : struct
        {
            Type enumType = typeof(T);
            string strEnumName = null;
            try
            {
                strEnumName = Enum.GetName(enumType, enumValue);
            }
            catch
            {
                // For Windows Phone, enumValue may be empty and cause exception.
            }
            if (String.IsNullOrEmpty(strEnumName))
                return String.Empty;

            string locPrefix = enumType.Name;
            string loc = ProductLocalization.GetLocalization(locPrefix + "_" + strEnumName, strEnumName);
            if (loc == null && enumType == typeof(ProductType))
                loc = ProductLocalization.GetLocalization("PT_" + strEnumName, strEnumName);

            if (loc == null)
                loc = strEnumName;

            return loc;
        }

        /// <summary>
        /// These are readonly system types.
        /// </summary>
        public static IList<ProductTypeExt> SystemTypeExts
        {
            get { return _readonlySysProdTypeExt; }
        }
        private static IList<ProductTypeExt> _readonlySysProdTypeExt;

        /// <summary>
        /// Linear scan of the system list that returns null when no entry matches. Every defined
        /// enum value was added by the static constructor, so a miss means an undefined value.
        /// </summary>
        public static ProductTypeExt GetSystemTypeExt(ProductType prodType)
        {
            for (int i = 0; i < _sysProductTypeExt.Count; i++)
            {
                // No need an IComparer here.
                ProductTypeExt ext = _sysProductTypeExt[i];
                if (ext.ProdType == prodType)
                    return ext;
            }
            return null;
        }

        public static IList<uint> TileUnitColors
        {
            get { return _tileUnitColors; }
        }
        private static IList<uint> _tileUnitColors;
        private static InnerPathCmper _pathCmper;

        // We can use IList interface here, but that will make calling FromXml/ToXml impossible
        // So just use List<T> and expose indexer interface to keep things simple.
        private List<ProductTypeExt> _lstExtendedTypes = new List<ProductTypeExt>();
        private IProduct _defaultGrout = null;
        /// <summary>
        /// Kept sorted by ProductBase.ProductFepIDCmper after every public call. GetProduct,
        /// AddProduct and the template code binary-search it, so any direct insert must land at its
        /// sorted position or be followed by a sort.
        /// </summary>
        private List<IProduct> _lstProducts = new List<IProduct>();
        /// <summary>
        /// Sorted with PredefinedPathCmper, which compares case-insensitively after normalizing,
        /// and kept free of duplicates under that comparer.
        /// </summary>
        private List<string> _lstPredefinedPaths = new List<string>();
        /// <summary>
        /// Maps a normalized folder path to its order number. A missing key reads as 0 through
        /// GetOrder.
        /// </summary>
        private Dictionary<string, int> _dictPathOrder = new Dictionary<string, int>();
        private ListConverter<IProduct, IProduct> _readOnlyProducts;
        private ListConverter<string, string> _readOnlyPredefinedPaths;


        /// <summary>
        /// Products and PredefinedPaths hand out these wrappers, built here over the backing lists,
        /// instead of the lists themselves.
        /// </summary>
        internal ProductDatabase()
        {
            _readOnlyProducts = new ListConverter<IProduct, IProduct>(_lstProducts, true);
            _readOnlyPredefinedPaths = new ListConverter<string, string>(_lstPredefinedPaths, true);
        }

        private string _xmlZipBaseFolder;
        public string XmlZipBaseFolder
        {
            get { return _xmlZipBaseFolder; }
            set { _xmlZipBaseFolder = value; }
        }
        private IXmlZipSubContents _subContents = XmlableFactory.CreateXmlZipSubContents();
        public IXmlZipSubContents SubContents
        {
            get { return _subContents; }
            // Null is rejected with ArgumentNullException. Every successful set raises
            // SubContentsChanged, even when the same instance is assigned again.
            set
            {
                if (value == null)
                    throw new ArgumentNullException();
                _subContents = value;
                OnSubContentsChanged();
            }
        }

        private IEventHandlerMgr _SubContentsChangedMgr = EventHandlerMgr.Create();
        public event EventHandler SubContentsChanged
        {
            add { _SubContentsChangedMgr.AddHandler(value); }
            remove { _SubContentsChangedMgr.RemoveHandler(value); }
        }
        protected void OnSubContentsChanged()
        {
            _SubContentsChangedMgr.DeliverEvent(this, EventArgs.Empty);
        }

        /// <summary>
        /// Drops every product and the default grout, which pointed into the list. Extended types,
        /// predefined paths and folder orders are kept.
        /// </summary>
        public void ClearProducts()
        {
            _lstProducts.Clear();
            _defaultGrout = null;
            OnProductCollectionChanged();
        }

        /// <summary>
        /// Returns the backing list itself, so callers can add or remove types directly and no
        /// change event is raised.
        /// </summary>
        public IList<ProductTypeExt> ExtendedTypes
        {
            get { return _lstExtendedTypes; }
        }

        public IProduct DefaultGrout
        {
            get { return _defaultGrout; }
            // Only null or a product whose type is Grout is accepted; anything else throws
            // ProductException. The value is not checked for membership in the product list.
            set
            {
                if (value != null && value.ProdTypeExt.ProdType != ProductType.Grout)
                    throw new ProductException("Invalid product to set as grout");
                _defaultGrout = value;
            }
        }

        // We can use property indexer here, but make life more complicate.
        public IList<IProduct> Products
        {
            get { return _readOnlyProducts; }
        }

        /// <summary>
        /// Returns false for null, an empty FepID, any IMultiProduct, or a FepID already present.
        /// Tile patterns are turned into grout-less templates first. The product is then inserted
        /// at its sorted position, its addons are redirected to stored instances by MakeAddonsInDB,
        /// and one collection change is raised.
        /// </summary>
        public bool AddProduct(IProduct prod)
        {
            if (prod == null || String.IsNullOrEmpty(prod.FepID))
                return false;

            if (prod is IMultiProduct)
                return false;

            if (prod is ITilePattern)
            {
                ITilePattern itp = prod as ITilePattern;
                itp.GroutProduct = null;
                itp.GroutWidth = 0d;
                itp.IsTemplate = true;
            }

            // Product in Database has to be un-bond
            // - because updating database with user designed products may cause huge ramifications 
            // between database and user designs.
            
            int iPos = _lstProducts.BinarySearch(prod, ProductBase.ProductFepIDCmper);
            // BinarySearch returns the bitwise complement of the insertion index when the FepID is
            // absent, so a non-negative result means a duplicate.
            if (iPos >= 0)
                return false;

            // ~iPos turns the negative search result back into the insertion index, e.g. ~(-3) =
            // 2, which keeps the list sorted.
            _lstProducts.Insert(~iPos, prod);
            MakeAddonsInDB(prod);
            OnProductCollectionChanged();
            return true;
        }

        /// <summary>
        /// When removeAsAddon is false, a product that is still a child addon of a stored product
        /// is refused. When it is true, the product is first detached from every parent found.
        /// Removal is by reference, and if the product was the default grout that is cleared too.
        /// </summary>
        public bool RemoveProduct(IProduct prod, bool removeAsAddon)
        {
            
            if (removeAsAddon)
            {
                // remove this product from all addons in case it's being 
                // used in other belonging addons
                // yep, O(n2) here.
                foreach(IProduct parentProd in GetAddonParents(prod))
                    parentProd.RemoveAddon(prod);
            }

            if (IsSubProduct(prod))
                return false;

            if (_lstProducts.Remove(prod))
            {
                if (prod == _defaultGrout)
                    _defaultGrout = null;
                OnProductCollectionChanged();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Trims the id and binary-searches the FepID-sorted list. Returns null for null, empty or
        /// unknown ids. The result is correct only while _lstProducts is sorted.
        /// </summary>
        public IProduct GetProduct(string fepId)
        {
            if (String.IsNullOrEmpty(fepId))
                return null;

            fepId = fepId.Trim();
            int iIdx = ProductBase.BinarySearch(fepId, _lstProducts);
            if (iIdx < 0)
                return null;
            return _lstProducts[iIdx];
        }

        /// <summary>
        /// True if prod is the very instance stored under its FepID, or if any stored product holds
        /// it as an addon. A different object with the same FepID does not count at the top level.
        /// </summary>
        public bool IsProductInCollection(IProduct prod)
        {
            if (prod == null)
                return false;

            if (GetProduct(prod.FepID) == prod)
                return true;

            foreach(IProduct p in _lstProducts)
            {
                if (p.HasAddon(prod))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Restores FepID order, for example after ids were changed in place, and raises a
        /// collection change.
        /// </summary>
        public void SortProducts()
        {
            _lstProducts.Sort(ProductBase.ProductFepIDCmper);
            OnProductCollectionChanged();
        }

        /// <summary>
        /// Strips one trailing numeric suffix "[n]" and then counts up from 1 until the id is free.
        /// For "Tile[3]" the base becomes "Tile", so if both "Tile" and "Tile[1]" exist the result
        /// is "Tile[2]". Null or empty input starts from "ID". Input "[5]" strips to an empty
        /// string, which the loop never returns, so it gives "[1]" or higher.
        /// </summary>
        public string GetUniqueId(string newId)
        {
            string strId = newId;

            if (String.IsNullOrEmpty(strId))
                strId = "ID";

            strId = strId.Trim();
            if (strId.EndsWith("]") && strId.Contains("["))
            {
                int iIdx = strId.LastIndexOf('[');
                // Takes the text between the last '[' and the final ']'. For "A[12]" (length 5),
                // iIdx is 1, so Substring(2, 5 - 2 - 1) gives "12". A non-numeric suffix such as
                // "A[x]" is left in place.
                string strNumber = strId.Substring(iIdx + 1, strId.Length - (iIdx + 1) - 1);
                int iNum;
                if (int.TryParse(strNumber, out iNum))
                    strId = strId.Substring(0, iIdx);
            }

            string strIdHead = strId;
            int iStep = 0;
            while (null != GetProduct(strId) || String.IsNullOrEmpty(strId))
            {
                iStep++;
                strId = String.Format("{0}[{1}]", strIdHead, iStep);
            }
            
            return strId;
        }

        public IList<string> PredefinedPaths
        {
            get { return _readOnlyPredefinedPaths; }
        }

        /// <summary>
        /// Normalizes the path first, then rejects it if the same folder is already present in any
        /// letter case. Otherwise it inserts at the sorted position and raises a collection change.
        /// </summary>
        public bool AddPredefinedPath(string path)
        {
            path = ProductBase.NormalizePath(path);
            if (String.IsNullOrEmpty(path))
                return false;

            int iPos = _lstPredefinedPaths.BinarySearch(path, PredefinedPathCmper);
            if (iPos >= 0)
                return false;

            _lstPredefinedPaths.Insert(~iPos, path);
            OnProductCollectionChanged();
            return true;
        }

        /// <summary>
        /// Finds the path with the same case-insensitive comparer and returns false when it is
        /// absent.
        /// </summary>
        public bool RemovePredefinedPath(string path)
        {
            path = ProductBase.NormalizePath(path);
            if (String.IsNullOrEmpty(path))
                return false;

            int iPos = _lstPredefinedPaths.BinarySearch(path, PredefinedPathCmper);
            if (iPos < 0)
                return false;
            _lstPredefinedPaths.RemoveAt(iPos);
            OnProductCollectionChanged();
            return true;
        }

        /// <summary>
        /// Rewrites every product path and predefined path equal to oldPath or beneath it. Matching
        /// is case-insensitive and must end at a separator boundary. With oldPath "Floor" and new
        /// value "Wall", "Floor\Tiles" becomes "Wall\Tiles", "Floor" becomes "Wall", and "Flooring"
        /// is untouched. Notifications are deferred for the whole rename.
        /// </summary>
        public void RenamePath(string oldPath, string newPathValue)
        {
            using (DeferCollectionChanged())
            {
                if (String.IsNullOrEmpty(oldPath)) return;

                foreach (IProduct prod in _lstProducts)
                {
                    string strCurPath = prod.ProductPath;
                    if (strCurPath.IndexOf(oldPath, StringComparison.InvariantCultureIgnoreCase) == 0 &&
                        (strCurPath.Length == oldPath.Length || strCurPath[oldPath.Length] == '\\' ||
                        strCurPath[oldPath.Length] == '/'))
                    {
                        // Substring starts at oldPath.Length, so only the matched prefix is
                        // replaced and the separator plus the rest of the path are kept.
                        strCurPath = newPathValue + (oldPath.Length < strCurPath.Length ?
                            strCurPath.Substring(oldPath.Length, strCurPath.Length - oldPath.Length) : String.Empty);
                        prod.ProductPath = strCurPath;
                    }
                }
                for (int i = 0; i < _lstPredefinedPaths.Count; i++)
                {
                    string strCurPath = _lstPredefinedPaths[i];
                    if (strCurPath.IndexOf(oldPath, StringComparison.InvariantCultureIgnoreCase) == 0 &&
                        (strCurPath.Length == oldPath.Length || strCurPath[oldPath.Length] == '\\' ||
                        strCurPath[oldPath.Length] == '/'))
                    {
                        strCurPath = newPathValue + (oldPath.Length < strCurPath.Length ?
                            strCurPath.Substring(oldPath.Length, strCurPath.Length - oldPath.Length) : String.Empty);
                        _lstPredefinedPaths[i] = strCurPath;
                    }
                }

                // Renaming can make two predefined paths equal or put them out of order, so the
                // list is re-sorted and deduplicated before any binary search runs on it.
                ValidatePredefinePaths();

                if (RemovePredefinedPath(oldPath))
                    AddPredefinedPath(newPathValue);


                // Folder orders are keyed by path and are not rewritten above. The old folder's
                // order is copied to the new path only when it is non-zero, since 0 is what
                // GetOrder returns for a missing key. The old key stays in place.
                int iOrder = GetOrder(oldPath);
                if (iOrder != 0)
                    SetOrder(newPathValue, iOrder);

                // While the deferral is active, this only records that a change happened.
                OnProductCollectionChanged();
            }
        }

        /// <summary>
        /// Sorts with the path comparer, then walks backwards removing any entry equal to the one
        /// before it, so RemoveAt never shifts an index still to be visited.
        /// </summary>
        private void ValidatePredefinePaths()
        {
            _lstPredefinedPaths.Sort(PredefinedPathCmper);
            for (int i = _lstPredefinedPaths.Count - 1; i > 0; i--)
            {
                if (PredefinedPathCmper.Compare(_lstPredefinedPaths[i], _lstPredefinedPaths[i - 1]) == 0)
                    _lstPredefinedPaths.RemoveAt(i);
            }
        }

        private IEventHandlerMgr _ProductCollectionChangedMgr = EventHandlerMgr.Create();
        public event EventHandler ProductCollectionChanged
        {
            add { _ProductCollectionChangedMgr.AddHandler(value); }
            remove { _ProductCollectionChangedMgr.RemoveHandler(value); }
        }

        /// <summary>
        /// While a deferral is active, no event is delivered and the suppressor is only flagged as
        /// changed.
        /// </summary>
        public void OnProductCollectionChanged()
        {
            if (PCCSuppressor.IsSuppressed)
            {
                PCCSuppressor.CollectionChanged = true;
                return;
            }

            _ProductCollectionChangedMgr.DeliverEvent(this, EventArgs.Empty);
        }

        private ProductCollectionChangedSuppressor _pccSuppressor;
        /// <summary>
        /// Created lazily and then reused, so every deferral on this database goes through the same
        /// object.
        /// </summary>
        private ProductCollectionChangedSuppressor PCCSuppressor
        {
            get
            {
                if (_pccSuppressor == null)
                    _pccSuppressor = new ProductCollectionChangedSuppressor(this);
                return _pccSuppressor;
            }
        }
        /// <summary>
        /// Meant for a using block: the returned object is the shared suppressor, already switched
        /// on.
        /// </summary>
        public IDisposable DeferCollectionChanged()
        {
            PCCSuppressor.Suppress();
            return PCCSuppressor;
        }

        private IEventHandlerMgr<ProductChangedEventArgs> _ProductChangedMgr = EventHandlerMgr.Create<ProductChangedEventArgs>();
        public event EventHandler<ProductChangedEventArgs> ProductChanged
        {
            add { _ProductChangedMgr.AddHandler(value); }
            remove { _ProductChangedMgr.RemoveHandler(value); }
        }

        /// <summary>
        /// Wraps prod in ProductChangedEventArgs and delivers it to ProductChanged subscribers.
        /// </summary>
        public void OnProductChanged(IProduct prod)
        {
            _ProductChangedMgr.DeliverEvent(this, new ProductChangedEventArgs(prod));
        }

        /// <summary>
        /// IsInUse and IsSubProduct both simply return IsChildAddon.
        /// </summary>
        public bool IsInUse(IProduct prod)
        {
            return IsChildAddon(prod);
        }

        public bool IsSubProduct(IProduct prod)
        {
            return IsChildAddon(prod);
        }

        /// <summary>
        /// False for null or for a product not flagged IsAddon. Otherwise it is true as soon as the
        /// first parent is found in the list, without collecting the rest.
        /// </summary>
        public bool IsChildAddon(IProduct prod)
        {
            if (prod == null || !prod.IsAddon)
                return false;

            IEnumerable<IProduct> ieParents = ProductBase.GetAddonParents<IProduct>(prod, _lstProducts);
            IEnumerator<IProduct> iEumerator = ieParents.GetEnumerator();
            return iEumerator.MoveNext();
        }

        public IList<IProduct> GetParentProducts(IProduct prod)
        {
            return GetAddonParents(prod);
        }

        /// <summary>
        /// Copies the parents into a new list, so callers can change those parents' addons while
        /// iterating it, as RemoveProduct does.
        /// </summary>
        public IList<IProduct> GetAddonParents(IProduct addon)
        {
            List<IProduct> findList = new List<IProduct>();
            findList.AddRange(ProductBase.GetAddonParents<IProduct>(addon, _lstProducts));
            return findList;
        }

        /// <summary>
        /// True when every addon product is in the collection, including when there are no addons;
        /// false for null.
        /// </summary>
        private bool IsAddonAllInDB(IProduct prod)
        {
            if (prod == null)
                return false;

            foreach (IProductAddon addon in prod.Addons)
            {
                if (!IsProductInCollection(addon.Product))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Rejects null arguments, an empty new FepID and a product not in the collection. Also
        /// false when newValue matches prod in every compared field and all its addons are already
        /// stored. A changed FepID, compared case-insensitively, must not belong to another
        /// product. A product used as an addon must stay an addon, with an alias type and the same
        /// unit type.
        /// </summary>
        public bool CanModify(IProduct prod, IProduct newValue)
        {
            if (prod == null || newValue == null ||
                String.IsNullOrEmpty(newValue.FepID) ||
                !IsProductInCollection(prod))
            {
                return false;
            }

            if (prod.IsSameWith(newValue, ProdCompareType.All) && IsAddonAllInDB(newValue))
                return false;

            // The FepID cannot be same as another product in Database
            if (String.Compare(prod.FepID, newValue.FepID, true) != 0 &&
                GetProduct(newValue.FepID) != null)
            {
                return false;
            }

            if (IsChildAddon(prod) && !newValue.IsAddon)
                return false;

            if (IsSubProduct(prod))
            {
                if (!prod.ProdTypeExt.IsAlias(newValue.ProdTypeExt) ||
                    prod.UnitType != newValue.UnitType)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Applies newValue in one of three ways. For a combo of the same class, addons, grout
        /// width, id, description and path are copied onto the existing instance. For another
        /// product of the same class, all data is copied and OrderInFolder is kept. For a different
        /// class, the stored instance is swapped for newValue, which carries over its folder order.
        /// The list is re-sorted because the FepID may have changed.
        /// </summary>
        public bool ModifyProduct(IProduct product, IProduct newValue)
        {
            if (!CanModify(product, newValue))
                return false;

            if (product.GetType() == newValue.GetType())
            {
                if (product is IProductCombo)
                {
                    product.ClearAddons();
                    // We can't use generic version of SetAddon() because of ownership and
                    // non-circular liability problems
                    for (int i = 0; i < newValue.Addons.Count; i++)
                    {
                        IProductAddon curAddon = newValue.Addons[i];
                        product.SetAddon(curAddon.Product, curAddon.Method);
                    }

                    ITilePattern itp = product as ITilePattern;
                    ITilePattern newItp = newValue as ITilePattern;
                    if (itp != null && newItp != null)
                        itp.GroutWidth = newItp.GroutWidth;

                    product.FepID = newValue.FepID;
                    product.FepDesc = newValue.FepDesc;
                    product.ProductPath = newValue.ProductPath;
                }
                else
                {
                    int iOrder = product.OrderInFolder;
                    product.CopyDataFrom(newValue, ProdCompareType.All, false);
                    product.OrderInFolder = iOrder;
                }
            }
            else
            {
                _lstProducts.Remove(product);
                newValue.OrderInFolder = product.OrderInFolder;
                _lstProducts.Add(newValue);
                product = newValue;
            }

            _lstProducts.Sort(ProductBase.ProductFepIDCmper);

            // Redirects the resulting addons to stored instances and adds any that are missing.
            MakeAddonsInDB(product);
            OnProductCollectionChanged();
            return true;
        }

        /// <summary>
        /// Rebuilds prod's addon list from a copy. Each addon whose FepID is already stored is
        /// pointed at the stored instance. An unknown one is inserted into the list in sorted
        /// order. One whose stored product has a different ProductType is set with a null product.
        /// Returns false only for null prod.
        /// </summary>
        private bool MakeAddonsInDB(IProduct prod)
        {
            if (prod == null)
                return false;

            if (prod.Addons.Count == 0)
                return true;

            List<IProductAddon> addons = new List<IProductAddon>(prod.Addons);
            prod.ClearAddons();

            foreach (IProductAddon addon in addons)
            {
                if (addon == null || addon.Product == null)
                    continue;
                IProduct adProd = GetProduct(addon.Product.FepID);
                if (adProd == null)
                {
                    adProd = addon.Product;
                    ProductBase.BinaryInsert(adProd, _lstProducts);
                }
                else if (adProd.ProdTypeExt.ProdType != addon.Product.ProdTypeExt.ProdType)
                {
                    adProd = null;
                }

                // Different product with same Id, just lose it
                prod.SetAddon(adProd, addon.Method);
            }

            // The product added must be placed into ProductDB
            foreach (IProductAddon addon in prod.Addons)
            {
                // Any addon product still not found, either by reference or as an addon of a
                // stored product, is added through AddProduct, which in turn reconciles that
                // product's own addons.
                if (!IsProductInCollection(addon.Product))
                    AddProduct(addon.Product);
            }

            return true;
        }

        /// <summary>
        /// Replaces all system tile-pattern templates with clones of the assignable tile patterns
        /// in tpPDB. Null and this database itself are refused as the source. One collection change
        /// is raised for the whole swap.
        /// </summary>
        public bool UpdateSysTilePatternTemplates(string path, IProductDatabase tpPDB)
        {
            if (tpPDB == null || tpPDB == this)
                return false;

            using (DeferCollectionChanged())
            {
                RemoveAllTilePatternTemplates();
                AddSysTilePatternTemplates(path, tpPDB);
                OnProductCollectionChanged();
            }

            return true;
        }

        private void AddSysTilePatternTemplates(string path, IProductDatabase tpPDB)
        {
            foreach (IProduct prod in tpPDB.Products)
            {
                AddSysTilePatternTemplate(prod as ITilePattern);
            }
        }

        /// <summary>
        /// Skips nulls, non-assignable patterns and empty ids. The clone is marked as a system
        /// template with an empty path. A stored product with the same FepID is replaced at its
        /// index; otherwise the clone goes to its sorted position. No event is raised here; the
        /// caller raises it.
        /// </summary>
        private void AddSysTilePatternTemplate(ITilePattern tp)
        {
            if (tp == null || !tp.IsAssignable ||
                String.IsNullOrEmpty(tp.FepID))
            {
                return;
            }

            // It's impossible to modify a tile pattern
            tp = tp.Clone() as ITilePattern;
            tp.IsTemplate = true;
            tp.IsSysTemplate = true;
            tp.ProductPath = String.Empty;

            int iPos = _lstProducts.BinarySearch(tp, ProductBase.ProductFepIDCmper);

            if (iPos < 0) 
                iPos = ~iPos;
            else
                _lstProducts.RemoveAt(iPos);
            _lstProducts.Insert(iPos, tp);
        }

        /// <summary>
        /// Walks backwards so RemoveAt does not skip the element after a removed one. Only patterns
        /// flagged both as template and as system template are removed.
        /// </summary>
        private bool RemoveAllTilePatternTemplates()
        {
            bool bRemoved = false;

            for(int i = _lstProducts.Count - 1; i >= 0; i--)
            {
                ITilePattern tp = _lstProducts[i] as ITilePattern;
                
                // Templates form sysTileTemplates is necessary
                if (tp != null && tp.IsTemplate && 
                    tp.IsSysTemplate)
                {
                    _lstProducts.RemoveAt(i);
                    bRemoved = true;
                }
            }

            return bRemoved;
        }

        #region IProductCollection Members
        #region Product Folder Options
        // Global

        public int GetOrder(string path)
        {
            // Normalizes the same way SetOrder does, so lookups match stored keys. TryGetValue
            // leaves iOrder at 0 for unknown paths.
            path = ProductBase.NormalizePath(path);
            if (String.IsNullOrEmpty(path)) return 0;
            int iOrder = 0;
            _dictPathOrder.TryGetValue(path, out iOrder);
            return iOrder;
        }

        /// <summary>
        /// Ignores paths that are empty after normalizing. Otherwise it sets or overwrites the
        /// order and raises a collection change.
        /// </summary>
        public void SetOrder(string path, int order)
        {
            path = ProductBase.NormalizePath(path);
            if (String.IsNullOrEmpty(path)) return;
            _dictPathOrder[path] = order;
            OnProductCollectionChanged();
        }

        /// <summary>
        /// Unlike SetOrder, raises no collection change.
        /// </summary>
        public bool RemoveOrder(string path)
        {
            path = ProductBase.NormalizePath(path);
            return _dictPathOrder.Remove(path);
        }

        /// <summary>
        /// Reset the order of products and predefined paths.
        /// This is typically called when the content of imported PDB from existing PDB;
        /// For example, user imported linoleum.pdb twice, it will populated mass amounts of
        /// root products; However, if the paths of imported linoleum.pdb are all overwritten
        /// by current DB, then sorting orders will not work. This is why we need to reset orders.
        /// </summary>
        public void ResetOrder()
        {
            // Clears every folder order and zeros OrderInFolder on every product, then raises one
            // notification at the end.
            _dictPathOrder.Clear();
            foreach (IProduct prod in _lstProducts)
                prod.OrderInFolder = 0;
            OnProductCollectionChanged();
        }
        #endregion

        #region IComparer<IProduct> Members
        /// <summary>
        /// Orders products by folder order through ProductBase.CompareOrder, passing this database.
        /// This ordering is unrelated to the FepID order of the stored list.
        /// </summary>
        public int Compare(IProduct lhs, IProduct rhs)
        {
            return ProductBase.CompareOrder(this, lhs, rhs);
        }
        #endregion
        #endregion

        /// <summary>
        /// Reads the children in a fixed order. Extended types come first, then products, which are
        /// sorted at once because later steps binary-search them. Predefined paths are then sorted
        /// and deduplicated, and path orders and the default grout are read. Legacy addons are
        /// merged last, so they do not displace products already loaded.
        /// </summary>
        public virtual void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            // Load product types in xml first.
            // Generic version is invoked here because it's more convenient
            XmlToolkit.FromChildElement(xmlEle, cnt, "extendedTypes", _lstExtendedTypes);
            ProductBase.RemoveDuplicatedIconSymbols(_lstProducts);
            XmlToolkit.FromChildElement(xmlEle, cnt, "products", _lstProducts);

            SortProducts();

            XmlToolkit.FromChildElementString(xmlEle, cnt, "predefinedPaths", _lstPredefinedPaths);
            ValidatePredefinePaths();


            XmlToolkit.FromChildElementDict(xmlEle, cnt, "pathOrders", _dictPathOrder,
                XmlToolkit.GetAttribute, XmlToolkit.GetAttributeAsInt32);

            _defaultGrout = XmlToolkit.FromChildElement(xmlEle, cnt, "defaultGrout") as IProduct;
            ConvertOldAddons(xmlEle, cnt);
        }

        /// <summary>
        /// Reads a legacy "addons" child. Each addon product with an id is moved into the "Addons"
        /// folder and inserted at its sorted position. It is skipped if a product with the same
        /// FepID was already loaded.
        /// </summary>
        private void ConvertOldAddons(XmlElement ele, IXmlContext cnt)
        {
            if (ele == null) return;
            IList<IProductAddon> addons = ProductBase.LoadOldAddons(ele["addons"], cnt, null);
            if (addons == null) return;

            foreach (IProductAddon addon in addons)
            {
                if (addon == null) continue;

                IProduct prod = addon.Product;

                if (prod == null || String.IsNullOrEmpty(prod.FepID))
                    continue;

                prod.ProductPath = "Addons"; // It's move to folder "Addons"

                // Lately overwrited by sub products in addons, so just ignore it.
                // if the file is as same with loaded addon
                int iPos = _lstProducts.BinarySearch(prod, ProductBase.ProductFepIDCmper);
                if (iPos >= 0)
                    continue;

                _lstProducts.Insert(~iPos, prod);
            }
        }

        /// <summary>
        /// Writes the same child names FromXml reads. Path orders are pruned first, so only folders
        /// that hold a product or predefined path, or are ancestors of one, are saved.
        /// </summary>
        public virtual void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            // Save product type extensions in table tree
            XmlToolkit.ToChildElement(xmlEle, cnt, 
                "extendedTypes", _lstExtendedTypes);

            // Save products
            XmlToolkit.ToChildElement(xmlEle, cnt,
                "products", _lstProducts);


            XmlToolkit.ToChildElementString(xmlEle, cnt, 
                "predefinedPaths", _lstPredefinedPaths);


            // Clean up path orders
            CleanUpPathOrders();
            
            XmlToolkit.ToChildElementDict(xmlEle, cnt,
                "pathOrders", _dictPathOrder, XmlToolkit.SetAttribute, XmlToolkit.SetAttribute);

            XmlToolkit.ToChildElementLazy(xmlEle, cnt,
                "defaultGrout", _defaultGrout); // Default grout is in product database
        }

        /// <summary>
        /// Builds the set of every parent path of each product path and predefined path, then drops
        /// order keys outside that set. Keys to remove are collected first because a Dictionary
        /// cannot be changed while its Keys are being enumerated.
        /// </summary>
        private void CleanUpPathOrders()
        {
            Dictionary<string, object> dictAllLegalPath = new Dictionary<string, object>();
            foreach (IProduct prod in _lstProducts)
            {
                foreach (string path in ProductBase.GetAllParentPaths(prod.ProductPath))
                    dictAllLegalPath[path] = null;
            }
            foreach (string path in _lstPredefinedPaths)
            {
                foreach (string prePath in ProductBase.GetAllParentPaths(path))
                    dictAllLegalPath[prePath] = null;
            }
            List<string> lstPendingToRemove = new List<string>();
            foreach (string path in _dictPathOrder.Keys)
            {
                if (!dictAllLegalPath.ContainsKey(path))
                    lstPendingToRemove.Add(path);
            }
            foreach (string path in lstPendingToRemove)
                _dictPathOrder.Remove(path);
        }

        /// <summary>
        /// Normalizes both paths before a case-insensitive compare, so stored and searched paths
        /// need not be normalized alike.
        /// </summary>
        private class InnerPathCmper : IComparer<string>
        {
            #region IComparer<string> Members
            public int Compare(string lhs, string rhs)
            {
                // Windows path and Mac path conversion is fined in ProdcutBase.XxxPath()
                return String.Compare(ProductBase.NormalizePath(lhs), ProductBase.NormalizePath(rhs), true);
            }
            #endregion
        }
    }
}
