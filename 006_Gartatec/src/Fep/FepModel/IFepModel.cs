/*
 * Declares the project-level model for estimating. It joins the base model, a product collection,
 * a container of top-level shapes and a product comparer, and adds kept products, product lookups
 * for replacement and assignment, tile pattern and multi-product collections, estimation control
 * with its events, estimate areas, work sheets and lock flags. Callers that change a product or an
 * estimate result are given members to report it, such as SetEstimationDirty and
 * NotifyEstimateResultChanged, beside the events EstimationDirtyChanged, EstimateResultChanged and
 * EstimateModeChanged.
 */
using System;
using System.Collections.Generic;
using Gartatec.Fep.Model;
using Gartatec.Measurement;
using Gartatec.Production;
using Gartatec.GeometryLib;
using Gartatec.Xmlable;

namespace Gartatec.Fep.FepModel
{
    /// <summary>
    /// Because it inherits IComparer&lt;IProduct&gt;, an IFepModel instance can be passed directly
    /// to any sort or collection API that takes a product comparer.
    /// </summary>
    public interface IFepModel : IModel, IProductCollection, ITopShapesContainer, IComparer<IProduct>
    {
        IProductDatabase CurrentProductDatabase { get; set; }
        String LastProductDB { get; set; }

        /// <summary>
        /// checkExist is optional and defaults to true, so every two-argument call passes true.
        /// </summary>
        bool KeepProduct(IProduct prod, Boolean keep, Boolean checkExist = true);
        bool IsProductKept(IProduct prod);
        bool ClearKeep();
        bool IsMultiProductChild(IProduct prod);
        bool IsTilePatternChild(IProduct prod);
        IList<IMultiProduct> GetMultiProductParents(IProduct prod);
        IList<ITilePattern> GetTilePatternParents(IProduct prod);
        /// <summary>
        /// The lookups from here to GetTilePatternForAssignment all take a product, tile or pattern
        /// and return one of the same kind, except GetProductForAssignment, which also takes a
        /// product database.
        /// </summary>
        IProduct GetProjectCopy(IProduct prod); 
        IProduct GetProductForReplace(IProduct prod);
        ITileProduct GetTileForReplace(ITileProduct tile);
        IProduct GetProductForAssignment(IProduct prod, IProductDatabase pdb);
        Boolean IsValidTilePatternInstanceForAssignment(ITilePattern tp);
        ITilePattern GetTilePatternForAssignment(ITilePattern tp);
        /// <summary>
        /// Unlike the single-argument overload, this one starts from a tile, a grout product and a
        /// grout width, with anyGroutWidth and createIfNoExist passed as separate Boolean switches.
        /// </summary>
        ITilePattern GetTilePatternForAssignment(ITileProduct tile, IProduct groutProd, Double groutWidth, Boolean anyGroutWidth, Boolean createIfNoExist);
        bool IsConflictWithProject(IProduct prod);
        bool IsProjectProduct(IProduct prod);

        /// <summary>
        /// The tile pattern and multi-product groups mirror each other: a read-only list, add and
        /// remove returning bool, lookup by fepId string, a membership test and a sort.
        /// </summary>
        IList<ITilePattern> TilePatterns { get; }
        bool AddTilePattern(ITilePattern tp);
        bool RemoveTilePattern(ITilePattern tp);
        ITilePattern GetTilePattern(String fepId);
        bool IsTilePatternInCollection(ITilePattern tp);
        void SortTilePatterns();

        IList<IMultiProduct> Multiproducts { get; }
        bool AddMultiProduct(IMultiProduct mp);
        bool RemoveMultiProduct(IMultiProduct mp);
        IMultiProduct GetMultiProduct(String fepId);
        bool IsMultiProductInCollection(IMultiProduct mp);
        void SortMultiProducts();

        Boolean RemoveTileReplacer(ITileProduct tile);

        Boolean AutoEstimate { get; set; }
        void ReEstimate(bool commandEnabled);
        void Estimate();
        /// <summary>
        /// Estimate has three overloads: no argument, a sequence of results, or a single result,
        /// and each of the last two has a matching GetRelatedResult overload.
        /// </summary>
        void Estimate(IEnumerable<IEstimateResult> ers);
        /// <summary>
        /// The result is a list of key/value pairs and not a dictionary, so each entry pairs an
        /// estimate result with a Boolean and the list keeps an order.
        /// </summary>
        IList<KeyValuePair<IEstimateResult, Boolean>> GetRelatedResult(IEnumerable<IEstimateResult> ers);
        void Estimate(IEstimateResult er);
        IList<KeyValuePair<IEstimateResult, Boolean>> GetRelatedResult(IEstimateResult er);

        bool AddonUsageByParentBox { get; set; }
        bool CapAddonByProdUsageWaste { get; set; }
        /// <summary>
        /// The cap is a PrecisionDouble, kept separate from the CapAddonByProdUsageWaste switch
        /// declared just above it.
        /// </summary>
        PrecisionDouble AddonByProdUsageWasteCap { get; set; }

        event EventHandler<EstimatingEventArgs> Estimating;
        /// <summary>
        /// OnEstimating is public and returns bool, so code outside the model can raise estimating
        /// for one result and read back the outcome.
        /// </summary>
        bool OnEstimating(IEstimateResult er, EstimatingEventArgs args);

        PrecisionDouble TotalCostAmount { get; }
        PrecisionDouble TotalSalesAmount { get; }

        EstimateMode EstimationMode { get; set; }
        IEnumerable<IEstimateArea> EstimateAreas { get; }
        /// <summary>
        /// GetEstimateArea is overloaded by assignment, shape, phase and shape container.
        /// </summary>
        IEstimateArea GetEstimateArea(IAssignment ag);
        IEstimateArea GetEstimateArea(IShape shape);
        IEstimateArea GetEstimateArea(IPhase phase);
        IEstimateArea GetEstimateArea(ITopShapesContainer ctner);

        void SetEstimationDirty(IProduct product);
        event EventHandler EstimationDirtyChanged;
        void NotifyEstimationDirtyChanged();

        event EventHandler EstimateModeChanged;

        event EventHandler<EstimateResultChangedEventArgs> EstimateResultChanged;
        void NotifyEstimateResultChanged(IEstimateResult ret);

        /// <summary>
        /// The returned IDisposable belongs to the caller, who disposes it to close the scope,
        /// usually with a using block.
        /// </summary>
        IDisposable DeferEstimateResultChanged();

        void UpdateProjectProducts();
        ProductChangeAffect GetProductChangeAffect(IProduct prod, IProduct newValue);
        void ReplaceWithProjectProducts(IShape shape);

        IList<IFepWorkSheet> WorkSheets { get; }
        void AddWorkSheet(IFepWorkSheet ws);
        Boolean RemoveWorkSheet(IFepWorkSheet ws);
        void ClearWorkSheet();

        /// <summary>
        /// Three independent settable lock flags, one each for plan, image and seam.
        /// </summary>
        Boolean IsPlanLocked { get; set; }
        Boolean IsImageLocked { get; set; }
        Boolean IsSeamLocked { get; set; }
        MeasureSetting PrjMeasureSetting { get; }
    }

    
}
