namespace Gartatec.Fep.FepModel
{
    using Gartatec.Fep.Model;

    /// <summary>
    /// A top-level handwriting of the Fep model (answered by FepTopHandwriting).
    /// </summary>
    public interface ITopFepHandwriting : ITopHandwriting
    {
    }
}
