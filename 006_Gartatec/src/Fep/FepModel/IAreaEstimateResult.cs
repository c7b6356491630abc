namespace Gartatec.Fep.FepModel
{
    /// <summary>
    /// The estimate of an area product (answered by AreaEstimateResult).
    /// </summary>
    public interface IAreaEstimateResult : IEstimateResult
    {
    }
}
