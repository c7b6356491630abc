namespace Gartatec.Fep.FepModel
{
    using Gartatec.Fep.Model;

    /// <summary>
    /// A dimension of the Fep model (answered by FepDimensioning).
    /// </summary>
    public interface IFepDimensioning : IDimensioning
    {
    }
}
