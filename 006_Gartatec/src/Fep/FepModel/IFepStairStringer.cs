namespace Gartatec.Fep.FepModel
{
    using Gartatec.Fep.Model;

    /// <summary>
    /// A stair stringer that carries linear and count assignments (answered by FepStairStringer).
    /// </summary>
    public interface IFepStairStringer : IStairStringer, IPlanLine
    {
    }
}
