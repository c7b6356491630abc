/*
 * Declares what an estimate result offers beyond XML persistence and property-change notification,
 * which it takes from IXmlable and INotifyPropertyChanged: the area and product it belongs to, its
 * state and error, the shapes it came from, quantities and amounts as numbers and as text, the
 * estimate steps, and the add-on results under it.
 */
namespace Gartatec.Fep.FepModel
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using Gartatec.Fep.Model;
    using Gartatec.Measurement;
    using Gartatec.Production;
    using Gartatec.Xmlable;

    /// <summary>
    /// The estimate of one product in one estimate area: quantity, usage, boxes and amounts (answered by EstimateResult).
    /// </summary>
    public interface IEstimateResult : IXmlable, INotifyPropertyChanged
    {
        IEstimateArea EstimateArea { get; }
        IProduct Product { get; }
        bool Dirty { get; set; }
        ResultError Error { get; set; }
        string LastErrorShape { get; set; }
        bool Assigned { get; }
        string SourceShapes { get; set; }
        string SourceShapeIds { get; set; }
        void OnShapeLabelChanged(IShape shape);
        double OriginalQuantity { get; set; }
        string OriginalQtyString { get; }
        double Usage { get; set; }
        string UsageString { get; }
        double BoxedUsage { get; }
        double GetBoxedUsage(double usage);
        double BasePerimeter { get; set; }
        double SeamLength { get; set; }
        double GroutVolume { get; set; }
        string WasteRatioString { get; }
        PrecisionDouble CostAmount { get; }
        PrecisionDouble SalesAmount { get; }
        /// <summary>
        /// The list argument is optional; a call that leaves it out passes null.
        /// </summary>
        void ClearShapeUsageAsAddon(IList<IAssignment> val = null);
        void PrepareForEstimate();
        void Estimate(bool commandEnabled);
        void ReEstimate(bool commandEnabled);
        event EventHandler EstimateResultChanged;
        void NotifyEstimateResultChanged();
        /// <summary>
        /// Add-on results are offered as a count, as a sequence and one at a time by product.
        /// </summary>
        int AddonResultsCount { get; }
        IEnumerable<IEstimateResult> AddonResults { get; }
        IEstimateResult GetAddonResult(IProduct addon);
    }
}
