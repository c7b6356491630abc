namespace Gartatec.Fep.Model
{
    /// <summary>
    /// A prism that stands alone on a layer.
    /// </summary>
    public interface ITopElevation : IPrism, ITopLevelShape
    {
    }
}
