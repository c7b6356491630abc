/*
 * Declares the product assignment of one plan shape: the products it holds, the usage of each
 * product on its own or as an add-on, and the tile area and tile piece data of its layout. The
 * usage and area getters return nullable doubles.
 */
namespace Gartatec.Fep.FepModel
{
    using System.Collections.Generic;
    using Gartatec.GeometryLib;
    using Gartatec.Production;
    using Gartatec.Xmlable;

    /// <summary>
    /// The products assigned to one plan shape, with their usage and tile layout data (answered by Assignment).
    /// </summary>
    public interface IAssignment : ITileContainer, IXmlable
    {
        AssignType AssignType { get; }
        IPlanShape AssignShape { get; }
        double ShapeQuantity { get; }
        IList<IProduct> Products { get; }
        IProduct FirstProduct { get; }
        bool CanAssign(IProduct prod);
        /// <summary>
        /// appendUnderlay defaults to false, and CanAssign is a separate query on the same product.
        /// </summary>
        bool Assign(IProduct prod, bool appendUnderlay = false);
        bool RemoveProduct(IProduct prod);
        void ClearProducts();
        void CopyProductsFrom(IAssignment rhsI);
        bool Contains(IProduct prod);
        bool ContainsDirectly(IProduct prod);
        bool IsEmpty { get; }
        void SetUsage(IProduct prod, double usage);
        void SetTileArea(ITileProduct tile, double area);
        double? GetUsage(IProduct prod);
        double? GetTileArea(ITileProduct tile);
        bool RemoveUsageAsAddon(IProduct addonProd);
        void AddUsageAsAddon(IProduct addonProd, double usage);
        double? GetUsageAsAddon(IProduct addonProd);
        double? GetTotalUsage(IProduct prod);
        void NotifyAddonUsageDirty(IProduct addonProd);
        void NotifyUsageDirty(IProduct prod, bool assignedDirty);
        /// <summary>
        /// This overload takes no product argument, unlike the overload above, and assignedDirty
        /// defaults to false.
        /// </summary>
        void NotifyUsageDirty(bool assignedDirty = false);
        IDictionary<TilePosition, Poly2dInfo> TilePieceInfo { get; }
        /// <summary>
        /// Takes the position-to-piece pairs as a sequence, while TilePieceInfo exposes them as a
        /// dictionary keyed by TilePosition and HasTilePieceInfo is queried on its own.
        /// </summary>
        void SetTilePieceInfo(IEnumerable<KeyValuePair<TilePosition, Poly2dInfo>> info);
        bool HasTilePieceInfo { get; }
    }
}
