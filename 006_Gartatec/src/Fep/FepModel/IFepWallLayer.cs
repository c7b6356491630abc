namespace Gartatec.Fep.FepModel
{
    using Gartatec.Fep.Model;

    /// <summary>
    /// A wall layer of the Fep model (answered by FepWallLayer).
    /// </summary>
    public interface IFepWallLayer : IWallLayer
    {
    }
}
