namespace Gartatec.Fep.FepModel
{
    /// <summary>
    /// The estimate of a counted product (answered by CountEstimateResult).
    /// </summary>
    public interface ICountEstimateResult : IEstimateResult
    {
    }
}
