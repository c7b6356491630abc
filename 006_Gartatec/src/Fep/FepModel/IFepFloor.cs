namespace Gartatec.Fep.FepModel
{
    using Gartatec.Fep.Model;
    using Gartatec.GeometryLib;
    using Gartatec.Measurement;

    /// <summary>
    /// A room floor that carries plan regions and counts (answered by FepFloor).
    /// </summary>
    public interface IFepFloor : IFloor, IPlanArea
    {
        PrecisionDouble? PreSelfCovingSize { get; set; }
        double? SelfCovingSize { get; }
    }
}
