namespace Gartatec.Fep.FepModel
{
    using Gartatec.Fep.Model;

    /// <summary>
    /// A handwriting of the Fep model (answered by FepHandwriting).
    /// </summary>
    public interface IFepHandwriting : IHandwriting
    {
    }
}
