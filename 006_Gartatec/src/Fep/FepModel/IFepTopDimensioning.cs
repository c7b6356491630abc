namespace Gartatec.Fep.FepModel
{
    using Gartatec.Fep.Model;

    /// <summary>
    /// A top-level dimension of the Fep model (answered by FepTopDimensioning).
    /// </summary>
    public interface IFepTopDimensioning : ITopDimensioning
    {
    }
}
