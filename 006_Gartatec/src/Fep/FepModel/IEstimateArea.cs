namespace Gartatec.Fep.FepModel
{
    using System.Collections.Generic;
    using Gartatec.Measurement;
    using Gartatec.Production;
    using Gartatec.Xmlable;

    /// <summary>
    /// A part of the plan estimated on its own (the whole plan, a layer or a phase) and its results (answered by EstimateArea).
    /// </summary>
    public interface IEstimateArea : IXmlable
    {
        bool AssignedDirtyFlag { get; set; }
        void UpdateAssignedProducts(bool clearResult = false);
        IFepModel Model { get; }
        string AreaName { get; }
        ITopShapesContainer TopShapesCtner { get; }
        IEnumerable<IProduct> AssignedProducts { get; }
        IEnumerable<IEstimateResult> EstimateResults { get; }
        IEstimateResult GetEstimateResult(IProduct prod, bool forceCreate = false, bool isAddon = false);
        PrecisionDouble TotalCostAmount { get; }
        PrecisionDouble TotalSalesAmount { get; }
    }
}
