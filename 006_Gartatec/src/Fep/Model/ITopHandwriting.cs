namespace Gartatec.Fep.Model
{
    /// <summary>
    /// Handwriting that stands alone on a layer.
    /// </summary>
    public interface ITopHandwriting : IHandwriting, ITopLevelShape
    {
    }
}
