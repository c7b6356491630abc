namespace Gartatec.Fep.Model
{
    /// <summary>
    /// A dimension line that stands alone on a layer.
    /// </summary>
    public interface ITopDimensioning : IDimensioning, ITopLevelShape
    {
    }
}
