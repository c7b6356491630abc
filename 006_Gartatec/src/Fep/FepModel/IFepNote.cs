namespace Gartatec.Fep.FepModel
{
    using Gartatec.Fep.Model;

    /// <summary>
    /// A note of the Fep model (answered by FepNote).
    /// </summary>
    public interface IFepNote : INote
    {
    }
}
