namespace Gartatec.Fep.FepModel
{
    using Gartatec.Fep.Model;

    /// <summary>
    /// A wall layer line of the Fep model (answered by FepWallLayerLine).
    /// </summary>
    public interface IFepWallLayerLine : IWallLayerLine
    {
    }
}
