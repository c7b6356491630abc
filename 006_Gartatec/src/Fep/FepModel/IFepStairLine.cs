namespace Gartatec.Fep.FepModel
{
    using Gartatec.Fep.Model;

    /// <summary>
    /// A stair line or arc that carries linear and count assignments (answered by FepStairLine, FepStairArc).
    /// </summary>
    public interface IFepStairLine : IStairLine, IPlanLine
    {
    }
}
