namespace Gartatec.Fep.Model
{
    /// <summary>
    /// A note that stands alone on a layer.
    /// </summary>
    public interface ITopNote : INote, ITopLevelShape
    {
    }
}
