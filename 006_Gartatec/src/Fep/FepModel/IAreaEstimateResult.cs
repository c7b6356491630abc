namespace Gartatec.Fep.FepModel
{
    using Gartatec.Production;

    /// <summary>
    /// The estimate of an area product (answered by AreaEstimateResult).
    /// </summary>
    public interface IAreaEstimateResult : IEstimateResult
    {
        IAreaProduct AreaProduct { get; }
    }
}
