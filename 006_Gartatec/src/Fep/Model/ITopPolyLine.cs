namespace Gartatec.Fep.Model
{
    /// <summary>
    /// A poly line that stands alone on a layer.
    /// </summary>
    public interface ITopPolyLine : IPolyLine, ITopLevelShape
    {
    }
}
