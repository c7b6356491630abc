namespace Gartatec.Fep.Model
{
    /// <summary>
    /// A line that splits a wall layer.
    /// </summary>
    public interface IWallLayerSplitLine : IFrameLine
    {
    }
}
