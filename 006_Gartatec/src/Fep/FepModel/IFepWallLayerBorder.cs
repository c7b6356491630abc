namespace Gartatec.Fep.FepModel
{
    using Gartatec.Fep.Model;

    /// <summary>
    /// A wall layer border that carries linear and count assignments (answered by FepWallLayerBorder).
    /// </summary>
    public interface IFepWallLayerBorder : IWallLayerBorder, IPlanLine
    {
    }
}
