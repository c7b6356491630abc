namespace Gartatec.Fep.FepModel
{
    using Gartatec.Production;

    /// <summary>
    /// The estimate of a counted product (answered by CountEstimateResult).
    /// </summary>
    public interface ICountEstimateResult : IEstimateResult
    {
        ICountProduct CountProduct { get; }
    }
}
