namespace Gartatec.Fep.FepModel
{
    using Gartatec.Fep.Model;

    /// <summary>
    /// A wall layer region that carries plan regions and counts (answered by FepWallLayerRegion).
    /// </summary>
    public interface IFepWallLayerRegion : IWallLayerRegion, IPlanArea
    {
    }
}
