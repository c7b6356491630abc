namespace Gartatec.Fep.FepModel
{
    using Gartatec.Fep.Model;

    /// <summary>
    /// A stair unit that carries plan regions and counts (answered by FepStairUnit).
    /// </summary>
    public interface IFepStairUnit : IStairUnit, IPlanArea
    {
    }
}
