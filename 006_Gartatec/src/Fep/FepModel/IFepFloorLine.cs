namespace Gartatec.Fep.FepModel
{
    using Gartatec.Fep.Model;

    /// <summary>
    /// A floor line or arc that carries linear and count assignments (answered by FepFloorLine, FepFloorArc).
    /// </summary>
    public interface IFepFloorLine : IFloorLine, IPlanLine
    {
    }
}
