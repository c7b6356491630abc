namespace Gartatec.Fep.Model
{
    /// <summary>
    /// A markup symbol that stands alone on a layer.
    /// </summary>
    public interface ITopMarkup : IMarkup, ITopLevelShape
    {
    }
}
